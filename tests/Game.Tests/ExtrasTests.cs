/*
 * Starts the game host, fresh or at the main menu, and drives it by button name, reading each
 * screen dump for page markers such as "[page MAIN_MENU_PAGE]" and for button markers in angle
 * brackets. Outcomes are also checked in shared static records the host fills: analytics events,
 * backend records, scheduled local notifications, PlayerPrefs and the console's item list. Two
 * tests clear the analytics and notification lists before acting, so earlier entries cannot
 * satisfy their checks.
 */
using System.Linq;
using Disney.DMOAnalytics;
using GUIConsole;
using UnityEngine;
using Xunit;

/// <summary>The tutorial (starter pack, how to play), ads that are never filled, notifications and the debug console.</summary>
public class ExtrasTests
{
	/// <summary>
	/// Finds an analytics event with context "ad", the given action and a type made of the fixed
	/// prefix plus the placement, so "Main Menu" is matched as "admofi _Main Menu"; events with no
	/// context entry are passed over.
	/// </summary>
	static bool AdPosted(string a_Action, string a_Placement)
	{
		return DMOAnalytics.Events.Any(e => e.Value.TryGetValue("context", out object c) && (string)c == "ad"
			&& (string)e.Value["action"] == a_Action && (string)e.Value["type"] == "admofi _" + a_Placement);
	}

	[Fact]
	public void FreshUserGetsTheStarterPackAndCanLearnHowToPlay()
	{
		GameHost host = TestHost.Create();
		Assert.Contains("[page CROSS_PROMOTION_LOGIN_PAGE]", host.Start(GameHost.BaseScene));
		host.Click("OnContinueAsGuestButtonClicked");
		Assert.Contains("[page FTUE_STARTER_PACK_TAP]", host.Click("OnOkCrossClicked"));

		string screen = host.Click("OnTapped");
		Assert.Contains("[page FTUE_STARTER_PACK_OPEN]", screen);
		Assert.Contains("OPEN ALL CARDS", screen);
		Assert.Contains("P. BROOK", screen);
		// The second tap reveals DONE and the third leaves the pack for the main menu.
		Assert.Contains("DONE", host.Click("OnTapped"));
		screen = host.Click("OnTapped");
		Assert.Contains("[page MAIN_MENU_PAGE]", screen);
		Assert.DoesNotContain("FTUE_STARTER_PACK", screen);
		Assert.True(CUserProfileRC.Instance.RCProfileData.FTUECardsGranted);
		// Both ID lists are sorted, so the granted cards must match the first eleven in any order.
		Assert.Equal(CMasterTables.Instance.EconomyValuesInstance.FirstElevenIDS.OrderBy(x => x),
			CUserInventory.Instance.GetUserInventoryList(CUserInventory.CardFilter.None).Select(x => x.m_Player.m_Id).OrderBy(x => x));

		Assert.Contains("[page HOW_TO_PLAY]", host.Click("HowToPlayButtonClicked"));
		Assert.Contains("[page FTUE_BATTING]", host.Click("onClickLearnBat"));
		Assert.Contains("[page FTUE_BOWLING]", host.Click("onClickLearnBowl"));
		Assert.Contains("[page FTUE_TEAMMANAGEMENT]", host.Click("onClickLearnTeamManagement"));
		// Back from team management returns to How to Play, and a second back goes on to the main
		// menu.
		Assert.Contains("[page HOW_TO_PLAY]", host.Click("onClickButtonSkip_Back"));
		screen = host.Click("onClickButtonSkip_Back");
		Assert.Contains("[page MAIN_MENU_PAGE]", screen);
		Assert.DoesNotContain("[page HOW_TO_PLAY]", screen);
	}

	[Fact]
	public void DecliningToLogInStartsTheTutorialMatch()
	{
		GameHost host = TestHost.Create();
		host.Start(GameHost.BaseScene);
		// The home back button on the login page declines the login and goes straight into the
		// tutorial match.
		Assert.DoesNotContain("CROSS_PROMOTION_LOGIN_PAGE", host.Click("OnHomeBackButtonClicked"));

		Assert.Equal(CGameFSM.EGameMode.QuickMatch, CGameFSM.Instance.CurrentGameMode);
		CMatchDataVO user = CGameFSM.Instance.MatchScoreManager.m_UserMatchData;
		CMatchDataVO opponent = CGameFSM.Instance.MatchScoreManager.m_OpponentMatchData;
		Assert.Equal("Tutorial Blues", user.m_TeamFullName);
		Assert.Equal("Tutorial Reds", opponent.m_TeamFullName);
		Assert.Equal(11, user.m_TeamData.Count);
		Assert.Equal(user.m_TeamData[0].ModelPlayer.m_iID, user.m_CurrentStrikerId);
		Assert.Equal(user.m_TeamData[1].ModelPlayer.m_iID, user.m_CurrentNonStrikerId);
		Assert.True(CGameSettings.IsPlayerBatting);
		Assert.Equal(6, CGameSettings.MaxBallToLoopAGame);
	}

