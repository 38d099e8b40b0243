/*
 * Plays clips by name on a Unity Animation component, fetching clips it lacks and keeping a capped
 * set. Play calls other than the bowler PlayAnimation overload turn an enum value into a clip
 * name; a name found in m_lstOfAnimationStatus plays at once, otherwise a CAnimationGetter
 * requests it and waits in m_lstOfAniamtionToDownload. Update polls the waiting getters, and when
 * one holds its clip, the clip and request settings are staged in fields, added to the component
 * and cached, and the request is replayed. The cache evicts its front entry after sorting by
 * fewest uses, then oldest use.
 */
using UnityEngine;
using System.Collections.Generic;


/// <summary>
/// Unity keeps an Animation component on the same object, which Awake caches into
/// m_animationComponent for every play path.
/// </summary>
[RequireComponent(typeof(Animation))]
public class CAnimationController : MonoBehaviour {

    Animation m_animationComponent;
    /// <summary>
    /// Main state: the target of Play or CrossFade and of the seek calls; null once a zero-weight
    /// blend clears it with no blended state left to promote.
    /// </summary>
    AnimationState m_currentAnimation;
    /// <summary>
    /// States blended in with nonzero weight; their count divides the weight of the next additional
    /// blend, and each receives the shared speed.
    /// </summary>
    List<AnimationState> m_currentAnimationAdditional;
    /// <summary>
    /// Shared speed reapplied to the main and blended states after every play, so a pause also
    /// covers clips started while paused.
    /// </summary>
    float m_speedOfAnimation;
    /// <summary>
    /// Pending clip requests, at most one per clip name; each is removed once Update finds its
    /// clip.
    /// </summary>
    public List<CAnimationGetter> m_lstOfAniamtionToDownload;
    /// <summary>
    /// Staging fields: Update copies a finished request into these before PlayRecivedAnimation,
    /// which together with AddNewAnimationState reads them instead of taking parameters.
    /// </summary>
    AnimationClip m_clipRecived;
    string m_animNameWaiting4;
    float m_crossFadeTime;
    float m_weight;
    WrapMode m_mode;

    /// <summary>
    /// Tells PlayRecivedAnimation which call to replay once a requested clip arrives.
    /// </summary>
    public enum eAnimationType
    {
        NormalPlay,
        CrossFade,
        Additional
    }

    //Maintain list of status of every animation clip
    public List<CAnimationStatus> m_lstOfAnimationStatus;

    //To adjust which animation should be added to asset bundle
    public int m_maxAnimationCache = 5;

    /// <summary>
    /// Frames per second used by SetAnimationAtFrame to turn a frame number into seconds.
    /// </summary>
    public int m_standardFPS = 30;

    /// <summary>
    /// The lists are created here, replacing any values set on the public fields, so Update and the
    /// play paths can assume they are non-null.
    /// </summary>
    void Awake()
    {
        m_animationComponent = GetComponent<Animation>();
        m_lstOfAnimationStatus = new List<CAnimationStatus>();
        m_speedOfAnimation = 1.0f;
        m_lstOfAniamtionToDownload = new List<CAnimationGetter>();
        m_currentAnimationAdditional = new List<AnimationState>();
    }

    /// <summary>
    /// Runs each frame: advances every pending request and plays any clip that has arrived.
    /// </summary>
    void Update()
    {
        if (m_lstOfAniamtionToDownload.Count > 0)
        {
            int i = 0;
            // i advances only when the item stays, because RemoveAt shifts the next request into
            // slot i; with requests A and B where A arrives, B is checked at index 0 in the same
            // pass.
            while (i < m_lstOfAniamtionToDownload.Count)
            {
                m_lstOfAniamtionToDownload[i].GameUpdate();

                //When we recive animation what to do
                if (m_lstOfAniamtionToDownload[i].IsAnimationReceived())
                {
                    // The clip's own name becomes the name it is added and played under.
                    m_clipRecived = m_lstOfAniamtionToDownload[i].GetAnimationClip();
                    m_animNameWaiting4 = m_clipRecived.name;
                    m_crossFadeTime = m_lstOfAniamtionToDownload[i].m_CrossFadeTime;
                    m_weight = m_lstOfAniamtionToDownload[i].m_Weight;
                    m_mode = m_lstOfAniamtionToDownload[i].m_mode;
                    // Plays before the getter is cleared and removed, since the staged fields were
                    // just read from it.
                    PlayRecivedAnimation(m_lstOfAniamtionToDownload[i].m_Type);

                    m_lstOfAniamtionToDownload[i].OnDestroy();
                    m_lstOfAniamtionToDownload.RemoveAt(i);
                }
                else
                {
                    i++;
                }
            }
        }
    }
    //Play Operations
    //Play animation directly
    public void PlayAnimation(CAnimationEnums.BowlerAnimation aAnim,WrapMode aMode = WrapMode.Once)
    {
        // Plays the name straight on the component with no cache lookup or request, so the clip
        // must already be on the component; cache counts are not touched.
        m_animationComponent.Play(aAnim.ToString());
        m_currentAnimation = this.GetComponent<Animation>()[aAnim.ToString()];
        m_currentAnimation.wrapMode = aMode;
        SetAnimationUpdateSpeed(m_speedOfAnimation);

    }

