/*
 * Lets the player choose an eleven from their card inventory for the ongoing world tour fixture,
 * and starts the match once both quotas are filled. SetUpTopBar drives loading. LoadPageData
 * restores saved placeholder ids from PlayerPrefs and sets the home-country quota from the season.
 * ClearAndLoadCardDetails and LoadCards then rebuild the card grid, the infinite list, the
 * counters and the attribute totals. Card taps reach IdSelected, which reads the static
 * CCardCDMHandler.selectedCard and routes to AddPlayerToList or RemoveFromList; both keep
 * playerDict, the counters and the totals in step, then refresh the labels. WorldTourPlayClick
 * saves the squad, hands playerDict to GameFSM and posts analytics, and OnStop restores the
 * instruction label and clears the selection.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using System;

public class CWorldTourProgressionTeamSelectPage: CUIPage {
    /// <summary>
    /// Assigned in OnStart on every start, so it refers to the most recently started page.
    /// </summary>
    public static CWorldTourProgressionTeamSelectPage Instance;
    #region UI_VARIABLES

    public CTopBarScript m_TopBarScriptScript;

    public UILabel m_CountryName;
    public UILabel m_SelectedCountryPlayers;
    public UILabel m_WicketKeeperSelected;
    public UILabel m_PlayersSelected;

    public TweenColor m_SelectedCountryPlayersTween;
    public TweenColor m_WicketKeeperSelectedTween;
    public TweenColor m_PlayersSelectedTween;

    public UILabel m_LableBattingProgress;
    public UILabel m_LableBowlingProgress;
    public UILabel m_LableFieldingProgress;
    public UIProgressBar m_BattingProgressBar;
    public UIProgressBar m_BowlingProgressBar;
    public UIProgressBar m_FieldingProgressBar;

    /// <summary>
    /// Taken from the ongoing season in LoadPageData; WorldTourPlayClick reads its chosen opponent
    /// and its completed flag.
    /// </summary>
    CFixtures m_CurrentFixture;
    public UIGrid m_CardsGrid;
    public GameObject m_CardsGridElement;

    /// <summary>
    /// One card component per inventory item whose process state is None, created by LoadCards. It
    /// is set to null before each reload so LoadCards allocates a fresh list.
    /// </summary>
    public List<CCardData> m_ListCardDetails;
    /// <summary>
    /// Cards ticked during this visit: AddToSelectionList appends and RemoveFromList removes. The
    /// list is replaced with an empty one on each reload.
    /// </summary>
    public List<CCardData> m_ListOfSelectedTeamCards;
    /// <summary>
    /// Stadium and over count are passed unchanged to GameFSM.WorldTourPlayClick when the match
    /// starts.
    /// </summary>
    public int m_stadiumID = 1;
    public int m_NumberOfOver = 3;

    /// <summary>
    /// Counts season-team players that were placed in the other-team quota because the home quota
    /// was already full. RemoveFromList gives these back first, so the home count only drops once
    /// this reaches zero.
    /// </summary>
    int m_SameTeamPlayerOtherListCount = 0;
    /// <summary>
    /// Home-quota count, other-quota count and their total. The match starts only when the total
    /// equals m_MaxPlayersCount.
    /// </summary>
    int m_SameTeamPlayerCount = 0;
    int m_OtherTeamPlayerCount = 0;
    int m_TotalPlayerCount = 0;

    /// <summary>
    /// Running attribute sums for the selected players. AddStats and
    /// PopulateDataForPreviousSelectedCards raise them, SubtractStats lowers them, and
    /// ClearAndLoadCardDetails zeroes them.
    /// </summary>
    int a_TeamBattingPower = 0;
    int a_TeamBowlingPower = 0;
    int a_TeamFieldingPower = 0;

    public GameObject m_AvtivePlayButton;
    public AnimatedButton m_AvtivePlayButtonScript;
    public GameObject m_DeavtivePlayButton;

    /// <summary>
    /// These are defaults only. LoadPageData overwrites the home quota from season data and gives
    /// the other quota whatever remains of the eleven.
    /// </summary>
    int m_MaxSameTeamPlayer = 2;
    int m_MaxOtherTeamPlayer = 9;

    public GameObject m_BackButton;
    public UILabel m_InstructionText;

    int m_MaxPlayersCount = 11;
    /// <summary>
    /// Placeholder ids of cards picked on an earlier visit, read from PlayerPrefs. The list is
    /// trimmed in LoadCards, extended on each pick, and shrunk on each removal.
    /// </summary>
    List<long> m_PreviousSelectedCardsList;
    /// <summary>
    /// Maps placeholder id to player id for every selected card. This is the squad passed to
    /// GameFSM.WorldTourPlayClick, and the source that SavePreviousSelectedCards writes back.
    /// </summary>
    public Dictionary<long, long> playerDict = new Dictionary<long, long>();
    public GameObject m_PlayerDetailPopup;

    public static CWorldTourProgressionTeamSelectPage m_WTTeamSelectInstance;
    public GameObject m_ProfileButtonBg;
    public GameObject m_InvAddButton;
    public GameObject m_GoldAddButton;
    /// <summary>
    /// Base instruction text captured from the label in OnStart; LoadPageData appends the quota and
    /// season name to it.
    /// </summary>
    string m_DefaultInstructionText = string.Empty;

    public UILabel m_myTeamStrengthWorldSelect;
    public UILabel m_LableTeamStrengthProgress;
    public UISprite m_myTeamStrengthIconWorldSelect;
    #endregion

    public override void Initialize()
    {
        base.Initialize();
        m_PageId = EUIPageId.WORLD_TOUR_PROGRESSION_TEAM_SELECT_PAGE;
    }

    protected override void OnStart()
    {
        base.OnStart();
        GC.Collect();
        Instance = this;
        // Each visit starts with no selected players; OnStop clears the dictionary again on
        // leaving.
        if (playerDict != null) {
            playerDict.Clear();
        }

        if (lstInventoryItems == null) {
            lstInventoryItems = new List<CInventoryItem>();
        }
        // OnStop writes this value back to the label before the page closes, so reading the label
        // here returns the base text rather than one with a quota already appended.
        m_DefaultInstructionText = string.Empty;
        if(m_DefaultInstructionText == string.Empty)
        {
            m_DefaultInstructionText = m_InstructionText.text;
        }
        DebugUtils.Log("OnStart CALLED :: DEFAULT TEXT =  " + m_DefaultInstructionText);
        // Runs with the counters as they stand at start; when no player is counted it hides the
        // strength widgets.
        DisplayTeamStrength();
    }

    protected override void OnStop()
    {
        base.OnStop();

        // Restoring the label before leaving stops the next OnStart from capturing the appended
        // quota text as its base.
        m_InstructionText.text = m_DefaultInstructionText;
        // Clears the selected flag on every loaded inventory player and the infinite list's tick
        // marks, so a later visit shows only what LoadCards restores.
        ResetCardSelectionOnBack();
        if (playerDict != null) {
            playerDict.Clear();
        }
        Resources.UnloadUnusedAssets();
        GC.Collect();
    }

    /// <summary>
    /// Invoked at the very start of every IdSelected call, before the selected card is checked, so
    /// it fires even for taps that change nothing.
    /// </summary>
    Action m_SelectedTeamListner;
    public void SetSelectedTeamListener(Action aListener)
    {
        m_SelectedTeamListner = aListener;
    }

    /// <summary>
    /// Invoked by WorldTourPlayClick only when a full eleven is chosen, before the selection is
    /// saved and the match is started.
    /// </summary>
    Action m_WorldTourPlayAction;
    public void SetWorlTourPlayListener(Action aListener)
    {
        m_WorldTourPlayAction = aListener;
    }

    List<CInventoryItem> lstInventoryItems;

    #region LOAD CARDS
    /// <summary>
    /// Entry point that fills the page. It refreshes the top bar, loads all card and selection data
    /// through LoadPageData, then shows the active play button and the back button.
    /// </summary>
    public void SetUpTopBar()
    {
        DebugUtils.Log("SetUpTopBar called");
        m_WTTeamSelectInstance = this;
        if (m_TopBarScriptScript != null)
        {
            m_TopBarScriptScript.UpdateTopBar(true);
        }

        LoadPageData();
        m_AvtivePlayButton.SetActive(true);
        m_AvtivePlayButtonScript.enabled = true;
        m_DeavtivePlayButton.SetActive(false);
        NGUITools.SetActiveSelf(m_BackButton, true);
        //Hide profile page, inventory and shop button
        if (CGameFSM.Instance.FTUEManager.GetStatus() == CFTUEManager.eFTUEStatus.MainMenuWorldCupMatch)
        {
            // Reached only while the first-time flow is at the world cup match step. In that state
            // the profile button is disabled and both add buttons are hidden; OpenProfilePage,
            // CoinAddButtonClicked and InventoryAddButtonClicked also return early.
            if(m_ProfileButtonBg != null && m_ProfileButtonBg.GetComponent<UIButton>() != null)
            {
                m_ProfileButtonBg.GetComponent<UIButton>().enabled = false;
            }
            if (m_InvAddButton != null)
            {
                m_InvAddButton.SetActive(false);
            }
            if (m_GoldAddButton != null)
            {
                m_GoldAddButton.SetActive(false);
            }
        }
    }
    public InfiniteListPopulator m_InfiniteListPopulatorInstance;
    public GameObject m_InfiniteScroller;
    private void LoadPageData()
    {
        DebugUtils.Log("LoadPageData called");
        
        // The list is reused or created before LoadPreviousSelectedCards appends to it, so ids
        // from an earlier visit are not added twice.
        if(m_PreviousSelectedCardsList == null)
        {
            m_PreviousSelectedCardsList = new List<long>();
        }
        else
        {
            m_PreviousSelectedCardsList.Clear();
        }
        LoadPreviousSelectedCards();

        m_CurrentFixture = GameFSM.CurrentTourData.Tour.OnGoingSeason.OnGoingFixture;

        // The home quota comes from the season's match info and the other quota is the remainder
        // of m_MaxPlayersCount. For example, a requirement of 3 gives 3 home slots and 8 other
        // slots.
        m_MaxSameTeamPlayer = WorldTourMatchInfoData.Instance.GetNumbetOfPlayerRequireByCountryId(GameFSM.CurrentTourData.Tour.OnGoingSeason.m_iID).m_NumberOfPlayerRequire;
        m_MaxOtherTeamPlayer = m_MaxPlayersCount - m_MaxSameTeamPlayer;
        // CheckSeasonName strips "DOMESTIC" from the upper-cased season name before it is shown
        // here and in the instruction text.
        m_CountryName.text = string.Format("{0} PLAYERS", CheckSeasonName(GameFSM.CurrentTourData.Tour.OnGoingSeason.m_strSeasonName.ToUpper()));
        m_InstructionText.text = string.Empty;
        m_InstructionText.text = m_DefaultInstructionText + " " + m_MaxSameTeamPlayer.ToString() + " players from " + CheckSeasonName(GameFSM.CurrentTourData.Tour.OnGoingSeason.m_strSeasonName.ToUpper()) + ".";
        // This must follow the quota setup, because AddPlayerToList and
        // PopulateDataForPreviousSelectedCards compare against m_MaxSameTeamPlayer and
        // m_MaxOtherTeamPlayer while cards load.
        ClearAndLoadCardDetails();

        // Refreshes the count labels after loading, including the case where nothing was restored
        // and both counts read zero.
        UpdateSelectionDetails();
    }
    /// <summary>
    /// Clears and resets the local variables
    /// </summary>
    private void ClearAndLoadCardDetails()
    {
        DebugUtils.Log("ClearAndLoadCardDetails called");
        // Destroys every card object left in the grid from a previous load before new ones are
        // created.
        BetterList<Transform> gridChilds = new BetterList<Transform>();
        gridChilds = m_CardsGrid.GetChildList();
        foreach (Transform child in gridChilds)
        {
            NGUITools.Destroy(child.gameObject);
        }

        if (m_ListCardDetails != null)
        {
            m_ListCardDetails.Clear();
        }

        // Counters and stats restart at zero because LoadCards rebuilds them from the restored
        // selection. playerDict is not cleared here; OnStart and OnStop clear it.
        m_SameTeamPlayerOtherListCount = 0;
        m_SameTeamPlayerCount = 0;
        m_OtherTeamPlayerCount = 0;
        m_TotalPlayerCount = 0;
        a_TeamBattingPower = 0;
        a_TeamBowlingPower = 0;
        a_TeamFieldingPower = 0;
        m_LableBattingProgress.text = a_TeamBattingPower.ToString();
        m_LableBowlingProgress.text = a_TeamBowlingPower.ToString();
        m_LableFieldingProgress.text = a_TeamFieldingPower.ToString();

        m_ListCardDetails = null;
        m_ListOfSelectedTeamCards = new List<CCardData>();

        LoadCards();
    }

    private void LoadCards()
    {
        DebugUtils.Log("LoadCards called");
        int j = 0;

        // Only non-processing cards are requested, and the loop below still skips any item whose
        // m_process is not None.
        lstInventoryItems = Singleton<CUserInventory>.Instance.GetUserInventoryList(CUserInventory.CardFilter.NonProcessingCard);
        if (lstInventoryItems != null)
        {
            // Sorted in place with the highest tier first, so both the grid and the infinite list
            // follow tier order.
            lstInventoryItems = SortInventoryCards(lstInventoryItems);

            if (m_ListCardDetails == null)
            {
                m_ListCardDetails = new List<CCardData>();
            }


            // j indexes m_ListCardDetails separately from i, because skipped items create no card
            // and the two lists drift apart.
            for (int i = 0; i < lstInventoryItems.Count; i++)
            {

                if (lstInventoryItems[i].m_process == CUserInventory.CardProcessor.None)
                {
                    m_ListCardDetails.Add(NGUITools.AddChild(m_CardsGrid.gameObject, m_CardsGridElement).GetComponent<CCardData>());
                    m_ListCardDetails[j].SetDataToCard(lstInventoryItems[i].m_Player, lstInventoryItems[i].m_PlaceHolderId);
                    CCardCDMHandler cardHandler = m_ListCardDetails[j].gameObject.GetComponent<CCardCDMHandler>();
                    // When the new card has a handler, it is given its inventory item and then
                    // IdSelected runs. IdSelected works from CCardCDMHandler.selectedCard, not
                    // from the player passed in, and returns early if that is null.
                    if (cardHandler != null) {
                        cardHandler.setInventoryItem(lstInventoryItems[i], null);
                        cardHandler.ShowProcessing(lstInventoryItems[i].m_process);
                        cardHandler.OnSelectedThis();
                        IdSelected(m_ListCardDetails[j].getPlayerData());
                    }
                    j++; 
                }
            }
            
            if(m_PreviousSelectedCardsList != null)
            {
                int playerCountSameTeam = m_PreviousSelectedCardsList.Count;
                List<int> listIndexToBeRemoved = new List<int>();
                if (playerCountSameTeam > 0)
                {
                    // For each saved id, this looks for an inventory card with that placeholder
                    // whose player is not from the season's team. At most m_MaxSameTeamPlayer
                    // matching positions are collected, and those ids are dropped from the saved
                    // list.
                    for (int j2 = 0; j2 < playerCountSameTeam; j2++)
                    {
                        for (int j1 = 0; j1 < lstInventoryItems.Count; j1++)
                        {
                            if ((lstInventoryItems[j1].m_Player.m_TeamId != GameFSM.CurrentTourData.Tour.OnGoingSeason.m_iID)
                                &&
                                (lstInventoryItems[j1].m_PlaceHolderId == m_PreviousSelectedCardsList[j2])
                                && listIndexToBeRemoved.Count < m_MaxSameTeamPlayer)
                            {
                                listIndexToBeRemoved.Add(j2);
                                break;
                            }
                        }
                    }
                    if(listIndexToBeRemoved != null && listIndexToBeRemoved.Count > 0)
                    {
                        // Removal runs from the last collected position down, so positions still
                        // to be removed are not shifted by earlier removals.
                        for (int j3 = listIndexToBeRemoved.Count - 1; j3 >= 0; j3--)
                        {
                            m_PreviousSelectedCardsList.RemoveAt(listIndexToBeRemoved[j3]);
                        }
                    }
                }
                if (m_InfiniteListPopulatorInstance != null)
                {
                    // The infinite list receives the whole sorted inventory together with the
                    // saved ids that remain after trimming.
                    m_InfiniteListPopulatorInstance.CreateCardList(lstInventoryItems, m_PreviousSelectedCardsList);
                }
            }

            //Populates team statistics details based on the cards selected previously
            if (m_PreviousSelectedCardsList.Count > 0)
            {
                for (int n = 0; n < m_PreviousSelectedCardsList.Count; n++)
                {
                    for (int n1 = 0; n1 < lstInventoryItems.Count; n1++)
                    {
                        if (lstInventoryItems[n1].m_PlaceHolderId == m_PreviousSelectedCardsList[n]
                            && !playerDict.ContainsKey(lstInventoryItems[n1].m_PlaceHolderId))
                        {
                            playerDict.Add(lstInventoryItems[n1].m_PlaceHolderId, lstInventoryItems[n1].m_Player.m_Id);
                            PopulateDataForPreviousSelectedCards(lstInventoryItems[n1].m_Player);
                        }
                    }
                }
            }
        }
    }
    /// <summary>
    /// Sorts cards in the decreasing order of tiers
    /// </summary>
    /// <param name="a_ListOfIteams">List of items</param>
    private List<CInventoryItem> SortInventoryCards(List<CInventoryItem> a_ListOfIteams)
    {
        // A bubble sort puts tiers in ascending order, then Reverse makes them descending; the
        // caller's list itself is reordered and returned. Example: tiers 2, 3, 1 become 1, 2, 3
        // after the passes and 3, 2, 1 after Reverse. Cards of equal tier end in the reverse of
        // their starting order.
        CInventoryItem temp = null;
        List<CInventoryItem> tempList = a_ListOfIteams;
        for (int i = 0; i < tempList.Count; i++)
        {
            for (int tempStack = 0; tempStack < tempList.Count-1; tempStack++)
            {
                if (tempList[tempStack].m_Player.m_Tier > tempList[tempStack + 1].m_Player.m_Tier)
                {
                    temp = tempList[tempStack + 1];
                    tempList[tempStack + 1] = tempList[tempStack];
                    tempList[tempStack] = temp;
                } 
            }
        }
        tempList.Reverse();
        return tempList;
    }

   
    /// <summary>
    /// Hides each card's buy button and registers PlayerCardSelected as its tap handler, then
    /// matches cards against the saved ids.
    /// </summary>
    private void UpdateCardUIDetails()
    {
        DebugUtils.Log("UpdateCardUIDetails called");
        int count = 0;
        foreach (CCardData cardData in m_ListCardDetails)
        {
            cardData.EnableBuyButton(false);
            EventDelegate playerCardAddedActionDelegate = new EventDelegate(this, "PlayerCardSelected");
            // Binding parameters[0] to the card makes each delegate pass its own card as
            // PlayerCardSelected's single argument.
            playerCardAddedActionDelegate.parameters[0] = new EventDelegate.Parameter(cardData, "p_ThisCardData");
            cardData.AddEventDelegate(playerCardAddedActionDelegate);
            count++;
        }
        SetPreviousSelectedCards();
    }
    #endregion

    /// <summary>
    /// Event dispatcher from card clicked
    /// </summary>
    /// <param name="a_CardData">card data sent to this method</param>
    public void PlayerCardSelected(CCardData a_CardData)
    {
    }

    public void IdSelected(CPlayerData a_Player)
    {
        // The listener runs before any check, so it is notified even when no card is selected or
        // nothing changes.
        if (m_SelectedTeamListner != null)
        {
            m_SelectedTeamListner();
        }
        List<long> keysList = new List<long>();
        List<long> valuesList = new List<long>();
        CCardData cardData = null;
        long a_Id = -1;
        long a_placeHolderId = -1;
        // The tapped card, its placeholder id and its player id all come from the static
        // selectedCard; the dictionary is copied into parallel key and value lists for index
        // lookup.
        if (CCardCDMHandler.selectedCard != null)
        {
            cardData = CCardCDMHandler.selectedCard.m_carddata;
            a_placeHolderId = CCardCDMHandler.selectedCard.getInventoryItem().m_PlaceHolderId;
            a_Id = CCardCDMHandler.selectedCard.m_carddata.getPlayerData().m_Id;
            keysList = playerDict.Keys.ToList();
            valuesList = playerDict.Values.ToList();
        }
        if (cardData == null)
        {
            DebugUtils.Log("Selected data is null",LogMessageType.error);
            return;
        }
        bool flag = false;
        long p_Keytodelete = -1;
        long p_Valuetodelete = -1;

        // Searches the dictionary values for the tapped player's id. A match means the player is
        // already in the squad, and the matching key gives the placeholder to remove.
        if(valuesList.Count > 0)
        {
            for (int i = 0; i < valuesList.Count; i++)
            {
                if (valuesList[i] == CCardCDMHandler.selectedCard.getInventoryItem().m_Player.m_Id)
                {
                    p_Valuetodelete = valuesList[i];
                    p_Keytodelete = keysList[i];
                    flag = true;
                    break;
                }
            }

            // An already chosen card with its tick showing is removed. An already chosen card
            // without its tick changes nothing.
            if (flag)
            {
                if (cardData.m_TickMark.activeSelf && cardData != null)
                {

                    RemoveFromList(cardData, p_Keytodelete, p_Valuetodelete);
                }
            }
            else
            {
                // A player not yet in playerDict is offered to AddPlayerToList, which may still
                // reject it if the relevant quota is full.
                if (cardData != null)
                {
                    AddPlayerToList(cardData, a_placeHolderId, a_Id);
                }
            }
        }
        else
        {
            // With an empty dictionary, a card is added only if its tick mark is currently off.
            if (!cardData.m_TickMark.activeSelf)
            {
                AddPlayerToList(cardData, a_placeHolderId, a_Id);
            }
        }
    }

    private void AddPlayerToList(CCardData a_Card,long a_place,long a_id)
    {
        // Branches in order: a season-team player fills the home quota while it has room; once the
        // home quota is full, a season-team player takes an other-team slot and is also counted in
        // m_SameTeamPlayerOtherListCount; a player from any other team takes an other-team slot.
        // Example with quotas 2 and 9: the third home player gives counts 2/2 and 1/9. If every
        // quota is full, nothing is ticked or stored.
        if (a_Card.getPlayerData().m_TeamId == GameFSM.CurrentTourData.Tour.OnGoingSeason.m_iID && m_SameTeamPlayerCount != m_MaxSameTeamPlayer)
        {
            DebugUtils.Log(" ----- 1", LogMessageType.error);
            m_SameTeamPlayerCount++;
            m_TotalPlayerCount++;
            a_Card.m_TickMark.SetActive(true);
            a_Card.getPlayerData().IsThisCardSelected = true;
            AddToSelectionList(a_Card, a_place,a_id);
        }
        else if (a_Card.getPlayerData().m_TeamId == GameFSM.CurrentTourData.Tour.OnGoingSeason.m_iID && m_SameTeamPlayerCount == m_MaxSameTeamPlayer && m_OtherTeamPlayerCount != m_MaxOtherTeamPlayer)
        {
            DebugUtils.Log(" ----- 2", LogMessageType.error);
            m_SameTeamPlayerOtherListCount++;
            m_OtherTeamPlayerCount++;
            m_TotalPlayerCount++;
            a_Card.m_TickMark.SetActive(true);
            a_Card.getPlayerData().IsThisCardSelected = true;
            AddToSelectionList(a_Card, a_place,a_id);
        }
        else if (a_Card.getPlayerData().m_TeamId != GameFSM.CurrentTourData.Tour.OnGoingSeason.m_iID && m_OtherTeamPlayerCount != m_MaxOtherTeamPlayer)
        {
            DebugUtils.Log(" ----- 3", LogMessageType.error);
            m_OtherTeamPlayerCount++;
            m_TotalPlayerCount++;
            a_Card.m_TickMark.SetActive(true);
            a_Card.getPlayerData().IsThisCardSelected = true;
            AddToSelectionList(a_Card, a_place,a_id);
        }
        // The labels refresh even when no branch matched, so a rejected tap only resets the label
        // colours.
        UpdateSelectionDetails();
    }

    /// <summary>
    /// Updates the count selected and all UI
    /// </summary>
    private void UpdateSelectionDetails()
    {
        // Resetting to white clears any colour left by the warning tweens in WorldTourPlayClick.
        // Labels read "count / quota", for example "2 / 2" and "7 / 9".
        DebugUtils.Log("UpdateSelectionDetails called");
        m_SelectedCountryPlayers.color = Color.white;
        m_PlayersSelected.color = Color.white;
        m_SelectedCountryPlayers.text = string.Format("{0} / {1}", m_SameTeamPlayerCount, m_MaxSameTeamPlayer);
        m_PlayersSelected.text = string.Format("{0} / {1}", m_OtherTeamPlayerCount, m_MaxOtherTeamPlayer);
    }

    /// <summary>
    /// Adds to selected list
    /// </summary>
    private void AddToSelectionList(CCardData a_Card,long a_placeHolder,long a_id)
    {
        m_ListOfSelectedTeamCards.Add(a_Card);
        // A placeholder already in playerDict is logged and not re-added, but the card is still
        // appended to m_ListOfSelectedTeamCards and its stats are still added.
        if (!playerDict.ContainsKey(a_placeHolder))
        {
            playerDict.Add(a_placeHolder, a_id);
        }
        else
        {
            DebugUtils.Log("place holder id already exists " + a_placeHolder, LogMessageType.error) ;
        }
        // The saved-id list is kept in step with each pick, so the infinite list and a later save
        // both see the new card.
        m_PreviousSelectedCardsList.Add(a_Card.PlaceHolderId);
        AddStats(a_Card);
    }

    /// <summary>
    /// Removes card from list
    /// </summary>
    private void RemoveFromList(CCardData a_Card, long a_placeHolderId,long a_Id)
    {
        // All removal work, including the counter updates and the label refresh, happens only when
        // the infinite list exists.
        if (m_InfiniteListPopulatorInstance != null)
        {
            m_InfiniteListPopulatorInstance.Remove(a_placeHolderId);

            if (a_Card != null && GameFSM.CurrentTourData != null && GameFSM.CurrentTourData.Tour != null)
            {

                // Counters unwind in the reverse order of AddPlayerToList. A season-team player
                // first gives back an overflow slot while any remain; otherwise it lowers the home
                // count, or the other count if the home count is already zero. Example: home 2,
                // overflow 1, other 5 becomes home 2, overflow 0, other 4.
                if (a_Card.getPlayerData().m_TeamId == GameFSM.CurrentTourData.Tour.OnGoingSeason.m_iID
                    && m_SameTeamPlayerCount > 0
                    && m_SameTeamPlayerOtherListCount > 0)
                {
                    m_SameTeamPlayerOtherListCount--;
                    m_OtherTeamPlayerCount--;
                    m_TotalPlayerCount--;
                }
                else if (a_Card.getPlayerData().m_TeamId == GameFSM.CurrentTourData.Tour.OnGoingSeason.m_iID
                    && m_SameTeamPlayerCount > 0 && m_SameTeamPlayerOtherListCount == 0)
                {
                    m_SameTeamPlayerCount--;
                    m_TotalPlayerCount--;
                }
                else if (a_Card.getPlayerData().m_TeamId == GameFSM.CurrentTourData.Tour.OnGoingSeason.m_iID
                        && m_SameTeamPlayerCount == 0 && m_OtherTeamPlayerCount > 0)
                {
                    m_OtherTeamPlayerCount--;
                    m_TotalPlayerCount--;
                }
                else if (a_Card.getPlayerData().m_TeamId != GameFSM.CurrentTourData.Tour.OnGoingSeason.m_iID
                        && m_OtherTeamPlayerCount > 0)
                {
                    m_OtherTeamPlayerCount--;
                    m_TotalPlayerCount--;
                }
                a_Card.m_TickMark.SetActive(false);
                a_Card.getPlayerData().IsThisCardSelected = false;
                SubtractStats(a_Card);
                if (m_ListOfSelectedTeamCards != null)
                {
                    m_ListOfSelectedTeamCards.Remove(a_Card);
                    // playerDict loses the key only inside this check, alongside the selected-card
                    // list.
                    playerDict.Remove(a_placeHolderId);
                }
                if (m_PreviousSelectedCardsList != null)
                {
                    m_PreviousSelectedCardsList.Remove(a_Card.PlaceHolderId);
                    // The updated saved-id list is pushed to the infinite list so its ticks match
                    // the new selection.
                    m_InfiniteListPopulatorInstance.SetPreviousSelectedList(m_PreviousSelectedCardsList);
                }
            }
            UpdateSelectionDetails();
        }
        
    }

    /// <summary>
    /// Função que envia o sinal para iniciar a partida do time selecionado pelo jogador
    /// </summary>
    public void WorldTourPlayClick() 
    {
        CGameFSM.Instance.p_SoundManagerInstance.PlaySound(SoundType.old_button_over_effect, 1, 1);
        int teamId = 60001;
        int opponentId = 2;
        int opponentMatchId = -1;

        // When the fixture has a chosen opponent, its id and match id replace the defaults set
        // above.
        if (m_CurrentFixture.m_selectedOpponentTeam != null) {
            opponentId = m_CurrentFixture.m_selectedOpponentTeam.m_iID;
            opponentMatchId = m_CurrentFixture.m_selectedOpponentTeam.m_iMatchID;
        }

        // Only a full eleven starts the match; otherwise the colour tween plays on whichever quota
        // label is short, and ResetLabelColor can reverse it.
        if (m_TotalPlayerCount == m_MaxPlayersCount)
        {
            if (m_WorldTourPlayAction != null)
            {
                m_WorldTourPlayAction();
            }
            // The squad is saved before the match starts, so the next visit can restore it.
            SavePreviousSelectedCards();
            GameFSM.WorldTourPlayClick(teamId, opponentId, m_stadiumID, m_NumberOfOver, playerDict, opponentMatchId);

            // The opponent's strength is the sum of the current batting, bowling and fielding
            // strengths of every listed player, used only in the analytics detail below.
            CIGTeam oppTeam = GameFSM.TeamData.GetTeamByID(opponentId);
            int battingPower = 0, bowlingPower = 0, fieldingPower = 0, oppTeamStrength = 0; ;
            foreach (CTeamPlayer aPlayer in oppTeam.m_lstOfIDPlayer)
            {
                CPlayerData playerData = Singleton<CMasterTables>.Instance.GetPlayerDataById(aPlayer.m_iID);
                battingPower += playerData.CurrentBattingStrength;
                bowlingPower += playerData.CurrentBowlingStrength;
                fieldingPower += playerData.CurrentFieldingStrength;
            }
            oppTeamStrength = battingPower + bowlingPower + fieldingPower;
            CInventoryItem item;
            string tierID = null;
            string playerID = null;
            // tierID and playerID start as null, and C# treats null as empty in concatenation, so
            // tiers 3 then 1 give "_3_1".
            for (int i = 0; i < CGameFSM.Instance.m_CurrentSquadList.Count; i++)
            {
                item = CGameFSM.Instance.m_CurrentSquadList[i];
                tierID = tierID + "_" + item.m_Player.m_Tier;
                playerID = playerID + "_" + item.m_Player.m_Id;
            }

            string oppID = string.Empty;
            // When teamIdDictionary has no entry for the match id, the analytics event falls back
            // to the plain opponent id.
            if(CGameFSM.teamIdDictionary.ContainsKey(opponentMatchId))
            {
               oppID = CGameFSM.teamIdDictionary[opponentMatchId].ToString();
            }
            else
            {
                oppID = opponentId.ToString();
            }
            // The action is "replay" when the fixture is already completed and "start" otherwise.
            // The detail joins my team strength, opponent strength, opponent difficulty, and the
            // player and tier id strings.
            Singleton<IXVANIAEventPost>.Instance.PostGameActions("world_tour", m_CurrentFixture.m_bCompleted ? "replay" : "start",
                oppID, CGameSettings.m_MyTeamStrength + "_" + oppTeamStrength 
                + "_" + oppTeam.m_eTeamLevelDifficulty
                + "_player card id " + playerID
                + "_tier id " + tierID, string.Empty+CExperiencePointsSystem.p_ExperiencePointsInstance.GetUserCurrentLevel(), string.Empty + 0);

            Singleton<CKochavaEventPost>.Instance.PostLevel();

        }
        else
        {
            if (m_SameTeamPlayerCount != m_MaxSameTeamPlayer)
            {
                m_SelectedCountryPlayersTween.PlayForward();
            }

            if (m_OtherTeamPlayerCount != m_MaxOtherTeamPlayer)
            {
                m_PlayersSelectedTween.PlayForward();
            }
        }
    }
    /// <summary>
    /// Plays a label's colour tween backwards, undoing the warning highlight from
    /// WorldTourPlayClick.
    /// </summary>
    public void ResetLabelColor(TweenColor a_labelColorToReset)
    {
        a_labelColorToReset.PlayReverse();
    }

    #region TEAM STATS METHODS
    private void AddStats(CCardData a_Card)
    {

        // Player types 0, 2 and 3 add their four batting attributes, type 1 adds its four bowling
        // attributes, and any other type adds to neither. Fielding attributes are added for every
        // type. Example: batting attributes 20, 15, 10, 5 add 50 to the batting total.
        if (a_Card.getPlayerData().CurrentPlayerType == 0 || a_Card.getPlayerData().CurrentPlayerType == 2 || a_Card.getPlayerData().CurrentPlayerType == 3)
        {
            a_TeamBattingPower = a_TeamBattingPower + (a_Card.m_BattAttributes[0] + a_Card.m_BattAttributes[1] + a_Card.m_BattAttributes[2] + a_Card.m_BattAttributes[3]);
        }
        else if (a_Card.getPlayerData().CurrentPlayerType == 1)
        {
            a_TeamBowlingPower = a_TeamBowlingPower + (a_Card.m_BowlAttributes[0] + a_Card.m_BowlAttributes[1] + a_Card.m_BowlAttributes[2] + a_Card.m_BowlAttributes[3]);
        }
        a_TeamFieldingPower = a_TeamFieldingPower + (a_Card.m_FieldAttributes[0] + a_Card.m_FieldAttributes[1] + a_Card.m_FieldAttributes[2] + a_Card.m_FieldAttributes[3]);
        m_LableBattingProgress.text = a_TeamBattingPower.ToString();
        m_LableBowlingProgress.text = a_TeamBowlingPower.ToString();
        m_LableFieldingProgress.text = a_TeamFieldingPower.ToString();
        DisplayTeamStrength();
    }

    private void SubtractStats(CCardData a_Card)
    {

        // Reverses AddStats by the same type rule. Both team branches apply the same subtraction,
        // so the result does not depend on the team.
        if (a_Card.getPlayerData().m_TeamId == GameFSM.CurrentTourData.Tour.OnGoingSeason.m_iID)
        {
            if (a_Card.getPlayerData().CurrentPlayerType == 0 || a_Card.getPlayerData().CurrentPlayerType == 2 || a_Card.getPlayerData().CurrentPlayerType == 3)
            {
                a_TeamBattingPower = a_TeamBattingPower - (a_Card.m_BattAttributes[0] + a_Card.m_BattAttributes[1] + a_Card.m_BattAttributes[2] + a_Card.m_BattAttributes[3]);
            }
            else if (a_Card.getPlayerData().CurrentPlayerType == 1)
            {
                a_TeamBowlingPower = a_TeamBowlingPower - (a_Card.m_BowlAttributes[0] + a_Card.m_BowlAttributes[1] + a_Card.m_BowlAttributes[2] + a_Card.m_BowlAttributes[3]);
            }
        }
        else if (a_Card.getPlayerData().m_TeamId != GameFSM.CurrentTourData.Tour.OnGoingSeason.m_iID)
        {
            if (a_Card.getPlayerData().CurrentPlayerType == 0 || a_Card.getPlayerData().CurrentPlayerType == 2 || a_Card.getPlayerData().CurrentPlayerType == 3)
            {
                a_TeamBattingPower = a_TeamBattingPower - (a_Card.m_BattAttributes[0] + a_Card.m_BattAttributes[1] + a_Card.m_BattAttributes[2] + a_Card.m_BattAttributes[3]);
            }
            else if (a_Card.getPlayerData().CurrentPlayerType == 1)
            {
                a_TeamBowlingPower = a_TeamBowlingPower - (a_Card.m_BowlAttributes[0] + a_Card.m_BowlAttributes[1] + a_Card.m_BowlAttributes[2] + a_Card.m_BowlAttributes[3]);
            }
        }
        // Fielding is subtracted for every card, mirroring AddStats, before the labels and team
        // strength refresh.
        a_TeamFieldingPower = a_TeamFieldingPower - (a_Card.m_FieldAttributes[0] + a_Card.m_FieldAttributes[1] + a_Card.m_FieldAttributes[2] + a_Card.m_FieldAttributes[3]);
        m_LableBattingProgress.text = a_TeamBattingPower.ToString();
        m_LableBowlingProgress.text = a_TeamBowlingPower.ToString();
        m_LableFieldingProgress.text = a_TeamFieldingPower.ToString();
        DisplayTeamStrength();
        
    }


    #endregion

    public void OnCancleTour()
    {
        // Cancelling the tour and going back are both handled by GameFSM; this page only forwards
        // the tap.
        GameFSM.TeamSelectCancleTour();
    }

    public void OnBackButtonPressed() 
    {
        GameFSM.TeamSelectBack();
    }

    /// <summary>
    /// Sets the previous selected cards
    /// </summary>
    private void SetPreviousSelectedCards() 
    {
        // Matches each created card to a saved placeholder id. A matched id is removed from the
        // list so it can match only one card, and scanning for a card stops once tempCount reaches
        // m_MaxPlayersCount.
        DebugUtils.Log("SetPreviousSelectedCards called",LogMessageType.error);
        int tempCount = 0;
        foreach (CCardData cardData in m_ListCardDetails)
        {
            for (int i = 0; i < m_PreviousSelectedCardsList.Count; i++)
            {
                if (cardData.PlaceHolderId == m_PreviousSelectedCardsList[i])
                {
                    PlayerCardSelected(cardData);
                    m_PreviousSelectedCardsList.RemoveAt(i);
                    tempCount++;
                    break; 
                }
                else if (tempCount == m_MaxPlayersCount)
                {
                    break;
                }
            }
        }
    }


    /// <summary>
    /// Loads previous saved values
    /// </summary>
    public void LoadPreviousSelectedCards()
    {
        DebugUtils.Log("LoadPreviousSelectedCards called");
        // Reads one PlayerPrefs key per slot, from 0 to m_MaxPlayersCount minus 1. Missing keys
        // return an empty string and are skipped; text that is not a number makes long.Parse
        // throw.
        for (int i = 0; i < m_MaxPlayersCount; i++)
        {
            string anyPlayerIventoryID = PlayerPrefs.GetString("Selected_Player_Inventory_ID_" + i);
            long tempLong = 0;

            if (!string.IsNullOrEmpty(anyPlayerIventoryID))
            {
                tempLong = long.Parse(anyPlayerIventoryID);
                DebugUtils.Log("LoadPreviousSelectedCards called :: Player no :: " + i + " :::: tempLong ::: " + tempLong,LogMessageType.error );
                m_PreviousSelectedCardsList.Add(tempLong);
            }
        }
    }

    /// <summary>
    /// Saves the selected card PlaceHolderId
    /// </summary>
    public void SavePreviousSelectedCards() 
    {
        // Returns without writing when playerDict is null.
        if (playerDict == null)
        {
            DebugUtils.Log("playerDict is null ");
            return;
        }
        List<long> keysList = new List<long>();
        List<long> valuesList = new List<long>();
        keysList = playerDict.Keys.ToList();
        valuesList = playerDict.Values.ToList();

        // Slot i follows the enumeration order of playerDict's keys, and a slot is written only
        // when its placeholder is found in lstInventoryItems.
        for (int i = 0; i < keysList.Count; i++)
        {
            for (int j = 0; j < lstInventoryItems.Count; j++)
            {
                if (keysList[i] == lstInventoryItems[j].m_PlaceHolderId)
                {
                    PlayerPrefs.SetString("Selected_Player_Inventory_ID_" + i, keysList[i].ToString());
                }
            }
        }
    }

    public void OnTapAndHoldButton(int c_id) 
    { 
        // Ignored while the first-time flow is executing the world tour team select step;
        // otherwise the detail popup takes the scroller's place.
        if (GameFSM.FTUEManager.TestConditions(CFTUEManager.eFTUEStatus.MainMenuWorldCupMatch, CFTUEManager.eFTUEState.WorldTourSelectTeamForMatch, CFTUEManager.eFTUEStateStatus.Executing)) { return; }
        ShowPlayerDetailPopup(true);
    }

    private void ShowPlayerDetailPopup(bool flag)
    {
        // The scroller and the popup are always set to opposite states, so only one is visible.
        m_InfiniteScroller.SetActive(!flag);
        m_PlayerDetailPopup.SetActive(flag);
    }

    public void OnCloseButtonClicked()
    {
        ShowPlayerDetailPopup(false);
    }

    public void OpenProfilePage() 
    {
        // Returns early during the first-time world cup match step, matching the disabled profile
        // button in SetUpTopBar.
        if (GameFSM.FTUEManager.GetStatus() == CFTUEManager.eFTUEStatus.MainMenuWorldCupMatch)
        {
            return;
        }
        GameFSM.OpenProfilePageClicked();
    }

    public void CoinAddButtonClicked()
    {
        if (GameFSM.FTUEManager.GetStatus() == CFTUEManager.eFTUEStatus.MainMenuWorldCupMatch)
        {
            return;
        }
        // Switches to store mode and opens the store on its gold page, then returns through the
        // main menu callback; blocked during the first-time world cup match step.
        GameFSM.m_stateEventCardDeckManagement = CGameState.StateEvents.STORE_STATE;
        GameFSM.CurrentGameMode = CGameFSM.EGameMode.Store;
        GameFSM.GetStateByTransitionEvent<CStoreState>(CGameState.StateEvents.STORE_STATE).SetDirectlyFor(CStoreState.StartPage.Gold);
        GameFSM.MainMenuCallBack();
    }

    public void InventoryAddButtonClicked()
    {
        if (GameFSM.FTUEManager.GetStatus() == CFTUEManager.eFTUEStatus.MainMenuWorldCupMatch)
        {
            return;
        }
        // Same flow as CoinAddButtonClicked, but the store opens on its inventory page.
        GameFSM.m_stateEventCardDeckManagement = CGameState.StateEvents.STORE_STATE;
        GameFSM.CurrentGameMode = CGameFSM.EGameMode.Store;
        GameFSM.GetStateByTransitionEvent<CStoreState>(CGameState.StateEvents.STORE_STATE).SetDirectlyFor(CStoreState.StartPage.Inventory);
        GameFSM.MainMenuCallBack();
    }

    public string CheckSeasonName(string a_SeasonName)
    {
        string name = a_SeasonName;
        // Removes every occurrence of "DOMESTIC" and leaves the surrounding spaces; names without
        // it come back unchanged.
        if (a_SeasonName.Contains("DOMESTIC"))
        {
            name = a_SeasonName.Replace("DOMESTIC",string.Empty);
            return name;
        }
        return name;
    }

    private void ResetCardSelectionOnBack()
    {
        // The temporary variable refers to the same list as m_ListOfSelectedTeamCards, not a copy.
        List<CCardData> tempListOfSelectedCards = new List<CCardData>();
        tempListOfSelectedCards = m_ListOfSelectedTeamCards;
        for (int i = 0; i < tempListOfSelectedCards.Count; i++)
        {
            PlayerCardSelected(tempListOfSelectedCards[i]);
        }
        // Clears IsThisCardSelected on every player loaded in this visit, then asks the infinite
        // list to clear its world tour tick marks.
        for (int i = 0; i < lstInventoryItems.Count; i++)
        {
            lstInventoryItems[i].m_Player.IsThisCardSelected = false;
        }
        m_InfiniteListPopulatorInstance.ResetSelectionTickForWorldTourTeamSelect();
    }

    private void PopulateDataForPreviousSelectedCards(CPlayerData a_PlayerData)
    {
        // Restores a saved pick with the same quota branches as AddPlayerToList, but sets no tick
        // and adds to no list.
        if (a_PlayerData.m_TeamId == GameFSM.CurrentTourData.Tour.OnGoingSeason.m_iID && m_SameTeamPlayerCount != m_MaxSameTeamPlayer)
        {
            DebugUtils.Log(" ----- 1", LogMessageType.error);
            m_SameTeamPlayerCount++;
            m_TotalPlayerCount++;
        }
        else if (a_PlayerData.m_TeamId == GameFSM.CurrentTourData.Tour.OnGoingSeason.m_iID && m_SameTeamPlayerCount == m_MaxSameTeamPlayer && m_OtherTeamPlayerCount != m_MaxOtherTeamPlayer)
        {
            DebugUtils.Log(" ----- 2", LogMessageType.error);
            m_SameTeamPlayerOtherListCount++;
            m_OtherTeamPlayerCount++;
            m_TotalPlayerCount++;
        }
        else if (a_PlayerData.m_TeamId != GameFSM.CurrentTourData.Tour.OnGoingSeason.m_iID && m_OtherTeamPlayerCount != m_MaxOtherTeamPlayer)
        {
            DebugUtils.Log(" ----- 3", LogMessageType.error);
            m_OtherTeamPlayerCount++;
            m_TotalPlayerCount++;
        }

        // Stats come from player data fields, not card attributes. Type 1 adds three bowling
        // values, every other type adds four batting values, and four fielding values are always
        // added.
        if (a_PlayerData.CurrentPlayerType == 1)
        {
            a_TeamBowlingPower = a_TeamBowlingPower + a_PlayerData.p_CurrentBowlingPower + a_PlayerData.p_CurrentBowlingAbility + a_PlayerData.p_CurrentBowlingAccuracy;
        }
        else
        {
            a_TeamBattingPower = a_TeamBattingPower + a_PlayerData.p_CurrentBattingPower + a_PlayerData.p_CurrentBattingAbility + a_PlayerData.p_CurrentBattingAccuracy + a_PlayerData.p_CurrentBattingElevation;
        }
        a_TeamFieldingPower = a_TeamFieldingPower + a_PlayerData.p_CurrentFieldingRunningSpeed + a_PlayerData.p_CurrentFieldingCatching + a_PlayerData.p_CurrentFieldingThrowing + a_PlayerData.p_CurrentFieldingDexterity;
        
        m_LableBattingProgress.text = a_TeamBattingPower.ToString();
        m_LableBowlingProgress.text = a_TeamBowlingPower.ToString();
        m_LableFieldingProgress.text = a_TeamFieldingPower.ToString();
        UpdateSelectionDetails();
        DisplayTeamStrength();
    }

    private void DisplayTeamStrength()
    {
        // Team strength is batting plus bowling; fielding is not counted. Example: batting 320 and
        // bowling 180 give 500. With no players counted, the widgets are hidden but the strength
        // is still written.
        if(m_TotalPlayerCount == 0)
        {
            //IF NO PLAYER HAS SELECTED HIDE THE TEAM RATING
            m_LableTeamStrengthProgress.gameObject.SetActive(false);
            m_myTeamStrengthWorldSelect.gameObject.SetActive(false);
            m_myTeamStrengthIconWorldSelect.gameObject.SetActive(false);
            //SET THE MY TEAM STRENGTH TO INITIAL VALUE 
            CGameSettings.m_MyTeamStrength = a_TeamBattingPower + a_TeamBowlingPower;
        }
        else
        {
            m_LableTeamStrengthProgress.gameObject.SetActive(true);
            m_myTeamStrengthWorldSelect.gameObject.SetActive(true);
            m_myTeamStrengthIconWorldSelect.gameObject.SetActive(true);
            CGameSettings.m_MyTeamStrength = a_TeamBattingPower + a_TeamBowlingPower;
            // The strength manager is updated before the label, level text and icon read from it.
            CTeamStrengthManager.teamStrengthManager.setTeamStrengthParamaters(CGameSettings.m_MyTeamStrength, 0);
            m_LableTeamStrengthProgress.text = CGameSettings.m_MyTeamStrength.ToString();
            m_myTeamStrengthWorldSelect.text = CTeamStrengthManager.teamStrengthManager.getMyTeamStrengthLevel();
            m_myTeamStrengthIconWorldSelect.spriteName = CTeamStrengthManager.teamStrengthManager.getMyTeamStrengthIconName();
        }
        // The before-boost value is set to the current strength on every call, and the top bar is
        // then refreshed from the shared settings.
        CGameSettings.m_MyTeamStrengthBeforeBoost = CGameSettings.m_MyTeamStrength;
        m_TopBarScriptScript.SetTopBarTeamStrength();
    }
}
