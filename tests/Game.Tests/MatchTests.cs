using System.Linq;
using Xunit;

/// <summary>The match jobs, played through the host from the main menu.</summary>
public class MatchTests
{
	/// <summary>Main menu → quick match → favourite team → set-up page with the free overs chosen → toss.</summary>
	static GameHost AtToss(int a_Seed, string a_ConsoleCommand = null)
	{
		GameHost host = TestHost.StartAtMainMenu();
		if (a_ConsoleCommand != null)
		{
			UnityEngine.GameObject.FindGameObjectWithTag("console").GetComponent<GUIConsole.ConsoleGUI>().Submit(a_ConsoleCommand);
		}
		Assert.Contains("[page WHATS_YOUR_FAV_TEAM_PAGE]", host.Click("OnClickQuickMatch"));
		string setup = host.Click("Team1");
		Assert.Contains("[page OPPONENT_SELECTION_AND_LOCATION_PAGE]", setup);
		// The shortest match (2 overs) is a paid pack: billing answers unpaid, so only its buy button shows.
		Assert.Contains("m_Overs: 2 OVERS", setup);
		Assert.Contains("<Buy2>", setup);
		Assert.DoesNotContain("<OnNextButtonClicked2>", setup);
		// a locked team's unlock is confirmed in its popup, which opens from the team's lock
		Assert.DoesNotContain("<Purchaseokclicked>", setup);
		host.Click("SelectNextOver");
		Assert.Contains("<OnNextButtonClicked10>", host.Click("SelectNextOver"));
		UnityEngine.Random.InitState(a_Seed);
		Assert.Contains("[page TossSelectionPage]", host.Click("OnNextButtonClicked10"));
		return host;
	}

	/// <summary>The buttons that go on between balls: batsman exit and entry, skip, the score card's next, the order pages, a tutorial card, the toss.</summary>
	static readonly string[] s_GoOn = { "OnSkip", "OnSkipButtonClick", "OnClickSkip", "OnCloseButtonClicked", "NextButtonPressed", "OnNextButtonPressed", "onClickButtonSkip_Back", "OnClickPlay", "OnClickBowling" };

	/// <summary>The user's next step: a delivery in line with the release point, a lofted shot tapped as the ball comes to its timing window, or the button that goes on.</summary>
	static string PlayOn(GameHost a_Host)
	{
		a_Host.RunUntilIdle();
		if (GameHost.Find("BowlingInputArea") != null)
		{
			a_Host.Drag("BowlingInputArea", -60, -320, -9, 190, 12);
			return UntilTheUsersTurn(a_Host);
		}
		if (GameHost.Find("Joystick") != null)
		{
			a_Host.Drag("Joystick", 0, 0, 0, -80, 10);
			// The tap lands a frame after the press, so it is pressed just before the perfect window.
			while (CBallModuleHandler.Instance.Ball.transform.position.z < CHitRegionInUse.Instance.m_RegionPerfect.m_ZMin - 0.5f)
			{
				a_Host.Frames(1);
			}
			a_Host.Click("OnLoftShotSelection");
			return UntilTheUsersTurn(a_Host);
		}
		string button = s_GoOn.FirstOrDefault(x => GameHost.Find(x) != null);
		Assert.True(button != null, GameHost.Screen());
		return a_Host.Click(button);
	}

	/// <summary>A ball in play can fly or roll unseen for longer than the host's idle wait: run on until the user has something to do.</summary>
	static string UntilTheUsersTurn(GameHost a_Host)
	{
		string screen = a_Host.RunUntilIdle();
		for (int i = 0; i < 60 && !new[] { "BowlingInputArea", "Joystick" }.Concat(s_GoOn).Any(x => GameHost.Find(x) != null); i++)
		{
			screen = a_Host.Frames(60);
		}
		return screen;
	}

	static string PlayUntil(GameHost a_Host, CUIPage.EUIPageId a_Page)
	{
		string screen = GameHost.Screen();
		for (int i = 0; i < 80 && !TestHost.IsPageActive(a_Page); i++)
		{
			screen = PlayOn(a_Host);
		}
		Assert.True(TestHost.IsPageActive(a_Page), screen);
		return screen;
	}