    //Cross fading animation to targeted animation
    public void CrossfadeAnimationTo(CAnimationEnums.BowlerAnimation aAnim, float aTime,WrapMode aMode = WrapMode.Once)
    {
        PlayAnimationCrossFade(aAnim.ToString(), aTime, aMode);
    }

    //We will play additional animation on all blending animation weight will be 100f/n where n is number of animation present and w ill be played currently
    public void PlayAdditionalAnimation(CAnimationEnums.BowlerAnimation aAnim, float aPercentage, float aTime)
    {
        PlayAnimationAdditional(aAnim.ToString(), aPercentage, aTime);
    }

    //Checking is any animaion is playing currently
    public bool IsPlaying()
    {
        return m_animationComponent.isPlaying;
    }

    //For batsman
    //Play animation directly
    public void PlayAnimation(CAnimationEnums.BatsmanAnimation aAnim, WrapMode aMode = WrapMode.Once)
    {
        PlayAnimation(aAnim.ToString(), aMode);
    }

    //Cross fading animation to targeted animation
    public void CrossfadeAnimationTo(CAnimationEnums.BatsmanAnimation aAnim, float aTime, WrapMode aMode = WrapMode.Once)
    {
        PlayAnimationCrossFade(aAnim.ToString(), aTime, aMode);
    }

    //We will play additional animation on all blending animation weight will be 100f/n where n is number of animation present and w ill be played currently
    public void PlayAdditionalAnimation(CAnimationEnums.BatsmanAnimation aAnim, float aPercentage, float aTime)
    {
        PlayAnimationAdditional(aAnim.ToString(), aPercentage, aTime);
    }

    //For wicket keeper
    //Play animation directly
    public void PlayAnimation(CAnimationEnums.WicketKeeperAnimation aAnim, WrapMode aMode = WrapMode.Once)
    {
        PlayAnimation(aAnim.ToString(), aMode);
    }

    //Cross fading animation to targeted animation
    public void CrossfadeAnimationTo(CAnimationEnums.WicketKeeperAnimation aAnim, float aTime, WrapMode aMode = WrapMode.Once)
    {
        PlayAnimationCrossFade(aAnim.ToString(), aTime, aMode);
    }

    //We will play additional animation on all blending animation weight will be 100f/n where n is number of animation present and w ill be played currently
    public void PlayAdditionalAnimation(CAnimationEnums.WicketKeeperAnimation aAnim, float aPercentage, float aTime)
    {
        PlayAnimationAdditional(aAnim.ToString(), aPercentage, aTime);
    }

    //For fielder
    //Play animation directly
    public void PlayAnimation(CAnimationEnums.FielderAnimation aAnim, WrapMode aMode = WrapMode.Once)
    {
        PlayAnimation(aAnim.ToString(), aMode);
    }

    //Cross fading animation to targeted animation
    public void CrossfadeAnimationTo(CAnimationEnums.FielderAnimation aAnim, float aTime, WrapMode aMode = WrapMode.Once)
    {
        PlayAnimationCrossFade(aAnim.ToString(), aTime, aMode);
    }

    //We will play additional animation on all blending animation weight will be 100f/n where n is number of animation present and w ill be played currently
    public void PlayAdditionalAnimation(CAnimationEnums.FielderAnimation aAnim, float aPercentage, float aTime)
    {
        PlayAnimationAdditional(aAnim.ToString(), aPercentage, aTime);
    }


    /// <summary>
    /// Shared path for name-based plays: a cached clip plays now with the requested wrap mode and
    /// current speed; otherwise a NormalPlay request is queued and the clip plays when Update
    /// receives it.
    /// </summary>
    void PlayAnimation(string aAnimName, WrapMode aMode = WrapMode.Once)
    {
        // Sorting orders entries by use count then last use time; the lookup below then marks this
        // clip as used.
        m_lstOfAnimationStatus.Sort();
        if (PresentInList(aAnimName))
        {
            m_animationComponent.Play(aAnimName);
            m_currentAnimation = this.GetComponent<Animation>()[aAnimName];
            m_currentAnimation.wrapMode = aMode;
            SetAnimationUpdateSpeed(m_speedOfAnimation);
        }
        else
        {
            //Download animation and do callback
            CAnimationGetter lAnimGetter = new CAnimationGetter(aAnimName, eAnimationType.NormalPlay, aMode);
            // If a request for the same name is already queued, this one is dropped, so the first
            // request's type, fade time and wrap mode win.
            AddToDownloadList(lAnimGetter);
        }
    }

