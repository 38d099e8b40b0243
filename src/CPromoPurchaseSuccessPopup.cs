/*
 * Shows the message for a completed purchase and, when OK is pressed, decides which page or popup
 * comes next. The message is a caller-supplied prefix joined to a fixed name for the purchase
 * type. The OK handler reads the previous popup state and current purchase type from
 * CDynamicPopupPurchaseHandler, and the game state from CGameFSM. It then credits gold or card
 * packs through the handler and does one of three things: removes the common purchase flow page,
 * adds the promotion popup page, or reactivates an earlier popup on that flow page.
 */
using UnityEngine;

public class CPromoPurchaseSuccessPopup : CObjectBehaviour
{
    public UILabel              m_PurchaseSuccessfulMsg;
	
	/// <summary>
	/// A type with no case here, such as None, leaves msgToShow empty, so only the prefix is shown.
	/// </summary>
	public void ShowPurchaseSuccessfulPopup(CDynamicPopupPurchaseHandler.EPurchaseType a_PurchaseType, string a_PopupMsgToShow = "")
	{
		string msgToShow = string.Empty;

        switch(a_PurchaseType)
		{
			case CDynamicPopupPurchaseHandler.EPurchaseType.AMATEUR_PACK:
				msgToShow = "AMATEUR PACK";
				break;
			case CDynamicPopupPurchaseHandler.EPurchaseType.PRO_PACK:
				msgToShow = "PRO PACK";
				break;
			case CDynamicPopupPurchaseHandler.EPurchaseType.PREMIER_PACK:
				msgToShow = "PREMIER PACK";
				break;
			case CDynamicPopupPurchaseHandler.EPurchaseType.SUPER_PACK:
				msgToShow = "SUPER PACK";
				break;
			case CDynamicPopupPurchaseHandler.EPurchaseType.EPIC_PACK:
				msgToShow = "EPIC PACK";
				break;
			
			case CDynamicPopupPurchaseHandler.EPurchaseType.InventorySlots:
				msgToShow = "Inventory Slots";
				break;

			case CDynamicPopupPurchaseHandler.EPurchaseType.GoldBag:
				msgToShow = "BAG OF GOLD";
            	break;
			case CDynamicPopupPurchaseHandler.EPurchaseType.GoldBox:
				msgToShow = "BOX OF GOLD";
				break;
			case CDynamicPopupPurchaseHandler.EPurchaseType.GoldKit:
				msgToShow = "KIT OF GOLD";
				break;
			case CDynamicPopupPurchaseHandler.EPurchaseType.GoldPot:
				msgToShow = "POT OF GOLD";
				break;
			case CDynamicPopupPurchaseHandler.EPurchaseType.GoldStadium:
				msgToShow = "STADIUM OF GOLD";
				break;
			// GoldPlanet is shown as the universe name, not the planet name.
			case CDynamicPopupPurchaseHandler.EPurchaseType.GoldPlanet:
				msgToShow = "UNIVERSE OF GOLD";
				break;
		}
		
		// No separator is added: the prefix "You got " with GoldBag gives "You got BAG OF GOLD".
		m_PurchaseSuccessfulMsg.text = a_PopupMsgToShow + msgToShow;
	}
	
