/*
 * Drives a confirmation popup that shows one of three panels (gold, inventory slots or card pack)
 * for the purchase chosen in CDynamicPopupPurchaseHandler, fills that panel and sets the buy
 * button's price label. The item index and current purchase type are read from that handler
 * singleton, so they must be set before ShowPurchaseConfirmationPopup runs. Store prices from the
 * in-app product list are used for gold and for card pack 4. Inventory slots and the other packs
 * show table prices on the gold-currency label instead. A buy click passes the purchase to the
 * handler and subscribes ShowPopupOfType, which applies an inventory-slot purchase on success and
 * then forwards the popup type to the common purchase flow page.
 */
using System.Collections.Generic;
using System.Linq;

using UnityEngine;

public class CPromoPurchaseConfirmPopup : MonoBehaviour
{
    /// <summary>
    /// Each branch of ShowPurchaseConfirmationPopup activates exactly one of these three panels and
    /// deactivates the other two.
    /// </summary>
    public UISprite						m_PopupGold;
	public UISprite						m_PopupInventory;
	public UISprite						m_PopupCardPack;

	public UILabel						m_GoldAmt;
	public UILabel						m_AreYouSureText;
	public CGoldButtonsContents				m_GoldContentInstance;
	
		/// <summary>
		/// Gold amounts per in-app gold offer, read from the master tables on every access and
		/// indexed by m_PurchaseItemId; for example, item id 2 shows qty[2] both as the number and
		/// as its text.
		/// </summary>
		public int[] qty
		{ 
			get { return Singleton<CMasterTables>.Instance.EconomyValuesInstance.InAppGold; } 
		}

	public UILabel						m_YourSlotsCount;
	public UILabel						m_YourFreeSlotsCount;
	public UILabel						m_Inventory;
	public UILabel						m_AreYouSureInventryText;
	
	public UILabel						m_AreYouSureCardPackText;
	public CStoreCardPackPurchase		m_StoreCardPackPurchase;
	/// <summary>
	/// These two labels are toggled so that only one is visible: the gold label carries table
	/// prices and the real label carries store price strings.
	/// </summary>
	public UILabel						m_ButtonLabelGoldCurrency;
	public UILabel						m_ButtonLabelRealCurrency;
	/// <summary>
	/// Replaced on every card-pack display by a sorted copy of the flow page's contents, so its
	/// order follows m_ItemOrderNo rather than the source list.
	/// </summary>
	public List<CTabContentValue> m_CardPackContentList;
	
	/// <summary>
	/// Holds the last product list read from CInAppManager; each price update reads it again
	/// instead of relying on the earlier value.
	/// </summary>
	private List<IAPProduct> m_productList_IAP;
    