    /// <summary>
    /// Queues a request only when no pending request has the same clip name; names are compared as
    /// exact strings.
    /// </summary>
    void AddToDownloadList(CAnimationGetter aGetter)
    {
        bool lReturn = false;
        foreach (CAnimationGetter lAnim in m_lstOfAniamtionToDownload)
        {
            if (lAnim.m_animNameWaiting4 == aGetter.m_animNameWaiting4)
            {
                lReturn = true;
                break;
            }
        }

        if (!lReturn)
        {
            m_lstOfAniamtionToDownload.Add(aGetter);
        }
    }
    
    /// <summary>
    /// Same cache-or-queue flow as the plain play, but fades in over aTime seconds and queues a
    /// CrossFade request carrying that time.
    /// </summary>
    void PlayAnimationCrossFade(string aAnimName, float aTime, WrapMode aMode = WrapMode.Once)
    {
        m_lstOfAnimationStatus.Sort();
        if (PresentInList(aAnimName))
        {
            m_animationComponent.CrossFade(aAnimName, aTime);
            m_currentAnimation = this.GetComponent<Animation>()[aAnimName];
            m_currentAnimation.wrapMode = aMode;
            // Blend mode makes the incoming state mix with the others instead of adding on top of
            // them.
            m_currentAnimation.blendMode = AnimationBlendMode.Blend;
            SetAnimationUpdateSpeed(m_speedOfAnimation);
        }
        else
        {
            //Download animation and do callback
            CAnimationGetter lAnimGetter = new CAnimationGetter(aAnimName, eAnimationType.CrossFade, aTime, aMode);
            AddToDownloadList(lAnimGetter);
        }
    }

    /// <summary>
    /// Blends a clip at a weight shared with the states already playing: aPercentage 60 with two
    /// blended states gives (60 / 100) / (1 + 2) = 0.2, and aPercentage 0 fades the clip out. The
    /// weight is fixed at call time, so a queued request keeps it even if the blended list changes
    /// before the clip arrives.
    /// </summary>
    void PlayAnimationAdditional(string aAnimName, float aPercentage, float aTime)
    {
        m_lstOfAnimationStatus.Sort();
        // The requested percentage is shared evenly between the main state and every active
        // additional state.
        float lWeight = (aPercentage / 100f) / (1 + m_currentAnimationAdditional.Count);
       
        if (PresentInList(aAnimName))
        {
            m_animationComponent.Blend(aAnimName, lWeight, aTime);
            // Zero weight: the clip leaves the blended list, or if it was the main state, the
            // first blended state becomes main, or main becomes null when none is left.
            if (lWeight == 0)
            {
                if (m_currentAnimationAdditional.Contains(this.GetComponent<Animation>()[aAnimName]))
                {
                    m_currentAnimationAdditional.Remove(this.GetComponent<Animation>()[aAnimName]);
                }
                else
                {
                    if (m_currentAnimation == this.GetComponent<Animation>()[aAnimName])
                    {
                        if (m_currentAnimationAdditional.Count > 0)
                        {
                            m_currentAnimation = m_currentAnimationAdditional[0];
                            m_currentAnimationAdditional.RemoveAt(0);
                        }
                        else
                        {
                            m_currentAnimation = null;
                        }
                    }
                }
            }
            else
            {             
                // A nonzero weight tracks the state only once, so repeated blends of the same clip
                // do not raise the count used in the weight formula.
                if (!m_currentAnimationAdditional.Contains(this.GetComponent<Animation>()[aAnimName]))
                {
                    m_currentAnimationAdditional.Add(this.GetComponent<Animation>()[aAnimName]);
                }
            }
             // Reapplies the shared speed so a newly tracked state runs at the same speed as the
             // rest.
             SetAnimationUpdateSpeed(m_speedOfAnimation);
        }
        else
        {
            // Queues an Additional request with the weight computed above and aTime as its fade
            // time.
            CAnimationGetter lAnimGetter = new CAnimationGetter(aAnimName, eAnimationType.Additional, aTime, lWeight);
            AddToDownloadList(lAnimGetter);
        }

     }

