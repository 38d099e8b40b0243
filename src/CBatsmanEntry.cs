/*
 * In-game state for a new batsman walking in. On entry it notifies the game FSM, records the
 * stats-card condition when the player bats, and opens the batsman-entry page, whose skip callback
 * hands control to the module handler's batting-or-bowling check. On exit it applies the
 * post-entry attributes, removes the page and hides the stats-card animation.
 */
using UnityEngine;

public class CBatsmanEntry : CInGameState 
{
    #region Inherited_Methods
	
	
	public override void Initialize()
	{
		base.Initialize();
		// Binds this state to StateEvents.BatsmanEntry, the key that TransitionTo calls such as
		// the one in CBatsmanExit use to reach it.
		m_stateEvent = StateEvents.BatsmanEntry;
	}
	
	public override void OnEnter()
	{
		base.OnEnter();
		
		GameFSM.OnBatsmanEntry();
		
        if (CGameSettings.IsPlayerBatting)
        {
            DebugUtils.Log("@NextBatsman Entry in Ground", 4, DebugCategory.USER6);
            MBSingleton<CPlayerStatsOnCardAtActionOrIdle>.Instance.ConditionAtWhichStatsCardsShown = CPlayerStatsOnCardAtActionOrIdle.EConditionAtWhichStatsCardsShown.NEXT_BATSMAN_ENTRY;
        }
        
		// The skip handler can only be attached once the page exists, so it is wired in the
		// creation callback.
		CObjectBehaviourSingleton<CUIManager>.Instance.AddPage(CUIPage.EUIPageId.BATSMAN_ENTRY, OnPageCreated);
	}
	
	private void OnPageCreated(CUIPage page)
	{
		((CBatsmanEntryPage)page).SetCallBack(OnSkipCalled);
	}
	
	private void OnSkipCalled()
	{
        CGameModuleHandler.Instance.CheckBattingOrBowling();
    }
	
	public override void OnExit()
	{
		base.OnExit();
		
        GameModuleHandler.setAttriubuteAfterBatsmanEntry();
        
        CObjectBehaviourSingleton<CUIManager>.Instance.RemovePage(CUIPage.EUIPageId.BATSMAN_ENTRY);

        if (CGameSettings.IsPlayerBatting)
        {
            DebugUtils.Log("@NextBatsman Exit", 4, DebugCategory.USER5);
            MBSingleton<CPlayerStatsOnCardAtActionOrIdle>.Instance.HideAnimation();
        }
	}
	
    #endregion
}
