/*
 * Shows a summary of the over just finished. SetOldBowlerData stores the outgoing bowler and takes
 * a snapshot of the over's stats, and SetNewBowlerData stores the incoming bowler. Both must run
 * before the page is created, because OnPageCreated copies these fields into the page. Entry adds
 * the page and notifies CDataWDS, and the page's close button moves play to the batting control
 * state.
 */
using UnityEngine;

public class COverCompleteIndicatorState : CInGameState
{
	
	private int m_OverNumber;
	private string m_OldBowlerName;
	private string m_OldBowlerType;
	private int m_RunsThisOver;
	private int m_TotalRunsInThisOver;
	private int m_WicketsThisOver;
	private int m_NoBallsThisOver;
	private int m_WideBallsThisOver;
	private int m_ByesThisOver;
	
	private string m_NewBowlerName;
	private string m_NewBowlerType;
	public override void Initialize ()
	{
		base.Initialize ();
		m_stateEvent = CInGameState.StateEvents.OverCompleteIndicator;
	}
	
	public override void OnEnter ()
	{
		base.OnEnter ();
		CObjectBehaviourSingleton< CUIManager >.Instance.AddPage ( CUIPage.EUIPageId.OVER_COMPLETE_INDICATOR, OnPageCreated) ;
		// The data notice goes out on every entry, after the page is requested.
		CDataWDS.OnOverComplete();
	}
	
	public override void OnExit ()
	{
		base.OnExit ();
		CObjectBehaviourSingleton< CUIManager >.Instance.RemovePage ( CUIPage.EUIPageId.OVER_COMPLETE_INDICATOR) ;
	}
	
	private void OnPageCreated(CUIPage page)
	{
		COverCompleteIndicator lOverCompletePage =  page as COverCompleteIndicator;
		lOverCompletePage.SetValues(OnCloseClicked,m_OverNumber,m_OldBowlerName,m_OldBowlerType,m_RunsThisOver,
		                            m_WicketsThisOver,m_NoBallsThisOver,m_WideBallsThisOver,
		                            m_NewBowlerName,m_NewBowlerType,m_TotalRunsInThisOver,m_ByesThisOver);
	}
	public void OnCloseClicked()
	{
		// Closing the summary always continues to batting control.
		GetFSM().TransitionTo(CInGameState.StateEvents.BattingControlState);
	}

	internal void SetOldBowlerData(CBowler Bowler)
	{
		m_OldBowlerName = Bowler.IGPlayer.m_strPlayerName;
		m_OldBowlerType = GetType(Bowler.IGPlayer.PlayerBowlerType, Bowler.IGPlayer.PlayerModelDetail.BowlingHand);
		 // The over's stats are taken together with the outgoing bowler, so they reflect the match
		 // at that call.
		 SetOverData();
	}


	/// <summary>
	/// The label is the bowling hand's enum name plus the kind, for example "&lt;hand&gt; Arm Leg
	/// Spin". The _RH and _LH variants share the plain kind's text, so the hand always comes from
	/// the model, not from the type suffix; unmatched types give "Medium Arm Medium".
	/// </summary>
	private string GetType(CIGModelPlayer.EBowlerType eBowlerType, CPlayerModel.EPlayerHandness  ePlayerHandness)
	{
		switch (eBowlerType)
		{
		case CIGModelPlayer.EBowlerType.Fast_RH:
			
		case CIGModelPlayer.EBowlerType.Fast_LH:

		case CIGModelPlayer.EBowlerType.Fast:
			return ePlayerHandness.ToString() + " Arm Fast";
		case CIGModelPlayer.EBowlerType.LegSpin_RH:
			
		case CIGModelPlayer.EBowlerType.LegSpin_LH:

		case CIGModelPlayer.EBowlerType.LegSpin:
			
			return ePlayerHandness.ToString() + " Arm Leg Spin";
		case CIGModelPlayer.EBowlerType.OffSpin_RH:
			
		case CIGModelPlayer.EBowlerType.OffSpin_LH:

		case CIGModelPlayer.EBowlerType.OffSpin:
			return ePlayerHandness.ToString() + " Arm Off Spin";
		case CIGModelPlayer.EBowlerType.Medium_RH:
			
		case CIGModelPlayer.EBowlerType.Medium_LH:

		case CIGModelPlayer.EBowlerType.Medium:
			return ePlayerHandness.ToString() + " Arm Medium";
		default:
			return "Medium Arm Medium";
		}
	}
	

	
	private void SetOverData()
	{
		// The over count comes from the opponent's balls bowled, floored: 12 balls gives 2, and 13
		// still gives 2.
		m_OverNumber= (int) Mathf.Floor( GameFSM.MatchScoreManager.m_OpponentMatchData.m_BallsBowled/6.0f);
		m_RunsThisOver = GameFSM.MatchScoreManager.GetRunsThisOver();
		m_WicketsThisOver = GameFSM.MatchScoreManager.GetWicketsThisOver();
		m_NoBallsThisOver = GameFSM.MatchScoreManager.GetNoBallsThisOver();
		m_WideBallsThisOver = GameFSM.MatchScoreManager.GetWideThisOver();
		m_ByesThisOver = GameFSM.MatchScoreManager.GetByesThisOver();
		// Example: 5 runs, 1 no ball, 2 wides and 0 byes give a total of 8.
		m_TotalRunsInThisOver = m_RunsThisOver + m_NoBallsThisOver + m_WideBallsThisOver + m_ByesThisOver;
	}

	internal void SetNewBowlerData(CBowler Bowler)
	{
		m_NewBowlerName = Bowler.IGPlayer.m_strPlayerName;
		m_NewBowlerType =   GetType(Bowler.IGPlayer.PlayerBowlerType, Bowler.IGPlayer.PlayerModelDetail.BowlingHand);
	}
	
}
