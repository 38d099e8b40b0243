/*
 * Entry point of the user registration scene: it skips straight to level 1 after a stored
 * successful key check, otherwise it shows the layout that fits the screen.
 */
using UnityEngine;
using GUIConsole;

public class CDRMUserRegMain : MonoBehaviour
{

public GameObject m_DRM_USER_REGISTRATION_16_9;
public GameObject m_DRM_USER_REGISTRATION_4_3;

	private void Awake ()
	{
		// Applying UID
		if(PlayerPrefs.GetString("LoadDRMUIDData", "Failed") == "Success")
		{
			// The return stops the UI asset path and layout setup from running for a scene that is
			// being replaced.
			Application.LoadLevel(1);
			return;
		}
		CGameSettings.setUIAssetPath();
		// For any resolution other than these two, neither layout's active state is changed.
		if(CGameSettings.CurrentResolution == CGameSettings.EResolution.Res_16_9)
		{
			NGUITools.SetActiveSelf(m_DRM_USER_REGISTRATION_16_9,true);
			NGUITools.SetActiveSelf(m_DRM_USER_REGISTRATION_4_3,false);
		}
		else if(CGameSettings.CurrentResolution == CGameSettings.EResolution.Res_4_3)
		{
			NGUITools.SetActiveSelf(m_DRM_USER_REGISTRATION_16_9,false);
			NGUITools.SetActiveSelf(m_DRM_USER_REGISTRATION_4_3,true);
		}
	}
}