	[Fact]
	public void NoAdIsFilledSoTheVideoRewardIsRefused()
	{
		// Cleared first so that ad events posted by an earlier test cannot satisfy the checks
		// below.
		DMOAnalytics.Events.Clear();
		GameHost host = TestHost.StartAtMainMenu();
		Assert.True(AdPosted("inter_start", "Main Menu"));
		Assert.True(AdPosted("inter_not_available", "Main Menu"));
		Assert.True(AdPosted("Pro_cricket_IncentivizedVideo_not_available", "new_pro_incent"));
		Assert.False(CAdsManager.m_Instance.incetiveVideoAdsLoaded1);

		int silver = CUserInventory.Instance.UserProfile.Dust;
		string screen = host.Click("FreeGold");
		Assert.Contains("Ads not available", screen);
		Assert.Equal(silver, CUserInventory.Instance.UserProfile.Dust);
		Assert.False(AdPosted("fill_received", "Main Menu"));
	}

	[Fact]
	public void PushReachesThisDeviceAndQuittingSchedulesTheReminder()
	{
		// A fresh folder for this test, given again to the second host below so that its start
		// finds the first one's saved user.
		string folder = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "cricket-tests", System.Guid.NewGuid().ToString("N"));
		GameHost host = TestHost.Create(folder);
		host.Start(GameHost.BaseScene);
		host.Click("OnContinueAsGuestButtonClicked");
		host.Click("OnOkCrossClicked");
		string user = Singleton<UserManager>.Instance.UserName;
		Assert.Contains(App42Backend.Records, x => x.StartsWith("device " + user + ": "));

		LocalNotifier.Scheduled.Clear();
		Application.Quit();
		LocalNotifier.Notification reminder = Assert.Single(LocalNotifier.Scheduled.Values);
		Assert.Equal("Your players are waiting. Lead them to victory.", reminder.message);
		// 86400 seconds is one day.
		Assert.Equal(86400, reminder.delaySeconds);

		// The next start logs in again and tells the user's other devices to log out: the push reaches the device registered before.
		TestHost.Create(folder).Start(GameHost.BaseScene);
		// The push message is read by reflection from a private instance field of the PushManager
		// singleton.
		string message = (string)typeof(PushManager).GetField("message", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(MBSingleton<PushManager>.Instance);
		Assert.StartsWith("Message From native: {'payload':'LOGOUT;" + user + ";", message);
	}

	[Fact]
	public void ConsoleCommandsRunFromTheDebugConsole()
	{
		TestHost.StartAtMainMenu();
		ConsoleGUI console = GameObject.FindGameObjectWithTag("console").GetComponent<ConsoleGUI>();
		// Submit runs commands even while the console component is disabled.
		Assert.False(console.enabled);

		console.Submit("help");
		Assert.Contains(ConsoleContext.Instance.Items, x => x.Formatted.StartsWith("<< silver - adds/removes silver"));
		int silver = CUserInventory.Instance.UserProfile.Dust;
		console.Submit("silver 500");
		Assert.Equal(silver + 500, CUserInventory.Instance.UserProfile.Dust);
		console.Submit("gems 5");
		Assert.Equal("Unknown command: gems", ConsoleContext.Instance.Items.Last().Text);

		console.Press("EnableConsole");
		// The defaults differ between the two reads, 0 here and 1 below, so a missing key fails
		// either check.
		Assert.Equal(1, PlayerPrefs.GetInt(ConsolePrefStore.Key, 0));
		Assert.Equal("Console stored in prefs", ConsoleContext.Instance.Items.Last().Text);
		console.Press("Disable Console");
		Assert.Equal(0, PlayerPrefs.GetInt(ConsolePrefStore.Key, 1));
	}
}