	[Fact]
	public void QuickMatchSetUpPicksTeamsAndOversAndTheTossDecidesWhoBats()
	{
		GameHost host = AtToss(2);
		Assert.Equal(1, CGameFSM.Instance.UserTeamID);
		Assert.Equal(2, CGameFSM.Instance.OppositionTeamID);
		Assert.Equal(60, CGameSettings.MaxBallToLoopAGame);
		Assert.Equal("India", CGameFSM.Instance.MatchScoreManager.m_UserMatchData.m_TeamFullName);
		Assert.Equal("Pakistan", CGameFSM.Instance.MatchScoreManager.m_OpponentMatchData.m_TeamFullName);

		// Won: the user chooses to bat, and sees his eleven in batting order.
		Assert.Contains("<OnClickBowling>", GameHost.Screen());
		string order = host.Click("OnClickBatting");
		Assert.True(CGameSettings.IsPlayerBatting);
		Assert.Contains("[page BATTING_ORDER_SELECTION_PAGE]", order);
		Assert.Equal(11, CGameFSM.Instance.MatchScoreManager.m_UserMatchData.m_TeamData.Count(x => order.Contains("Name: " + x.ModelPlayer.m_strPlayerName)));
	}

	/// <summary>The toss won and bowling chosen, the match loads and waits for the user's first delivery.</summary>
	static GameHost AtFirstDelivery()
	{
		GameHost host = AtToss(2);
		host.Click("OnClickBowling");
		host.Click("NextButtonPressed");
		host.Click("onClickButtonSkip_Back");
		Assert.Equal(CInGameState.StateEvents.BowlingControlState, CInGameFSM.InGameFSM.GetCurrentState().m_stateEvent);
		return host;
	}

	[Fact]
	public void BowlingFirstTheMatchLoadsTheFieldersWalkInAndTheFirstBallWaitsForTheBowler()
	{
		GameHost host = AtToss(2);
		host.Click("OnClickBowling");
		// The match scene loads behind the loading bar; the fielding side walks in, and the end of
		// the first fielder's entry clip (an animation event) shows the bowling tutorial to a new user.
		string entry = host.Click("NextButtonPressed");
		Assert.Equal(CGameState.StateEvents.GAMEPLAY_STATE, CGameFSM.Instance.CurrentState.m_stateEvent);
		Assert.Contains("[page FTUE_BOWLING]", entry);
		Assert.Equal(CCameraState.StateEvents.CameraFielderEntryState, CCameraFSM.CurrentState.m_stateEvent);
		Assert.Equal(1, UnityEngine.PlayerPrefs.GetInt("rms_ftue_bowling", 0));

		string hud = host.Click("onClickButtonSkip_Back");
		Assert.Equal(CInGameState.StateEvents.BowlingControlState, CInGameFSM.InGameFSM.GetCurrentState().m_stateEvent);
		Assert.Equal(CCameraState.StateEvents.CameraIdleState, CCameraFSM.CurrentState.m_stateEvent);
		Assert.Contains("[page INGAME_SCORE_HUD_PAGE]", hud);
		Assert.Contains("m_CountryName: PAK", hud);
		Assert.Contains("m_Score: 0/0", hud);
		Assert.Contains("m_Overs: 0.0", hud);
		Assert.Contains("<OnPauseButtonClicked>", hud);
	}

	[Fact]
	public void PauseResumesTheBallAndQuittingAsksFirstThenGoesToTheMainMenu()
	{
		GameHost host = AtFirstDelivery();
		string pause = host.Click("OnPauseButtonClicked");
		Assert.Contains("[page PAUSE_PAGE]", pause);
		Assert.Contains("m_lblScore: 0/0 Over :0.0", pause);
		Assert.DoesNotContain("<OnQuitMatchPopUpOkClicked>", pause);
		Assert.Equal(CInGameState.StateEvents.PauseState, CInGameFSM.InGameFSM.GetCurrentState().m_stateEvent);

		string resumed = host.Click("OnResumeButtonClicked");
		Assert.DoesNotContain("[page PAUSE_PAGE]", resumed);
		Assert.Contains("<BowlingInputArea>", resumed);
		Assert.Equal(CInGameState.StateEvents.BowlingControlState, CInGameFSM.InGameFSM.GetCurrentState().m_stateEvent);

		host.Click("OnPauseButtonClicked");
		Assert.Contains("<OnQuitMatchPopUpOkClicked>", host.Click("OnQuitToMenuButtonClicked"));
		Assert.Contains("[page MAIN_MENU_PAGE]", host.Click("OnQuitMatchPopUpOkClicked"));
		Assert.Equal(CGameState.StateEvents.MAINMENU_STATE, CGameFSM.Instance.CurrentState.m_stateEvent);
	}

