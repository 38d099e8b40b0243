/*
 * Shows the bowling order selection page. When the page is created, it is filled with the user's
 * match data and given NextPressed as its callback. NextPressed hands the chosen index to
 * GameFSM.OnBowlerSelectionByUser.
 */
using UnityEngine;

public class CBowlingSelectionState : CInGameState
{
	public CBowlingSelectionPage m_page = null ;

	public override void Initialize ()
	{
		base.Initialize ();
		m_stateEvent = CInGameState.StateEvents.BowlingSelectionState;
	}

	public override void OnEnter ()
	{
		base.OnEnter ();
		CObjectBehaviourSingleton< CUIManager >.Instance.AddPage ( CUIPage.EUIPageId.BOWLING_ORDER_SELECTION_PAGE,  OnBowlingSelectionPageCreated ) ;
	}

	public void OnBowlingSelectionPageCreated( CUIPage aPage )
	{
		m_page = aPage as CBowlingSelectionPage ;
		m_page.FillData ( CGameModuleHandler.Instance.MatchScoreManager.m_UserMatchData, NextPressed ) ;

		// When the select-team tutorial step is complete, the next tutorial prompt is shown over
		// this page.
		if(GameFSM.FTUEManager.TestConditions(CFTUEManager.eFTUEStatus.MainMenuWorldCupMatch , CFTUEManager.eFTUEState.WorldTourSelectTeamForMatch , CFTUEManager.eFTUEStateStatus.Complete))
		{
			GameFSM.FTUEManager.EventRaiseForShow();
		}
	}


	public override void OnExit ()
	{
		base.OnExit ();
		m_page = null ;
		CObjectBehaviourSingleton< CUIManager >.Instance.RemovePage ( CUIPage.EUIPageId.BOWLING_ORDER_SELECTION_PAGE ) ;
	}


	public void NextPressed (int aSelection)
	{
		// The running select-bowler tutorial prompt is removed before the selection is passed on.
		if(GameFSM.FTUEManager.TestConditions(CFTUEManager.eFTUEStatus.MainMenuWorldCupMatch , CFTUEManager.eFTUEState.WorldTourSelectBowler , CFTUEManager.eFTUEStateStatus.Executing))
		{
			GameFSM.FTUEManager.EventRaiseForRemoval();
		}

		GameFSM.OnBowlerSelectionByUser (aSelection) ;
	}
}
