/*
 * State that opens a batting innings with the opening batsmen. OnEnter clears the forced-quit
 * flag, notifies the FSM and advances the splash FTUE. It then initializes the stats-card
 * singleton, sets its condition for the player's opening batsmen and shows the team-strength page.
 * OnExit removes the skip page, raises the FTUE removal event while the batsman-entry tutorial
 * step is executing, and hides the stats-card animation when the player bats.
 */
using UnityEngine;

public class CBattingEntryState : CInGameState 
{
	#region Inherited_Methods
	
    public override void Initialize()
    {
        base.Initialize();
        m_stateEvent = StateEvents.BattingEntryState;
    }

    public override void OnEnter()
    {
        base.OnEnter();
		
		// CPauseMenuPage sets this flag to true when a match is quit, so it is cleared here to
		// start the new innings with it false.
		CGameSettings.GameForceQuit = false;
		
        GameFSM.OnBatsmanGameEntry();

        // A still-running Splash FTUE is completed here. Once its SplashEnd step reads Complete,
        // the manager re-evaluates which FTUE comes next.
        if (GameFSM.FTUEManager.GetStatus() == CFTUEManager.eFTUEStatus.Splash)
        {
            GameFSM.FTUEManager.CompleteFTUE();
        }

        if (CGameFSM.Instance.FTUEManager.TestConditions(CFTUEManager.eFTUEStatus.Splash, CFTUEManager.eFTUEState.SplashEnd, CFTUEManager.eFTUEStateStatus.Complete))
        {
            GameFSM.FTUEManager.CheckFTUEStatus();
        }
		
        // Initialize runs before the condition and flag are set below, so those values are not
        // overwritten by it.
        MBSingleton<CPlayerStatsOnCardAtActionOrIdle>.Instance.Initialize();

        if (CGameSettings.IsPlayerBatting)
        {
            DebugUtils.Log("@Openingbatsman Entry", 3, DebugCategory.USER6);
            MBSingleton<CPlayerStatsOnCardAtActionOrIdle>.Instance.ConditionAtWhichStatsCardsShown = CPlayerStatsOnCardAtActionOrIdle.EConditionAtWhichStatsCardsShown.OPENING_BATSMAN_ENTRY;
        }
		
		// Showing cards at batsman entry is enabled only when the whole tutorial is complete and
		// the player is batting.
		if (CGameFSM.Instance.FTUEManager.GetStatus() == CFTUEManager.eFTUEStatus.Complete && CGameSettings.IsPlayerBatting)
		{
			MBSingleton<CPlayerStatsOnCardAtActionOrIdle>.Instance.batsmanEntryStateforCards = true;
		}

        CObjectBehaviourSingleton<CUIManager>.Instance.AddPage(CUIPage.EUIPageId.TEAM_STRENGTH_ON_ENTRY, null);
    }

    public override void OnExit()
    {
        base.OnExit();
		
        GameFSM.RemoveSkipPage();
        
        if (CGameFSM.Instance.FTUEManager.TestConditions(CFTUEManager.eFTUEStatus.Batting, CFTUEManager.eFTUEState.BattingBatsmanEntry, CFTUEManager.eFTUEStateStatus.Executing))
        {
            GameFSM.FTUEManager.EventRaiseForRemoval();
        }
        
        if (CGameSettings.IsPlayerBatting)
        {
            DebugUtils.Log("@Openingbatsman Exit", 3, DebugCategory.USER6);
            MBSingleton<CPlayerStatsOnCardAtActionOrIdle>.Instance.HideAnimation();
        }
    }
	
    #endregion
}
