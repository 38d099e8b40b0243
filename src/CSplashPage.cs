/*
 * Runs the splash scene as a coroutine. It records the start time, initialises push notifications,
 * picks the title sprite for the screen ratio, switches the UI atlas between two one-second waits,
 * and then loads the base scene.
 */
using UnityEngine;
using System.Collections;
using System;

public class CSplashPage : MonoBehaviour
{
	public UISprite		m_BG;
	private IEnumerator Start()
    {
        DateTime myUtc11Time = DateTime.UtcNow;

        Debug.Log("saveUtcNow" + myUtc11Time.AddMinutes(40));
        CGameSettings.startTimimg = Time.realtimeSinceStartup.ToString();

        PlayerPrefs.SetInt("loadingRms", 1);

        MBSingleton<PushManager>.Instance.Initialize();
		setSplashPage();
		// WaitForSeconds runs on scaled time, so a time scale left at zero would stall the waits
		// below.
		Time.timeScale = 1.0f;

		ImmersiveModeEnabler.p_GetInstance.HideNavigationBar();
		
		//Wait Till The BG Gets Updated
		yield return new WaitForSeconds(1);
		
		// Control waits for the atlas switch to finish before the final wait and the scene change.
		yield return StartCoroutine(MBSingleton<CAtlasChanger>.Instance.SwitchAtlas());
		
		yield return new WaitForSeconds(1);
		MBSingleton<CSceneLoadingHandler>.Instance.SwitchLevel(CGameSettings.EGameScenes.SplashScene, CGameSettings.EGameScenes.BaseScene );
    }

	private void setSplashPage()
	{	
		CGameSettings.setUIAssetPath();
		
		// Only the 4:3 resolution gets the alternate title sprite; every other resolution
		// uses the 1280X720 one.
		if(CGameSettings.CurrentResolution == CGameSettings.EResolution.Res_4_3)
		{
			m_BG.spriteName ="Title_1024X768";
		}
		else
		{
			m_BG.spriteName ="Title_1280X720";
		}
		
	}
}
