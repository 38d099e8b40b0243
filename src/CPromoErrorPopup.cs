/*
 * Shows an error message in the purchase flow and decides where the OK button leads. Offer-expired
 * and network-lost errors close the purchase flow page. Other errors either close it or, if the
 * previous popup was the dynamic offer, swap it back to the promotion popup page.
 */
using UnityEngine;

public class CPromoErrorPopup : CObjectBehaviour
{
	public UILabel m_ErrorMsg;

    public void UpdatedErrorPopupText(string a_PopupMsgToShow)
    {
		m_ErrorMsg.text = a_PopupMsgToShow;
    }

    public void OnErrorPopupOkClicked()
    {
		if (MBSingleton<CDynamicPopupPurchaseHandler>.Instance.m_CurrentErrorType == CDynamicPopupPurchaseHandler.ErrorType.OfferExpired ||
                MBSingleton<CDynamicPopupPurchaseHandler>.Instance.m_CurrentErrorType == CDynamicPopupPurchaseHandler.ErrorType.NetworkConnectionLost)
        {
			CObjectBehaviourSingleton<CUIManager>.Instance.RemovePage(CUIPage.EUIPageId.PURCHASE_COMMON_FLOW_PAGE);
        }
        else
        {
            DebugUtils.Log("OnInternetErrorPopupClick ---- !!!!");
            // The previous popup state is needed only on this path, to decide whether the player
            // returns to the promotion page or simply leaves the flow.
            CDynamicPopupPurchaseHandler.EShowPopupType lePreGUIState = MBSingleton<CDynamicPopupPurchaseHandler>.Instance.GetPreviousPopupState();
            switch (lePreGUIState)
            {
                case CDynamicPopupPurchaseHandler.EShowPopupType.DynamicOfferPopup:
					CObjectBehaviourSingleton<CUIManager>.Instance.RemovePage(CUIPage.EUIPageId.PURCHASE_COMMON_FLOW_PAGE);
					// The flow page is removed before the promotion page is added, so the two
					// pages are not open at the same time.
					CObjectBehaviourSingleton<CUIManager>.Instance.AddPage(CUIPage.EUIPageId.PROMOTION_POPUP_PAGE);
                    break;
                default:
					CObjectBehaviourSingleton<CUIManager>.Instance.RemovePage(CUIPage.EUIPageId.PURCHASE_COMMON_FLOW_PAGE);
                    break;
            }
        }
    }
}
