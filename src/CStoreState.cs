
/// <summary>
/// Store state that opens the store page on a chosen tab and routes popup buttons to other states.
/// Callers may set the start tab with SetDirectlyFor before entering. The page-created callback
/// applies that tab and resets it to HotDeal, so a visit without a prior call opens on hot deals.
/// Entering can also add the cross promotion page, which exit removes. OK or Cancel on Popup3
/// returns to the world tour results page when the player came from it, and otherwise to the main
/// menu. OK on Popup2 removes the network wait page.
/// </summary>
public class CStoreState : CGameState
{
    public CStoreState()
    {

    }

    public override void Initialize()
{
        base.Initialize();
        m_stateEvent = CGameState.StateEvents.STORE_STATE;
        // HotDeal is the default tab, and it is restored after every page creation.
        m_StartPage = StartPage.HotDeal;
    }

    public enum StartPage
    {
        Normal,
        Inventory,
        Gold,
        Card,
        Silver,
        HotDeal
    }

    /// <summary>
    /// Written by SetDirectlyFor and read once in OnPageCreated, which then resets it to HotDeal.
    /// </summary>
    StartPage m_StartPage;

    public override void OnEnter()
    {
        base.OnEnter();
        setUpUI();
        // The cross promotion page is added only when the card battle inventory has not been given
        // and the FTUE status is Complete. OnExit removes it in every case.
        if(!Singleton<CUserInventory>.Instance.UserProfile.IsCardBattleInventoryGiven && GameFSM.FTUEManager.GetStatus() == CFTUEManager.eFTUEStatus.Complete)
        {
            CObjectBehaviourSingleton<CUIManager>.Instance.AddPage(CUIPage.EUIPageId.CROSS_PROMOTION_PAGE, null);
        }
    }

    public override void OnExit()
    {
        base.OnExit();
        destroyUI();
        CObjectBehaviourSingleton<CUIManager>.Instance.RemovePage(CUIPage.EUIPageId.CROSS_PROMOTION_PAGE);
    }

    public void setUpUI()
    {
        CObjectBehaviourSingleton<CUIManager>.Instance.AddPage(CUIPage.EUIPageId.STORE_PAGE, OnPageCreated);           
    }

    /// <summary>
    /// Maps the start value to a store tab: Normal opens CardPack, Card opens Cards and HotDeal
    /// opens HotDeals, while the others use the matching name. For example, SetDirectlyFor(Gold)
    /// followed by entering opens the Gold tab, and the next entry opens HotDeals again. The page
    /// must be a CStorePage_new, or the cast gives null.
    /// </summary>
    void OnPageCreated(CUIPage page)
    {
        switch (m_StartPage)
        {
            case StartPage.Normal:
                (page as CStorePage_new).SetupInitialPageSetup(CStorePage_new.EStoreTabId.CardPack);
                break;
            case StartPage.Gold:
                (page as CStorePage_new).SetupInitialPageSetup(CStorePage_new.EStoreTabId.Gold);
                break;
            case StartPage.Inventory:
                (page as CStorePage_new).SetupInitialPageSetup(CStorePage_new.EStoreTabId.Inventory);
                break;
            case StartPage.Card:
                (page as CStorePage_new).SetupInitialPageSetup(CStorePage_new.EStoreTabId.Cards);
                break;
            case StartPage.Silver:
                (page as CStorePage_new).SetupInitialPageSetup(CStorePage_new.EStoreTabId.Silver);
                break;
            case StartPage.HotDeal:
                (page as CStorePage_new).SetupInitialPageSetup(CStorePage_new.EStoreTabId.HotDeals);
                break;
        }
        m_StartPage = StartPage.HotDeal;
    }

    void destroyUI()
    {
        CObjectBehaviourSingleton<CUIManager>.Instance.RemovePage(CUIPage.EUIPageId.STORE_PAGE);
    }

    internal void SetDirectlyFor(StartPage aPage)
    {
        m_StartPage = aPage;
    }


