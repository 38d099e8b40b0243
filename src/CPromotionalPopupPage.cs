/*
 * Runs the promotional offer popup page. On start it finds its main popup, copies the current
 * campaign from the game state and loads the popup. A buy click first turns away expired offers
 * and offline play through the shared purchase flow page, then posts analytics and hands the
 * campaign's offer type and store element to the dynamic purchase handler. The handler answers
 * through ShowPopupOfType, which either swaps the offer for a loader while the store purchase
 * runs, or closes this page and shows the requested popup on the purchase flow page, reusing that
 * page if present or adding it with a callback.
 */
using UnityEngine;

using System.Linq;


public class CPromotionalPopupPage : CUIPage
{
    /// <summary>
    /// Static handle to the running page, assigned in OnStart.
    /// </summary>
    public static CPromotionalPopupPage InstanceCPromotionalPopupPage;

    /// <summary>
    /// Campaign copied from GameFSM.m_PromoValue on start; its offer type and store element pick
    /// the purchase request, and when it is null the buy click sends no request.
    /// </summary>
    public PromoCampaign m_PromoCampaignValues;

    /// <summary>
    /// Popup type held between ShowPopupOfType and the AddPage callback
    /// PurchaseCommonFlowPageAdded, which receives only the page; it is reset to None once used.
    /// </summary>
    private CDynamicPopupPurchaseHandler.EShowPopupType m_TempShowPopupType;

    #region    OFFERPOPUP VAR DECLARATION
    public UIWidget m_MainPopup;
    public CPromoMainPopup m_CPromoMainPopup;

    /// <summary>
    /// Loader shown in place of the main popup while a store purchase is under way; it is hidden on
    /// start.
    /// </summary>
    public GameObject m_Loader;
    #endregion

    public override void Initialize()
    {
        base.Initialize();

        // The UI manager adds, finds and removes this page by this id, as the RemovePage calls
        // below do.
        m_PageId = EUIPageId.PROMOTION_POPUP_PAGE;
    }

    public override void Instantiations()
    {
        base.Instantiations();
    }

    protected override void OnStart()
    {
        base.OnStart();

        DebugUtils.Log("ON CPromotionalPopupPage Start Called", 0, DebugCategory.ALL);

        m_Loader.SetActive(false);
        InstanceCPromotionalPopupPage = this;

        // References must be found before LoadPopup, which is called on the component looked up
        // here.
        GetReferences();

        m_PromoCampaignValues = GameFSM.m_PromoValue;

        m_MainPopup.gameObject.SetActive(true);
        m_CPromoMainPopup.LoadPopup();
    }

    protected override void OnStop()
    {
        base.OnStop();
    }


    private void GetReferences()
    {
        // The holder is found by object name, inactive children included, so it is found even
        // while hidden; the popup component must sit on that same object.
        m_MainPopup = GetComponentInChildren<UIWidget>("Main_Popup_Holder");
        m_CPromoMainPopup = m_MainPopup.GetComponent<CPromoMainPopup>();
    }


    /// <summary>
    /// Returns the first component of type T in this page's hierarchy, inactive objects included,
    /// whose object name matches exactly; FirstOrDefault yields null when nothing matches, and the
    /// assertion then reports the type and name.
    /// </summary>
    private T GetComponentInChildren<T>(string a_strGOName) where T : Component
    {
        T tReturnObject = gameObject.GetComponentsInChildren<T>(true).FirstOrDefault(tItem => tItem.gameObject.name == a_strGOName);
        DebugUtils.Assert(tReturnObject != null || tReturnObject != null, string.Format("Could not find the component {0} with name {1} in the hierarchy", typeof(T), a_strGOName));
        return tReturnObject;
    }


    /// <summary>
    /// Hides the offer and shows the loader while the page stays open, which ShowPopupOfType does
    /// when the purchase moves to the app store.
    /// </summary>
    public void DeactivatePopupForInApppurchase()
    {
        m_MainPopup.gameObject.SetActive(false);
        m_Loader.SetActive(true);
    }


