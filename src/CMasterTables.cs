/*
 * Acts as a singleton front for master data. OnInstanceCreated puts a new MasterTableData in
 * place, and every player-card query reads that instance's m_PlayerData. The A/B test callback
 * stores the test name, then hands control back to the game state machine. After asset bundles
 * load, a login starts from saved credentials. Prices and times come from EconomyValues tables or
 * from fixed fields.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class CMasterTables : Singleton<CMasterTables>, ISingleton
{
	private CGameFSM m_GameFSM = null;

	private bool m_bHaveMastersLoadedOnce = false;

	private AbusiveData m_objAbusiveData = null;
	private const string m_AbusiveDataFileName = "AbusiveDataFile";

	// AB testing
	private string m_strCurrentABTest = string.Empty;

	private int m_SellTime = 5;
	private int m_SellTimeFactor = 3;
	private int l_PriceCardPack = 200;
	private int l_VipPassPrice = 200;

	// Constructors.
	private CMasterTables()
	{

	}

	// Properties.
	private CGameFSM GameFSM
	{
		get
		{
			// Resolved lazily rather than in the private constructor, so CGameFSM.Instance is read
			// only when first needed.
			if (m_GameFSM == null)
			{
				m_GameFSM = CGameFSM.Instance;
			}

			return m_GameFSM;
		}
	}

	//Persistent properties go here.
	public bool HaveMastersLoadedOnce	{ get { return this.m_bHaveMastersLoadedOnce; } set { m_bHaveMastersLoadedOnce = value;} }
	
	public EconomyValues EconomyValuesInstance
	{
		get { return EconomyValues.Instance;}
	}

	// Methods.
	#region IMPLEMENTING_ISINGLETON
	public void OnInstanceCreated()
	{
		// Replaces the shared player table object, so every player query below reads this new
		// instance until it is filled.
		MasterTableData.Instance = new MasterTableData();
		VersionData.Instance = null;
	}
	#endregion

	public string CurrentABTest { get{ return m_strCurrentABTest; } }

	public void LoadABTestDataCallBack(string a_strData)
	{
		DebugUtils.Log(a_strData, 5, DebugCategory.ALL);
		JSON tempJSON = new JSON(a_strData);

		// The name is stored before the state machine is notified, so code run by
		// PostABTestDataReceived can already read CurrentABTest. The cast expects a string under
		// the key.
		m_strCurrentABTest = (string)tempJSON[StorageManager.KEY_AB_TEST_VERSION];

		DebugUtils.Log("Current AB Test Name is : " + CurrentABTest, 5, DebugCategory.ALL);

		// Handover to GameFSM to continue flow.
		GameFSM.PostABTestDataReceived();
	}

	private void ShowGameVersionCheckPopup(CUIPage a_page)
	{
		string l_strMessage = "You need to download the latest version to continue playing." ;

		(a_page as CGameVersionCheckPopupPage).ShowPopUp(l_strMessage, "Update Available!");
	}

	public void ShowUpdateRequiredMessage()
	{

		// ShowGameVersionCheckPopup is passed as the callback that fills in the message and title
		// on the page it receives.
		CObjectBehaviourSingleton<CUIManager>.Instance.AddPage(CUIPage.EUIPageId.GAME_VERSION_CHECK_POPUP, ShowGameVersionCheckPopup);
	}

	public void PostLoadAllAssetBundles()
	{
		// With no stored login id, both values default to empty and no login is attempted.
		string l_strLoginId = PlayerPrefs.GetString("loginId", string.Empty);
		string l_strLoginPassword = PlayerPrefs.GetString("loginPassword", string.Empty);
		m_bHaveMastersLoadedOnce = m_bHaveMastersLoadedOnce && true;
		
		if (l_strLoginId != string.Empty)
		{
			Singleton<UserManager>.Instance.LoginUsingShepHertz(l_strLoginId, l_strLoginPassword);
		}
	}
	
	//
	// Player Data.
	//
	public int GetTotalCount()
	{
		// Returns 0 instead of failing when the player table has not been loaded.
		if (MasterTableData.Instance.m_PlayerData != null)
		{
			return MasterTableData.Instance.m_PlayerData.Count;
		}
		return 0;
	}
	
	public int GetVipPassPrice()
	{
		return l_VipPassPrice;
	}
	
	public int GetCardPackPrice()
	{
		return l_PriceCardPack;
	}
	
	public int GetInventorySlotPrice(int a_PurchasedInventorySlotCount)
	{
		// A purchase count past the end of the cost table reuses its last entry. With 3 costs and
		// 5 slots bought, index 5 is out of range, so InvSlotCosts[2] is returned.
		if (EconomyValues.Instance.InvSlotCosts.Length > a_PurchasedInventorySlotCount)
		{
			return EconomyValues.Instance.InvSlotCosts[a_PurchasedInventorySlotCount];
		}
		else
		{
			return EconomyValues.Instance.InvSlotCosts[EconomyValues.Instance.InvSlotCosts.Length-1];
		}
	}
	
	public int GetUpgradeTime(int a_level)
	{
		// Sums train times back to the nearest level where level + 1 is a multiple of 3. For
		// a_level 4: 5 % 3 is 2, so it takes GetUpgradeTime(3) + TrainTime[4]. Then 4 % 3 is 1, so
		// it takes GetUpgradeTime(2) + TrainTime[3]. Then 3 % 3 is 0, which stops with
		// TrainTime[2], giving TrainTime[2] + [3] + [4].
		if ((a_level + 1) % 3 == 0)
			return GetTrainTime(a_level);
		else
			return GetUpgradeTime(a_level - 1) + GetTrainTime(a_level);
	}
	public int GetTrainTime(int a_level)
	{
			return EconomyValues.Instance.TrainTime[a_level];
	}
    public int GetSellTime(int a_level)
    {
        return 0;
    }
	
	/// <summary>
	/// A linear search by m_Id: the first match wins, and null comes back when no card has that id.
	/// </summary>
	public CPlayerData GetPlayerDataById (int a_id)
	{
		for (int i = 0; i < MasterTableData.Instance.m_PlayerData.Count; i++ )
		{
			if (MasterTableData.Instance.m_PlayerData[i].m_Id == a_id)
			{
				return MasterTableData.Instance.m_PlayerData[i];
			}
		}
		
		return null;
	}
	
	public List<CPlayerData> GetPlayerDataList( CUserInventory.CardFilter a_cardFilter = CUserInventory.CardFilter.None,
														int a_arg1 = -1, int a_arg2 = -1,
														int a_arg3 = -1, int a_arg4 = -1)
	{
		// Arguments are used by position. In Tier and TeamTier, -1 means any value, but Upgrade
		// and Team compare a_arg1 exactly. Filtered cases keep only catalog cards and return a new
		// list.
		switch (a_cardFilter)
		{
		case CUserInventory.CardFilter.Upgrade:
			return MasterTableData.Instance.m_PlayerData.FindAll( aPlayer => aPlayer.m_Id == a_arg1 && aPlayer.IsPartOfCatalog == true).ToList();
			
		case CUserInventory.CardFilter.Team:
		case CUserInventory.CardFilter.TeamUnique:
			return MasterTableData.Instance.m_PlayerData.FindAll( aPlayer => aPlayer.m_TeamId == a_arg1 && aPlayer.IsPartOfCatalog == true).ToList();
			
		case CUserInventory.CardFilter.Tier:
			return MasterTableData.Instance.m_PlayerData.FindAll( aPlayer => (aPlayer.m_Tier == a_arg1 || a_arg1 == -1)  && aPlayer.IsPartOfCatalog == true).ToList();
			
		case CUserInventory.CardFilter.TeamTier:
			return MasterTableData.Instance.m_PlayerData.FindAll( aPlayer => (aPlayer.m_TeamId == a_arg1 || a_arg1 == -1) 
																		&& (aPlayer.m_Tier == a_arg2 || a_arg2 == -1)
																		&& (aPlayer.m_PlayerBowlerType == a_arg3 || a_arg3 == -1)
																		&& (aPlayer.m_PlayerHand == a_arg4 || a_arg4 == -1)
																		&& aPlayer.IsPartOfCatalog == true).ToList();

		case CUserInventory.CardFilter.OnlyInternationalPlayer:
			return MasterTableData.Instance.m_PlayerData.FindAll(aPlayer => aPlayer.IsPartOfCatalog == true).ToList();
		
		default:
			// With no filter, the shared master list itself is returned, including cards outside
			// the catalog, so edits by the caller reach the master table.
			return MasterTableData.Instance.m_PlayerData;
		}
	}
}