    /// <summary>
    /// Adds a received clip to the component and cache, then replays the queued call using the
    /// fields Update staged.
    /// </summary>
    void PlayRecivedAnimation(eAnimationType aType)
    {
        // Evicts before adding: with 5 entries and the default cap of 5, one is removed, then the
        // new entry brings the count back to 5.
        if (m_lstOfAnimationStatus.Count >= m_maxAnimationCache)
        {
            RemoveLastAnimation();
        }

        m_animationComponent.AddClip(m_clipRecived, m_animNameWaiting4);

        // Must run before m_clipRecived is cleared on the next line, since it reads the clip and
        // its name.
        AddNewAnimationState();
        m_clipRecived = null;
        switch (aType)
        {
            case eAnimationType.NormalPlay:
                m_animationComponent.Play(m_animNameWaiting4);
                m_currentAnimation = this.GetComponent<Animation>()[m_animNameWaiting4];
                m_currentAnimation.wrapMode = m_mode;
                break;
            case eAnimationType.CrossFade:
                m_animationComponent.CrossFade(m_animNameWaiting4, m_crossFadeTime);
                m_currentAnimation = this.GetComponent<Animation>()[m_animNameWaiting4];
                m_currentAnimation.wrapMode = m_mode;
                break;
            // The staged weight was divided when the request was made, not recomputed for the
            // states playing now.
            case eAnimationType.Additional:
                m_animationComponent.Blend(m_animNameWaiting4, m_weight, m_crossFadeTime);
                m_currentAnimationAdditional.Add(this.GetComponent<Animation>()[m_animNameWaiting4]);
                break;
        }
        // Applies the stored speed, so a clip arriving while paused starts at speed 0.
        SetAnimationUpdateSpeed(m_speedOfAnimation);

    }

    //Add new animation
    void AddNewAnimationState()
    {
        // Records a newly added clip with one use at the current real time, unless an entry with
        // the same name already exists.
        CAnimationStatus lStatus = new CAnimationStatus();
        lStatus.m_clip = m_clipRecived;
        lStatus.m_name = m_clipRecived.name;
        lStatus.m_count = 1;
        lStatus.m_timeStep = Time.realtimeSinceStartup;
        bool lNoRepeat = false;
        foreach (CAnimationStatus lSt in m_lstOfAnimationStatus)
        {
            if (lSt.m_name == m_clipRecived.name)
            {
                lNoRepeat = true;
                break;
            }
        }
        if (!lNoRepeat)
        {
            m_lstOfAnimationStatus.Add(lStatus);
        }
    }

    //Remove last animation
    void RemoveLastAnimation()
    {
        // After sorting the first entry has the lowest use count and oldest use, so that clip is
        // removed from the component and the cache.
        m_lstOfAnimationStatus.Sort();
        m_animationComponent.RemoveClip(m_lstOfAnimationStatus[0].m_clip.name);
        m_lstOfAnimationStatus[0].m_clip = null;
        m_lstOfAnimationStatus.RemoveAt(0);

        // Lowering every remaining count ages the cache, so a clip used often long ago can still
        // reach the front later.
        foreach (CAnimationStatus lStatus in m_lstOfAnimationStatus)
        {
            lStatus.m_count--;
        }
    }

    //Check present in list
    bool PresentInList(string aAnimName)
    {
        // Linear search by name; a hit also counts a use and stamps the time, so merely checking
        // changes the eviction order.
        foreach (CAnimationStatus lStatus in m_lstOfAnimationStatus)
            {
                if (lStatus.m_name == aAnimName)
                {
                    lStatus.m_count++;
                    lStatus.m_timeStep = Time.realtimeSinceStartup;
                    return true;
                }
            }
        return false;
    }

    //Operation on playing animation
    public void SetAnimationUpdateSpeed(float aFloat)
    {
        // Sets the speed on the blended states and the main state, then stores it for later plays.
        foreach (AnimationState lState in m_currentAnimationAdditional)
        {
            lState.speed = aFloat;
        }

        if (m_currentAnimation != null)
        {
            m_currentAnimation.speed = aFloat;
        }
        m_speedOfAnimation = aFloat;
    }

    /// <summary>
    /// Freezes the current states and stores speed 0, so plays made while paused also start frozen.
    /// </summary>
    public void PauseAnimation()
    {
        m_speedOfAnimation = 0;
        foreach (AnimationState lState in m_currentAnimationAdditional)
        {
            lState.speed = 0;
        }

        if (m_currentAnimation != null)
        {
            m_currentAnimation.speed = 0;
        }
    }

    /// <summary>
    /// Restores speed 1, not a speed set earlier with SetAnimationUpdateSpeed.
    /// </summary>
    public void ResumeAnimation()
    {
        m_speedOfAnimation = 1;

        foreach (AnimationState lState in m_currentAnimationAdditional)
        {
            lState.speed = m_speedOfAnimation;
        }

        if (m_currentAnimation != null)
        {
            m_currentAnimation.speed = m_speedOfAnimation;
        }
    }

    /// <summary>
    /// Seeks the main state, which must be non-null, to a frame; returns false without seeking when
    /// the frame lies past the clip's end.
    /// </summary>
    public bool SetAnimationAtFrame(int aFrameNumber)
    {
        // Frame 45 at 30 fps gives 1.5 s; a 1.2 s clip rejects it, while a time equal to the
        // length passes because the check is strict.
        float lTime = (float)aFrameNumber / (float)m_standardFPS;
        if (m_currentAnimation.length < lTime)
        {
            return false;
        }

        m_currentAnimation.time = lTime;
        return true;
    }

