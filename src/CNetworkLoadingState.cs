/*
 * Network loading state shown while server data is fetched. Entering adds the loading page with
 * its text and starts a five-second FTUE splash timer. The page callback deletes the launch
 * loading scene, and exiting removes the page. Login-related popups send the player to the login
 * state, and any popup answer re-shows the loading text.
 */
using UnityEngine;



public class CNetworkLoadingState : CGameState
{
    public CNetworkLoadingState()
    {
    }

    public override void Initialize()
    {
        base.Initialize();
        m_stateEvent = StateEvents.NETWORK_LOADING;
    }

    public override void OnEnter()
    {
        base.OnEnter();

        setUpUI();

        DebugUtils.Log("GameFSM.FTUEManager.GetStatus() = " + GameFSM.FTUEManager.GetStatus() + " : GameFSM.FTUEManager.GetState() = " + GameFSM.FTUEManager.GetState() + " : GameFSM.FTUEManager.GetStateStatus() = " + GameFSM.FTUEManager.GetStateStatus());
        // Invoke runs the splash check once after 5 seconds, and the check itself may reschedule.
        Invoke("InvokeShowNextTutorialSplashScreen", 5f);
    }

    public override void OnExit()
    {
        base.OnExit();

        destroyUI();
    }
    
    public void setUpUI()
    {
        CGameSettings.LoadingText = "Fetching Server data";

        CObjectBehaviourSingleton<CUIManager>.Instance.AddPage(CUIPage.EUIPageId.GameLoading, OnPageLoaded);
    }

    private void OnPageLoaded(CUIPage page)
    {
        MBSingleton<CSceneLoadingHandler>.Instance.DeletionOfLoadingScene();
    }

    private void InvokeShowNextTutorialSplashScreen()
    {
        // Splash1 executing advances the splash and checks again 5 seconds later; Splash2
        // executing advances without rescheduling. Example: with entry at 0 s, Splash1 advances at
        // 5 s, and if Splash2 is then executing it advances at 10 s and the timer stops.
        if (GameFSM.FTUEManager.TestConditions(CFTUEManager.eFTUEStatus.Splash, CFTUEManager.eFTUEState.Splash1, CFTUEManager.eFTUEStateStatus.Executing))
        {
            GameFSM.FTUEManager.EventRaiseForRemoval();
            GameFSM.FTUEManager.EventRaiseForShow();
            Invoke("InvokeShowNextTutorialSplashScreen", 5f);
        }

        else if (GameFSM.FTUEManager.TestConditions(CFTUEManager.eFTUEStatus.Splash, CFTUEManager.eFTUEState.Splash2, CFTUEManager.eFTUEStateStatus.Executing))
        {
            GameFSM.FTUEManager.EventRaiseForRemoval();
            GameFSM.FTUEManager.EventRaiseForShow();
        }
    }

    void destroyUI()
    {
        CObjectBehaviourSingleton<CUIManager>.Instance.RemovePage(CUIPage.EUIPageId.GameLoading);
    }

    public override void OnGenericPopupOkClicked(CGenericPopupPage.EPopupId a_PopUpId)
    {
        base.OnGenericPopupOkClicked(a_PopUpId);

        if (a_PopUpId == CGenericPopupPage.EPopupId.PopUpLoginRelated)
        {
            GameFSM.TransitionTo(CGameState.StateEvents.LOGIN_STATE);
        }
        ShowHintText();
    }

    public override void OnGenericPopupCancelClicked(CGenericPopupPage.EPopupId a_PopUpId)
    {
        base.OnGenericPopupCancelClicked(a_PopUpId);

        if (a_PopUpId == CGenericPopupPage.EPopupId.PopUpLoginRelated)
        {           
            GameFSM.TransitionTo(CGameState.StateEvents.LOGIN_STATE);
        }
        ShowHintText();
    }

    private void ShowHintText()
    {
        CUIPage l_Page = CObjectBehaviourSingleton<CUIManager>.Instance.GetPageByEnum(CUIPage.EUIPageId.GameLoading);
        // The loading page may already be gone, so the text is re-enabled only when the page is
        // found, and the page is cast to CLoadingPage.
        if (l_Page != null)
        {
            ((l_Page as CLoadingPage).m_LoadingText).gameObject.SetActive(true);
        }
    }
}
