/*
 * In-game state for a dismissed batsman leaving the field. On entry it notifies the game FSM,
 * opens the batsman-exit page, sets the stats-card condition when the player bats and informs
 * CDataWDS. The page's Next button picks the following state, and on exit the page is removed and
 * the stats-card animation hidden.
 */
using UnityEngine;

public class CBatsmanExit : CInGameState 
{
    #region Inherited_Methods
	
	
	public override void Initialize()
	{
		base.Initialize();
		m_stateEvent = StateEvents.BatsmanExit;
	}
	
	public override void OnEnter()
	{
		base.OnEnter();
		
		GameFSM.OnBatsmanExit();
        
        CObjectBehaviourSingleton<CUIManager>.Instance.AddPage(CUIPage.EUIPageId.BATSMAN_EXIT, OnPageCreated);

        if (CGameSettings.IsPlayerBatting)
        {
            DebugUtils.Log("@CurrentBatsman Out going to pavilion Session Start", 4, DebugCategory.USER6);
            MBSingleton<CPlayerStatsOnCardAtActionOrIdle>.Instance.ConditionAtWhichStatsCardsShown = CPlayerStatsOnCardAtActionOrIdle.EConditionAtWhichStatsCardsShown.BATSMAN_EXIT;
        }

        CDataWDS.OnBatsmanExit();
	}
	
	private void OnPageCreated(CUIPage page)
	{
        ((CBatsmanExitPage)page).SetCallBack(NextPressed);
	}
	
	private void NextPressed()
	{	
        // When the player bats, the next batsman is chosen on the batting-order selection page
        // first. Otherwise play moves straight to BatsmanEntry.
        if (CGameSettings.IsPlayerBatting)
        	GetFSM().TransitionTo(StateEvents.BattingSelectionState);
		else
			GetFSM().TransitionTo(StateEvents.BatsmanEntry);
    }
	
	public override void OnExit()
	{
		base.OnExit();
		
        
        CObjectBehaviourSingleton<CUIManager>.Instance.RemovePage(CUIPage.EUIPageId.BATSMAN_EXIT);
        
        if (CGameSettings.IsPlayerBatting)
        {
            DebugUtils.Log("@batsman Out Session Exit", 4, DebugCategory.USER5);
            MBSingleton<CPlayerStatsOnCardAtActionOrIdle>.Instance.HideAnimation();
        }
	}
    #endregion
}
