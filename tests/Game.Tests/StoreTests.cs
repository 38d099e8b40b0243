using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Store (card packs, Superstar of the Day), in-app purchases and team management, driven from the main menu.</summary>
public class StoreTests
{
	static CCommonUserProfile Profile { get { return Singleton<CUserInventory>.Instance.UserProfile; } }

	static List<CInventoryItem> Cards { get { return Singleton<CUserInventory>.Instance.Inventory.m_UserInventoryItems; } }

	[Fact]
	public void SuperstarCardAndCardPackAreBoughtForSilver()
	{
		GameHost host = TestHost.StartAtMainMenu();
		Assert.True(TestHost.IsPageActive(CUIPage.EUIPageId.SUPERSTAR_OF_THE_DAY));
		int dust = Profile.Dust;
		int cards = Cards.Count;

		Assert.Contains("You Have Successfully Purchased", host.Click("BuySilverCoins"));
		Assert.Equal(dust - 150, Profile.Dust);
		Assert.Equal(cards + 1, Cards.Count);
		host.Click("OksuccessfullPopUp");

		host.Click("OnStoreButtonClicked");
		host.Click("Tab1");
		host.Click("m_buyButton");
		List<CInventoryItem> before = Cards.ToList();
		string screen = host.Click("StoreBuyButtonClicked");

		Assert.Contains("You Have Successfully Purchased AMATEUR PACK", screen);
		Assert.Equal(dust - 150 - Singleton<CMasterTables>.Instance.EconomyValuesInstance.CardPackCost[0], Profile.Dust);
		List<CInventoryItem> pack = Cards.Except(before).ToList();
		Assert.Equal(5, pack.Count);
		Assert.Contains(pack, x => x.m_Player.m_Tier == 1);
		Assert.Contains("m_Dust_Label: " + Profile.Dust, screen);
	}

	[Fact]
	public void WithoutEnoughSilverNothingIsBought()
	{
		GameHost host = TestHost.StartAtMainMenu();
		Profile.DeductDust(Profile.Dust - 100);
		int cards = Cards.Count;

		Assert.Contains("INSUFFICIENT SILVER", host.Click("BuySilverCoins"));
		host.Click("OnPopOkMail");
		host.Click("OnStoreButtonClicked");
		host.Click("Tab1");
		string screen = host.Click("m_buyButton");

		Assert.Contains("YOU DO NOT HAVE ENOUGH SILVER", screen);
		Assert.False(CStorePage_new.Instance.IsBuyConfirmationPopupActive());
		Assert.Equal(100, Profile.Dust);
		Assert.Equal(cards, Cards.Count);
	}

	[Fact]
	public void InAppPurchasesAreDeclinedAndGrantNothing()
	{
		GameHost host = TestHost.StartAtMainMenu();
		host.Click("OnCloseButtonClicked");
		int gold = Profile.Gold;
		int dust = Profile.Dust;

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
		Assert.NotEqual(1, CGameFSM.Instance.m_IsRemoveAdPurchased);
		Assert.True(GameHost.Find("RemoveAds") != null);
	}
}