	/// <summary>
	/// Chooses the panel from the purchase type; a type with no case here leaves the panels and
	/// labels as they were.
	/// </summary>
	public void ShowPurchaseConfirmationPopup(CDynamicPopupPurchaseHandler.EPurchaseType a_PurchaseType)
	{
		switch(a_PurchaseType)
		{
			case CDynamicPopupPurchaseHandler.EPurchaseType.GoldBox:
			case CDynamicPopupPurchaseHandler.EPurchaseType.GoldBag:
			case CDynamicPopupPurchaseHandler.EPurchaseType.GoldKit:
			case CDynamicPopupPurchaseHandler.EPurchaseType.GoldPot:
			case CDynamicPopupPurchaseHandler.EPurchaseType.GoldPlanet:
				m_PopupGold.gameObject.SetActive(true);
				m_PopupInventory.gameObject.SetActive(false);
				m_PopupCardPack.gameObject.SetActive(false);
				// m_PurchaseItemId indexes both qty and the gold tab contents, so it must be in
				// range for both.
				m_GoldContentInstance.SetParameters(MBSingleton<CDynamicPopupPurchaseHandler>.Instance.m_PurchaseItemId, qty[MBSingleton<CDynamicPopupPurchaseHandler>.Instance.m_PurchaseItemId],string.Empty,""+qty[MBSingleton<CDynamicPopupPurchaseHandler>.Instance.m_PurchaseItemId], CPromoBuyGoldPopup.Instance.m_GoldTabValues.m_Contents[MBSingleton<CDynamicPopupPurchaseHandler>.Instance.m_PurchaseItemId],true);
				UpdatedButtonPriceForGoldInApp(MBSingleton<CDynamicPopupPurchaseHandler>.Instance.m_PurchaseItemId);
				break;
			
			case CDynamicPopupPurchaseHandler.EPurchaseType.InventorySlots:
				m_PopupGold.gameObject.SetActive(false);
				m_PopupInventory.gameObject.SetActive(true);
				m_PopupCardPack.gameObject.SetActive(false);
				int l_TotalSlots = Singleton<CUserInventory>.Instance.GetInventorySlots();
				int l_ItemCount = Singleton<CUserInventory>.Instance.GetInventoryItemCount();
				// For example, 60 slots holding 45 items gives 15 free slots.
				int l_FreeSlots = l_TotalSlots - l_ItemCount;
				m_YourSlotsCount.text = l_TotalSlots.ToString();
				m_YourFreeSlotsCount.text = l_FreeSlots.ToString();
				UpdatedButtonPriceForInventory();
				break;
				
			case CDynamicPopupPurchaseHandler.EPurchaseType.AMATEUR_PACK:
			case CDynamicPopupPurchaseHandler.EPurchaseType.PRO_PACK:
			case CDynamicPopupPurchaseHandler.EPurchaseType.PREMIER_PACK:
			case CDynamicPopupPurchaseHandler.EPurchaseType.SUPER_PACK:
			case CDynamicPopupPurchaseHandler.EPurchaseType.EPIC_PACK:
				m_PopupGold.gameObject.SetActive(false);
				m_PopupInventory.gameObject.SetActive(false);
				m_PopupCardPack.gameObject.SetActive(true);
				int l_PurchaseItemId = MBSingleton<CDynamicPopupPurchaseHandler>.Instance.m_PurchaseItemId;
				float l_AmountReal = MBSingleton<CDynamicPopupPurchaseHandler>.Instance.GetInAppCardPrice(l_PurchaseItemId);
				m_CardPackContentList = CPurchaseCommonFlowPage.Instance.m_CardPackTabValues.m_Contents;
				// OrderBy returns a new sequence and ToList copies it, so the page's m_Contents
				// keeps its own order, and ties keep their original order because LINQ OrderBy is
				// stable. Indexing by l_PurchaseItemId then picks by sorted position: id 1 takes
				// the entry with the second-lowest m_ItemOrderNo.
				m_CardPackContentList = m_CardPackContentList.OrderBy(x=>x.m_ItemOrderNo).ToList();
				if(l_PurchaseItemId != 4) {	// 4 is Epic card in App
					// Packs other than 4 pass the table price price[id,1] as text, true as the
					// third argument and 0 as the fifth.
					m_StoreCardPackPurchase.SetParameters(string.Empty, 
						""+MBSingleton<CDynamicPopupPurchaseHandler>.Instance.price[l_PurchaseItemId,1],
						true, l_PurchaseItemId, 0 ,CExperiencePointsSystem.p_ExperiencePointsInstance.GetUserCurrentLevel(),true, 
						m_CardPackContentList[l_PurchaseItemId]);
				} else {
					// Pack 4 instead passes the in-app amount from GetInAppCardPrice, false as the
					// third argument and its CardPackUnlockLevel entry.
					m_StoreCardPackPurchase.SetParameters(string.Empty, ""+l_AmountReal, false, /*Epic*/l_PurchaseItemId, Singleton<CMasterTables>.Instance.EconomyValuesInstance.CardPackUnlockLevel[l_PurchaseItemId] ,CExperiencePointsSystem.p_ExperiencePointsInstance.GetUserCurrentLevel(),true, m_CardPackContentList[l_PurchaseItemId]);
				}
				UpdatedButtonPriceForCardPackInApp(MBSingleton<CDynamicPopupPurchaseHandler>.Instance.m_PurchaseItemId);
				break;
			
		}
	}
	