    /// <summary>
    /// Seeks the main state to aTime seconds under the same rule: false only when aTime exceeds the
    /// clip length.
    /// </summary>
    public bool SetAnimationAtTime(float aTime)
    {
        if (m_currentAnimation.length < aTime)
        {
            return false;
        }

        m_currentAnimation.time = aTime;
        return true;
    }

    public void StopAllAdditionalAnimations()
    {
        int i = 0;
        // Stops and removes entry 0 each pass, so i stays 0 and the loop ends when the list is
        // empty; the main state keeps playing.
        while (i < m_currentAnimationAdditional.Count)
        {
            m_animationComponent.Stop( m_currentAnimationAdditional[i].name);
            m_currentAnimationAdditional.RemoveAt(0);
        }
    }

    /// <summary>
    /// True only when no clip request is pending, meaning every queued play has been carried out.
    /// </summary>
    public bool AnimationControllerReady()
    {
        if (m_lstOfAniamtionToDownload.Count > 0)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Samples the current state once, which applies a pose after a seek even while speed is 0.
    /// </summary>
    public void SampleAnimationOnce()
    {
        m_animationComponent.Sample();
    }
}

//Get animation from asset bundle and call back to animation controller
[System.Serializable]
public class CAnimationGetter
{
    /// <summary>
    /// True from construction until GameUpdate finds a clip with the requested name.
    /// </summary>
    bool m_bWaiting4Animation;
    public string m_animNameWaiting4;
    AnimationClip m_clipRecived;
    /// <summary>
    /// Clip list from CDownloadManager.GetClips, read on the first GameUpdate and scanned on each
    /// later call.
    /// </summary>
    List<AnimationClip> m_Clips;
    public CAnimationController.eAnimationType m_Type;
    public float m_CrossFadeTime;
    public float m_Weight;
    public WrapMode m_mode;

    //Normal Play
    public CAnimationGetter(string aAnimName, CAnimationController.eAnimationType aType, WrapMode aMode = WrapMode.Once)
    {
        // Each constructor calls CDownloadManager.Instance.GetAnimationClip at once; later
        // GameUpdate calls look for the clip by name.
        m_animNameWaiting4 = aAnimName;
        m_bWaiting4Animation = true;
        CDownloadManager.Instance.GetAnimationClip(aAnimName);
        m_Type = aType;
        m_CrossFadeTime = 0.0f;
        m_Weight = 1.0f;
        m_mode = aMode;
    }

    //Cross Fade
    public CAnimationGetter(string aAnimName, CAnimationController.eAnimationType aType,float aCrossFadeTime, WrapMode aMode = WrapMode.Once)
    {
        // Takes a WrapMode last, so a call ending in a float resolves to the Additional overload
        // instead.
        m_animNameWaiting4 = aAnimName;
        m_bWaiting4Animation = true;
        CDownloadManager.Instance.GetAnimationClip(aAnimName);
        m_Type = aType;
        m_CrossFadeTime = aCrossFadeTime;
        m_Weight = 1.0f;
        m_mode = aMode;
    }

    //Additional
    public CAnimationGetter(string aAnimName, CAnimationController.eAnimationType aType, float aCrossFadeTime, float aWeight)
    {
        // Wrap mode is fixed at Once; PlayRecivedAnimation does not read it for Additional
        // requests.
        m_animNameWaiting4 = aAnimName;
        m_bWaiting4Animation = true;
        CDownloadManager.Instance.GetAnimationClip(aAnimName);
        m_Type = aType;
        m_CrossFadeTime = aCrossFadeTime;
        m_Weight = aWeight;
        m_mode = WrapMode.Once;
    }

    /// <summary>
    /// A plain method the controller calls before dropping the getter, not a Unity callback, since
    /// this class is not a component.
    /// </summary>
    public void OnDestroy()
    {
        m_Clips = null;
        m_clipRecived = null;
    }

    public bool IsAnimationReceived()
    {
        return !m_bWaiting4Animation;
    }

    public AnimationClip GetAnimationClip()
    {
        return m_clipRecived;
    }

