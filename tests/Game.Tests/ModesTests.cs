using System.Linq;
using UnityEngine;
using Xunit;

public class ModesTests
{
	static GameHost MainMenu()
	{
		GameHost host = TestHost.StartAtMainMenu();
		Assert.Equal(CGameState.StateEvents.MAINMENU_STATE, CGameFSM.Instance.CurrentState.m_stateEvent);
		return host;
	}

	/// <summary>The match's end as the game records it: the in-game result, then the way back to the menu scene's mode screen.</summary>
	static string EndWorldTourMatch(GameHost a_Host, int a_UserRuns, int a_OpponentRuns)
	{
		CMatchScoreManager score = CGameFSM.Instance.MatchScoreManager;
		score.m_UserMatchData.m_TotalScore = a_UserRuns;
		score.m_OpponentMatchData.m_TotalScore = a_OpponentRuns;
		score.SetMatchResult();
		CGameFSM.Instance.GetStateByTransitionEvent<CWorldTourProgressionResultsState>(CGameState.StateEvents.WORLD_TOUR_RESULTS_STATE).SetUpdateProfileAtWorldTour(true);
		CGameFSM.Instance.TransitionTo(CGameState.StateEvents.WORLD_TOUR_RESULTS_STATE, false);
		return a_Host.RunUntilIdle();
	}

	[Fact]
	public void WorldTourRunsFromTheMapToTheTossWithTheCountryQuotaAndScoresTheResult()
	{
		GameHost host = MainMenu();
		string map = host.Click("OnWorldTourClick");
		Assert.Contains("[page WORLD_TOUR_PROGRESSION_MAIN_MAP_PAGE]", map);
		Assert.Contains("m_TrophyName: India Bronze Trophy", map);
		Assert.Contains("m_PlayButtonTextLabel: PLAY", map);

		Assert.Contains("Name: India Silver Trophy", host.Click("India"));
		string fixtures = host.Click("Trophy0");
		Assert.Contains("m_TrophyNameLabel: India Bronze Trophy", fixtures);
		Assert.Contains("Opponent0: India North", fixtures);
		string teamSelect = host.Click("OnPlayClicked");
		// The starter squad holds one Indian card: India asks for one player from India and ten from elsewhere.
		Assert.Contains("m_SelectedCountryPlayers: 1 / 1", teamSelect);
		Assert.Contains("m_PlayersSelected: 10 / 10", teamSelect);

		UnityEngine.Random.InitState(2);
		Assert.Contains("[page TossSelectionPage]", host.Click("WorldTourPlayClick"));
		// The toss won, the user's side shows the sprite of the saved team logo (id 0, GenericLogo_1).
		CTossPage toss = (CTossPage)CUIManager.Instance.ActiveUIPageDictionary[CUIPage.EUIPageId.TossSelectionPage];
		Assert.Same(Resources.Load<Sprite>("Country/GenericLogo_1"), toss.m_myTeamWTLogo.sprite2D);
		CFixtures fixture = CGameFSM.Instance.CurrentTourData.Tour.OnGoingSeason.OnGoingFixture;
		CWorldTourTeam opponent = fixture.m_lstOfTeam.First(x => x.m_iMatchID == CGameFSM.Instance.MatchID);
		Assert.Equal(fixture.m_lstOfTeam[0], opponent);

		string results = EndWorldTourMatch(host, 120, 80);
		Assert.Contains("[page WORLD_TOUR_CUP_RESULTS_PAGE]", results);
		Assert.Contains("m_PanelHeadingText: OBJECTIVES", results);
		Assert.Equal(CWorldTourTeam.EMatchStatus.WIN, opponent.m_MatchStatus);
		Assert.Equal(2, fixture.UserPointForFixture);
		Assert.Equal(1, fixture.m_MatchPlayed);

		map = host.Click("OnNextButtonClick");
		Assert.Contains("[page WORLD_TOUR_PROGRESSION_MAIN_MAP_PAGE]", map);
		Assert.Contains("m_Results: WIN", map);
		Assert.Contains("m_TrophyPlayed: 1/3", map);
		Assert.Contains("m_TrophyPoints: 2", map);

		// The other two fixtures of the trophy, from the map's PLAY strip: the trophy is completed and unlocks the next one.
		for (int i = 1; i < 3; i++)
		{
			Assert.Contains("[page WORLD_TOUR_PROGRESSION_TEAM_SELECT_PAGE]", host.Click("m_PlayButton"));
			host.Click("WorldTourPlayClick");
			Assert.Equal(fixture.m_lstOfTeam[i].m_iMatchID, CGameFSM.Instance.MatchID);
			EndWorldTourMatch(host, 60, 60 + (2 - i) * 30);
			host.Click("OnNextButtonClick");
		}
		Assert.Equal(CWorldTourTeam.EMatchStatus.LOSE, fixture.m_lstOfTeam[1].m_MatchStatus);
		Assert.Equal(CWorldTourTeam.EMatchStatus.DRAW, fixture.m_lstOfTeam[2].m_MatchStatus);
		Assert.Equal(3, fixture.UserPointForFixture);
		Assert.False(CGameFSM.Instance.CurrentTourData.Tour.OnGoingSeason.m_lstOfFixtures[1].m_bLock);
	}

