/*
 * Game state for world cup fixture selection that adds its page on entry, removes it on exit, and
 * sends the player to the main menu from certain popups. A set logged-out flag takes precedence
 * over any popup id. Otherwise, OK on Popup1 also resets the world cup user data, and OK or Cancel
 * on Popup3 simply returns.
 */
using UnityEngine;
public class CWorldCupFixtureSelectState : CGameState
{
    public CWorldCupFixtureSelectState()
    {

    }

    public override void Initialize()
    {
        base.Initialize();
        m_stateEvent = CGameState.StateEvents.WORLD_CUP_FIXTURE_SELECT_STATE;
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
        CObjectBehaviourSingleton<CUIManager>.Instance.AddPage(CUIPage.EUIPageId.WORLD_CUP_FIXTURE_SELECT_PAGE, OnPageLoaded);
    }

    void destroyUI()
    {
        CObjectBehaviourSingleton<CUIManager>.Instance.RemovePage(CUIPage.EUIPageId.WORLD_CUP_FIXTURE_SELECT_PAGE);
    }
    

    void OnPageLoaded(CUIPage aPage)
    {
    }

    public override void OnGenericPopupOkClicked(CGenericPopupPage.EPopupId a_PopUpId)
    {
        base.OnGenericPopupOkClicked(a_PopUpId);
        // Checked before the popup id, so when the player is logged out, OK on Popup1 returns to
        // the main menu without resetting world cup data.
        if (CGameSettings.m_IsPlayerLoggedOut)
        {
            CGameSettings.m_IsPlayerLoggedOut = false;
            CGameFSM.Instance.TransitionTo(CGameState.StateEvents.MAINMENU_STATE, false);
        }
        else if (a_PopUpId == CGenericPopupPage.EPopupId.Popup1)
        {
            // The world cup data is reset before the transition to the main menu starts.
            CGameFSM.Instance.ResetWorldCupUserData(true);
            TransitionTo(CGameState.StateEvents.MAINMENU_STATE, false);
        }
        else if (a_PopUpId == CGenericPopupPage.EPopupId.Popup3)
        {
            CGameFSM.Instance.TransitionTo(CGameState.StateEvents.MAINMENU_STATE, false);
        }

    }

    /// <summary>
    /// Cancel ignores the logged-out flag and Popup1; only Popup3 leads to the main menu.
    /// </summary>
    public override void OnGenericPopupCancelClicked(CGenericPopupPage.EPopupId a_PopUpId)
    {
        base.OnGenericPopupCancelClicked(a_PopUpId);
        if (a_PopUpId == CGenericPopupPage.EPopupId.Popup3)
        {
            CGameFSM.Instance.TransitionTo(CGameState.StateEvents.MAINMENU_STATE, false);
        }
    }
}