	public void OnPurchaseConfimationBuyClicked()
	{
		DebugUtils.Log("OnPurchaseConfimationBuyClicked ---- !!!!", debugCategory:DebugCategory.ALL);
		// Removing before adding keeps ShowPopupOfType subscribed only once, however often Buy is
		// pressed; in C#, removing a handler that is not subscribed does nothing.
		MBSingleton<CDynamicPopupPurchaseHandler>.Instance.OnPurchaseConfirmationBuyButtonClicked -= ShowPopupOfType;
		MBSingleton<CDynamicPopupPurchaseHandler>.Instance.OnPurchaseConfirmationBuyButtonClicked += ShowPopupOfType;
		// The subscription is made first, so if the handler raises the event during this call,
		// ShowPopupOfType already receives it.
		MBSingleton<CDynamicPopupPurchaseHandler>.Instance.PurchaseConfirmationBuyClicked(CDynamicPopupPurchaseHandler.EShowPopupType.PurchseConfirmation,MBSingleton<CDynamicPopupPurchaseHandler>.Instance.m_CurrentPurchaseType);
	}
	
	public void ShowPopupOfType(CDynamicPopupPurchaseHandler.EShowPopupType a_PopupType)
	{
		DebugUtils.Log ("ShowPopupOfType OF PURCHASE CONFRIMATION PAGE CALLED _________________ :: " + a_PopupType, debugCategory:DebugCategory.ALL);
		switch (a_PopupType)
		{
			// Nothing is done here for this type, but like every other type it still reaches
			// ActivatePopup below.
			case CDynamicPopupPurchaseHandler.EShowPopupType.TakeToAppStore:
            break;
        
            case CDynamicPopupPurchaseHandler.EShowPopupType.PurchaseSuccessful:
            switch(MBSingleton<CDynamicPopupPurchaseHandler>.Instance.m_CurrentPurchaseType)
            {
                case CDynamicPopupPurchaseHandler.EPurchaseType.InventorySlots:
                // The slot price is read and the gold deducted before the 20 slots are added.
                int l_SlotPrice = MBSingleton<CDynamicPopupPurchaseHandler>.Instance.CalculateInventorySlotPrice();
                Singleton<CUserInventory>.Instance.UserProfile.DeductGold(l_SlotPrice);
                Singleton<CUserInventory>.Instance.BuyInventorySlots(20);

                // Only the page whose state is current refreshes its top bar: the gold animation,
                // the slot animation, then item and slot counts read after the purchase.
                if (CMainMenuPage.Instance != null && CGameFSM.Instance.CurrentState.m_stateEvent == CGameState.StateEvents.MAINMENU_STATE )
                {
                    CMainMenuPage.Instance.m_TopBarScriptScript.StartGoldAnimation();
                    CMainMenuPage.Instance.m_TopBarScriptScript.StartInventorySlotAnimation(false);
                    CMainMenuPage.Instance.m_TopBarScriptScript.InitialiseInventryCount(Singleton<CUserInventory>.Instance.GetInventoryItemCount(), Singleton<CUserInventory>.Instance.GetInventorySlots());
                }
                
                if (CStorePage_new.Instance != null && CGameFSM.Instance.CurrentState.m_stateEvent == CGameState.StateEvents.STORE_STATE )
                {
                    CStorePage_new.Instance.m_TopBarScriptScript.StartGoldAnimation();
                    CStorePage_new.Instance.m_TopBarScriptScript.StartInventorySlotAnimation(false);
                    CStorePage_new.Instance.m_TopBarScriptScript.InitialiseInventryCount(Singleton<CUserInventory>.Instance.GetInventoryItemCount(), Singleton<CUserInventory>.Instance.GetInventorySlots());
                }
                MBSingleton<CDynamicPopupPurchaseHandler>.Instance.CalculateInventorySlotPrice();
                break;
            }
            break;
        }
        (CObjectBehaviourSingleton<CUIManager>.Instance.GetPageByEnum(CUIPage.EUIPageId.PURCHASE_COMMON_FLOW_PAGE) as CPurchaseCommonFlowPage).ActivatePopup(a_PopupType, CDynamicPopupPurchaseHandler.EPurchaseType.None);
}

    #region Buying From App Store

