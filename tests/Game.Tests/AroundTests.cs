/*
 * Tests the screens a user meets around matches: daily objectives and achievements, the World Tour
 * reward picker, the leaderboard, mailbox gift cards, sales and promotion popups, settings and the
 * profile. Most tests start from TestHost.StartAtMainMenu. StartAtMainMenuWithSeed copies the
 * backend seed's JSON files to a new folder and lets the test edit master-table documents, which
 * it finds by their "fid". It then points App42Backend.SeedFolder at the copy before the first
 * start, so the game loads the edited data. Tests open pages by clicking, read the page objects
 * from CUIManager's ActiveUIPageDictionary, and compare their labels with inventory, profile and
 * PlayerPrefs values read before and after each action.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;

/// <summary>Daily objectives and achievements, XP and rewards, leaderboard, mailbox, sales, settings, profile.</summary>
public class AroundTests
{
	/// <summary>The first start of a new user, as TestHost.StartAtMainMenu, with the backend's documents taken from a copy of the seed that a_Edit changes.</summary>
	static GameHost StartAtMainMenuWithSeed(System.Action<string> a_Edit, string a_DataFolder = null)
	{
		// a_DataFolder may be null. The promotion test passes its own folder so that it can start
		// a second host on the same data.
		GameHost host = TestHost.Create(a_DataFolder);
		// The copy goes in a folder of its own, so edits never touch the shared seed.
		string seed = Path.Combine(TestHost.NewDataFolder(), "seed");
		foreach (string file in Directory.GetFiles(App42Backend.SeedFolder, "*.json", SearchOption.AllDirectories))
		{
			// The relative path keeps subfolders such as MAIN, where the master table file is read
			// from.
			string copy = Path.Combine(seed, Path.GetRelativePath(App42Backend.SeedFolder, file));
			Directory.CreateDirectory(Path.GetDirectoryName(copy));
			File.Copy(file, copy);
		}
		a_Edit(seed);
		// Set after the edit and before Start, because the start is what reads the seed documents.
		App42Backend.SeedFolder = seed;
		Assert.Contains("[page CROSS_PROMOTION_LOGIN_PAGE]", host.Start(GameHost.BaseScene));
		// The guest path: continue as guest, close the cross-promotion prompt, then tap three
		// times through the starter pack.
		host.Click("OnContinueAsGuestButtonClicked");
		host.Click("OnOkCrossClicked");
		host.Click("OnTapped");
		host.Click("OnTapped");
		host.Click("OnTapped");
		Assert.True(TestHost.IsPageActive(CUIPage.EUIPageId.MAIN_MENU_PAGE), GameHost.Screen());
		return host;
	}

	[Fact]
	public void DailyObjectivesAndAchievementClaim()
	{
		// today's objectives are the ones the backend names
		GameHost host = StartAtMainMenuWithSeed(seed =>
		{
			string file = Path.Combine(seed, "MAIN", "MasterTableData.json");
			JArray docs = JArray.Parse(File.ReadAllText(file));
			// The field is a comma list of objective ids, and "5,7,8" becomes the three objectives
			// checked below, in that order.
			docs.First(x => (string)x["fid"] == "latestObjectives2-101")["objectives"] = "5,7,8";
			File.WriteAllText(file, docs.ToString());
		});
		TestHost.ClickOnPage(host, CUIPage.EUIPageId.MAIN_MENU_PAGE, "OnDailyObjectiveClicked");
		Assert.True(TestHost.IsPageActive(CUIPage.EUIPageId.DAILY_OBJECTIVE_PAGE));
		CDailyObjectivePage daily = (CDailyObjectivePage)CUIManager.Instance.ActiveUIPageDictionary[CUIPage.EUIPageId.DAILY_OBJECTIVE_PAGE];
		Assert.Equal(new[] { "Sixes2", "Train1", "Pack1" }, daily.m_ListDailyObjectivesText.Select(x => x.text));
		// Each of the three objectives pays 5 gold, and none is checked when the page opens.
		Assert.Equal(new[] { "5", "5", "5" }, daily.m_ListDailyObjectivesGoldText.Select(x => x.text));
		Assert.All(daily.m_ListDailyObjectivesCheckMark, x => Assert.False(x.value));

		// five cards sold in team management complete "Sell 5 cards"; its reward is claimed on the achievements page
		for (int i = 0; i < 5; i++)
		{
			// Each call reports one burned card to the team management event, so five calls reach
			// the goal of achievement 106.
			CAchievementAndObjectiveManager.Instance.SetValueChange(CAchievementAndObjectiveManager.eObjectiveEventType.TeamManagement, new object[] { CUserInventory.CardProcessor.Burn });
		}
		TestHost.ClickOnPage(host, CUIPage.EUIPageId.DAILY_OBJECTIVE_PAGE, "OnClickAchievement");
		Assert.True(TestHost.IsPageActive(CUIPage.EUIPageId.ACHIEVEMENTS_PAGE));
		CAchievementsGridElementData[] rows = CUIManager.Instance.ActiveUIPageDictionary[CUIPage.EUIPageId.ACHIEVEMENTS_PAGE].GetComponentsInChildren<CAchievementsGridElementData>();
		// Achievement 101 is still at 0 of 500, so the sold cards were counted only where they
		// apply.
		Assert.Equal("0 / 500", rows.First(x => x.m_Id == 101).m_ProgressLabel.text);
		CAchievementsGridElementData sell = rows.First(x => x.m_Id == 106);
		Assert.Equal(CAchievementAndObjectiveManager.eObjectiveStatus.JustCompleted, sell.m_CurrentAchievementState);
		int dust = Singleton<CUserInventory>.Instance.UserProfile.Dust;
		host.Click(sell.m_ClaimButton.gameObject);
		// The claim pays 10 dust and moves the row to Claimed, which the saved objectives data
		// carries.
		Assert.Equal(dust + 10, Singleton<CUserInventory>.Instance.UserProfile.Dust);
		Assert.Equal(CAchievementAndObjectiveManager.eObjectiveStatus.Claimed, sell.m_CurrentAchievementState);
		Assert.Contains("106,3", CUserProfileRC.Instance.UserObjectivesData.AchivementObjectToCSVJSON());
		// a second tap pays nothing more
		host.Click(sell.m_ClaimButton.gameObject);
		Assert.Equal(dust + 10, Singleton<CUserInventory>.Instance.UserProfile.Dust);
	}

	[Fact]
	public void WonMatchRewardCardPickerAddsPickedCards()
	{
		GameHost host = TestHost.StartAtMainMenu();
		// The superstar popup may open at the start, and it is closed so the World Tour buttons
		// can be reached.
		if (TestHost.IsPageActive(CUIPage.EUIPageId.SUPERSTAR_OF_THE_DAY))
		{
			TestHost.ClickOnPage(host, CUIPage.EUIPageId.SUPERSTAR_OF_THE_DAY, "OnCloseButtonClicked");
		}
		// Through the World Tour map: the India tour, its first trophy, then play.
		foreach (string button in new[] { "OnWorldTourClick", "India", "Trophy0", "OnPlayClicked", "WorldTourPlayClick" })
		{
			host.Click(button);
		}
		// the match ends won (this seed rolls player cards)
		CMatchScoreManager score = CGameFSM.Instance.MatchScoreManager;
		// The scores are set so that the user wins 120 to 80 without playing a ball.
		score.m_UserMatchData.m_TotalScore = 120;
		score.m_OpponentMatchData.m_TotalScore = 80;
		score.SetMatchResult();
		CGameFSM.Instance.GetStateByTransitionEvent<CWorldTourProgressionResultsState>(CGameState.StateEvents.WORLD_TOUR_RESULTS_STATE).SetUpdateProfileAtWorldTour(true);
		List<CPlayerData> catalogue = Singleton<CMasterTables>.Instance.GetPlayerDataList(CUserInventory.CardFilter.OnlyInternationalPlayer);
		// A snapshot of every catalogue player's batting and bowling level, taken before the roll,
		// to compare after the cards are dealt.
		int[] levels = catalogue.SelectMany(x => new[] { x.m_BattingLevel, x.m_BowlingLevel }).ToArray();
		// A fixed seed makes the roll repeatable. With seed 8 the reward is cards.
		UnityEngine.Random.InitState(8);
		// the result state rolls the tour's match reward
		Singleton<CRewardSystem>.Instance.GetRewardWorldTourMatch(score.MatchResult);
		// The reward is already rolled when the results state is entered, and the picker then asks
		// for two cards.
		CGameFSM.Instance.TransitionTo(CGameState.StateEvents.WORLD_TOUR_RESULTS_STATE, false);
		Assert.Equal(CRewardValues.ERewardType.Card, CRewardSystem.Instance.MatchReward.m_Type);
		Assert.Equal(2, CRewardSystem.Instance.MatchReward.m_NoOfPlayersToSelect);
		Assert.Contains("m_headingLabel: PICK ANY TWO FREE CARDS!", host.Frames(60));

		CUserInventory inventory = Singleton<CUserInventory>.Instance;
		int items = inventory.GetInventoryItemCount();
		int dust = inventory.UserProfile.Dust;
		CRewardSelectionPage picker = CRewardSelectionPage.Instance;
		// Picking flip cards 1 and 3 adds exactly those two players, and after the second pick the
		// popup closes.
		host.Click(picker.m_lstFlipCards[1].gameObject);
		host.Click(picker.m_lstFlipCards[3].gameObject);
		Assert.Equal(items + 2, inventory.GetInventoryItemCount());
		int[] picked = picker.m_lstSelectedPlayerCards.Select(x => x.m_Id).ToArray();
		Assert.Equal(new[] { picker.m_lstUISelectionCards[1].getPlayerData().m_Id, picker.m_lstUISelectionCards[3].getPlayerData().m_Id }, picked);
		Assert.All(picked, id => Assert.Contains(inventory.Inventory.m_UserInventoryItems, x => x.m_Player.m_Id == id));
		Assert.False(picker.thisPopup.activeSelf);
		// dealing and picking the cards leaves the catalogue's players at their own levels
		Assert.Equal(levels, catalogue.SelectMany(x => new[] { x.m_BattingLevel, x.m_BowlingLevel }));

		// the results go on to the objectives the match completed (win a match, 30 runs) and pay them
		CObjectiveAndAchievementSaveData objectives = CUserProfileRC.Instance.UserObjectivesData;
		// Of the objectives after the first, the one at index 1 is not completed, while the two
		// paid ones together add 10 dust.
		Assert.Equal(CAchievementAndObjectiveManager.eObjectiveStatus.NotCompleted, objectives.m_DailyObjectiveDataToBeSaved[1]);
		Assert.Equal(CAchievementAndObjectiveManager.eObjectiveStatus.Claimed, objectives.m_DailyObjectiveDataToBeSaved[2]);
		Assert.Equal(CAchievementAndObjectiveManager.eObjectiveStatus.Claimed, objectives.m_DailyObjectiveDataToBeSaved[3]);
		Assert.Equal(dust + 10, inventory.UserProfile.Dust);

		// the won trophy's series reward, here against a team the team data lacks, is rolled at Level1 as a match's is:
		// with three catalogue players in the card's tier it deals them again to fill five cards, with none it pays 30 gold
		CGameFSM.Instance.OppositionTeamID = -1;
		// Keeps the first three players of each tier in the catalogue and takes out the rest. A
		// tier of ten keeps three and loses seven.
		catalogue.GroupBy(x => x.m_Tier).SelectMany(x => x.Skip(3)).ToList().ForEach(x => x.IsPartOfCatalog = false);
		// The same seed again, so between the two rolls only the catalogue differs.
		UnityEngine.Random.InitState(8);
		Singleton<CRewardSystem>.Instance.GetRewardWorldTourSeries();
		Assert.Equal(CRewardValues.ERewardType.Card, CRewardSystem.Instance.SeriesReward.m_Type);
		Assert.Equal(5, CRewardSystem.Instance.SeriesReward.m_PlayerDataList.Count);
		// With no catalogue player left, the series reward falls back to 30 gold.
		catalogue.ForEach(x => x.IsPartOfCatalog = false);
		UnityEngine.Random.InitState(8);
		Singleton<CRewardSystem>.Instance.GetRewardWorldTourSeries();
		Assert.Equal(CRewardValues.ERewardType.Gold, CRewardSystem.Instance.SeriesReward.m_Type);
		Assert.Equal(30, CRewardSystem.Instance.SeriesReward.m_GoldAmt);
	}

	[Fact]
	public void LeaderboardShowsRankings()
	{
		GameHost host = TestHost.StartAtMainMenu();
		TestHost.ClickOnPage(host, CUIPage.EUIPageId.MAIN_MENU_PAGE, "OnLeaderBoardClicked");
		CLeaderBoardPage page = (CLeaderBoardPage)CUIManager.Instance.ActiveUIPageDictionary[CUIPage.EUIPageId.LEADER_BOARD_PAGE];
		string team = CUserProfileRC.Instance.RCProfileData.TeamName;
		// The seed's five rival teams rank first to fifth and the user's team sixth. The user's
		// own strip repeats that rank.
		Assert.Equal(new[] { "RivalStrikers", "ThunderXI", "SpinWizards", "PaceAttack", "LateCutters", team }, page.m_ListOfStrips.Select(x => x.m_TeamName.text));
		Assert.Equal(new[] { "1", "2", "3", "4", "5", "6" }, page.m_ListOfStrips.Select(x => x.m_Rank.text));
		Assert.Equal("1450", page.m_ListOfStrips[0].m_Points.text);
		Assert.Equal("6", page.m_PlayerLeaderBoardList.m_Rank.text);
		Assert.Equal(team, page.m_PlayerLeaderBoardList.m_TeamName.text);
		TestHost.ClickOnPage(host, CUIPage.EUIPageId.LEADER_BOARD_PAGE, "OnBackButtonPressed");
		Assert.True(TestHost.IsPageActive(CUIPage.EUIPageId.MAIN_MENU_PAGE));
	}

	[Fact]
	public void MailboxGiftCardViewClaimAndExpiry()
	{
		GameHost host = TestHost.StartAtMainMenu();
		CUserInventory inventory = Singleton<CUserInventory>.Instance;
		CPlayerData card = Singleton<CMasterTables>.Instance.GetPlayerDataList()[0];
		// a reward card that found no free slot waits in the mailbox; an older one has expired
		inventory.RewardPlayerNewCard(card, true);
		inventory.RewardPlayerNewCard(Singleton<CMasterTables>.Instance.GetPlayerDataList()[1], true);
		// One below the adjusted server time, so the second gift card counts as expired.
		inventory.PendingGiftCards.Mails[1].TimeStamp = MBSingleton<CGameTimer>.Instance.serverTimeAdjusted - 1;
		int items = inventory.GetInventoryItemCount();

		// Opening the mailbox drops the expired mail from PendingGiftCards itself, not only from
		// the list.
		string screen = TestHost.ClickOnPage(host, CUIPage.EUIPageId.MAIN_MENU_PAGE, "OnMailBoxClicked");
		Assert.True(TestHost.IsPageActive(CUIPage.EUIPageId.MAILBOX_PAGE));
		MailItem[] mails = CUIManager.Instance.ActiveUIPageDictionary[CUIPage.EUIPageId.MAILBOX_PAGE].GetComponentsInChildren<MailItem>();
		Assert.Single(mails);
		Assert.Single(inventory.PendingGiftCards.Mails);
		Assert.Contains("Player Card Received " + card.m_DisplayName + ".", screen);
		Assert.Contains("Claim before : ", screen);
		// The view popup's claim button is not shown until a card is viewed.
		Assert.DoesNotContain("<ClaimCardClickedFromViewPopup>", screen);

		// the viewed card shows in its popup with the popup's claim button
		Assert.Contains("<ClaimCardClickedFromViewPopup>", host.Click(mails[0].transform.Find("OnButton0").gameObject));
		CMailPage page = (CMailPage)CUIManager.Instance.ActiveUIPageDictionary[CUIPage.EUIPageId.MAILBOX_PAGE];
		Assert.Equal(card.m_Id, page.m_PlayerCard.getPlayerData().m_Id);

		// with no free slot the card stays in the mailbox
		int slots = inventory.Inventory.InventorySlots;
		// Slots equal to the current item count leave no room, and the old count is put back
		// afterwards so that the later claim fits.
		inventory.Inventory.InventorySlots = items;
		Assert.Contains("INVENTORY FULL", host.Click(mails[0].transform.Find("OnButton1").gameObject));
		Assert.Single(inventory.PendingGiftCards.Mails);
		Assert.Equal(items, inventory.GetInventoryItemCount());
		TestHost.ClickOnPage(host, CUIPage.EUIPageId.GENERIC_POPUP, "OnOkClicked");
		inventory.Inventory.InventorySlots = slots;

		// The popup's own claim button takes the card from the mailbox into the inventory.
		host.Click("ClaimCardClickedFromViewPopup");
		Assert.Empty(inventory.PendingGiftCards.Mails);
		Assert.Equal(items + 1, inventory.GetInventoryItemCount());
		Assert.Empty(CUIManager.Instance.ActiveUIPageDictionary[CUIPage.EUIPageId.MAILBOX_PAGE].GetComponentsInChildren<MailItem>());
		// Closing the view popup also takes its claim button off the screen.
		Assert.DoesNotContain("<ClaimCardClickedFromViewPopup>", host.Click("CloseViewCardPopup"));
	}

	[Fact]
	public void SalePopupAtMainMenuSellsDiscountedCard()
	{
		// a sale running now, shown at the main menu, with one card for 100 silver
		GameHost host = StartAtMainMenuWithSeed(seed =>
		{
			string file = Path.Combine(seed, "MAIN", "MasterTableData.json");
			JArray docs = JArray.Parse(File.ReadAllText(file));
			JObject sale = (JObject)docs.First(x => (string)x["fid"] == "salePopup-101");
			sale["headerText"] = "Weekend sale";
			sale["showPopupAtMainMenu"] = "true";
			// Start and end lie on either side of the present, so the sale counts as running.
			sale["startTime"] = "2020-01-01T00:00:00Z";
			sale["endTime"] = "2099-01-01T00:00:00Z";
			// Card 1001 for a discount price of 100 against an original 200. The numeric and
			// boolean fields are JSON values, the others strings.
			sale["offers"] = new JArray(new JObject { ["cardId"] = "1001", ["discountPrice"] = 100, ["discountPercentageText"] = "50%", ["oneTimePurchase"] = true, ["cardPackId"] = "", ["currencyType"] = "Silver", ["originalPrice"] = "200", ["image"] = "", ["itemId_india"] = "", ["numberOfInventorySlots"] = "0" });
			File.WriteAllText(file, docs.ToString());
		});
		Assert.True(TestHost.IsPageActive(CUIPage.EUIPageId.SALES_POPUP));
		CSalePopupUI popup = (CSalePopupUI)CUIManager.Instance.ActiveUIPageDictionary[CUIPage.EUIPageId.SALES_POPUP];
		// The header is shown upper-cased, so "Weekend sale" becomes "WEEKEND SALE".
		Assert.Equal("WEEKEND SALE", popup.HeaderText.text);
		SaleItem item = popup.GetComponentsInChildren<SaleItem>().Single();
		Assert.Equal(SaleItem.SaleItemType.Card, item.m_Type);
		// The item shows the discount price, not the original price.
		Assert.Equal("100", item.PriceWIcon.text);

		CUserInventory inventory = Singleton<CUserInventory>.Instance;
		int dust = inventory.UserProfile.Dust;
		int items = inventory.GetInventoryItemCount();
		host.Click(item.transform.Find("BuyDiscountItem").gameObject);
		// The silver price comes off the profile's Dust, and the card joins the inventory.
		Assert.Equal(dust - 100, inventory.UserProfile.Dust);
		Assert.Equal(items + 1, inventory.GetInventoryItemCount());
		Assert.Contains(inventory.Inventory.m_UserInventoryItems, x => x.m_Player.m_Id == 1001);

		TestHost.ClickOnPage(host, CUIPage.EUIPageId.SALES_POPUP, "OnCloseButtonClicked");
		Assert.False(TestHost.IsPageActive(CUIPage.EUIPageId.SALES_POPUP));
	}

	[Fact]
	public void PromotionPopupOnReturnAfterTutorial()
	{
		// a campaign running now for every region; it shows once the tutorial is complete, on the next start
		string folder = TestHost.NewDataFolder();
		StartAtMainMenuWithSeed(seed =>
		{
			string file = Path.Combine(seed, "MAIN", "MasterTableData.json");
			JArray docs = JArray.Parse(File.ReadAllText(file));
			JObject promo = (JObject)docs.First(x => (string)x["fid"] == "promo2-101");
			promo["PromotionalCampaigns"] = new JArray(new JObject
			{
				["m_isenabled"] = "true", ["m_header"] = "Gold rush", ["m_description"] = "More gold for less", ["m_discount"] = "20",
				["m_availableItems"] = "10", ["m_remainingItems"] = "10", ["m_startTime"] = "01/01/20,00:00:00", ["m_endTime"] = "31/12/49,00:00:00",
				["m_buttonActionForStore"] = "STORE_GOLD", ["m_WhichStoreElement"] = "GOLD_BAG", ["m_buttonActionForWeb"] = "", ["m_buttonText"] = "BUY",
				["m_conditionRegion"] = "ALL", ["m_minSpending"] = "0", ["m_maxSpending"] = "1000", ["m_mainMenuStoreStickerText"] = "SALE",
				["m_inStoreStickerHeaderText"] = "", ["m_inStoreSticketDescriptionText"] = "", ["m_imageURLs"] = "", ["m_regions"] = "IND",
				["m_featuredItem"] = "false", ["m_WhichOfferType"] = "GOLD"
			});
			File.WriteAllText(file, docs.ToString());
		}, folder);
		// At the first start the tutorial is not yet complete, so no promotion shows.
		Assert.False(TestHost.IsPageActive(CUIPage.EUIPageId.PROMOTION_POPUP_PAGE));
		// Marks the tutorial complete before the restart that should show the popup.
		CUserProfileRC.Instance.SetFTUEStatus(CFTUEManager.eFTUEStatus.Complete, true);

		GameHost host = TestHost.Create(folder);
		host.Start(GameHost.BaseScene);
		Assert.True(TestHost.IsPageActive(CUIPage.EUIPageId.MAIN_MENU_PAGE), GameHost.Screen());
		Assert.True(TestHost.IsPageActive(CUIPage.EUIPageId.PROMOTION_POPUP_PAGE), GameHost.Screen());
		// Compared without case, because the header may be shown upper-cased.
		Assert.Contains("Header: GOLD RUSH", GameHost.Screen(), System.StringComparison.OrdinalIgnoreCase);
		TestHost.ClickOnPage(host, CUIPage.EUIPageId.PROMOTION_POPUP_PAGE, "OnCloseButtonClicked");
		Assert.False(TestHost.IsPageActive(CUIPage.EUIPageId.PROMOTION_POPUP_PAGE));
	}

	[Fact]
	public void SettingsSoundCameraAndRestore()
	{
		GameHost host = TestHost.StartAtMainMenu();
		TestHost.ClickOnPage(host, CUIPage.EUIPageId.MAIN_MENU_PAGE, "SettingsButtonClicked");
		CSettingsPage page = (CSettingsPage)CUIManager.Instance.ActiveUIPageDictionary[CUIPage.EUIPageId.SETTINGS_PAGE];
		Assert.Equal("ON", page.m_MusicLabel.text);
		Assert.Equal("ON", page.m_SFXLabel.text);
		TestHost.ClickOnPage(host, CUIPage.EUIPageId.SETTINGS_PAGE, "MusicOnOff");
		TestHost.ClickOnPage(host, CUIPage.EUIPageId.SETTINGS_PAGE, "SFXOnOff");
		Assert.Equal("OFF", page.m_MusicLabel.text);
		Assert.Equal("OFF", page.m_SFXLabel.text);
		// The default of 1 in the read means a 0 can only come from the toggles having written it.
		Assert.Equal(0, PlayerPrefs.GetInt("MusicOn", 1));
		Assert.Equal(0, PlayerPrefs.GetInt("SoundOn", 1));

		bool switched = CCameraSetting.m_SwitchInGameCamera;
		TestHost.ClickOnPage(host, CUIPage.EUIPageId.SETTINGS_PAGE, "OnSimulateButtonClicked");
		Assert.Equal(!switched, CCameraSetting.m_SwitchInGameCamera);
		// A default of -1 fails if nothing was written. The stored value is 1 when the camera is
		// now switched.
		Assert.Equal(switched ? 0 : 1, PlayerPrefs.GetInt("PlayerHasSwitchedInGameCamera", -1));

		// billing has nothing to restore: the wait message stays and nothing is unlocked
		string screen = TestHost.ClickOnPage(host, CUIPage.EUIPageId.SETTINGS_PAGE, "OnRestorePurchaseClicked");
		// With nothing to restore, the wait message stays on screen.
		Assert.Contains("IN APP PURCHASE ONGOING...", screen);
		Assert.False(CGameFSM.Instance.m_IsWorldCupPurchased);

		TestHost.ClickOnPage(host, CUIPage.EUIPageId.SETTINGS_PAGE, "OnBackButtonPressed");
		Assert.True(TestHost.IsPageActive(CUIPage.EUIPageId.MAIN_MENU_PAGE));
		TestHost.ClickOnPage(host, CUIPage.EUIPageId.MAIN_MENU_PAGE, "SettingsButtonClicked");
		page = (CSettingsPage)CUIManager.Instance.ActiveUIPageDictionary[CUIPage.EUIPageId.SETTINGS_PAGE];
		// The reopened page reads the saved OFF state, not the page's defaults.
		Assert.Equal("OFF", page.m_MusicLabel.text);
		Assert.Equal("OFF", page.m_SFXLabel.text);
	}

	[Fact]
	public void ProfileShowsTeamLevelAndRank()
	{
		GameHost host = TestHost.StartAtMainMenu();
		TestHost.ClickOnPage(host, CUIPage.EUIPageId.MAIN_MENU_PAGE, "OpenProfilePage");
		CProfilePage page = (CProfilePage)CUIManager.Instance.ActiveUIPageDictionary[CUIPage.EUIPageId.PROFILE_LATEST_NEW_WIREFRAME];
		Assert.Equal(CUserProfileRC.Instance.RCProfileData.TeamName, page.m_TeamName.text);
		Assert.Equal(CExperiencePointsSystem.p_ExperiencePointsInstance.GetUserCurrentLevel().ToString(), page.m_Level.text);
		// Sixth, the user's place on the seeded leaderboard.
		Assert.Equal("6", page.m_RankGlobal.text);
		Assert.Equal("0", page.m_MatchesWon.text);
		Assert.Equal("0", page.m_TrophiesWonCount.text);
		Assert.Equal("0", page.m_AchievementsCompleted.text);
		Assert.Equal("HOME", page.m_BackHomeButtonText.text);
		// the saved team logo's sprite is shown; the page's own sprite asset keeps its name
		Assert.Same(Resources.Load<Sprite>("Country/GenericLogo_1"), page.m_TeamLogo.sprite2D);
		// Loading the page's prefab shows that its sprite asset keeps its own name, so the logo
		// shown comes from the saved team logo.
		Assert.NotEqual("GenericLogo_1", ((GameObject)Resources.Load(CGameSettings.UIAssetPath + "PROFILE_LATEST_NEW_WIREFRAME")).GetComponent<CProfilePage>().m_TeamLogo.sprite2D.name);
		Assert.False(page.m_LoadingProfileDetails.activeSelf);
		// the trophy cabinet: the World Cup row and one row per World Tour season, shown on request
		Assert.Equal(page.m_WorldTourData.m_lstOfSeason.Count + 1, page.m_ListOfTrohpiesPerFixture.Count);
		Assert.False(page.m_PlayersTrophiesPopup.activeSelf);
		// The trophies popup opens only when asked for, and the back button then returns to the
		// main menu.
		TestHost.ClickOnPage(host, CUIPage.EUIPageId.PROFILE_LATEST_NEW_WIREFRAME, "OnViewTrophiesClicked");
		Assert.True(page.m_PlayersTrophiesPopup.activeSelf);
		TestHost.ClickOnPage(host, CUIPage.EUIPageId.PROFILE_LATEST_NEW_WIREFRAME, "OnBackButtonPressed");
		Assert.True(TestHost.IsPageActive(CUIPage.EUIPageId.MAIN_MENU_PAGE));
	}
}
