/*
 * Login screen state that decides on entry how the player signs in. PC builds skip login entirely.
 * Otherwise saved PlayerPrefs credentials trigger an automatic sign-in, and without them the state
 * opens either the cross promotion login or the login page, depending on FTUE progress. Popup
 * callbacks route login errors to the main menu or the previous state and clear the loading page.
 */
using UnityEngine;

public class CLoginPageState : CGameState
{ 
    /// <summary>
    /// Set to true only on the path that sends an FTUE player to the cross promotion login state.
    /// </summary>
    public bool m_doOnce = false;

    public CLoginPageState()
    {
    }

    public override void Initialize()
    {
        base.Initialize();
        m_stateEvent = StateEvents.LOGIN_STATE;
    }

    public override void OnEnter()
    {
        base.OnEnter();

        setUpUI();
    }

    public override void OnExit()
    {
        base.OnExit();

        destroyUI();
    }
    
    public void setUpUI()
    {
        // Clears the launch loading scene and the background filler first, so they are gone on
        // every branch, including the early PC return.
        MBSingleton<CSceneLoadingHandler>.Instance.DeletionOfLoadingScene();
        CObjectBehaviourSingleton<CUIManager>.Instance.RemovePage(CUIPage.EUIPageId.BG_Filler);

        if(CDebugSettings.Instance.RunningForPCBuild == true)
        {
            GameFSM.TakeGameToCurrentGameMode();
            return;
        }

        CGameFSM.Instance.IsComingFromLoginForWorldCup = false;

        string l_LoginName = PlayerPrefs.GetString("loginId");
        string l_LoginPwd = PlayerPrefs.GetString("loginPassword");
        // A non-empty issueOnLastLogin value blocks automatic sign-in even when both credentials
        // are stored.
        string l_IssueOnLastLogin = PlayerPrefs.GetString("issueOnLastLogin", string.Empty);

        // If both LID and Password are non blank then we will sign in with them.
        if (l_LoginName != string.Empty && l_LoginName != null && string.IsNullOrEmpty(l_IssueOnLastLogin) && l_LoginPwd != string.Empty && l_LoginPwd != null)
        {
            CGameSettings.LoadingText = "Connecting To Server";
            // The loading page stays up while the sign-in runs; the popup handlers below remove
            // it.
            CObjectBehaviourSingleton<CUIManager>.Instance.AddPage(CUIPage.EUIPageId.GameLoading, null);

            GameFSM.OnLoginOkClicked(l_LoginName, l_LoginPwd, true);
        }
        // Show a login page.
        else
        {
            // Players who have completed the main-menu world tour highlight step go to the cross
            // promotion login instead of the plain login page.
            if (GameFSM.FTUEManager.TestConditions(CFTUEManager.eFTUEStatus.MainMenuWorldCupMatch, CFTUEManager.eFTUEState.MainMenuWorldTourHighlight, CFTUEManager.eFTUEStateStatus.Complete))
            {    
                m_doOnce = true;
                TransitionTo(StateEvents.CROSS_PROMOTION_LOGIN_STATE);
                GameFSM.FTUEManager.EventRaiseForShow();
            }
            else
            {
                CObjectBehaviourSingleton<CUIManager>.Instance.AddPage(CUIPage.EUIPageId.LOGIN_PAGE, null);
            }
        }
    }

    void destroyUI()
    {
        CObjectBehaviourSingleton<CUIManager>.Instance.RemovePage(CUIPage.EUIPageId.LOGIN_PAGE);
    }

    public override void OnGenericPopupCancelClicked(CGenericPopupPage.EPopupId a_PopUpId)
    {
        base.OnGenericPopupCancelClicked(a_PopUpId);

        DebugUtils.Log("Before FTUE TEST CONDITION", 5);
        // InvalidData returns to the main menu and LostInternetConnectivity returns to the state
        // the FSM left; other error types change no state.
        switch (GameFSM.ErrorType)
        {
            case CGameFSM.ErrorPopupType.InvalidData:
                DebugUtils.Log("ErrorPopupType.InvalidData", 5);
                CObjectBehaviourSingleton<CUIManager>.Instance.RemovePage(CUIPage.EUIPageId.GameLoading);
                TransitionTo(StateEvents.MAINMENU_STATE);
                break;
            case CGameFSM.ErrorPopupType.LostInternetConnectivity:
                CObjectBehaviourSingleton<CUIManager>.Instance.RemovePage(CUIPage.EUIPageId.GameLoading);
                DebugUtils.Log("else m_stateEvent == StateEvents.LOGIN_STATE", 5);
                TransitionTo(CGameFSM.PreviousState.m_stateEvent);
                break;
            default:
                break;
        }

        // Removes the loading page for the other error types as well, since the switch leaves it
        // in place for them.
        if (GameFSM.GameUIManager.GetPageByEnum(CUIPage.EUIPageId.GameLoading))
        {
            CObjectBehaviourSingleton<CUIManager>.Instance.RemovePage(CUIPage.EUIPageId.GameLoading);
        }
    }

    public override void OnGenericPopupOkClicked(CGenericPopupPage.EPopupId a_PopUpId)
    {
        base.OnGenericPopupOkClicked(a_PopUpId);
        
        CObjectBehaviourSingleton<CUIManager>.Instance.RemovePage(CUIPage.EUIPageId.GameLoading);
        GameFSM.CheckIfLoggedInOrNot();
    }

}
