using System.Linq;
using UnityEngine;
using Xunit;

public class ModesTests
{
	/// <summary>A new guest at the main menu: the login page's guest path, the starter pack, the Superstar popup closed.</summary>
	static GameHost MainMenu()
	{
		GameHost host = TestHost.Create();
		host.Start(GameHost.BaseScene);
		foreach (string b in new[] { "OnContinueAsGuestButtonClicked", "OnOkCrossClicked", "OnTapped", "OnTapped", "OnTapped", "OnCloseButtonClicked" })
			host.Click(b);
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
		Assert.Contains("m_TrophyNameLabel: India Bronze Trophy", host.Click("Trophy0"));
		string teamSelect = host.Click("OnPlayClicked");
		// The starter squad holds one Indian card: India asks for one player from India and ten from elsewhere.
		Assert.Contains("m_SelectedCountryPlayers: 1 / 1", teamSelect);
		Assert.Contains("m_PlayersSelected: 10 / 10", teamSelect);

		Assert.Contains("[page TossSelectionPage]", host.Click("WorldTourPlayClick"));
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
	}
}
public class ModesProbe
{
	static void Probe(string a_Name, params string[] a_Clicks)
	{
		var log = new System.IO.StreamWriter("/tmp/modes/log-" + a_Name + ".txt");
		GameHost host = TestHost.Create();
		host.Start(GameHost.BaseScene);
		foreach (string b in new[] { "OnContinueAsGuestButtonClicked", "OnOkCrossClicked", "OnTapped", "OnTapped", "OnTapped", "OnCloseButtonClicked" })
			host.Click(b);
		UnityEngine.EngineHost.Log = log;
		string s = GameHost.Screen();
		foreach (string b in a_Clicks)
		{
			if (b == "APPROVE") { UnityEngine.Purchasing.StandInStore.ApproveNextPurchase = true; continue; }
			s += "\n===== " + b + "\n" + host.Click(b);
		}
		log.Flush();
		System.IO.File.WriteAllText("/tmp/modes/probe-" + a_Name + ".txt", s);
	}
	[Fact] public void ProbeWC() { Probe("wc", "OnWorldCupButtonClicked", "APPROVE", "OnWorldCupButtonClicked", "OnWorldCupButtonClicked"); }
	[Fact] public void ProbeOB() { Probe("ob", "APPROVE", "OnOnlyBattingMatch", "OnOnlyBattingMatch", "Team5", "OnPlayButtonClicked"); }
	[Fact] public void ProbeMP() { Probe("mp", "OnMultiplayerClick"); }
	[Fact] public void ProbeEV() { Probe("ev", "WdsButtonClicked"); }
}
