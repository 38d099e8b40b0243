/*
 * Game state for the World Cup team select screen. It adds WORLD_CUP_TEAM_SELECT_PAGE on enter and
 * removes it on exit. An OK on any generic popup sends a logged-out player back to the main menu.
 */
using UnityEngine;

public class CWorldCupTeamSelectState : CGameState
{
    public CWorldCupTeamSelectState()
    {
    }

    public override void Initialize()
    {
        base.Initialize();
        m_stateEvent = StateEvents.WORLD_CUP_TEAM_SELECT_STATE;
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
        CObjectBehaviourSingleton<CUIManager>.Instance.AddPage(CUIPage.EUIPageId.WORLD_CUP_TEAM_SELECT_PAGE, OnPageLoaded);

    }

    void destroyUI()
    {
        CObjectBehaviourSingleton<CUIManager>.Instance.RemovePage(CUIPage.EUIPageId.WORLD_CUP_TEAM_SELECT_PAGE);
    }

    private void OnPageLoaded(CUIPage aPage)
    {

    }

    public override void OnGenericPopupOkClicked(CGenericPopupPage.EPopupId a_PopUpId)
    {
        base.OnGenericPopupOkClicked(a_PopUpId);

        // The popup id is not checked; only the logged-out flag decides. The flag is cleared
        // before the transition so that a later OK does not repeat it.
        if (CGameSettings.m_IsPlayerLoggedOut == true)
        {
            CGameSettings.m_IsPlayerLoggedOut = false;
            CGameFSM.Instance.TransitionTo(StateEvents.MAINMENU_STATE, false);
        }
    }

}
