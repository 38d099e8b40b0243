/*
 * Keeps the player's card inventory, profile, pending gift cards and sale offers in one shared
 * singleton, and runs timed card processes on them. SetUserInventoryPC or
 * UserInventoryLoadedCallback parses server or local JSON and rebuilds InventoryData,
 * CCommonUserProfile, CPendingGiftCards and OfferData. It then hands in-progress cards to
 * CGameTimer and completes overdue ones. ProcessInventory starts an upgrade, train or burn by
 * stamping start and end times on an item and registering it with the timer;
 * ProcessInventoryComplete later resets or removes that item. Most changes end in
 * SaveUpdatedInventoryAndUserProfile, and OnInstanceCreated or InitializeNewInventory must run
 * before anything reads Inventory or UserProfile.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class CUserInventory : Singleton<CUserInventory>, ISingleton
{
    /// <summary>
    /// Timed process an item is in, stored in its m_process; None means the card is idle and can be
    /// chosen for new work.
    /// </summary>
    public enum CardProcessor
    {
        None,
        Upgrade,
        Train,
        Burn
    }

    /// <summary>
    /// Selects a case in GetUserInventoryList. Sell, Tier and OnlyInternationalPlayer have no case
    /// there, so they return the full live list, as None does.
    /// </summary>
    public enum CardFilter
    {
        None,
        Upgrade,
        Train,
        Sell,
        Team,
        Tier,
        TeamUnique,
        TeamTier,
        NonProcessingCard,
        OnlyInternationalPlayer,
        AsendingOrder
    }

    private InventoryData m_objInventoryData;
    public InventoryData Inventory
    {
        get { return m_objInventoryData; }
        set { m_objInventoryData = value; }
    }

    private CCommonUserProfile m_objUserProfile;
    public CCommonUserProfile UserProfile
    {
        get { return m_objUserProfile; }
        set { m_objUserProfile = value; }
    }

    // Pending gift cards
    private CPendingGiftCards m_pendingGiftCards;
    public CPendingGiftCards PendingGiftCards
    {
        get { return m_pendingGiftCards; }
    }

    private OfferData m_offerData;
    public OfferData OfferDataSales
    {
        get { return m_offerData; }
        set { m_offerData = value; }
    }

    private CUserInventory() { }

    /// <summary>
    /// Builds empty default objects so the singleton can be read before any load finishes.
    /// </summary>
    public void OnInstanceCreated()
    {
        Inventory = new InventoryData();
        UserProfile = new CCommonUserProfile();
        m_pendingGiftCards = new CPendingGiftCards();
        OfferDataSales = new OfferData();
    }

    /// <summary>
    /// Builds objects through their boolean constructors with true and adds 10 to
    /// InventoryReceivedData, which OnInstanceCreated does not do.
    /// </summary>
    public void InitializeNewInventory()
    {
        Inventory = new InventoryData(true);
        UserProfile = new CCommonUserProfile(true);
        m_pendingGiftCards = new CPendingGiftCards();
        OfferDataSales = new OfferData();
        UserProfile.InventoryReceivedData += 10;
    }

    /// <summary>
    /// Grants the master-table starting slots, dust and gold on top of what is loaded. Slots are
    /// added directly, so PreviousInventorySlots keeps its old value, unlike AddInventorySlots.
    /// </summary>
    public void AppendInventoryIfLoggedInUsingCardBattleAccount()
    {
        Inventory.InventorySlots += Singleton<CMasterTables>.Instance.EconomyValuesInstance.InitialInvSlots;
        UserProfile.AddDust(Singleton<CMasterTables>.Instance.EconomyValuesInstance.InitialDustValue);
        UserProfile.AddGold(Singleton<CMasterTables>.Instance.EconomyValuesInstance.InitialGoldValue);
        UserProfile.InventoryReceivedData += 10;
    }
    // always use GetPreviousInventorySlot() to get previous slot length.
    public int GetPreviousInventorySlot()
    {
        return Inventory.PreviousInventorySlots;
    }

    // for loaded inventory slot upto a limit
    public int GetInventorySlots()
    {        
        return Inventory.InventorySlots;
    }

    /// <summary>
    /// Can go negative if the item count exceeds the slot count, which is why callers test for &gt;
    /// 0 or &lt;= 0 rather than == 0.
    /// </summary>
    public int GetEmptyInventorySlots()
    {
        return Inventory.InventorySlots - GetInventoryItemCount();
    }

    /// <summary>
    /// Stores the old count before growing it, e.g. 20 slots plus 5 leaves Previous at 20 and
    /// InventorySlots at 25.
    /// </summary>
    public void AddInventorySlots(int a_addSlots)
    {
        Inventory.PreviousInventorySlots = Inventory.InventorySlots;
        Inventory.InventorySlots += a_addSlots;
    }

    /// <summary>
    /// Counts one purchase per call whatever a_addSlots is, then saves both remotely and to the
    /// local file.
    /// </summary>
    public void BuyInventorySlots(int a_addSlots)
    {      
        Inventory.PurchasedInventorySlotCount += 1;
        AddInventorySlots(a_addSlots);
        SaveUpdatedInventoryAndUserProfile();
    }

    /// <summary>
    /// Sorts by CurrentLevel, highest first, because b is compared to a.
    /// </summary>
    private static int InventoryComparer(CInventoryItem a, CInventoryItem b)
    {
        return (b.m_Player.CurrentLevel.CompareTo(a.m_Player.CurrentLevel));
    }

    /// <summary>
    /// Linear scan matching on player m_Id, not placeholder ID, so two copies of the same player
    /// count as found.
    /// </summary>
    private bool InventorySearch(List<CInventoryItem> a_UserInventoryItems, CInventoryItem arg)
    {
        foreach (CInventoryItem item in a_UserInventoryItems)
        {
            if (item.m_Player.m_Id == arg.m_Player.m_Id)
                return true;
        }
        return false;
    }

    /// <summary>
    /// The meaning of a_arg1 and a_arg2 depends on the filter: a placeholder ID for Upgrade, a team
    /// ID for the Team filters, and a tier for TeamTier. Filtered cases return a new list, while
    /// the default returns the live inventory list itself, so changes to that result change the
    /// inventory.
    /// </summary>
    public List<CInventoryItem> GetUserInventoryList(CardFilter a_cardFilter = CardFilter.None, long a_arg1 = -1, int a_arg2 = -1)
    {        
        List<CInventoryItem> locUserInventoryItems = new List<CInventoryItem>();
        switch (a_cardFilter)
        {
            case CardFilter.Train:
                foreach (CInventoryItem InvItem in Inventory.m_UserInventoryItems)
                {
                    // Train cap is three levels per tier step, e.g. tier 1 gives 6, so a level 5
                    // card is listed and a level 6 card is not.
                    int MaxTrainLevel = ((InvItem.m_Player.m_Tier + 1) * 3);
                    if (InvItem.m_Player.CurrentLevel < MaxTrainLevel)
                        locUserInventoryItems.Add(InvItem);
                }
                return locUserInventoryItems;

            case CardFilter.Upgrade:
                // The card to upgrade is looked up by placeholder ID; candidates must share its
                // player m_Id and exact level, be idle, and not be the card itself.
                int locUpgradeCardId = GetInventoryItemByPlaceholderId(a_arg1).m_Player.m_Id;
                int locUpgradeCardLevel = GetInventoryItemByPlaceholderId(a_arg1).m_Player.CurrentLevel;
                foreach (CInventoryItem InvItem in Inventory.m_UserInventoryItems)
                {
                    if (InvItem.m_PlaceHolderId == a_arg1)
                        continue;

                    if (InvItem.m_Player.m_Id == locUpgradeCardId && InvItem.m_Player.CurrentLevel == locUpgradeCardLevel && InvItem.m_process == CardProcessor.None)
                        locUserInventoryItems.Add(InvItem);
                }
                return locUserInventoryItems;

            case CardFilter.TeamUnique:
                // Works on a copy so sorting does not reorder the stored inventory. With highest
                // level first, the first card kept for each player m_Id is its highest-level idle
                // copy on the team.
                List<CInventoryItem> locSortedUniqueName = new List<CInventoryItem>(Inventory.m_UserInventoryItems);

                locSortedUniqueName.Sort(InventoryComparer);
                foreach (CInventoryItem InvItem in locSortedUniqueName)
                {
                    if (InvItem.m_Player.m_TeamId == a_arg1 && InvItem.m_process == CardProcessor.None && !InventorySearch(locUserInventoryItems, InvItem))
                        locUserInventoryItems.Add(InvItem);
                }
                return locUserInventoryItems;

            case CardFilter.NonProcessingCard:
                foreach (CInventoryItem InvItem in Inventory.m_UserInventoryItems)
                {
                    if (InvItem.m_process == CardProcessor.None)
                        locUserInventoryItems.Add(InvItem);
                }
                return locUserInventoryItems;

            case CardFilter.Team:
                foreach (CInventoryItem InvItem in Inventory.m_UserInventoryItems)
                {
                    if (InvItem.m_Player.m_TeamId == a_arg1)
                        locUserInventoryItems.Add(InvItem);
                }
                return locUserInventoryItems;
            case CardFilter.TeamTier:
                foreach (CInventoryItem InvItem in Inventory.m_UserInventoryItems)
                {
                    // -1 acts as a wildcard, e.g. team -1 with tier 2 lists every tier-2 card on
                    // any team.
                    if (a_arg1 != -1 && InvItem.m_Player.m_TeamId != a_arg1)
                        continue;
                    if (a_arg2 != -1 && InvItem.m_Player.m_Tier != a_arg2)
                        continue;
                    locUserInventoryItems.Add(InvItem);
                }
                return locUserInventoryItems;
            case CardFilter.AsendingOrder:
                foreach (CInventoryItem InvItem in Inventory.m_UserInventoryItems)
                {
                    locUserInventoryItems.Add(InvItem);
                }
                // Ascending by CurrentLevel, the reverse of InventoryComparer.
                locUserInventoryItems.Sort((item1, item2) => item1.m_Player.CurrentLevel.CompareTo(item2.m_Player.CurrentLevel));
                return locUserInventoryItems;
            default:
                return Inventory.m_UserInventoryItems;
        }
    }

    /// <summary>
    /// Replaces the stored list with the caller's list object, so later changes to a_List also
    /// change the inventory.
    /// </summary>
    public void SortForFTUE(List<CInventoryItem> a_List)
    {           
        Inventory.m_UserInventoryItems = null;
        Inventory.m_UserInventoryItems = a_List;    
    }

    public int GetInventoryItemCount()
    {
        return Inventory.m_UserInventoryItems.Count;
    }

    #region ************************** Load Updated Inventory *****************************

    /// <summary>
    /// Each section is parsed only if its key is present, and passedPhase records how far parsing
    /// got so the catch log shows the stage: 0 for inventory, 1 for gifts, 2 for profile or sales.
    /// After an exception, timer processing still runs on whatever Inventory holds at that point.
    /// </summary>
    public void SetUserInventoryPC(JSON responseData)
    {
        DebugUtils.Log("*********************** SetUserInventoryPC ************** ");
        string localStrUserInventoryData = string.Empty;
        DebugUtils.Log("*********************** responseData ************** " + responseData.ToString());
        int passedPhase = 0;
        try
        {
            if (responseData.ContainsKey("inv"))
            {
                localStrUserInventoryData = responseData["inv"].ToString();
                // Drops the first and last character of the serialized value, e.g. a 7-character
                // string keeps the middle 5.
                localStrUserInventoryData = localStrUserInventoryData.Substring(1, localStrUserInventoryData.Length - 2);
                DebugUtils.Log("*********************** SetUserInventoryPC **************" + localStrUserInventoryData);
                Inventory = new InventoryData(localStrUserInventoryData);
                Inventory.Init();
                
            }

            passedPhase = 1;

            // GET PENDING GIFT DETAIL
            string strPendingGiftCardData = string.Empty;
            if(responseData.ContainsKey("pendingGiftCard"))
            {
                strPendingGiftCardData = responseData["pendingGiftCard"].ToString();
                // Only strings longer than 2 characters leave something after stripping both ends,
                // so shorter values keep the existing gift cards.
                if (strPendingGiftCardData.Length > 2)
                {
                    strPendingGiftCardData = strPendingGiftCardData.Substring(1, strPendingGiftCardData.Length - 2);
                    DebugUtils.Log("Pending Player Cards : " + strPendingGiftCardData);
                    m_pendingGiftCards = new CPendingGiftCards(strPendingGiftCardData);
                }
            }
            passedPhase = 2;
            if (responseData.ContainsKey("pro1"))
            {
                localStrUserInventoryData = responseData["pro1"].ToString();
                localStrUserInventoryData = localStrUserInventoryData.Substring(1, localStrUserInventoryData.Length - 2);
                UserProfile = new CCommonUserProfile(localStrUserInventoryData);
                // The parsed profile is also written to the local "UserProfile" file so offline
                // loads in LoadUpdatedInventory can read it.
                SerializedSave.Save<CCommonUserProfile>("UserProfile", UserProfile);
            }

            

            // Tests the whole serialized response text for "sales", not just the key.
            if (responseData.ToString().Contains("sales"))
            {
                localStrUserInventoryData = (string)responseData["sales"];
                // If the current sale window's start or end differs from the last one seen, the
                // stored offers are cleared and an empty string is parsed. This stops old
                // per-offer data carrying into a new sale.
                if (SalePopup.LastInstance.StartTime != SalePopup.Instance.StartTime || SalePopup.LastInstance.EndTime != SalePopup.Instance.EndTime)
                {
                    CUserInventory.Instance.OfferDataSales.ClearList();
                    localStrUserInventoryData = string.Empty;
                }
                if (SalePopup.Instance.IsSalesOn())
                    OfferDataSales = new OfferData(localStrUserInventoryData);
                else
                    CUserInventory.Instance.OfferDataSales.ClearList();
                StorageManager.Instance.UpdateCommonCollection(LoadUpdateNetworkCall.UpdateUserSales);
            }
            else
            {
                // With no sales data, the key is added as empty and, while a sale runs, one
                // "index,0" entry is seeded per offer, e.g. three offers give "0,0", "1,0" and
                // "2,0".
                responseData.Add("sales", string.Empty);
                localStrUserInventoryData = (string)responseData["sales"];
                UnityEngine.Debug.Log(SalePopup.LastInstance.StartTime + "----" + SalePopup.Instance.StartTime); ;
                if (SalePopup.Instance.IsSalesOn())
                {
                    OfferDataSales = new OfferData();
                    for (int i = 0; i < SalePopup.Instance.Offers.Count; i++)
                    {
                        CUserInventory.Instance.OfferDataSales.AddItem(i + "," + 0);
                    }
                }
                else                
                    CUserInventory.Instance.OfferDataSales.ClearList();
                
                StorageManager.Instance.UpdateCommonCollection(LoadUpdateNetworkCall.UpdateUserSales);
            }
        }
        catch (Exception e)
        {
            DebugUtils.Log("============>>>> responseData is not a valid JSON " + e.ToString() + " passedPhase = " + passedPhase);
        }
       

        // Rebuilds the timer's list from scratch. Items whose end stamp is more than 5 below
        // serverTimeAdjusted are completed at once, and the rest are re-registered to finish
        // later.
        MBSingleton<CGameTimer>.Instance.ResetInventoryCallBackList();
        List<long> placeHolderIdsForCompletedInventoryItems = new List<long>();
        foreach (var item in Inventory.m_UserInventoryItems)
        {
            if (item.m_process != CardProcessor.None)
            {
                if (item.m_endTimeStamp < MBSingleton<CGameTimer>.Instance.serverTimeAdjusted - 5)
                {
                    placeHolderIdsForCompletedInventoryItems.Add(item.m_PlaceHolderId);
                }
                else
                {
                    MBSingleton<CGameTimer>.Instance.AddItemForProcess(item);
                }
            }
        }
        if (placeHolderIdsForCompletedInventoryItems.Count > 0)
        {
            BatchProcessInventoryComplete(placeHolderIdsForCompletedInventoryItems);
            // Batch completion skips per-item saves, so the inventory is written once here.
            SerializedSave.Save<InventoryData>("Inventory", m_objInventoryData);
        }
    }
    /// <summary>
    /// When offline, the server response is replaced by the locally stored user data and parsed the
    /// same way as in SetUserInventoryPC.
    /// </summary>
    public void UserInventoryLoadedCallback(string response)
    {
        DebugUtils.Log("########################################################UserInventoryLoadedCallback : response = " + response, 3, DebugCategory.USER3);
        JSON js = new JSON(response);
        string localStrUserInventoryData = string.Empty;

        string localStrInvData = Singleton<StorageManager>.Instance.ReadFromUserData();
        DebugUtils.Log("Inventory Local Data " + localStrInvData, 3, DebugCategory.USER3);
        if (NetworkManager.Instance.IsOnline == false)
        {
            DebugUtils.Log("Inventory Fill with Local Data ", 3, DebugCategory.USER3);
            response = localStrInvData;
        }
        else
        {
            DebugUtils.Log("Inventory Fill with server Data ", 3, DebugCategory.USER3);
        }

        JSON localJson = new JSON(response);
        DebugUtils.Log("########################################################UserInventoryLoadedCallback : response = " + response, 3, DebugCategory.USER3);
        if (localJson.ContainsKey("inv"))
        {
            localStrUserInventoryData = localJson["inv"].ToString();
            localStrUserInventoryData = localStrUserInventoryData.Substring(1, localStrUserInventoryData.Length - 2);
            DebugUtils.Log("GetUserInventory called: " + localStrUserInventoryData);
            Inventory = new InventoryData(localStrUserInventoryData);
            Inventory.Init();
        }

        // GET PENDING GIFT DETAIL
        string localStrPendingGiftCardData = string.Empty;
        if (localJson.ContainsKey("pendingGiftCard"))
        {
            localStrPendingGiftCardData = localJson["pendingGiftCard"].ToString();
            if (localStrPendingGiftCardData.Length > 2)
            {
                localStrPendingGiftCardData = localStrPendingGiftCardData.Substring(1, localStrPendingGiftCardData.Length - 2);
                DebugUtils.Log("Pending Player Cards : " + localStrPendingGiftCardData, 3, DebugCategory.USER3);
                m_pendingGiftCards = new CPendingGiftCards(localStrPendingGiftCardData);
            }
        }

        if (localJson.ContainsKey("pro1"))
        {
            localStrUserInventoryData = localJson["pro1"].ToString();
            localStrUserInventoryData = localStrUserInventoryData.Substring(1, localStrUserInventoryData.Length - 2);
            UserProfile = new CCommonUserProfile(localStrUserInventoryData);
            SerializedSave.Save<CCommonUserProfile>("UserProfile", UserProfile); 
        }

        if (localJson.ToString().Contains("sales"))
        {
            localStrUserInventoryData = (string)localJson["sales"];
            if (SalePopup.LastInstance.StartTime != SalePopup.Instance.StartTime || SalePopup.LastInstance.EndTime != SalePopup.Instance.EndTime)
            {
                CUserInventory.Instance.OfferDataSales.ClearList();
                localStrUserInventoryData = string.Empty;
            }
            if (SalePopup.Instance.IsSalesOn())
                OfferDataSales = new OfferData(localStrUserInventoryData);
            else
                CUserInventory.Instance.OfferDataSales.ClearList();
            StorageManager.Instance.UpdateCommonCollection(LoadUpdateNetworkCall.UpdateUserSales);
        }
        else
        {
            localJson.Add("sales", string.Empty);
            localStrUserInventoryData = (string)localJson["sales"];
            if (SalePopup.Instance.IsSalesOn())
            {
                OfferDataSales = new OfferData();
                for (int i = 0; i < SalePopup.Instance.Offers.Count; i++)
                {
                    CUserInventory.Instance.OfferDataSales.AddItem(i + "," + 0);
                }
            }
            else
                CUserInventory.Instance.OfferDataSales.ClearList();
            StorageManager.Instance.UpdateCommonCollection(LoadUpdateNetworkCall.UpdateUserSales);
        }

        // Offline loads stop here, so starting resources are not granted and PostLoadUserInventory
        // is not called.
        if (NetworkManager.Instance.IsOnline == false)
        {
            return;
        }


        // Grants starting slots, dust and gold while the profile flag is false.
        if (CUserInventory.Instance.UserProfile.IsRCInventoryGiven == false)
        {
            CUserInventory.Instance.AppendInventoryIfLoggedInUsingCardBattleAccount();
        }

        PostLoadUserInventory();

    }

    #endregion

    /// <summary>
    /// Same timer rebuild as in SetUserInventoryPC, but without a save, so callers save afterwards
    /// if they need to.
    /// </summary>
    private void InitializeProcessCompletionTimer()
    {
        MBSingleton<CGameTimer>.Instance.ResetInventoryCallBackList();
        List<long> placeHolderIdsForCompletedInventoryItems = new List<long>();
        foreach (var item in Inventory.m_UserInventoryItems)
        {
            if (item.m_process != CardProcessor.None)
            {
                if (item.m_endTimeStamp < MBSingleton<CGameTimer>.Instance.serverTimeAdjusted - 5)
                {
                    placeHolderIdsForCompletedInventoryItems.Add(item.m_PlaceHolderId);
                }
                else
                {
                    MBSingleton<CGameTimer>.Instance.AddItemForProcess(item);
                }
            }
        }
        if (placeHolderIdsForCompletedInventoryItems.Count > 0)
        {
            BatchProcessInventoryComplete(placeHolderIdsForCompletedInventoryItems);
        }
    }

    /// <summary>
    /// Order matters: the timer pass may complete or remove overdue items before the inventory is
    /// written locally and the state machine is told loading is done.
    /// </summary>
    private void PostLoadUserInventory()
    {
        InitializeProcessCompletionTimer();
        SerializeInventoryData();
        CGameFSM.Instance.PostLoadUpdatedInventoryComplete();
    }

    /// <summary>
    /// Besides the local file, stores the logged-in user name under "InventorOwner" in PlayerPrefs.
    /// </summary>
    public void SerializeInventoryData()
    {
        SerializedSave.Save<InventoryData>("Inventory", Singleton<CUserInventory>.Instance.Inventory);
        if (UserManager.Instance.IsLoggedin)
        {
            PlayerPrefs.SetString("InventorOwner", UserManager.Instance.UserName);
        }
    }

    public string GetString()
    {
        return Inventory.ObjectToCSVJSON();
    }

    /// <summary>
    /// Adds with no slot check and no save.
    /// </summary>
    public void AddItemToInventory(CInventoryItem a_Item)
    {
        if (a_Item != null)
            Inventory.m_UserInventoryItems.Add(a_Item);
    }

    /// <summary>
    /// Silently does nothing when no slot is free. Placeholder IDs come from pre-incrementing
    /// LocalIdCount, so with a count of 41 the new item gets 42 and the count becomes 42.
    /// </summary>
    public void AddItemToInventory(CPlayerData a_Data)
    {
        if (a_Data != null && GetEmptyInventorySlots()>0)
        {
            CInventoryItem localItem = new CInventoryItem
            {
                m_PlaceHolderId = ++Inventory.LocalIdCount,
                m_Player = new CPlayerData(a_Data, -1)
            };
            localItem.AssignPlayerIdAndLevel();
            Inventory.m_UserInventoryItems.Add(localItem);
        }
    }

    /// <summary>
    /// Returns false when the card goes to mail, either because slots are full or because the
    /// caller forces it, and true when it goes into the inventory. Neither path saves.
    /// </summary>
    public bool RewardPlayerNewCard(CPlayerData a_newCard, bool a_forceToMail = false)
    {
        if (GetEmptyInventorySlots() <= 0 || a_forceToMail)
        {
            // send mail
            PendingGiftCards.AddNewPlayerCardToMail(a_newCard.m_Id, a_newCard.CurrentLevel);
            return false;
        }
        else
        {
            AddItemToInventory(a_newCard);
        }
        return true;
    }

    /// <summary>
    /// Linear search over master data. Returns a new CPlayerData at a_level, or null when no player
    /// has that ID.
    /// </summary>
    public CPlayerData GetNewPlayerDataFromID(int a_playerID, int a_level = -1)
    {
        List<CPlayerData> localList = Singleton<CMasterTables>.Instance.GetPlayerDataList();

        for (int i = 0; i < localList.Count; i++)
        {
            if (localList[i].m_Id == a_playerID)
                return new CPlayerData(localList[i],a_level);
        }
        return null;
    }

    /// <summary>
    /// Adds every card with no slot check, then saves once after the loop rather than per card.
    /// </summary>
    public void AddItemListToInventory(List<CPlayerData> a_List)
    {
        if (a_List != null)
        {
            for (int i = 0; i < a_List.Count; ++i)
            {
                CInventoryItem localItem = new CInventoryItem
                {
                    m_PlaceHolderId = ++Inventory.LocalIdCount,
                    m_Player = new CPlayerData(a_List[i], -1)
                };
                localItem.AssignPlayerIdAndLevel();
                Inventory.m_UserInventoryItems.Add(localItem);
            }
            SaveUpdatedInventoryAndUserProfile();
        }
    }

    /// <summary>
    /// Builds the card with level -1, clamps its level, adds it, saves and always returns true;
    /// free slots are not checked.
    /// </summary>
    public bool BuyItem(int a_cCardId)
    {
        CPlayerData localCommonPlayer = new CPlayerData(CGameFSM.Instance.MasterTables.GetPlayerDataById(a_cCardId), -1);
        CInventoryItem localInventoryItem = new CInventoryItem
        {
            m_PlaceHolderId = ++Inventory.LocalIdCount,
            m_Player = localCommonPlayer
        };
        localInventoryItem.AssignPlayerIdAndLevel();
        InventoryData.ClampCardLevel(localInventoryItem);
        Inventory.m_UserInventoryItems.Add(localInventoryItem);
        SaveUpdatedInventoryAndUserProfile();

        return true;
    }

    /// <summary>
    /// Same as the one-argument BuyItem but passes the given level before clamping.
    /// </summary>
    public bool BuyItem(int a_cCardId, int level)
    {
        CPlayerData localCommonPlayer = new CPlayerData(CGameFSM.Instance.MasterTables.GetPlayerDataById(a_cCardId), level);
        CInventoryItem localInventoryItem = new CInventoryItem
        {
            m_PlaceHolderId = ++Inventory.LocalIdCount,
            m_Player = localCommonPlayer
        };
        localInventoryItem.AssignPlayerIdAndLevel();
        InventoryData.ClampCardLevel(localInventoryItem);
        Inventory.m_UserInventoryItems.Add(localInventoryItem);
        SaveUpdatedInventoryAndUserProfile();

        return true;
    }
    /// <summary>
    /// Returns the first item with a matching placeholder ID, or null if none matches.
    /// </summary>
    public CInventoryItem GetInventoryItemByPlaceholderId(long a_PlaceId)
    {
        for (int i = 0; i < Inventory.m_UserInventoryItems.Count; i++)
        {
            if (Inventory.m_UserInventoryItems[i].m_PlaceHolderId == a_PlaceId)
            {
                return Inventory.m_UserInventoryItems[i];
            }
        }
        return null;
    }

    /// <summary>
    /// a_placeholderID02 is only used by Upgrade, as the card consumed. None returns before any
    /// save.
    /// </summary>
    public void ProcessInventory(CardProcessor a_process, long a_placeholderID01, long a_placeholderID02 = -1)
    {
        switch (a_process)
        {
            case CardProcessor.None:
                return;
            case CardProcessor.Upgrade:
                StartUpgrading(a_placeholderID01, a_placeholderID02);
                break;
            case CardProcessor.Train:
                StartTraining(a_placeholderID01);
                break;

            case CardProcessor.Burn:
                StartBurn(a_placeholderID01);
                break;
        }

        if (CGameFSM.Instance.FTUEManager.GetStatus() == CFTUEManager.eFTUEStatus.ResultPageDetails)
        {
            // Do not do saving here coz it will be anyway saved once cards are flipped and summary is shown
            return;
        }

        SaveUpdatedInventoryAndUserProfile();
    }

    /// <summary>
    /// Passes true so no save happens per item; the caller must save afterwards.
    /// </summary>
    public void BatchProcessInventoryComplete(List<long> a_placeholderIDs)
    {
        foreach(var item in a_placeholderIDs)
        {
            ProcessInventoryComplete(item, true);
        }
    }

    /// <summary>
    /// A burned item is removed from the inventory; a trained or upgraded item gets its completion
    /// event and returns to idle. The state machine is notified even when no item matches the ID.
    /// </summary>
    public void ProcessInventoryComplete(long a_placeholderID, bool isBatchProcessing = false)
    {
        CInventoryItem locInvItem = GetInventoryItemByPlaceholderId(a_placeholderID);
        if (locInvItem != null)
        {
            if (locInvItem.m_process == CardProcessor.Burn)
            {
            }
            else if (locInvItem.m_process == CardProcessor.Train)
            {
                Singleton<EventManager>.Instance.TriggerEvent(EventManager.eGameEvents.TrainCompleted);
            }
            else if (locInvItem.m_process == CardProcessor.Upgrade)
            {
                Singleton<EventManager>.Instance.TriggerEvent(EventManager.eGameEvents.UpgradeCompleted);
            }
            if (locInvItem.m_process == CardProcessor.Burn)
            {
                Inventory.m_UserInventoryItems.Remove(locInvItem);
                locInvItem = null;
            }
            else
            {
                locInvItem.m_process = CardProcessor.None;
            }
        }

        CGameFSM.Instance.ProcessInventoryComplete();

        InventoryData.ClampCardLevel(locInvItem);

        if (!isBatchProcessing)
        {
            SaveUpdatedInventoryAndUserProfile();
        }
    }

    /// <summary>
    /// Raises batting and bowling levels by one first, so the train time and the push text use the
    /// raised values. The timer registration lets the item complete later through
    /// ProcessInventoryComplete.
    /// </summary>
    private void StartTraining(long a_PlaceId)
    {
       
        CInventoryItem locInventoryItem = GetInventoryItemByPlaceholderId(a_PlaceId);
        if (locInventoryItem != null)
        {
            DebugUtils.Log("*********************Training not started = " + a_PlaceId);
            locInventoryItem.m_Player.m_BattingLevel += 1;
            locInventoryItem.m_Player.m_BowlingLevel += 1;
            locInventoryItem.m_process = CardProcessor.Train;
            locInventoryItem.m_startTimeStamp = MBSingleton<CGameTimer>.Instance.serverTimeAdjusted;
            // GetTrainTime is given CurrentLevel minus one, and CurrentLevel is read after both
            // levels were raised.
            locInventoryItem.m_endTimeStamp = locInventoryItem.m_startTimeStamp + CGameFSM.Instance.MasterTables.GetTrainTime(locInventoryItem.m_Player.CurrentLevel-1);
            MBSingleton<PushManager>.Instance.ScheduledMessage(string.Empty + locInventoryItem.m_Player.m_DisplayName + " trained to level " + (locInventoryItem.m_Player.p_BaseLevel + 1), MBSingleton<CGameTimer>.Instance.GetDateBySeconds(locInventoryItem.m_endTimeStamp));
            MBSingleton<CGameTimer>.Instance.AddItemForProcess(locInventoryItem); 
        }
    }

	/// <summary>
	/// Adds the increment to both levels and queues an inventory update through StorageManager; the
	/// local "Inventory" file is not written.
	/// </summary>
	public void SetCardLevel(CInventoryItem a_invItem, int a_iLevelIncrement)
	{
		if(a_invItem == null)
		{
			return;
		}
		a_invItem.m_Player.m_BattingLevel += a_iLevelIncrement;
		a_invItem.m_Player.m_BowlingLevel += a_iLevelIncrement;
		Singleton<StorageManager>.Instance.UpdateCommonCollection(LoadUpdateNetworkCall.UpdateInventory);
	}
    
    /// <summary>
    /// The first card is upgraded and the second is removed from the inventory as its cost. The
    /// duration is computed from both cards before any level changes.
    /// </summary>
    private void StartUpgrading(long a_FirstId, long a_SecondId)
    {
        
        CInventoryItem locInventoryItem = GetInventoryItemByPlaceholderId(a_FirstId);
        CInventoryItem locSecondInventoryItem = GetInventoryItemByPlaceholderId(a_SecondId);

        if (locInventoryItem != null)
        {
            locInventoryItem.m_process = CardProcessor.Upgrade;
            locInventoryItem.m_startTimeStamp = MBSingleton<CGameTimer>.Instance.serverTimeAdjusted;
            locInventoryItem.m_endTimeStamp = locInventoryItem.m_startTimeStamp + UpgradeTime(locInventoryItem.m_Player, locSecondInventoryItem.m_Player);
            // The do-while raises each level at least once, up to the next multiple of 3, e.g. 4
            // goes to 6 and 3 goes to 6.
            do
            {
                locInventoryItem.m_Player.m_BattingLevel += 1;
            } while (locInventoryItem.m_Player.m_BattingLevel % 3 != 0);
            do
            {
                locInventoryItem.m_Player.m_BowlingLevel += 1;
            } while (locInventoryItem.m_Player.m_BowlingLevel % 3 != 0);

            MBSingleton<CGameTimer>.Instance.AddItemForProcess(locInventoryItem); 
        }

        if (locSecondInventoryItem != null)
        {
            Inventory.m_UserInventoryItems.Remove(locSecondInventoryItem);

            locSecondInventoryItem = null;
        }

        MBSingleton<PushManager>.Instance.ScheduledMessage(string.Empty + locInventoryItem.m_Player.m_DisplayName + " upgraded to tier " + (locInventoryItem.m_Player.m_Tier + 1), MBSingleton<CGameTimer>.Instance.GetDateBySeconds(locInventoryItem.m_endTimeStamp));
    }

    /// <summary>
    /// Sums TrainTime from each card's level up to, but not including, its NextUpgradeLevel, then
    /// averages the two sums. For example, levels 4 and 3 give (TrainTime[4]+[5]) plus
    /// (TrainTime[3]+[4]+[5]), halved and truncated to long.
    /// </summary>
    private long UpgradeTime(CPlayerData a_player1, CPlayerData a_player2)
    {
        float time1 = 0;
        for (int i = a_player1.CurrentLevel; i < NextUpgradeLevel(a_player1); i++)
        {
            time1 += CMasterTables.Instance.EconomyValuesInstance.TrainTime[i];
        }

        float time2 = 0;
        for (int i = a_player2.CurrentLevel; i < NextUpgradeLevel(a_player2); i++)
        {
            time2 += CMasterTables.Instance.EconomyValuesInstance.TrainTime[i];
        }

        return ((long)(((time1 + time2) *.5f)));
    }

    /// <summary>
    /// Gives the next multiple of 3 strictly above the level, e.g. 0 gives 3, 3 gives 6 and 4 gives
    /// 6.
    /// </summary>
    private int NextUpgradeLevel(CPlayerData a_player)
    {
        int lovNextUpgradeLevel = a_player.CurrentLevel;

        if (a_player.CurrentLevel == 0)
            lovNextUpgradeLevel = 3;
        else if (a_player.CurrentLevel % 3 == 0)
            lovNextUpgradeLevel = (a_player.CurrentLevel + 3);
            
        else
            for (; lovNextUpgradeLevel % 3 != 0; lovNextUpgradeLevel++);
        
        return lovNextUpgradeLevel;

    }

    /// <summary>
    /// Sell time is looked up by the card's current level. The item stays in the inventory until
    /// ProcessInventoryComplete removes it.
    /// </summary>
    private void StartBurn(long a_PlaceId)
    {
        CInventoryItem locInventoryItem = GetInventoryItemByPlaceholderId(a_PlaceId);
        if (locInventoryItem != null)
        {
            DebugUtils.Log("*********************Can not burn the player = " + a_PlaceId);
            locInventoryItem.m_process = CardProcessor.Burn;
            locInventoryItem.m_startTimeStamp = MBSingleton<CGameTimer>.Instance.serverTimeAdjusted;
            locInventoryItem.m_endTimeStamp = locInventoryItem.m_startTimeStamp + CGameFSM.Instance.MasterTables.GetSellTime(locInventoryItem.m_Player.CurrentLevel);
            MBSingleton<CGameTimer>.Instance.AddItemForProcess(locInventoryItem);

            MBSingleton<PushManager>.Instance.ScheduledMessage(string.Empty + locInventoryItem.m_Player.m_DisplayName + " sold for 20 Silver", MBSingleton<CGameTimer>.Instance.GetDateBySeconds(locInventoryItem.m_endTimeStamp));
        }
    }

    /// <summary>
    /// Queues the combined inventory and profile update through StorageManager, then writes only
    /// the inventory to the local file.
    /// </summary>
    private void SaveUpdatedInventoryAndUserProfile()
    {
        //Invoking Storage Manager Update from here.
        Singleton<StorageManager>.Instance.UpdateCommonCollection(LoadUpdateNetworkCall.UpdateInventoryAndUserProfile);
        SerializedSave.Save<InventoryData>("Inventory", m_objInventoryData);
    }

    /// <summary>
    /// Online with a user name, loading is handed to StorageManager. Otherwise the local
    /// "Inventory" and "UserProfile" files are read, and each missing file is replaced by a fresh
    /// object built with false.
    /// </summary>
    public void LoadUpdatedInventory(string a_userName)
    {
        if (NetworkManager.Instance.IsOnline == true && a_userName != null)
        {
            StorageManager.Instance.LoadData(LoadUpdateNetworkCall.LoadInventory);
        }
        else
        {
            if (SerializedSave.FileExist("Inventory"))
            {
                DebugUtils.Log("Loading Inventory from local copy");
                SerializedSave.Load<InventoryData>("Inventory", ref m_objInventoryData, false);
                Inventory.Init();
                // The timer rebuild runs only when the inventory came from a file, since a fresh
                // inventory is built separately.
                InitializeProcessCompletionTimer();
            }
            else
            {
                DebugUtils.Warning("No inventory file available");
                Inventory = new InventoryData(false);
            }

            if (SerializedSave.FileExist("UserProfile"))
            {
                DebugUtils.Log("Loading UserProfile from local copy");
                SerializedSave.Load<CCommonUserProfile>("UserProfile", ref m_objUserProfile, false);
                
            }
            else
            {
                DebugUtils.Warning("No UserProfile file available");
                UserProfile = new CCommonUserProfile(false);
            } 
        }
        
    }
}