	[Fact]
	public void WorldCupStaysLockedWhileBillingDeclinesAndOpensItsFixturesOnceBought()
	{
		GameHost host = MainMenu();
		Assert.Contains("[page MAIN_MENU_PAGE]", host.Click("OnWorldCupButtonClicked"));
		Assert.False(CGameFSM.Instance.m_IsWorldCupPurchased);
		Assert.Equal(CGameState.StateEvents.MAINMENU_STATE, CGameFSM.Instance.CurrentState.m_stateEvent);

		UnityEngine.Purchasing.StandInStore.ApproveNextPurchase = true;
		host.Click("OnWorldCupButtonClicked");
		Assert.True(CGameFSM.Instance.m_IsWorldCupPurchased);

		string teams = host.Click("OnWorldCupButtonClicked");
		Assert.Contains("[page WORLD_CUP_TEAM_SELECT_PAGE]", teams);
		Assert.Contains("Name: SOUTH AFRICA", teams);
		host.Click("Team2");
		string fixtures = host.Click("OnContinueButtonClicked");
		Assert.Equal((int)CWorldCupTeamSelectPage.TeamNames.Sri_Lanka, CGameFSM.Instance.WorldCup_PlayerTeamID);
		Assert.Contains("[page WORLD_CUP_FIXTURE_SELECT_PAGE]", fixtures);
		Assert.Contains("m_PlayButtonLabel: Play", fixtures);
		Assert.Contains("m_LabelMatchCountToQuarterFinals: 6 MATCHES TO", fixtures);
		// The group game before the user's first one is settled for the side named first.
		Assert.Contains("m_MatchBetweenText: ENGLAND vs SRI LANKA", fixtures);
		Assert.Equal((int)CWorldCupTeamSelectPage.TeamNames.England, CGameFSM.Instance.WorldCupData.Tour.m_lstOfSeason[0].m_lstOfFixtures[0].m_lstOfTeam[0].m_winningTeamID);
		Assert.Equal((int)CWorldCupTeamSelectPage.TeamNames.England, CGameFSM.Instance.OppositionTeamID);

		string table = host.Click("OnRankTableClicked");
		Assert.Contains("[page WORLD_CUP_RANK_TABLE_PAGE]", table);
		Assert.Contains("m_MatchesWon: 1", table);
	}

	/// <summary>A World Cup match from the fixture page's Play, the user bowling first; the second innings ends at the ball limit, the user's 120 past the rival's 80.</summary>
	static string WinWorldCupMatch(GameHost a_Host)
	{
		UnityEngine.Random.InitState(2);
		Assert.Contains("<OnClickBowling>", a_Host.Click("PlayMatchClicked"));
		a_Host.Click("OnClickBowling");
		a_Host.Click("NextButtonPressed");
		CMatchScoreManager score = CGameFSM.Instance.MatchScoreManager;
		CGameSettings.ECurrentInning = CGameSettings.EMatchInnings.SecondInning;
		score.m_OpponentMatchData.m_TotalScore = 80;
		score.m_UserMatchData.m_TotalScore = 120;
		score.m_UserMatchData.m_BallsBowled = CGameSettings.MaxBallToLoopAGame;
		CGameFSM.ModuleHandler.MoveToNextBallLogic();
		return a_Host.RunUntilIdle();
	}

