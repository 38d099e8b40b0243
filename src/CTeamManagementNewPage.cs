/*
 * Drives the team management screen, which has two tabs: the player's own cards (My Team) and a
 * filterable catalogue of all cards. SetUpTopBar is the entry point: it publishes the singleton,
 * orders cards for the tutorial, resets filters and fills the lists. Filter combos (country, tier,
 * bowler, hand) keep their choice in int fields, where -1 means all, and each change reloads the
 * catalogue from the master tables with all four values. Card actions (sell, train, upgrade, buy)
 * read the card in CCardCDMHandler.selectedCard, change inventory or currency, report objectives
 * and analytics, then refresh the lists and top bar. Tutorial (FTUE) checks are spread through the
 * handlers to block, advance or re-show tutorial steps.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Page controller for team management; the Inspector wires its public UI references, and NGUI
/// button events and the FTUE flow drive its methods.
/// </summary>
public class CTeamManagementNewPage : CUIPage
{ 
	public GameObject 						m_MyTeamContents;
	public GameObject						m_CardCatalogueContents;	
	public GameObject 						m_MyTeamTabOff;
	public GameObject 						m_MyTeamTabOn;
	public GameObject 						m_CardCatalogueTabOff;
	public GameObject 						m_CardCatalogueTabOn;
	public UILabel 							m_SelectedCountry;
	public UIGrid 							m_CountryGrid;
	public GameObject 						m_CountryGridElement;
	public GameObject 						countryScrollContiner;
	public GameObject 						countryScrollView;
	public UILabel							m_SelectedTier;
	public GameObject 						tierScrollBar;
	public GameObject 						tierScrollBG;
	public UILabel							m_SelectedBowler;
	public GameObject 						bowlerScrollBar;
	public GameObject 						bowlerScrollBG;
	public UILabel 							m_SelectedHand;
	public GameObject 						handScrollBar;
	public GameObject 						handScrollBG;
	public List<CCountryName> 				m_CountryNamesList;
	public List<CTierName>					m_TierNamesList;
	public UIGrid							m_MyTeamGrid;
	public UIGrid							m_CardCatalogue;
	public GameObject 						m_CardCatalogueElement;
    public InfiniteListPopulator            cardScrollView;
    public InfiniteListPopulator            m_MyTeamScrollView;
    public GameObject 					    m_CardOptionPopup;
    public GameObject 					    m_UpgradePopup;
    public GameObject 					    m_PlayerDetailPopup;
    public GameObject 					    m_BuyConfirmation_PopUp;
    public GameObject 					    m_Error_PopUp;
    public GameObject 					    m_PurchaseSuccessed_PopUp;
	public GameObject					    m_SellConfirmPopup;
	public GameObject					    m_TrainConfirmPopup;
	public GameObject					    m_UpgradeConfirmPopup;
	public UIScrollView						m_UpgradeScrollView;
	public GameObject						m_UpgradeMiddleGrid;
	/// <summary>
	/// Candidate cards for the upgrade popup, rebuilt by ShowUpgradeScreen; index i matches the
	/// i-th child of m_UpgradeMiddleGrid.
	/// </summary>
	List<CInventoryItem>					m_UpgradeList;
	public CCardData						m_UpgradePlayerCard;
	public CCardData						m_RightCardToUpgrade;
	/// <summary>
	/// Index of the upgrade grid child that is centred, or -1 when none is found;
	/// OnConfirmUpgradeClicked and DragDone both read it against m_UpgradeList.
	/// </summary>
	int										middleCardIdForUpgrade;
	public UILabel 							m_TimeForUpgradeLabel;
	/// <summary>
	/// Placeholder id of the card being upgraded; it is passed as the filter argument when the
	/// Upgrade candidate list is fetched.
	/// </summary>
	long									m_iPlaceHolderIdForUpgrade = 0;
	public CTopBarScript					m_TopBarScriptScript;
	public enum EManageTeamTabId
	{
		MyTeam,
		CardCatalogue,
	}
	public EManageTeamTabId 				m_SelectedTabId = EManageTeamTabId.MyTeam;
	/// <summary>
	/// Only assigned in SetUpTopBar, so Instance stays null until this page has been set up once.
	/// </summary>
	private static CTeamManagementNewPage 	m_Instance;
	/// <summary>
	/// Filter used for My Team loading; SetDefaultSelected resets it to None.
	/// </summary>
	private CUserInventory.CardFilter		m_cardFilter;
	public static CTeamManagementNewPage 							Instance			{ get	{ return m_Instance; }	}
	public override void Initialize()
	{
		base.Initialize();
		m_PageId = EUIPageId.TEAM_MANAGEMENT_PAGE;
	}

	/// <summary>
	/// Country entries are built once here, as part of instantiation, and not each time the page
	/// opens.
	/// </summary>
	public override void Instantiations()
	{
		base.Instantiations();
		LoadCountries();
	}

	protected override void OnStart()
	{
		base.OnStart();
		// Marks when the page started so that OnManageTeamBack can post how long the user stayed.
		DMOTimePosting();
	}
	/// <summary>
	/// Opening routine for the page. FTUESorting has to run before SetDefaultSelected, because that
	/// call ends in ClearAndLoadMyCardsDetails, which keeps the sorted tutorial order unchanged
	/// while the FTUE status is ResultPageDetails.
	/// </summary>
	public void SetUpTopBar()
	{
		m_Instance = this;
		if(GameFSM.FTUEManager.GetStatus() == CFTUEManager.eFTUEStatus.ResultPageDetails)
			FTUESorting();

		// Switching to My Team comes before the reset so the catalogue is hidden and not reloaded
		// with the filters from the last visit.
		UpdateTopBar();
		m_SelectedTabId = EManageTeamTabId.MyTeam;
		SwitchCurrentTab();
		SetDefaultSelected();

		//To handle BACK button from ResultPage
		if (CGameSettings.ComingFromResultPage)
			m_BackButtonLabel.text = "BACK";
		else
			m_BackButtonLabel.text = "HOME";
	}

	void UpdateTopBar()
	{
		if(m_TopBarScriptScript!=null)
		{
			m_TopBarScriptScript.UpdateTopBar(true);
		}
	}

	/// <summary>
	/// Puts all four filter combos back to "all" and closes their dropdowns. Each is-enabled flag
	/// is set to true first, so the Toggle call that follows flips it to false and hides that
	/// dropdown. Without this step a dropdown could be left open or toggled open.
	/// </summary>
	void SetDefaultSelected()
	{
		isTierEnable = true;
		isCountryEnable = true;
		isHandEnable = true;
		isBowlerEnable = true;

		m_SelectedTier.text = "ALL TIER";
		m_SelectedCountry.text = "ALL COUNTRY";
		m_SelectedHand.text = "BOTH";
		m_SelectedBowler.text = "ALL BOWLER";

		// -1 is the "all" value that every filter handler and GetPlayerDataList get from this
		// page.
		m_countryComboValue = -1;	// ALL
		m_tierComboValue = -1;		// ALL
		m_bowlerType = -1;			// ALL
		m_playerHand = -1;			// ALL

		ToggleTierCombo();
		ToggleCountryCombo();
		ToggleBowlerType();
		ToggleHandType();
		m_cardFilter = CUserInventory.CardFilter.None;
		ClearAndLoadMyCardsDetails();
		UpdateTopBar();
		CheckTapOnPlayerLabel();
	}
	float m_StartTime = 0.0f;
	/// <summary>
	/// Time.time is seconds since the game started; only the difference from this value is used
	/// later.
	/// </summary>
	void DMOTimePosting()
	{
		m_StartTime = 0.0f;
		m_StartTime = Time.time;
	}

	/// <summary>
	/// Hands the filtered player list to the infinite scroll populator, which rebuilds the
	/// catalogue view.
	/// </summary>
	public void ClearAndLoadCardCatalougeData(List<CPlayerData> p_list)
	{
		cardScrollView.CreateCardList(p_list);
	}
	/// <summary>
	/// Shared click handler for the two tab buttons. Unity's Object.ToString gives "name
	/// (UIButton)", and removing the last 11 characters (" (UIButton)") leaves the GameObject name,
	/// so the switch depends on the exact button names in the scene.
	/// </summary>
	public void MainButtonClickHandler()
	{
		string _btnName = UIButton.current.ToString().Remove(UIButton.current.ToString().Length - 11);
		switch (_btnName)
		{
			case "MyTeamButton":
				GameFSM.p_SoundManagerInstance.PlaySound(SoundType.old_button_over_effect);
				m_SelectedTabId = EManageTeamTabId.MyTeam;
				SwitchCurrentTab();
				// Going back to My Team also clears every catalogue filter and reloads the
				// player's cards.
				SetDefaultSelected();
				break;
			case "CardcatalougeButton":
				GameFSM.p_SoundManagerInstance.PlaySound(SoundType.old_button_over_effect);
				m_SelectedTabId = EManageTeamTabId.CardCatalogue;
				Singleton<IXVANIAEventPost>.Instance.PostNavigationAction(_btnName, "MY_TEAM", "CARD_CATALOGUE", "CARD_CATALOGUE");
				SwitchCurrentTab();
				break;
			default:
				DebugUtils.Log("Name of the menu Button changed!!!");
				break;		
		}
	}

	/// <summary>
	/// Shows one tab's header and contents and hides the other's. Opening the catalogue always
	/// queries the master tables with the current four filter values, so filters picked earlier
	/// still apply when the user returns to that tab.
	/// </summary>
	public void SwitchCurrentTab()
	{
		switch (m_SelectedTabId) 
		{
			case EManageTeamTabId.MyTeam:
				SwitchMyTeam(true);
				SwitchCardCatalogue(false);
				break;
			
			case EManageTeamTabId.CardCatalogue:
				SwitchMyTeam(false);
				SwitchCardCatalogue(true);
				List<CPlayerData> playerData = new List<CPlayerData>();
				// TeamTier is the only filter kind this page passes for the catalogue; country,
				// tier, bowler type and hand narrow the result further.
				playerData = Singleton<CMasterTables>.Instance.GetPlayerDataList (CUserInventory.CardFilter.TeamTier, m_countryComboValue, m_tierComboValue, m_bowlerType, m_playerHand);
				ClearAndLoadCardCatalougeData (playerData);
				break;
		}
	}

	/// <summary>
	/// Flips the on/off tab sprites and the contents. When the tab is shown, the "tap on card" hint
	/// is refreshed for the current inventory size.
	/// </summary>
	void SwitchMyTeam(bool flag)
	{
		NGUITools.SetActive(m_MyTeamTabOn,flag);	
		NGUITools.SetActive(m_MyTeamTabOff,!flag);
		NGUITools.SetActive(m_MyTeamContents,flag);
		if (flag == true) 
		{
			CheckTapOnPlayerLabel();
		}
	}

	void SwitchCardCatalogue(bool flag)
	{
		m_CardCatalogueTabOn.SetActive(flag);
		m_CardCatalogueTabOff.SetActive(!flag);
		m_CardCatalogueContents.SetActive(flag);
	}

	public void ShowCardCatalogue()
	{
		m_SelectedTabId = EManageTeamTabId.CardCatalogue;
		SwitchCurrentTab ();
	}
		
	/// <summary>
	/// Creates TOTAL_TEAMS + 1 country entries under the grid. The extra entry at index 0 is the
	/// "ALL" option, so entry i (i &gt;= 1) stands for team row i-1 of CGameSettings.TeamName. The
	/// list gets appended to, not cleared.
	/// </summary>
	void LoadCountries()
	{
		if (m_CountryNamesList == null) 
		{
			m_CountryNamesList = new List<CCountryName>();
		}

		m_CountryNamesList.Add(NGUITools.AddChild(m_CountryGrid.gameObject, m_CountryGridElement).GetComponent<CCountryName>());
		for(int i =0; i < CGameSettings.TOTAL_TEAMS ;i++)
		{
			m_CountryNamesList.Add(NGUITools.AddChild(m_CountryGrid.gameObject, m_CountryGridElement).GetComponent<CCountryName>());
		}
		UpdateCountryData();
	}
	/// <summary>
	/// Labels each country entry and binds its click to OnCountrySelected. The delegate parameter
	/// reads the entry's c_id field, so each entry reports its own index. Example: entry 3 shows
	/// TeamName[2,0] and calls OnCountrySelected(3).
	/// </summary>
	void UpdateCountryData()
	{
		for(int i =0 ; i < m_CountryNamesList.Count ; i++)
		{
			if(i==0)
			{
				m_CountryNamesList[i].c_name.text = "ALL";
			}
			else
			{
				DebugUtils.Log("TM i==>"+i+"  "+CGameSettings.TeamName[i-1,0]);
				m_CountryNamesList[i].c_name.text = CGameSettings.TeamName[i-1,0];
			}

			m_CountryNamesList[i].c_id = i;
			EventDelegate ED = new EventDelegate (this, "OnCountrySelected");
			ED.parameters[0] = new EventDelegate.Parameter(m_CountryNamesList[i],"c_id");
			m_CountryNamesList[i].AddEventDelegate (ED);
		}
	}

	/// <summary>
	/// Binds each tier entry's click to OnTierSelected, passing the entry's t_name field as the
	/// delegate parameter.
	/// </summary>
	void UpdateTierData()
	{
		for(int i =0 ; i < m_TierNamesList.Count ; i++)
		{
			EventDelegate ED = new EventDelegate (this, "OnTierSelected");
			ED.parameters[0] = new EventDelegate.Parameter(m_TierNamesList[i],"t_name");
			m_TierNamesList[i].AddEventDelegate (ED);
		}
	}

	/// <summary>
	/// Starts true so that the first toggle in SetDefaultSelected hides the country list.
	/// </summary>
	bool isCountryEnable = true;
	/// <summary>
	/// Every call flips visibility, so callers must pair opening and closing; each selection
	/// handler calls this once to close the list it came from.
	/// </summary>
	public void ToggleCountryCombo()
	{
		isCountryEnable = !isCountryEnable;
		countryScrollContiner.SetActive (isCountryEnable);
		countryScrollView.SetActive (isCountryEnable);
	}
	int m_countryComboValue = -1;
	/// <summary>
	/// Handles a pick from the country list. c_id 0 is "ALL" and gives -1. Any other id comes out
	/// unchanged: c_id 3 gives 3-1 = 2, which is &gt;= 0, so it is raised back to 3. After setting
	/// the value the catalogue is reloaded with all four current filters.
	/// </summary>
	public void OnCountrySelected(int c_id)
	{
		ToggleCountryCombo ();
		List<CPlayerData> playerData = new List<CPlayerData>();
		if (c_id == 0) 
		{
			m_SelectedCountry.text = "ALL COUNTRY";
		}
		else
		{
			m_SelectedCountry.text = CGameSettings.TeamName[c_id-1,0];
		}

		m_countryComboValue = c_id-1;
		if(m_countryComboValue>=0)
			m_countryComboValue++;
		playerData = Singleton<CMasterTables>.Instance.GetPlayerDataList (CUserInventory.CardFilter.TeamTier, m_countryComboValue, m_tierComboValue, m_bowlerType, m_playerHand);
		ClearAndLoadCardCatalougeData (playerData);
	}

	bool isTierEnable = true;
	int m_tierComboValue=-1;
	public void ToggleTierCombo()
	{
		isTierEnable = !isTierEnable;
		tierScrollBar.SetActive(isTierEnable);
		tierScrollBG.SetActive(isTierEnable);
	}

	/// <summary>
	/// Tier combo handler. The tier is taken from the clicked button's GameObject name, with the "
	/// (UIButton)" suffix removed as in MainButtonClickHandler. Bronze to Legendary map to 0..4 and
	/// "All" maps to -1. The label first shows the upper-cased name; only "All" replaces it with
	/// "ALL TIER".
	/// </summary>
	public void OnTierSelected()
	{
		Debug.Log(UIButton.current);
		string _btnName = UIButton.current.ToString().Remove(UIButton.current.ToString().Length - 11);
		ToggleTierCombo();
		List<CPlayerData> playerData = new List<CPlayerData>();
		m_SelectedTier.text = _btnName.ToUpper ();
		switch (_btnName)
		{
			case "All":
				m_tierComboValue = -1;
				m_SelectedTier.text = "ALL TIER";
				break;
			
			case "Bronze":
				m_tierComboValue = 0;
				break;
			
			case "Silver":
				m_tierComboValue = 1;
				break;

			case "Gold":
				m_tierComboValue = 2;
				break;

			case "Platinum":
				m_tierComboValue = 3;
				break;

			case "Legendary":
				m_tierComboValue = 4;
				break;

			// An unknown button name leaves m_tierComboValue as it was, but the catalogue is still
			// reloaded and the label still shows the new name.
			default:
				DebugUtils.Log("Name of the Tier Button changed!!!");
				break;
		}
		playerData = Singleton<CMasterTables>.Instance.GetPlayerDataList (CUserInventory.CardFilter.TeamTier, m_countryComboValue, m_tierComboValue, m_bowlerType, m_playerHand);
		ClearAndLoadCardCatalougeData (playerData);
	}

	bool isBowlerEnable = true;
	int m_bowlerType=-1;	// Its really bowlerType the value can be (All,LEGSPIN,OFFSPIN,FAST,MEDIUM)
	public void ToggleBowlerType()
	{
		isBowlerEnable = !isBowlerEnable;
		bowlerScrollBar.SetActive(isBowlerEnable);
		bowlerScrollBG.SetActive(isBowlerEnable);
	}

	/// <summary>
	/// Bowler type handler. It reads the button name the same way. LegSpin, OffSpin, Fast and
	/// Medium map to 1..4 and "All" maps to -1, so 0 is never sent from here.
	/// </summary>
	public void OnBowlerSelected()
	{
		string _btnName = UIButton.current.ToString().Remove(UIButton.current.ToString().Length - 11);
		ToggleBowlerType();
		List<CPlayerData> playerData = new List<CPlayerData>();
		m_SelectedBowler.text = _btnName.ToUpper ();
		switch (_btnName)
		{
			case "All":
				m_bowlerType = -1;
				m_SelectedBowler.text = "ALL BOWLER";
				break;

			case "LegSpin":
				m_bowlerType = 1;
				break;

			case "OffSpin":
				m_bowlerType = 2;
				break;

			case "Fast":
				m_bowlerType = 3;
				break;

			case "Medium":
				m_bowlerType = 4;
				break;

			default:
				DebugUtils.Log("Name of the Tier Button changed!!!");
				break;
		}
		playerData = Singleton<CMasterTables>.Instance.GetPlayerDataList (CUserInventory.CardFilter.TeamTier, m_countryComboValue, m_tierComboValue, m_bowlerType, m_playerHand);
		ClearAndLoadCardCatalougeData (playerData);
	}

	bool isHandEnable = true;
	int m_playerHand=-1;	// Its really PlayerHand the value can be , Left, Rigth, or Both
	public void ToggleHandType()
	{
		isHandEnable = !isHandEnable;
		handScrollBar.SetActive(isHandEnable);
		handScrollBG.SetActive(isHandEnable);
	}

	/// <summary>
	/// Batting hand handler. Right maps to 0, Left to 1, and "All" to -1 with the label "BOTH".
	/// Like the other combos, it closes its dropdown before reloading the catalogue.
	/// </summary>
	public void OnHandSelected()
	{
		string _btnName = UIButton.current.ToString().Remove(UIButton.current.ToString().Length - 11);
		ToggleHandType();
		List<CPlayerData> playerData = new List<CPlayerData>();
		m_SelectedHand.text = _btnName.ToUpper ();
		switch (_btnName)
		{
			case "All":
				m_playerHand = -1;
				m_SelectedHand.text = "BOTH";
				break;

			case "Right":
				m_playerHand = 0;
				break;

			case "Left":
				m_playerHand = 1;
				break;

			default:
				DebugUtils.Log("Name of the Tier Button changed!!!");
				break;
		}
		playerData = Singleton<CMasterTables>.Instance.GetPlayerDataList (CUserInventory.CardFilter.TeamTier, m_countryComboValue, m_tierComboValue, m_bowlerType, m_playerHand);
		ClearAndLoadCardCatalougeData (playerData);
	}

	/// <summary>
	/// Leaves the page. It posts the time spent here, clears the ManageBack tutorial step if that
	/// step is running, and then hands navigation to the game FSM. Mathf.Abs keeps the posted
	/// duration non-negative.
	/// </summary>
	public void OnManageTeamBack()
	{
		Singleton<IXVANIAEventPost>.Instance.PostTimings("teammanagement",Mathf.Abs(Time.time - m_StartTime));
		if(GameFSM.FTUEManager.TestConditions(CFTUEManager.eFTUEStatus.ResultPageDetails, CFTUEManager.eFTUEState.ManageBack, CFTUEManager.eFTUEStateStatus.Executing))
		{
			GameFSM.FTUEManager.EventRaiseForRemoval ();		
		}
		GameFSM.TeamManagementBackButtonClickCallBack();
	}

	/// <summary>
	/// Rebuilds My Team from the full inventory. During the ResultPageDetails tutorial the
	/// inventory order is kept as it is, so the order set by FTUESorting puts the tutorial cards
	/// first. Otherwise cards are sorted by CurrentLevel, highest first. The coroutine then renames
	/// or unlocks the first grid children.
	/// </summary>
	private void ClearAndLoadMyCardsDetails()
	{
		if (CGameFSM.Instance.FTUEManager.GetStatus () == CFTUEManager.eFTUEStatus.ResultPageDetails) 
		{
			
			m_MyTeamScrollView.CreateCardList (Singleton<CUserInventory> .Instance.GetUserInventoryList (CUserInventory.CardFilter.None, -1, -1));
		} 
		else 
		{
			m_MyTeamScrollView.CreateCardList (Singleton<CUserInventory> .Instance.GetUserInventoryList (CUserInventory.CardFilter.None, -1, -1).OrderByDescending (x => x.m_Player.CurrentLevel).ToList());
		}
		StartCoroutine (UpdateCardNamesForFTUE ());
	}
	/// <summary>
	/// Coroutine that does the same level-sorted reload after 0.1 seconds.
	/// </summary>
	IEnumerator ClearAndLoadMyCardsWithYield()
	{
		yield return new WaitForSeconds (0.1f);
		m_MyTeamScrollView.CreateCardList (Singleton<CUserInventory> .Instance.GetUserInventoryList (CUserInventory.CardFilter.None, -1, -1).OrderByDescending (x => x.m_Player.CurrentLevel).ToList());
	}
    /// <summary>
    /// Waits one frame before touching the grid children. During the tutorial the first three
    /// children get fixed names (MyTeamCardOne, MyTeamUpgradableCard1, MyTeamUpgradableCard2) and
    /// lose drag scrolling, so the tutorial can find and point at them. Outside the tutorial drag
    /// is turned back on for the first three.
    /// </summary>
    IEnumerator UpdateCardNamesForFTUE()
	{
		yield return null; 
		if (GameFSM.FTUEManager.GetStatus () == CFTUEManager.eFTUEStatus.ResultPageDetails) 
		{
			int _count = 0;
			foreach (Transform child in m_MyTeamGrid.transform) 
			{
				if (_count == 0) 
				{
					child.name = "MyTeamCardOne";
				} 
				else if (_count == 1) 
				{
					child.name = "MyTeamUpgradableCard1";
				}
				else if (_count == 2) 
				{
					child.name = "MyTeamUpgradableCard2";
				} 
				else 
				{
					// Only the first three cards get tutorial names, so the loop stops at the
					// fourth.
					break;
				}
				_count++;
				child.GetComponent<UIDragScrollView> ().enabled = false;
			}
		}
		else
		{
			int _count = 0;
			foreach (Transform child in m_MyTeamGrid.transform) 
			{
				if(_count<3)
				{
					child.GetComponent<UIDragScrollView> ().enabled = true;
				}
				_count++;
			}
			
		}
	}
	/// <summary>
	/// Tap-and-hold opens the player detail popup. It is ignored during the tutorial steps that
	/// want a plain tap, and while the option panel is open.
	/// </summary>
	public void OnTapAndHoldButton(int c_id)
	{
		//Show Player Detail Popup
		if(GameFSM.FTUEManager.TestConditions(CFTUEManager.eFTUEStatus.ResultPageDetails, CFTUEManager.eFTUEState.ManageSelectPlayer, CFTUEManager.eFTUEStateStatus.Executing)
			||GameFSM.FTUEManager.TestConditions(CFTUEManager.eFTUEStatus.ResultPageDetails, CFTUEManager.eFTUEState.ManageSameTwoCardUpgrade, CFTUEManager.eFTUEStateStatus.Executing))
		{
			return;
		}
		if(!isOptionPanel)
		{
			ShowPlayerDetailPopup(true);
		}
	}

	/// <summary>
	/// A plain tap first moves the tutorial on when it is waiting for this tap. On the upgrade step
	/// the next hint is shown one frame later. It then opens the card option popup, but only on the
	/// My Team tab and only when the upgrade popup is closed.
	/// </summary>
	public void OnTapButton(int c_id)
	{
		if(GameFSM.FTUEManager.TestConditions(CFTUEManager.eFTUEStatus.ResultPageDetails, CFTUEManager.eFTUEState.ManageSelectPlayer, CFTUEManager.eFTUEStateStatus.Executing))
		{
			GameFSM.FTUEManager.EventRaiseForRemoval();		
		}
		else if(GameFSM.FTUEManager.TestConditions(CFTUEManager.eFTUEStatus.ResultPageDetails, CFTUEManager.eFTUEState.ManageSameTwoCardUpgrade, CFTUEManager.eFTUEStateStatus.Executing))
		{
			GameFSM.FTUEManager.EventRaiseForRemoval();
			StartCoroutine(FTUEEventRaiseForShowInNextFrame());
		}
		//Show Option Panel
		if(m_SelectedTabId == EManageTeamTabId.MyTeam && !isUpgradePanel)
		{
			ShowPlayerOptionPopup(true);
		}
	}

	/// <summary>
	/// Back/close handler that closes one layer at a time, in a fixed priority: confirmation
	/// dialogs, then buy flow, purchase success, player detail, card options, upgrade, and error
	/// popups. It leaves the page only when none of these is active.
	/// </summary>
	public void OnCloseButtonClicked()
	{
		if(m_TrainConfirmPopup.gameObject.activeInHierarchy || m_SellConfirmPopup.gameObject.activeInHierarchy || m_UpgradeConfirmPopup.gameObject.activeInHierarchy)
		{
			PlayerOptionConfirmCancelClicked();
		}
		else if(m_BuyConfirmation_PopUp.gameObject.activeInHierarchy)
		{
			BuyCancelButtonClicked();
			ShowBuyConfirmationPopUp(false);
			ShowStoreScroller(true);
		}
		else if(m_PurchaseSuccessed_PopUp.gameObject.activeInHierarchy)
		{
			ShowPurchaseSuccessPopUp(false);
			ShowStoreScroller(true);
		}
		else if(m_PlayerDetailPopup.gameObject.activeInHierarchy)
		{
			ShowPlayerDetailPopup(false);
		}
		else if(m_CardOptionPopup.gameObject.activeInHierarchy)
		{
			ShowPlayerOptionPopup(false);
		}
		else if(m_UpgradePopup.gameObject.activeInHierarchy)
		{
			ShowUpgradePopup(false);
		}
		else if(m_Error_PopUp.gameObject.activeInHierarchy)
		{
			ShowErrorPopup (false);
		}
		else
		{
			OnManageTeamBack();
		}
	}
	void OnUpgradeCard()
	{
		ShowUpgradePopup (true);
	}
	/// <summary>
	/// During the card-upgrade tutorial step the upgrade popup opens at once and the next hint
	/// follows after a tiny delay. Otherwise a player holding more than 11 cards (for example 12)
	/// upgrades directly, while one with 11 or fewer must confirm first.
	/// </summary>
	public void OnUpgradeButtonClicked()
	{
		if(GameFSM.FTUEManager.TestConditions(CFTUEManager.eFTUEStatus.ResultPageDetails, CFTUEManager.eFTUEState.ManageCardUpgrade, CFTUEManager.eFTUEStateStatus.Executing))
		{
			GameFSM.FTUEManager.EventRaiseForRemoval();
			OnUpgradeCard();
			StartCoroutine(FTUEEventRaiseForShowAfterDelay(0.0001f));
		}
		else
		{
			if(Singleton<CUserInventory>.Instance.GetInventoryItemCount() > 11)
			{
				OnUpgradeCard();
			}
			else
			{
				NGUITools.SetActive(m_UpgradeConfirmPopup,true);
			} 
		}
	}

	/// <summary>
	/// Sells (burns) the selected card. The silver reward is CardSellValue indexed by the card's
	/// CurrentLevel, paid through AddGoldAndDust as the second argument. The card is removed from
	/// the inventory, which is then saved to disk. A wait page is shown, objectives are updated,
	/// and the server sync is started. The My Team list is reloaded only after the removal so the
	/// sold card is gone from it.
	/// </summary>
	void OnSellCard()
	{
		GameFSM.p_SoundManagerInstance.PlaySound(SoundType.sfx_cricket_cardBattle_card_burn_01);
		CGameFSM.Instance.AddGoldAndDust(0, Singleton<CMasterTables> .Instance.EconomyValuesInstance.CardSellValue[CCardCDMHandler.selectedCard.getCardData().getPlayerData().CurrentLevel]);
		Singleton<CUserInventory>.Instance.Inventory.m_UserInventoryItems.Remove (CCardCDMHandler.selectedCard.getInventoryItem ());
		SerializedSave.Save<InventoryData> ("Inventory", GameFSM.UserInventory.Inventory);
		CObjectBehaviourSingleton<CUIManager>.Instance.AddPage (EUIPageId.NETWORK_CALLBACK_WAIT);
		CAchievementAndObjectiveManager.Instance.SetValueChange (CAchievementAndObjectiveManager.eObjectiveEventType.TeamManagement,new object[]{ CUserInventory.CardProcessor.Burn });
		if (CAchievementAndObjectiveManager.Instance.ClaimAllJustCompletedObjectives ())
		{
			Singleton<StorageManager>.Instance.IsComingForObjectivesAndAchievments = true;
		}
		Singleton<StorageManager>.Instance.UpdateCommonCollection (LoadUpdateNetworkCall.UpdateInventoryAndUserProfile);
		// The sell value is posted multiplied by -1, so analytics gets a negative amount for this
		// sell event.
		Singleton<IXVANIAEventPost>.Instance.PostInAppCurrencyInfo ("silver",string.Empty+Singleton<CMasterTables>.Instance.EconomyValuesInstance.CardSellValue[CCardCDMHandler.selectedCard.getCardData().getPlayerData().CurrentLevel]*(-1f),"sell","durable","teammanagement",string.Empty+Singleton<CUserInventory>.Instance.UserProfile.Dust,string.Empty+Singleton<CUserInventory>.Instance.UserProfile.PlayerLevel,1,string.Empty+CCardCDMHandler.selectedCard.getCardData().GetId(),"1",string.Empty+CCardCDMHandler.selectedCard.getInventoryItem().m_Player.CurrentLevel);
		Singleton<EventManager>.Instance.TriggerEvent (EventManager.eGameEvents.SellCompleted);
		ClearAndLoadMyCardsDetails ();
		ShowPlayerOptionPopup (false);
		m_TopBarScriptScript.StartSilverAnimation ();
		m_TopBarScriptScript.StartInventorySlotAnimation (true);
		// Refreshes the inventory counter in the top bar with the new count and slot total after
		// the removal.
		m_TopBarScriptScript.InitialiseInventryCount (Singleton<CUserInventory>.Instance.GetInventoryItemCount(),Singleton<CUserInventory>.Instance.GetInventorySlots());
		m_MyTeamGrid.Reposition ();
		CheckTapOnPlayerLabel ();
	}
	/// <summary>
	/// Same rule as upgrade and train: more than 11 cards sells at once, and 11 or fewer asks for
	/// confirmation.
	/// </summary>
	public void OnSellButtonClicked()
	{
		if(Singleton<CUserInventory>.Instance.GetInventoryItemCount() > 11)
		{
			OnSellCard();
		}
		else
		{
			NGUITools.SetActive(m_SellConfirmPopup,true);
		}
	}

	public void UpgradeLevel()
	{
		onTrainCard ();
	}
	/// <summary>
	/// Trains the selected card. The cost is CostToTrain indexed by the card's current level, and
	/// training happens only when Dust is at least that cost. Example: level 2 with CostToTrain[2]
	/// = 500 needs Dust &gt;= 500. The card's own processing is then started with its placeholder
	/// id and -1 as the second card, because only one card is involved. With too little Dust the
	/// insufficient-silver error is shown.
	/// </summary>
	void onTrainCard()
	{
		int playerLevel = CCardCDMHandler.selectedCard.getCardData().getPlayerData().CurrentLevel;
		ShowPlayerOptionPopup(false);
		if(Singleton<CUserInventory>.Instance.UserProfile.Dust >= Singleton<CMasterTables>.Instance.EconomyValuesInstance.CostToTrain[playerLevel])
		{
			Singleton<CUserInventory>.Instance.UserProfile.DeductDust(Singleton<CMasterTables>.Instance.EconomyValuesInstance.CostToTrain[playerLevel]);
			CAchievementAndObjectiveManager.Instance.SetValueChange (CAchievementAndObjectiveManager.eObjectiveEventType.TeamManagement, new object[]{ CUserInventory.CardProcessor.Train });
			CAchievementAndObjectiveManager.Instance.SetValueChange (CAchievementAndObjectiveManager.eObjectiveEventType.TeamManagement, new object[]{ CUserInventory.CardProcessor.Train });
			if (CAchievementAndObjectiveManager.Instance.ClaimAllJustCompletedObjectives ()) 
			{
				Singleton<StorageManager>.Instance.IsComingForObjectivesAndAchievments = true;
			}

			CCardCDMHandler.selectedCard.StartProcessingCard (
				CUserInventory.CardProcessor.Train,
				CCardCDMHandler.selectedCard.getInventoryItem ().m_PlaceHolderId,
				-1);
			Singleton<IXVANIAEventPost>.Instance.PostInAppCurrencyInfo ("silver",string.Empty+Singleton<CMasterTables>.Instance.EconomyValuesInstance.CostToTrain[playerLevel],"train","durable","teammanagement",string.Empty+Singleton<CUserInventory>.Instance.UserProfile.Dust,string.Empty+Singleton<CUserInventory>.Instance.UserProfile.PlayerLevel,1,string.Empty+CCardCDMHandler.selectedCard.getCardData().GetId(),"1",string.Empty+CCardCDMHandler.selectedCard.getInventoryItem().m_Player.CurrentLevel);
			m_TopBarScriptScript.StartSilverAnimation ();
		}
		else
		{
			ShowErrorPopupForInsufficientSilver();
		}
	}
	/// <summary>
	/// During the train tutorial step the player is given any missing Dust (the full cost is added
	/// when short), so the scripted training cannot fail. Once that step reports Complete, training
	/// runs straight away without confirmation and the next hint appears the following frame.
	/// Otherwise the usual more-than-11-cards confirmation rule applies.
	/// </summary>
	public void OnTrainButtonClicked()
	{
		if(GameFSM.FTUEManager.TestConditions(CFTUEManager.eFTUEStatus.ResultPageDetails, CFTUEManager.eFTUEState.ManageTrain, CFTUEManager.eFTUEStateStatus.Executing))
		{
			int playerLevel = CCardCDMHandler.selectedCard.getCardData().getPlayerData().CurrentLevel;
			if(Singleton<CUserInventory>.Instance.UserProfile.Dust < Singleton<CMasterTables>.Instance.EconomyValuesInstance.CostToTrain[playerLevel])
			{
				CGameFSM.Instance.AddGoldAndDust(0, Singleton<CMasterTables>.Instance.EconomyValuesInstance.CostToTrain[playerLevel]);
				m_TopBarScriptScript.StartSilverAnimation ();
			}
			GameFSM.FTUEManager.EventRaiseForRemoval();		
		}

		if(GameFSM.FTUEManager.TestConditions(CFTUEManager.eFTUEStatus.ResultPageDetails, CFTUEManager.eFTUEState.ManageTrain, CFTUEManager.eFTUEStateStatus.Complete))
		{
			onTrainCard();
			StartCoroutine(FTUEEventRaiseForShowInNextFrame());
		}
		else
		{
			if(Singleton<CUserInventory>.Instance.GetInventoryItemCount() > 11)
			{
				onTrainCard();
			}
			else
			{
				NGUITools.SetActive(m_TrainConfirmPopup,true);
			}
		}
	}
	/// <summary>
	/// Confirms an upgrade using the card centred in the upgrade scroll list. It recentres first,
	/// then finds the centred object's child index, which lines up with m_UpgradeList. If a valid
	/// index is found, that card becomes the second card, and upgrade processing starts with
	/// selectedCard01ID and the chosen card. The popup is closed on every path, including when no
	/// card was found.
	/// </summary>
	public void OnConfirmUpgradeClicked()
	{
		GameFSM.p_SoundManagerInstance.PlaySound(SoundType.sfx_cricket_cardBattle_opening_01);
		if(GameFSM.FTUEManager.TestConditions(CFTUEManager.eFTUEStatus.ResultPageDetails, CFTUEManager.eFTUEState.ManageCardUpgradeConfirm, CFTUEManager.eFTUEStateStatus.Executing))
		{
			GameFSM.FTUEManager.EventRaiseForRemoval();
			StartCoroutine(FTUEEventRaiseForShowAfterDelay(0.0001f));
		}

		// Reset to -1 so a stale index from an earlier drag cannot pick a card when nothing is
		// centred.
		middleCardIdForUpgrade = -1;
		UICenterOnChild child = m_UpgradeMiddleGrid.gameObject.GetComponent<UICenterOnChild> ();
		if (child != null) 
		{
			child.Recenter ();
			if(child.centeredObject == null)
			{
				DebugUtils.Log ("UICenterOnChild centeredObject is null ");
			}
			else
			{
				for (int i = 0; i < m_UpgradeMiddleGrid.transform.childCount; i++) 
				{
					if (m_UpgradeMiddleGrid.transform.GetChild (i).gameObject == child.centeredObject.transform.gameObject) 
					{
						middleCardIdForUpgrade = i;
						break;
					}
				}
			}
		} 
		else 
		{
			DebugUtils.Log ("UICenterOnChild script or object is null ", LoggingController.HIGH_LOGGING);
		}

		if (middleCardIdForUpgrade != -1) 
		{
			// The index is checked against the list because the grid can hold children that are
			// not in m_UpgradeList.
			if (middleCardIdForUpgrade < m_UpgradeList.Count) 
			{
				CCardCDMHandler.selectedCard02ID = m_UpgradeList [middleCardIdForUpgrade].m_PlaceHolderId;
				CAchievementAndObjectiveManager.Instance.SetValueChange (CAchievementAndObjectiveManager.eObjectiveEventType.TeamManagement, new object[]{ CUserInventory.CardProcessor.Upgrade });
				if (CAchievementAndObjectiveManager.Instance.ClaimAllJustCompletedObjectives ()) 
				{
					Singleton<StorageManager>.Instance.IsComingForObjectivesAndAchievments = true;
				}
				CCardCDMHandler.selectedCard.StartProcessingCard (
					CUserInventory.CardProcessor.Upgrade,
					CCardCDMHandler.selectedCard01ID,
					CCardCDMHandler.selectedCard02ID);
				m_TopBarScriptScript.StartInventorySlotAnimation (true);
				ClearAndLoadMyCardsDetails ();

				Singleton<IXVANIAEventPost>.Instance.PostGameActions("card","upgrade",string.Empty+CCardCDMHandler.selectedCard.getInventoryItem().m_Player.m_Id,string.Empty+CCardCDMHandler.selectedCard.getInventoryItem().m_Player.CurrentLevel,string.Empty+Singleton<CUserInventory>.Instance.UserProfile.PlayerLevel,string.Empty+0);
			} 
			else 
			{
				DebugUtils.Log ("Array index out of bounds for upgrade ", LoggingController.HIGH_LOGGING);
			}
		} 
		else 
		{
			DebugUtils.Log ("Middle card found -1 for upgrade ", LoggingController.HIGH_LOGGING);
		}
		ShowUpgradePopup (false);
	}
	bool isOptionPanel;
	/// <summary>
	/// Shows the player detail popup in place of both card grids. The cross-promotion page is
	/// hidden while the popup is open and shown again when it closes, but only for users who have
	/// not been given the card battle inventory and have finished the tutorial.
	/// </summary>
	void ShowPlayerDetailPopup(bool flag)
	{
		if(!Singleton<CUserInventory>.Instance.UserProfile.IsCardBattleInventoryGiven)
		{
			if(GameFSM.FTUEManager.GetStatus() == CFTUEManager.eFTUEStatus.Complete)
			{
				if(flag)
					CObjectBehaviourSingleton<CUIManager>.Instance.RemovePage(EUIPageId.CROSS_PROMOTION_PAGE);
				else
					CObjectBehaviourSingleton<CUIManager>.Instance.AddPage(EUIPageId.CROSS_PROMOTION_PAGE);
			}
		}
		m_MyTeamGrid.gameObject.SetActive(!flag);
		m_CardCatalogue.gameObject.SetActive (!flag);
		m_PlayerDetailPopup.SetActive(flag);

	}
	/// <summary>
	/// True while the upgrade popup is open; OnTapButton checks it so a tap does not open card
	/// options on top of the upgrade popup.
	/// </summary>
	public bool isUpgradePanel;
	/// <summary>
	/// Opening closes the option popup, fills the left card with the selected player, and fills the
	/// right preview with a CPlayerData built from it with the value (m_Tier+1)*3. For tier 0 that
	/// is 3, for tier 1 it is 6. It then builds the candidate list. Closing brings the My Team grid
	/// and cross-promotion back.
	/// </summary>
	void ShowUpgradePopup(bool flag)
	{
		isUpgradePanel = flag;
		if (flag) 
		{
			ShowPlayerOptionPopup(false);
			m_UpgradePopup.SetActive(flag);
			m_UpgradePlayerCard.SetDataToCard (CCardCDMHandler.selectedCard.getCardData ().getPlayerData (), 0);
			m_RightCardToUpgrade.SetDataToCard (new CPlayerData (m_UpgradePlayerCard.getPlayerData (), (m_UpgradePlayerCard.getPlayerData ().m_Tier + 1) * 3), 0);
			StartCoroutine (ShowUpgradeScreen ());
			CObjectBehaviourSingleton<CUIManager>.Instance.RemovePage (EUIPageId.CROSS_PROMOTION_PAGE);
		}
		else
		{
			m_UpgradePopup.SetActive(flag);
			m_MyTeamGrid.gameObject.SetActive(!flag);
			CObjectBehaviourSingleton<CUIManager>.Instance.AddPage (EUIPageId.CROSS_PROMOTION_PAGE);
		}
	}
	/// <summary>
	/// Toggles the card option popup and records it in isOptionPanel, which blocks the tap-and-hold
	/// detail popup. Opening it after the select-player tutorial step is complete shows the next
	/// tutorial hint.
	/// </summary>
	private void ShowPlayerOptionPopup(bool flag)
	{
		if(!Singleton<CUserInventory>.Instance.UserProfile.IsCardBattleInventoryGiven)
		{
			if(GameFSM.FTUEManager.GetStatus() == CFTUEManager.eFTUEStatus.Complete)
			{
				if(flag)
					CObjectBehaviourSingleton<CUIManager>.Instance.RemovePage(EUIPageId.CROSS_PROMOTION_PAGE);
				else
					CObjectBehaviourSingleton<CUIManager>.Instance.AddPage(EUIPageId.CROSS_PROMOTION_PAGE);
			}
		}
		isOptionPanel = flag;
		m_CardOptionPopup.SetActive(flag);
		if(flag == true && GameFSM.FTUEManager.TestConditions(CFTUEManager.eFTUEStatus.ResultPageDetails, CFTUEManager.eFTUEState.ManageSelectPlayer, CFTUEManager.eFTUEStateStatus.Complete))
		{
			GameFSM.FTUEManager.EventRaiseForShow();		
		}
	}

	/// <summary>
	/// First step of buying from the catalogue. Coins-priced cards are checked against Dust and
	/// Goldbar-priced cards against Gold. A shortfall shows the matching error and stops. Other
	/// currency types skip the check and go straight to the confirmation popup with the store list
	/// hidden.
	/// </summary>
	public void CardButtonClickedToBuy()
	{
		int playerPrice = CCardCDMHandler.selectedCard.getCardData ().getPlayerData ().CurrentBuyPrice;
		switch ((CGameConstants.CurrenySprite)CCardCDMHandler.selectedCard.getCardData().getPlayerData().m_BuyCurrencyType) 
		{
			case CGameConstants.CurrenySprite.Coins:
				if(Singleton<CUserInventory>.Instance.UserProfile.Dust < playerPrice)
				{
					CObjectBehaviourSingleton<CUIManager>.Instance.RemovePage(EUIPageId.CROSS_PROMOTION_PAGE);
					ShowErrorPopupForInsufficientSilver ();
					return;
				}
				break;
			
			case CGameConstants.CurrenySprite.Goldbar:
				if(Singleton<CUserInventory>.Instance.UserProfile.Gold < playerPrice)
				{	
					CObjectBehaviourSingleton<CUIManager>.Instance.RemovePage(EUIPageId.CROSS_PROMOTION_PAGE);
					ShowErrorPopupForInsufficientGold ();
					return;
				}
				break;
		}

		ShowBuyConfirmationPopUp (true);
		ShowStoreScroller (false);
	}

	public void BuyCancelButtonClicked()
	{
		ShowBuyConfirmationPopUp(false);
		ShowStoreScroller (true);
	}

	/// <summary>
	/// Confirming the purchase swaps the confirmation popup for the success popup and then charges
	/// the player.
	/// </summary>
	public void BuyOkButtonClicked()
	{
		ShowBuyConfirmationPopUp(false);
		ShowPurchaseSuccessPopUp(true);
		RemovingSilverAndAddingCardToInventory ();

	}

	/// <summary>
	/// Deducts the card's CurrentBuyPrice from Dust, starts the top bar animations, posts the
	/// purchase to analytics, and reports a Store card purchase with the card's tier for
	/// objectives.
	/// </summary>
	void RemovingSilverAndAddingCardToInventory()
	{
		CCardData _cardData = CCardCDMHandler.selectedCard.getCardData ();

		Singleton<CUserInventory>.Instance.UserProfile.DeductDust(_cardData.getPlayerData ().CurrentBuyPrice);
		m_TopBarScriptScript.StartSilverAnimation ();
		m_TopBarScriptScript.SilverCoinHalfAnimationDone();

		//Adding in DMO
		Singleton<IXVANIAEventPost>.Instance.PostInAppCurrencyInfo ("silver",string.Empty+CCardCDMHandler.selectedCard.getCardData().getPlayerData().CurrentBuyPrice,"buy","durable","store",string.Empty+Singleton<CUserInventory>.Instance.UserProfile.Gold,string.Empty+Singleton<CUserInventory>.Instance.UserProfile.PlayerLevel,1,string.Empty+CCardCDMHandler.selectedCard.getCardData().GetId(),"1",string.Empty);

		CAchievementAndObjectiveManager.Instance.SetValueChange (CAchievementAndObjectiveManager.eObjectiveEventType.Store, new object[]{ CStorePage_new.EPurchaseType.Card, _cardData.getPlayerData ().m_Tier });
		if (CAchievementAndObjectiveManager.Instance.ClaimAllJustCompletedObjectives ()) 
		{
			Singleton<StorageManager>.Instance.IsComingForObjectivesAndAchievments = true;
		}
		m_TopBarScriptScript.StartInventorySlotAnimation(true);
	}
	/// <summary>
	/// Runs when the user leaves the success popup. The card is added with BuyItem while a network
	/// wait page is shown. A false result, from lack of slots, shows the slot error. Only a
	/// successful buy reports the objective. Gold-priced cards take their gold cost here,
	/// separately from the Dust step in RemovingSilverAndAddingCardToInventory.
	/// </summary>
	public void PurchaseSuccessContinueButtonClicked()
	{
		CObjectBehaviourSingleton<CUIManager>.Instance.AddPage(EUIPageId.CROSS_PROMOTION_PAGE);
		ShowPurchaseSuccessPopUp (false);
		ShowStoreScroller (true);
        CObjectBehaviourSingleton<CUIManager>.Instance.AddPage(EUIPageId.NETWORK_CALLBACK_WAIT);
        bool _itemBought = CGameFSM.Instance.UserInventory.BuyItem (CCardCDMHandler.selectedCard.getCardData ().GetId ());
		if (!_itemBought) 
		{
			ShowErrorPopupForInsufficientInventorySlots ();
		}
		if (_itemBought) 
		{
			CAchievementAndObjectiveManager.Instance.SetValueChange (CAchievementAndObjectiveManager.eObjectiveEventType.Store, new object[]{ CStorePage_new.EPurchaseType.Card, CCardCDMHandler.selectedCard.getCardData ().getPlayerData ().m_Tier });
			if (CAchievementAndObjectiveManager.Instance.ClaimAllJustCompletedObjectives ()) 
			{
				Singleton<StorageManager>.Instance.IsComingForObjectivesAndAchievments = true;
			}
		}

		CGameConstants.CurrenySprite _currencyType = ((CGameConstants.CurrenySprite)CCardCDMHandler.selectedCard.getCardData ().getPlayerData ().m_BuyCurrencyType);
		if (_currencyType == CGameConstants.CurrenySprite.Goldbar) 
		{
			Singleton<CUserInventory>.Instance.UserProfile.DeductGold(CCardCDMHandler.selectedCard.getCardData().getPlayerData().CurrentBuyPrice);
			m_TopBarScriptScript.StartGoldAnimation ();
			Singleton<IXVANIAEventPost>.Instance.PostInAppCurrencyInfo ("gold",string.Empty+CCardCDMHandler.selectedCard.getCardData().getPlayerData().CurrentBuyPrice,"buy","durable","teammanagement",string.Empty+Singleton<CUserInventory>.Instance.UserProfile.Gold,string.Empty+Singleton<CUserInventory>.Instance.UserProfile.PlayerLevel,1,string.Empty+CCardCDMHandler.selectedCard.getCardData().GetId(),"1",string.Empty);
		} 
		m_TopBarScriptScript.StartInventorySlotAnimation(true);
	}

	/// <summary>
	/// Shows the error popup with the burn and slot actions turned on, so the user can free space
	/// or buy slots, and posts a page view tagged with the player's level.
	/// </summary>
	public void ShowErrorPopupForInsufficientInventorySlots()
	{
		ShowErrorPopup (true, true, false, true, "YOU HAVE INSUFFICIENT INVENTROY SPACE TO HOLD ALL THESE CARDS. BUY MORE SPACE FROM THE STORE.", "INSUFFICIENT SLOT");
		Singleton<IXVANIAEventPost>.Instance.PostPageView ("insufficient_slots","teammanagement_"+CExperiencePointsSystem.p_ExperiencePointsInstance.GetUserCurrentLevel ());
	}

	/// <summary>
	/// PC builds get no buy-gold action and a message about match rewards; other builds get the
	/// buy-gold action.
	/// </summary>
	public void ShowErrorPopupForInsufficientGold()
	{
		if (CDebugSettings.Instance.RunningForPCBuild) 
		{
			ShowErrorPopup (true, false, false, false, "YOU DO NOT HAVE ENOUGH GOLD. PLEASE PLAY MORE MATCHES TO GET GOLD REWARDS.", "INSUFFICIENT GOLD");
		} 
		else 
		{
			ShowErrorPopup (true, false, true, false, "YOU DO NOT HAVE ENOUGH GOLD. PLEASE TRY TO BUY SOME GOLD.", "INSUFFICIENT GOLD");
		}

		Singleton<IXVANIAEventPost>.Instance.PostPageView ("insufficient_gold","teammanagement_"+CExperiencePointsSystem.p_ExperiencePointsInstance.GetUserCurrentLevel ());
	}
	public void ShowErrorPopupForInsufficientSilver()
	{
		ShowErrorPopup (true, false, false, false, "YOU DO NOT HAVE ENOUGH SILVER. GET MORE SILVER BY SELLING SOME CARDS.", "INSUFFICIENT SILVER", true);
	}
	/// <summary>
	/// Showing the buy confirmation needs a selected card: it fills the popup with that card's
	/// price and currency sprite and hides cross-promotion. Any other call, including when nothing
	/// is selected, restores cross-promotion. In both cases the store list is hidden.
	/// </summary>
	public void ShowBuyConfirmationPopUp(bool a_arg)
	{
        NGUITools.SetActive(m_BuyConfirmation_PopUp, a_arg);
		if (a_arg && CCardCDMHandler.selectedCard != null) 
		{
			CObjectBehaviourSingleton<CUIManager>.Instance.RemovePage (EUIPageId.CROSS_PROMOTION_PAGE);
			m_BuyConfirmation_PopUp.GetComponent<CBuyConfirmationScript> ().EnableComponents (true, false, false, false, false,false);
			m_BuyConfirmation_PopUp.GetComponent<CBuyConfirmationScript> ().EnableCard (true);
			m_BuyConfirmation_PopUp.GetComponent<CBuyConfirmationScript> ().SetBuyButtonData (string.Empty+CCardCDMHandler.selectedCard.getCardData ().getPlayerData ().CurrentBuyPrice
				, (CGameConstants.CurrenySprite)CCardCDMHandler.selectedCard.getCardData ().getPlayerData ().m_BuyCurrencyType);

		} 
		else 
		{
			CObjectBehaviourSingleton<CUIManager>.Instance.AddPage (EUIPageId.CROSS_PROMOTION_PAGE);
		}
		ShowStoreScroller(false);
	}

	public void ShowPurchaseSuccessPopUp(bool a_arg)
	{
		NGUITools.SetActive(m_PurchaseSuccessed_PopUp, a_arg);
		if (a_arg) 
		{
			CObjectBehaviourSingleton<CUIManager>.Instance.RemovePage(EUIPageId.CROSS_PROMOTION_PAGE);
			string _name = CCardCDMHandler.selectedCard.getCardData().getPlayerData().m_DisplayName;
			m_PurchaseSuccessed_PopUp.GetComponent<CPurchaseSuccessfullScript> ().ShowPurchaseSuccessfulPopup (_name);
		}
	}

	/// <summary>
	/// Shows or hides the shared error popup. When shown, each flag turns its own action section on
	/// or off and sets the message and title; the popup script is null-checked. Optional arguments
	/// default to off and null, so ShowErrorPopup(false) only hides it.
	/// </summary>
	public void ShowErrorPopup(bool a_arg, bool a_burn = false, bool a_gold = false, bool a_slot = false, string a_Msg = null, string a_Title = null, bool a_silver = false)
	{
		NGUITools.SetActive(m_Error_PopUp.gameObject, a_arg);
		if (a_arg) 
		{
			CObjectBehaviourSingleton<CUIManager>.Instance.RemovePage (EUIPageId.CROSS_PROMOTION_PAGE);
			var _popup = m_Error_PopUp.gameObject.GetComponent<CPopUpErrorScript> ();
			if (_popup != null) 
			{
				_popup.ShowBurnCardPopUpError (a_burn);
				_popup.ShowBuyGoldPopUpError (a_gold);
				_popup.ShowBuyInventoryPopUpError (a_slot);
				_popup.SetErrorMessage (a_Msg);
				_popup.SetErrorTitle (a_Title);
				_popup.ShowLackOfSilverError (a_silver);
			}
		} 
		else 
		{
			CObjectBehaviourSingleton<CUIManager>.Instance.AddPage (EUIPageId.CROSS_PROMOTION_PAGE);
		}
	}

	/// <summary>
	/// Fills the upgrade scroll list with the cards that can be combined with the selected one. The
	/// old grid children are collected into a list before any are destroyed, because
	/// DestroyImmediate detaches them at once and would shift childCount and the indices during a
	/// direct loop. Each new entry is a catalogue card clone placed 300 units lower per index (0,
	/// -300, -600 ...). Its inventory click, button and processing components are removed, so
	/// tapping it only centres it. All the work happens before the single yield.
	/// </summary>
	public IEnumerator ShowUpgradeScreen()
	{
		m_iPlaceHolderIdForUpgrade = CCardCDMHandler.selectedCard.getInventoryItem ().m_PlaceHolderId;
		//Create a temp list for upgrade
		m_UpgradeList = CGameFSM.Instance.UserInventory.GetUserInventoryList (CUserInventory.CardFilter.Upgrade, m_iPlaceHolderIdForUpgrade, -1);

		m_UpgradeScrollView = m_UpgradeMiddleGrid.transform.parent.gameObject.GetComponent<UIScrollView> ();
		if (m_UpgradeScrollView != null) 
		{
			NGUITools.SetActive(m_UpgradeScrollView.gameObject, true);
			// DragDone is subscribed on every call, and it updates the time label after each drag.
			m_UpgradeScrollView.onDragFinished += DragDone;
		}

		//Destory the earliser card in temp grid ..
		List<GameObject> children = new List<GameObject>();
		for (int i = 0; i < m_UpgradeMiddleGrid.transform.childCount; i++) 
		{
			children.Add (m_UpgradeMiddleGrid.transform.GetChild (i).gameObject);
		}
		children.ForEach (child => NGUITools.DestroyImmediate (child));
		for (int i = 0; i < m_UpgradeList.Count; i++) 
		{
			GameObject newObjGo = NGUITools.AddChild(m_UpgradeMiddleGrid.gameObject, m_CardCatalogueElement);
			newObjGo.transform.localPosition = new Vector3 (newObjGo.transform.localPosition.x, newObjGo.transform.localPosition.y - 300 * i, newObjGo.transform.localPosition.z);
			newObjGo.SetActive (true);
			Destroy (newObjGo.GetComponent<InfiniteItemBehavior>());
			Destroy (newObjGo.GetComponent<UIButton>());
			Destroy (newObjGo.GetComponent<AnimatedButton>());
			DestroyImmediate (newObjGo.GetComponent<UIEventTrigger>());
			newObjGo.GetComponent<CCardCDMHandler>().m_processingObject.SetActive(false);
			Destroy (newObjGo.GetComponent<CCardCDMHandler>());
			newObjGo.AddComponent<UICenterOnClick> ();
			newObjGo.GetComponent<UIDragScrollView> ().scrollView = m_UpgradeScrollView;
			CCardData _cardData = newObjGo.GetComponent<CCardData>();
			if (_cardData != null) 
			{
				_cardData.SetDataToCard (m_UpgradeList [i].m_Player);
			} else 
			{
				DebugUtils.Log ("CCardData script or object is null ", LoggingController.HIGH_LOGGING);
			}
		}

		//Reset Upgrade middleGrid repositioning
		m_UpgradeMiddleGrid.GetComponent<UICenterOnChild>().Recenter ();

		if (m_UpgradeScrollView != null) 
		{
			m_UpgradeScrollView.ResetPosition ();
		}

		//Start Grid will be automatically set to center
		if (m_UpgradeList.Count > 0) 
		{
			middleCardIdForUpgrade = 0;
		}
		if (m_UpgradeList.Count > 0) 
		{
			// Clicking the first child centres it, so the list opens with candidate 0 selected,
			// matching middleCardIdForUpgrade = 0.
			UICenterOnClick click = m_UpgradeMiddleGrid.transform.GetChild(0).gameObject.GetComponent<UICenterOnClick> ();
			if (click != null) 
			{
				click.OnClick ();
			}
		}
		// Turning the panel off and on again makes NGUI refresh the panel after the children were
		// replaced.
		m_UpgradeScrollView.panel.enabled = false;
		m_UpgradeScrollView.panel.enabled = true;

		m_UpgradeMiddleGrid.GetComponent<UICenterOnChild> ().Recenter ();

		// Run once by hand so the time label is correct before the user drags.
		DragDone ();
		yield return null;
	}

	/// <summary>
	/// Finds the centred card and shows the upgrade time: the integer average of GetUpgradeTime for
	/// the selected card's level and for the centred card's level. Example: 120 and 61 seconds give
	/// (120+61)/2 = 90. A centred child beyond the list shows 0 seconds. Nothing changes when no
	/// child is centred.
	/// </summary>
	void DragDone()
	{
		//Calcualte the middle card Time. Then Display in middle card
		UICenterOnChild child = m_UpgradeMiddleGrid.gameObject.GetComponent<UICenterOnChild> ();
		if (child != null && child.centeredObject != null) 
		{
			for (int i = 0; i < m_UpgradeMiddleGrid.transform.childCount; i++) 
			{
				if (m_UpgradeMiddleGrid.transform.GetChild (i).gameObject == child.centeredObject.transform.gameObject) 
				{
					middleCardIdForUpgrade = i;
					int _seconds = 0;
					if (middleCardIdForUpgrade < m_UpgradeList.Count) 
					{
						_seconds = (CGameFSM.Instance.MasterTables.GetUpgradeTime (CCardCDMHandler.selectedCard.getCardData ().getPlayerData ().CurrentLevel ) + CGameFSM.Instance.MasterTables.GetUpgradeTime (m_UpgradeList [middleCardIdForUpgrade].m_Player.CurrentLevel)) / 2;

					}
					m_TimeForUpgradeLabel.text = MBSingleton<CGameTimer>.Instance.GetTimeString(_seconds);
					break;
				}
			}
		}
	}

	public void ShowStoreScroller(bool a_arg)
	{
		NGUITools.SetActive(m_CardCatalogue.gameObject, a_arg);
	}

	protected override void OnGameUpdate(float a_fDeltaTime)
	{
		base.OnGameUpdate(a_fDeltaTime);
	}

	/// <summary>
	/// Sends the player to the store on the gold page through the FSM; AddInventorySlotsClicked and
	/// the error popup's BuyGold and BuyInventorySlots use the same steps.
	/// </summary>
	public void AddGoldButtonClicked()
	{
		GameFSM.m_stateEventCardDeckManagement = CGameState.StateEvents.STORE_STATE;
		GameFSM.CurrentGameMode = CGameFSM.EGameMode.Store;
		GameFSM.GetStateByTransitionEvent<CStoreState>(CGameState.StateEvents.STORE_STATE).SetDirectlyFor(CStoreState.StartPage.Gold);
		GameFSM.MainMenuCallBack ();
	}
	public void AddInventorySlotsClicked()
	{
		GameFSM.m_stateEventCardDeckManagement = CGameState.StateEvents.STORE_STATE;
		GameFSM.CurrentGameMode = CGameFSM.EGameMode.Store;
		GameFSM.GetStateByTransitionEvent<CStoreState>(CGameState.StateEvents.STORE_STATE).SetDirectlyFor(CStoreState.StartPage.Inventory);
		GameFSM.MainMenuCallBack ();
	}

	/// <summary>
	/// Called once inventory processing (train or upgrade) finishes. If an instant train or upgrade
	/// tutorial step is running, that step is cleared and the next hint is shown after a tiny
	/// delay. The top bar and My Team list are then refreshed so the processed card shows its new
	/// state.
	/// </summary>
	internal void ProcessInventoryComplete()
	{
		if(CGameFSM.Instance.FTUEManager.TestConditions(CFTUEManager.eFTUEStatus.ResultPageDetails, CFTUEManager.eFTUEState.ManageTrainInstant, CFTUEManager.eFTUEStateStatus.Executing)||
			CGameFSM.Instance.FTUEManager.TestConditions(CFTUEManager.eFTUEStatus.ResultPageDetails, CFTUEManager.eFTUEState.ManageCardUpgradeInstant, CFTUEManager.eFTUEStateStatus.Executing))
		{
			CGameFSM.Instance.FTUEManager.EventRaiseForRemoval();		
			StartCoroutine(FTUEEventRaiseForShowAfterDelay(0.0001f));
		}
		UpdateTopBar ();
		ClearAndLoadMyCardsDetails ();
	}

	//Error message handling
	public void BuyGold()
	{
		ShowErrorPopup (false);
		GameFSM.m_stateEventCardDeckManagement = CGameState.StateEvents.STORE_STATE;
		GameFSM.CurrentGameMode = CGameFSM.EGameMode.Store;
		GameFSM.GetStateByTransitionEvent<CStoreState>(CGameState.StateEvents.STORE_STATE).SetDirectlyFor(CStoreState.StartPage.Gold);
		GameFSM.MainMenuCallBack ();
	}
	/// <summary>
	/// The burn action of the error popup closes the popup and returns to My Team, where cards can
	/// be sold.
	/// </summary>
	public void BurnCards()
	{
		ShowErrorPopup (false);
		if (m_SelectedTabId != EManageTeamTabId.MyTeam)
		{
			m_SelectedTabId = EManageTeamTabId.MyTeam;
			SwitchCurrentTab ();
		}
	}
	public void BuyInventorySlots()
	{
		ShowErrorPopup (false);
		GameFSM.m_stateEventCardDeckManagement = CGameState.StateEvents.STORE_STATE;
		GameFSM.CurrentGameMode = CGameFSM.EGameMode.Store;
		GameFSM.GetStateByTransitionEvent<CStoreState>(CGameState.StateEvents.STORE_STATE).SetDirectlyFor(CStoreState.StartPage.Inventory);
		GameFSM.MainMenuCallBack ();
	}

	public void OpenProfilePage()
	{
		GameFSM.OpenProfilePageClicked ();
	}

	/// <summary>
	/// Players picked by FTUESorting for the tutorial's train and upgrade steps.
	/// </summary>
	CPlayerData m_TrainablePlayer;
	CPlayerData m_UpgradablePlayer1;
	CPlayerData m_UpgradablePlayer2;
	List<CInventoryItem> afterSortingList;
	/// <summary>
	/// Reorders the inventory for the tutorial. It finds the first pair of cards (i &lt; j) with
	/// the same player id, both tier 0 and both at level (0+1)*3-1 = 2, and the first level-0 card
	/// outside that pair. The trainable card goes first, then the pair, then the rest in their old
	/// order. Example: [X id5 L2, Y L1, Z id5 L2, W L0] becomes [W, X, Z, Y]. An index left at -1
	/// matches no i, so every card still lands in the list. With neither found, the order is left
	/// as it is.
	/// </summary>
	public void FTUESorting()
	{
		if(afterSortingList == null)
		{
			afterSortingList = new List<CInventoryItem>();
		}
		List<CInventoryItem> _listOfInit = CGameFSM.Instance.UserInventory.GetUserInventoryList (CUserInventory.CardFilter.None, -1, -1);

		//Select card to upgrade
		bool upgradableIdFound = false;
		int m_UpgradableID1 = -1;
		int m_UpgradableID2 = -1;
		for (int i = 0; i < (_listOfInit.Count); i++) 
		{
			for (int j = i+1; j < (_listOfInit.Count); j++) 
			{
				if (_listOfInit [i].m_Player.m_Id == _listOfInit [j].m_Player.m_Id 
					&& _listOfInit [i].m_Player.m_Tier == 0 
					&& _listOfInit [j].m_Player.m_Tier == 0 
					&& _listOfInit[i].m_Player.CurrentLevel == (_listOfInit[i].m_Player.m_Tier+1)*3-1 
					&& _listOfInit[j].m_Player.CurrentLevel == (_listOfInit[j].m_Player.m_Tier+1)*3-1 ) 
				{
					m_UpgradableID1 = i;
					m_UpgradableID2 = j;
					upgradableIdFound = true;
					break;
				}
			}
			if (upgradableIdFound) 
			{
				break;
			}
		}

		//Select the card to train
		bool trainableIdFound = false;
		int m_TrainableID = -1;
		for (int i = 0; i < (_listOfInit.Count); i++) 
		{	
			if (_listOfInit [i].m_Player.CurrentLevel == 0 && i!= m_UpgradableID1 && i!= m_UpgradableID2) 
			{
				m_TrainableID = i;
				trainableIdFound = true;
				break;
			}
		}

		if(upgradableIdFound || trainableIdFound)
		{
			if(trainableIdFound)
			{
				afterSortingList.Add(_listOfInit[m_TrainableID]);
				m_TrainablePlayer = _listOfInit[m_TrainableID].m_Player;
			}
			if(upgradableIdFound)
			{
				afterSortingList.Add(_listOfInit[m_UpgradableID1]);
				afterSortingList.Add(_listOfInit[m_UpgradableID2]);
				m_UpgradablePlayer1 = _listOfInit[m_UpgradableID1].m_Player;
				m_UpgradablePlayer2 = _listOfInit[m_UpgradableID2].m_Player;
			}

			for (int i = 0; i < (_listOfInit.Count); i++) 
			{	
				if (i!= m_TrainableID && i!= m_UpgradableID1 && i!= m_UpgradableID2) 
				{
					
					afterSortingList.Add(_listOfInit[i]);
				}
			}
			// The new order is handed to the inventory so that ClearAndLoadMyCardsDetails, which
			// skips level sorting during the tutorial, shows these cards first.
			Singleton<CUserInventory>.Instance.SortForFTUE(afterSortingList);
		}
		else
		{
			DebugUtils.Log("****upgradableIdFound = "+upgradableIdFound+" trainableIdFound = "+trainableIdFound,LoggingController.ULTIMATE_LOGGING);
			DebugUtils.Log("****Stop Cannot go ahed !!!!",LoggingController.ULTIMATE_LOGGING);
		}
	}

	/// <summary>
	/// Waits for the end of the frame, so the next tutorial hint appears after this frame's UI
	/// changes.
	/// </summary>
	public IEnumerator FTUEEventRaiseForShowInNextFrame()
	{	
		yield return new WaitForEndOfFrame();
		GameFSM.FTUEManager.EventRaiseForShow();		
	}
	/// <summary>
	/// Waits the given number of seconds before showing the next tutorial hint; callers pass a tiny
	/// delay so the hint comes on a later frame.
	/// </summary>
	public IEnumerator FTUEEventRaiseForShowAfterDelay(float a_Delay = 0.0001f)
	{	
		yield return new WaitForSeconds (a_Delay);
		CGameFSM.Instance.FTUEManager.EventRaiseForShow ();
	}

	/// <summary>
	/// OK handlers for the three confirmation dialogs: each hides its dialog, then runs the action
	/// that was held back by the more-than-11-cards rule.
	/// </summary>
	public void PlayerOptionSellConfirmOkClicked()
	{
		NGUITools.SetActive(m_SellConfirmPopup,false);
		OnSellCard();
	}
	public void PlayerOptionTrainConfirmOkClicked()
	{
		NGUITools.SetActive(m_TrainConfirmPopup,false);
		onTrainCard();
	}
	public void PlayerOptionUpgradeConfirmOkClicked()
	{
		NGUITools.SetActive(m_UpgradeConfirmPopup,false);
		OnUpgradeCard();
	}
	/// <summary>
	/// One cancel handler hides all three confirmation dialogs, since only one is expected to be
	/// open.
	/// </summary>
	public void PlayerOptionConfirmCancelClicked()
	{
		NGUITools.SetActive(m_SellConfirmPopup,false);
		NGUITools.SetActive(m_TrainConfirmPopup,false);
		NGUITools.SetActive(m_UpgradeConfirmPopup,false);
	}

	public UILabel m_TapOnCardLabel;
	public UILabel m_BackButtonLabel;
	/// <summary>
	/// The "tap on a card" hint is hidden when the inventory is empty, because there is no card to
	/// tap.
	/// </summary>
	void CheckTapOnPlayerLabel()
	{
		if(Singleton<CUserInventory>.Instance.GetInventoryItemCount() == 0)
		{
			NGUITools.SetActive(m_TapOnCardLabel.gameObject,false);
		}
		else
		{
			NGUITools.SetActive(m_TapOnCardLabel.gameObject,true);
		}
	}
}