    public override void OnGenericPopupOkClicked(CGenericPopupPage.EPopupId a_PopUpId)
    {
        base.OnGenericPopupOkClicked(a_PopUpId);

        // Popup2 is checked first. The logged-out branch runs only when the id is neither Popup2
        // nor Popup3.
        if (a_PopUpId == CGenericPopupPage.EPopupId.Popup2)
        {
            CObjectBehaviourSingleton<CUIManager>.Instance.RemovePage(CUIPage.EUIPageId.NETWORK_CALLBACK_WAIT);
            GameFSM.OnInAppPurchaseSaveToOurServerFailedPopupOkClicked();
           
        }
        else if (a_PopUpId == CGenericPopupPage.EPopupId.Popup3)
        {
            // Before the transition, the return flag is set, a background filler page is added,
            // and the results state receives SetUpdateProfileAtWorldTour(false).
            // ComingFromResultPage is cleared last, so one trip back uses it up.
            if (CGameSettings.ComingFromResultPage)
            {
                CGameSettings.ComingToResultPageFromStoreOrManageTeam = true;
                CObjectBehaviourSingleton<CUIManager>.Instance.AddPage(CUIPage.EUIPageId.BG_Filler, null);
                GameFSM.GetStateByTransitionEvent<CWorldTourProgressionResultsState>(CGameState.StateEvents.WORLD_TOUR_RESULTS_STATE).SetUpdateProfileAtWorldTour(false);
                TransitionTo(CGameState.StateEvents.WORLD_TOUR_RESULTS_STATE, false);
                CGameSettings.ComingFromResultPage = false;
            }
            else
            {
                CGameFSM.Instance.TransitionTo(CGameState.StateEvents.MAINMENU_STATE, false);
            }
        }
        else if (CGameSettings.m_IsPlayerLoggedOut)
        {
            CGameSettings.m_IsPlayerLoggedOut = false;
            CGameFSM.Instance.TransitionTo(CGameState.StateEvents.MAINMENU_STATE, false);
        }
    }

    /// <summary>
    /// Cancel handles only Popup3, with the same return path as OK. Other popup ids get only the
    /// base handler.
    /// </summary>
    public override void OnGenericPopupCancelClicked(CGenericPopupPage.EPopupId a_PopUpId)
    {
        base.OnGenericPopupCancelClicked(a_PopUpId);
        if (a_PopUpId == CGenericPopupPage.EPopupId.Popup3)
        {
            if (CGameSettings.ComingFromResultPage)
            {
                CGameSettings.ComingToResultPageFromStoreOrManageTeam = true;
                CObjectBehaviourSingleton<CUIManager>.Instance.AddPage(CUIPage.EUIPageId.BG_Filler, null);
                GameFSM.GetStateByTransitionEvent<CWorldTourProgressionResultsState>(CGameState.StateEvents.WORLD_TOUR_RESULTS_STATE).SetUpdateProfileAtWorldTour(false);
                TransitionTo(CGameState.StateEvents.WORLD_TOUR_RESULTS_STATE, false);
                CGameSettings.ComingFromResultPage = false;
            }
            else
            {
                CGameFSM.Instance.TransitionTo(CGameState.StateEvents.MAINMENU_STATE, false);
            }
        }
    }

    /// <summary>
    /// The network lost popup is shown only once the FTUE is complete. It uses Popup3, so its
    /// buttons lead through the handlers above.
    /// </summary>
    void OnNetworkLost(object[] a_arrObjs)
    {
        DebugUtils.Log("============> CStoreState::OnNetworkLost");
        if (GameFSM.FTUEManager.GetStatus() == CFTUEManager.eFTUEStatus.Complete)
        {
            CObjectBehaviourSingleton<CUIManager>.Instance.AddPage(CUIPage.EUIPageId.GENERIC_POPUP, ShowNetworkLostPopup);
        }
    }

    void ShowNetworkLostPopup(CUIPage aPage)
    {
        CGenericPopupPage lPage = aPage as CGenericPopupPage;
        string message = "You are not connected to Internet. Kindly Check your internet Connection";
        lPage.ShowPopUp(message, CGenericPopupPage.eMessageType.Error, "Network Lost", CGenericPopupPage.EPopupId.Popup3, CGenericPopupPage.EPopupType.Other);
    }

}
