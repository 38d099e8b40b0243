/*
 * Game state that shows the world cup rank table page on entry and removes it on exit. Popup OK
 * presses are handled only for logout: when the shared logged-out flag is set, it is cleared and
 * the state machine returns to the main menu, whichever popup was clicked.
 */
using UnityEngine;
public class CWorldCupRankTableState : CGameState
{
    public CWorldCupRankTableState()
    {

    }

    public override void Initialize()
    {
        base.Initialize();
        m_stateEvent = CGameState.StateEvents.WORLD_CUP_RANK_TABLE_STATE;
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
        CObjectBehaviourSingleton<CUIManager>.Instance.AddPage(CUIPage.EUIPageId.WORLD_CUP_RANK_TABLE_PAGE, OnPageLoaded);
    }

    void destroyUI()
    {
        CObjectBehaviourSingleton<CUIManager>.Instance.RemovePage(CUIPage.EUIPageId.WORLD_CUP_RANK_TABLE_PAGE);
    }

    void OnPageLoaded(CUIPage aPage)
    {
    }

    public override void OnGenericPopupOkClicked(CGenericPopupPage.EPopupId a_PopUpId)
    {
        base.OnGenericPopupOkClicked(a_PopUpId);
        // Clearing the flag first means only the first OK after a logout triggers this return.
        if (CGameSettings.m_IsPlayerLoggedOut)
        {
            CGameSettings.m_IsPlayerLoggedOut = false;
            CGameFSM.Instance.TransitionTo(CGameState.StateEvents.MAINMENU_STATE, false);
        }

    }
}
