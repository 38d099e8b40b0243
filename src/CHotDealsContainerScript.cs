/*
 * Handles the buy button of the hot-deals promo popup and sends it into the shared purchase flow.
 * The buy handler checks promo expiry, then network state, and shows an error page if either
 * fails. Otherwise it subscribes ShowPopupOfType to the purchase handler's callback and asks that
 * handler to buy the item matched to the promo's offer type and store element. When the callback
 * arrives, ShowPopupOfType either hides the main popup or stores the requested popup type.
 * PurchaseCommonFlowPageAdded then opens that type on the purchase-flow page once the page exists,
 * and resets the stored value.
 */
using System;
using System.Linq;
using UnityEngine;
public class CHotDealsContainerScript : MonoBehaviour
{
	public UILabel m_hours;
	public UILabel m_minutes;
	public UILabel m_seconds;
	/// <summary>
	/// Along with currTime, prevTime and diff, none of these is read or written by the methods
	/// below.
	/// </summary>
	private float startTime;
	private string currTime;
	private string prevTime;
	private TimeSpan diff;
	/// <summary>
	/// Set on every OnEnable, so it points at whichever instance was enabled most recently.
	/// </summary>
	public static CHotDealsContainerScript Instance;
	/// <summary>
	/// Holds the offer type and store element that decide what the buy button purchases. When it is
	/// null, only the analytics post runs.
	/// </summary>
	public PromoCampaign m_PromoCampaignValues;
	/// <summary>
	/// Carries the popup type from ShowPopupOfType to PurchaseCommonFlowPageAdded, which may run
	/// later as a page-load callback.
	/// </summary>
	private CDynamicPopupPurchaseHandler.EShowPopupType m_TempShowPopupType;
	public UIWidget m_MainPopup;
	public CPromoMainPopup m_CPromoMainPopup;
	private void OnEnable()
	{
		DebugUtils.Log("ONEnable  Called");
		CHotDealsContainerScript.Instance = this;
		this.OnStoreEnable();
	}
	/// <summary>
	/// Has an empty body, so enabling the object only updates Instance.
	/// </summary>
	public void OnStoreEnable()
	{
	}
	private void GetReferences()
	{
		// Finds the popup by its GameObject name, searching inactive children too. The result is
		// null if no child has that name.
		this.m_MainPopup = this.GetComponentInChildren<UIWidget>("Main_Popup_Holder");
	}
	private T GetComponentInChildren<T>(string a_strGOName) where T : Component
	{
		T val = (from item in base.gameObject.GetComponentsInChildren<T>(true)
			where item.gameObject.name == a_strGOName
			select item).FirstOrDefault<T>();
		DebugUtils.Assert(val != null || val != null, string.Format("Could not find the component {0} with name {1} in the hierarchy", typeof(T), a_strGOName));
		return val;
	}
	public void DeactivatePopupForInApppurchase()
	{
		NGUITools.SetActive(this.m_MainPopup.gameObject, false);
	}
	public void ActivatePopupForInApppurchase()
	{
		NGUITools.SetActive(this.m_MainPopup.gameObject, true);
	}
	/// <summary>
	/// The expiry check runs before the network check, so an expired offer reports OfferExpired
	/// even when the device is offline. Each error path sets m_CurrentErrorType before
	/// ActivatePopup and returns before the analytics post.
	/// </summary>
	public void OnPromoPopupBuyButtonClicked()
	{
		if (MBSingleton<CGameTimer>.Instance.IsTimePassed(CGameFSM.Instance.m_PromoValue.m_endTime))
		{
			CObjectBehaviourSingleton<CUIManager>.Instance.AddPage(CUIPage.EUIPageId.PURCHASE_COMMON_FLOW_PAGE, null);
			MBSingleton<CDynamicPopupPurchaseHandler>.Instance.m_CurrentErrorType = CDynamicPopupPurchaseHandler.ErrorType.OfferExpired;
			((CPurchaseCommonFlowPage)CObjectBehaviourSingleton<CUIManager>.Instance.GetPageByEnum(CUIPage.EUIPageId.PURCHASE_COMMON_FLOW_PAGE)).ActivatePopup(CDynamicPopupPurchaseHandler.EShowPopupType.ErrorPopup, CDynamicPopupPurchaseHandler.EPurchaseType.None, string.Empty, 0);
			return;
		}
		if (!Singleton<NetworkManager>.Instance.IsOnline)
		{
			CObjectBehaviourSingleton<CUIManager>.Instance.AddPage(CUIPage.EUIPageId.PURCHASE_COMMON_FLOW_PAGE, null);
			MBSingleton<CDynamicPopupPurchaseHandler>.Instance.m_CurrentErrorType = CDynamicPopupPurchaseHandler.ErrorType.NetworkConnectionLost;
			((CPurchaseCommonFlowPage)CObjectBehaviourSingleton<CUIManager>.Instance.GetPageByEnum(CUIPage.EUIPageId.PURCHASE_COMMON_FLOW_PAGE)).ActivatePopup(CDynamicPopupPurchaseHandler.EShowPopupType.ErrorPopup, CDynamicPopupPurchaseHandler.EPurchaseType.None, string.Empty, 0);
			return;
		}
		// Removing before adding leaves exactly one subscription of this handler, so repeated
		// clicks do not make ShowPopupOfType run several times per callback.
		MBSingleton<CDynamicPopupPurchaseHandler>.Instance.OnPurchaseItemButtonClicked -= new CDynamicPopupPurchaseHandler.PurchaseItemButtonClicked(this.ShowPopupOfType);
		MBSingleton<CDynamicPopupPurchaseHandler>.Instance.OnPurchaseItemButtonClicked += new CDynamicPopupPurchaseHandler.PurchaseItemButtonClicked(this.ShowPopupOfType);
		if (this.m_PromoCampaignValues != null)
		{
			// The last argument passed to PurchaseButtonClicked is fixed per store element, for
			// example 3 for GOLD_BOX. Store elements not listed in a case trigger no purchase, but
			// the analytics action below is still posted.
			switch (this.m_PromoCampaignValues.m_WhichOfferType)
			{
			case PromoCampaign.OfferType.GOLD:
				DebugUtils.Log("HOT DEALS : Gold Offer Redirect to InAppPurchase");
				switch (this.m_PromoCampaignValues.m_WhichStoreElement)
				{
				case PromoCampaign.StoreElement.GOLD_BAG:
					MBSingleton<CDynamicPopupPurchaseHandler>.Instance.PurchaseButtonClicked(CDynamicPopupPurchaseHandler.EShowPopupType.HotDealsPopup, CDynamicPopupPurchaseHandler.EPurchaseType.GoldBag, 0);
					break;
				case PromoCampaign.StoreElement.GOLD_BOX:
					MBSingleton<CDynamicPopupPurchaseHandler>.Instance.PurchaseButtonClicked(CDynamicPopupPurchaseHandler.EShowPopupType.HotDealsPopup, CDynamicPopupPurchaseHandler.EPurchaseType.GoldBox, 3);
					break;
				case PromoCampaign.StoreElement.GOLD_KIT:
					MBSingleton<CDynamicPopupPurchaseHandler>.Instance.PurchaseButtonClicked(CDynamicPopupPurchaseHandler.EShowPopupType.HotDealsPopup, CDynamicPopupPurchaseHandler.EPurchaseType.GoldKit, 1);
					break;
				case PromoCampaign.StoreElement.GOLD_PLANET:
					MBSingleton<CDynamicPopupPurchaseHandler>.Instance.PurchaseButtonClicked(CDynamicPopupPurchaseHandler.EShowPopupType.HotDealsPopup, CDynamicPopupPurchaseHandler.EPurchaseType.GoldPlanet, 4);
					break;
				case PromoCampaign.StoreElement.GOLD_POT:
					MBSingleton<CDynamicPopupPurchaseHandler>.Instance.PurchaseButtonClicked(CDynamicPopupPurchaseHandler.EShowPopupType.HotDealsPopup, CDynamicPopupPurchaseHandler.EPurchaseType.GoldStadium, 2);
					break;
				}
				break;
			case PromoCampaign.OfferType.INVENTORY:
				DebugUtils.Log("HOT DEALS : Inventory Offer Check Gold before purchasing");
				// Inventory offers ignore the store element and always request InventorySlots with
				// 0.
				MBSingleton<CDynamicPopupPurchaseHandler>.Instance.PurchaseButtonClicked(CDynamicPopupPurchaseHandler.EShowPopupType.HotDealsPopup, CDynamicPopupPurchaseHandler.EPurchaseType.InventorySlots, 0);
				break;
			case PromoCampaign.OfferType.CARDPACK:
				DebugUtils.Log("HOT DEALS : CardPack Offer Check Gold and Inventory before purchasing");
				switch (this.m_PromoCampaignValues.m_WhichStoreElement)
				{
				case PromoCampaign.StoreElement.CARDPACK_BRONZE:
					MBSingleton<CDynamicPopupPurchaseHandler>.Instance.PurchaseButtonClicked(CDynamicPopupPurchaseHandler.EShowPopupType.HotDealsPopup, CDynamicPopupPurchaseHandler.EPurchaseType.AMATEUR_PACK, 0);
					break;
				case PromoCampaign.StoreElement.CARDPACK_SILVER:
					MBSingleton<CDynamicPopupPurchaseHandler>.Instance.PurchaseButtonClicked(CDynamicPopupPurchaseHandler.EShowPopupType.HotDealsPopup, CDynamicPopupPurchaseHandler.EPurchaseType.PRO_PACK, 1);
					break;
				case PromoCampaign.StoreElement.CARDPACK_GOLD:
					MBSingleton<CDynamicPopupPurchaseHandler>.Instance.PurchaseButtonClicked(CDynamicPopupPurchaseHandler.EShowPopupType.HotDealsPopup, CDynamicPopupPurchaseHandler.EPurchaseType.PREMIER_PACK, 2);
					break;
				case PromoCampaign.StoreElement.CARDPACK_PLATINUM:
					MBSingleton<CDynamicPopupPurchaseHandler>.Instance.PurchaseButtonClicked(CDynamicPopupPurchaseHandler.EShowPopupType.HotDealsPopup, CDynamicPopupPurchaseHandler.EPurchaseType.SUPER_PACK, 3);
					break;
				case PromoCampaign.StoreElement.CARDPACK_LEGENDARY:
					MBSingleton<CDynamicPopupPurchaseHandler>.Instance.PurchaseButtonClicked(CDynamicPopupPurchaseHandler.EShowPopupType.HotDealsPopup, CDynamicPopupPurchaseHandler.EPurchaseType.EPIC_PACK, 4);
					break;
				}
				break;
			}
		}
		// Reached whenever neither error check returns early, including when m_PromoCampaignValues
		// is null or no case matched.
		Singleton<IXVANIAEventPost>.Instance.PostNavigationAction("store_featured_buy_button", "store_featured", "featured_Buy", "featured_Buy");
	}
	/// <summary>
	/// A TakeToAppStore result only hides the main popup. Other types reuse the purchase-flow page
	/// if it is already loaded, or add it with PurchaseCommonFlowPageAdded as the completion
	/// callback.
	/// </summary>
	public void ShowPopupOfType(CDynamicPopupPurchaseHandler.EShowPopupType a_PopupType, CDynamicPopupPurchaseHandler.EPurchaseType a_PurchaseType)
	{
		this.m_TempShowPopupType = a_PopupType;
		if (a_PopupType == CDynamicPopupPurchaseHandler.EShowPopupType.TakeToAppStore)
		{
			this.DeactivatePopupForInApppurchase();
		}
		else if (CObjectBehaviourSingleton<CUIManager>.Instance.GetPageByEnum(CUIPage.EUIPageId.PURCHASE_COMMON_FLOW_PAGE) != null)
		{
			this.PurchaseCommonFlowPageAdded(CObjectBehaviourSingleton<CUIManager>.Instance.GetPageByEnum(CUIPage.EUIPageId.PURCHASE_COMMON_FLOW_PAGE));
		}
		else
		{
			CObjectBehaviourSingleton<CUIManager>.Instance.AddPage(CUIPage.EUIPageId.PURCHASE_COMMON_FLOW_PAGE, new CUIPage.OnDownloadCompleteCallBack(this.PurchaseCommonFlowPageAdded));
		}
	}
	/// <summary>
	/// The popup always opens with purchase type None. Resetting the stored type to None stops a
	/// later callback from reopening the same popup.
	/// </summary>
	public void PurchaseCommonFlowPageAdded(CUIPage a_Page)
	{
		((CPurchaseCommonFlowPage)a_Page).ActivatePopup(this.m_TempShowPopupType, CDynamicPopupPurchaseHandler.EPurchaseType.None, string.Empty, 0);
		this.m_TempShowPopupType = CDynamicPopupPurchaseHandler.EShowPopupType.None;
	}
}
