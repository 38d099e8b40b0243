/*
 * Game state that shows the cross-promotion login page while current and routes the outcome of
 * generic popups. Cancel reads the error type kept by GameFSM: invalid data sends the player to
 * the main menu, lost connectivity returns to the previous state, and any other type stays here.
 * On OK, the loading page is removed and GameFSM checks the login status again.
 */
using UnityEngine;

public class CCrossPromotionLoginState : CGameState {

    #region PreDefined Methods

    public CCrossPromotionLoginState() : base() {}
	/// <summary>
	/// Start this instance.
	/// </summary>
    public override void Initialize()
    {
        base.Initialize();

        m_stateEvent = CGameState.StateEvents.CROSS_PROMOTION_LOGIN_STATE;
    }
    public override void OnEnter()
	{
		base.OnEnter();
        setUpUI();
    }
    public void setUpUI()
	{
		CObjectBehaviourSingleton<CUIManager>.Instance.AddPage(CUIPage.EUIPageId.CROSS_PROMOTION_LOGIN_PAGE, null);
    }
	
    private void destroyUI()
	{
        CObjectBehaviourSingleton<CUIManager>.Instance.RemovePage(CUIPage.EUIPageId.CROSS_PROMOTION_LOGIN_PAGE);
    }
	
	public override void OnExit()
	{
		base.OnExit();
		destroyUI();
	}
    #endregion

    public override void OnGenericPopupCancelClicked(CGenericPopupPage.EPopupId a_PopUpId)
    {
        base.OnGenericPopupCancelClicked(a_PopUpId);

        DebugUtils.Log("Before FTUE TEST CONDITION", 5, DebugCategory.ALL);

        switch (GameFSM.ErrorType)
        {
            case CGameFSM.ErrorPopupType.InvalidData:
                DebugUtils.Log("ErrorPopupType.InvalidData", 5, DebugCategory.ALL);
                // The loading page is removed before TransitionTo, so the main menu is entered
                // without it.
                CObjectBehaviourSingleton<CUIManager>.Instance.RemovePage(CUIPage.EUIPageId.GameLoading);
                TransitionTo(CGameState.StateEvents.MAINMENU_STATE, false);
                break;

            case CGameFSM.ErrorPopupType.LostInternetConnectivity:
                CObjectBehaviourSingleton<CUIManager>.Instance.RemovePage(CUIPage.EUIPageId.GameLoading);
                DebugUtils.Log("else m_stateEvent == StateEvents.LOGIN_STATE", 5, DebugCategory.ALL);
                // Goes back to the state recorded as previous in CGameFSM rather than to a fixed
                // state.
                TransitionTo(CGameFSM.PreviousState.m_stateEvent, false);
                break;

            default:
                break;
        }

        // Covers the default branch, which removes nothing. The check skips RemovePage when no
        // loading page is found.
        if (GameFSM.GameUIManager.GetPageByEnum(CUIPage.EUIPageId.GameLoading))
            CObjectBehaviourSingleton<CUIManager>.Instance.RemovePage(CUIPage.EUIPageId.GameLoading);
    }

    public override void OnGenericPopupOkClicked(CGenericPopupPage.EPopupId a_PopUpId)
    {
        base.OnGenericPopupOkClicked(a_PopUpId);

        CObjectBehaviourSingleton<CUIManager>.Instance.RemovePage(CUIPage.EUIPageId.GameLoading);
        GameFSM.CheckIfLoggedInOrNot();
    }

}
