/*
 * Plays, stops and adjusts sounds listed in m_Sounds, where each entry binds a SoundType to a
 * clip, an AudioSource, a loop flag and a category. Lookups go by type, need both clip and source,
 * and start MUSIC only when music is on and SFX only when sound is on. The two on/off flags and
 * the chosen background track are stored in PlayerPrefs and read back in Awake. A static
 * reference, set on construction or found or created on demand, gives other code one shared
 * instance.
 */
using UnityEngine;
using System.Collections.Generic;
using LORROTEC;

[System.Serializable]
public class Sound{
	public SoundType m_type;
	public AudioClip m_clip;
	public bool m_bLoop;
	public AudioSource m_Source;
	public TweenVolume fadeVolume;
	public ESoundCategory m_SoundCategory;
	/// <summary>
	/// Records a volume that SetVolume receives while sound is off; defaults to full volume.
	/// </summary>
	public float m_fEarlierVolume = 1.0f;
}

public class CGameSoundManager : CIGGameManager {

	[System.Serializable]
	public enum CommentaryType
	{
		four,
		six,
		caught,
		bowled,
		wideball,
		lbw,
		runout,
		hattrick,
		noball,
		byerun,
		freehit,
		win,
		lose,
		draw,
		halfcentury,
		century,
		doublecentury,
		teamhalfcentury,
		teamcentury,
		teamdoublecentury,
		teamtripelcentury,
		onerun,
		tworun,
		treerun,
		batsmenentry,
		newbatsmenentry,
		fieldersenrty,
		tournamentwin,
		dotball,
		goodfielding 
	};

    public static CGameSoundManager s_SoundManager;

    public List<Sound> m_Sounds = new List<Sound>();
    /// <summary>
    /// Filled in Awake with the entries that have both a clip and a source.
    /// </summary>
    private List<Sound> m_SoundsBGnAmbient = new List<Sound>();

    /// <summary>
    /// Menu track used until settings are restored, and the default when no track name is stored.
    /// </summary>
    private SoundType m_SelectedBackgroundMusic = SoundType.mus_cytera_pro_cricket_menu;
    
    /// <summary>
    /// Position in ToggleMusic's track cycle, stored alongside the track name so both are restored
    /// together.
    /// </summary>
    private int m_SelectedMusicTrack;
    private bool isSoundEnabled = true;
    private bool isMusicEnabled = true;

    /// <summary>
    /// Number of tracks ToggleMusic cycles through; lowered to 2 outside PC builds, so only cases 0
    /// and 1 are reachable there.
    /// </summary>
    private int m_noOfMusicTracks =4;

    private CGameSoundManager()
    {
        s_SoundManager = this;
    }

    void Awake()
    {
        for (int i = 0; i < m_Sounds.Count; i++)
        {
            if (m_Sounds[i].m_clip != null && m_Sounds[i].m_Source != null)
            {
                m_SoundsBGnAmbient.Add(m_Sounds[i]);
            }
        }        
        RestoreSoundSettings();        
    }

    void RestoreSoundSettings()
    {
        // Enum.Parse throws if the stored string is not a SoundType name.
        m_SelectedBackgroundMusic = (SoundType)System.Enum.Parse(typeof(SoundType), PlayerPrefs.GetString("SelectedMusic", SoundType.mus_cytera_pro_cricket_menu.ToString()));

        m_SelectedMusicTrack = PlayerPrefs.GetInt("SelectedMusicIndex", 0);

        // Assigning through the properties also writes the flags back, so a missing key read as
        // the default 1 ends up stored as 1.
        if (PlayerPrefs.GetInt("MusicOn", 1) == 1)
        {
            m_PlayMusic = true;
        }
        else
        {
            m_PlayMusic = false;
        }

        if (PlayerPrefs.GetInt("SoundOn", 1) == 1)
        {
            m_PlaySound = true;
        }
        else
        {
            m_PlaySound = false;
        }
    }
        