	[Fact]
	public void WorldCupRecordsEachResultBeforeTheSkipAndAWonFinalPaysTheCup()
	{
		GameHost host = MainMenu();
		UnityEngine.Purchasing.StandInStore.ApproveNextPurchase = true;
		host.Click("OnWorldCupButtonClicked");
		host.Click("OnWorldCupButtonClicked");
		host.Click("Team2");
		host.Click("OnContinueButtonClicked");
		int sriLanka = (int)CWorldCupTeamSelectPage.TeamNames.Sri_Lanka;
		System.Collections.Generic.List<CFixtures> cup = CGameFSM.Instance.WorldCupData.Tour.m_lstOfSeason[0].m_lstOfFixtures;
		CWorldTourTeam game = cup[0].m_lstOfTeam[CGameFSM.Instance.m_CurrentMatchIndex];
		Assert.Contains("[page RESULT_PAGE]", WinWorldCupMatch(host));
		Assert.Equal(sriLanka, game.m_winningTeamID);
		Assert.Equal(1, CGameFSM.Instance.m_UserNoOfMatchecsPlayed);
		Assert.Contains("[page WORLD_TOUR_CUP_RESULTS_PAGE]", host.Click("OnClickSkip"));

		// Every earlier game of the user's settled: the final against England comes next, and winning it wins the cup.
		for (int f = 0; f < 3; f++)
		{
			foreach (CWorldTourTeam t in cup[f].m_lstOfTeam.Where(x => (x.m_team1ID == sriLanka || x.m_team2ID == sriLanka) && x.m_winningTeamID == -1))
			{
				t.m_winningTeamID = sriLanka;
			}
		}
		cup[3].m_lstOfTeam[0].m_team1ID = sriLanka;
		cup[3].m_lstOfTeam[0].m_team2ID = (int)CWorldCupTeamSelectPage.TeamNames.England;
		CGameFSM.Instance.m_UserNoOfMatchecsPlayed = 8;
		Assert.Contains("[page WORLD_CUP_FIXTURE_SELECT_PAGE]", host.Click("OnNextButtonClick"));
		int gold = CUserInventory.Instance.UserProfile.Gold;
		Assert.Contains("m_PopUpErrorInfoMessage: You Won The WorldCup", WinWorldCupMatch(host));
		Assert.Equal(sriLanka, cup[3].m_lstOfTeam[0].m_winningTeamID);
		Assert.True(CGameFSM.Instance.m_WorldCupWon);
		host.Click("OnClickSkip");
		Assert.All(new[] { "vip(Clone)", "world_cup(Clone)" }, x => Assert.NotNull(GameObject.Find(x)));
		// the fielders' ceremony clip ends the ceremony by itself
		Assert.Contains("[page WORLD_TOUR_CUP_RESULTS_PAGE]", host.RunUntilIdle());
		Assert.Null(GameObject.Find("vip(Clone)"));
		Assert.Equal(1, CGameFSM.Instance.m_NoOfWorldCupWon);
		Assert.Equal(gold + 300, CUserInventory.Instance.UserProfile.Gold);
	}

	[Fact]
	public void BattingStarStaysLockedWhileBillingDeclinesThenPlaysTheFirstRungAndPaysItsWin()
	{
		GameHost host = MainMenu();
		host.Click("OnOnlyBattingMatch");
		Assert.Equal(0, CGameFSM.Instance.m_IsOnlyBattingPurchased);
		Assert.Equal(CGameState.StateEvents.MAINMENU_STATE, CGameFSM.Instance.CurrentState.m_stateEvent);

		UnityEngine.Purchasing.StandInStore.ApproveNextPurchase = true;
		host.Click("OnOnlyBattingMatch");
		Assert.Equal(1, PlayerPrefs.GetInt("OnlyBatting_mode"));

		Assert.Contains("[page WHATS_YOUR_FAV_TEAM_PAGE]", host.Click("OnOnlyBattingMatch"));
		string ladder = host.Click("Team5");
		Assert.Contains("[page ONLY_BATTING_TOURNAMENT_MAP_PAGE]", ladder);
		Assert.Contains("CurrentStatus: Not Played", ladder);
		Assert.Equal(5, PlayerPrefs.GetInt("UserOnlyBatsFavTeamsId"));

		host.Click("OnPlayButtonClicked");
		// The first rung is the UAE: 19 to beat in five overs, the user batting.
		Assert.Equal(0, CGameFSM.Instance.OnlyBattingOpponentTeamLevel);
		Assert.Equal(19, CGameFSM.Instance.OnlyBattingTargetScore);
		Assert.Equal(13, CGameFSM.Instance.OppositionTeamID);
		Assert.Equal(30, CGameSettings.MaxBallToLoopAGame);
		Assert.True(CGameSettings.IsPlayerBatting);
		Assert.Equal(CGameState.StateEvents.FIRST_INNING_ENTRY_STATE, CGameFSM.Instance.CurrentState.m_stateEvent);

		// The batting order is kept; the innings passes the target, and the end-of-ball check ends the match.
		host.Click("OnNextButtonPressed");
		int silver = CUserInventory.Instance.UserProfile.Dust;
		CGameFSM.Instance.MatchScoreManager.m_UserMatchData.m_TotalScore = 25;
		CGameFSM.ModuleHandler.MoveToNextBallLogic();
		string result = host.RunUntilIdle();
		Assert.Contains("[page RESULT_PAGE]", result);
		// training the shown card is confirmed in a popup that its train button opens
		Assert.DoesNotContain("<PlayerOptionTrainConfirmOkClicked>", result);
		Assert.Contains("m_RewardMatchGoldOrSilver: 15", result);
		Assert.Equal(silver + 15, CUserInventory.Instance.UserProfile.Dust);
		Assert.Equal(1, PlayerPrefs.GetInt("uae_won"));

		// The won rung opens the next: back on the ladder, the UAE is played and Scotland waits.
		string next = host.Click("OnClickSkip");
		Assert.Equal(1, PlayerPrefs.GetInt("OnlyBattingLevel"));
		Assert.Contains("[page ONLY_BATTING_TOURNAMENT_MAP_PAGE]", next);
		Assert.Single(System.Text.RegularExpressions.Regex.Matches(next, "CurrentStatus: Played"));
	}

