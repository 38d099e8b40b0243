/*
 * Drives the store, in-app purchase and team-management screens through a test host started at the
 * main menu, clicking named buttons and checking the returned screen text against the profile's
 * silver and gold and the inventory's card list. Profile and Cards read the singletons on every
 * access, so a value taken before a click can be compared with state after it. MyTeamCard walks
 * the on-screen cards by index to pick one by its inventory item. Each test starts its own host,
 * records balances or counts, acts, then asserts exact deltas taken from economy tables or card
 * prices.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Store (card packs, Superstar of the Day), in-app purchases and team management, driven from the main menu.</summary>
public class StoreTests
{
	/// <summary>
	/// Read afresh on each access, so it always reflects the profile after the latest click.
	/// </summary>
	static CCommonUserProfile Profile { get { return Singleton<CUserInventory>.Instance.UserProfile; } }

	/// <summary>
	/// This is the inventory's own list, so any snapshot that must survive a purchase has to be
	/// copied, as with ToList below.
	/// </summary>
	static List<CInventoryItem> Cards { get { return Singleton<CUserInventory>.Instance.Inventory.m_UserInventoryItems; } }

	/// <summary>The first card on screen in my team whose inventory item matches.</summary>
	static GameObject MyTeamCard(System.Func<CInventoryItem, bool> a_Match)
	{
		// The loop has no bound: if no card matches, the index runs past the last card, Find
		// returns null and the GetComponent call throws, failing the test.
		for (int i = 0; ; i++)
		{
			GameObject card = GameHost.Find("card" + i);
			if (a_Match(card.GetComponent<CCardCDMHandler>().getInventoryItem()))
			{
				return card;
			}
		}
	}

	[Fact]
	public void SuperstarCardAndCardPackAreBoughtForSilver()
	{
		GameHost host = TestHost.StartAtMainMenu();
		Assert.True(TestHost.IsPageActive(CUIPage.EUIPageId.SUPERSTAR_OF_THE_DAY));
		// The first superstar entry is the card BuySilverCoins buys, at its discountPrice.
		SuperStarOfTheDayCardsDetails superstar = CSuperStarOfTheDayValue.Instance.CardsDetails[0];
		int dust = Profile.Dust;
		int cards = Cards.Count;

		Assert.Contains("You Have Successfully Purchased", host.Click("BuySilverCoins"));
		Assert.Equal(dust - superstar.discountPrice, Profile.Dust);
		Assert.Equal(cards + 1, Cards.Count);
		// The bought card is appended, so it is the list's last item.
		Assert.Equal(superstar.playerId, Cards.Last().m_Player.m_Id);
		host.Click("OksuccessfullPopUp");
		// Re-read so the pack's cost is measured from the balance after the superstar purchase.
		dust = Profile.Dust;

		host.Click("OnStoreButtonClicked");
		host.Click("Tab1");
		host.Click("m_buyButton");
		// A copy taken before buying; Except against it yields the cards the pack added.
		List<CInventoryItem> before = Cards.ToList();
		string screen = host.Click("StoreBuyButtonClicked");

		Assert.Contains("You Have Successfully Purchased AMATEUR PACK", screen);
		// CardPackCost[0] is the price of the pack offered on Tab1.
		Assert.Equal(dust - Singleton<CMasterTables>.Instance.EconomyValuesInstance.CardPackCost[0], Profile.Dust);
		List<CInventoryItem> pack = Cards.Except(before).ToList();
		Assert.Equal(5, pack.Count);
		Assert.Contains(pack, x => x.m_Player.m_Tier == 1);
		// The top bar already shows the balance after the deduction.
		Assert.Contains("m_Dust_Label: " + Profile.Dust, screen);

		host.Click("PurchaseSuccessContinueButtonClicked");
		host.Click("Tab2");
		host.Click("Bronze");
		GameObject card = GameHost.Find("card0");
		CPlayerData player = card.GetComponent<CCardData>().getPlayerData();
		Assert.Equal(0, player.m_Tier);
		dust = Profile.Dust;
		cards = Cards.Count;
		host.Click(card);
		host.Click("StoreBuyButtonClicked");

		// A single card costs its CurrentBuyPrice, and it too is appended at the end.
		Assert.Equal(dust - player.CurrentBuyPrice, Profile.Dust);
		Assert.Equal(cards + 1, Cards.Count);
		Assert.Equal(player.m_Id, Cards.Last().m_Player.m_Id);
	}

	[Fact]
	public void WithoutEnoughSilverNothingIsBought()
	{
		GameHost host = TestHost.StartAtMainMenu();
		// Deducting the balance less 100 leaves exactly 100 silver, e.g. 5000 minus 4900.
		Profile.DeductDust(Profile.Dust - 100);
		int cards = Cards.Count;

		Assert.Contains("INSUFFICIENT SILVER", host.Click("BuySilverCoins"));
		host.Click("OnPopOkButtonClicked");
		host.Click("Tab1");
		string screen = host.Click("m_buyButton");

		Assert.Contains("YOU DO NOT HAVE ENOUGH SILVER", screen);
		// The shortfall stops the purchase before any confirmation popup opens.
		Assert.False(CStorePage_new.Instance.IsBuyConfirmationPopupActive());
		Assert.Equal(100, Profile.Dust);
		Assert.Equal(cards, Cards.Count);

		host.Click("PopUpErrorCancelButtonClicked");
		host.Click("Tab3");
		// Tab3 sells inventory slots for gold; the slot count and gold are recorded to show
		// neither moves.
		int slots = Singleton<CUserInventory>.Instance.GetInventorySlots();
		int gold = Profile.Gold;
		Assert.Contains("YOU DO NOT HAVE ENOUGH GOLD", host.Click("InventoryBuyButtonClicked"));
		Assert.Null(GameHost.Find("StoreBuyButtonClicked"));
		Assert.Equal(slots, Singleton<CUserInventory>.Instance.GetInventorySlots());
		Assert.Equal(gold, Profile.Gold);
	}

	[Fact]
	public void InAppPurchasesAreDeclinedAndGrantNothing()
	{
		GameHost host = TestHost.StartAtMainMenu();
		host.Click("OnCloseButtonClicked");
		int gold = Profile.Gold;
		int dust = Profile.Dust;

		// Without ApproveNextPurchase set, each billing request here is declined.
		host.Click("OnOnlyBattingMatch");
		host.Click("OnWorldCupButtonClicked");
		host.Click("RemoveAds");
		Assert.True(TestHost.IsPageActive(CUIPage.EUIPageId.MAIN_MENU_PAGE));
		Assert.Equal(0, CGameFSM.Instance.m_IsOnlyBattingPurchased);
		Assert.False(CGameFSM.Instance.m_IsWorldCupPurchased);
		Assert.Equal(0, PlayerPrefs.GetInt("OnlyBatting_mode"));

		host.Click("OnStoreButtonClicked");
		host.Click("Tab4");
		host.Click("GBoxPurchaseButton");
		Assert.Contains("In app purchase failed. Regret the inconvenience. PaymentDeclined", host.Click("StoreBuyButtonClicked"));
		host.Click("Tab5");
		host.Click("GBoxPurchaseButton");
		Assert.Contains("PaymentDeclined", host.Click("StoreBuyButtonClicked"));
		host.Click("RemoveAds");

		Assert.Equal(gold, Profile.Gold);
		Assert.Equal(dust, Profile.Dust);
		Assert.Equal(0, PlayerPrefs.GetInt("remove_ads"));
		// Only the value 1 marks the purchase, so any other value passes.
		Assert.NotEqual(1, CGameFSM.Instance.m_IsRemoveAdPurchased);
		Assert.True(GameHost.Find("RemoveAds") != null);
	}

	[Fact]
	public void MyTeamCardsAreTrainedAndSoldAndCatalogueCardsBought()
	{
		GameHost host = TestHost.StartAtMainMenu();
		host.Click("OnCloseButtonClicked");
		host.Click("OnManageTeamClick");
		Assert.True(TestHost.IsPageActive(CUIPage.EUIPageId.TEAM_MANAGEMENT_PAGE));
		EconomyValues economy = Singleton<CMasterTables>.Instance.EconomyValuesInstance;
		int dust = Profile.Dust;
		int cards = Cards.Count;

		// a card whose level can be trained (the last level of each tier has no training cost)
		GameObject card = MyTeamCard(x => economy.CostToTrain[x.m_Player.CurrentLevel] > 0);
		// Kept as a reference: later asserts read this same item after training and after the
		// timer ends it.
		CInventoryItem trained = card.GetComponent<CCardCDMHandler>().getInventoryItem();
		int level = trained.m_Player.CurrentLevel;
		string options = host.Click(card);
		// Both costs are indexed by the card's current level, the level before training.
		Assert.Contains("m_TrainCostlabel: " + economy.CostToTrain[level], options);
		Assert.Contains("m_SellGainLabel: " + economy.CardSellValue[level], options);
		host.Click("OnTrainButtonClicked");
		string screen = host.Click("PlayerOptionTrainConfirmOkClicked");

		Assert.Equal(dust - economy.CostToTrain[level], Profile.Dust);
		// Training raises the level at once; the process flag and the timestamps mark the wait.
		Assert.Equal(level + 1, trained.m_Player.CurrentLevel);
		Assert.Equal(CUserInventory.CardProcessor.Train, trained.m_process);
		// The wait is TrainTime of the pre-training level, e.g. level 0 uses TrainTime[0].
		Assert.Equal(economy.TrainTime[level], trained.m_endTimeStamp - trained.m_startTimeStamp);
		Assert.Contains(trained, MBSingleton<CGameTimer>.Instance.m_inventoryCallBackList);
		// the top bar counts down to the profile's silver; only the card in training shows a process, and finishing it
		// now costs more silver than there is
		Assert.Contains("m_Dust_Label: " + Profile.Dust + "\n", screen);
		// Exactly one card on screen carries a processing label: the one in training.
		Assert.Single(System.Text.RegularExpressions.Regex.Matches(screen, "m_processingLabel: "));
		// Tapping the processing overlay tries to finish the training at once for silver.
		Assert.Contains("INSUFFICIENT SILVER", host.Click(card.GetComponent<CCardCDMHandler>().m_processingObject));
		host.Click("BurnCards");

		dust = Profile.Dust;
		GameObject sold = GameHost.Find("card0");
		CInventoryItem soldItem = sold.GetComponent<CCardCDMHandler>().getInventoryItem();
		host.Click(sold);
		host.Click("OnSellButtonClicked");
		screen = host.Click("PlayerOptionSellConfirmOkClicked");

		// The sell gain is indexed by the sold card's level at the time of sale.
		Assert.Equal(dust + economy.CardSellValue[soldItem.m_Player.CurrentLevel], Profile.Dust);
		Assert.DoesNotContain(soldItem, Cards);
		Assert.Equal(cards - 1, Cards.Count);
		Assert.Contains("m_Inventory_Label: " + (cards - 1) + " / ", screen);

		// a card at its tier's last level is not trained, and without a copy it is not upgraded
		GameObject last = MyTeamCard(x => (x.m_Player.CurrentLevel + 1) % 3 == 0);
		// For a card at level 2, (2 + 1) % 3 is 0 and its tier is 0, so the message asks for Level
		// (0 + 1) * 3, that is Level 3.
		int tier = last.GetComponent<CCardCDMHandler>().getInventoryItem().m_Player.m_Tier;
		options = host.Click(last);
		Assert.DoesNotContain("<OnTrainButtonClicked>", options);
		Assert.DoesNotContain("<OnUpgradeButtonClicked>", options);
		Assert.Contains("m_UpgradeDisablerLabel: You need to have two Level " + (tier + 1) * 3 + " cards of this player to upgrade it.", options);
		host.Click("OnCloseButtonClicked");

		// a hold on a card opens its details
		CPlayerData held = GameHost.Find("card3").GetComponent<CCardData>().getPlayerData();
		string details = host.Drag("card3", 0, 0, 0, 0, 90);
		Assert.Contains("m_PlayerName: " + held.m_PlayerName.ToUpper(), details);
		Assert.Contains("m_BattingPower: " + held.p_CurrentBattingPower, details);
		host.Click("OnCloseButtonClicked");

		// a second copy of a card of my team at its tier's last level, the level an upgrade starts from
		host.Click("CardcatalougeButton");
		host.Click("Bronze");
		GameObject bought = null;
		CInventoryItem owned = null;
		// Stops only when some Bronze catalogue card matches an owned card by id and level at its
		// tier's last level.
		for (int i = 0; owned == null; i++)
		{
			bought = GameHost.Find("card" + i);
			CPlayerData p = bought.GetComponent<CCardData>().getPlayerData();
			owned = Cards.FirstOrDefault(x => x.m_Player.m_Id == p.m_Id && x.m_Player.CurrentLevel == p.CurrentLevel && (p.CurrentLevel + 1) % 3 == 0);
		}
		CPlayerData player = bought.GetComponent<CCardData>().getPlayerData();
		Assert.Equal(0, player.m_Tier);
		dust = Profile.Dust;
		host.Click(bought);
		host.Click("BuyOkButtonClicked");
		host.Click("PurchaseSuccessContinueButtonClicked");

		Assert.Equal(dust - player.CurrentBuyPrice, Profile.Dust);
		// One card sold and one bought leaves the count where it started.
		Assert.Equal(cards, Cards.Count);
		CInventoryItem copy = Cards.Last();
		Assert.Equal(player.m_Id, copy.m_Player.m_Id);

		// the two copies are upgraded: the upgrade popup centres the copy, the card goes to the next tier's first level
		// and upgrades for the train time of its level, the copy is used up
		host.Click("MyTeamButton");
		// The level before the upgrade, which picks the upgrade's duration.
		level = owned.m_Player.CurrentLevel;
		host.Click(MyTeamCard(x => x == owned));
		host.Click("OnUpgradeButtonClicked");
		CGameTimer timer = MBSingleton<CGameTimer>.Instance;
		// The upgrade time label uses the timer's own formatting of TrainTime for that level.
		Assert.Contains("m_TimeForUpgradeLabel: " + timer.GetTimeString(economy.TrainTime[level]), host.Click("PlayerOptionUpgradeConfirmOkClicked"));
		host.Click("OnConfirmUpgradeClicked");

		Assert.Equal(CUserInventory.CardProcessor.Upgrade, owned.m_process);
		// A level 2 card becomes level 3 and moves from tier 0 to tier 1.
		Assert.Equal(level + 1, owned.m_Player.CurrentLevel);
		Assert.Equal(1, owned.m_Player.m_Tier);
		Assert.Equal(economy.TrainTime[level], owned.m_endTimeStamp - owned.m_startTimeStamp);
		Assert.DoesNotContain(copy, Cards);
		// The consumed copy brings the count one below the start.
		Assert.Equal(cards - 1, Cards.Count);
		Assert.Contains(owned, timer.m_inventoryCallBackList);

		// finishing the upgrade now costs the silver its overlay shows
		CCardCDMHandler upgrading = MyTeamCard(x => x == owned).GetComponent<CCardCDMHandler>();
		// The finish price is read from the overlay's label, so the assert follows whatever cost
		// the card shows.
		int cost = int.Parse(upgrading.m_deviationGoldLabel.text);
		dust = Profile.Dust;
		host.Click(upgrading.m_processingObject);

		Assert.Equal(dust - cost, Profile.Dust);
		Assert.Equal(CUserInventory.CardProcessor.None, owned.m_process);
		Assert.DoesNotContain(owned, timer.m_inventoryCallBackList);
		// Finishing early keeps the level already gained when the upgrade began.
		Assert.Equal(level + 1, owned.m_Player.CurrentLevel);

		// the server's clock runs on to the training's end: the timer ends it, the trained card stays in my team
		level = trained.m_Player.CurrentLevel;
		// The timer's server clock is a private instance field, reached through reflection.
		System.Reflection.FieldInfo clock = typeof(CGameTimer).GetField("lastServerTimeStamp", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
		// Advancing by the seconds left plus one puts the clock strictly past the training's end.
		clock.SetValue(timer, (long)clock.GetValue(timer) + timer.GetSecondsRemainingLeft(trained.m_endTimeStamp) + 1);
		// Two frames let the timer notice the elapsed time and run its completion for the card.
		host.Frames(2);

		Assert.Equal(CUserInventory.CardProcessor.None, trained.m_process);
		Assert.DoesNotContain(trained, timer.m_inventoryCallBackList);
		Assert.Contains(trained, Cards);
		// Completion does not raise the level again; it was raised when training began.
		Assert.Equal(level, trained.m_Player.CurrentLevel);
	}
}
