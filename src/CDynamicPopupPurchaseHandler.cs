/*
 * Turns store purchase clicks into a decision about which popup to show next, then carries
 * confirmed purchases either to an app store request or to a gold deduction that grants cards.
 * PurchaseButtonClicked stores the purchase type and item id in shared fields and asks a checker
 * for that category which popup comes next. It then pushes the calling popup onto a history stack
 * and raises OnPurchaseItemButtonClicked. PurchaseConfirmationBuyClicked checks the player's level
 * or starts a store purchase, and InAppPurchaseResponse later grants gold, saves the profile and
 * shows a success or error page. m_CurrentPurchaseType, m_PurchaseItemId and m_CurrentErrorType
 * carry state between these calls, so the click must come before the confirmation, the store
 * response and the error text.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// A single scene-wide instance. OnInstanceCreated must run before any purchase call, because the
/// history stack, the price table and the product list all start out null.
/// </summary>
public class CDynamicPopupPurchaseHandler : MBSingleton<CDynamicPopupPurchaseHandler>, ISingleton
{

    /// <summary>
    /// Tells listeners which popup to open next. The checkers and the confirmation step choose a
    /// value from this set and pass it to the events below.
    /// </summary>
    public enum EShowPopupType
    {
        None,
        DynamicOfferPopup,
        HotDealsPopup,
        TakeToAppStore,             //If In App Purchase Use This.
        ProductListNotAvaiable,
        PurchseConfirmation,        //If Buying Item With Gold Use This.
        PurchaseSuccessful,
        PurchseUnsuccessful,
        InSufficentInventory,
        InSufficentGold,
        CardPackPurchased,
        ErrorPopup,
    }
    /// <summary>
    /// Names the item being bought. The first five values are card packs and the next six are gold
    /// bundles. None and RemoveAds have no case in PurchaseButtonClicked, so for them listeners
    /// receive EShowPopupType.None.
    /// </summary>
    public enum EPurchaseType
    {
        None,
        AMATEUR_PACK,
        PRO_PACK,
        PREMIER_PACK,
        SUPER_PACK,
        EPIC_PACK,
        GoldBox,
        GoldBag,
        GoldKit,
        GoldPot,
        GoldStadium,
        GoldPlanet,
        InventorySlots,
        RemoveAds,
    }

    public enum EPurchaseableType
    {
        GOLD,
        SILVER,
        INAPP
    }
    /// <summary>
    /// Rows are indexed by item id 0 to 4. Column 0 picks the route: 0 or 1 means a gold purchase,
    /// and any other value means an app store purchase. Column 1 holds the gold cost. Only row 4
    /// has route code 2 here.
    /// </summary>
    public int[,] price;
    /// <summary>
    /// Set on every PurchaseButtonClicked. InAppPurchaseResponse reads whatever value is current
    /// when the store answers and uses it to decide what to grant.
    /// </summary>
    public CDynamicPopupPurchaseHandler.EPurchaseType m_CurrentPurchaseType;
    /// <summary>
    /// One id indexes the price rows, CardPackUnlockLevel and InAppGold. It must be a valid index
    /// for each table it is used with.
    /// </summary>
    public int m_PurchaseItemId = 0;


    public Texture m_OfferTexture = null;
    /// <summary>
    /// Set just before an ErrorPopup is returned or raised. ReturnErrorMsg turns it into text, and
    /// None gives an empty string.
    /// </summary>
    public enum ErrorType
    {
        None,
        NetworkConnectionLost,
        InappPurchase,
        ProductListNotAvaiable,
        OfferExpired,
        CardPackUnlockLevelNotReached,
        Other,
    }
    /// <summary>
    /// Found by product id when a store response arrives. InAppPurchaseDataSyncCompleted reads its
    /// price and currency for analytics, so it must be non-null on a successful response.
    /// </summary>
    private IAPProduct product;
    /// <summary>
    /// Holds the store's failure text cut at its first "(". It is kept across responses until
    /// another non-null reason replaces it.
    /// </summary>
    string m_InAppPurchaseError = string.Empty;
    public ErrorType m_CurrentErrorType = ErrorType.None;
    /// <summary>
    /// Shares the same list reference as CInAppManager at creation time. A null value is treated as
    /// the product list not being loaded, and each checker turns it into an error result.
    /// </summary>
    public List<IAPProduct> m_productList_IAP;
    // Call Back For Every Purchase Item Button Clicked , To Check On Next Pop up To Show.
    public delegate void PurchaseItemButtonClicked(EShowPopupType a_PopupTypeToShow, EPurchaseType a_PurchaseType);
    /// <summary>
    /// Raised at the end of every PurchaseButtonClicked. It is invoked directly, so a listener must
    /// be attached before the first click.
    /// </summary>
    public event PurchaseItemButtonClicked OnPurchaseItemButtonClicked;

    public delegate void PurchaseConfirmationBuyButtonClicked(EShowPopupType a_PopupTypeToShow);
    /// <summary>
    /// Raised by PurchaseConfirmationBuyClicked for level checks, inventory slots and the offline
    /// error. It is invoked directly, so it also needs a subscriber.
    /// </summary>
    public event PurchaseConfirmationBuyButtonClicked OnPurchaseConfirmationBuyButtonClicked;

    public delegate void PurchaseSucccess();
    /// <summary>
    /// A one-shot callback: PurchaseCallback invokes it and then clears it, so each subscription
    /// fires at most once.
    /// </summary>
    public event PurchaseSucccess OnPurchaseSucccess;

    /// <summary>
    /// Remembers which popup opened each purchase, so the UI can step back. Each click pushes one
    /// entry and each GetPreviousPopupState call pops one.
    /// </summary>
    public Stack<EShowPopupType> m_listOfPreviousPopups;
    public void OnInstanceCreated()
    {
        // Created here rather than at the field, so SetPreviousPopupState depends on this method
        // having run first.
        m_listOfPreviousPopups = new Stack<EShowPopupType>();
        // Rows 0 to 3 copy CardPackCost[0..3] when the instance is created, so that table must
        // already be loaded with at least four entries. Later changes to it are not seen. Row 4 is
        // fixed at route code 2.
        price = new int[5, 2] { { 0, Singleton<CMasterTables>.Instance.EconomyValuesInstance.CardPackCost[0] }, { 0, Singleton<CMasterTables>.Instance.EconomyValuesInstance.CardPackCost[1] }, { 0, Singleton<CMasterTables>.Instance.EconomyValuesInstance.CardPackCost[2] }, { 0, Singleton<CMasterTables>.Instance.EconomyValuesInstance.CardPackCost[3] }, { 2, 600 }, };
        // Keeps the manager's list reference. If the manager's list is still null at this point,
        // the field stays null.
        m_productList_IAP = Singleton<CInAppManager>.Instance.ProductList_IAP;
    }
    // Actual Buy Button Click On The Card
    public void PurchaseButtonClicked(EShowPopupType a_CallingPopup, EPurchaseType a_PurchaseType, int a_ItemId = 0)
    {
        // The first step of every purchase: a type-specific checker picks the next popup, the
        // caller is pushed onto the history stack, and listeners are told. Epic packs and gold
        // bundles whose checker returns TakeToAppStore go straight on to the store purchase, with
        // no confirmation popup in between.
        DebugUtils.Log(" 000 PurchaseButtonClicked !!!!! :: " + a_PurchaseType);
        // Stored before any check, because the confirmation step and the later store response both
        // read the shared type and id rather than taking them as arguments.
        m_CurrentPurchaseType = a_PurchaseType;
        EShowPopupType l_ShowPopupTypeToShow = EShowPopupType.None;
        m_PurchaseItemId = a_ItemId;
        DebugUtils.Log("==================m_PurchaseItemId=============" + m_PurchaseItemId);

        switch (a_PurchaseType)
        {
            // These four packs are routed by column 0 of their price row. With the current table,
            // ids 0 to 3 use route code 0, so they only check slots and gold.
            case EPurchaseType.AMATEUR_PACK:
            case EPurchaseType.PRO_PACK:
            case EPurchaseType.PREMIER_PACK:
            case EPurchaseType.SUPER_PACK:
                DebugUtils.Log(" 222 PurchaseButtonClicked CARD PACK OTHERS");
                l_ShowPopupTypeToShow = PurchaseCardPackButtonClicked(a_ItemId);
                break;
            // Both branches call the same checker. They differ only in the calling popup passed on
            // to PurchaseConfirmationBuyClicked, which is DynamicOfferPopup or None.
            case EPurchaseType.EPIC_PACK:
                DebugUtils.Log(" 222 PurchaseButtonClicked CARD PACK EPIC_PACK");
                if (a_CallingPopup == EShowPopupType.DynamicOfferPopup)
                {
                    DebugUtils.Log(" 333 PurchaseButtonClicked a_CallingPopup : " + a_CallingPopup);
                    l_ShowPopupTypeToShow = PurchaseCardPackButtonClicked(a_ItemId);
                    // When the checker clears the purchase for the store, the purchase request is
                    // sent immediately, in addition to the event raised at the end of this method.
                    if (l_ShowPopupTypeToShow == EShowPopupType.TakeToAppStore)
                    {
                        DebugUtils.Log(" 333_111 PurchaseButtonClicked a_CallingPopup : " + a_CallingPopup);

                        PurchaseConfirmationBuyClicked(EShowPopupType.DynamicOfferPopup, a_PurchaseType);
                    }
                }
                else
                {


                    DebugUtils.Log(" 444 PurchaseButtonClicked a_CallingPopup : " + a_CallingPopup);
                    l_ShowPopupTypeToShow = PurchaseCardPackButtonClicked(a_ItemId);
                    if (l_ShowPopupTypeToShow == EShowPopupType.TakeToAppStore)
                    {
                        DebugUtils.Log(" 444_111 PurchaseButtonClicked a_CallingPopup : " + a_CallingPopup);

                        PurchaseConfirmationBuyClicked(EShowPopupType.None, a_PurchaseType);
                    }
                }

                break;
            // Gold bundles are always bought through the store. Their checker only looks at the
            // network and at the product list, not at slots or gold.
            case EPurchaseType.GoldBox:
            case EPurchaseType.GoldBag:
            case EPurchaseType.GoldKit:
            case EPurchaseType.GoldPot:
            case EPurchaseType.GoldStadium:
            case EPurchaseType.GoldPlanet:
                DebugUtils.Log(" 555 PurchaseButtonClicked GOLD");
                if (a_CallingPopup == EShowPopupType.DynamicOfferPopup)
                {
                    DebugUtils.Log(" 666 PurchaseButtonClicked a_CallingPopup : " + a_CallingPopup);
                    l_ShowPopupTypeToShow = PurchaseGoldBuyButtonClicked(a_ItemId, a_CallingPopup);
                    if (l_ShowPopupTypeToShow == EShowPopupType.TakeToAppStore)
                    {
                        PurchaseConfirmationBuyClicked(EShowPopupType.DynamicOfferPopup, a_PurchaseType);
                    }
                }
                else
                {
                    DebugUtils.Log(" 777 PurchaseButtonClicked a_CallingPopup : " + a_CallingPopup);

                    l_ShowPopupTypeToShow = PurchaseGoldBuyButtonClicked(a_ItemId, a_CallingPopup);
                    if (l_ShowPopupTypeToShow == EShowPopupType.TakeToAppStore)
                    {
                        DebugUtils.Log(" 888 PurchaseButtonClicked ");
                        PurchaseConfirmationBuyClicked(a_CallingPopup, a_PurchaseType);
                    }
                }
                break;
            // Paid in gold, so only the balance is compared with the next slot price.
            case EPurchaseType.InventorySlots:
                l_ShowPopupTypeToShow = PurchaseInventoryButtonClicked();
                break;
        }
        // Pushed after the switch for every purchase type, including types with no case.
        SetPreviousPopupState(a_CallingPopup);
        // Invoke The Call Back.
        OnPurchaseItemButtonClicked(l_ShowPopupTypeToShow, m_CurrentPurchaseType);
    }

    /// <summary>
    /// Route codes 0 and 1 need at least five empty slots, which matches the five cards a pack
    /// draws, and then enough gold. For example, 6 free slots with 900 gold against a cost of 1000
    /// returns InSufficentGold. Any other code needs the network, five slots and a product list
    /// before it returns TakeToAppStore. a_Id must be between 0 and 4.
    /// </summary>
    private EShowPopupType PurchaseCardPackButtonClicked(int a_Id)
    {
        if ((price[a_Id, 0] == 0) || (price[a_Id, 0] == 1))
        {
            DebugUtils.Log("Calling Card Pack Normal", 9, DebugCategory.ALL);
            // Check For Inventory Slots.
            if (Singleton<CUserInventory>.Instance.GetEmptyInventorySlots() >= 5)
            {
                // Can Buy IF Enough Money Is There In Gold.
                if (Singleton<CUserInventory>.Instance.UserProfile.Gold >= price[a_Id, 1])
                {
                    return EShowPopupType.PurchseConfirmation;
                }
                return EShowPopupType.InSufficentGold;
            }
            return EShowPopupType.InSufficentInventory;
        }
        // Reached only for route codes other than 0 or 1, which with the current table means id 4.
        DebugUtils.Log("^^^^^^^ 1111 Calling Card Pack EPIC PACK", 9, DebugCategory.ALL);
        // Pay With The Money From The Public Info Google /apple
        if (Singleton<NetworkManager>.Instance.IsOnline)
        {
            DebugUtils.Log("^^^^^^^ 2222 Calling Card Pack EPIC PACK", 9, DebugCategory.ALL);
            if (Singleton<CUserInventory>.Instance.GetEmptyInventorySlots() >= 5)
            {
                DebugUtils.Log("^^^^^^^ 33333 Calling Card Pack EPIC PACK", 9, DebugCategory.ALL);
                // Unlike the gold checker, this sets the error type and returns ErrorPopup, so
                // ReturnErrorMsg can explain the failure.
                if (m_productList_IAP == null)
                {
                    DebugUtils.Log("^^^^^^^ 44444 Product list not avaiable", 9, DebugCategory.ALL);
                    m_CurrentErrorType = ErrorType.ProductListNotAvaiable;
                    return EShowPopupType.ErrorPopup;
                }
                DebugUtils.Log("^^^^^^^ 55555 Calling Card Pack EPIC PACK", 9, DebugCategory.ALL);
                DebugUtils.Log("IN APP PURCHASE EPIC PACK", 0, DebugCategory.ALL);

                return EShowPopupType.TakeToAppStore;
            }
            DebugUtils.Log("^^^^^^^ 66666 Calling Card Pack EPIC PACK LOW ON INVENTORY", 9, DebugCategory.ALL);
            return EShowPopupType.InSufficentInventory;
        }
        DebugUtils.Log("^^^^^^^ 77777 Calling Card Pack EPIC PACK NETOWRK LOST", 9, DebugCategory.ALL);
        // Being offline is checked before slots, so an offline player sees the network error even
        // when the inventory is full.
        m_CurrentErrorType = ErrorType.NetworkConnectionLost;
        return EShowPopupType.ErrorPopup;
    }

    /// <summary>
    /// a_id and a_CallingPopup are only logged. A missing product list returns the
    /// ProductListNotAvaiable popup type directly and leaves m_CurrentErrorType unchanged.
    /// </summary>
    private EShowPopupType PurchaseGoldBuyButtonClicked(int a_id, EShowPopupType a_CallingPopup)
    {
        DebugUtils.Log(" 111 PurchaseGoldBuyButtonClicked : " + a_CallingPopup);
        if (Singleton<NetworkManager>.Instance.IsOnline)
        {
            if (m_productList_IAP == null)
            {
                return EShowPopupType.ProductListNotAvaiable;
            }
            return EShowPopupType.TakeToAppStore;
        }
        // Recorded so that the error popup's text comes from ReturnErrorMsg.
        m_CurrentErrorType = ErrorType.NetworkConnectionLost;
        return EShowPopupType.ErrorPopup;
    }

    /// <summary>
    /// Compares the balance with the price of the next slot. The check passes when gold equals the
    /// price exactly.
    /// </summary>
    private EShowPopupType PurchaseInventoryButtonClicked()
    {
        if (Singleton<CUserInventory>.Instance.UserProfile.Gold >= CalculateInventorySlotPrice())
        {
            return EShowPopupType.PurchseConfirmation;
        }
        return EShowPopupType.InSufficentGold;
    }
    public int CalculateInventorySlotPrice()
    {
        // The price is looked up by how many slots have already been bought, so each purchase
        // moves to the next price in the master table.
        int l_Price = Singleton<CMasterTables>.Instance.GetInventorySlotPrice(Singleton<CUserInventory>.Instance.Inventory.PurchasedInventorySlotCount);
        return l_Price;
    }

    private void SetPreviousPopupState(EShowPopupType a_PreviousPopup)
    {
        // Duplicates are allowed, so pressing buy twice from the same popup stacks it twice.
        m_listOfPreviousPopups.Push(a_PreviousPopup);
    }
    public EShowPopupType GetPreviousPopupState()
    {
        EShowPopupType l_PopupType = EShowPopupType.None;
        // An empty stack gives None instead of throwing, so callers can treat None as having
        // nowhere to return to.
        if (m_listOfPreviousPopups.Count <= 0)
        {
            l_PopupType = EShowPopupType.None;
        }
        else
        {
            l_PopupType = m_listOfPreviousPopups.Pop();
        }
        return l_PopupType;
    }

    // THis Is The Actual Buy Button Clicked On The Buy Item Confirmation Menu.
    public void PurchaseConfirmationBuyClicked(EShowPopupType a_CallingPopup, EPurchaseType a_PurchaseType)
    {
        // Nothing is charged offline; the error type is set and listeners receive ErrorPopup. When
        // online, card packs are checked against their unlock level, store items start a purchase
        // whose result arrives through InAppPurchaseResponse, and inventory slots report success
        // straight away.
        if (Singleton<NetworkManager>.Instance.IsOnline)
        {
            switch (a_PurchaseType)
            {
                case EPurchaseType.AMATEUR_PACK:
                case EPurchaseType.PRO_PACK:
                case EPurchaseType.PREMIER_PACK:
                case EPurchaseType.SUPER_PACK:
                    DebugUtils.Log("OnPurchaseConfimationBuyClicked CHECK PLAYERS LEVEL BEFORE PURCHASING CARD PACK ---- !!!!");
                    // Check For The Player Level With The Card Pack Unlock Level , If Player Level Is Smaller Do Not Let Him Unlock Card Pack.
                    int l_CardPackUnlockLevel = Singleton<CMasterTables>.Instance.EconomyValuesInstance.CardPackUnlockLevel[m_PurchaseItemId];
                    int l_CurrentPlayerLevel = CExperiencePointsSystem.p_ExperiencePointsInstance.GetUserCurrentLevel();
                    // For example, a player at level 7 buying a pack that unlocks at 10 gets the
                    // CardPackUnlockLevelNotReached error. That error message reads the same
                    // m_PurchaseItemId to show the required level.
                    if (l_CurrentPlayerLevel >= l_CardPackUnlockLevel)
                    {
                        OnPurchaseConfirmationBuyButtonClicked(EShowPopupType.PurchaseSuccessful);

                    }
                    else
                    {
                        m_CurrentErrorType = ErrorType.CardPackUnlockLevelNotReached;
                        OnPurchaseConfirmationBuyButtonClicked(EShowPopupType.ErrorPopup);
                        // Returns here so that nothing else runs after the error has been raised.
                        return;

                    }
                    break;
                // No confirmation event is raised for store items. The success or failure page is
                // shown later, from the store response.
                case EPurchaseType.EPIC_PACK:
                    DebugUtils.Log("^^^^^^^^^^^^ PurchaseConfirmationBuyClicked CALLED ");
                    PurchaseInAppCommonFlow("10100_1");
                    break;
                case EPurchaseType.GoldBag:

                    DebugUtils.Log("^^^^^^^^^^^^ PurchaseConfirmationBuyClicked CALLED ");
                    PurchaseInAppCommonFlow("10010_1");
                    break;
                case EPurchaseType.GoldBox:
                    DebugUtils.Log("^^^^^^^^^^^^ PurchaseConfirmationBuyClicked CALLED ");
                    PurchaseInAppCommonFlow("10030_1");
                    break;
                case EPurchaseType.GoldPot:
                    DebugUtils.Log("^^^^^^^^^^^^ PurchaseConfirmationBuyClicked CALLED ");
                    PurchaseInAppCommonFlow("10060_1");
                    break;
                case EPurchaseType.GoldKit:
                    DebugUtils.Log("^^^^^^^^^^^^ PurchaseConfirmationBuyClicked CALLED ");
                    PurchaseInAppCommonFlow("10020_1");
                    break;
                case EPurchaseType.GoldPlanet:
                    DebugUtils.Log("^^^^^^^^^^^^ PurchaseConfirmationBuyClicked CALLED ");
                    PurchaseInAppCommonFlow("10050_1");
                    break;
                case EPurchaseType.GoldStadium:
                    DebugUtils.Log("^^^^^^^^^^^^ PurchaseConfirmationBuyClicked CALLED ");
                    break;
                // The gold was already checked in PurchaseInventoryButtonClicked, and is not
                // checked again here.
                case EPurchaseType.InventorySlots:
                    DebugUtils.Log("^^^^^^^^^^^^ PurchaseConfirmationBuyClicked CALLED ");
                    OnPurchaseConfirmationBuyButtonClicked(EShowPopupType.PurchaseSuccessful);
                    break;
            }
        }
        else
        {
            // This is the only branch that reports for every purchase type; while online, store
            // items report only through the later response.
            m_CurrentErrorType = ErrorType.NetworkConnectionLost;
            OnPurchaseConfirmationBuyButtonClicked(EShowPopupType.ErrorPopup);

        }
    }

    #region IN APP PURCHASE

    // IN APP SUCCESSFULL
    public void InAppPurchaseResponse(object[] a_arrObj)
    {
        // Expects element 0 to be the product id, element 1 a boxed bool for success and element 2
        // an error object or null. A different type in element 1 makes the cast throw. On success,
        // gold bundles add InAppGold[m_PurchaseItemId] before the profile is saved and the success
        // flow runs. On failure, the offer UI for the current state is closed and the error page
        // is shown.
        DebugUtils.Log("InAppPurchaseResponse", 9, DebugCategory.ALL);
        DebugUtils.Log("InAppPurchaseResponse 333", 9, DebugCategory.ALL);

        string l_ProductId = a_arrObj[0].ToString();
        bool l_ResponseSucceed = (bool)a_arrObj[1];

        // FirstOrDefault gives null when no entry matches the id. The success path later reads the
        // product's price fields, so a successful response depends on the id being in the list.
        product = MBSingleton<CDynamicPopupPurchaseHandler>.Instance.m_productList_IAP.FirstOrDefault(item => item.productId == l_ProductId);

        if (l_ResponseSucceed)
        {
            DebugUtils.Log("InAppPurchaseResponse DID Succeed", 9, DebugCategory.ALL);
            string l_ScarceType = string.Empty;
            string l_AssetType = string.Empty;
            // What is granted depends on the stored purchase type, not on the product id in the
            // response.
            if (m_CurrentPurchaseType == EPurchaseType.GoldBag ||
                m_CurrentPurchaseType == EPurchaseType.GoldBox ||
                m_CurrentPurchaseType == EPurchaseType.GoldPot ||
                m_CurrentPurchaseType == EPurchaseType.GoldKit ||
                m_CurrentPurchaseType == EPurchaseType.GoldPlanet ||
                m_CurrentPurchaseType == EPurchaseType.GoldStadium)
            {
                DebugUtils.Log("InAppPurchaseResponse OF Type GOLD 111", 9, DebugCategory.ALL);
                l_ScarceType = "Consumable";
                l_AssetType = "Gold";
                // For example, with m_PurchaseItemId 2 the gold added is InAppGold[2], with zero
                // added to the second amount.
                int l_NumGold = Singleton<CMasterTables>.Instance.EconomyValuesInstance.InAppGold[m_PurchaseItemId];
                CGameFSM.Instance.AddGoldAndDust(l_NumGold, 0);
            }
            else if (m_CurrentPurchaseType == EPurchaseType.EPIC_PACK)
            {
                DebugUtils.Log("InAppPurchaseResponse OF Type Epic Pack 111", 9, DebugCategory.ALL);
                l_ScarceType = "Durable";
                l_AssetType = "Card_Pack";
            }
            // Saves the profile after the gold is added, so the save includes the new balance.
            Singleton<StorageManager>.Instance.UpdateCommonCollection(LoadUpdateNetworkCall.UpdateUserProfile);
            InAppPurchaseDataSyncCompleted();

        }
        else
        {

            DebugUtils.Log("InAppPurchaseResponse DID NOT Succeed", 9, DebugCategory.ALL);
            // In the store the hot deals popup is reactivated; in any other state an open
            // promotion popup is removed.
            if (CGameFSM.Instance.CurrentState.m_stateEvent == CGameState.StateEvents.STORE_STATE)
            {
                DebugUtils.Log("InAppPurchaseResponse OF Type Epic Pack 555 Store State", 9, DebugCategory.ALL);
                CHotDealsContainerScript.Instance.ActivatePopupForInApppurchase();
            }
            else   // Main Menu
            {
                DebugUtils.Log("InAppPurchaseResponse OF Type Epic Pack 666 Other State", 9, DebugCategory.ALL);
                if (CUIManager.Instance.GetPageByEnum(CUIPage.EUIPageId.PROMOTION_POPUP_PAGE) != null)
                {
                    CUIManager.Instance.RemovePage(CUIPage.EUIPageId.PROMOTION_POPUP_PAGE);
                }
            }
            // Get The Error Reason From The Inapp Callback
            if (a_arrObj[2] != null)
            {
                // Cuts the text at its first "(", so "Payment cancelled (code 2)" becomes "Payment
                // cancelled ". Text without "(" is kept whole.
                m_InAppPurchaseError = a_arrObj[2].ToString();
                if (m_InAppPurchaseError.IndexOf("(") > -1)
                {
                    m_InAppPurchaseError = m_InAppPurchaseError.Substring(0, m_InAppPurchaseError.IndexOf("("));
                }
            }

            // Reuses an open flow page if there is one. Otherwise a new page is added, and the
            // same handler runs once the page exists.
            if (CUIManager.Instance.GetPageByEnum(CUIPage.EUIPageId.PURCHASE_COMMON_FLOW_PAGE) != null)
            {
                DebugUtils.Log("InAppPurchaseResponse PURCHASE_COMMON_FLOW_PAGE IS AVAIABLE", 9, DebugCategory.ALL);
                PurchaseUnSuccessfulFlowPageAdded(CUIManager.Instance.GetPageByEnum(CUIPage.EUIPageId.PURCHASE_COMMON_FLOW_PAGE));
            }
            else
            {
                DebugUtils.Log("InAppPurchaseResponse PURCHASE_COMMON_FLOW_PAGE IS NOT AVAIABLE ADDED NEW PAGE", 9, DebugCategory.ALL);


                CUIManager.Instance.AddPage(CUIPage.EUIPageId.PURCHASE_COMMON_FLOW_PAGE, PurchaseUnSuccessfulFlowPageAdded);
            }

        }

    }
    /// <summary>
    /// Clearing after invoking makes the callback one-shot, so a second successful purchase does
    /// not repeat the first subscriber's work.
    /// </summary>
    public void PurchaseCallback()
    {
        if (OnPurchaseSucccess != null)
        {
            OnPurchaseSucccess.Invoke();
            OnPurchaseSucccess = null;

        }

    }

    /// <summary>
    /// Used both directly and as the AddPage callback. It assumes the page is a
    /// CPurchaseCommonFlowPage.
    /// </summary>
    public void PurchaseSuccessfulFlowPageAdded(CUIPage a_Page)
    {
        DebugUtils.Log("PurchaseCommonFlowPageAdded PAGE ADDED WITH PURCHASE SUCCESSFUL PAGE ACTIVE !!!", 9, DebugCategory.ALL);
        (a_Page as CPurchaseCommonFlowPage).ActivatePopup(EShowPopupType.PurchaseSuccessful, EPurchaseType.None, string.Empty, 0);
    }

    public void PurchaseUnSuccessfulFlowPageAdded(CUIPage a_Page)
    {
        // Set before the popup is activated, so that its message is the trimmed store text held in
        // m_InAppPurchaseError.
        m_CurrentErrorType = ErrorType.InappPurchase;
        DebugUtils.Log("PurchaseCommonFlowPageAdded PAGE ADDED WITH PURCHASE UNSUCCESSFUL PAGE ACTIVE !!!", 9, DebugCategory.ALL);

        (a_Page as CPurchaseCommonFlowPage).ActivatePopup(EShowPopupType.ErrorPopup, EPurchaseType.None, string.Empty, 0);
    }
    #endregion
    #region InAppPurchase Specific Methods

    /// <summary>
    /// Removing before adding keeps exactly one subscription, however many purchases are started.
    /// If the manager instance is null, no request is sent and no response arrives.
    /// </summary>
    private void PurchaseInAppCommonFlow(string a_ProductID)
    {
        if (Singleton<CInAppManager>.Instance != null)
        {
            // Just to make sure we don't get the call twice
            Singleton<CInAppManager>.Instance.OnInAppPurchaseResponse -= InAppPurchaseResponse;
            Singleton<CInAppManager>.Instance.OnInAppPurchaseResponse += InAppPurchaseResponse;
            Singleton<CInAppManager>.Instance.PurchaseConsumable(a_ProductID);
        }
    }

    /// <summary>
    /// Runs and clears the one-shot success callback first. It then animates the gold counter for
    /// whichever page matches the current state and saves the profile.
    /// </summary>
    public void GoldPurchasedSuccessfully()
    {
        PurchaseCallback();

        DebugUtils.Log(m_PurchaseItemId + "==================m_PurchaseItemId=============" + m_PurchaseItemId);
        int l_NumGold = Singleton<CMasterTables>.Instance.EconomyValuesInstance.InAppGold[m_PurchaseItemId];
        DebugUtils.Log(m_PurchaseItemId + "==================numGold=============" + l_NumGold);
        if (CMainMenuPage.Instance != null && CGameFSM.Instance.CurrentState.m_stateEvent == CGameState.StateEvents.MAINMENU_STATE)
        {
            CMainMenuPage.Instance.m_TopBarScriptScript.StartGoldAnimation();
        }
        if (CStorePage_new.Instance != null && CGameFSM.Instance.CurrentState.m_stateEvent == CGameState.StateEvents.STORE_STATE)
        {
            CStorePage_new.Instance.m_TopBarScriptScript.StartGoldAnimation();
        }
        Singleton<StorageManager>.Instance.UpdateCommonCollection(LoadUpdateNetworkCall.UpdateUserProfile);
    }
    /// <summary>
    /// Id 4 is paid through the store, so it draws cards without any gold deduction or gold
    /// analytics. Ids 0 to 3 draw cards, post a gold spending event, deduct the price and animate
    /// both counters. Every path ends by adding the five cards to the inventory.
    /// </summary>
    public void CardPackPurchasedSuccessfully()
    {
        List<CPlayerData> l_CardList = new List<CPlayerData>();
        if (m_PurchaseItemId == 4)
        {
            // Passes 3 for id 4; GetCardsBasedOnCardPackProbability adds one, so pack type 4 is
            // looked up in the probability table.
            l_CardList = GetCardsBasedOnCardPackProbability(m_PurchaseItemId - 1);
            // Update The Top Bar
            if (CStorePage_new.Instance != null && CGameFSM.Instance.CurrentState.m_stateEvent == CGameState.StateEvents.STORE_STATE)
            {
                CStorePage_new.Instance.m_TopBarScriptScript.StartInventorySlotAnimation(true);
            }
            if (CMainMenuPage.Instance != null && CGameFSM.Instance.CurrentState.m_stateEvent == CGameState.StateEvents.MAINMENU_STATE)
            {
                CMainMenuPage.Instance.m_TopBarScriptScript.StartInventorySlotAnimation(true);
            }
        }
        else
        {
            l_CardList = GetCardsBasedOnCardPackProbability(m_PurchaseItemId);
            string l_PlacementPage = string.Empty;
            // The analytics label depends on where the purchase happened: "featured" from the main
            // menu and "offer" anywhere else.
            if (CGameFSM.Instance.CurrentState.m_stateEvent == CGameState.StateEvents.MAINMENU_STATE)
            {
                l_PlacementPage = "featured";

            }
            else
            {
                l_PlacementPage = "offer";
            }
            // The four branches differ only in the pack label. The remaining balance is computed
            // as gold minus price before DeductGold runs, so it reports the balance after the
            // purchase.
            if (m_PurchaseItemId == 0)
            {
                Singleton<IXVANIAEventPost>.Instance.PostInAppCurrencyInfo(
                    "gold",
                    price[m_PurchaseItemId, 1] + "",
                    l_PlacementPage + "_gold",
                    "durable",
                    "card_pack",
                    (Singleton<CUserInventory>.Instance.UserProfile.Gold - price[m_PurchaseItemId, 1]) + "",
                    (Singleton<CUserInventory>.Instance.UserProfile.PlayerLevel) + "",
                    0,
                    l_PlacementPage + "_card_pack_bronze",
                    "1"
                    , ""
                    );
            }
            else if (m_PurchaseItemId == 1)
            {
                Singleton<IXVANIAEventPost>.Instance.PostInAppCurrencyInfo(
                    "gold",
                    price[m_PurchaseItemId, 1] + "",
                    l_PlacementPage + "_gold",
                    "durable",
                    "card_pack",
                   (Singleton<CUserInventory>.Instance.UserProfile.Gold - price[m_PurchaseItemId, 1]) + "",
                    (Singleton<CUserInventory>.Instance.UserProfile.PlayerLevel) + "",
                    0,
                    l_PlacementPage + "_card_pack_silver",
                    "1"
                    , ""
                    );
            }
            else if (m_PurchaseItemId == 2)
            {
                Singleton<IXVANIAEventPost>.Instance.PostInAppCurrencyInfo(
                    "gold",
                    price[m_PurchaseItemId, 1] + "",
                    l_PlacementPage + "_gold",
                    "durable",
                    "card_pack",
                    (Singleton<CUserInventory>.Instance.UserProfile.Gold - price[m_PurchaseItemId, 1]) + "",
                    (Singleton<CUserInventory>.Instance.UserProfile.PlayerLevel) + "",
                    0,
                    l_PlacementPage + "_card_pack_gold",
                    "1"
                    , ""
                    );
            }
            else if (m_PurchaseItemId == 3)
            {
                Singleton<IXVANIAEventPost>.Instance.PostInAppCurrencyInfo(
                    "gold",
                    price[m_PurchaseItemId, 1] + "",
                    l_PlacementPage + "_gold",
                    "durable",
                    "card_pack",
                    (Singleton<CUserInventory>.Instance.UserProfile.Gold - price[m_PurchaseItemId, 1]) + "",
                    (Singleton<CUserInventory>.Instance.UserProfile.PlayerLevel) + "",
                    0,
                    l_PlacementPage + "_card_pack_legendary",
                    "1"
                    , ""
                    );
            }
            // Calculate Only The Gold Spent Not The IAP_COST
            Singleton<CUserInventory>.Instance.UserProfile.DeductGold(price[m_PurchaseItemId, 1]);

            // The counters animate after the deduction, so they show the reduced balance.
            if (CStorePage_new.Instance != null && CGameFSM.Instance.CurrentState.m_stateEvent == CGameState.StateEvents.STORE_STATE)
            {
                CStorePage_new.Instance.m_TopBarScriptScript.StartGoldAnimation();
                CStorePage_new.Instance.m_TopBarScriptScript.StartInventorySlotAnimation(true);
            }
            if (CMainMenuPage.Instance != null && CGameFSM.Instance.CurrentState.m_stateEvent == CGameState.StateEvents.MAINMENU_STATE)
            {
                CMainMenuPage.Instance.m_TopBarScriptScript.StartGoldAnimation();
                CMainMenuPage.Instance.m_TopBarScriptScript.StartInventorySlotAnimation(true);
            }
        }
        // The same list is shown by the pack container and added to the inventory. The earlier
        // five-slot check is what leaves room for it.
        CCardPackContainerScript.Instance.SetPlayerList(l_CardList);
        CGameFSM.Instance.UserInventory.AddItemListToInventory(l_CardList);
        // The card pack popup is shown only when the flow page is already open; no page is added
        // here.
        if (CUIManager.Instance.GetPageByEnum(CUIPage.EUIPageId.PURCHASE_COMMON_FLOW_PAGE) != null)
        {
            (CUIManager.Instance.GetPageByEnum(CUIPage.EUIPageId.PURCHASE_COMMON_FLOW_PAGE) as CPurchaseCommonFlowPage).ActivatePopup(EShowPopupType.CardPackPurchased, CDynamicPopupPurchaseHandler.EPurchaseType.None);
        }

    }

    /// <summary>
    /// The pack index is shifted up by one to read the probability row. Each of the five tiers with
    /// a positive weight joins the weighted choice. Five cards are drawn: the third always comes
    /// from the tier equal to the shifted index, and the rest come from weighted tiers. For
    /// example, pack 0 becomes 1, and with weights {50,30,20,0,0} only tiers 0 to 2 can be chosen.
    /// </summary>
    private List<CPlayerData> GetCardsBasedOnCardPackProbability(int a_currentPackType)
    {
        DebugUtils.Log("*$&^%$*^&$*&^ a_currentPackType " + a_currentPackType, 9, DebugCategory.ALL);
        a_currentPackType = a_currentPackType + 1;// to match the master table
        List<CPlayerData> l_CardList = new List<CPlayerData>();

        List<CPlayerData>[] l_tieredList = new List<CPlayerData>[5];

        List<KeyValuePair<int, double>> weights = new List<KeyValuePair<int, double>>();
        for (int j = 0; j < 5; j++)
        {
            // Loads every tier's card list, including tiers with zero weight, because the fixed
            // third draw can use a tier outside the weights.
            l_tieredList[j] = Singleton<CMasterTables>.Instance.GetPlayerDataList(CUserInventory.CardFilter.Tier, j, -1, -1, -1);

            int l_NumUSerList = Singleton<CMasterTables>.Instance.EconomyValuesInstance.ProbabilityForCardPack(a_currentPackType)[j];
            if (l_NumUSerList > 0)
            {
                // Tiers with zero or negative probability are left out, so they can never be
                // chosen for the weighted draws.
                weights.Add(new KeyValuePair<int, double>(j, l_NumUSerList));
            }
            DebugUtils.Log("Added Key: " + j + " Weigtage: " + l_NumUSerList, 5, DebugCategory.ALL);
        }
        DebugUtils.Log("*$&^%$*^&$*&^  tieredList ::: " + l_tieredList.Length, 9, DebugCategory.ALL);
        DebugUtils.Log("*$&^%$*^&$*&^  tieredList COUNT ::: " + l_tieredList.Count(), 9, DebugCategory.ALL);

        for (int i = 0; i < 5; i++)
        {
            // The shifted pack index is used directly as a tier index, so it must be 4 or less. An
            // empty tier list makes Random.Range return 0, and indexing that empty list throws.
            if (i == 2)
            {
                // Expicity For Rare And Above
                l_CardList.Add(l_tieredList[a_currentPackType][UnityEngine.Random.Range(0, l_tieredList[a_currentPackType].Count)]);
            }
            else
            {
                int l_RandomCardType = CUtilities.ProbabilityGeneratorForCards(weights);
                DebugUtils.Log("randomCardType: " + l_RandomCardType, 5, DebugCategory.ALL);
                // Random.Range with ints excludes the upper bound, so the index always falls
                // within the chosen tier's list.
                l_CardList.Add(l_tieredList[l_RandomCardType][UnityEngine.Random.Range(0, l_tieredList[l_RandomCardType].Count)]);
            }
        }
        return l_CardList;
    }

    public float GetInAppCardPrice(int a_ProductID)
    {
        // With a product list, each entry before the matching product sets the price to the gold
        // cost in row a_ProductID. The matching entry replaces it with the store price and stops
        // the loop. Without a list, the last row whose route code is 2 supplies the value.
        float l_price = 0;
        if (m_productList_IAP != null)
        {
            // Find The Product Id 
            IAPProduct l_product = null;
            for (int i = 0; i < m_productList_IAP.Count; i++)
            {
                if (m_productList_IAP[i] != null && m_productList_IAP[i].productId == "10100_1")
                {

                    l_product = m_productList_IAP[i];
                    if (l_product != null)
                    {
                        // Country Currency Symbol Is Appended To the Price , Dont Display The Same 
                        int l_Index = 0;
                        float l_Number = 0;
                        // Counts the leading characters that do not parse as a digit. For "$4.99",
                        // l_Index becomes 1 and the rest parses as 4.99.
                        foreach (char ch in l_product.price)
                        {
                            if (float.TryParse(ch.ToString(), out l_Number))
                            {
                                break;
                            }
                            else
                            {
                                l_Index++;
                            }
                        }
                        // The invariant culture makes "." the decimal separator, whatever the
                        // device's locale.
                        l_price = float.Parse(l_product.price.Substring(l_Index), System.Globalization.CultureInfo.InvariantCulture);
                        break;
                    }
                }
                else
                {
                    l_price = float.Parse(MBSingleton<CDynamicPopupPurchaseHandler>.Instance.price[a_ProductID, 1].ToString());
                }
            }
        }
        else
        {
            // LOCAL CARD PACK STATIC VALUES
            DebugUtils.Log("InApp product list is NULL", 0, DebugCategory.ALL);
            // With the current table only row 4 has code 2, so this returns row 4's gold cost.
            for (int i = 0; i < 5; i++)
            {
                // Legendary Card Pack 
                if (price[i, 0] == 2)
                {
                    l_price = price[i, 1];
                }
            }
        }
        return l_price;

    }


    /// <summary>
    /// Maps the stored error type to a message. None gives an empty string. The unlock-level
    /// message reads CardPackUnlockLevel at the current m_PurchaseItemId, so it needs the id from
    /// the failed purchase.
    /// </summary>
    public string ReturnErrorMsg()
    {
        string l_Error = string.Empty;
        switch (m_CurrentErrorType)
        {
            case ErrorType.NetworkConnectionLost:
                l_Error = "You are not connected to internet,please connect and try again";
                break;
            case ErrorType.InappPurchase:
                l_Error = m_InAppPurchaseError;
                break;
            case ErrorType.ProductListNotAvaiable:
                l_Error = "Product list is not avaialble !";
                break;
            case ErrorType.Other:
                l_Error = "SomeOther Error Has Occored";
                break;
            case ErrorType.OfferExpired:
                l_Error = "This offer is expired";
                break;
            case ErrorType.CardPackUnlockLevelNotReached:
                l_Error = "To purchase card pack reach level " + Singleton<CMasterTables>.Instance.EconomyValuesInstance.CardPackUnlockLevel[m_PurchaseItemId];
                break;
            default:
                break;
        }
        return l_Error;
    }
    #endregion

    #region TRY TO SHIFT

    #region IN App PURCHASE DATA SYNC COMPLETE

    /// <summary>
    /// Runs after a successful store purchase. It closes or refreshes the offer UI for the current
    /// state, shows the success page, and then posts payment analytics labelled "featured_" or
    /// "offer_" plus the purchase type name, for example "featured_GoldBag". It reads the product
    /// field set in InAppPurchaseResponse.
    /// </summary>
    private void InAppPurchaseDataSyncCompleted()
    {
        // The hot deals popup is reactivated only when the store is on its hot deals tab. A main
        // menu purchase instead removes any open promotion popup.
        if (CGameFSM.Instance.CurrentState.m_stateEvent == CGameState.StateEvents.STORE_STATE && CStorePage_new.Instance.m_SelectedTabId == CStorePage_new.EStoreTabId.HotDeals)
        {
            CHotDealsContainerScript.Instance.ActivatePopupForInApppurchase();
        }
        else if (CGameFSM.Instance.CurrentState.m_stateEvent == CGameState.StateEvents.MAINMENU_STATE) // Main Menu
        {
            if (CUIManager.Instance.GetPageByEnum(CUIPage.EUIPageId.PROMOTION_POPUP_PAGE) != null)
            {
                CUIManager.Instance.RemovePage(CUIPage.EUIPageId.PROMOTION_POPUP_PAGE);
            }
        }
        // Reuses the open flow page if there is one; otherwise a page is added and the success
        // popup is activated in the AddPage callback.
        if (CUIManager.Instance.GetPageByEnum(CUIPage.EUIPageId.PURCHASE_COMMON_FLOW_PAGE) != null)
        {
            DebugUtils.Log(" MAIN MENU InAppPurchaseDataSyncCompleted InAppPurchaseResponse PURCHASE_COMMON_FLOW_PAGE IS AVAIABLE", 9, DebugCategory.ALL);
            PurchaseSuccessfulFlowPageAdded(CUIManager.Instance.GetPageByEnum(CUIPage.EUIPageId.PURCHASE_COMMON_FLOW_PAGE));
        }
        else
        {
            DebugUtils.Log(" MAIN MENU InAppPurchaseDataSyncCompleted InAppPurchaseResponse PURCHASE_COMMON_FLOW_PAGE IS NOT AVAIABLE ADDED NEW PAGE", 9, DebugCategory.ALL);


            CUIManager.Instance.AddPage(CUIPage.EUIPageId.PURCHASE_COMMON_FLOW_PAGE, PurchaseSuccessfulFlowPageAdded);
        }
        // Post The data Dma And kOch
        if (CGameFSM.Instance.CurrentState.m_stateEvent == CGameState.StateEvents.STORE_STATE)
        {
            // Featue Route
            Singleton<IXVANIAEventPost>.Instance.PostPaymentInfo(
                           "featured_" + m_CurrentPurchaseType.ToString(),
                           "1",
                           product.price,
                           product.currencyCode,
                           "featured_iap"
                           );
            // The second event poster receives priceForAnalytics instead of the displayed price
            // string, with the same name, count and currency.
            Singleton<CKochavaEventPost>.Instance.PostPaymentInfo(
                           "featured_" + m_CurrentPurchaseType.ToString(),
                           "1",
                           product.priceForAnalytics,
                           product.currencyCode,
                           "featured_iap"
                           );
        }
        else
        {
            //Offer Route
            Singleton<IXVANIAEventPost>.Instance.PostPaymentInfo(
                           "offer_" + m_CurrentPurchaseType.ToString(),
                           "1",
                           product.price,
                           product.currencyCode,
                           "offer_iap"
                           );
            // The offer route mirrors the featured route, differing only in the prefix and the
            // placement label.
            Singleton<CKochavaEventPost>.Instance.PostPaymentInfo(
                           "offer_" + m_CurrentPurchaseType.ToString(),
                           "1",
                           product.priceForAnalytics,
                           product.currencyCode,
                           "offer_iap"
                           );
        }
    }
    #endregion IN App PURCHASE DATA SYNC COMPLETE
    #endregion
}