    /// <summary>
    /// Polled each frame by the controller until IsAnimationReceived returns true.
    /// </summary>
    public void GameUpdate()
    {
        if(m_Clips == null)
        {
            m_Clips = CDownloadManager.GetClips;
        }

        if (m_Clips.Count > 0)
        {
            foreach (AnimationClip lClip in m_Clips)
            {
                // Matching is by exact clip name; the first match wins.
                if (lClip.name == m_animNameWaiting4)
                {
                    m_clipRecived = lClip;
                    m_bWaiting4Animation = false;
                    break;
                }
            }
            // Only a matched clip is passed to RemoveClipFromList.
            if(m_clipRecived != null)
            CDownloadManager.Instance.RemoveClipFromList(m_clipRecived);
        }
    }
}

//Holds status of the animation in given animation list
[System.Serializable]
public class CAnimationStatus : System.IComparable<CAnimationStatus>
{
    /// <summary>
    /// Kept so eviction can remove the clip from the component by its name.
    /// </summary>
    public AnimationClip m_clip;
    /// <summary>
    /// Use count: starts at 1, rises on each cache hit, and falls by one whenever another entry is
    /// evicted.
    /// </summary>
    public int m_count;
    /// <summary>
    /// Time.realtimeSinceStartup at the last use; breaks ties between equal counts.
    /// </summary>
    public float m_timeStep;
    public string m_name;

    /// <summary>
    /// Orders by count ascending, then older use first: entries (3, 5.0), (1, 9.0), (1, 2.0) sort
    /// to (1, 2.0), (1, 9.0), (3, 5.0), so (1, 2.0) is evicted first.
    /// </summary>
    public int CompareTo(CAnimationStatus aStatus)
    {
        int lReturn = m_count.CompareTo(aStatus.m_count);
        if (lReturn == 0)
        {
            lReturn = m_timeStep.CompareTo(aStatus.m_timeStep);
        }
        return lReturn;
    }
}


//Maintain all the enums for animation name
[System.Serializable ]
public class CAnimationEnums
{
    public enum UmpireAnimation
    {
        UM_tumpire_alert,
        UM_tumpire_wide_ball,
        UM_tumpire_no_ball,
        UM_tumpire_out,
        UM_tumpire_not_out,
        UM_tumpire_four,
        UM_tumpire_six,
        UM_tumpire_dead_ball,
        UM_tumpire_free_hit,
        UM_tumpire_bye
    }
    
    /// <summary>
    /// The controller passes ToString() of these values as clip names, so renaming a member changes
    /// which clip is played or requested.
    /// </summary>
    public enum WicketKeeperAnimation
    {
	    wicket_keeper_idle,
        wicket_keeper_stand_alert,	
	    wicket_keeper_crouch_alert,
	    wicketkeeper_run,
        wicket_keeper_stand_to_crouch,
        wicket_keeper_catch_left_and_stump,
        wicket_keeper_catch_right_and_stump,
		
	    H11_Wicketkeeper_Spinner_Catch,
        H12_Wicketkeeper_Spinner_Catch,
	    wicketkeeper_a1_spinner_catch,
	    wicketkeeper_b1_spinner_catch,
	    wicketkeeper_c1_spinner_catch,
        
        H21_Wicketkeeper_Spinner_Catch,
        H22_Wicketkeeper_Spinner_Catch,
	    wicketkeeper_a2_spinner_catch,
	    wicketkeeper_b2_spinner_catch,
	    wicketkeeper_c2_spinner_catch,
        
        H31_Wicketkeeper_Spinner_Catch,
        H32_Wicketkeeper_Spinner_Catch,
	    wicketkeeper_a3_spinner_catch,
	    wicketkeeper_b3_spinner_catch,
	    wicketkeeper_c3_spinner_catch,
        
        H11_Wicketkeeper_Pacer_Catch,
        H12_Wicketkeeper_Pacer_Catch,
	    wicketkeeper_a1_pacer_catch,
	    wicketkeeper_b1_pacer_catch,
	    wicketkeeper_c1_pacer_catch,
        
        H21_Wicketkeeper_Pacer_Catch,
        H22_Wicketkeeper_Pacer_Catch,
	    wicketkeeper_a2_pacer_catch,
	    wicketkeeper_b2_pacer_catch,
	    wicketkeeper_c2_pacer_catch,
        
        H31_Wicketkeeper_Pacer_Catch,
        H32_Wicketkeeper_Pacer_Catch,
	    wicketkeeper_a3_pacer_catch,
	    wicketkeeper_b3_pacer_catch,
	    wicketkeeper_c3_pacer_catch,
        
	    wicketkeeper_a2_spinner_stump,
	    wicketkeeper_b2_spinner_stump,
	    wicketkeeper_c2_spinner_stump,
        
	    wicketkeeper_a2_pacer_stump,
	    wicketkeeper_b2_pacer_stump,
	    wicketkeeper_c2_pacer_stump,
        
        wicketkeeper_appeal,
        
	    wicketkeeper_taking_position_for_stumping_alert_front_backleft_left,
	    wicketkeeper_taking_position_for_stumping_alert_backright_right,
	    wicketkeeper_stumping_backleftside,
	    wicketkeeper_stumping_frontside_n_rightside,
	    wicketkeeper_stumping_backrightside,
	    wicketkeeper_stumping_leftside,
	    wicket_keeper_relax_idle,
        
