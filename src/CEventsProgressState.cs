/*
 * Game state for event progress that adds no page of its own and reacts to popups and to
 * ProceedToNextScreen. Proceeding sends the player to team selection when no playing country is
 * set, and to fixtures otherwise. Cancelling a popup returns to the main menu and shows a
 * connection-lost error there.
 */
using UnityEngine;

public class CEventsProgressState : CGameState
{
	public CEventsProgressState() :base(){}

	#region PreDefined Methods
	public override void Initialize()
	{
		base.Initialize();
		
		m_stateEvent = CGameState.StateEvents.EVENTS_PROGRESS_STATE;
	}

	public override void OnEnter()
	{
		base.OnEnter();
	}

	public void onPageLoaded(CUIPage page)
		{
		}
	
	public override void OnExit()
	{
		base.OnExit();
	}
	#endregion

	#region Custom Methods
    public override void OnGenericPopupOkClicked(CGenericPopupPage.EPopupId a_PopUpId)
    {
        base.OnGenericPopupOkClicked(a_PopUpId);

        // The online check that shows the message runs again only when GameFSM reports the game
        // offline.
        if (GameFSM.IsNotOnline())
        {
            GameFSM.IsOnlineIfNotShowMessage();
        }
    }

    public override void ProceedToNextScreen()
    {
        base.ProceedToNextScreen();

        // Called before the country id is read.
        MBSingleton<CEventsManager>.Instance.TournamentOverSanityCheck();
        // A country id of -1 sends the player to team selection; any other id, for example 4, goes
        // straight to fixtures.
        if (MBSingleton<CEventsManager>.Instance.GetPlayingCountryId() == -1)
        {
            GameFSM.TransitionTo(CGameState.StateEvents.EVENTS_WDS_TEAM_SELECT_STATE, false);    
        }
        else
        {
            GameFSM.TransitionTo(CGameState.StateEvents.EVENTS_WDS_FIXTURES_STATE, false);    
        }
        
    }

    public override void OnGenericPopupCancelClicked(CGenericPopupPage.EPopupId a_PopUpId)
    {
        base.OnGenericPopupCancelClicked(a_PopUpId);
        GameFSM.TransitionTo(CGameState.StateEvents.MAINMENU_STATE, false);
        // The popup is requested after the transition to the main menu; OfflineErrorMessage fills
        // it in once the page is created.
        CObjectBehaviourSingleton<CUIManager>.Instance.AddPage(CUIPage.EUIPageId.GENERIC_POPUP, OfflineErrorMessage);
		
    }
	
    /// <summary>
    /// Casts the created page to CGenericPopupPage and sets the message, message type, title, popup
    /// id and popup type.
    /// </summary>
    private void OfflineErrorMessage(CUIPage a_Page)
    {
        (a_Page as CGenericPopupPage).ShowPopUp(
            "Online connection lost.",
            CGenericPopupPage.eMessageType.ErrorInfo,
            "Internet Connectivity Lost",
            CGenericPopupPage.EPopupId.Popup1,
            CGenericPopupPage.EPopupType.Other);
    }

    #endregion
}