    /// <summary>
    /// Maps item ids 0 to 4 to fixed store product ids and shows the matching store price on the
    /// real-currency label. If the list is null, the id is outside 0–4 or no product matches, both
    /// labels keep whatever state the previous display left.
    /// </summary>
    private void UpdatedButtonPriceForGoldInApp(int a_ProductID)
    {
        m_productList_IAP = Singleton<CInAppManager>.Instance.ProductList_IAP;
        if (m_productList_IAP != null)
        {
            IAPProduct l_product = null;
            if (a_ProductID == 0)
            {
                l_product = m_productList_IAP.FirstOrDefault(item => item.productId == "10010_1");
            }
            else if (a_ProductID == 1)
            {
                l_product = m_productList_IAP.FirstOrDefault(item => item.productId == "10020_1");
            }
            else if (a_ProductID == 2)
            {
                l_product = m_productList_IAP.FirstOrDefault(item => item.productId == "10060_1");
            }
            else if (a_ProductID == 3)
            {
                l_product = m_productList_IAP.FirstOrDefault(item => item.productId == "10030_1");
            }
            else if (a_ProductID == 4)
            {
                l_product = m_productList_IAP.FirstOrDefault(item => item.productId == "10050_1");
            }
            if (l_product!=null)
            {
                string l_productPrice = l_product.price;
                NGUITools.SetActive(m_ButtonLabelGoldCurrency.gameObject,false);
                NGUITools.SetActive(m_ButtonLabelRealCurrency.gameObject,true);
                m_ButtonLabelRealCurrency.text = l_productPrice;
            }
        }
    }
    
    /// <summary>
    /// Only item id 4 looks up a store price; every other id, and a null product list, shows
    /// price[id,1] on the gold-currency label. For id 4 with a list long enough, a product that
    /// isn't found leaves the real-currency label showing an empty string.
    /// </summary>
    private void UpdatedButtonPriceForCardPackInApp(int a_ProductID)
	{
		string l_productPrice = string.Empty;
		m_productList_IAP = Singleton<CInAppManager>.Instance.ProductList_IAP;
		if (m_productList_IAP != null)
		{
			IAPProduct l_product = null; 
			// a_ProductID is checked first, and the list is indexed only when it holds more than
			// a_ProductID entries.
			if (a_ProductID == 4 && m_productList_IAP.Count > a_ProductID && m_productList_IAP[a_ProductID] !=null)
			{
				l_product = m_productList_IAP.FirstOrDefault(item => item.productId == "10100_1");
				if (l_product!=null)
				{
					l_productPrice = l_product.price;
				}
				NGUITools.SetActive(m_ButtonLabelGoldCurrency.gameObject,false);
				NGUITools.SetActive(m_ButtonLabelRealCurrency.gameObject,true);
				m_ButtonLabelRealCurrency.text = l_productPrice;
			}else
			{
				// Table price fallback for ids other than 4, or for id 4 when the list is too
				// short or its entry at index 4 is null.
				l_productPrice = MBSingleton<CDynamicPopupPurchaseHandler>.Instance.price[a_ProductID,1].ToString();
				NGUITools.SetActive(m_ButtonLabelGoldCurrency.gameObject,true);
				NGUITools.SetActive(m_ButtonLabelRealCurrency.gameObject,false);
				m_ButtonLabelGoldCurrency.text = l_productPrice;
			}
		}else
		{
			// Same fallback as above, used when CInAppManager returns no list.
			DebugUtils.Log("InApp product list is NULL", debugCategory:DebugCategory.ALL);	
			l_productPrice = MBSingleton<CDynamicPopupPurchaseHandler>.Instance.price[a_ProductID,1].ToString();
			NGUITools.SetActive(m_ButtonLabelGoldCurrency.gameObject,true);
			NGUITools.SetActive(m_ButtonLabelRealCurrency.gameObject,false);
			m_ButtonLabelGoldCurrency.text = l_productPrice;
		}
	}
	
	/// <summary>
	/// The gold price comes from the master table and is keyed by the number of slots already
	/// bought.
	/// </summary>
	public void UpdatedButtonPriceForInventory()
	{
		int l_ProductPrice = Singleton<CMasterTables>.Instance.GetInventorySlotPrice(Singleton<CUserInventory>.Instance.Inventory.PurchasedInventorySlotCount);
		NGUITools.SetActive(m_ButtonLabelGoldCurrency.gameObject,true);
		NGUITools.SetActive(m_ButtonLabelRealCurrency.gameObject,false);
		m_ButtonLabelGoldCurrency.text = l_ProductPrice.ToString();
	}
	
	#endregion 	
}