	[Fact]
	public void ADragAcrossBothLinesOfThePitchSetsTheDeliveryAndStartsTheRunUp()
	{
		GameHost host = AtFirstDelivery();
		// A tap on the input area only stops the length slider: no delivery yet.
		host.Drag("BowlingInputArea", 0, -320, 0, -310, 2);
		string tap = host.RunUntilIdle();
		Assert.Equal(CInGameState.StateEvents.BowlingControlState, CInGameFSM.InGameFSM.GetCurrentState().m_stateEvent);
		Assert.DoesNotContain("m_SpeedLabel", tap);

		// From below the bowler's end line up across the bounce line, in line with the release point: the drag's time
		// gives the speed and its bend the turn; the run-up carries the bowler to the crease and the ball is released there.
		host.Drag("BowlingInputArea", -60, -320, -9, 190, 12);
		string ball = host.RunUntilIdle();
		Assert.True(CGameModuleHandler.Instance.BowlingData.BowlingAttributes.Speed > 0f);
		Assert.InRange(CGameModuleHandler.Instance.BowlingData.SpinAngle, -1f, 1f);
		Assert.Equal(CGameModuleHandler.Instance.BowlingData.startPosition, CGameSettings.m_vBallStartPos);
		Assert.Contains("m_BallAngleLabel: Ball Angle:", ball);
	}

	/// <summary>
	/// Batting first: the openers' walk-in ends in the batting tutorial; then each ball is the user's: the joystick aims
	/// and starts the bowler, a lofted shot tapped as the ball comes to its timing window meets it at the bat, and the
	/// HUD's score and overs move before the next ball.
	/// </summary>
	[Fact]
	public void BattingFirstTheJoystickStartsEachBallAndALoftedShotInTimeScores()
	{
		GameHost host = AtToss(2);
		host.Click("OnClickBatting");
		Assert.Contains("[page FTUE_BATTING]", host.Click("OnNextButtonPressed"));
		string hud = host.Click("onClickButtonSkip_Back");
		Assert.Contains("<Joystick>", hud);
		for (int ball = 1; ball <= 3; ball++)
		{
			string next = PlayOn(host);
			Assert.Contains("m_Overs: 0." + ball, next);
			Assert.NotEqual(hud.Split('\n').First(x => x.Contains("m_Score: ")), next.Split('\n').First(x => x.Contains("m_Score: ")));
			hud = next;
		}
	}

	/// <summary>A shot met in the first frame past the perfect window, at the start of the late band, is well timed.</summary>
	[Fact]
	public void BattingFirstAShotJustLateOfThePerfectWindowIsWellTimed()
	{
		GameHost host = AtToss(2);
		host.Click("OnClickBatting");
		host.Click("OnNextButtonPressed");
		host.Click("onClickButtonSkip_Back");
		host.Drag("Joystick", 0, 0, 0, -80, 10);
		// The tap lands a frame after the press, so it is pressed a frame before the ball enters the late band.
		UnityEngine.Transform ball = CBallModuleHandler.Instance.Ball.transform;
		float z = ball.position.z, step = 0;
		while (z + step < CHitRegionInUse.Instance.m_RegionLate.m_ZMin)
		{
			host.Frames(1);
			step = ball.position.z - z;
			z = ball.position.z;
		}
		host.Click("OnLoftShotSelection", 1);
		Assert.Equal(CGameSettings.EBallHitRegion.Late, CGameSettings.BallHitRegion);
		Assert.Equal(CGameSettings.ETimingFeedback.Well_Timed_XLateQ, CGameSettings.TimingFeedback);
	}

	/// <summary>
	/// Bowling first, each straight delivery is played out: released at the crease, met or missed by the AI batsman,
	/// fielded, kept or bowled, signalled; the HUD's balls and score move and the next ball waits for the user's drag.
	/// </summary>
	[Fact]
	public void BowlingFirstEachDeliveryIsPlayedOutAndTheNextWaitsForTheBowler()
	{
		GameHost host = AtFirstDelivery();
		string hud = GameHost.Screen();
		for (int ball = 1; ball <= 3; ball++)
		{
			string next = PlayOn(host);
			while (GameHost.Find("BowlingInputArea") == null)
			{
				next = PlayOn(host);
			}
			// a legal ball moves the overs, a wide or a no-ball the score
			Assert.NotEqual(HudLine(hud, "m_Score: ") + HudLine(hud, "m_Overs: "), HudLine(next, "m_Score: ") + HudLine(next, "m_Overs: "));
			hud = next;
		}
		Assert.DoesNotContain("m_Overs: 0.0", hud);
	}

