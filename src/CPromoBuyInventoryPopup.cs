/*
 * Fills a popup for a player who is low on inventory space. It shows total slots, free slots and a
 * fixed extra-slot amount, and puts the next slot price on the buy button. The buy button goes
 * through the shared purchase handler, which calls back ShowPopupOfType to open the next popup on
 * the purchase flow page.
 */
using UnityEngine;

public class CPromoBuyInventoryPopup : CObjectBehaviour
{
    public UILabel m_TotalSlots;
    public UILabel m_FreeSlots;
    public UILabel m_YouGetInventory;
    public UILabel m_ButtonLabel;
    public UIPanel m_InventoryPanel;
	
    /// <summary>
    /// Free slots are total slots minus items held; for example, 50 slots and 38 items show 12
    /// free.
    /// </summary>
    public void UpdatedPopDetails()
    {
        int lintTotalSlots = Singleton<CUserInventory>.Instance.GetInventorySlots();
        int lintItemCount = Singleton<CUserInventory>.Instance.GetInventoryItemCount();
        int lintFreeSlots = lintTotalSlots - lintItemCount;
        m_InventoryPanel.Refresh();
        m_TotalSlots.text = lintTotalSlots.ToString();
        m_FreeSlots.text = lintFreeSlots.ToString();
        // The slot gain shown here is the fixed text "20" and is not read from any table.
        m_YouGetInventory.text = "20";
        UpdatedButtonPriceForInventory();
    }

    public void OnInsufficentInventBuyButtonClicked()
    {
		// Removing the handler before adding it keeps repeated clicks from subscribing
		// ShowPopupOfType more than once.
		MBSingleton<CDynamicPopupPurchaseHandler>.Instance.OnPurchaseConfirmationBuyButtonClicked -= ShowPopupOfType;
		MBSingleton<CDynamicPopupPurchaseHandler>.Instance.OnPurchaseConfirmationBuyButtonClicked += ShowPopupOfType;
		MBSingleton<CDynamicPopupPurchaseHandler>.Instance.PurchaseButtonClicked(CDynamicPopupPurchaseHandler.EShowPopupType.InSufficentInventory,
            CDynamicPopupPurchaseHandler.EPurchaseType.InventorySlots, 0);
    }
	
	/// <summary>
	/// Callback for the handler's confirmation event: it opens the requested popup on the purchase
	/// flow page with no purchase type, an empty string and 0.
	/// </summary>
	public void ShowPopupOfType(CDynamicPopupPurchaseHandler.EShowPopupType a_PopupType)
    {
        DebugUtils.Log("ShowPopupOfType OF LOW ON INVENTORY CALLED _________________ :: " + a_PopupType);
        CPurchaseCommonFlowPage thelPageLogic = CObjectBehaviourSingleton<CUIManager>.Instance.GetPageByEnum(CUIPage.EUIPageId.PURCHASE_COMMON_FLOW_PAGE) as CPurchaseCommonFlowPage;
		thelPageLogic.ActivatePopup(a_PopupType, CDynamicPopupPurchaseHandler.EPurchaseType.None,string.Empty, 0);
	}

    /// <summary>
    /// Uses the same lookup as the gold popup, so the button price follows the number of slots
    /// already bought.
    /// </summary>
    public void UpdatedButtonPriceForInventory()
    {
        int RequiredPrice = Singleton<CMasterTables>.Instance.GetInventorySlotPrice(Singleton<CUserInventory>.Instance.Inventory.PurchasedInventorySlotCount);
        m_ButtonLabel.text = RequiredPrice.ToString();
    }
}
