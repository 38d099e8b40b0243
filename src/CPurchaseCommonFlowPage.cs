/*
 * Runs the shared purchase flow page that hosts confirmation, success, error, buy-inventory,
 * buy-gold, card pack and in-app-in-progress popups. ActivatePopup shows one of them for a given
 * popup type, hides the rest, and fills it from the dynamic purchase handler's current purchase
 * type, its error message or a passed gold amount. OnNoThanksClicked asks the handler for the
 * previous popup state to decide whether to go back to the offer page, show an insufficient gold
 * or inventory popup again, or close this page. Store tab values for gold and card packs are read
 * at initialize and replaced on start by the game state's shared store values.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;


public class CPurchaseCommonFlowPage : CUIPage
{
    #region OBJECTS
    /// <summary>
    /// Popup roots whose objects ActivatePopup switches on and off; the component fields below fill
    /// their contents.
    /// </summary>
    public UIWidget m_PurchaseConfirmation_popup;
    public UIWidget m_PurchaseSuccessful_popup;
    public UIWidget m_PurchaseUnSuccessful_popup;
    public UIWidget m_ERROR_popup;
    public UIWidget m_Buy_Inventory_popup;
    public UIWidget m_Buy_Gold_popup;
    public UIWidget m_CardPackContent_popup;
    public UIWidget m_InappPurchaseOnGoing_popup;
       /// <summary>
       /// COMMON FLOW POPUPS
       /// </summary>
    public CPromoPurchaseConfirmPopup m_CPromoPurchaseConfirmPopup;
    public CPromoPurchaseSuccessPopup m_CPromoPurchaseSuccessPopup;
    public CPromoPurchaseUnSuccessPopup m_CPromoPurchaseUnSuccessPopup;
    public CPromoErrorPopup m_CPromoErrorPopup;
    public CPromoBuyInventoryPopup m_CPromoBuyInventoryPopup;
    public CPromoBuyGoldPopup m_CPromoBuyGoldPopup;
    public CCardPackContainerScript m_CCardPackContainerScript;
    #endregion

    #region Declarations
    /// <summary>
    /// Static page reference set in Initialize; ActivatePopup reads every popup through it, not
    /// through the object it was called on.
    /// </summary>
    [HideInInspector]
    public static CPurchaseCommonFlowPage Instance;
    #endregion

    private bool m_AllReferencesAssigned = false;
    /// <summary>
    /// Gold and card pack tabs picked from the tab list by type; List.Find leaves them null when no
    /// tab of that type exists.
    /// </summary>
    public CTabValues m_GoldTabValues;
    public CTabValues m_CardPackTabValues;


    public List<CTabValues> m_TabValueList = new List<CTabValues>();
    public CStoreUIValues m_StoreUIValue = new CStoreUIValues();


    #region OVERRIDE FUNCTIONS
    public override void Initialize()
    {
        
        base.Initialize();
        m_PageId=EUIPageId.PURCHASE_COMMON_FLOW_PAGE;
        Instance = this;
        GetReferences();
        //Store Values Read from ProductTabValues
        m_StoreUIValue.ReadFromFile(string.Empty);
        m_TabValueList = m_StoreUIValue.m_TabList;

        m_GoldTabValues = m_TabValueList.Find(x => x.m_Type == CTabValues.TabType.Gold);
        m_CardPackTabValues = m_TabValueList.Find(x => x.m_Type == CTabValues.TabType.CardPack);

        // The in-progress popup starts hidden; unlike OnStart and OnStop, this call has no null
        // check on the reference.
        NGUITools.SetActive(m_InappPurchaseOnGoing_popup.gameObject, false);
    }

    /// <summary>
    /// Monobehaviour Start Equalent Function
    /// </summary>
    protected override void OnStart()
    {
        base.OnStart();
        GetReferences();
        // From start on, this page and the game state hold the same store values object, and the
        // tabs are picked again from its list.
        m_StoreUIValue = CGameFSM.Instance.m_StoreUIValue;
        m_TabValueList = m_StoreUIValue.m_TabList;

        m_GoldTabValues = m_TabValueList.Find(x => x.m_Type == CTabValues.TabType.Gold);
        m_CardPackTabValues = m_TabValueList.Find(x => x.m_Type == CTabValues.TabType.CardPack);

        if (m_InappPurchaseOnGoing_popup != null)
            NGUITools.SetActive(m_InappPurchaseOnGoing_popup.gameObject, false);
    }

    /// <summary>
    /// Monobehaviour Awake Equalent Function
    /// </summary>
    public override void Instantiations()
    {
        base.Instantiations();
        GetReferences();
    }

    protected override void OnStop()
    {
        base.OnStop();
        // Hides the in-progress popup on stop so it is not showing when the page next starts.
        if (m_InappPurchaseOnGoing_popup != null)
            NGUITools.SetActive(m_InappPurchaseOnGoing_popup.gameObject, false);
    }
    #endregion

    #region SHOW HIDE POPUP


    #region NEW POPUP FLOW
    /// <summary>
    /// THIS FUNCTION WILL BE CALLED FROM OfferPopUp
    /// AS soon as user clicks on any buy now button
    /// </summary>
    public void ActivatePopup(CDynamicPopupPurchaseHandler.EShowPopupType a_PopType, CDynamicPopupPurchaseHandler.EPurchaseType a_PurchaseType = CDynamicPopupPurchaseHandler.EPurchaseType.None, string a_MsgToPass = "", int goldToUpdate = 0)
    {
        // Each case that shows a popup turns on exactly one root and turns off the other seven
        // before filling it; any exception, for example from an unassigned popup reference, is
        // logged and swallowed, which can leave the popups partly switched.
        try
        {
            switch (a_PopType)
            {
                case CDynamicPopupPurchaseHandler.EShowPopupType.PurchseConfirmation:

                    DebugUtils.Log("SHOWING 111", 9, DebugCategory.ALL);

                    NGUITools.SetActive(Instance.m_PurchaseConfirmation_popup.gameObject, true);
                    NGUITools.SetActive(Instance.m_PurchaseSuccessful_popup.gameObject, false);
                    NGUITools.SetActive(Instance.m_PurchaseUnSuccessful_popup.gameObject, false);
                    NGUITools.SetActive(Instance.m_ERROR_popup.gameObject, false);
                    NGUITools.SetActive(Instance.m_Buy_Inventory_popup.gameObject, false);
                    NGUITools.SetActive(Instance.m_Buy_Gold_popup.gameObject, false);
                    NGUITools.SetActive(Instance.m_CardPackContent_popup.gameObject, false);
                    NGUITools.SetActive(Instance.m_InappPurchaseOnGoing_popup.gameObject, false);
                    // The confirmation contents come from the handler's current purchase type, not
                    // from a_PurchaseType.
                    Instance.m_CPromoPurchaseConfirmPopup.ShowPurchaseConfirmationPopup(MBSingleton<CDynamicPopupPurchaseHandler>.Instance.m_CurrentPurchaseType);
                    break;


                case CDynamicPopupPurchaseHandler.EShowPopupType.PurchaseSuccessful:


                    DebugUtils.Log("SHOWING CDynamicPopupPurchaseHandler.EShowPopupType.PurchaseSuccessful", 9, DebugCategory.ALL);

                    NGUITools.SetActive(Instance.m_PurchaseConfirmation_popup.gameObject, false);
                    NGUITools.SetActive(Instance.m_PurchaseSuccessful_popup.gameObject, true);
                    NGUITools.SetActive(Instance.m_PurchaseUnSuccessful_popup.gameObject, false);
                    NGUITools.SetActive(Instance.m_ERROR_popup.gameObject, false);
                    NGUITools.SetActive(Instance.m_Buy_Inventory_popup.gameObject, false);
                    NGUITools.SetActive(Instance.m_Buy_Gold_popup.gameObject, false);
                    NGUITools.SetActive(Instance.m_CardPackContent_popup.gameObject, false);
                    NGUITools.SetActive(Instance.m_InappPurchaseOnGoing_popup.gameObject, false);
                    // The success popup gets the handler's current purchase type and a fixed
                    // message prefix.
                    Instance.m_CPromoPurchaseSuccessPopup.ShowPurchaseSuccessfulPopup(MBSingleton<CDynamicPopupPurchaseHandler>.Instance.m_CurrentPurchaseType,"You Have Successfully Purchased ");

                    break;


                case CDynamicPopupPurchaseHandler.EShowPopupType.PurchseUnsuccessful:
                    DebugUtils.Log("SHOWING 333", 9, DebugCategory.ALL);

                    break;

                case CDynamicPopupPurchaseHandler.EShowPopupType.ErrorPopup:
                    DebugUtils.Log("SHOWING 444", 9, DebugCategory.ALL);
                    NGUITools.SetActive(Instance.m_PurchaseConfirmation_popup.gameObject, false);
                    NGUITools.SetActive(Instance.m_PurchaseSuccessful_popup.gameObject, false);
                    NGUITools.SetActive(Instance.m_PurchaseUnSuccessful_popup.gameObject, false);
                    NGUITools.SetActive(Instance.m_ERROR_popup.gameObject, true);
                    NGUITools.SetActive(Instance.m_Buy_Inventory_popup.gameObject, false);
                    NGUITools.SetActive(Instance.m_Buy_Gold_popup.gameObject, false);
                    NGUITools.SetActive(Instance.m_CardPackContent_popup.gameObject, false);
                    NGUITools.SetActive(Instance.m_InappPurchaseOnGoing_popup.gameObject, false);

                     // The error text comes from the handler, so its error type must be set before
                     // this popup is requested, as the promotional page does.
                     Instance.m_CPromoErrorPopup.UpdatedErrorPopupText(MBSingleton<CDynamicPopupPurchaseHandler>.Instance.ReturnErrorMsg());

                    break;

                case CDynamicPopupPurchaseHandler.EShowPopupType.InSufficentInventory:
                    DebugUtils.Log("SHOWING 555", 9, DebugCategory.ALL);

                    NGUITools.SetActive(Instance.m_PurchaseConfirmation_popup.gameObject, false);
                    NGUITools.SetActive(Instance.m_PurchaseSuccessful_popup.gameObject, false);
                    NGUITools.SetActive(Instance.m_PurchaseUnSuccessful_popup.gameObject, false);
                    NGUITools.SetActive(Instance.m_ERROR_popup.gameObject, false);
                    NGUITools.SetActive(Instance.m_Buy_Inventory_popup.gameObject, true);
                    NGUITools.SetActive(Instance.m_Buy_Gold_popup.gameObject, false);
                    NGUITools.SetActive(Instance.m_CardPackContent_popup.gameObject, false);
                    NGUITools.SetActive(Instance.m_InappPurchaseOnGoing_popup.gameObject, false);
                    // The inventory popup refreshes its own details with no arguments.
                    Instance.m_CPromoBuyInventoryPopup.UpdatedPopDetails();

                    break;

                case CDynamicPopupPurchaseHandler.EShowPopupType.InSufficentGold:
                    DebugUtils.Log("SHOWING 666", 9, DebugCategory.ALL);
                    NGUITools.SetActive(Instance.m_PurchaseConfirmation_popup.gameObject, false);
                    NGUITools.SetActive(Instance.m_PurchaseSuccessful_popup.gameObject, false);
                    NGUITools.SetActive(Instance.m_PurchaseUnSuccessful_popup.gameObject, false);
                    NGUITools.SetActive(Instance.m_ERROR_popup.gameObject, false);
                    NGUITools.SetActive(Instance.m_Buy_Inventory_popup.gameObject, false);
                    NGUITools.SetActive(Instance.m_Buy_Gold_popup.gameObject, true);
                    NGUITools.SetActive(Instance.m_CardPackContent_popup.gameObject, false);
                    NGUITools.SetActive(Instance.m_InappPurchaseOnGoing_popup.gameObject, false);
                    // The gold amount comes from goldToUpdate, which is 0 when the caller omits
                    // it, as OnNoThanksClicked does.
                    Instance.m_CPromoBuyGoldPopup.UpdateBuyGoldPopupInfo(goldToUpdate);

                    break;

                case CDynamicPopupPurchaseHandler.EShowPopupType.TakeToAppStore:
                    DebugUtils.Log("SHOWING 777", 9, DebugCategory.ALL);
                    // App store purchases only raise the in-progress popup over whatever is
                    // already shown; no other popup is switched.
                    NGUITools.SetActive(Instance.m_InappPurchaseOnGoing_popup.gameObject,true);
                    
                    break;

                case CDynamicPopupPurchaseHandler.EShowPopupType.CardPackPurchased:
                    
                    //ONLY CARDPACK
                    DebugUtils.Log("SHOWING 888", 9, DebugCategory.ALL);
                    NGUITools.SetActive(Instance.m_PurchaseConfirmation_popup.gameObject, false);
                    NGUITools.SetActive(Instance.m_PurchaseSuccessful_popup.gameObject, false);
                    NGUITools.SetActive(Instance.m_PurchaseUnSuccessful_popup.gameObject, false);
                    NGUITools.SetActive(Instance.m_ERROR_popup.gameObject, false);
                    NGUITools.SetActive(Instance.m_Buy_Inventory_popup.gameObject, false);
                    NGUITools.SetActive(Instance.m_Buy_Gold_popup.gameObject, false);
                    NGUITools.SetActive(Instance.m_CardPackContent_popup.gameObject, true);
                    NGUITools.SetActive(Instance.m_InappPurchaseOnGoing_popup.gameObject, false);
                    // Card pack purchases show the pack contents container.
                    Instance.m_CCardPackContainerScript.ShowCardPackContainer(2);
                    break;

                
            }
        }
        catch (Exception l_Exception)
        {
            DebugUtils.Log(" Error = " + l_Exception.ToString(), 6, DebugCategory.ALL);
        }



    }
        //THIS FUNCTION FDEALS WITH CALLBACK FROM WITHIN A COMMON FLOW POPUP AND REACTION TO THAT CALLBACK
        public void OnNoThanksClicked()
        {
            // The reaction depends on the popup state the handler recorded before the current one.
            CDynamicPopupPurchaseHandler.EShowPopupType l_EShowPopupType = MBSingleton<CDynamicPopupPurchaseHandler>.Instance.GetPreviousPopupState();

            DebugUtils.Log("OnPurchaseConfimationNoThanksCancleClicked ---- !!!! >> " + l_EShowPopupType, 9, DebugCategory.ALL);

            switch (l_EShowPopupType)
            {
                //ONLY DYNAMIC POPUPS
                case CDynamicPopupPurchaseHandler.EShowPopupType.DynamicOfferPopup:

                    // Backing out of a dynamic offer closes this page and, outside the store
                    // state, adds the promotional page again so the offer returns.
                    CObjectBehaviourSingleton<CUIManager>.Instance.RemovePage(EUIPageId.PURCHASE_COMMON_FLOW_PAGE);

                    if (GameFSM.CurrentState.m_stateEvent != CGameState.StateEvents.STORE_STATE)
                        CObjectBehaviourSingleton<CUIManager>.Instance.AddPage(EUIPageId.PROMOTION_POPUP_PAGE, null);
                    break;

                //ONLY GOLD CURRENTLY
                case CDynamicPopupPurchaseHandler.EShowPopupType.InSufficentGold:
                    (CObjectBehaviourSingleton<CUIManager>.Instance.GetPageByEnum(EUIPageId.PURCHASE_COMMON_FLOW_PAGE) as CPurchaseCommonFlowPage).ActivatePopup(l_EShowPopupType);
                    // After the buy-gold popup is shown again (with gold 0), the handler's
                    // PurchaseCallback runs.
                    MBSingleton<CDynamicPopupPurchaseHandler>.Instance.PurchaseCallback();
                    break;

                //ONLY INVENTORY
                case CDynamicPopupPurchaseHandler.EShowPopupType.InSufficentInventory:
                    (CObjectBehaviourSingleton<CUIManager>.Instance.GetPageByEnum(EUIPageId.PURCHASE_COMMON_FLOW_PAGE) as CPurchaseCommonFlowPage).ActivatePopup(l_EShowPopupType);
                    break;

                default:
                    // Any other previous state closes the page.
                    CObjectBehaviourSingleton<CUIManager>.Instance.RemovePage(EUIPageId.PURCHASE_COMMON_FLOW_PAGE);
                    break;
            }
        }

        /// <summary>
        /// Handler callback that passes the popup type to ActivatePopup with the default purchase
        /// type, message and gold; both branches make the same call.
        /// </summary>
        public void ShowPopupOfType(CDynamicPopupPurchaseHandler.EShowPopupType a_PopupType, CDynamicPopupPurchaseHandler.EPurchaseType a_PurchaseType)
        {
DebugUtils.Log("a_PopupType TO SHOW ::: " + a_PopupType, 0, DebugCategory.ALL);

if (a_PopupType == CDynamicPopupPurchaseHandler.EShowPopupType.TakeToAppStore)
{
    ActivatePopup(a_PopupType);
            }
            else
            {
    ActivatePopup(a_PopupType);

}
        }
        #endregion
    #endregion
        /// <summary>
        /// Turns on every popup root except the in-progress one, skipping unassigned fields; a
        /// later ActivatePopup call narrows the view back to one popup.
        /// </summary>
        public void AcivateAllChildRefObjects()
        {
            if (m_PurchaseConfirmation_popup != null) { NGUITools.SetActiveSelf(m_PurchaseConfirmation_popup.gameObject, true); }
            if (m_PurchaseSuccessful_popup != null) { NGUITools.SetActiveSelf(m_PurchaseSuccessful_popup.gameObject, true); }
            if (m_PurchaseUnSuccessful_popup != null) { NGUITools.SetActiveSelf(m_PurchaseUnSuccessful_popup.gameObject, true); }
            if (m_ERROR_popup != null) { NGUITools.SetActiveSelf(m_ERROR_popup.gameObject, true); }
            if (m_Buy_Inventory_popup != null) { NGUITools.SetActiveSelf(m_Buy_Inventory_popup.gameObject, true); }
            if (m_Buy_Gold_popup != null) { NGUITools.SetActiveSelf(m_Buy_Gold_popup.gameObject, true); }
            if (m_CardPackContent_popup != null) { NGUITools.SetActiveSelf(m_CardPackContent_popup.gameObject, true); }
        }

    #region GetReferences Function
        private void GetReferences()
        {
        }


/// <summary>
/// Same name lookup as on the promotional page, inactive children included, but it returns null at
/// once when gameObject is null.
/// </summary>
private T GetComponentInChildren<T>(string a_strGOName)  where T : Component
{
    if(gameObject == null)
    {
        return null;
    }

    T l_ReturnObject = gameObject.GetComponentsInChildren<T>(true).FirstOrDefault(tItem => tItem.gameObject.name == a_strGOName);
    DebugUtils.Assert(l_ReturnObject != null || l_ReturnObject != null, string.Format("Could not find the component {0} with name {1} in the hierarchy", typeof(T), a_strGOName));
    return l_ReturnObject;
}
#endregion

    }