	static string HudLine(string a_Screen, string a_Label)
	{
		return a_Screen.Split('\n').First(x => x.Contains(a_Label));
	}

	/// <summary>
	/// A quick match at the fewest free overs, shortened by the console's over command, is played to its end: the first
	/// innings' score card shows the total, the target and a row per batter; the sides change and the target is chased;
	/// the result page says who won; back at the menu, the profile holds the match's experience.
	/// </summary>
	[Fact]
	public void AQuickMatchIsPlayedToItsResultAndItsExperienceReachesTheMenu()
	{
		GameHost host = AtToss(2, "over 2");
		int xp = CUserProfileRC.Instance.RCProfileData.GameXP;
		host.Click("OnClickBowling");
		string card = PlayUntil(host, CUIPage.EUIPageId.SCORE_CARD_PAGE);
		CMatchScoreManager score = CGameFSM.Instance.MatchScoreManager;
		Assert.Equal(2, score.m_UserMatchData.m_BallsBowled);
		Assert.Contains("m_lblTotalScore: " + score.m_OpponentMatchData.m_TotalScore + "/" + score.m_OpponentMatchData.m_TotalWickets, card);
		Assert.Contains("m_lblTargetScoreNumber: " + (score.m_OpponentMatchData.m_TotalScore + 1), card);
		Assert.All(score.m_OpponentMatchData.m_TeamData, x => Assert.Contains("a_lblPlayerName: " + x.ModelPlayer.m_strPlayerName, card));

		string result = PlayUntil(host, CUIPage.EUIPageId.RESULT_PAGE);
		Assert.True(CGameSettings.IsPlayerBatting);
		Assert.True(score.m_UserMatchData.m_TotalScore > score.m_OpponentMatchData.m_TotalScore, result);
		Assert.Equal(CWorldTourTeam.EMatchStatus.WIN, score.MatchResult);
		Assert.Contains("WinLoseText: India won by 10 wickets", result);
		// the result page goes on to the next match's set-up, whose back button leads home
		Assert.Contains("[page OPPONENT_SELECTION_AND_LOCATION_PAGE]", host.Click("OnClickSkip"));
		Assert.Contains("[page MAIN_MENU_PAGE]", host.Click("OnBackButtonClicked"));
		Assert.True(CUserProfileRC.Instance.RCProfileData.GameXP > xp);
		// the top bar's XP bar shows how far the user is into his level
		float level = Singleton<CMasterTables>.Instance.EconomyValuesInstance.GetPlayerLevel(CUserProfileRC.Instance.RCProfileData.GameXP);
		Assert.Equal(level - (int)level, CTopBarScript.Instance.m_XPFillBar.value, 2);
	}

	/// <summary>
	/// Declining the login starts the tutorial match: the user bats its over and bowls the next, the match ends on its result
	/// page, and the way goes on to the next match's set-up with the tutorial's favourite team at home, then home to the
	/// main menu with its top bar.
	/// </summary>
	[Fact]
	public void TheTutorialMatchIsPlayedToItsResult()
	{
		GameHost host = TestHost.Create();
		host.Start(GameHost.BaseScene);
		UnityEngine.Random.InitState(2);
		// the tutorial's overlay takes the user through the batting
		Assert.Contains("[page FTUE_OVERLAYS]", host.Click("OnHomeBackButtonClicked"));
		string result = PlayUntil(host, CUIPage.EUIPageId.RESULT_PAGE);
		CMatchScoreManager score = CGameFSM.Instance.MatchScoreManager;
		Assert.Equal(6, score.m_UserMatchData.m_BallsBowled);
		Assert.True(score.m_OpponentMatchData.m_BallsBowled > 0);
		Assert.Contains(score.MatchResult, new[] { CWorldTourTeam.EMatchStatus.WIN, CWorldTourTeam.EMatchStatus.LOSE, CWorldTourTeam.EMatchStatus.DRAW });
		Assert.Contains("WinLoseText: " + score.MatchResultDescription, result);
		string setup = host.Click("OnClickSkip");
		Assert.Contains("[page OPPONENT_SELECTION_AND_LOCATION_PAGE]", setup);
		// of the home teams only the favourite, India, is open; the rest are locked
		Assert.Contains("m_Overs: 2 OVERS", setup);
		Assert.Equal(13, setup.Split("<LockPanel>").Length - 1);
		host.Click("SelectNextOver");
		Assert.Contains("<OnNextButtonClicked10>", host.Click("SelectNextOver"));
		string home = host.Click("OnBackButtonClicked");
		Assert.True(TestHost.IsPageActive(CUIPage.EUIPageId.MAIN_MENU_PAGE), home);
		Assert.Contains("m_XP_Label: XP " + CUserProfileRC.Instance.RCProfileData.GameXP, home);
		Assert.Contains("m_Dust_Label: " + CUserInventory.Instance.UserProfile.Dust, home);
		Assert.Contains("m_Gold_Label: " + CUserInventory.Instance.UserProfile.Gold, home);
	}