	    wicket_keeper_celebration,
	    wicket_keeper_moving
    }
    
    public enum FielderAnimation
    {
	    fielder_empty,
	    fielder_idle,
	    fielder_alert,
	    fielder_crouch_alert,
	    fielder_forward_walk,
	    fielder_run,
	    fielder_underarm_throw_pick,
	    fielder_underarm_throw_pick_right,
	    fielder_underarm_throw_pick_left,
	    fielder_underarm_throw_left,
	    fielder_underarm_throw_right,
	    fielder_underarm_throw_pick_left_to_idle,
	    fielder_underarm_throw_pick_right_to_idle,
	    fielder_pick_3,
	    fielder_collect_and_throw_front,
	    fielder_pick_and_throw_front,
	    fielder_run_collect_throw_front,
	    fielder_run_slow_down,
	    fielder_catch_1,
	    fielder_throw_back_2_pick,
	    Fielder_turn_back_throw,
	    Fielder_wait_for_catch,
	    fielder_bounce_catch_middle,
	    fielder_catch_celebration_1,
	    fielder_pick_front,
	    fielder_pick_front_throw,
	    fielder_pick_front_throw_back,
	    fielder_skidding_throw_back_pick,
	    fielder_jump_catch  ,
	    fielder_appeal_op_1,
        fielder_skidding_throw_back_pick_left,
	    fielder_skidding_throw_back_pick_right,
        
	    fielder_celebration,
	    fielder_celebration_op_2,
	    fielder_celebration_op_3,
	    fielder_taking_position_for_left,
	    fielder_taking_position_for_right,
	    fielder_taking_position_for_front,
	    fielder_taking_position_for_back,
	    fielder_stumping_alert,
	    fielder_stumping_front,
	    fielder_stumping_back,
        fielder_casual_catch
    }
    
    /// <summary>
    /// Explicit values group the members: FAST_START is 0 so Fast_Bowler_Left is 1, and
    /// MEDIUM_START 50 makes Medium_Bowler_Left 51; the bowler PlayAnimation overload plays the
    /// member name directly.
    /// </summary>
    public enum  BowlerAnimation
    {
        NONE = -1,
        FAST_START = 0,
        Fast_Bowler_Left,
        Fast_Bowler_Right,
        
        MEDIUM_START = 50,
        Medium_Bowler_Left,
        Medium_Bowler_Right,
        
        OFF_SPIN_START = 100,
        Off_Spin_Bowler_Left,
        Off_Spin_Bowler_Right,
        
        LEG_SPIN_START = 150,
        Leg_Spin_Bowler_Left,
        Leg_Spin_Bowler_Right
    }
    
    public enum  BatsmanAnimation
    {
        //ALERTS
	    batsman_alert_1,
	    batsman_alert_2,
	    batsman_alert_transition_1_to_2,

        //SETID_NONSTRIKER
	    batsman_non_striker_idle,
	    batsman_non_striker_alert,
	    batsman_non_striker_alert_ready_to_walk,
	    batsman_non_striker_return_to_crease,
        
        	//SETID_H3
	    H3_CoverDrive,
	    h3_r3_o1_el_c3_frontfoot_coverdrive_vb,
	    h3_r3_o1_er_a3_frontfoot_coverdrive_vb,
	    H3_StraightDrive,
	    h3_r1_o1_el_c3_frontfoot_straightdrive_vb,
	    h3_r1_o1_er_a3_frontfoot_straightdrive_vb,
	    H3_OnDrive,
	    h3_r9_o2_el_c3_ondrive,
	    h3_r9_o2_er_a3_ondrive,
	    H3_FrontfootFlick,
	    h3_r9_o3_el_c3_frontfoot_flick,
	    h3_r9_o3_er_a3_frontfoot_flick,
	    H3_SquareCut,
	    h3_r4_o1_el_c3_on_knee_squarecut,
	    h3_r4_o1_er_a3_on_knee_squarecut,
	    H3_ThirdMan,
	    h3_r6_o1_el_c3_deflect_towards_thirdman,
	    h3_r6_o1_er_a3_deflect_towards_thirdman,
	    H3_LegGlance,
	    h3_r7_o2_el_c3_legglance,
	    h3_r7_o2_er_a3_legglance,
	    H3_Sweep,
	    h3_r8_o2_el_c3_sweep,
	    h3_r8_o2_er_a3_sweep,
	
