/*
 * Drives the game host from the main menu to the daily bonus board and checks what claiming a cell
 * does. The first test spins once, claims, finds the won cell by its dimmed sprite and compares
 * the wallet's five counts before and after against that cell's reward type. The second seeds
 * PlayerPrefs so every cell reads as claimed and one as a milestone. It then checks that the
 * finish popup's OK restores the normal rewards and undims the board.
 */
using System.Linq;
using Xunit;

/// <summary>The daily bonus board and its claims.</summary>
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
		// The five columns are silver (Dust), gold, spins, inventory slots and item count, in the
		// same order as each expected row below.
		int[] before = { profile.Dust, profile.Gold, profile.Spins, Singleton<CUserInventory>.Instance.GetInventorySlots(), Singleton<CUserInventory>.Instance.GetInventoryItemCount() };
		Assert.Contains("Heading: YOU WON!", host.Click("OnSpinStop"));
		host.Click("Claim");
		// Claiming dims the won cell, so it is the one sprite below full alpha; Single fails if
		// none or several are dimmed.
		DailyBonusGridCell won = board.m_Grid.GetComponentsInChildren<DailyBonusGridCell>().Single(x => x.GetComponent<UISprite>().alpha < 1f);
		int value = won.m_CellData.RewardValue;
		// Every reward but a spin costs the one spin (-1); a Spin reward of 3 nets 3 - 1 = 2, and
		// any unlisted type adds one inventory item.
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

	[Fact]
	public void AFinishedBoardStartsAgainWithItsNormalRewards()
	{
		// all 24 cells claimed, one of them upgraded at a milestone
		GameHost host = TestHost.StartAtMainMenu();
		System.Collections.Generic.List<BoardConfig> config = DailyBonusGrid.Instance.BoardGrid.Take(24).ToList();
		BoardConfig upgraded = config.First(x => x.UpgradedRewardValue != x.RewardValue);
		int normal = upgraded.RewardValue;
		UnityEngine.PlayerPrefs.SetString("AlreadyCalimedTable", string.Concat(config.Select(x => x.PosX + "_" + x.PosY + ",1;")));
		UnityEngine.PlayerPrefs.SetString("MileStoneGrids", upgraded.PosX + "_" + upgraded.PosY + ";");
		TestHost.ClickOnPage(host, CUIPage.EUIPageId.MAIN_MENU_PAGE, "DailyBonus");
		CDailyBonusGridUI board = (CDailyBonusGridUI)CUIManager.Instance.ActiveUIPageDictionary[CUIPage.EUIPageId.DAILY_BONUS_GRID];
		DailyBonusGridCell cell = board.m_Grid.GetComponentsInChildren<DailyBonusGridCell>().Single(x => x.name == upgraded.PosX + "_" + upgraded.PosY);
		Assert.Equal(upgraded.UpgradedRewardValue, cell.m_CellData.RewardValue);

		// the finish popup's OK starts a new board, whose cells pay their normal rewards
		Assert.True(board.FinshPopUp.activeSelf);
		host.Click("FinishPopUpOK");
		Assert.Equal(normal, cell.m_CellData.RewardValue);
		Assert.All(board.m_Grid.GetComponentsInChildren<DailyBonusGridCell>(), x => Assert.Equal(1f, x.GetComponent<UISprite>().alpha));
	}
}