	public void OnPurchaseSuccessfulOkClicked()
	{
		
        DebugUtils.Log("------------------ OnPurchaseSuccessfulOkClicked Testing --------------- :  " , debugCategory:DebugCategory.ALL);
        // && binds tighter than ||, so this returns in the settings state, or in the store state
        // on any tab other than HotDeals. In those cases nothing is credited or removed here.
        if (CGameFSM.Instance.CurrentState.m_stateEvent == CGameState.StateEvents.SETTINGS_STATE || 
            CGameFSM.Instance.CurrentState.m_stateEvent == CGameState.StateEvents.STORE_STATE && CStorePage_new.Instance.m_SelectedTabId != CStorePage_new.EStoreTabId.HotDeals)
        {
            DebugUtils.Log("------------------ promo success Returning from here --------------- :  ", debugCategory: DebugCategory.ALL);
            return;
        }
		// Branches on the popup that was showing before the success popup.
		CDynamicPopupPurchaseHandler.EShowPopupType l_PreviousPopupType = MBSingleton<CDynamicPopupPurchaseHandler>.Instance.GetPreviousPopupState();
        DebugUtils.Log("------------------ PreviousPopupType 111 --------------- :> " + l_PreviousPopupType , debugCategory:DebugCategory.ALL);
        switch(l_PreviousPopupType)
		{
			// DynamicOfferPopup and HotDealsPopup are handled in exactly the same way.
			case CDynamicPopupPurchaseHandler.EShowPopupType.DynamicOfferPopup:
				switch(MBSingleton<CDynamicPopupPurchaseHandler>.Instance.m_CurrentPurchaseType)
				{
					case CDynamicPopupPurchaseHandler.EPurchaseType.GoldBox:
					case CDynamicPopupPurchaseHandler.EPurchaseType.GoldBag:
					case CDynamicPopupPurchaseHandler.EPurchaseType.GoldKit:
					case CDynamicPopupPurchaseHandler.EPurchaseType.GoldPot:
					case CDynamicPopupPurchaseHandler.EPurchaseType.GoldStadium:
					case CDynamicPopupPurchaseHandler.EPurchaseType.GoldPlanet:
						// Gold is credited first and the flow page removed afterwards. Card packs
						// call CardPackPurchasedSuccessfully but leave the flow page in place
						// here, and any other type only removes the page.
						MBSingleton<CDynamicPopupPurchaseHandler>.Instance.GoldPurchasedSuccessfully();
            			CObjectBehaviourSingleton<CUIManager>.Instance.RemovePage(CUIPage.EUIPageId.PURCHASE_COMMON_FLOW_PAGE);	
					break;
					case CDynamicPopupPurchaseHandler.EPurchaseType.AMATEUR_PACK:
					case CDynamicPopupPurchaseHandler.EPurchaseType.PRO_PACK:
					case CDynamicPopupPurchaseHandler.EPurchaseType.PREMIER_PACK:
					case CDynamicPopupPurchaseHandler.EPurchaseType.SUPER_PACK:
					case CDynamicPopupPurchaseHandler.EPurchaseType.EPIC_PACK:
						MBSingleton<CDynamicPopupPurchaseHandler>.Instance.CardPackPurchasedSuccessfully();
					break;
					default:
						CObjectBehaviourSingleton<CUIManager>.Instance.RemovePage(CUIPage.EUIPageId.PURCHASE_COMMON_FLOW_PAGE);	
					break;
				}
				DebugUtils.Log("OnPurchaseSuccessfulOkClicked --- CUIPage.EUIPageId.PURCHASE_COMMON_FLOW_PAGE REMOVED --- " , debugCategory:DebugCategory.ALL);
			break;
			case CDynamicPopupPurchaseHandler.EShowPopupType.HotDealsPopup:
				switch(MBSingleton<CDynamicPopupPurchaseHandler>.Instance.m_CurrentPurchaseType)
				{
					case CDynamicPopupPurchaseHandler.EPurchaseType.GoldBox:
					case CDynamicPopupPurchaseHandler.EPurchaseType.GoldBag:
					case CDynamicPopupPurchaseHandler.EPurchaseType.GoldKit:
					case CDynamicPopupPurchaseHandler.EPurchaseType.GoldPot:
					case CDynamicPopupPurchaseHandler.EPurchaseType.GoldStadium:
					case CDynamicPopupPurchaseHandler.EPurchaseType.GoldPlanet:
						MBSingleton<CDynamicPopupPurchaseHandler>.Instance.GoldPurchasedSuccessfully();
						CObjectBehaviourSingleton<CUIManager>.Instance.RemovePage(CUIPage.EUIPageId.PURCHASE_COMMON_FLOW_PAGE);	
					break;
					case CDynamicPopupPurchaseHandler.EPurchaseType.AMATEUR_PACK:
					case CDynamicPopupPurchaseHandler.EPurchaseType.PRO_PACK:
					case CDynamicPopupPurchaseHandler.EPurchaseType.PREMIER_PACK:
					case CDynamicPopupPurchaseHandler.EPurchaseType.SUPER_PACK:
					case CDynamicPopupPurchaseHandler.EPurchaseType.EPIC_PACK:
						MBSingleton<CDynamicPopupPurchaseHandler>.Instance.CardPackPurchasedSuccessfully();
					break;
					default:
						CObjectBehaviourSingleton<CUIManager>.Instance.RemovePage(CUIPage.EUIPageId.PURCHASE_COMMON_FLOW_PAGE);	
					break;
				}
				DebugUtils.Log("OnPurchaseSuccessfulOkClicked --- CUIPage.EUIPageId.PURCHASE_COMMON_FLOW_PAGE REMOVED --- " , debugCategory:DebugCategory.ALL);
			break;

			case CDynamicPopupPurchaseHandler.EShowPopupType.InSufficentInventory:
				// Asks the handler for its previous popup state a second time and branches on that
				// answer, not on the first one.
				l_PreviousPopupType = MBSingleton<CDynamicPopupPurchaseHandler>.Instance.GetPreviousPopupState();
				// When the earlier popup was a dynamic offer, the main menu gets its promotion
				// popup page and the flow page is dropped if it is still present. Otherwise that
				// earlier popup is reactivated on the flow page.
				if (l_PreviousPopupType == CDynamicPopupPurchaseHandler.EShowPopupType.DynamicOfferPopup)
				{
					if(CGameFSM.Instance.CurrentState.m_stateEvent == CGameState.StateEvents.MAINMENU_STATE)
					{
						CObjectBehaviourSingleton<CUIManager>.Instance.AddPage(CUIPage.EUIPageId.PROMOTION_POPUP_PAGE,null);
					}
					if (CObjectBehaviourSingleton<CUIManager>.Instance.GetPageByEnum(CUIPage.EUIPageId.PURCHASE_COMMON_FLOW_PAGE) != null)
					{
						CObjectBehaviourSingleton<CUIManager>.Instance.RemovePage(CUIPage.EUIPageId.PURCHASE_COMMON_FLOW_PAGE);	
					}

				}else
				{
                    DebugUtils.Log("------------------ PreviousPopupType Activate --------------- : > " + l_PreviousPopupType , debugCategory:DebugCategory.ALL);
                    (CObjectBehaviourSingleton<CUIManager>.Instance.GetPageByEnum(CUIPage.EUIPageId.PURCHASE_COMMON_FLOW_PAGE) as CPurchaseCommonFlowPage).ActivatePopup(l_PreviousPopupType);
				}
			break;
			
			case CDynamicPopupPurchaseHandler.EShowPopupType.InSufficentGold:
				if(CGameFSM.Instance.CurrentState.m_stateEvent == CGameState.StateEvents.MAINMENU_STATE)//hotdealpopupscreen is there for mainmenu only
				{
					// Outside the main menu this query is skipped, so l_PreviousPopupType stays
					// InSufficentGold. It then fails the check below, and the else branch
					// reactivates the InSufficentGold popup.
					l_PreviousPopupType = MBSingleton<CDynamicPopupPurchaseHandler>.Instance.GetPreviousPopupState();
				}
                DebugUtils.Log("------------------ PreviousPopupType 222 --------------- :> " + l_PreviousPopupType , debugCategory:DebugCategory.ALL);
                if (l_PreviousPopupType == CDynamicPopupPurchaseHandler.EShowPopupType.DynamicOfferPopup)
				{
					switch(MBSingleton<CDynamicPopupPurchaseHandler>.Instance.m_CurrentPurchaseType)
					{
						case CDynamicPopupPurchaseHandler.EPurchaseType.GoldBox:
						case CDynamicPopupPurchaseHandler.EPurchaseType.GoldBag:
						case CDynamicPopupPurchaseHandler.EPurchaseType.GoldKit:
						case CDynamicPopupPurchaseHandler.EPurchaseType.GoldPot:
						case CDynamicPopupPurchaseHandler.EPurchaseType.GoldStadium:
						case CDynamicPopupPurchaseHandler.EPurchaseType.GoldPlanet:
							// Only gold purchase types are credited here; card packs and slots
							// pass through the switch with no call.
							MBSingleton<CDynamicPopupPurchaseHandler>.Instance.GoldPurchasedSuccessfully();
						break;
					}

					// In the main menu the promotion popup is added and the flow page stays until
					// the check below; elsewhere the flow page is removed at once.
					if(CGameFSM.Instance.CurrentState.m_stateEvent == CGameState.StateEvents.MAINMENU_STATE)
					{
						CObjectBehaviourSingleton<CUIManager>.Instance.AddPage(CUIPage.EUIPageId.PROMOTION_POPUP_PAGE,null);
					}else
					{
						CObjectBehaviourSingleton<CUIManager>.Instance.RemovePage(CUIPage.EUIPageId.PURCHASE_COMMON_FLOW_PAGE);
					}
					// Removes the flow page only if GetPageByEnum still returns it.
					if (CObjectBehaviourSingleton<CUIManager>.Instance.GetPageByEnum(CUIPage.EUIPageId.PURCHASE_COMMON_FLOW_PAGE) != null)
					{
						CObjectBehaviourSingleton<CUIManager>.Instance.RemovePage(CUIPage.EUIPageId.PURCHASE_COMMON_FLOW_PAGE);	
					}

				}
				else
				{
					// Credits gold the same way as above, then reactivates the earlier popup when
					// the flow page exists.
					switch (MBSingleton<CDynamicPopupPurchaseHandler>.Instance.m_CurrentPurchaseType)
                    {
                        case CDynamicPopupPurchaseHandler.EPurchaseType.GoldBox:
						case CDynamicPopupPurchaseHandler.EPurchaseType.GoldBag:
						case CDynamicPopupPurchaseHandler.EPurchaseType.GoldKit:
						case CDynamicPopupPurchaseHandler.EPurchaseType.GoldPot:
						case CDynamicPopupPurchaseHandler.EPurchaseType.GoldStadium:
						case CDynamicPopupPurchaseHandler.EPurchaseType.GoldPlanet:
                            MBSingleton<CDynamicPopupPurchaseHandler>.Instance.GoldPurchasedSuccessfully();
                        break;
                    }
                    CPurchaseCommonFlowPage purchaseFlowPagInstance = CObjectBehaviourSingleton<CUIManager>.Instance.GetPageByEnum(CUIPage.EUIPageId.PURCHASE_COMMON_FLOW_PAGE) as CPurchaseCommonFlowPage;
					// Reactivation is skipped when the page is missing or is not a
					// CPurchaseCommonFlowPage, because the as-cast then gives null.
					if (purchaseFlowPagInstance != null)
                    {
                        purchaseFlowPagInstance.ActivatePopup(l_PreviousPopupType);
                    }
				}
			break;
			// Any other previous popup state closes the flow page.
			default:
				CObjectBehaviourSingleton<CUIManager>.Instance.RemovePage(CUIPage.EUIPageId.PURCHASE_COMMON_FLOW_PAGE);	
				break;
		}
		
	}
}
