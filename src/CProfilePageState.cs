/*
 * Game state that adds the profile page on entry and removes it on exit. It also handles the OK
 * button of generic popups: when the shared logged-out flag is set, it clears the flag and sends
 * the state machine back to the main menu.
 */
using UnityEngine;

public class CProfilePageState : CGameState
{
    public CProfilePageState()
    {
    }

    public override void Initialize()
    {
        base.Initialize();
        m_stateEvent = CGameState.StateEvents.PROFILE_STATE;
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
        CObjectBehaviourSingleton<CUIManager>.Instance.AddPage(CUIPage.EUIPageId.PROFILE_LATEST_NEW_WIREFRAME, null);
    }

    void destroyUI()
    {
        CObjectBehaviourSingleton<CUIManager>.Instance.RemovePage(CUIPage.EUIPageId.PROFILE_LATEST_NEW_WIREFRAME);
    }

    public override void OnGenericPopupOkClicked(CGenericPopupPage.EPopupId a_PopUpId)
    {
        base.OnGenericPopupOkClicked(a_PopUpId);
        // The popup id is ignored, so any popup's OK acts when the flag is set. Clearing the flag
        // first means only one OK per logout triggers the return.
        if (CGameSettings.m_IsPlayerLoggedOut)
        {
            CGameSettings.m_IsPlayerLoggedOut = false;
            CGameFSM.Instance.TransitionTo(CGameState.StateEvents.MAINMENU_STATE, false);
        }
    }
}