		//SETID_H2
	    H2_BackfootStraightDrive,
	    h2_r1_o1_el_c2_backfoot_straightdrive,
	    h2_r1_o1_er_a2_backfoot_straightdrive,
	    H2_Backfoot_CoverShot,
	    h2_r2_o2_el_c2_backfoot_covershot_hb,
	    h2_r2_o2_er_a2_backfoot_covershot_hb,
	    H2_FrontfootSquareCut,
	    h2_r5_o1_el_c2_frontfoot_squarecut_hb,
	    h2_r5_o1_er_a2_frontfoot_squarecut_hb,
	    H2_LateCut,
	    h2_r6_o1_el_c2_latecut,
	    h2_r6_o1_er_a2_latecut,
	    H2_BackfootLegGlance,
	    h2_r7_o4_el_c2_backfoot_legglance,
	    h2_r7_o4_er_a2_backfoot_legglance,
	    H2_FrontfootPull,
	    h2_r9_o1_el_c2_frontfoot_pull,
	    h2_r9_o1_er_a2_frontfoot_pull,
	    H2_SlogShotOnDrive,
	    h2_r10_o1_el_c2_slog_hb,
	    h2_r10_o1_er_a2_slog_hb,
	
		//SETID_H1
	    H1_FrontfootStraightDrive,
	    h1_r1_o1_el_c1_frontfoot_straightshot_hb,
	    h1_r1_o1_er_a1_frontfoot_straightshot_hb,
	    H1_BackfootStraightCoverDrive,
	    h1_r1_o2_el_c1_backfoot_covershot_hb,
	    h1_r1_o2_er_a1_backfoot_covershot_hb,
	    H1_FrontfootStraightSquareCut,
	    h1_r4_o1_el_c1_frontfoot_squarecut_hb,
	    h1_r4_o1_er_a1_frontfoot_squarecut_hb,
	    H1_Uppercut,
	    h1_r6_o1_el_c1_uppercut,
	    h1_r6_o1_er_a1_uppercut,
	    H1_FrontfootPull,
	    h1_r7_o2_el_c1_front_foot_pull,
	    h1_r7_o2_er_a1_front_foot_pull,
	    H1_BackfootPull,
	    h1_r11_o1_el_c1_backfoot_pull,
	    h1_r11_o1_er_a1_backfoot_pull,
        
        //Running 
        Run,
        CompleteRun,  
        ConsecutiveRun,
        CancelRun,
        Runout,
	    OtherGotRunout,
	  	    
		MissedBall,
				
		H3_StraightShot_Loft,
		h3_r1_o2_el_c3_straightshot_hb_loft,
		h3_r1_o2_er_a3_straightshot_hb_loft,
		H3_CoverShot_Loft,
		h3_r3_o2_er_a3_covershot_hb_loft,
		h3_r3_o2_el_c3_covershot_hb_loft,
		H3_Sweep_Loft,
		h3_r9_o2_er_a3_sweep_loft,
		h3_r9_o2_el_c3_sweep_loft,
		H3_Paddlesweep_Ground,
		h3_r9_o3_er_a3_paddlesweep_ground,
		h3_r9_o3_el_c3_paddlesweep_ground,
		H3_Slog_Onside_Loft,
		h3_r9_o2_er_a3_slog_onside_loft,
		h3_r9_o2_el_c3_slog_onside_loft,
		
		H2_FrontFoot_StraightShot_Loft,
		h2_r1_o1_er_a2_frontfoot_straightshot_hb_loft,
		h2_r1_o1_el_c2_frontfoot_straightshot_hb_loft,
		H2_BackFoot_CoverDrive_Ground,
		h2_r3_o2_er_a2_backfoot_coverdrive_ground,
		h2_r3_o2_el_c2_backfoot_coverdrive_ground,
		H2_Vintage_SquareDrive_Ground,
		h2_r5_o2_er_a2_vintage_squaredrive_ground,
		h2_r5_o2_el_c2_vintage_squaredrive_ground,
		H2_BackFoot_Pull_Ground,
		h2_r9_o2_er_a2_backfoot_pull_ground,
		h2_r9_o2_el_c2_backfoot_pull_ground,
		H2_BackFoot_OnDrive_Ground,
		h2_r9_o6_er_a2_backfoot_ondrive_ground,
		h2_r9_o6_el_c2_backfoot_ondrive_ground,
		
		H1_FrontFoot_CoverShot_Loft,
		h1_r1_o1_er_a1_frontfoot_covershot_hb_loft,
		h1_r1_o1_el_c1_frontfoot_covershot_hb_loft
    }

    /// <summary>
    /// Members take values 0 to 8 in the order written, A1 first and C3 last.
    /// </summary>
    public enum GridRegion
    {
        A1, A2, A3,
        B1, B2, B3,
        C1, C2, C3
    }

    public enum StumpsAnimation
    {
        Idle,
        Bowled,
        Stumping,
        DirectHit,
    }
}

/// <summary>
/// Wraps a three-value enum: PowerShot 0, TimedShot 1, GuidedShot 2.
/// </summary>
public class CBatsmanShotAnimationType
{
    public enum BatsmanShotAnimationType
    {
        PowerShot,
        TimedShot,
        GuidedShot
    }
}
