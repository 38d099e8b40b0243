/*
 * Multiplayer team selection screen state: entering adds the team select page and sets up its top
 * bar once it loads, and exiting removes the page. An OK press on a generic popup returns to the
 * main menu only after a logout; the logout flag is cleared first, so this fires once per logout.
 */
using UnityEngine;



public class CMultiplayerTeamSelectState : CGameState
{
    
    public CMultiplayerTeamSelectState()
    {
    }

    public override void Initialize()
    {
        base.Initialize();
        m_stateEvent = StateEvents.MULTIPAYER_TEAM_SELECT_STATE;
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
        CObjectBehaviourSingleton<CUIManager>.Instance.AddPage(CUIPage.EUIPageId.MULTIPLAYER_TEAM_SELECT_PAGE, new CUIPage.OnDownloadCompleteCallBack(OnPageLoaded));
    }

    void destroyUI()
    {
        CObjectBehaviourSingleton<CUIManager>.Instance.RemovePage(CUIPage.EUIPageId.MULTIPLAYER_TEAM_SELECT_PAGE);
    }

    void OnPageLoaded(CUIPage aPage)
    {
        // The callback is bound to MULTIPLAYER_TEAM_SELECT_PAGE, so the page is expected to be a
        // CMultiplayerTeamSelectPage.
        CMultiplayerTeamSelectPage l_Page = aPage as CMultiplayerTeamSelectPage;
        l_Page.SetUpTopBar();
    }

    void PlayerCardSelected()
    {
    }

    void WorlTourPlayClicked()
    {   
    }
    
    public override void OnGenericPopupOkClicked(CGenericPopupPage.EPopupId a_PopUpId)
    {
        base.OnGenericPopupOkClicked(a_PopUpId);

        if (CGameSettings.m_IsPlayerLoggedOut == true)
        {
            CGameSettings.m_IsPlayerLoggedOut = false;
            CGameFSM.Instance.TransitionTo(StateEvents.MAINMENU_STATE);
        }
    }
}
