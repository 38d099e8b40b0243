using UnityEngine ;

/// <summary>
/// Settles the match result, adds the score to the local total and shows the result page.
/// </summary>
public class CResultState : CInGameState
{
	private bool m_UpdateProfile;
	public override void Initialize ()
	{
		base.Initialize () ;
		m_stateEvent = CInGameState.StateEvents.ResultState ;
	}

	public void SetUpdateProfileAtWorldTour(bool aBool)
	{
		m_UpdateProfile = aBool;
	}

	public override void OnEnter()
	{
		base.OnEnter();
		
		CMatchScoreManager matchManager = CGameFSM.Instance.MatchScoreManager;
		matchManager.SetMatchResult () ;
		// The score is added each time this state is entered.
		Singleton<ScoreManager>.Instance.UserLocalScore += Singleton<ScoreManager>.Instance.Score;
		// World Cup and batting-only modes keep the game assets alive past the result.
		if (GameFSM.CurrentGameMode != CGameFSM.EGameMode.WorldCup && GameFSM.CurrentGameMode != CGameFSM.EGameMode.OnlyBatting) {
			GameFSM.DestroyGameRelatedAssets ();		
		}

		CUtilities.ReleaseMemory ();

		GameFSM.p_SoundManagerInstance.StopSound(SoundType.sfx_cricket_inGame_crowd_01_lp);

		matchManager.SetQuikMatchResult();
		// A win is an event of the results page's experience panel; the match's points go to the
		// level module and the profile.
		if (matchManager.MatchResult == CWorldTourTeam.EMatchStatus.WIN)
		{
			CExperiencePointsSystem.p_ExperiencePointsInstance.AddExpPoints(e_EventTypes.Match_Won);
		}
		int l_iMatchXP = ExperienceCalculatorEvents.GetMatchExperiencePoints(GameFSM.UserTeamID, matchManager.MatchResult == CWorldTourTeam.EMatchStatus.WIN);
		CGameModuleHandler.LevelModule.AddXP(l_iMatchXP);
		CUserProfileRC.Instance.RCProfileData.GameXP += l_iMatchXP;
		// A World Cup match is recorded here, before the result page pays its reward and the score
		// card's skip reads m_WorldCupWon. The reward roll reads the matches played before this one;
		// the user's tie stores 0 as its winner. A return here from team management finds the game
		// already settled and records nothing.
		if (GameFSM.CurrentGameMode == CGameFSM.EGameMode.WorldCup &&
			GameFSM.WorldCupData.Tour.m_lstOfSeason[0].m_lstOfFixtures[GameFSM.m_CurrentFixtureIndex].m_lstOfTeam[GameFSM.m_CurrentMatchIndex].m_winningTeamID == -1)
		{
			Singleton<CRewardSystem>.Instance.GetRewardWorldCupMatch(matchManager.MatchResult);
			GameFSM.WorldCupSaveCurrentFixtureData(GameFSM.m_CurrentFixtureIndex, GameFSM.m_CurrentMatchIndex,
				matchManager.MatchResult == CWorldTourTeam.EMatchStatus.WIN ? GameFSM.UserTeamID : (matchManager.MatchResult == CWorldTourTeam.EMatchStatus.LOSE ? GameFSM.OppositionTeamID : 0));
			GameFSM.WorldCupSetMatchData();
		}
		else if (GameFSM.CurrentGameMode == CGameFSM.EGameMode.WorldTour)
		{
			Singleton<CRewardSystem>.Instance.GetRewardWorldTourMatch(matchManager.MatchResult);
		}


		setUpUI () ;

		if(GameFSM.FTUEManager.GetStatus() == CFTUEManager.eFTUEStatus.Bowling)
		{
			GameFSM.FTUEManager.CompleteFTUE();
		}

		if(GameFSM.FTUEManager.TestConditions(CFTUEManager.eFTUEStatus.Bowling ,CFTUEManager.eFTUEState.BowlingEnd ,CFTUEManager.eFTUEStateStatus.Complete))
		{
			GameFSM.FTUEManager.CheckFTUEStatus();
		}
	}

    public override void OnExit()
    {
		if(GameFSM.FTUEManager.TestConditions(CFTUEManager.eFTUEStatus.QuickMatchResult ,CFTUEManager.eFTUEState.QuickMatchResult ,CFTUEManager.eFTUEStateStatus.Executing))
		{
			GameFSM.FTUEManager.EventRaiseForRemoval();
			GameFSM.FTUEManager.CompleteFTUE();
			// Records that the first tutorial part is done once the quick match result tutorial is
			// closed.
			PlayerPrefs.SetInt("ftueFirstPartComplete", 1);
		}
        destroyUI () ;

		// Only these modes mark the user as no longer in a game here.
		if(GameFSM.CurrentGameMode == CGameFSM.EGameMode.QuickMatch 
           || GameFSM.CurrentGameMode == CGameFSM.EGameMode.OnlyBatting)
		{
			GameFSM.ResetIsUserInGameBool();
		}
		base.OnExit();
	}

	public void setUpUI()
	{
		CObjectBehaviourSingleton< CUIManager >.Instance.AddPage ( CUIPage.EUIPageId.RESULT_PAGE ,null) ;
	}

	private void destroyUI()
	{
		CObjectBehaviourSingleton< CUIManager >.Instance.RemovePage ( CUIPage.EUIPageId.RESULT_PAGE ) ;
	}
}
