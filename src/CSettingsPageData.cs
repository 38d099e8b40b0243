/*
 * Holds a music state and a sound-effects state, each either On or Off, set by the constructor.
 */
using UnityEngine;

public class CSettingsPageData 
{
	public enum eMusicState
	{
		On,
		Off
	}
	public enum eSFXState
	{
		On,
		Off
	}
	
	
	public eMusicState m_MusicState;
	public eSFXState m_SFXState;
	public CSettingsPageData(eMusicState a_CurrentMusicState, eSFXState a_CurrentSFXState)
	{
		m_MusicState = a_CurrentMusicState;
		m_SFXState = a_CurrentSFXState;
	}
}
