/*
 * Bridges the game and the store purchasing layer: it caches the product catalogue, starts
 * purchases and routes each purchase result to the screen or feature that has to react.
 * RequestProductData raises the ItemDescriptionReceived event, and its handler filters the
 * incoming list into a fixed order and derives the player's region from the first kept product's
 * currency code. Purchases go out through UnityIAPManager; PurcahseComplete turns the store's
 * result into an ItemPurchased event, and OnItemPurchased picks a receiver from the current game
 * state, the product id and the popup handler's purchase type. OnInstanceCreated must run before
 * either event fires, because it registers the handlers that OnDisable later removes.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Purchasing;

/// <summary>
/// Reached through the Singleton base; OnInstanceCreated is the hook where the event handlers get
/// registered.
/// </summary>
public class CInAppManager : Singleton<CInAppManager>,ISingleton
{
	/// <summary>
	/// OnInstanceCreated resets this to false, and nothing in this class sets it to true; only
	/// outside callers can do that through IsBillingSupported.
	/// </summary>
	private bool m_isBillingSupported;
    //Product Array

    public const string PRODUCT_ID_BAG_OF_GOLD = "10010_1";
    /// <summary>
    /// Store product ids. OnItemPurchased compares the incoming store-specific id against them.
    /// Every id declared here except PRODUCT_ID_STADIUM_OF_GOLD is also one of the lookup keys in
    /// ItemDescriptionReceived.
    /// </summary>
    public const string PRODUCT_ID_KIT_OF_GOLD = "10020_1";
    public const string PRODUCT_ID_POT_OF_GOLD = "10060_1";
    public const string PRODUCT_ID_BOX_OF_GOLD = "10030_1";
    public const string PRODUCT_ID_STADIUM_OF_GOLD = "10040_1";
    public const string PRODUCT_ID_PLANET_OF_GOLD = "10050_1";
    public const string PRODUCT_ID_EPIC_PACK = "10100_1";
	public const string PRODUCT_ID_WORLD_CUP_UNLOCK = "12500_1";
						
    /// <summary>
    /// NO_ADS and ONLY_BATTING have their own branches in OnItemPurchased and are kept out of the
    /// main-menu sale popup route. The silver ids have no branch of their own and take the generic
    /// routes.
    /// </summary>
    public const string PRODUCT_ID_NO_ADS = "30100_1";
    public const string PRODUCT_ID_ONLY_BATTING = "30500_1";
    public const string PRODUCT_ID_KIT_OF_SILVER = "20020_1";
    public const string PRODUCT_ID_POT_OF_SILVER = "20060_1";
    public const string PRODUCT_ID_BOX_OF_SILVER = "20030_1";
    public const string PRODUCT_ID_UNIVERSE_OF_SILVER = "20050_1";

    /// <summary>
    /// Ticket purchases are kept out of the sale popup route and land in an empty branch. In the
    /// store state, outside the HotDeals tab, the store page is the only receiver; in any other
    /// state nothing reacts to them.
    /// </summary>
    public const string TICKET_PACK_1 = "40100_1";
    public const string TICKET_PACK_2 = "40200_1";
    public const string TICKET_PACK_3 = "40300_1";
    /// <summary>
    /// Each overs product unlocks one quick-match length and also grants ad removal. It writes a
    /// DefaultOvers pref value: 20 overs gives 3, 5 overs gives 2 and 2 overs gives 1.
    /// </summary>
    public const string OVERS_20= "50500_1";
    public const string OVERS_5= "50200_1";
    public const string OVERS_2= "50100_1";

    /// <summary>
    /// These ids appear only as lookup keys at indices 18 to 27 of the catalogue filter. No
    /// purchase branch compares against them, so a purchase of one takes the generic routes.
    /// </summary>
    public const string DUMMY_SILVER_KIT = "dum111";
    public const string DUMMY_SILVER_POT = "dum112";
    public const string DUMMY_SILVER_BOX = "dum113";
    public const string DUMMY_SILVER_UNIVERSE = "dum114";
    public const string DUMMY_BAG_OF_GOLD = "dum115";
    public const string DUMMY_KIT_OF_GOLD = "dum116";
    public const string DUMMY_POT_OF_GOLD = "dum117";
    public const string DUMMY_BOX_OF_GOLD = "dum118";
    public const string DUMMY_UNIVERSE_OF_GOLD = "dum119";  
	public const string DUMMY_CARD_PACK = "dum120";

    /// <summary>
    /// A reused buffer. After a successful description pass, m_productList_IAP points at this same
    /// list object. The next pass reassigns m_productList_IAP from its argument before clearing
    /// this buffer.
    /// </summary>
    private List<IAPProduct> temperoryList;

    /// <summary>
    /// Deligate for sending the server response.
    /// </summary>
    public delegate void InAppPurchaseResponse(object[] a_arrObj);
    /// <summary>
    /// Raises the in app purchase response event.
    /// Event for In app purchase response.
    /// <param name="a_arrObj">Arr object.</param>
    /// </summary>
    public event InAppPurchaseResponse OnInAppPurchaseResponse;

    /// <summary>
    /// Holds the filtered, reordered catalogue rather than the raw store list, or null when the
    /// description event had no argument or its argument was not a product list. OnItemPurchased
    /// searches it by productId to get analytics prices.
    /// </summary>
    private List<IAPProduct> m_productList_IAP;
    /// <summary>
    /// Derived only in ItemDescriptionReceived from the first kept product's currency code; it
    /// stays at ETC whenever the catalogue is empty or missing.
    /// </summary>
    private PromoCampaign.Regions m_CurrentRegion;
    public List<IAPProduct> ProductList_IAP
    {
        get
        {
            return m_productList_IAP;
        }
    }
    public PromoCampaign.Regions CurrentRegion
    {
        get
        {
            return m_CurrentRegion;
        }
    }
    /// <summary>
    /// Gets or sets a value indicating whether this <see cref="CInAppManager"/> is billing supported.
    /// </summary>
    /// <value><c>true</c> if is billing supported; otherwise, <c>false</c>.</value>
    public bool IsBillingSupported
    {
        get
        {
            return m_isBillingSupported;
        }
        set
        {
            m_isBillingSupported = value;
        }
    }

    private string m_CurrentTransactionId;
    /// <summary>
    /// Gets the current transaction identifier.
    /// </summary>
    /// <value>The current transaction identifier.</value>
    public string CurrentTransactionId
    {
        get
        {
            return m_CurrentTransactionId;
        }
    }

    private string m_CurrentProductId;
    /// <summary>
    /// Gets the current product identifier.
    /// </summary>
    /// <value>The current product identifier.</value>
    public string CurrentProductId
    {
        get
        {
            return m_CurrentProductId;
        }
    }
    
	/// <summary>
	/// Set to true after every world-cup-unlock result, whether the purchase succeeded or failed.
	/// This class never reads it or sets it back to false.
	/// </summary>
	public bool m_IsComingFromUserInventory=false;
    /// <summary>
    /// Private, so the instance comes only from the Singleton base.
    /// </summary>
    private CInAppManager()
    {

    }
    /// <summary>
    /// Raises the instance created event.
    /// </summary>
    public void OnInstanceCreated()
    {
        DebugUtils.Log("InApp Unity : ********OnInstanceCreated*************m_isBillingSupported = " + m_isBillingSupported);
        // Billing starts out unsupported on every instance creation, whatever the earlier value
        // was; the log lines before and after show the value on each side of this reset.
        this.IsBillingSupported = false;
		// These three registrations pair with the three removals in OnDisable. Without them,
		// PurcahseComplete and RequestProductData would raise events that nothing here handles.
		EventManager.Instance.RegisterEvent( EventManager.eGameEvents.ItemPurchased, new EventManager.GameEventDelegate (OnItemPurchased));
		EventManager.Instance.RegisterEvent(EventManager.eGameEvents.ItemDescriptionReceived, new EventManager.GameEventDelegate(ItemDescriptionReceived));

        DebugUtils.Log("(2) InApp Unity : ********OnInstanceCreated*************m_isBillingSupported = " + m_isBillingSupported);
        EventManager.Instance.RegisterEvent(EventManager.eGameEvents.RestoreTransactionDone, new EventManager.GameEventDelegate(OnRestoreTransactionDone));
    }

    /// <summary>
    /// Removes the same three handlers, identified by fresh delegates built over the same methods
    /// of this instance.
    /// </summary>
    void OnDisable()
    {
        EventManager.Instance.DeRegisterEvent(EventManager.eGameEvents.ItemPurchased, new EventManager.GameEventDelegate(OnItemPurchased));
        EventManager.Instance.DeRegisterEvent(EventManager.eGameEvents.ItemDescriptionReceived, new EventManager.GameEventDelegate(ItemDescriptionReceived));     
        EventManager.Instance.DeRegisterEvent(EventManager.eGameEvents.RestoreTransactionDone, new EventManager.GameEventDelegate(OnRestoreTransactionDone));
    }

    /// <summary>
    /// Requests the product data from billing server.
    /// </summary>
    /// <param name="productList">Product list.</param>
    public void RequestProductData(List<IAPProduct> productList )
    {
        // No request leaves the game here: the caller's list goes straight into the
        // ItemDescriptionReceived event. The filtering and region detection in
        // ItemDescriptionReceived therefore run on whatever list the caller supplies.
        EventManager.Instance.TriggerEvent( EventManager.eGameEvents.ItemDescriptionReceived, productList );
    }

    /// <summary>
    /// Restores the previous transaction.
    /// </summary>
    public void RestoreTransaction()
    {
    }

    /// <summary>
    /// Consumable Purchase.
    /// </summary>
    /// <param name="productId">Product identifier.</param>
    public void PurchaseConsumable(string productId)
    {
        // Consumable and non-consumable purchases use the same buy call; this class does not pass
        // the product type on.
        UnityIAPManager.Insatance.BuyProductID(productId);
    }

    /// <summary>
    /// Non consumable Purchase.
    /// </summary>
    /// <param name="productId">Product identifier.</param>
    public void PurchaseNonConsumable(string productId)
    {
        UnityIAPManager.Insatance.BuyProductID(productId);        
    }
   
    /// <summary>
    /// Purhases the complete.
    /// </summary>
    /// <param name="args">Purchased product.</param>
    /// <param name="didSucceed">If set to <c>true</c> the purchase did succeed.</param>
    /// <param name="failureReason">Failure reason.</param>
    public void PurcahseComplete(Product args, bool didSucceed, string failureReason="")
    {
        // The event payload order is store-specific id, success flag, failure reason, receipt.
        // OnItemPurchased reads indices 0, 1 and 3 from it.
        EventManager.Instance.TriggerEvent(EventManager.eGameEvents.ItemPurchased, args.definition.storeSpecificId, didSucceed, failureReason, args.receipt);
    }

    /// <summary>
    /// Raises the purchased callback when purchase is completed.
    /// </summary>
    /// <param name="a_arg">A_arg.</param>
	private void OnItemPurchased (object[] a_arg)
    {
        // Expects at least four elements: the id is read from index 0, the success flag is cast
        // from index 1, and index 3 is read as the transaction id.
        DebugUtils.Log("InApp Unity : OnItemPurchased : a_object.Length = " + a_arg.Length);
        string lProductId = a_arg[0].ToString();
        bool didSucceed = (bool)a_arg[1];
        DebugUtils.Log("InApp Unity : OnItemPurchased : a_ProductId : " + lProductId + " : " + didSucceed);

        // When the event comes from PurcahseComplete, index 3 holds the receipt, so the stored
        // transaction id is the receipt string. It stays empty when that element is null.
        string lTransactionId = string.Empty;
        if(a_arg[3]!=null)
        {
            lTransactionId = a_arg[3].ToString();
        }
        DebugUtils.Log("InApp Unity : ===========> OnItemPurchased : a_ProductId = " + lProductId + " : a_DidSucceed = " + didSucceed + " : a_TransactionId = " + lTransactionId);

        // The world-cup unlock goes only to the page of the current state: main menu, try-and-buy,
        // or fixture select. In any other state no page hears of it. This branch records no
        // transaction id and raises no OnInAppPurchaseResponse.
        if (lProductId == PRODUCT_ID_WORLD_CUP_UNLOCK)
        {
            if (CGameFSM.Instance.CurrentState.m_stateEvent == CGameState.StateEvents.MAINMENU_STATE)
            {
                CMainMenuPage lMainMenuPage  = CObjectBehaviourSingleton<CUIManager>.Instance.GetPageByEnum(CUIPage.EUIPageId.MAIN_MENU_PAGE) as CMainMenuPage;
                if (lMainMenuPage != null)
                {
                    lMainMenuPage.OnWorldCupPurchased(a_arg);
                }
            }
            else if (CGameFSM.Instance.CurrentState.m_stateEvent == CGameState.StateEvents.WORLD_CUP_TRY_AND_BUY_STATE)
            {
                CWorldCupTryAndBuyPage lTryAndBuyPage = CObjectBehaviourSingleton<CUIManager>.Instance.GetPageByEnum(CUIPage.EUIPageId.WORLD_CUP_TRY_AND_BUY_PAGE) as CWorldCupTryAndBuyPage;
                if (lTryAndBuyPage != null)
                {
                    lTryAndBuyPage.OnWorldCupPurchased(a_arg);
                }
            }
            else if (CGameFSM.Instance.CurrentState.m_stateEvent == CGameState.StateEvents.WORLD_CUP_FIXTURE_SELECT_STATE)
            {
                CWorldCupFixtureSelectPage lFixtureSelectPage = CObjectBehaviourSingleton<CUIManager>.Instance.GetPageByEnum(CUIPage.EUIPageId.WORLD_CUP_FIXTURE_SELECT_PAGE) as CWorldCupFixtureSelectPage;
                if (lFixtureSelectPage != null)
                {
                    lFixtureSelectPage.OnWorldCupPurchased(a_arg);
                }
            }
            m_IsComingFromUserInventory = true;     //World Cup added
        }
        else
        {
            // Only successes overwrite CurrentTransactionId and CurrentProductId. A failed
            // purchase leaves the values from the last success in place.
            if (didSucceed)
            {
                m_CurrentTransactionId = lTransactionId;
                m_CurrentProductId = lProductId;
            }

			// Outside the store, a purchase started from the dynamic popup with one of the six
			// gold purchase types copies that popup's item id into the store page's
			// selectedGoldButtonId. This happens only when both the store page and the handler
			// exist, and it does not depend on success.
			if (CGameFSM.Instance.CurrentState.m_stateEvent != CGameState.StateEvents.STORE_STATE) 
            {
                if (MBSingleton<CDynamicPopupPurchaseHandler>.Instance.m_CurrentPurchaseType == CDynamicPopupPurchaseHandler.EPurchaseType.GoldBox || MBSingleton<CDynamicPopupPurchaseHandler>.Instance.m_CurrentPurchaseType == CDynamicPopupPurchaseHandler.EPurchaseType.GoldBag || MBSingleton<CDynamicPopupPurchaseHandler>.Instance.m_CurrentPurchaseType == CDynamicPopupPurchaseHandler.EPurchaseType.GoldKit || MBSingleton<CDynamicPopupPurchaseHandler>.Instance.m_CurrentPurchaseType == CDynamicPopupPurchaseHandler.EPurchaseType.GoldPot || MBSingleton<CDynamicPopupPurchaseHandler>.Instance.m_CurrentPurchaseType == CDynamicPopupPurchaseHandler.EPurchaseType.GoldPlanet || MBSingleton<CDynamicPopupPurchaseHandler>.Instance.m_CurrentPurchaseType == CDynamicPopupPurchaseHandler.EPurchaseType.GoldStadium)
                {
                    if (CStorePage_new.Instance != null && MBSingleton<CDynamicPopupPurchaseHandler>.Instance)
                    {
                        CStorePage_new.Instance.selectedGoldButtonId = MBSingleton<CDynamicPopupPurchaseHandler>.Instance.m_PurchaseItemId;
                        DebugUtils.Log("selectedGoldButtonId is ==> " + CStorePage_new.Instance.selectedGoldButtonId);
                    }
                }
			}
					
            // Inside the store state, every non-world-cup result goes to the store page unless the
            // HotDeals tab is selected. This check is independent of the chain below, so a gold
            // purchase made in the store also reaches the final else and raises
            // OnInAppPurchaseResponse.
            if (CGameFSM.Instance.CurrentState.m_stateEvent == CGameState.StateEvents.STORE_STATE && CStorePage_new.Instance.m_SelectedTabId != CStorePage_new.EStoreTabId.HotDeals) 
			{
                DebugUtils.Log("Current State is StorePage State !!!!!!!!!!");
                if (CStorePage_new.Instance != null) 
				{
                    CStorePage_new.Instance.OnItemPurchased(a_arg);
                } 
				else 
				{

                    DebugUtils.Log("StorePage Instance is NULL !!!!!!!!!!");
                }

            }

            // In the main menu, every id except the three ticket packs, NO_ADS and ONLY_BATTING
            // goes to the sale popup. Because the branches below form an else-if chain, those ids
            // never raise OnInAppPurchaseResponse; a gold bag bought from the main menu is seen
            // only by the popup.
            if( CGameFSM.Instance.CurrentState.m_stateEvent == CGameState.StateEvents.MAINMENU_STATE && lProductId != TICKET_PACK_1 && lProductId != TICKET_PACK_2 && lProductId != TICKET_PACK_3 && lProductId != PRODUCT_ID_NO_ADS && lProductId != PRODUCT_ID_ONLY_BATTING)
            {
                DebugUtils.Log("Current State is MAINMENU_STATE State !!!!!!!!!!");
                if (CSalePopupUI.Instance != null)
                {
                    CSalePopupUI.Instance.OnItemPurchased(a_arg);
                }
                else
                {
                    DebugUtils.Log("MAINMENU_STATE Instance is NULL !!!!!!!!!!");
                }
            }

           else if (lProductId == PRODUCT_ID_ONLY_BATTING)
            {
                DebugUtils.Log("PRODUCT_ID_ONLY_BATTING");
                string lError = string.Empty;

                // The catalogue lookup is there only to give the analytics posts below a price and
                // currency code.
                IAPProduct m_currentIAPProduct = m_productList_IAP.FirstOrDefault(item => item.productId == lProductId);

                DebugUtils.Log("=====store=======>OnItemPurchased : a_ProductId = " + lProductId + " : a_DidSucceed = " + didSucceed + " : a_Error = " + lError);
                // On success the unlock is applied in four places: the main-menu button is hidden,
                // the FSM flag is set, a PlayerPrefs key is set, and the user record is updated on
                // the server. A failed purchase changes nothing here.
                if (didSucceed)
                {
                    if (lProductId == PRODUCT_ID_ONLY_BATTING)
                    {   
                        CMainMenuPage.Instance.m_BuyBattingStarButton.SetActive(false);
                        CGameFSM.Instance.m_IsOnlyBattingPurchased = 1;
                        PlayerPrefs.SetInt("OnlyBatting_mode", 1);                       
                        StorageManager.Instance.UpdateGameCollection(LoadUpdateNetworkCall.UpdateUserOnlyBattingMode, true);
                        // The game collection is marked first and then synced from freshly read
                        // user data, so the sync carries the new flag.
                        StorageManager.Instance.StartSyncToServer(StorageManager.Instance.ReadFromUserData());

                        // Both analytics posts send the same item. One sends price and the other
                        // sends priceForAnalytics.
                        IXVANIAEventPost.Instance.PostPaymentInfo("batting_star_mode ", "1", m_currentIAPProduct.price, m_currentIAPProduct.currencyCode, "batting_star_mode");
                        CKochavaEventPost.Instance.PostPaymentInfo("batting_star_mode ", "1", m_currentIAPProduct.priceForAnalytics, m_currentIAPProduct.currencyCode, "batting_star_mode");
                    }
                }
            }

            else if (lProductId == PRODUCT_ID_NO_ADS)
            {
                DebugUtils.Log("Remove ads");
                string lError = string.Empty;

                IAPProduct m_currentIAPProduct = m_productList_IAP.FirstOrDefault(item => item.productId == lProductId);

                DebugUtils.Log("=====store=======>OnItemPurchased : a_ProductId = " + lProductId + " : a_DidSucceed = " + didSucceed + " : a_Error = " + lError);
                if (didSucceed)
                {
                    if (lProductId == PRODUCT_ID_NO_ADS)
                    {
                        // A successful no-ads purchase hides the store's remove-ads button, sets
                        // the flag and pref, syncs the user record and posts analytics, like the
                        // batting branch does.
                        CStorePage_new.Instance.RemoveAdsButton.SetActive(false);
                        CGameFSM.Instance.m_IsRemoveAdPurchased = 1;
                        PlayerPrefs.SetInt("remove_ads", 1);
                        StorageManager.Instance.UpdateGameCollection(LoadUpdateNetworkCall.UpdateUserRemoveAd, true);
                        StorageManager.Instance.StartSyncToServer(StorageManager.Instance.ReadFromUserData());

                        IXVANIAEventPost.Instance.PostPaymentInfo("No Ads ", "1", m_currentIAPProduct.price, m_currentIAPProduct.currencyCode, "ads");
                        CKochavaEventPost.Instance.PostPaymentInfo("No Ads ", "1", m_currentIAPProduct.priceForAnalytics, m_currentIAPProduct.currencyCode, "ads");
                    }
                }
                // This runs on failure too: the main-menu remove-ads button is hidden whenever the
                // flag or the saved pref already shows ad removal as owned.
                if(CGameFSM.Instance.m_IsRemoveAdPurchased == 1 || PlayerPrefs.GetInt("remove_ads", 0) == 1)
                {
                    CMainMenuPage.Instance.RemoveAdButton.SetActive(false);
                }
            }
            else if (lProductId == TICKET_PACK_1 || lProductId == TICKET_PACK_2 || lProductId == TICKET_PACK_3 )
            {
                // Empty on purpose in effect: landing here keeps ticket ids away from the final
                // OnInAppPurchaseResponse route.
                string lError = string.Empty;
            }
            else if (lProductId == OVERS_20 || lProductId == OVERS_5 || lProductId == OVERS_2 )
            {
                DebugUtils.Log("OversUnlock");
                string lError = string.Empty;
                // Used only for the analytics price and currency code in whichever overs branch
                // matches.
                IAPProduct m_currentIAPProduct = m_productList_IAP.FirstOrDefault(item => item.productId == lProductId);
                DebugUtils.Log("=====store=======>OnItemPurchased : a_ProductId = " + lProductId + " : a_DidSucceed = " + didSucceed + " : a_Error = " + lError);
                if (didSucceed)
                {
                    // The three overs branches share one sequence: save the unlock pref and copy
                    // it into the FSM, grant ad removal, mark both server fields, sync, set
                    // DefaultOvers, open quick match, and post analytics.
                    if (lProductId == OVERS_20)
                    {
                        DebugUtils.Log("======OVERS_20============");
                        PlayerPrefs.SetInt("QuickMatchMode_20", 1);
                        CGameFSM.Instance.m_QuickMatch_Over_20 = PlayerPrefs.GetInt("QuickMatchMode_20");

                        // Buying any overs length also counts as removing ads, in memory, in
                        // PlayerPrefs and on the server.
                        CGameFSM.Instance.m_IsRemoveAdPurchased = 1;
                        PlayerPrefs.SetInt("remove_ads", 1);
                        StorageManager.Instance.UpdateGameCollection(LoadUpdateNetworkCall.UpdateUserRemoveAd, true);
                        StorageManager.Instance.UpdateGameCollection(LoadUpdateNetworkCall.UpdateUserQuickMatch_Over_20, true);
                        StorageManager.Instance.StartSyncToServer(StorageManager.Instance.ReadFromUserData());
						// DefaultOvers is written before OnClickQuickMatch, so anything that call
						// reads from prefs already sees the value for this pack.
						PlayerPrefs.SetInt("DefaultOvers", 3);
                        CMainMenuPage.Instance.OnClickQuickMatch();
                        IXVANIAEventPost.Instance.PostPaymentInfo("QuickMatch_20", "1", m_currentIAPProduct.price, m_currentIAPProduct.currencyCode, "Quick_Match_mode");
                        CKochavaEventPost.Instance.PostPaymentInfo("QuickMatch_20", "1", m_currentIAPProduct.priceForAnalytics, m_currentIAPProduct.currencyCode, "Quick_Match_mode"); 
                    }
                    else if (lProductId == OVERS_2)
                    {
                        DebugUtils.Log("======OVERS_2============");
                        PlayerPrefs.SetInt("QuickMatchMode_2", 1);
                        CGameFSM.Instance.m_QuickMatch_Over_2 = PlayerPrefs.GetInt("QuickMatchMode_2");

                        CGameFSM.Instance.m_IsRemoveAdPurchased = 1;
                        PlayerPrefs.SetInt("remove_ads", 1);
                        StorageManager.Instance.UpdateGameCollection(LoadUpdateNetworkCall.UpdateUserRemoveAd, true);
                        StorageManager.Instance.UpdateGameCollection(LoadUpdateNetworkCall.UpdateUserQuickMatch_Over_2, true);
                        StorageManager.Instance.StartSyncToServer(StorageManager.Instance.ReadFromUserData());
						PlayerPrefs.SetInt("DefaultOvers", 1);
                        CMainMenuPage.Instance.OnClickQuickMatch();
                        IXVANIAEventPost.Instance.PostPaymentInfo("QuickMatch_2", "1", m_currentIAPProduct.price, m_currentIAPProduct.currencyCode, "Quick_Match_mode");
                        CKochavaEventPost.Instance.PostPaymentInfo("QuickMatch_2", "1", m_currentIAPProduct.priceForAnalytics, m_currentIAPProduct.currencyCode, "Quick_Match_mode"); 
                    }
                    else if (lProductId == OVERS_5)
                    {
                        DebugUtils.Log("======OVERS_5============");
                        PlayerPrefs.SetInt("QuickMatchMode_5", 1);
                        CGameFSM.Instance.m_QuickMatch_Over_5 = PlayerPrefs.GetInt("QuickMatchMode_5");

                        CGameFSM.Instance.m_IsRemoveAdPurchased = 1;
                        PlayerPrefs.SetInt("remove_ads", 1);
                        StorageManager.Instance.UpdateGameCollection(LoadUpdateNetworkCall.UpdateUserRemoveAd, true);
                        StorageManager.Instance.UpdateGameCollection(LoadUpdateNetworkCall.UpdateUserQuickMatch_Over_5, true);
                        StorageManager.Instance.StartSyncToServer(StorageManager.Instance.ReadFromUserData());
						PlayerPrefs.SetInt("DefaultOvers", 2);
                        CMainMenuPage.Instance.OnClickQuickMatch();
                        IXVANIAEventPost.Instance.PostPaymentInfo("QuickMatch_5", "1", m_currentIAPProduct.price, m_currentIAPProduct.currencyCode, "Quick_Match_mode");
                        CKochavaEventPost.Instance.PostPaymentInfo("QuickMatch_5", "1", m_currentIAPProduct.priceForAnalytics, m_currentIAPProduct.currencyCode, "Quick_Match_mode"); 
                    }
                }
            }

            else
            {
                // Catches every remaining id outside the main menu, including gold and silver
                // packs bought in the store. The unchanged argument array goes to
                // OnInAppPurchaseResponse subscribers; with no subscribers the result is dropped
                // here.
                Debug.Log("Current State is NOT StorePage State !!!!!!!!!!");
                if (null != OnInAppPurchaseResponse)
                {
                    OnInAppPurchaseResponse(a_arg);
                }
            }
        }
    }


    /// <summary>
    /// Raises the item description received callback.
    /// </summary>
    /// <param name="a_arg">A_arg.</param>
    private void ItemDescriptionReceived(object[] a_arg)
    {
        Debug.Log("InApp Unity : ItemDescriptionReceived************************START********************* ");
        // An empty argument array clears the catalogue and sets the region to ETC, as described at
        // the bottom of the method.
        if (a_arg.Length > 0)
        {
            try
            {
                // An argument that is not a product list throws, and the catch sets the catalogue
                // to null. A null argument casts to null without throwing and reaches the null
                // branch below.
                m_productList_IAP = (List<IAPProduct>)a_arg[0];
				
            }
            catch (System.Exception ex)
            {
                Debug.Log("InApp Unity : ItemDescriptionReceived exception = " + ex);
                m_productList_IAP = null;
            }


            Debug.Log("InApp Unity : ItemDescriptionReceived : m_productList_IAP = " + m_productList_IAP);
            if (m_productList_IAP != null)
            {
                Debug.Log("InApp Unity : ItemDescriptionReceived : m_productList_IAP.Count = " + m_productList_IAP.Count);

                // The buffer is cleared instead of reallocated, so the list object kept by
                // m_productList_IAP is reused across passes.
                if (temperoryList == null)
                {
                    temperoryList = new List<IAPProduct>();
                }
                else
                {
                    temperoryList.Clear();
                }
                IAPProduct m_currentIAPProduct = null;

				// 29 is the total no of products required , we may get more products
                for (var i=0; i<29 && i<m_productList_IAP.Count; i++)
                {
					// Each index maps to one fixed id, so the kept products come out in this
					// order: gold, epic, world cup, silver, tickets, overs, batting, dummy ids,
					// then no-ads. The loop stops at the store list's count, so if the store
					// returns 20 products only indices 0 to 19 are looked up, and NO_ADS at index
					// 28 is left out even when present.
					if(i == 0)
					{
						m_currentIAPProduct = m_productList_IAP.FirstOrDefault(item => item.productId == PRODUCT_ID_BAG_OF_GOLD);
					}
					else if(i ==1)
					{
						m_currentIAPProduct = m_productList_IAP.FirstOrDefault(item => item.productId == PRODUCT_ID_KIT_OF_GOLD);
					}
					else if(i == 2)
					{
						m_currentIAPProduct = m_productList_IAP.FirstOrDefault(item => item.productId == PRODUCT_ID_POT_OF_GOLD);
					}
					else if(i == 3)
					{
						m_currentIAPProduct = m_productList_IAP.FirstOrDefault(item => item.productId == PRODUCT_ID_BOX_OF_GOLD);
					}
					else if(i ==4)
					{
						m_currentIAPProduct = m_productList_IAP.FirstOrDefault(item => item.productId == PRODUCT_ID_PLANET_OF_GOLD);
					}
					else if(i ==5)
					{
						m_currentIAPProduct = m_productList_IAP.FirstOrDefault(item => item.productId == PRODUCT_ID_EPIC_PACK);
					}
					else if(i == 6)
					{
						m_currentIAPProduct = m_productList_IAP.FirstOrDefault(item => item.productId == PRODUCT_ID_WORLD_CUP_UNLOCK);
					}
					else if(i == 7)
					{
						m_currentIAPProduct = m_productList_IAP.FirstOrDefault(item => item.productId == PRODUCT_ID_KIT_OF_SILVER);
					}
					else if(i == 8)
					{
						m_currentIAPProduct = m_productList_IAP.FirstOrDefault(item => item.productId == PRODUCT_ID_POT_OF_SILVER);
					}
					else if(i == 9)
					{
						m_currentIAPProduct = m_productList_IAP.FirstOrDefault(item => item.productId == PRODUCT_ID_BOX_OF_SILVER);
					}
					else if(i == 10)
					{
						m_currentIAPProduct = m_productList_IAP.FirstOrDefault(item => item.productId == PRODUCT_ID_UNIVERSE_OF_SILVER);
					}
					else if(i == 11)
					{
						m_currentIAPProduct = m_productList_IAP.FirstOrDefault(item => item.productId == TICKET_PACK_1);
					}
					else if(i == 12)
					{
						m_currentIAPProduct = m_productList_IAP.FirstOrDefault(item => item.productId == TICKET_PACK_2);
					}
					else if(i == 13)
					{
						m_currentIAPProduct = m_productList_IAP.FirstOrDefault(item => item.productId == TICKET_PACK_3);
					}
                    else if (i == 14)
                    {
                        m_currentIAPProduct = m_productList_IAP.FirstOrDefault(item => item.productId == OVERS_20);
                    }
                    else if (i == 15)
                    {
                        m_currentIAPProduct = m_productList_IAP.FirstOrDefault(item => item.productId == OVERS_5);
                    }
                    else if (i == 16)
                    {
                        m_currentIAPProduct = m_productList_IAP.FirstOrDefault(item => item.productId == OVERS_2);
                    }
                    else if (i == 17)
					{
                        m_currentIAPProduct = m_productList_IAP.FirstOrDefault(item => item.productId == PRODUCT_ID_ONLY_BATTING);
					}
                    else if (i == 18)
                    {
                        m_currentIAPProduct = m_productList_IAP.FirstOrDefault(item => item.productId == DUMMY_SILVER_KIT);
                    }
                    else if (i == 19)
                    {
                        m_currentIAPProduct = m_productList_IAP.FirstOrDefault(item => item.productId == DUMMY_SILVER_POT);
                    }
                    else if (i == 20)
                    {
                        m_currentIAPProduct = m_productList_IAP.FirstOrDefault(item => item.productId == DUMMY_SILVER_BOX);
                    }
                    else if (i == 21)
                    {
                        m_currentIAPProduct = m_productList_IAP.FirstOrDefault(item => item.productId == DUMMY_SILVER_UNIVERSE);
                    }
                    else if (i == 22)
                    {
                        m_currentIAPProduct = m_productList_IAP.FirstOrDefault(item => item.productId == DUMMY_BAG_OF_GOLD);
                    }
                    else if (i == 23)
                    {
                        m_currentIAPProduct = m_productList_IAP.FirstOrDefault(item => item.productId == DUMMY_KIT_OF_GOLD);
                    }
                    else if (i == 24)
                    {
                        m_currentIAPProduct = m_productList_IAP.FirstOrDefault(item => item.productId == DUMMY_POT_OF_GOLD);
                    }
                    else if (i == 25)
                    {
                        m_currentIAPProduct = m_productList_IAP.FirstOrDefault(item => item.productId == DUMMY_UNIVERSE_OF_GOLD);
                    }
                    else if (i == 26)
                    {
                        m_currentIAPProduct = m_productList_IAP.FirstOrDefault(item => item.productId == DUMMY_CARD_PACK);
                    }
                    else if (i == 27)
                    {
                        m_currentIAPProduct = m_productList_IAP.FirstOrDefault(item => item.productId == DUMMY_BOX_OF_GOLD);
                    }
                    else if (i == 28)
                    {
                        m_currentIAPProduct = m_productList_IAP.FirstOrDefault(item => item.productId == PRODUCT_ID_NO_ADS);
                    }

					// Ids the store did not return are skipped rather than kept as null entries.
					// After a miss, a product's position in the result is smaller than its loop
					// index.
					if(m_currentIAPProduct!=null)
					{
						temperoryList.Add(m_currentIAPProduct);
					}
					else
				    {
                        Debug.Log("InApp Unity : STOP !!! Product ID not found from the IOS & Google server i = " + i);
					}
                }
                // From here on the catalogue is the filtered list. Products the store returned
                // under ids not looked up above are dropped.
                m_productList_IAP = temperoryList;
                // The region comes from the first kept product only, usually the gold bag. If its
                // currency code is "INR", the region becomes IND; a code outside the four listed,
                // or an empty list, gives ETC.
                if (ProductList_IAP.Count == 0)
                {
                    m_CurrentRegion = PromoCampaign.Regions.ETC;
                }
                else if (ProductList_IAP[0].currencyCode == "USD")
                {
                    m_CurrentRegion = PromoCampaign.Regions.USA;
                }
                else if (ProductList_IAP[0].currencyCode == "INR")
                {
                    m_CurrentRegion = PromoCampaign.Regions.IND;
                }
                else if (ProductList_IAP[0].currencyCode == "GBP")
                {
                    m_CurrentRegion = PromoCampaign.Regions.UK;
                }
                else if (ProductList_IAP[0].currencyCode == "AUD")
                {
                    m_CurrentRegion = PromoCampaign.Regions.AUS;
                }
                else
                {
                    m_CurrentRegion = PromoCampaign.Regions.ETC;
                }
            }
            else
            {
                // This is the path for a null catalogue, whether the cast failed or a null list
                // was passed: no products and the ETC region.
                m_productList_IAP = null;
                m_CurrentRegion = PromoCampaign.Regions.ETC;
            }
        }
        else
        {
            // An event with no arguments is treated the same way as a missing catalogue.
            m_productList_IAP = null;
            m_CurrentRegion = PromoCampaign.Regions.ETC;
            DebugUtils.Log("InApp Unity : ItemDescriptionReceived*******************STOP*********** length =  " + a_arg.Length);
        }
    }

    void OnRestoreTransactionDone(object[] a_arg)
    {
        DebugUtils.Log("InApp Unity : OnRestoreTransactionDone + : a_arg.Length = " + a_arg.Length);
        // These defaults are kept when fewer than two arguments arrive; they are used only for the
        // log line.
        string lProductId = string.Empty;
        bool lDidSucceed = false;
        // Both indices are read only when present, so a short array cannot go out of range here.
        if (a_arg.Length >= 2)
        {
            lProductId = a_arg[0].ToString();
            lDidSucceed = (bool)a_arg[1];
        }
        DebugUtils.Log("InApp Unity : ===========> OnItemPurchased : a_ProductId = " + lProductId + " : a_DidSucceed = " + lDidSucceed);

        // The whole argument array goes to the settings page unchanged. When that page does not
        // exist, the restore result is only logged.
        if (CSettingsPage.Instance != null)
        {
            CSettingsPage.Instance.OnRestorePurchasedResponse(a_arg);
        }
        else
        {
            DebugUtils.Log("InApp Unity : CSettingsPage Instance is NULL !!!!!!!!!!");
        }

    }

}