    public void OnPromoPopupBuyButtonClicked()
    {
        // Expiry is checked against GameFSM.m_PromoValue directly; an expired offer opens the
        // purchase flow page with an OfferExpired error and closes this page without any purchase
        // request.
        if (MBSingleton<CGameTimer>.Instance.IsTimePassed(GameFSM.m_PromoValue.m_endTime))
        {
            CObjectBehaviourSingleton<CUIManager>.Instance.AddPage(EUIPageId.PURCHASE_COMMON_FLOW_PAGE, null);

            // The error type is set before ActivatePopup because the ErrorPopup case reads its
            // text from the handler's ReturnErrorMsg.
            MBSingleton<CDynamicPopupPurchaseHandler>.Instance.m_CurrentErrorType = CDynamicPopupPurchaseHandler.ErrorType.OfferExpired;

            (CObjectBehaviourSingleton<CUIManager>.Instance.GetPageByEnum(EUIPageId.PURCHASE_COMMON_FLOW_PAGE) as CPurchaseCommonFlowPage).ActivatePopup(CDynamicPopupPurchaseHandler.EShowPopupType.ErrorPopup);

            CObjectBehaviourSingleton<CUIManager>.Instance.RemovePage(EUIPageId.PROMOTION_POPUP_PAGE);
            return;
        }

        // Offline players take the same error route with NetworkConnectionLost, again without a
        // purchase request.
        if (!Singleton<NetworkManager>.Instance.IsOnline)
        {
            CObjectBehaviourSingleton<CUIManager>.Instance.AddPage(EUIPageId.PURCHASE_COMMON_FLOW_PAGE, null);

            MBSingleton<CDynamicPopupPurchaseHandler>.Instance.m_CurrentErrorType = CDynamicPopupPurchaseHandler.ErrorType.NetworkConnectionLost;

            (CObjectBehaviourSingleton<CUIManager>.Instance.GetPageByEnum(EUIPageId.PURCHASE_COMMON_FLOW_PAGE) as CPurchaseCommonFlowPage).ActivatePopup(CDynamicPopupPurchaseHandler.EShowPopupType.ErrorPopup);

            CObjectBehaviourSingleton<CUIManager>.Instance.RemovePage(EUIPageId.PROMOTION_POPUP_PAGE);
            return;
        }
        //DataCollection Analytics
        if (GameFSM.CurrentState.m_stateEvent == CGameState.StateEvents.MAINMENU_STATE)
        {
            // Any state other than the main menu is reported as RESULT_STATE.
            Singleton<IXVANIAEventPost>.Instance.PostNavigationAction("OfferPopupBuyButton", "MAINMENU_STATE", "Offer_Buy", "Offer_Buy");
        }
        else
        {
            Singleton<IXVANIAEventPost>.Instance.PostNavigationAction("OfferPopupBuyButton", "RESULT_STATE", "Offer_Buy", "Offer_Buy");
        }

        // Removing before adding keeps exactly one subscription however many times the button is
        // pressed; removing a handler that is not attached does nothing.
        MBSingleton<CDynamicPopupPurchaseHandler>.Instance.OnPurchaseItemButtonClicked -= ShowPopupOfType;
        MBSingleton<CDynamicPopupPurchaseHandler>.Instance.OnPurchaseItemButtonClicked += ShowPopupOfType;
       
        if (m_PromoCampaignValues != null)
        {
            // Offer types and store elements with no matching case send no purchase request,
            // though the subscription above stays in place.
            switch(m_PromoCampaignValues.m_WhichOfferType)
            {
                case PromoCampaign.OfferType.GOLD:
                DebugUtils.Log("Gold Offer Redirect to InAppPurchase", 0, DebugCategory.ALL);
                switch(m_PromoCampaignValues.m_WhichStoreElement)
                {
                    case PromoCampaign.StoreElement.GOLD_BAG:
                    // Each gold store element maps to its purchase type plus a third argument that
                    // differs per element; these values do not follow the case order (GOLD_BOX
                    // passes 3, GOLD_POT passes 2), so change each pair as a unit.
                    MBSingleton<CDynamicPopupPurchaseHandler>.Instance.PurchaseButtonClicked(CDynamicPopupPurchaseHandler.EShowPopupType.DynamicOfferPopup, CDynamicPopupPurchaseHandler.EPurchaseType.GoldBag, 0);
                    break;
                    case PromoCampaign.StoreElement.GOLD_KIT:
                    MBSingleton<CDynamicPopupPurchaseHandler>.Instance.PurchaseButtonClicked(CDynamicPopupPurchaseHandler.EShowPopupType.DynamicOfferPopup, CDynamicPopupPurchaseHandler.EPurchaseType.GoldKit, 1);
                    break;
                    case PromoCampaign.StoreElement.GOLD_BOX:
                    MBSingleton<CDynamicPopupPurchaseHandler>.Instance.PurchaseButtonClicked(CDynamicPopupPurchaseHandler.EShowPopupType.DynamicOfferPopup, CDynamicPopupPurchaseHandler.EPurchaseType.GoldBox, 3);
                    break;
                    case PromoCampaign.StoreElement.GOLD_POT:
                    MBSingleton<CDynamicPopupPurchaseHandler>.Instance.PurchaseButtonClicked(CDynamicPopupPurchaseHandler.EShowPopupType.DynamicOfferPopup, CDynamicPopupPurchaseHandler.EPurchaseType.GoldPot, 2);
                    break;
                    case PromoCampaign.StoreElement.GOLD_PLANET:
                    MBSingleton<CDynamicPopupPurchaseHandler>.Instance.PurchaseButtonClicked(CDynamicPopupPurchaseHandler.EShowPopupType.DynamicOfferPopup, CDynamicPopupPurchaseHandler.EPurchaseType.GoldPlanet, 4);
                    break;
                }
                break;
                case PromoCampaign.OfferType.INVENTORY:
                DebugUtils.Log("Inventory Offer Check Gold before purchasing", 0, DebugCategory.ALL);
                // Inventory offers ignore the store element and always request InventorySlots with
                // 0.
                MBSingleton<CDynamicPopupPurchaseHandler>.Instance.PurchaseButtonClicked(CDynamicPopupPurchaseHandler.EShowPopupType.DynamicOfferPopup, CDynamicPopupPurchaseHandler.EPurchaseType.InventorySlots, 0);
                break;
                case PromoCampaign.OfferType.CARDPACK:
                DebugUtils.Log("CardPack Offer Check Gold and Inventory before purchasing", 0, DebugCategory.ALL);
                switch(m_PromoCampaignValues.m_WhichStoreElement)
                {
                    case PromoCampaign.StoreElement.CARDPACK_BRONZE:
                    // Card pack elements map bronze through legendary to AMATEUR, PRO, PREMIER,
                    // SUPER and EPIC packs with third arguments 0 to 4 in case order.
                    MBSingleton<CDynamicPopupPurchaseHandler>.Instance.PurchaseButtonClicked(CDynamicPopupPurchaseHandler.EShowPopupType.DynamicOfferPopup, CDynamicPopupPurchaseHandler.EPurchaseType.AMATEUR_PACK, 0);
                    break;
                    case PromoCampaign.StoreElement.CARDPACK_SILVER:
                    MBSingleton<CDynamicPopupPurchaseHandler>.Instance.PurchaseButtonClicked(CDynamicPopupPurchaseHandler.EShowPopupType.DynamicOfferPopup, CDynamicPopupPurchaseHandler.EPurchaseType.PRO_PACK, 1);
                    break;
                    case PromoCampaign.StoreElement.CARDPACK_GOLD:
                    MBSingleton<CDynamicPopupPurchaseHandler>.Instance.PurchaseButtonClicked(CDynamicPopupPurchaseHandler.EShowPopupType.DynamicOfferPopup, CDynamicPopupPurchaseHandler.EPurchaseType.PREMIER_PACK, 2);
                    break;
                    case PromoCampaign.StoreElement.CARDPACK_PLATINUM:
                    MBSingleton<CDynamicPopupPurchaseHandler>.Instance.PurchaseButtonClicked(CDynamicPopupPurchaseHandler.EShowPopupType.DynamicOfferPopup, CDynamicPopupPurchaseHandler.EPurchaseType.SUPER_PACK, 3);
                    break;
                    case PromoCampaign.StoreElement.CARDPACK_LEGENDARY:
                    MBSingleton<CDynamicPopupPurchaseHandler>.Instance.PurchaseButtonClicked(CDynamicPopupPurchaseHandler.EShowPopupType.DynamicOfferPopup, CDynamicPopupPurchaseHandler.EPurchaseType.EPIC_PACK, 4);
                    break;
                }
                break;
            }
        }
    }
    /// <summary>
    /// Handler callback: TakeToAppStore keeps this page and shows the loader, while every other
    /// type closes this page and routes the type to the purchase flow page.
    /// </summary>
    public void ShowPopupOfType(CDynamicPopupPurchaseHandler.EShowPopupType a_PopupType, CDynamicPopupPurchaseHandler.EPurchaseType a_PurchaseType)
    {
        DebugUtils.Log("a_PopupType TO SHOW ::: " + a_PopupType, 0, DebugCategory.ALL);
        m_TempShowPopupType = a_PopupType;

        if (a_PopupType == CDynamicPopupPurchaseHandler.EShowPopupType.TakeToAppStore)
        {
            DeactivatePopupForInApppurchase();

        }
        else
        {
            DebugUtils.Log("PAGE --- " + CObjectBehaviourSingleton<CUIManager>.Instance.GetPageByEnum(EUIPageId.PURCHASE_COMMON_FLOW_PAGE), 9, DebugCategory.ALL);
            // The offer page is closed before the purchase flow page is looked up or added.
            CObjectBehaviourSingleton<CUIManager>.Instance.RemovePage(EUIPageId.PROMOTION_POPUP_PAGE);
			
            // An existing purchase flow page is filled at once; otherwise AddPage creates it and
            // calls PurchaseCommonFlowPageAdded, which still finds the type in
            // m_TempShowPopupType.
            if ( CObjectBehaviourSingleton<CUIManager>.Instance.GetPageByEnum(EUIPageId.PURCHASE_COMMON_FLOW_PAGE) != null )
            {
                PurchaseCommonFlowPageAdded(CObjectBehaviourSingleton<CUIManager>.Instance.GetPageByEnum(EUIPageId.PURCHASE_COMMON_FLOW_PAGE));
            }
            else
            {
                CObjectBehaviourSingleton<CUIManager>.Instance.AddPage(EUIPageId.PURCHASE_COMMON_FLOW_PAGE, PurchaseCommonFlowPageAdded);
            }

        }
    }