	/// <summary>
	/// A World Tour match is played to its result page, which shows the tour's match reward and the experience events
	/// the match earned (a boundary, the win); the tour's map then shows the grown XP.
	/// </summary>
	[Fact]
	public void AWorldTourMatchShowsItsResultAndTheExperienceItEarned()
	{
		GameHost host = TestHost.StartAtMainMenu();
		if (TestHost.IsPageActive(CUIPage.EUIPageId.SUPERSTAR_OF_THE_DAY))
		{
			TestHost.ClickOnPage(host, CUIPage.EUIPageId.SUPERSTAR_OF_THE_DAY, "OnCloseButtonClicked");
		}
		UnityEngine.GameObject.FindGameObjectWithTag("console").GetComponent<GUIConsole.ConsoleGUI>().Submit("over 2");
		int xp = CUserProfileRC.Instance.RCProfileData.GameXP;
		UnityEngine.Random.InitState(1);
		foreach (string button in new[] { "OnWorldTourClick", "India", "Trophy0", "OnPlayClicked", "WorldTourPlayClick" })
		{
			host.Click(button);
		}
		string result = PlayUntil(host, CUIPage.EUIPageId.RESULT_PAGE);
		Rewards reward = CRewardSystem.Instance.MatchReward;
		Assert.Contains("m_RewardMatchGoldOrSilver: " + (reward.m_SilverAmt + reward.m_GoldAmt), result);
		Assert.Contains("m_XpEventName: Match Won", result);
		Assert.DoesNotContain("<OnNextButtonClick>", result);
		Assert.Contains("m_XpEventName: " + (result.Contains("Six Boundary") ? "Six Boundary" : "Four Boundary"), result);
		// Both sides' totals, as runs/wickets.
		CNewWinLose page = (CNewWinLose)CUIManager.Instance.ActiveUIPageDictionary[CUIPage.EUIPageId.RESULT_PAGE];
		CMatchScoreManager score = CGameFSM.Instance.MatchScoreManager;
		Assert.Contains(page.UserTotalScore.name + ": " + score.m_UserMatchData.m_TotalScore + "/" + score.m_UserMatchData.m_TotalWickets, result);
		Assert.Contains(page.OpponentTotalScore.name + ": " + score.m_OpponentMatchData.m_TotalScore + "/" + score.m_OpponentMatchData.m_TotalWickets, result);
		Assert.True(score.m_UserMatchData.m_TotalScore > score.m_OpponentMatchData.m_TotalScore);
		Assert.Contains("m_MatchWinStatusText: YOU WON THE MATCH", host.Click("OnClickSkip"));
		Assert.Contains("[page WORLD_TOUR_CUP_RESULTS_PAGE]", GameHost.Screen());
		string map = host.Click("OnNextButtonClick");
		Assert.Contains("[page WORLD_TOUR_PROGRESSION_MAIN_MAP_PAGE]", map);
		Assert.Contains("m_TrophyPlayed: 1/3", map);
		Assert.True(CUserProfileRC.Instance.RCProfileData.GameXP > xp);
		Assert.Contains("m_XP_Label: XP " + CUserProfileRC.Instance.RCProfileData.GameXP, map);
	}
}
