using System.Linq;
using Xunit;

/// <summary>Job 25: the daily bonus board and its claims.</summary>
public class DailyBonusAndXPTests
{
	[Fact]
	public void DailyBonusBoardOpensFromTheMainMenuAndTheClaimedCellPaysItsReward()
	{
		// a new guest's wallet holds the board's one spin
		GameHost host = TestHost.StartAtMainMenu();
		string screen = TestHost.ClickOnPage(host, CUIPage.EUIPageId.MAIN_MENU_PAGE, "DailyBonus");
		Assert.True(TestHost.IsPageActive(CUIPage.EUIPageId.DAILY_BONUS_GRID), screen);
		Assert.Contains("SpinCount: x1", screen);
		CDailyBonusGridUI board = (CDailyBonusGridUI)CUIManager.Instance.ActiveUIPageDictionary[CUIPage.EUIPageId.DAILY_BONUS_GRID];
		Assert.Equal(24, board.m_Grid.transform.childCount);

		CCommonUserProfile profile = Singleton<CUserInventory>.Instance.UserProfile;
		int[] before = { profile.Dust, profile.Gold, profile.Spins, Singleton<CUserInventory>.Instance.GetInventorySlots(), Singleton<CUserInventory>.Instance.GetInventoryItemCount() };
		Assert.Contains("Heading: YOU WON!", host.Click("OnSpinStop"));
		host.Click("Claim");
		DailyBonusGridCell won = board.m_Grid.GetComponentsInChildren<DailyBonusGridCell>().Single(x => x.GetComponent<UISprite>().alpha < 1f);
		int value = won.m_CellData.RewardValue;
		int[] expected = won.m_CellData.RewardType switch
		{
			"Silver" => new[] { value, 0, -1, 0, 0 },
			"Gold" => new[] { 0, value, -1, 0, 0 },
			"Spin" => new[] { 0, 0, value - 1, 0, 0 },
			"InventorySlot" => new[] { 0, 0, -1, value, 0 },
			_ => new[] { 0, 0, -1, 0, 1 },
		};
		int[] after = { profile.Dust, profile.Gold, profile.Spins, Singleton<CUserInventory>.Instance.GetInventorySlots(), Singleton<CUserInventory>.Instance.GetInventoryItemCount() };
		Assert.Equal(expected, after.Zip(before, (a, b) => a - b));
		Assert.Contains("event ACTIVITY: Daily_Bonus=Claim", App42Backend.Records);
	}
}