    /// <summary>
    /// Returns the shared instance, searching the scene first and creating a new GameObject with
    /// this component only if none is found.
    /// </summary>
    public static CGameSoundManager GetSoundManagerInstance()
    {
        if (s_SoundManager == null)
        {
            s_SoundManager = FindObjectOfType<CGameSoundManager>();
            if (s_SoundManager == null)
            {
                s_SoundManager = new GameObject("CGameSoundManager").AddComponent<CGameSoundManager>();
            }
        }
        return s_SoundManager;
    }

    #region PROPERTIES
    /// <summary>
    /// The setter stores the flag under SoundOn as 1 or 0; the getter only reads the field.
    /// </summary>
    public bool m_PlaySound{
        get{
            return isSoundEnabled;
        }
		set{
			isSoundEnabled = value;
			if(isSoundEnabled){
				PlayerPrefs.SetInt("SoundOn",1);
			}
			else{
				PlayerPrefs.SetInt("SoundOn",0);
			}
        }
    }

    public bool m_PlayMusic{
        get{
            return isMusicEnabled;
        }
		set{
			isMusicEnabled = value;
			if(isMusicEnabled){
				PlayerPrefs.SetInt("MusicOn",1);
			}
			else{
				PlayerPrefs.SetInt("MusicOn",0);
			}
        }
    }
    #endregion
	
    /// <summary>
    /// Starts only the first entry that matches the type, has a clip and a source, and belongs to
    /// an enabled category.
    /// </summary>
    public void PlaySound(SoundType a_Type, float a_Volume = 1.0f, float a_Pitch = 1.0f)
    {
        for (int i = 0; i < m_Sounds.Count; i++)
        {
            if (m_Sounds[i].m_type == a_Type && m_Sounds[i].m_clip != null && m_Sounds[i].m_Source != null)
            {
                if ((m_Sounds[i].m_SoundCategory == ESoundCategory.MUSIC && m_PlayMusic) ||
                    (m_Sounds[i].m_SoundCategory == ESoundCategory.SFX && m_PlaySound)) 
                {
                    // A looping sound whose source is already playing is skipped, so repeated
                    // calls don't restart it.
                    if (m_Sounds[i].m_bLoop && GetAudioSource(m_Sounds[i].m_type).isPlaying)
                    {
                        continue;
                    }
                    
                    m_Sounds[i].m_Source.clip = m_Sounds[i].m_clip;
                    m_Sounds[i].m_Source.loop = m_Sounds[i].m_bLoop;
                    m_Sounds[i].m_Source.volume = a_Volume;
                    m_Sounds[i].m_Source.pitch = a_Pitch;

                    m_Sounds[i].m_Source.rolloffMode = AudioRolloffMode.Linear;

                    // The in-game crowd loop always plays at 0.7, whatever a_Volume was passed.
                    if (a_Type == SoundType.sfx_cricket_inGame_crowd_01_lp)
                    {
                        m_Sounds[i].m_Source.volume = 0.7f; 
                    }
                    
                    m_Sounds[i].m_Source.Play();

                    break;
                }
            }
        }
    }

    /// <summary>
    /// Moves the source of the first entry of this type to the given point, then plays it through
    /// the other overload at default volume and pitch.
    /// </summary>
    public void PlaySound(SoundType a_Type, Vector3 a_AudioSourcePos)
    {
        for (int i = 0; i < m_Sounds.Count; i++)
        {
            if (m_Sounds[i].m_type == a_Type)
            {                
                m_Sounds[i].m_Source.transform.position = a_AudioSourcePos;
                PlaySound(a_Type);

                break;
            }
        }
    }

    public void PlayBackgroundMusic()
    {
        PlaySound(m_SelectedBackgroundMusic);
    }

    public void StopBackgroundMusic()
    {
        StopSound(m_SelectedBackgroundMusic);
    }

    /// <summary>
    /// Unlike PlaySound, stops every matching entry, and clears clip and loop so the next PlaySound
    /// sets them again.
    /// </summary>
    public void StopSound(SoundType a_Type)
    {
        for (int i = 0; i < m_Sounds.Count; i++)
        {
            if (m_Sounds[i].m_type == a_Type && m_Sounds[i].m_clip != null && m_Sounds[i].m_Source != null)
            {
                m_Sounds[i].m_Source.Stop();
                m_Sounds[i].m_Source.clip = null;
                m_Sounds[i].m_Source.loop = false;
            }
        }
    }

