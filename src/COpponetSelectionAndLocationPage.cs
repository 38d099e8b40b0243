/*
 * Drives a quick-match setup screen where the user picks a home team, an opposing team, a stadium
 * and an over count, then hands those choices to the game state machine. OnStart builds the
 * stadium and team data, creates one grid element per team for each side and one element per
 * stadium, then applies defaults in a fixed order: teams, stadium, overs, then the buy/next
 * buttons through CheckforIAP. Player and opponent selection share playerTeamId and
 * opponentTeamId, and each side refuses the team the other side holds. Over counts can be locked
 * behind in-app purchases recorded in PlayerPrefs, and player teams can be locked behind a
 * currency cost whose purchase flags live in mCountryLock and persist as a comma-separated string.
 * PC builds scroll stadiums through a wrap content with arrow buttons animated in OnGameUpdate;
 * other builds use a swipeable grid with centre-on-child.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Linq;

public class COpponetSelectionAndLocationPage : CUIPage
{
	#region PUBLIC_VARIABLES
	/// <summary>
	/// Prefab instantiated once per team into both team grids; it must carry a
	/// CTeamSelectionElementData component, because the update and selection methods fetch it from
	/// every element.
	/// </summary>
	public GameObject m_TeamToSelectElement;

	public UIGrid m_PlayerTeamGrid;
	public UIGrid m_OpponentTeamGrid;
	public UIAtlas m_StadiumAtlas;
	public UILabel m_StadiumName;
	public UILabel m_StadiumLocation;
	/// <summary>
	/// Filled in OnStart with the international teams only; index i here lines up with element i in
	/// both team lists and with position i in SilverLockCounty and mCountryLock.
	/// </summary>
	public List<CIGTeam> m_ListTeamsData;

	public UIGrid m_StadiumGrid;
	public GameObject m_StadiumGridObj;
	/// <summary>
	/// Built in OnStart: three stadiums on non-PC builds, five on PC builds.
	/// </summary>
	public List<CStadium> m_ListOfStadiumData;
	public UIScrollView m_StadiumScrollView;
	public UIWrapContent m_StadiumWrapContent;

	private List<GameObject> m_ListOfPlayerTeams;
	private List<GameObject> m_ListOfOpponentTeams;	
	/// <summary>
	/// One UI element per stadium, in the same order as m_ListOfStadiumData; UpdateStadiumData
	/// pairs the two lists by position.
	/// </summary>
	public List<CStadiumSelectionUI>  m_ListOfStadiumUI;	

	public int m_MinStadiumCount;
	public int m_MaxStadiumCount;
	/// <summary>
	/// Index into m_ListOfStadiumUI; stays -1 until SetDefaultSelectedStadium sets it to 0. The
	/// arrow buttons wrap it around, while swipes clamp it to the list ends.
	/// </summary>
	public int m_SelectedStadium = -1;
	public CStadiumSelectionUI m_CurrentSelectedStadium;

	/// <summary>
	/// Over options set up outside this class; on PC builds OnStart appends a 50-over entry with 15
	/// powerplay overs. m_SelectedOvers indexes this list.
	/// </summary>
	public List<COvers> m_ListNoOfOversTest;
	public UILabel m_Overs;

	public int m_MinOvers;
	public int m_MaxOvers;
	/// <summary>
	/// Index into m_ListNoOfOversTest, read from the PlayerPrefs key "DefaultOvers" in
	/// SetDefaultSelectedOvers.
	/// </summary>
	public int m_SelectedOvers = -1;
	public COvers m_CurrentSelectedOvers;

	/// <summary>
	/// On non-PC builds LoadStadiums takes this from the stadium grid and subscribes
	/// CenteredObjectIs to its onCenter callback.
	/// </summary>
	public UICenterOnChild m_CenteredOnChildInstance;
	public GameObject m_StadiumNextArrow;
	public GameObject m_StadiumBackArrow;
	public GameObject mOverLockButton;
	public GameObject mNextButton;

	#endregion
	#region PRIVATE_VARIABLES
	private CWorldTour m_WorldTourData;
	private int playerTeamId = -1;
	private int opponentTeamId = -1;

	/// <summary>
	/// Mutes the selection sounds while OnStart applies the default teams; InvokeResetFirstTime
	/// clears it 0.1 seconds later.
	/// </summary>
	private bool m_LoadingPageFirstTime = true;
	#endregion

	/// <summary>
	/// Lerp factor per second; at 60 fps each frame moves about 10.5 × 0.0167 ≈ 17.5% of the
	/// remaining distance to the scroll target.
	/// </summary>
	private float m_ScrollSpeed = 10.5f;
	/// <summary>
	/// Set by SelectNextStadium and SelectPreviousStadium and cleared by OnGameUpdate once the
	/// target is reached; while one is set, that direction's button is ignored.
	/// </summary>
	private bool m_IsScrollingNext = false;
	private bool m_IsScrollingPrevious = false;
	private UIPanel m_StadiumPannel;
	private float m_CellWidth;
	/// <summary>
	/// Clip offset captured when a scroll starts; the target is this x plus one cell width (next)
	/// or minus one (previous).
	/// </summary>
	private Vector2 m_tempVector;
	/// <summary>
	/// Scroll view position to end at: the start position shifted by one cell width opposite to the
	/// clip offset.
	/// </summary>
	private Vector3 m_newPos;

	/// <summary>
	/// Store product list captured in Initialize; used to show prices and, in OnItemPurchased, to
	/// find the bought product's price for analytics.
	/// </summary>
	private List<IAPProduct> m_productList_IAP;

	/// <summary>
	/// Set by the first page to run Initialize; later instances do not replace it.
	/// </summary>
	public static COpponetSelectionAndLocationPage Instance;

	public override void Initialize()
	{
		if (Instance == null) {
			Instance = this;	
		}

		base.Initialize ();
		// Marks the 10-over mode as owned on each Initialize, so CheckforIAP shows the Next button
		// for 10 overs.
		PlayerPrefs.SetInt("QuickMatchMode_10",1);
		m_productList_IAP = Singleton<CInAppManager>.Instance.ProductList_IAP;
		string priceText_IAP = string.Empty;
		// Price labels show "--" until a matching product is found; offline, or with no product
		// list, they keep it.
		BuyBtn1.text = "--";
		BuyBtn2.text = "--";
		BuyBtn3.text = "--";

		// Each lookup reuses tempProd_IAP; a product absent from the list leaves its label at "--"
		// without affecting the others.
		if (Singleton<NetworkManager>.Instance.IsOnline)
		{
			IAPProduct tempProd_IAP = null;

			if (m_productList_IAP != null) {
				tempProd_IAP = m_productList_IAP.Find((item) => item.productId == "50100_1");
				if (tempProd_IAP != null)
				{
					priceText_IAP = tempProd_IAP.price;
					BuyBtn1.text = priceText_IAP;
					Debug.Log("--------------OVER_2--------------------------" + priceText_IAP);
				}
				priceText_IAP = string.Empty;
				tempProd_IAP = m_productList_IAP.Find((item) => item.productId == "50200_1");
				if (tempProd_IAP != null)
				{
					priceText_IAP = tempProd_IAP.price;
					BuyBtn2.text = priceText_IAP;
					Debug.Log("--------------OVER_5--------------------------" +priceText_IAP);
				}
				priceText_IAP = string.Empty;
				tempProd_IAP = m_productList_IAP.Find((item) => item.productId == "50500_1");
				if (tempProd_IAP != null)
				{
					priceText_IAP = tempProd_IAP.price;
					BuyBtn3.text = priceText_IAP;
					Debug.Log("--------------OVER_20--------------------------" +priceText_IAP);
				}
				
			}
		}
		// CheckforIAP reads m_CurrentSelectedOvers, which SetDefaultSelectedOvers assigns in
		// OnStart; OnStart calls CheckforIAP again once that is done.
		CheckforIAP ();

	}
	/// <summary>
	/// BuyBtn1, BuyBtn2 and BuyBtn3 show prices for the products Buy requests for 2, 5 and 20 overs
	/// respectively.
	/// </summary>
	public UILabel BuyBtn1,BuyBtn2,BuyBtn3;
	/// <summary>
	/// Index 0..3 stand for 2, 5, 10 and 20 overs in CheckforIAP; mBuyButtons is indexed with
	/// mNextButtons.Length, so both arrays need the same length, at least four.
	/// </summary>
	public GameObject[] mNextButtons;
	public GameObject[] mBuyButtons;

	/// <summary>
	/// Hides every next and buy button, then shows one of the pair for the current over count: Next
	/// when PlayerPrefs "QuickMatchMode_&lt;overs&gt;" is nonzero, Buy otherwise. Example: 5 overs
	/// with the key unset gives 0, so mBuyButtons[1] is shown. Over counts without a case, such as
	/// the PC-only 50, leave all buttons hidden.
	/// </summary>
	public void CheckforIAP()
	{
		for(int i=0; i< mNextButtons.Length; i++)
		{
			mNextButtons[i].SetActive(false);
			mBuyButtons[i].SetActive(false);
		}
		switch(m_CurrentSelectedOvers.m_NumberOfOver)
		{
		case 20:
			if(PlayerPrefs.GetInt("QuickMatchMode_"+m_CurrentSelectedOvers.m_NumberOfOver,0) == 0)
			{
				mNextButtons[3].SetActive(false);
				mBuyButtons[3].SetActive(true);
			}
			else
			{
				mNextButtons[3].SetActive(true);
				mBuyButtons[3].SetActive(false);
			}
			break;
		case 10:
			if(PlayerPrefs.GetInt("QuickMatchMode_"+m_CurrentSelectedOvers.m_NumberOfOver,0) == 0)
			{
				mNextButtons[2].SetActive(false);
				mBuyButtons[2].SetActive(true);
			}
			else
			{
				mNextButtons[2].SetActive(true);
				mBuyButtons[2].SetActive(false);
			}
			break;
		case 5:
			if(PlayerPrefs.GetInt("QuickMatchMode_"+m_CurrentSelectedOvers.m_NumberOfOver,0) == 0)
			{
				mNextButtons[1].SetActive(false);
				mBuyButtons[1].SetActive(true);
			}
			else
			{
				mNextButtons[1].SetActive(true);
				mBuyButtons[1].SetActive(false);
			}
			break;
		case 2:
			if(PlayerPrefs.GetInt("QuickMatchMode_"+m_CurrentSelectedOvers.m_NumberOfOver,0) == 0)
			{
				mNextButtons[0].SetActive(false);
				mBuyButtons[0].SetActive(true);
			}
			else
			{
				mNextButtons[0].SetActive(true);
				mBuyButtons[0].SetActive(false);
			}
			break;
		}
	}
	protected override void OnStart()
	{
		base.OnStart ();

		// Touch builds hide the arrows and enable the grid collider so the stadiums are swiped; PC
		// builds enable the arrow buttons and use the wrap content instead.
		if (!CDebugSettings.Instance.RunningForPCBuild)
		{
			m_StadiumBackArrow.SetActive(false);
			m_StadiumNextArrow.SetActive(false);
			m_StadiumGridObj.GetComponent<Collider>().enabled = true;
			m_StadiumGrid.gameObject.SetActive(true);
			m_StadiumWrapContent.gameObject.SetActive(false);
		}
		else
		{
			m_StadiumNextArrow.gameObject.GetComponent<Collider>().enabled = true;
			m_StadiumNextArrow.GetComponent<CGenericButtonScript>().enabled = true;
			m_StadiumBackArrow.gameObject.GetComponent<Collider>().enabled = true;
			m_StadiumBackArrow.GetComponent<CGenericButtonScript>().enabled = true;

			m_StadiumGridObj.GetComponent<Collider>().enabled = false;
			m_StadiumGrid.gameObject.SetActive(false);
			m_StadiumWrapContent.gameObject.SetActive(true);
		}

		m_WorldTourData			= GameFSM.CurrentTourData.Tour;
		if (m_ListTeamsData == null) {
			m_ListTeamsData = new List<CIGTeam> ();
		}

		if (m_ListOfStadiumData == null) {
			m_ListOfStadiumData = new List<CStadium>();
		}

		// Five stadiums are defined, but only the first three are added unless this is a PC build.
		CStadium tempStadium01 = new CStadium();
		CStadium tempStadium02 = new CStadium();
		CStadium tempStadium03 = new CStadium();
		CStadium tempStadium04 = new CStadium();
		CStadium tempStadium05 = new CStadium();

		tempStadium01.m_iID = 1;
		tempStadium01.m_strStadiumName = "Melbourne Club Stadium";
		tempStadium01.m_strStadiumLocation = "Australia";
		tempStadium01.m_strStadiumImageName = "stadium_1";

		tempStadium02.m_iID = 2;
		tempStadium02.m_strStadiumName = "N.Z Park";
		tempStadium02.m_strStadiumLocation = "New Zealand";
		tempStadium02.m_strStadiumImageName = "stadium_2";

		tempStadium03.m_iID = 3;
		tempStadium03.m_strStadiumName = "Caribbean Cricket Ground";
		tempStadium03.m_strStadiumLocation = "West Indies";
		tempStadium03.m_strStadiumImageName = "stadium_3";

		tempStadium04.m_iID = 4;
		tempStadium04.m_strStadiumName = "SRT Grounds";
		tempStadium04.m_strStadiumLocation = "India";
		tempStadium04.m_strStadiumImageName = "stadium_4";

		tempStadium05.m_iID = 5;
		tempStadium05.m_strStadiumName = "Royal English Ground";
		tempStadium05.m_strStadiumLocation = "England";
		tempStadium05.m_strStadiumImageName = "stadium_5";

		m_ListOfStadiumData.Add(tempStadium01);
		m_ListOfStadiumData.Add(tempStadium02);
		m_ListOfStadiumData.Add(tempStadium03);

		// PC builds also get the remaining two stadiums and an extra 50-over option.
		if (CDebugSettings.Instance.RunningForPCBuild)
		{
			m_ListOfStadiumData.Add(tempStadium04);
			m_ListOfStadiumData.Add(tempStadium05);

			COvers tempCOvers = new COvers();
			tempCOvers.m_NumberOfOver = 50;
			tempCOvers.m_PowerPlayOver = 15;
			m_ListNoOfOversTest.Add(tempCOvers);
		}
		// Keeps only teams whose mode type is International, in TeamData order.
		for (int i = 0; i < GameFSM.TeamData.m_lstOfTeams.Count; i++) {
			if (GameFSM.TeamData.m_lstOfTeams[i].m_ModeType == CIGTeam.ETeamModeType.International) {
				m_ListTeamsData.Add (GameFSM.TeamData.m_lstOfTeams [i]);
			}
		}

		// Cleared before defaults are applied, because each selection method refuses a team equal
		// to the other side's id.
		playerTeamId = opponentTeamId = -1;

		// Order matters: the element lists must exist before the defaults run, since
		// SetDefaultSelectedTeams walks both team lists and SetDefaultSelectedStadium reads
		// m_ListOfStadiumUI[0].
		LoadPlayerTeams ();
		LoadOpponentTeams ();
		LoadStadiums ();

		SetDefaultSelectedTeams ();
		SetDefaultSelectedStadium ();
		SetDefaultSelectedOvers ();
		CheckforIAP ();
		// Delayed so the default selections above run while sounds are still muted.
		Invoke ("InvokeResetFirstTime", 0.1f);
	}
	
	private void InvokeResetFirstTime()
	{
		// Cancels any pending repeat of this call before clearing the first-load flag that mutes
		// selection sounds.
		CancelInvoke ("InvokeResetFirstTime");
		m_LoadingPageFirstTime = false;
	}

	/// <summary>
	/// Elements are created only while the list is empty, so a later visit reuses them and only
	/// rebinds their data. CheckforCoUnlock must run before UpdatePlayerElementData, which reads
	/// the mCountryLock flags it fills.
	/// </summary>
	private void LoadPlayerTeams()
	{
		if (m_ListOfPlayerTeams == null) {
			m_ListOfPlayerTeams = new List<GameObject>();
		}

		if (m_ListOfPlayerTeams.Count <= 0)
		{
			for (int i = 0; i < m_ListTeamsData.Count; i ++)
			{
				m_ListOfPlayerTeams.Add(NGUITools.AddChild(m_PlayerTeamGrid.gameObject, m_TeamToSelectElement));
			}
		}

		m_PlayerTeamGrid.Reposition();

		CheckforCoUnlock ();
		UpdatePlayerElementData();
	}

	/// <summary>
	/// Same create-once pattern as LoadPlayerTeams, without lock handling.
	/// </summary>
	private void LoadOpponentTeams()
	{
		if (m_ListOfOpponentTeams == null) {
			m_ListOfOpponentTeams = new List<GameObject>();
		}

		if (m_ListOfOpponentTeams.Count <= 0) {

			for (int i = 0; i < m_ListTeamsData.Count; i ++) {
				m_ListOfOpponentTeams.Add (NGUITools.AddChild (m_OpponentTeamGrid.gameObject, m_TeamToSelectElement));
			}
		}
		m_OpponentTeamGrid.Reposition();
		UpdateOpponentElementData ();
	}

	/// <summary>
	/// Creates one stadium element per stadium under the grid (touch) or the wrap content (PC) when
	/// the UI list is empty, then binds the data to it.
	/// </summary>
	private void LoadStadiums()
	{
		if (m_ListOfStadiumUI == null) {
			m_ListOfStadiumUI = new List<CStadiumSelectionUI>();
		}
		

		if (!CDebugSettings.Instance.RunningForPCBuild)
		{
			if (m_ListOfStadiumUI.Count <= 0) {
				for(int i = 0; i < m_ListOfStadiumData.Count; i++)
				{
					m_ListOfStadiumUI.Add(NGUITools.AddChild(m_StadiumGrid.gameObject, m_StadiumGridObj).GetComponent<CStadiumSelectionUI>());
				}
			}
			m_StadiumGrid.Reposition();

			m_CenteredOnChildInstance = m_StadiumGrid.GetComponent<UICenterOnChild>();
			m_CenteredOnChildInstance.enabled = true;

			// CenteredObjectIs receives the grid child that the centring settles on after a swipe.
			m_CenteredOnChildInstance.onCenter += CenteredObjectIs;
		}
		else
		{
			if (m_ListOfStadiumUI.Count <= 0) {
				for(int i = 0; i < m_ListOfStadiumData.Count; i++)
				{
					m_ListOfStadiumUI.Add(NGUITools.AddChild(m_StadiumWrapContent.gameObject, m_StadiumGridObj).GetComponent<CStadiumSelectionUI>());
				}
			}

			// Lays out the wrap content's children for its current scroll position.
			m_StadiumWrapContent.SortBasedOnScrollMovement();

		}

		UpdateStadiumData(m_ListOfStadiumData);
	}

	/// <summary>
	/// Touch builds only. Compares the centred element's stadium id with the current one to pick a
	/// direction, then moves m_SelectedStadium one step, clamped to 0..Count-1. Example: current id
	/// 2 and centred id 3 move the index from 1 to 2. The header labels are not updated here.
	/// </summary>
	public void CenteredObjectIs(GameObject a_Object)
	{
		if (!CDebugSettings.Instance.RunningForPCBuild)
		{
			CGameFSM.Instance.p_SoundManagerInstance.PlaySound(SoundType.sfx_cricket_inGame_bowling_gesture_swipe_01, 1.0f, 1.0f);

			CStadiumSelectionUI tempObj = a_Object.GetComponent<CStadiumSelectionUI>();

			if (m_CurrentSelectedStadium.m_StadiumId != tempObj.m_StadiumId)
			{
				if (m_CurrentSelectedStadium.m_StadiumId < tempObj.m_StadiumId)
				{
					if (m_SelectedStadium < m_ListOfStadiumUI.Count - 1)
					{
						m_SelectedStadium++;

						m_StadiumBackArrow.SetActive(false);
						m_StadiumNextArrow.SetActive(false);

						if (m_SelectedStadium == m_ListOfStadiumUI.Count - 1)
						{
							m_StadiumBackArrow.SetActive(false);
							m_StadiumNextArrow.SetActive(false);
						}
					}
				}
				else
				{
					if (m_SelectedStadium > 0)
					{
						m_SelectedStadium--;

						m_StadiumBackArrow.SetActive(false);
						m_StadiumNextArrow.SetActive(false);

						if (m_SelectedStadium == 0)
						{
							m_StadiumBackArrow.SetActive(false);
							m_StadiumNextArrow.SetActive(false);
						}
					}
				}

				m_CurrentSelectedStadium = m_ListOfStadiumUI[m_SelectedStadium];
			}
		}
		
	}

	/// <summary>
	/// Copies id, name, location and sprite from data entry i to UI element i; the data list needs
	/// at least as many entries as the UI list, or the List indexer throws
	/// ArgumentOutOfRangeException.
	/// </summary>
	public void UpdateStadiumData(List<CStadium> a_ListOfStadiumData)
	{
		int tempCount = 0;
		foreach (CStadiumSelectionUI tempElement in m_ListOfStadiumUI)
		{
			tempElement.m_StadiumId = a_ListOfStadiumData[tempCount].m_iID;
			tempElement.m_StadiumName = a_ListOfStadiumData[tempCount].m_strStadiumName;
			tempElement.m_StadiumNameLabel.text = a_ListOfStadiumData[tempCount].m_strStadiumName;
			tempElement.m_StadiumLocation.text = a_ListOfStadiumData[tempCount].m_strStadiumLocation;
			tempElement.m_StadiumImage.atlas = m_StadiumAtlas;
			tempElement.m_StadiumImage.spriteName = a_ListOfStadiumData[tempCount].m_strStadiumImageName;
			tempCount ++;
		}
	}

	/// <summary>
	/// Selects the first stadium, copies its name and location into the header labels and hides the
	/// scroll view object; needs at least one stadium element.
	/// </summary>
	private void SetDefaultSelectedStadium()
	{
		m_SelectedStadium = 0;
		m_MinStadiumCount = 1;
		m_MaxStadiumCount = m_ListOfStadiumData.Count;
		m_StadiumName.text = m_ListOfStadiumUI[m_SelectedStadium].m_StadiumName;
		m_StadiumLocation.text = m_ListOfStadiumUI[m_SelectedStadium].m_StadiumLocation.text;
		m_CurrentSelectedStadium = m_ListOfStadiumUI[m_SelectedStadium];
		m_StadiumScrollView.gameObject.SetActive(false);
	}

	/// <summary>
	/// The opponent is only set when there are more than two teams. PC builds take the second
	/// team's id; otherwise the favourite id plus one, or minus one when the favourite equals the
	/// team count. Example: 14 teams with favourite 14 gives opponent 13, favourite 3 gives 4.
	/// </summary>
	private void SetDefaultSelectedTeams()
	{
		if (m_ListTeamsData != null) {
			if (m_ListTeamsData.Count > 2) {
				
				if (CDebugSettings.Instance.RunningForPCBuild)
				{
					opponentTeamId = m_ListTeamsData [1].m_iID ;
				}
				else if (CGameFSM.Instance.UserHomeFavTeamsId != m_ListTeamsData.Count) {
						opponentTeamId = CGameFSM.Instance.UserHomeFavTeamsId + 1;
				} else {
						opponentTeamId = CGameFSM.Instance.UserHomeFavTeamsId - 1;
				}
					
			}
		}
		if (CDebugSettings.Instance.RunningForPCBuild)
		{
			playerTeamId = m_ListTeamsData[0].m_iID;
		}
		else
		{
			playerTeamId = CGameFSM.Instance.UserHomeFavTeamsId;
		}

		// The player is applied first, so OpponentSelectedTeam compares against the chosen player
		// id.
		PlayerSelectedTeam (playerTeamId);
		OpponentSelectedTeam (opponentTeamId);

	}

	/// <summary>
	/// Binds each player element to the team at the same position, including its cost from
	/// SilverLockCounty. With a non-empty unlock list, a team is selectable if the list holds its
	/// id or it is the favourite; with an empty list only the favourite is.
	/// </summary>
	private void UpdatePlayerElementData()
	{
		int tempCount = 0;
		//LETS GET GLOBALLY AVAILABLE TEAMS UNLOCK ID LIST
		List<int> tempListTeamsAvailable = GameFSM.GetListOfInternationalTeamsUnlock( );

		foreach (GameObject tempElement in m_ListOfPlayerTeams)
		{
			CTeamSelectionElementData tempData = tempElement.GetComponent<CTeamSelectionElementData>();
			tempData.m_TeamID = m_ListTeamsData[tempCount].m_iID;
			tempData.m_lblTeamName.text = m_ListTeamsData[tempCount].m_strTeamName;

			tempData.m_SilverLockAmount.text = SilverLockCounty [tempCount].ToString ();
			tempData.m_SilverAmount = SilverLockCounty [tempCount];

			//SET TEAM UNLOCK BASED ON UNLOCK ID LIST
			if (tempListTeamsAvailable.Count > 0) {
			
				for (int i = 0; i < tempListTeamsAvailable.Count; i++) {
					
					if ((!tempListTeamsAvailable.Contains (tempData.m_TeamID)) && (tempData.m_TeamID != GameFSM.UserHomeFavTeamsId)) {
						tempData.m_IsTeamSelectable = false;
						tempData.SetTeamToNotSelectable ();
					} else {
						tempData.m_IsTeamSelectable = true;
					}
				}
			} else if (tempData.m_TeamID == GameFSM.UserHomeFavTeamsId)
			{
				tempData.m_IsTeamSelectable = true;
			}
			else
			{
				tempData.m_IsTeamSelectable = false;
				tempData.SetTeamToNotSelectable ();
			}
			// A team that is neither selectable nor bought (flag 0) shows its lock panel and
			// routes taps to PurchasePlayerCountry; a bought team is made selectable even when it
			// is missing from the unlock list.
			if (mCountryLock [tempCount] == 0 && !tempData.m_IsTeamSelectable) {
				tempData.LockPanel.SetActive (true);
				EventDelegate tempEvent = new EventDelegate (this, "PurchasePlayerCountry");
				// The parameter is bound to the element's m_TeamID field, so the click handler
				// receives that element's team id.
				tempEvent.parameters [0] = new EventDelegate.Parameter (tempData, "m_TeamID");
				tempData.AddEventDelegateToPurchase (tempEvent);
			} else {
				EventDelegate tempEvent = new EventDelegate (this, "PlayerSelectedTeam");
				tempEvent.parameters [0] = new EventDelegate.Parameter (tempData, "m_TeamID");
				tempData.AddEventDelegate (tempEvent);
				tempData.LockPanel.SetActive (false);
				tempData.m_IsTeamSelectable = true;
				tempData.m_lblTeamName.GetComponent<Transform>().localPosition = new Vector3(0, 0 , 0);
			}

			tempCount ++;
		}
	}

	
	/// <summary>
	/// Opponent elements have no locks: each one is bound to its team and routes taps to
	/// OpponentSelectedTeam.
	/// </summary>
	private void UpdateOpponentElementData()
	{
		int tempCount = 0;
		foreach (GameObject tempElement in m_ListOfOpponentTeams)
		{
			CTeamSelectionElementData tempData = tempElement.GetComponent<CTeamSelectionElementData>();
			tempData.m_TeamID = m_ListTeamsData[tempCount].m_iID;
			tempData.m_lblTeamName.text = m_ListTeamsData[tempCount].m_strTeamName;
			tempData.m_lblTeamName.GetComponent<Transform>().localPosition = new Vector3(0, 0 , 0);
			tempData.LockPanel.SetActive (false);
			EventDelegate tempEvent = new EventDelegate(this, "OpponentSelectedTeam");
			tempEvent.parameters[0] = new EventDelegate.Parameter(tempData, "m_TeamID");
			tempData.AddEventDelegate(tempEvent);
			tempCount ++;
		}
	}
	/// <summary>
	/// Team id awaiting confirmation; set by PurchasePlayerCountry and read by Purchaseokclicked.
	/// It is a different field from playerTeamId.
	/// </summary>
	private int PlayerTeamid;

	public GameObject NoSilverPopup;
	public GameObject PurchasePopup;
	public GameObject MainContainer;
	/// <summary>
	/// Purchase flags per team position (1 = bought), filled from the stored string by
	/// CheckforCoUnlock and written back by UpdateDataForUnlock.
	/// </summary>
	public int[] mCountryLock = new int[14];
	/// <summary>
	/// Cost per team position. UpdatePlayerElementData indexes it by position but the purchase
	/// methods use teamid - 1, so the two agree only when team ids run 1, 2, 3… in list order.
	/// Fourteen entries, like mCountryLock.
	/// </summary>
	int[] SilverLockCounty = new int[]{1000, 1000,1000,2500,2500,2500,5000,5000,10000,10000,25000,	25000,	25000,	25000};

	public void closeNoSilverPopup()
	{
		NoSilverPopup.SetActive (false);
		MainContainer.SetActive (true);
	}
	public void closePurchasePopup()
	{
		PurchasePopup.SetActive (false);
		MainContainer.SetActive (true);
	}
	/// <summary>
	/// Example: PlayerTeamid 4 deducts SilverLockCounty[3] = 2500, sets mCountryLock[3] = 1,
	/// persists the flags and reopens quick match so the list is rebuilt.
	/// </summary>
	public void Purchaseokclicked()
	{
		Singleton<CUserInventory>.Instance.UserProfile.DeductDust(SilverLockCounty [PlayerTeamid - 1]);
		Singleton<StorageManager>.Instance.UpdateCommonCollection (LoadUpdateNetworkCall.UpdateUserProfile);
		mCountryLock [PlayerTeamid - 1] = 1;

		UpdateDataForUnlock ();
		MainContainer.SetActive (true);
		CMainMenuPage.Instance.OnClickQuickMatch ();
	}
	/// <summary>
	/// Closes the popup and sends the user to the store state, opening on the Silver page, through
	/// the main-menu callback.
	/// </summary>
	public void SilverStoreClicked()
	{
		NoSilverPopup.SetActive (false);
		MainContainer.SetActive (true);
		CGameFSM.Instance.m_stateEventCardDeckManagement = CGameState.StateEvents.STORE_STATE;
		CGameFSM.Instance.CurrentGameMode  = CGameFSM.EGameMode.Store;
		CGameFSM.Instance.GetStateByTransitionEvent<CStoreState>(CGameState.StateEvents.STORE_STATE).SetDirectlyFor(CStoreState.StartPage.Silver);
		CGameFSM.Instance.MainMenuCallBack();
	}
	/// <summary>
	/// Example: teamid 7 costs SilverLockCounty[6] = 5000; with Dust 4000 the no-silver popup
	/// opens, otherwise the id is kept for Purchaseokclicked and the confirmation popup opens.
	/// </summary>
	public void PurchasePlayerCountry(int teamid)
	{
		if (Singleton<CUserInventory>.Instance.UserProfile.Dust < SilverLockCounty [teamid - 1])
		{
			NoSilverPopup.SetActive (true);
			MainContainer.SetActive (false);
		}
		else
		{
			PlayerTeamid = teamid;
			PurchasePopup.SetActive (true);
			MainContainer.SetActive (false);
		}
	}
	/// <summary>
	/// Splits the stored string on commas and parses piece i into mCountryLock[i]. Empty pieces,
	/// such as the one after the trailing comma, are skipped: "1,0,1," sets flags 1, 0, 1.
	/// int.Parse throws on a non-numeric piece, and more than 14 pieces would exceed the array.
	/// </summary>
	public void CheckforCoUnlock()
	{
		string CheckPlayerCountrunLockLevel = CGameFSM.Instance.m_PlayerCountryLevel;
		string[] CountryLockString = CheckPlayerCountrunLockLevel.Split (',');
		string NewUnlockPlayerCount = string.Empty;
		for(int count=0; count < CountryLockString.Length ; count++)
		{
			if (CountryLockString[count].IsNotNullOrEmpty ()) {
				mCountryLock [count] = int.Parse (CountryLockString [count]);
				NewUnlockPlayerCount = NewUnlockPlayerCount + CountryLockString [count] + ",";
			}
		}

	}
	/// <summary>
	/// Serialises all 14 flags, each followed by a comma (for example "1,0,0,…,0,"), which is the
	/// format CheckforCoUnlock reads. Stores it in PlayerPrefs "PlayerCountry" and the game FSM,
	/// queues it for the server, then reopens quick match.
	/// </summary>
	public void UpdateDataForUnlock()
	{
		string UpdatePlayerCountrunLockLevel = string.Empty;
		foreach (int count in mCountryLock)
		{
			UpdatePlayerCountrunLockLevel = UpdatePlayerCountrunLockLevel + count + ",";
		}
		PlayerPrefs.SetString("PlayerCountry",UpdatePlayerCountrunLockLevel);
		CGameFSM.Instance.m_PlayerCountryLevel = UpdatePlayerCountrunLockLevel;
		Singleton<StorageManager>.Instance.UpdateGameCollection (LoadUpdateNetworkCall.UpdateUserPlayerCountryLevel, true);
		Singleton<StorageManager>.Instance.StartSyncToServer (Singleton<StorageManager>.Instance.ReadFromUserData ());
		CMainMenuPage.Instance.OnClickQuickMatch ();
		Debug.Log ("---NEW playerpref----"+UpdatePlayerCountrunLockLevel);
	}
	/// <summary>
	/// Team ids start at 1: row teamId - 1, column 0 of NewTeamFlagName names the flag, which is
	/// loaded from Resources under "Country/". If the load does not yield a Sprite, the "as" cast
	/// assigns null.
	/// </summary>
	public static void SetTeamSprite(int teamId, UI2DSprite sprite)
	{
		string temFlagName = CGameSettings.NewTeamFlagName[teamId - 1,0];
		sprite.sprite2D = Resources.Load("Country/"+ temFlagName, typeof(Sprite)) as Sprite;
	}

	public UI2DSprite HomeTeamSprite;
	public UI2DSprite OpponentTeamSprite;
	
	/// <summary>
	/// Ignored when the team is already the opponent. Clears highlights on non-opponent elements in
	/// both lists, highlights the chosen player element and moves it to the front of the sibling
	/// order, then greys the same team in the opponent list so it reads as taken.
	/// </summary>
	public void PlayerSelectedTeam(int teamId)
	{
		if (!m_LoadingPageFirstTime)
		{
			CGameSoundManager.GetSoundManagerInstance().PlaySound (SoundType.old_button_over_effect, 1.0f, 1.0f);
		}

		if (opponentTeamId != teamId)
		{
			playerTeamId = teamId;
			SetTeamSprite (playerTeamId, HomeTeamSprite);
			
			foreach (GameObject tempObj in m_ListOfPlayerTeams)
			{
				CTeamSelectionElementData tempElement = tempObj.GetComponent<CTeamSelectionElementData>();
				if (tempElement.m_TeamID != opponentTeamId)
				{
					tempElement.ResetTeamSelectedColorToNormal();
				}
			}

			foreach (GameObject tempObj in m_ListOfOpponentTeams)
			{
				CTeamSelectionElementData tempElement = tempObj.GetComponent<CTeamSelectionElementData>();
				if (tempElement.m_TeamID != opponentTeamId)
				{
					tempElement.ResetOpponentTeamColorToNormal();
				}
			}
			
			foreach (GameObject tempObj in m_ListOfPlayerTeams)
			{
				CTeamSelectionElementData tempElement = tempObj.GetComponent<CTeamSelectionElementData>();
				if (tempElement.m_TeamID == playerTeamId)
				{
					tempElement.SetTeamSelectedColorToSelected();
					//bring object to first gameobject in order
					tempElement.transform.SetAsFirstSibling();
				}
			}
			
			foreach (GameObject tempObj in m_ListOfOpponentTeams)
			{
				CTeamSelectionElementData tempElement = tempObj.GetComponent<CTeamSelectionElementData>();
				if (tempElement.m_TeamID == playerTeamId)
				{
					tempElement.SetOpponentTeamColorToDisabled();
				}
			}
		}
	}

	/// <summary>
	/// Mirror of PlayerSelectedTeam for the opponent side, without the sibling reordering.
	/// </summary>
	public void OpponentSelectedTeam(int teamId)
	{
		if (!m_LoadingPageFirstTime)
		{
			CGameSoundManager.GetSoundManagerInstance().PlaySound (SoundType.old_button_over_effect, 1.0f, 1.0f);
		}

		if (playerTeamId != teamId)
		{
			opponentTeamId = teamId;
			
			SetTeamSprite (opponentTeamId, OpponentTeamSprite);
			
			foreach (GameObject tempObj in m_ListOfOpponentTeams)
			{
				CTeamSelectionElementData tempElement = tempObj.GetComponent<CTeamSelectionElementData>();
				if (tempElement.m_TeamID != playerTeamId)
				{
					tempElement.ResetTeamSelectedColorToNormal();
				}
			}
			
			foreach (GameObject tempObj in m_ListOfPlayerTeams)
			{
				CTeamSelectionElementData tempElement = tempObj.GetComponent<CTeamSelectionElementData>();
				if (tempElement.m_TeamID != playerTeamId)
				{
					tempElement.ResetOpponentTeamColorToNormal();
				}
			}
			
			foreach (GameObject tempObj in m_ListOfOpponentTeams)
			{
				CTeamSelectionElementData tempElement = tempObj.GetComponent<CTeamSelectionElementData>();
				if (tempElement.m_TeamID == opponentTeamId)
				{
					tempElement.SetTeamSelectedColorToSelected();
				}
			}
			
			foreach (GameObject tempObj in m_ListOfPlayerTeams)
			{
				CTeamSelectionElementData tempElement = tempObj.GetComponent<CTeamSelectionElementData>();
				if (tempElement.m_TeamID == opponentTeamId)
				{
					tempElement.SetOpponentTeamColorToDisabled();
				}
			}
		}
	}

	private void OnNextButtonClicked()
	{
		CGameSoundManager.GetSoundManagerInstance().PlaySound(SoundType.old_button_over_effect, 1.0f, 1.0f);

		GameFSM.PlayScreenTransitionSound();

		// The selection is handed on only when both sides have a team; the analytics event is
		// posted either way.
		if( playerTeamId != -1 && opponentTeamId != -1 )
		{
			GameFSM.TeamSelectionNextButtonClicked(playerTeamId, opponentTeamId, m_CurrentSelectedStadium.m_StadiumId, m_CurrentSelectedOvers);
		}
		// The detail field joins overs, player id and opponent id, for example "5_3_4" for 5 overs
		// with teams 3 and 4.
		Singleton<IXVANIAEventPost>.Instance.PostGameActions("quick_match","start",""+GameFSM.OppositionTeamID,m_ListNoOfOversTest[m_SelectedOvers].m_NumberOfOver+"_"+playerTeamId+"_"+opponentTeamId,""+CExperiencePointsSystem.p_ExperiencePointsInstance.GetUserCurrentLevel(), "" + 0);

		CGameSettings.QuickstartTimimg = Time.realtimeSinceStartup.ToString();
	}

	public void OnBackButtonClicked()
	{
		CGameSoundManager.GetSoundManagerInstance().PlaySound(SoundType.old_button_over_effect, 1.0f, 1.0f);

		GameFSM.QuickMatcheBackButtonPressed();
	}

	/// <summary>
	/// Animates a PC arrow scroll: the panel's clip offset lerps one cell width toward the target
	/// while the scroll view's transform moves the opposite way. Example: start offset 0 and cell
	/// 300 give a target of 300, snapped once the offset reaches 299.
	/// </summary>
	protected override void OnGameUpdate(float a_fDeltaTime)
	{
		base.OnGameUpdate(a_fDeltaTime);

		if (m_IsScrollingNext)
		{
			if (m_StadiumPannel.clipOffset.x < m_tempVector.x + m_CellWidth)
			{
				m_StadiumPannel.clipOffset = Vector2.Lerp(m_StadiumPannel.clipOffset, new Vector2(m_tempVector.x + m_CellWidth, m_tempVector.y), m_ScrollSpeed * Time.deltaTime);
				m_StadiumScrollView.gameObject.transform.localPosition = Vector3.Lerp(m_StadiumScrollView.gameObject.transform.localPosition, m_newPos, m_ScrollSpeed * Time.deltaTime);

				if (m_StadiumPannel.clipOffset.x >= m_tempVector.x + m_CellWidth - 1)
				{
					m_StadiumPannel.clipOffset = new Vector2(m_tempVector.x + m_CellWidth, m_tempVector.y);
					m_StadiumScrollView.gameObject.transform.localPosition = m_newPos;

					// After the snap, the wrap content is reset to the origin and deactivated then
					// reactivated so its layout refreshes for the new position.
					m_StadiumWrapContent.transform.localPosition = Vector3.zero;
					m_StadiumWrapContent.gameObject.SetActive(false);
					m_StadiumWrapContent.gameObject.SetActive(true);
					m_IsScrollingNext = false;
				}
			}
		}

		if (m_IsScrollingPrevious)
		{
			if (m_StadiumPannel.clipOffset.x > m_tempVector.x - m_CellWidth)
			{
				m_StadiumPannel.clipOffset = Vector2.Lerp(m_StadiumPannel.clipOffset, new Vector2(m_tempVector.x - m_CellWidth, m_tempVector.y), m_ScrollSpeed * Time.deltaTime);
				m_StadiumScrollView.gameObject.transform.localPosition = Vector3.Lerp(m_StadiumScrollView.gameObject.transform.localPosition, m_newPos, m_ScrollSpeed * Time.deltaTime);

				if (m_StadiumPannel.clipOffset.x <= m_tempVector.x - m_CellWidth + 1)
				{
					m_StadiumPannel.clipOffset = new Vector2(m_tempVector.x - m_CellWidth, m_tempVector.y);
					m_StadiumScrollView.gameObject.transform.localPosition = m_newPos;

					m_StadiumWrapContent.transform.localPosition = Vector3.zero;
					m_StadiumWrapContent.gameObject.SetActive(false);
					m_StadiumWrapContent.gameObject.SetActive(true);
					m_IsScrollingPrevious = false;
				}
			}
		}
	}

	/// <summary>
	/// Starts a one-cell scroll and advances the index at once, wrapping from the last stadium to 0
	/// (with five stadiums, 4 goes to 0); the header labels update before the animation finishes.
	/// </summary>
	public void SelectNextStadium()
	{
		if (!m_IsScrollingNext)
		{
			CGameSoundManager.GetSoundManagerInstance().PlaySound (SoundType.old_button_over_effect, 1.0f, 1.0f);
			Vector3 tempVector = Vector3.zero;
			tempVector = m_StadiumScrollView.gameObject.transform.localPosition;
			m_CellWidth = m_StadiumWrapContent.itemSize;
			m_StadiumPannel = m_StadiumScrollView.GetComponent<UIPanel>();
			m_tempVector = m_StadiumPannel.clipOffset;
			m_newPos = new Vector3(tempVector.x - m_CellWidth, tempVector.y, tempVector.z);
			m_IsScrollingNext = true;

			if (m_SelectedStadium < m_ListOfStadiumData.Count - 1)
			{
				m_SelectedStadium++;
			}
			else
			{
				m_SelectedStadium = 0;
			}
			m_StadiumName.text = m_ListOfStadiumUI[m_SelectedStadium].m_StadiumName;
			m_StadiumLocation.text = m_ListOfStadiumUI[m_SelectedStadium].m_StadiumLocation.text;

			m_CurrentSelectedStadium = m_ListOfStadiumUI[m_SelectedStadium];
		}
	}

	/// <summary>
	/// Mirror of SelectNextStadium; index 0 wraps to the last stadium.
	/// </summary>
	public void SelectPreviousStadium()
	{
		if (!m_IsScrollingPrevious)
		{
			CGameSoundManager.GetSoundManagerInstance().PlaySound (SoundType.old_button_over_effect, 1.0f, 1.0f);
			Vector3 tempVector = Vector3.zero;
			tempVector = m_StadiumScrollView.gameObject.transform.localPosition;
			m_CellWidth = m_StadiumWrapContent.itemSize;
			m_StadiumPannel = m_StadiumScrollView.GetComponent<UIPanel>();
			m_tempVector = m_StadiumPannel.clipOffset;
			m_newPos = new Vector3(tempVector.x + m_CellWidth, tempVector.y, tempVector.z);
			m_IsScrollingPrevious = true;

			if (m_SelectedStadium < 1)
			{
				m_SelectedStadium = m_ListOfStadiumData.Count - 1;
			}
			else
			{
				m_SelectedStadium--;
			}
			m_StadiumName.text = m_ListOfStadiumUI[m_SelectedStadium].m_StadiumName;
			m_StadiumLocation.text = m_ListOfStadiumUI[m_SelectedStadium].m_StadiumLocation.text;

			m_CurrentSelectedStadium = m_ListOfStadiumUI[m_SelectedStadium];
		}
	}

	/// <summary>
	/// GetInt returns 0 when "DefaultOvers" is unset, so the first option is the default; a stored
	/// index outside the list makes the indexer throw.
	/// </summary>
	private void SetDefaultSelectedOvers()
	{
		m_SelectedOvers = PlayerPrefs.GetInt ("DefaultOvers");
		m_MinOvers = 1;
		m_MaxOvers = m_ListNoOfOversTest.Count;
		m_Overs.text = m_ListNoOfOversTest[m_SelectedOvers].m_NumberOfOver.ToString() + " OVERS";
		m_CurrentSelectedOvers = m_ListNoOfOversTest[m_SelectedOvers];
	}

	/// <summary>
	/// Wraps from the last option back to 0, then refreshes the buy/next buttons for the new over
	/// count.
	/// </summary>
	public void SelectNextOver()
	{
		CGameSoundManager.GetSoundManagerInstance().PlaySound (SoundType.old_button_over_effect, 1.0f, 1.0f);

		if (m_SelectedOvers < m_ListNoOfOversTest.Count - 1)
		{
			m_SelectedOvers++;
		}
		else
		{
			m_SelectedOvers = 0;
		}
		m_Overs.text = m_ListNoOfOversTest[m_SelectedOvers].m_NumberOfOver.ToString() + " OVERS";
		m_CurrentSelectedOvers = m_ListNoOfOversTest[m_SelectedOvers];

		CheckforIAP ();
	}

	/// <summary>
	/// Wraps from 0 to the last option, then refreshes the buy/next buttons.
	/// </summary>
	public void SelectPreviousOver()
	{
		CGameSoundManager.GetSoundManagerInstance().PlaySound (SoundType.old_button_over_effect, 1.0f, 1.0f);

		if (m_SelectedOvers < 1)
		{
			m_SelectedOvers = m_ListNoOfOversTest.Count - 1;
		}
		else
		{
			m_SelectedOvers--;
		}
		m_Overs.text = m_ListNoOfOversTest[m_SelectedOvers].m_NumberOfOver.ToString() + " OVERS";
		m_CurrentSelectedOvers = m_ListNoOfOversTest[m_SelectedOvers];
		
		CheckforIAP ();
	}

	/// <summary>
	/// Callback the UI manager runs with the popup page it added; it is used as a CGenericPopupPage
	/// to show the offline error.
	/// </summary>
	private void ShowNetworkLostPopup(CUIPage aPage)
	{
		CGenericPopupPage tempPopup = aPage as CGenericPopupPage;
		
		tempPopup.ShowPopUp("You are not connected to Internet. Kindly Check your internet Connection", CGenericPopupPage.eMessageType.Error, "Network Lost", CGenericPopupPage.EPopupId.Popup3, CGenericPopupPage.EPopupType.Other);
	}

	/// <summary>
	/// Needs the network and a logged-in user; otherwise the network-lost popup is added. Products
	/// are requested as non-consumables for 2, 5 and 20 overs, and the argument is not read.
	/// </summary>
	public void Buy(string no)
	{
		if (Singleton<NetworkManager>.Instance.IsOnline && Singleton<UserManager>.Instance.IsLoggedin) {

			switch (m_CurrentSelectedOvers.m_NumberOfOver) {
			case 20:
				if (Singleton<CInAppManager>.Instance != null) {
					Singleton<CInAppManager>.Instance.PurchaseNonConsumable ("50500_1");
				}

				break;
			case 15:
				if (Singleton<CInAppManager>.Instance != null) {
				}
				break;
			case 10:
				if (Singleton<CInAppManager>.Instance != null) {
				}
				break;
			case 5:
				if (Singleton<CInAppManager>.Instance != null) {
					Singleton<CInAppManager>.Instance.PurchaseNonConsumable ("50200_1");
				}
				break;
			case 2:
				if (Singleton<CInAppManager>.Instance != null) {
					Singleton<CInAppManager>.Instance.PurchaseNonConsumable ("50100_1");
				}
				break;
			}
		}
		else
		{	
			CObjectBehaviourSingleton<CUIManager>.Instance.AddPage(CUIPage.EUIPageId.GENERIC_POPUP, ShowNetworkLostPopup);
		}
	}
		
	/// <summary>
	/// a_arrObj[0] is the product id and a_arrObj[1] the success flag. On success the matching
	/// "QuickMatchMode_&lt;overs&gt;" key is set before the analytics posts, so the unlock persists
	/// even if a later step throws; exceptions inside the try, such as a product missing from the
	/// list, are caught and logged with their stack trace.
	/// </summary>
	public void OnItemPurchased(System.Object[] a_arrObj)
	{
		string tempProductId = a_arrObj[0].ToString();
		bool tempDidSucceed = (bool)a_arrObj[1];
		Debug.Log(tempProductId + " : " + tempDidSucceed);
		
		string tempProductId_IAP = a_arrObj[0].ToString();
		bool tempDidSucceed_IAP = (bool)a_arrObj[1];
		string tempError_IAP = string.Empty;
		Debug.Log("HHHHHHHHHHHHHHH");
		try
		{
			Debug.Log("%%%%%%%%%%");
			IAPProduct tempIAProduct_IAP =  m_productList_IAP.FirstOrDefault((item) => item.productId == tempProductId_IAP);
			DebugUtils.Log("=====store=======>OnItemPurchased : a_ProductId = " + tempProductId_IAP + " : a_DidSucceed = " + tempDidSucceed_IAP + " : a_Error = " + tempError_IAP, 0, DebugCategory.ALL);
			
			if (tempDidSucceed_IAP)
			{
				if (tempProductId_IAP == "50500_1")
				{
					DebugUtils.Log("======OVERS_20============", 0, DebugCategory.ALL);
					PlayerPrefs.SetInt("QuickMatchMode_20",1);
					Debug.Log("-----------------"+m_CurrentSelectedOvers.m_NumberOfOver);
					CheckforIAP ();
					Singleton<IXVANIAEventPost>.Instance.PostPaymentInfo("QuickMatch_20","1", tempIAProduct_IAP.price, tempIAProduct_IAP.currencyCode, "Quick_Match_mode");
					Singleton<CKochavaEventPost>.Instance.PostPaymentInfo("QuickMatch_20","1", tempIAProduct_IAP.priceForAnalytics, tempIAProduct_IAP.currencyCode, "Quick_Match_mode");
				}
				else if (tempProductId_IAP == "50100_1")
				{
					DebugUtils.Log("======OVERS_2============", 0, DebugCategory.ALL);
					PlayerPrefs.SetInt("QuickMatchMode_2",1);
					Debug.Log("-----------------"+m_CurrentSelectedOvers.m_NumberOfOver);
					CheckforIAP ();
					Singleton<IXVANIAEventPost>.Instance.PostPaymentInfo("QuickMatch_2","1", tempIAProduct_IAP.price, tempIAProduct_IAP.currencyCode, "Quick_Match_mode");
					Singleton<CKochavaEventPost>.Instance.PostPaymentInfo("QuickMatch_2","1", tempIAProduct_IAP.priceForAnalytics, tempIAProduct_IAP.currencyCode, "Quick_Match_mode");
				}
				else if (tempProductId_IAP == "50200_1")
				{
					DebugUtils.Log("======OVERS_5============", 0, DebugCategory.ALL);
					PlayerPrefs.SetInt("QuickMatchMode_5",1);
					Debug.Log("-----------------"+m_CurrentSelectedOvers.m_NumberOfOver);
					CheckforIAP ();
					Singleton<IXVANIAEventPost>.Instance.PostPaymentInfo("QuickMatch_5","1", tempIAProduct_IAP.price, tempIAProduct_IAP.currencyCode, "Quick_Match_mode");
					Singleton<CKochavaEventPost>.Instance.PostPaymentInfo("QuickMatch_5","1", tempIAProduct_IAP.priceForAnalytics, tempIAProduct_IAP.currencyCode, "Quick_Match_mode");
				}
			}
		}
		catch(Exception ex)
		{
			Debug.Log("----------ERROR----------"+ex.StackTrace);
		}
	}
}