    /// <summary>
    /// Shows the stored popup type on the given purchase flow page, then clears it to None so a
    /// later callback cannot reuse it.
    /// </summary>
    public void PurchaseCommonFlowPageAdded(CUIPage a_Page)
    {
        DebugUtils.Log("PurchaseCommonFlowPageAdded PAGE ADDED !!!", 0, DebugCategory.ALL);

        (a_Page as CPurchaseCommonFlowPage).ActivatePopup(m_TempShowPopupType);

        m_TempShowPopupType = CDynamicPopupPurchaseHandler.EShowPopupType.None;
    }

    public void OnCloseButtonClicked()
    {
        //DataCollection Analytics
        if (GameFSM.CurrentState.m_stateEvent == CGameState.StateEvents.MAINMENU_STATE)
        {
            // Close analytics record whether the popup was dismissed from the main menu or from
            // any other state, reported as RESULT_STATE.
            Singleton<IXVANIAEventPost>.Instance.PostNavigationAction("OfferPopupCloseButton", "OFFERPOPUP", "MAINMENU_STATE", "MAINMENU_STATE");
        }
        else
        {
            Singleton<IXVANIAEventPost>.Instance.PostNavigationAction("OfferPopupCloseButton", "OFFERPOPUP", "RESULT_STATE", "RESULT_STATE");
        }

        // Closing removes this page without any purchase request.
        CObjectBehaviourSingleton<CUIManager>.Instance.RemovePage(EUIPageId.PROMOTION_POPUP_PAGE);
    }
}