    public void StopAllSound()
    {
        for (int i = 0; i < m_Sounds.Count; i++)
        {
            if (m_Sounds[i].m_clip != null && m_Sounds[i].m_Source != null)
            {
                m_Sounds[i].m_Source.Stop();
                m_Sounds[i].m_Source.clip = null;
                m_Sounds[i].m_Source.loop = false;
            }
        }
    }

    /// <summary>
    /// Returns the source of the first entry of this type that has one, or null.
    /// </summary>
    public AudioSource GetAudioSource(SoundType a_Type)
    {
        for (int i = 0; i < m_Sounds.Count; i++)
        {
            if (m_Sounds[i].m_type == a_Type && m_Sounds[i].m_Source !=null)
            {
                return m_Sounds[i].m_Source;
            }
        }

        return null;
    }

    void SetPitch(AudioSource a_AudioSource, float a_Pitch)
    { 
        a_AudioSource.pitch = a_Pitch;
    }

    /// <summary>
    /// With sound on, the volume goes straight to the source; with sound off it is only recorded on
    /// the first matching entry.
    /// </summary>
    public void SetVolume(SoundType a_Type, float a_volume)
    {
        if (m_PlaySound)
        {
            GetAudioSource(a_Type).volume = a_volume;
        }
        else
        {
            for(int i=0;i<m_Sounds.Count;i++)
            {
                if(m_Sounds[i].m_type == a_Type)
                {
                    m_Sounds[i].m_fEarlierVolume = a_volume;
                    break;
                }
            }
        }

    }

    /// <summary>
    /// Does nothing while sound is off; otherwise runs the volume tween forward on every matching
    /// entry that has one.
    /// </summary>
    public void FadeOutVolume(SoundType a_Type, float from, float to)
    {
        if (m_PlaySound)
        {
            for (int i = 0; i < m_Sounds.Count; i++)
            {
                if (m_Sounds[i].m_type == a_Type && m_Sounds[i].fadeVolume != null)
                {
                    m_Sounds[i].fadeVolume.from = from;
                    m_Sounds[i].fadeVolume.to = to;
                    m_Sounds[i].fadeVolume.PlayForward();
                }
            }
        }
    }

    public void ToggleMusic()
    {
        //Stop Earlier Selected Background Music
        StopBackgroundMusic();

        // Outside PC builds only the first two tracks are offered.
        if (!CDebugSettings.Instance.RunningForPCBuild)
        {
            m_noOfMusicTracks = 2;
        }

        // Example: on a non-PC build at track 1, the index becomes 2, reaches the count of 2 and
        // wraps to 0, the first menu track.
        m_SelectedMusicTrack++;
        if (m_SelectedMusicTrack >= m_noOfMusicTracks)
        {
            m_SelectedMusicTrack = 0;
        }

        //Play New Selected Music
        switch (m_SelectedMusicTrack)
        {
            case 0:
                m_SelectedBackgroundMusic = SoundType.mus_cytera_pro_cricket_menu;
                break;

            case 1:
                m_SelectedBackgroundMusic = SoundType.mus_cytera_pro_cricket_menu_V2;
                break;

            case 2:
                m_SelectedBackgroundMusic = SoundType.card_battle_menu_loop_v4;
                break;

             case 3:
                  m_SelectedBackgroundMusic = SoundType.mus_cytera_cricket_card_battle_menu;
                break;
        }

        PlayBackgroundMusic();

        //Store Selected Music 
        PlayerPrefs.SetString("SelectedMusic", m_SelectedBackgroundMusic.ToString());
        // Both the name and the index are stored, so a restart brings back the same track and the
        // same place in the cycle.
        PlayerPrefs.SetInt("SelectedMusicIndex", m_SelectedMusicTrack);
    }
}
