using UnityEngine;

public class CLeaderBoardPageState : CGameState 
{
	#region Inherited Functions
	
	public CLeaderBoardPageState()
	{
		
	}
	
	public override void Initialize()
	{
		base.Initialize ();
		
		m_stateEvent = CGameState.StateEvents.LEADERBOARD_STATE;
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
	
	/// <summary>
	/// Used to perform actions whenever the Generic popup Cancel button is clicked.
	/// </summary>
	/// <param name="a_PopUpId">PopUp identifier.</param>
	public override void OnGenericPopupCancelClicked( CGenericPopupPage.EPopupId a_PopUpId)
	{
		base.OnGenericPopupCancelClicked( a_PopUpId );
		
        // Cancelling the popup returns to Profile if the leaderboard was opened from there, and to
        // the main menu otherwise.
        if(CGameFSM.PreviousState.m_stateEvent == CGameState.StateEvents.PROFILE_STATE)
        {
            TransitionTo(CGameState.StateEvents.PROFILE_STATE, false);
        }
        else
        {
            TransitionTo(CGameState.StateEvents.MAINMENU_STATE, false);
        }
		
	}
	
	/// <summary>
	/// Used to perform actions whenever the Generic popup OK button is clicked.
	/// </summary>
	/// <param name="a_PopUpId">PopUp identifier.</param>
	public override void OnGenericPopupOkClicked( CGenericPopupPage.EPopupId a_PopUpId)
	{
		base.OnGenericPopupOkClicked( a_PopUpId );
		
        // Pressing OK from a non-Profile entry reopens the leaderboard, which retries the load.
        if(CGameFSM.PreviousState.m_stateEvent == CGameState.StateEvents.PROFILE_STATE)
        {
            TransitionTo(CGameState.StateEvents.PROFILE_STATE, false);
        }
        else
        {
            GameFSM.OnLeaderBoardClicked();
        }
	}
	
	#endregion
	
	#region Custom Methods
	
	public void setUpUI()
	{
		// The page exists only while this state is active and is removed in OnExit.
		CUIManager.Instance.AddPage( CUIPage.EUIPageId.LEADER_BOARD_PAGE, null ); 
		
	}
	
	private void destroyUI()
	{
		CUIManager.Instance.RemovePage( CUIPage.EUIPageId.LEADER_BOARD_PAGE  );
	}
	
	#endregion
}
