/*
 * Runs the multiplayer squad picker, where the player chooses exactly eleven inventory cards
 * before a challenge match. SetUpTopBar triggers LoadPageData, which reloads the saved placeholder
 * ids from PlayerPrefs and rebuilds the card grid. LoadCards then ticks saved cards through
 * IdSelected, which routes to AddPlayerToList or RemoveFromList. Those keep m_TotalPlayerCount,
 * playerDict, m_ListOfSelectedTeamCards and the batting, bowling and fielding totals in step.
 * DisplayTeamStrength publishes batting plus bowling to CGameSettings and the top bar.
 * MultiplayerPlayClick saves the squad, starts the match, charges the match fee and posts
 * analytics; OnStop clears the selection state.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using System;
using System.Text;

public class CMultiplayerTeamSelectPage : CUIPage
{
	/// <summary>
	/// Assigned in OnStart, so it points at the page instance that was started most recently.
	/// </summary>
	public static CMultiplayerTeamSelectPage Instance = null;
	/// <summary>
	/// Passed to GameFSM.MultiplayerPlayClick as the stadium when a match starts.
	/// </summary>
	public int m_stadiumID = 1;
	/// <summary>
	/// Set to 60001 in OnStart; SubtractStats compares each card's m_TeamId against it.
	/// </summary>
	private int userTeamID;
	public CTopBarScript m_TopBarScriptScript;
	public UILabel m_PlayersSelected;
	public TweenColor m_PlayersSelectedTween;

	public UILabel m_LableBattingProgress;
	public UILabel m_LableBowlingProgress;
	public UILabel m_LableFieldingProgress;

	public UIProgressBar m_BattingProgressBar;
	public UIProgressBar m_BowlingProgressBar;
	public UIProgressBar m_FieldingProgressBar;

	public UIGrid m_CardsGrid;
	public GameObject m_CardsGridElement;
	public List<CCardData> m_ListCardDetails;
	public List<CCardData> m_ListOfSelectedTeamCards;
	/// <summary>
	/// Squad size: the add cap, the value required before play, and the number of PlayerPrefs slots
	/// read at load.
	/// </summary>
	private int m_MaxPlayersCount = 11;
	/// <summary>
	/// Number of currently ticked cards; kept between 0 and m_MaxPlayersCount by the add and remove
	/// paths.
	/// </summary>
	private int m_TotalPlayerCount;

	/// <summary>
	/// Running sums of card attributes for the ticked cards, shown in the three progress labels.
	/// </summary>
	private int a_TeamBattingPower;
	private int a_TeamBowlingPower;
	private int a_TeamFieldingPower;

	public GameObject m_AvtivePlayButton;
	public AnimatedButton m_AvtivePlayButtonScript;
	public GameObject m_BackButton;

	public UILabel m_InstructionText;

	private string m_DefaultInstructionText = string.Empty;
	/// <summary>
	/// Placeholder ids of cards to re-tick; filled from PlayerPrefs and kept in sync as cards are
	/// added or removed.
	/// </summary>
	private List<long> m_PreviousSelectedCardsList;
	public static CMultiplayerTeamSelectPage m_WTTeamSelectInstance;
	/// <summary>
	/// Sorted inventory used to build the grid; SavePreviousSelectedCards and
	/// ResetCardSelectionOnBack read it later.
	/// </summary>
	private List<CInventoryItem> lstInventoryItems;
	public InfiniteListPopulator m_InfiniteListPopulatorInstance;
	public GameObject m_InfiniteScroller;
	public UILabel m_myTeamStrengthWorldSelect;
	public UILabel m_LableTeamStrengthProgress;
	public UISprite m_myTeamStrengthIconWorldSelect;
	static bool isChangeTeam;

	/// <summary>
	/// Maps an inventory placeholder id to the player id of each ticked card; handed to the match
	/// start and saved to PlayerPrefs.
	/// </summary>
	public Dictionary<long, long> playerDict = new Dictionary<long, long>();
	public Dictionary<long, long> OpponentDict = new Dictionary<long, long>();
	#region CUIPage overrides

	public CMultiplayerTeamSelectPage () {}

	public override void Initialize ()
	{	
		base.Initialize();
		m_PageId = CUIPage.EUIPageId.MULTIPLAYER_TEAM_SELECT_PAGE;
	}

	protected override void OnStart ()
	{
		base.OnStart ();
		// Forces a collection as the page opens, after the page it replaces has been released.
		System.GC.Collect();
		Instance = this;
		if(playerDict!=null)
		{
			playerDict.Clear();
		}
		if(lstInventoryItems == null)
		{
			lstInventoryItems = new List<CInventoryItem>();
		}
		m_DefaultInstructionText = string.Empty;
		// Always true after the line above, so the label's current text is captured as the default
		// each time the page starts; OnStop writes it back.
		if(m_DefaultInstructionText == string.Empty)
		{
			m_DefaultInstructionText = m_InstructionText.text;
		}
		DebugUtils.Log ("OnStart CALLED :: DEFAULT TEXT =  " + m_DefaultInstructionText);

		userTeamID = 60001;
		// Runs before any card is loaded, so the count is 0 and the strength widgets are hidden.
		DisplayTeamStrength();
		isChangeTeam = false;
	}

	protected override void OnStop ()
	{
		base.OnStop ();
		m_InstructionText.text = m_DefaultInstructionText;
		// Untick all cards before playerDict is cleared below, so the inventory flags and the list
		// ticks are reset as well.
		ResetCardSelectionOnBack();
		if(playerDict!=null)
		{
			playerDict.Clear();
		}

		// Unloads assets no longer referenced once the destroyed grid cards are gone, then
		// collects.
		Resources.UnloadUnusedAssets();
		System.GC.Collect();
	}
	
	#region START::WORLD TOUR TEAM SELECT FUNCTIONS
	public void SetSelectedTeamListener (Action aListener)
	{
	}

	public void SetWorlTourPlayListener (Action aListener)
	{
		
	}
	#endregion END::WORLD TOUR TEAM SELECT FUNCTIONS


	public void SetUpTopBar()
	{
		DebugUtils.Log ("SetUpTopBar called"); 
		// Second static reference to this page, set when the top bar is built.
		m_WTTeamSelectInstance = this;
		if(m_TopBarScriptScript != null)
		{
			m_TopBarScriptScript.UpdateTopBar(true);			
		}
		// Builds the grid and the selection before the play and back buttons are shown.
		LoadPageData ();

			m_AvtivePlayButton.SetActive(true);
			m_AvtivePlayButtonScript.enabled = true;

			NGUITools.SetActiveSelf(m_BackButton,true);

		if(CGameFSM.Instance.FTUEManager.GetStatus() == CFTUEManager.eFTUEStatus.MainMenuWorldCupMatch)
		{
		}
	}

	void LoadPageData()
	{	
		DebugUtils.Log ("LoadPageData called"); 
		// The list is reused across visits; clearing it stops ids from an earlier visit from
		// adding to those just loaded.
		if(m_PreviousSelectedCardsList == null)
		{	
			m_PreviousSelectedCardsList = new List<long>();
		}
		else
		{
			m_PreviousSelectedCardsList.Clear();
		}
		// Must run before ClearAndLoadCardDetails, because LoadCards uses this list to decide
		// which cards to tick.
		LoadPreviousSelectedCards ();
		m_TotalPlayerCount = 0;
		// ClearAndLoadCardDetails sets this back to 0 before any card is added, so the count
		// starts from zero either way.
		m_TotalPlayerCount = m_MaxPlayersCount - m_TotalPlayerCount;
		m_InstructionText.text = string.Empty;
		m_InstructionText.text = string.Empty;

		ClearAndLoadCardDetails ();
		UpdateSelectionDetails ();
	}

	/// <summary>
	/// Tears down the previous grid and resets every counter and label to 0 before LoadCards
	/// re-adds and re-ticks cards, so totals are never added twice.
	/// </summary>
	void ClearAndLoadCardDetails()
	{
		DebugUtils.Log ("ClearAndLoadCardDetails called"); 
		BetterList<Transform> CardsGrid_ChildList = new BetterList<Transform>();
		// GetChildList returns its own list, so the BetterList created on the line above is simply
		// replaced.
		CardsGrid_ChildList = m_CardsGrid.GetChildList ();
		foreach(Transform t in CardsGrid_ChildList)
		{
			NGUITools.Destroy (t.gameObject);
		}
		if(m_ListCardDetails !=null)
		{
			m_ListCardDetails.Clear ();
		}
		m_TotalPlayerCount = 0;
		a_TeamBattingPower = 0;
		a_TeamBowlingPower = 0;
		a_TeamFieldingPower = 0;
		m_LableBattingProgress.text = a_TeamBattingPower.ToString();
		m_LableBowlingProgress.text = a_TeamBowlingPower.ToString();
		m_LableFieldingProgress.text = a_TeamFieldingPower.ToString();
		// Set to null so LoadCards allocates a new list; the grid children it referenced were
		// destroyed above.
		m_ListCardDetails = null;
		m_ListOfSelectedTeamCards = new List<CCardData>(); 
		LoadCards();
	}

	/// <summary>
	/// Builds one grid card per inventory item whose m_process is 0, in sorted order, then re-ticks
	/// saved cards. Cards being processed get no grid entry, so cardsCount indexes
	/// m_ListCardDetails while d indexes the inventory.
	/// </summary>
	void LoadCards()
	{
		DebugUtils.Log ("LoadCards called"); 
		int cardsCount = 0 ;
		lstInventoryItems = Singleton<CUserInventory>.Instance.GetUserInventoryList(CUserInventory.CardFilter.NonProcessingCard, -1L,-1);
		if(lstInventoryItems!=null)
		{
			lstInventoryItems = SortInventoryCards(lstInventoryItems);
			
			if(m_ListCardDetails == null)
			{
				m_ListCardDetails = new List<CCardData>(); 
			}
			
			// When no ids were saved, every card is offered for selection; AddPlayerToList stops
			// at 11, so the first 11 eligible cards in sorted order get ticked. With 20 cards,
			// that means the 11 of highest tier.
			bool useSavedIds = m_PreviousSelectedCardsList != null && m_PreviousSelectedCardsList.Count > 0;
			for(int d = 0 ; d <lstInventoryItems.Count;d++)
			{
				if(lstInventoryItems[d].m_process == 0 )
				{
					m_ListCardDetails.Add(NGUITools.AddChild (m_CardsGrid.gameObject, m_CardsGridElement).GetComponent<CCardData>());
					m_ListCardDetails[cardsCount].SetDataToCard(lstInventoryItems[d].m_Player,lstInventoryItems[d].m_PlaceHolderId);
					CCardCDMHandler cardHandler = (CCardCDMHandler)m_ListCardDetails[cardsCount].gameObject.GetComponent<CCardCDMHandler>();
					if(cardHandler !=null)
					{	
						cardHandler.setInventoryItem(lstInventoryItems[d], null);
						cardHandler.ShowProcessing(lstInventoryItems[d].m_process);	
						// Each saved card (or every card when none are saved) is marked as the selected
						// card and then run through IdSelected. For this reason the handler must be set before the call.
						if(!useSavedIds || m_PreviousSelectedCardsList.Contains(lstInventoryItems[d].m_PlaceHolderId))
						{
							cardHandler.OnSelectedThis();
							IdSelected(m_ListCardDetails[cardsCount].getPlayerData());
						}
					}
					cardsCount++;
				}
			}
			
			
			// Passes the full inventory and the saved ids to the scrolling list, which shows the
			// same selection.
			if(m_PreviousSelectedCardsList != null)
			{
				int tmpCont = m_PreviousSelectedCardsList.Count;
				if(m_InfiniteListPopulatorInstance !=null)
				{
					m_InfiniteListPopulatorInstance.CreateCardList(lstInventoryItems,m_PreviousSelectedCardsList);
				}
			}
		}
	}
	
	/// <summary>
	/// Bubble-sorts the given list in place by ascending m_Player.m_Tier, then reverses it, so the
	/// highest tier comes first. Tiers [2,5,1] become [1,2,5] and then [5,2,1]. Because the sort is
	/// stable and then reversed, cards of equal tier end up in the reverse of their inventory
	/// order. The returned list is the same object that was passed in.
	/// </summary>
	private List<CInventoryItem> SortInventoryCards(List<CInventoryItem> a_ListOfIteams)
	{
		CInventoryItem tmp = null;
		List<CInventoryItem> tmpListOfIteams = a_ListOfIteams ;
		for(int i=0; i<tmpListOfIteams.Count; i++)
		{
			for(int j=0; j<tmpListOfIteams.Count-1; j++)
			{
				if(tmpListOfIteams[j].m_Player.m_Tier > tmpListOfIteams[j+1].m_Player.m_Tier)
				{
					tmp = tmpListOfIteams[j+1];
					tmpListOfIteams[j+1] = tmpListOfIteams[j];
					tmpListOfIteams[j] = tmp;
				}
			}
		}
		tmpListOfIteams.Reverse();
		return tmpListOfIteams;
	}

	/// <summary>
	/// Hides the buy button on each grid card and wires its click to PlayerCardSelected, then
	/// re-applies saved selections.
	/// </summary>
	void UpdateCardUIDetails () 
	{
		DebugUtils.Log ("UpdateCardUIDetails called"); 
		int i = 0;
		foreach(CCardData card in m_ListCardDetails)
		{
			card.EnableBuyButton(false);
			EventDelegate tmpDelegate3 = new EventDelegate(this, "PlayerCardSelected");
			// The NGUI parameter reads the card's p_ThisCardData member each time the delegate
			// fires, so each card passes its own data.
			tmpDelegate3.parameters[0] = new EventDelegate.Parameter (card, "p_ThisCardData");
			card.AddEventDelegate(tmpDelegate3);
			i++;
		}
		//SELECT PREVIOUSLY SELECTED CARDS
		SetPreviousSelectedCards ();
	}

	public void PlayerCardSelected(CCardData a_CardData)
	{
	}

	public static bool IsChangeTeam
	{
		get{return isChangeTeam;}
		set{isChangeTeam = value ;}
	}

	/// <summary>
	/// Toggles the card held in CCardCDMHandler.selectedCard, not the card given as the argument.
	/// It looks up the selected card's player id among playerDict's values. On a match with the
	/// tick showing it removes that entry, using the placeholder key it found, which can differ
	/// from the selected card's placeholder. On no match it adds the card. When nothing is selected
	/// yet, it adds only if the card's tick is off.
	/// </summary>
	public void IdSelected(CPlayerData a_Player)
	{
		List<long> keys  = new List<long>() ;
		List<long> values = new List<long>() ;
		CCardData a_cardData = null;
		long selectedItemPlaceHolderId = -1;
		long selectedItemPlayerId = -1;
		if(CCardCDMHandler.selectedCard !=null)
		{
			a_cardData = CCardCDMHandler.selectedCard.m_carddata;
			selectedItemPlaceHolderId = CCardCDMHandler.selectedCard.getInventoryItem().m_PlaceHolderId;
			selectedItemPlayerId = CCardCDMHandler.selectedCard.m_carddata.getPlayerData().m_Id;
			// Keys and values are copied in the same enumeration order, so index i in both lists
			// describes the same dictionary entry.
			keys = playerDict.Keys.ToList();
			values = playerDict.Values.ToList();
			
		}
		if(a_cardData == null)
		{	
			DebugUtils.Log("Selected data is null", 8, DebugCategory.ALL);
			return;
		}
		
		bool exists = false;	
		long removedIteamPlaceHolderId = -1;
		long removedIteamPlayerId = -1;
		if(values.Count >0)
		{	
			for(int i = 0 ; i < values.Count ; i++)
			{
				if(values[i]==CCardCDMHandler.selectedCard.getInventoryItem().m_Player.m_Id)
				{
					removedIteamPlayerId = values[i];
					removedIteamPlaceHolderId = keys[i];
					exists = true;
					break;
				}
			}
			
			
			if(exists)
			{
				if(a_cardData.m_TickMark.activeSelf && a_cardData !=null)
				{
					RemoveFromList(a_cardData,removedIteamPlaceHolderId ,removedIteamPlayerId);
				}
			}
			else
			if(a_cardData !=null)
			{
				AddPlayerToList(a_cardData,selectedItemPlaceHolderId,selectedItemPlayerId);
			}
			
		}
		else
		{
			if(!a_cardData.m_TickMark.activeSelf)
			{
				AddPlayerToList(a_cardData,selectedItemPlaceHolderId,selectedItemPlayerId);
			}
		}	
	}
	
	/// <summary>
	/// Ticks the card and records it only while fewer than 11 are selected; a twelfth pick changes
	/// nothing but still refreshes the counter label.
	/// </summary>
	void AddPlayerToList(CCardData a_Card,long a_place,long a_id)
	{
	
		if(m_TotalPlayerCount < m_MaxPlayersCount)
		{
			m_TotalPlayerCount++;
			a_Card.m_TickMark.SetActive(true);
			a_Card.getPlayerData().IsThisCardSelected = true;
			AddToSelectionList(a_Card,a_place,a_id);
		}
		UpdateSelectionDetails ();
	}
	

	void UpdateSelectionDetails()
	{
		DebugUtils.Log ("UpdateSelectionDetails called"); 
		m_PlayersSelected.color = Color.white;
		// Shows the count against the maximum, for example "7 / 11"; it also sets the colour back
		// to white after the warning tween.
		m_PlayersSelected.text = string.Format ("{0} / {1}",m_TotalPlayerCount,m_MaxPlayersCount);
	}
	
	/// <summary>
	/// Records a newly ticked card in the selected list, in playerDict and in the saved-id list,
	/// then adds its attributes to the totals. A placeholder id already in playerDict is logged and
	/// not added again, but the card is still appended and its stats still counted.
	/// </summary>
	void AddToSelectionList(CCardData a_Card,long a_placeHolder,long a_id)
	{
		// add to list
		m_ListOfSelectedTeamCards.Add (a_Card);
		
		if(!playerDict.ContainsKey(a_placeHolder))
		{	
			playerDict.Add(a_placeHolder,a_id);
		}
		else
		{
			DebugUtils.Log("place holder id already exists "+a_placeHolder, 8, DebugCategory.ALL);
		}
		if(!m_PreviousSelectedCardsList.Contains(a_Card.PlaceHolderId))
		{
			m_PreviousSelectedCardsList.Add(a_Card.PlaceHolderId);
		}
		AddStats(a_Card);
	}
	
	/// <summary>
	/// Undoes AddToSelectionList. All of it runs only when the scrolling list exists, because that
	/// list is told first to drop the placeholder. The count is kept from going below 0.
	/// </summary>
	void RemoveFromList(CCardData a_Card,long a_placeHolderId,long a_Id)
	{
		if(m_InfiniteListPopulatorInstance !=null)
		{	
			m_InfiniteListPopulatorInstance.Remove(a_placeHolderId);
			if(a_Card != null)
			{
				if(m_TotalPlayerCount >0)
				{
					m_TotalPlayerCount--;
				}
				a_Card.m_TickMark.SetActive(false);
				a_Card.getPlayerData().IsThisCardSelected = false;
				SubtractStats( a_Card );
				
				if(m_ListOfSelectedTeamCards != null)
				{
					m_ListOfSelectedTeamCards.Remove (a_Card);
					playerDict.Remove(a_placeHolderId);
				}
				if(m_PreviousSelectedCardsList != null)
				{
					m_PreviousSelectedCardsList.Remove(a_Card.PlaceHolderId);
					// The scrolling list gets the trimmed id list so its ticks match the grid.
					m_InfiniteListPopulatorInstance.SetPreviousSelectedList(m_PreviousSelectedCardsList);
				}
			}
			UpdateSelectionDetails();		
		}
	}

	/// <summary>
	/// Callback for the popup page opened in MultiplayerPlayClick; it expects the page it is given
	/// to be a CGenericPopupPage.
	/// </summary>
	private void ShowNetworkLostPopup(CUIPage aPage)
	{
		CGenericPopupPage l_GenericPu = aPage as CGenericPopupPage;
		l_GenericPu.ShowPopUp ("You are not connected to Internet. Kindly Check your internet Connection", 
		                       CGenericPopupPage.eMessageType.Error, 
		                       "Network Lost", 
		                       CGenericPopupPage.EPopupId.Popup3, 
		                       CGenericPopupPage.EPopupType.Other);    //INTERNET	

	}

	public void MultiplayerPlayClick()
	{
		//Multiplayer play click
		if(Singleton<NetworkManager>.Instance.IsOnline)
		{
			// Range with int arguments excludes the upper bound, so the id is 1 to 13; it is
			// converted to a string and back to an int at the call below.
			string id = UnityEngine.Random.Range(1, 14).ToString();
			// Play is only allowed with exactly 11 selected; otherwise the counter label's colour
			// tween runs as a warning.
			if( m_TotalPlayerCount == m_MaxPlayersCount )
			{
				// Saves the squad before the match starts, so the same cards are ticked on the
				// next visit.
				SavePreviousSelectedCards();
				GameFSM.MultiplayerPlayClick(userTeamID,Int32.Parse (id),m_stadiumID,CGameSettings.MultiplayerMaxOvers,playerDict,CMultiplayerPage.OpponentCurrentScore);
				CGameFSM.Instance.TossPlayerSelectedBattingCallback();
				
				//Deducting the versus fee from the user profile instantly on challenge
				Singleton<CUserInventory>.Instance.UserProfile.DeductDust(CMultiplayerPage.Instance.MatchFee);
				Singleton<StorageManager>.Instance.UpdateCommonCollection(LoadUpdateNetworkCall.UpdateUserProfile);
				Singleton<IXVANIAEventPost>.Instance.PostInAppCurrencyInfo(
					"silver", CMultiplayerPage.Instance.MatchFee.ToString(), 
				    Singleton<UserManager>.Instance.UserName+"_"+CMultiplayerLeaderboard.m_UserRank, 
					"durable", "mp_challenge", ""+Singleton<CUserInventory>.Instance.UserProfile.Dust,
					CCurrentLeagueInformation.Instance.MTournamentID, 0, 
					CMultiplayerPage.Instance.OpponentName+"_"+CMultiplayerPage.Instance.OpponentRank, "1", "");
				// Builds an analytics string: the user name, then id and level+1 for each own
				// card, then for each opponent card, then the opponent name. For example
				// "name_101_3_205_1_..._rival".
				string tmpStr = Singleton<UserManager>.Instance.UserName ;
				for (int i = 0; i < m_ListOfSelectedTeamCards.Count; i++) {
					CPlayerData p =  m_ListOfSelectedTeamCards.ElementAt(i).getPlayerData();
					tmpStr = tmpStr  + "_"+ p.m_Id+"_"+(p.CurrentLevel+1);
				}
				for (int i = 0; i < CMultiplayerPage.Instance.M_OpponentPlayerCard.Count; i++) {
					CPlayerData p =  CMultiplayerPage.Instance.M_OpponentPlayerCard.ElementAt(i).getPlayerData();
					tmpStr = tmpStr  + "_"+ p.m_Id+"_"+(p.CurrentLevel+1);
				}
				tmpStr =tmpStr + "_"+ CMultiplayerPage.Instance.OpponentName;
				if(CMultiplayerPage.Instance.IsChallangeFromViewChallangePage)
				{
					Singleton<IXVANIAEventPost>.Instance.PostGameActions(
						"mp_challenge", "view_challenge_play", 
						CMultiplayerPage.Instance.M_OpponentXpLevel.ToString(),					                   
						tmpStr, 
						CMultiplayerPage.Instance.OpponentRank.ToString(), //userLevelInfoID
						""+0); //duration
					
				}
				else
				{
					Singleton<IXVANIAEventPost>.Instance.PostGameActions(
						"mp_challenge", "play",  
						CMultiplayerPage.Instance.M_OpponentXpLevel.ToString(),					                   
						tmpStr, 
						CMultiplayerPage.Instance.OpponentRank.ToString(), //userLevelInfoID
						""+0); //duration
					
				}
				
				//UPLOAD MY TEAM INFO ON SERVER
				Singleton<CUploadMyTeamInfoOnServer>.Instance.UploadDataToServer(false);
			}
			else
			{
				m_PlayersSelectedTween.Play();
			}
		}else
		{
			CObjectBehaviourSingleton<CUIManager>.Instance.AddPage(CUIPage.EUIPageId.GENERIC_POPUP, ShowNetworkLostPopup);		
		}
	}
	//End multiplayer
	public void ResetLabelColor(TweenColor a_labelColorToReset)
	{
		// Runs the warning colour tween backwards, returning the label to its starting colour.
		a_labelColorToReset.PlayReverse();	
	}
	
	
	/// <summary>
	/// Player types 0, 2 and 3 add the sum of four batting attributes, and type 1 adds four bowling
	/// attributes; every card adds four fielding attributes. A batsman with batting [10,20,30,40]
	/// adds 100 to batting power.
	/// </summary>
	void AddStats(CCardData a_Card)
	{
		if(a_Card.getPlayerData().CurrentPlayerType == 0 ||     //CARDS.BAN_CARDS.“ALL-ROUNDER” ||
		   a_Card.getPlayerData().CurrentPlayerType == 2 ||     //CARDS.BAN_CARDS.“Batsman” ||
		   a_Card.getPlayerData().CurrentPlayerType == 3)       //CARDS.BAN_CARDS.WICKETKEEPERBAT)
		{
			a_TeamBattingPower +=  (a_Card. m_BattAttributes[0] + a_Card. m_BattAttributes[1] + a_Card. m_BattAttributes[2]+ a_Card. m_BattAttributes[3]);
		}
		else if(a_Card.getPlayerData().CurrentPlayerType == 1)  //CARDS.BAN_CARDS.“Bowler”
		{
			a_TeamBowlingPower += (a_Card. m_BowlAttributes[0] + a_Card. m_BowlAttributes[1]+ a_Card. m_BowlAttributes[2]+ a_Card. m_BowlAttributes[3]);
		}
		a_TeamFieldingPower +=  (a_Card. m_FieldAttributes[0] + a_Card. m_FieldAttributes[1] + a_Card. m_FieldAttributes[2] + a_Card. m_FieldAttributes[3]);
		
		m_LableBattingProgress.text = a_TeamBattingPower.ToString();
		m_LableBowlingProgress.text = a_TeamBowlingPower.ToString();
		m_LableFieldingProgress.text = a_TeamFieldingPower.ToString();
		
		DisplayTeamStrength();
	}
	
	/// <summary>
	/// Reverses AddStats when a card is unticked, then refreshes the labels and the team strength.
	/// The branches test the card's team against userTeamID, and the fielding sum is taken away for
	/// every card.
	/// </summary>
	void SubtractStats(CCardData a_Card)
	{
		if(a_Card.getPlayerData().m_TeamId == userTeamID &&
		   a_Card.getPlayerData().CurrentPlayerType == 0 || ////CARDS.BAN_CARDS.“ALL-ROUNDER” ||
		   a_Card.getPlayerData().CurrentPlayerType == 2 ||     //CARDS.BAN_CARDS.“Batsman” ||
		   a_Card.getPlayerData().CurrentPlayerType == 3)       //CARDS.BAN_CARDS.WICKETKEEPERBAT)
		{
			a_TeamBattingPower -=  (a_Card. m_BattAttributes[0] + a_Card. m_BattAttributes[1] + a_Card. m_BattAttributes[2]+ a_Card. m_BattAttributes[3]);
		}
		else if(a_Card.getPlayerData().m_TeamId == userTeamID && 
		        a_Card.getPlayerData().CurrentPlayerType == 1)  //CARDS.BAN_CARDS.“Bowler”
		{
			a_TeamBowlingPower -=  (a_Card.m_BowlAttributes[0] + a_Card.m_BowlAttributes[1]+ a_Card.m_BowlAttributes[2]+ a_Card.m_BowlAttributes[3]);
		}
		
		//OPPONENNT 
		else if(a_Card.getPlayerData().m_TeamId != userTeamID && 
		        a_Card.getPlayerData().CurrentPlayerType == 0 || ////CARDS.BAN_CARDS.“ALL-ROUNDER” ||
		        a_Card.getPlayerData().CurrentPlayerType == 2 ||     //CARDS.BAN_CARDS.“Batsman” ||
		        a_Card.getPlayerData().CurrentPlayerType == 3)       //CARDS.BAN_CARDS.WICKETKEEPERBAT)
		{
			a_TeamBattingPower -=  (a_Card. m_BattAttributes[0] + a_Card. m_BattAttributes[1] + a_Card. m_BattAttributes[2]+ a_Card. m_BattAttributes[3]);
		}
		else if(a_Card.getPlayerData().m_TeamId != userTeamID && 
		        a_Card.getPlayerData().CurrentPlayerType == 1)  //CARDS.BAN_CARDS.“Bowler”
		{
			a_TeamBowlingPower -=  (a_Card.m_BowlAttributes[0] + a_Card.m_BowlAttributes[1]+ a_Card.m_BowlAttributes[2]+ a_Card.m_BowlAttributes[3]);
		}
		
		a_TeamFieldingPower -=  (a_Card. m_FieldAttributes[0] + a_Card. m_FieldAttributes[1] + a_Card. m_FieldAttributes[2] + a_Card. m_FieldAttributes[3]);
		
		m_LableBattingProgress.text = a_TeamBattingPower.ToString();
		m_LableBowlingProgress.text = a_TeamBowlingPower.ToString();
		m_LableFieldingProgress.text = a_TeamFieldingPower.ToString();
		
		DisplayTeamStrength();
	}
	
	public void OnCancleTour()
	{
		GameFSM.TeamSelectCancleTour();	
	}
	
	public void OnBackButtonPressed()
	{
		GameFSM.MultiplayerTeamSelectBack();
	}
	
	/// <summary>
	/// For each grid card, looks for its placeholder among the saved ids; a matched id is removed,
	/// so each saved id is used by one card only. The tmpCount check ends only the inner scan of
	/// the saved ids.
	/// </summary>
	void SetPreviousSelectedCards()
	{
		DebugUtils.Log("SetPreviousSelectedCards called", 8, DebugCategory.ALL); 
		int tmpCount = 0;
		foreach(CCardData card in m_ListCardDetails)
		{

			for(int j = 0; j<m_PreviousSelectedCardsList.Count; j++)
			{						
				if(card.PlaceHolderId == m_PreviousSelectedCardsList[j])
				{
					PlayerCardSelected(card);
					m_PreviousSelectedCardsList.RemoveAt(j);
					tmpCount++;
					break;
				}
				
				if(tmpCount == m_MaxPlayersCount)
					break;
			}
		}
	}

	/// <summary>
	/// Reads 11 PlayerPrefs slots, suffixed 0 to 10, and parses each non-empty one with long.Parse
	/// into the saved-id list. Empty slots are skipped, so a squad saved with fewer entries loads
	/// fewer ids.
	/// </summary>
	public void LoadPreviousSelectedCards()
	{	
		DebugUtils.Log("LoadPreviousSelectedCards called"); 
		for( int i = 0; i < m_MaxPlayersCount; i++)
		{
			string l_selectedCardsPlaceHolderIDString = PlayerPrefs.GetString("Selected_Player_Inventory_ID_For_Multiplayer" + i);
			long l_selectedCardsPlaceHolderLong = 0 ;
			if(!string.IsNullOrEmpty(l_selectedCardsPlaceHolderIDString))
			{
				l_selectedCardsPlaceHolderLong = long.Parse(l_selectedCardsPlaceHolderIDString);
				DebugUtils.Log("LoadPreviousSelectedCards called :: Player no :: " + i + " :::: tempLong ::: " + l_selectedCardsPlaceHolderLong, 8, DebugCategory.ALL);	
				m_PreviousSelectedCardsList.Add(l_selectedCardsPlaceHolderLong);
			}
		}
	}

	/// <summary>
	/// Writes each playerDict key found in the current inventory to the slot matching its position
	/// in the key list. A key with no inventory match leaves its slot as it was.
	/// </summary>
	public void SavePreviousSelectedCards()
	{			
		if(playerDict == null)
		{
			DebugUtils.Log("playerDict is null ");
			return;
		}
		
		List<long> keys = new List<long> ();
		List<long> values = new List<long> ();
		
		keys = playerDict.Keys.ToList();
		values = playerDict.Values.ToList();
		
		for(int i=0;i<keys.Count;i++)
		{
			for(int j=0;j<lstInventoryItems.Count;j++)
			{
				if(keys[i]==lstInventoryItems[j].m_PlaceHolderId)
				{
					PlayerPrefs.SetString("Selected_Player_Inventory_ID_For_Multiplayer"+i,keys[i].ToString());
				}
			}
		}
	}

	/// <summary>
	/// Ignored during the onboarding step where the squad is picked for the first match.
	/// </summary>
	public void OnTapAndHoldButton(int c_id)
	{
		//CHANGES ON FTUE WHERE TAP AND HOLD IS NOT ACTIVE UNTIL CINEMATIC COMES UP
		if(GameFSM.FTUEManager.TestConditions(CFTUEManager.eFTUEStatus.MainMenuWorldCupMatch, CFTUEManager.eFTUEState.WorldTourSelectTeamForMatch, CFTUEManager.eFTUEStateStatus.Executing))
			return;
		
		ShowPlayerDetailPopup(true);
	}

	/// <summary>
	/// True hides the scrolling card list behind the detail popup; false shows it again.
	/// </summary>
	void ShowPlayerDetailPopup(bool flag)
	{
		m_InfiniteScroller.SetActive(!flag);
	}

	public void OnCloseButtonClicked()
	{
		ShowPlayerDetailPopup(false);
	}

	
	public void OpenProfilePage()
	{
		if(GameFSM.FTUEManager.GetStatus() == CFTUEManager.eFTUEStatus.MainMenuWorldCupMatch)
			return;
		
		GameFSM.OpenProfilePageClicked();
	}
	
	public void CoinAddButtonClicked()
	{
		if(GameFSM.FTUEManager.GetStatus() == CFTUEManager.eFTUEStatus.MainMenuWorldCupMatch)
			return;
		
		// The target state, the game mode and the store's start page must all be set before
		// MainMenuCallBack runs the transition.
		GameFSM.m_stateEventCardDeckManagement = CGameState.StateEvents.STORE_STATE;
		GameFSM.CurrentGameMode = CGameFSM.EGameMode.Store;
				
		GameFSM.GetStateByTransitionEvent<CStoreState> (CGameState.StateEvents.STORE_STATE).SetDirectlyFor (CStoreState.StartPage.Gold);
		
		GameFSM.MainMenuCallBack ();
	}
	
	public void InventoryAddButtonClicked()
	{
		if(GameFSM.FTUEManager.GetStatus() == CFTUEManager.eFTUEStatus.MainMenuWorldCupMatch)
			return;
		
		GameFSM.m_stateEventCardDeckManagement = CGameState.StateEvents.STORE_STATE;
		GameFSM.CurrentGameMode = CGameFSM.EGameMode.Store;
		
		GameFSM.GetStateByTransitionEvent<CStoreState> (CGameState.StateEvents.STORE_STATE).SetDirectlyFor (CStoreState.StartPage.Inventory);
		
		GameFSM.MainMenuCallBack ();
	}

	//Added because the Series Name has DOMESTIC keyword...so that need to suppress
	public string CheckSeasonName(string a_SeasonName)
	{
		// Every occurrence is removed and nearby spaces remain, so "DOMESTIC CUP" becomes " CUP".
		string a_NameOfTour = a_SeasonName;
		
		if (a_SeasonName.Contains("DOMESTIC"))
		{
			a_NameOfTour = a_SeasonName.Replace ("DOMESTIC", string.Empty);
			return a_NameOfTour;
		}
		
		return a_NameOfTour;
	}

	void ResetCardSelectionOnBack()
	{
		List <CCardData> l_Cards = new List<CCardData>();
		// l_Cards refers to the same list as m_ListOfSelectedTeamCards; it is not a copy.
		l_Cards = m_ListOfSelectedTeamCards;
		for(int i = 0 ; i< l_Cards.Count ; i++)
		{
			PlayerCardSelected(l_Cards[i]);
		}
		// Clears the selected flag on every inventory player, including cards that never reached
		// the grid.
		for (int i = 0; i < lstInventoryItems.Count; i++) {

			lstInventoryItems[i].m_Player.IsThisCardSelected = false;
		}

		m_InfiniteListPopulatorInstance.ResetSelectionTickForWorldTourTeamSelect();
	}

	/// <summary>
	/// Adds a player's stats from its p_Current values instead of the card's attribute arrays.
	/// Bowlers (type 1) add three bowling values, every other type adds four batting values, and
	/// all add four fielding values. The count rises only while below 11, but the stats are always
	/// added.
	/// </summary>
	void PopulateDataForPreviousSelectedCards(CPlayerData a_PlayerData)
	{
		if (m_TotalPlayerCount < m_MaxPlayersCount)
		{
			m_TotalPlayerCount++;
		}

		if(a_PlayerData.CurrentPlayerType == 1)  //CARDS.BAN_CARDS.“Bowler”
		{
			a_TeamBowlingPower +=  (a_PlayerData.p_CurrentBowlingPower + a_PlayerData.p_CurrentBowlingAbility + a_PlayerData.p_CurrentBowlingAccuracy);
		}
		else //CARDS.BAN_CARDS.“ALL-ROUNDER” 
		{
			//CARDS.BAN_CARDS.“Batsman” ||   //CARDS.BAN_CARDS.WICKETKEEPERBAT)
			a_TeamBattingPower +=  (a_PlayerData.p_CurrentBattingPower + a_PlayerData.p_CurrentBattingAbility + a_PlayerData.p_CurrentBattingAccuracy +a_PlayerData.p_CurrentBattingElevation);			
		}
		a_TeamFieldingPower +=  (a_PlayerData.p_CurrentFieldingRunningSpeed + a_PlayerData.p_CurrentFieldingCatching + a_PlayerData.p_CurrentFieldingThrowing + a_PlayerData.p_CurrentFieldingDexterity);
		
		m_LableBattingProgress.text = a_TeamBattingPower.ToString();
		m_LableBowlingProgress.text = a_TeamBowlingPower.ToString();
		m_LableFieldingProgress.text = a_TeamFieldingPower.ToString();
		
		UpdateSelectionDetails();
		DisplayTeamStrength();
	}

	/// <summary>
	/// Team strength is batting plus bowling, with fielding left out: 300 batting and 200 bowling
	/// give 500. With no cards selected, the three strength widgets are hidden, but the value is
	/// still stored and copied into the before-boost setting.
	/// </summary>
	void DisplayTeamStrength()
	{
		if(m_TotalPlayerCount == 0)
		{
			m_LableTeamStrengthProgress.gameObject.SetActive(false);
			m_myTeamStrengthWorldSelect.gameObject.SetActive(false);
			m_myTeamStrengthIconWorldSelect.gameObject.SetActive(false);
			CGameSettings.m_MyTeamStrength = a_TeamBattingPower + a_TeamBowlingPower;
		}
		else
		{
			m_LableTeamStrengthProgress.gameObject.SetActive(true);
			m_myTeamStrengthWorldSelect.gameObject.SetActive(true);
			m_myTeamStrengthIconWorldSelect.gameObject.SetActive(true);
			CGameSettings.m_MyTeamStrength = a_TeamBattingPower + a_TeamBowlingPower;
			// The second argument to setTeamStrengthParamaters is always 0 here.
			CTeamStrengthManager.teamStrengthManager.setTeamStrengthParamaters (CGameSettings.m_MyTeamStrength, 0);
			m_LableTeamStrengthProgress.text = CGameSettings.m_MyTeamStrength.ToString();
			m_myTeamStrengthWorldSelect.text = CTeamStrengthManager.teamStrengthManager.getMyTeamStrengthLevel();
			m_myTeamStrengthIconWorldSelect.spriteName = CTeamStrengthManager.teamStrengthManager.getMyTeamStrengthIconName();
		}
		
		CGameSettings.m_MyTeamStrengthBeforeBoost = CGameSettings.m_MyTeamStrength;
		
		m_TopBarScriptScript.SetTopBarTeamStrength();
	}
	#endregion CUIPage overrides
}