	[Fact]
	public void BattingStarLadderSkipsTheUsersOwnCountry()
	{
		GameHost host = MainMenu();
		UnityEngine.Purchasing.StandInStore.ApproveNextPurchase = true;
		host.Click("OnOnlyBattingMatch");
		host.Click("OnOnlyBattingMatch");
		// the UAE, the first rung, is the user's own country: the ladder starts at Scotland
		Assert.Contains("[page ONLY_BATTING_TOURNAMENT_MAP_PAGE]", host.Click("Team13"));
		host.Click("OnPlayButtonClicked");
		Assert.Equal(1, CGameFSM.Instance.OnlyBattingOpponentTeamLevel);
		Assert.Equal(14, CGameFSM.Instance.OppositionTeamID);
	}

	[Fact]
	public void BattingStarRepeatWinAtTheEighthRungOpensTheRewardPopup()
	{
		GameHost host = MainMenu();
		// A returning player: the ladder restored at rung 8 (Pakistan), beaten before.
		PlayerPrefs.SetInt("OnlyBattingLevel", 8);
		PlayerPrefs.SetInt("pakistan_won", 1);
		UnityEngine.Purchasing.StandInStore.ApproveNextPurchase = true;
		host.Click("OnOnlyBattingMatch");
		host.Click("OnOnlyBattingMatch");
		string ladder = host.Click("Team5");
		Assert.Equal(8, System.Text.RegularExpressions.Regex.Matches(ladder, "CurrentStatus: Played").Count);

		host.Click("OnPlayButtonClicked");
		Assert.Equal(69, CGameFSM.Instance.OnlyBattingTargetScore);
		host.Click("OnNextButtonPressed");
		int silver = CUserInventory.Instance.UserProfile.Dust;
		CGameFSM.Instance.MatchScoreManager.m_UserMatchData.m_TotalScore = 70;
		CGameFSM.ModuleHandler.MoveToNextBallLogic();
		string result = host.RunUntilIdle();
		Assert.Contains("[page ONLY_BATTING_REWARD_POPUP]", result);
		Assert.Equal(45, COnlyBattingRewardpopup.SilverRewarded);
		Assert.Equal(silver + 45, CUserInventory.Instance.UserProfile.Dust);

		host.Click("OkButtonclicked");
		Assert.False(TestHost.IsPageActive(CUIPage.EUIPageId.ONLY_BATTING_REWARD_POPUP));
		Assert.True(TestHost.IsPageActive(CUIPage.EUIPageId.SCORE_CARD_PAGE));
	}

	/// <summary>A tap on the leaderboard row of the given rank (every row's button has the same name).</summary>
	static string TapLeaderboardRow(GameHost a_Host, int a_Rank)
	{
		GameObject row = EngineHost.AllGameObjects().First(x => x.name == "m_ThisButton" && x.activeInHierarchy && x.transform.parent.GetComponent<CMultiplayerLeaderBoardRecord>() != null && x.transform.parent.GetComponent<CMultiplayerLeaderBoardRecord>().m_Rank == a_Rank);
		return a_Host.Click(row);
	}

