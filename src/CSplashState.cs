/*
 * Splash state that instantiates the splash prefab from the UI asset path, initializes the push
 * manager, and after a three-second coroutine moves to the main menu. OnExit destroys the
 * instantiated splash object.
 */
using System.Collections.Generic;
using UnityEngine;

public class CSplashState : CGameState
{
    GameObject m_splashGameObject;


    public CSplashState()
    {

    }

    public override void Initialize()
    {
        base.Initialize();
        m_stateEvent = CGameState.StateEvents.SPLASH_STATE;
    }


    public override void OnEnter()
    {
        base.OnEnter();

        // The asset path is set first because the Resources.Load path below is built from it.
        CGameSettings.setUIAssetPath();
        m_splashGameObject = (GameObject)Instantiate(Resources.Load(CGameSettings.UIAssetPath + "SPLASH"));

        // Initializing Push Manager
        MBSingleton<PushManager>.Instance.Initialize();

        StartCoroutine(WaitFor3Sec());
    }

    System.Collections.IEnumerator WaitFor3Sec()
    {
        // WaitForSeconds uses scaled time, so a time scale of zero would hold the splash on
        // screen.
        yield return new WaitForSeconds(3);
        TransitionTo(CGameState.StateEvents.MAINMENU_STATE, false);
    }

    public override void OnExit()
    {
        base.OnExit();
        Destroy(m_splashGameObject);
    }
}
