/*
 * Game state for account creation. On entry it replaces the cross-promotion login page with the
 * create-account page, and on exit it removes the create-account page. The page instance arrives
 * later through the AddPage callback and is kept in m_Page. Both popup handlers run the base
 * handling first and then close the generic popup; the error type read from GameFSM picks a switch
 * branch, but every branch does the same removal.
 */
using UnityEngine;

public class CCreateAccountPageState : CGameState
{
	/// <summary>
	/// Set only when the UI manager reports the page created; null until then, and null if the
	/// created page is not a CCreateAccountPage.
	/// </summary>
	private CCreateAccountPage m_Page;

	#region PreDefined Methods
	public CCreateAccountPageState() : base() {}

	/// <summary>
	/// Start this instance.
	/// </summary>
	public override void Initialize()
	{
		base.Initialize();

		m_stateEvent = CGameState.StateEvents.CREATE_ACCOUNT_STATE;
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
	#endregion

	#region User Defined Methods
	/// <summary>
	/// Sets up UI for this state. It is called in OnEnter
	/// </summary>
	public void setUpUI()
	{
        // The login page is taken down before the create-account page is requested, so entering
        // from the login flow leaves only the new page.
        CObjectBehaviourSingleton<CUIManager>.Instance.RemovePage(CUIPage.EUIPageId.CROSS_PROMOTION_LOGIN_PAGE);
		CObjectBehaviourSingleton<CUIManager>.Instance.AddPage(CUIPage.EUIPageId.CREATE_ACCOUNT_PAGE, OnPageCreated);
	}

	/// <summary>
	/// UI Page created callback
	/// </summary>
	/// <param name="page">Page.</param>
	private void OnPageCreated(CUIPage page)
	{
		// The as cast yields null rather than throwing when the page is of another type.
		m_Page = page as CCreateAccountPage;
	}

	/// <summary>
	/// Destorys UI cretaed on state enter
	/// </summary>
	private void destroyUI()
	{
		CObjectBehaviourSingleton<CUIManager>.Instance.RemovePage(CUIPage.EUIPageId.CREATE_ACCOUNT_PAGE);
	}
	#endregion


    public override void OnGenericPopupOkClicked(CGenericPopupPage.EPopupId a_PopUpId)
    {
        base.OnGenericPopupOkClicked(a_PopUpId);
		  
        // The branches differ only in the case tested; each one closes the generic popup.
        switch(GameFSM.ErrorType)
        {
            case CGameFSM.ErrorPopupType.InvalidData:
                CObjectBehaviourSingleton<CUIManager>.Instance.RemovePage(CUIPage.EUIPageId.GENERIC_POPUP);
            break;

            case CGameFSM.ErrorPopupType.LostInternetConnectivity:
                CObjectBehaviourSingleton<CUIManager>.Instance.RemovePage(CUIPage.EUIPageId.GENERIC_POPUP);
            break;

            default:
                CObjectBehaviourSingleton<CUIManager>.Instance.RemovePage(CUIPage.EUIPageId.GENERIC_POPUP);
            break;
        }
    }
	
    public override void OnGenericPopupCancelClicked(CGenericPopupPage.EPopupId a_PopUpId)
    {
        base.OnGenericPopupCancelClicked(a_PopUpId);
		  
		switch(GameFSM.ErrorType)
		{
		case CGameFSM.ErrorPopupType.InvalidData:
            CObjectBehaviourSingleton<CUIManager>.Instance.RemovePage(CUIPage.EUIPageId.GENERIC_POPUP);
			break;
			
		case CGameFSM.ErrorPopupType.LostInternetConnectivity:
            CObjectBehaviourSingleton<CUIManager>.Instance.RemovePage(CUIPage.EUIPageId.GENERIC_POPUP);
			break;
			
		default:
            CObjectBehaviourSingleton<CUIManager>.Instance.RemovePage(CUIPage.EUIPageId.GENERIC_POPUP);
			break;
		}
	}

}