	[Fact]
	public void MultiplayerChallengeChargesTheMatchFeeAndSubmitsTheScoreToTheLeague()
	{
		GameHost host = MainMenu();
		string league = host.Click("OnMultiplayerClick");
		Assert.Contains("[page MULTIPLAYER]", league);
		Assert.Contains("m_matchFee: 50", league);
		Assert.Contains("m_TeamNameLable: paceattack", league);
		// the rival's team popup, with its play button, opens from the rival's row
		Assert.DoesNotContain("<OnPlayClick>", league);
		int silver = CUserInventory.Instance.UserProfile.Dust;

		Assert.Contains("opponentNameText: PaceAttack", TapLeaderboardRow(host, 4));

		Assert.Contains("[page MULTIPLAYER_TEAM_SELECT_PAGE]", host.Click("OnPlayClick"));
		host.Click("MultiplayerPlayClick");
		Assert.Equal(silver - 50, CUserInventory.Instance.UserProfile.Dust);
		Assert.Equal(1105, CGameFSM.Instance.M_MultiplayerTargetScore);
		Assert.Equal(1105, CGameFSM.Instance.MatchScoreManager.GetTargetScore());
		Assert.Equal(CGameState.StateEvents.FIRST_INNING_ENTRY_STATE, CGameFSM.Instance.CurrentState.m_stateEvent);

		// The innings passes the rival's score: the result submits it, the user joining the league at its initial
		// score plus the runs, the rival losing half the runs.
		host.Click("OnNextButtonPressed");
		CGameFSM.Instance.MatchScoreManager.m_UserMatchData.m_TotalScore = 1200;
		CGameFSM.ModuleHandler.MoveToNextBallLogic();
		string result = host.RunUntilIdle();
		Assert.Equal(CWorldTourTeam.EMatchStatus.WIN, CGameFSM.Instance.MatchScoreManager.MatchResult);
		Assert.Contains("UserTotalScore: " + (CGameSettings.MultiplayerInitialScore + 1200), result);
		Assert.Contains("OpponentTotalScore: 505", result);
		Assert.Equal(CGameSettings.MultiplayerInitialScore + 1200, CMultiplayerLeaderboard.UserScoreOnLeaderboard);
		Assert.Equal(1, CMultiplayerLeaderboard.m_UserRank);
		// the rival is told of the challenge, not of a rejected one
		Assert.Contains(App42Backend.Records, x => x.StartsWith("push user PaceAttack ") && x.Contains("'payload':'MULTIPLAYER_CHALLENGE;"));
	}

	[Fact]
	public void EventsRegistryHoldsTheServedEventsAndTheMenuOpensTheEventsEntry()
	{
		GameHost host = MainMenu();
		CEventsManager events = MBSingleton<CEventsManager>.Instance;
		Assert.True(events.IsEventAvailable());
		Assert.Equal(1, events.GetFirstEventID());
		Assert.True(events.IsEventStarted());
		Assert.False(events.IsEventFinished());

		Assert.Contains("[page WDS_ENTRY_STATE]", host.Click("WdsButtonClicked"));
		Assert.DoesNotContain("[page MAIN_MENU_PAGE]", GameHost.Screen());

		// The entry page has no button and nothing of the game enters the progress state: the calls below are the
		// ones the code joins next, made where the entry page would make them.
		events.EventSelected(1, events.GetType(1));
		Assert.Equal(1, events.GetCurrentEventId());
		string saved = System.IO.File.ReadAllText(System.IO.Path.Combine(App42Backend.DataFolder, "App42Backend.json"));
		Assert.Contains("UserDataEventsProCricket", saved);
		Assert.Contains("\\\"LastPlayedEvent\\\":1", saved);
		Assert.Equal(20, events.GetEventRewards(eEventRewardsTypes.MatchWin).GetCurrency(GameCurrency.SILVER));
		CEventRewards mainEvent = events.GetEventRewards(eEventRewardsTypes.MainEventWin);
		Assert.Equal(700, mainEvent.GetCurrency(GameCurrency.GOLD));
		Assert.Equal(1, mainEvent.GetMiscItemCount());

		// No country is being played yet, so the progress state sends the player to the team select.
		CGameFSM.Instance.TransitionTo(CGameState.StateEvents.EVENTS_PROGRESS_STATE, false);
		CGameFSM.Instance.CurrentState.ProceedToNextScreen();
		Assert.Contains("[page WDS_TEAM_SELECT_NEW]", host.RunUntilIdle());
		Assert.Equal(CGameState.StateEvents.EVENTS_WDS_TEAM_SELECT_STATE, CGameFSM.Instance.CurrentState.m_stateEvent);
	}
}
