/*
 * Game state for the World Cup try-and-buy screen, adding WORLD_CUP_TRY_AND_BUY_PAGE on enter and
 * removing it on exit. Its OK handler returns to the main menu for a logged-out player or for two
 * particular popups, and one of those first resets the World Cup user data.
 */
using UnityEngine;

public class CWorldCupTryAndBuyState : CGameState
{
    public CWorldCupTryAndBuyState()
    {
    }

    public override void Initialize()
    {
        base.Initialize();
        m_stateEvent = StateEvents.WORLD_CUP_TRY_AND_BUY_STATE;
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
        CObjectBehaviourSingleton<CUIManager>.Instance.AddPage(CUIPage.EUIPageId.WORLD_CUP_TRY_AND_BUY_PAGE, OnPageLoaded);

    }

    void destroyUI()
    {
        CObjectBehaviourSingleton<CUIManager>.Instance.RemovePage(CUIPage.EUIPageId.WORLD_CUP_TRY_AND_BUY_PAGE);
    }

    private void OnPageLoaded(CUIPage aPage)
    {

    }

    public override void OnGenericPopupOkClicked(CGenericPopupPage.EPopupId a_PopUpId)
    {
        base.OnGenericPopupOkClicked(a_PopUpId);

        // The logged-out case takes priority over the popup id. It clears the flag and transitions
        // without resetting any data.
        if (CGameSettings.m_IsPlayerLoggedOut == true)
        {
            CGameSettings.m_IsPlayerLoggedOut = false;
            CGameFSM.Instance.TransitionTo(StateEvents.MAINMENU_STATE, false);
        }
        else
        {
            if (a_PopUpId == CGenericPopupPage.EPopupId.Popup1)
            {
                // Popup1 resets the World Cup user data before leaving. Popup3 below leaves
                // without a reset, and other ids do nothing.
                CGameFSM.Instance.ResetWorldCupUserData(true);
                TransitionTo(StateEvents.MAINMENU_STATE, false);
            }

            if (a_PopUpId == CGenericPopupPage.EPopupId.Popup3)
            {
                TransitionTo(StateEvents.MAINMENU_STATE, false);
            }
        }


    }
}
