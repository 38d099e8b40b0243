/*
 * Team management state that shows the team management page and listens for lost network
 * connections while it is active. OnEnter registers the NetworkConnectionLost handler and adds the
 * page. OnExit deregisters the same handler before removing pages, so no events arrive after the
 * state is left. Once the page loads, its top bar is set up, and at one FTUE step the FTUE show
 * event is raised after a short delay. A lost connection shows a Popup3 error popup whose OK or
 * Cancel returns to the world tour results page or to the main menu.
 */
using System.Collections.Generic;
using UnityEngine;

public class CTeamManagementNewState : CGameState
{
    public CTeamManagementNewState()
    {

    }

    public override void Initialize()
    {
        base.Initialize();
        m_stateEvent = CGameState.StateEvents.TEAMMANAGEMENT_STATE;
    }

    public override void OnEnter()
    {
        base.OnEnter();
        // Paired with DeRegisterEvent in OnExit, and both calls name the same method so that
        // removal matches registration.
        Singleton<EventManager>.Instance.RegisterEvent(EventManager.eGameEvents.NetworkConnectionLost, OnNetworkLost);
        setUpUI();
        // Same rule as the store: the cross promotion page appears only when the card battle
        // inventory has not been given and the FTUE is complete. OnExit removes it in every case.
        if (!Singleton<CUserInventory>.Instance.UserProfile.IsCardBattleInventoryGiven && GameFSM.FTUEManager.GetStatus() == CFTUEManager.eFTUEStatus.Complete)
        {
            CObjectBehaviourSingleton<CUIManager>.Instance.AddPage(CUIPage.EUIPageId.CROSS_PROMOTION_PAGE, null);
        }
    }

    public override void OnExit()
    {
        base.OnExit();
        Singleton<EventManager>.Instance.DeRegisterEvent(EventManager.eGameEvents.NetworkConnectionLost, OnNetworkLost);
        destroyUI();
        CObjectBehaviourSingleton<CUIManager>.Instance.RemovePage(CUIPage.EUIPageId.CROSS_PROMOTION_PAGE);
    }

    public void setUpUI()
    {
        CObjectBehaviourSingleton<CUIManager>.Instance.AddPage(CUIPage.EUIPageId.TEAM_MANAGEMENT_PAGE, OnPageLoaded);
    }

    void destroyUI()
    {
        CObjectBehaviourSingleton<CUIManager>.Instance.RemovePage(CUIPage.EUIPageId.TEAM_MANAGEMENT_PAGE);
    }


    void OnPageLoaded(CUIPage aPage)
    {
        // Any page that is not a CTeamManagementNewPage gives null here, and SetUpTopBar would
        // then throw.
        CTeamManagementNewPage lPage = aPage as CTeamManagementNewPage;
        lPage.SetUpTopBar();
        // The delayed FTUE show event is scheduled only when the FTUE is at the result-page manage
        // button highlight step and that step is Complete.
        if(GameFSM.FTUEManager.TestConditions(CFTUEManager.eFTUEStatus.ResultPageDetails, CFTUEManager.eFTUEState.ResultManageButtonHighlight, CFTUEManager.eFTUEStateStatus.Complete))
        {
            StartCoroutine(FTUEEventRaiseForShowAfterDelay());
        }
    }

    /// <summary>
    /// Waits 0.1 seconds of scaled time, so the show event fires after the page-load callback has
    /// returned rather than inside it.
    /// </summary>
    IEnumerator<WaitForSeconds> FTUEEventRaiseForShowAfterDelay()
    {
        yield return new WaitForSeconds(0.1f);
        GameFSM.FTUEManager.EventRaiseForShow();
    }

    /// <summary>
    /// Popup3 comes from the network lost popup below. Its OK returns to the results page when
    /// ComingFromResultPage is set, and otherwise to the main menu. Any other popup id acts only
    /// when the logged-out flag is set.
    /// </summary>
    public override void OnGenericPopupOkClicked(CGenericPopupPage.EPopupId a_PopUpId)
    {
        base.OnGenericPopupOkClicked(a_PopUpId);
        if (a_PopUpId == CGenericPopupPage.EPopupId.Popup3)
        {
            // The return flag and filler page are set, and the results state receives
            // SetUpdateProfileAtWorldTour(false), before the transition. ComingFromResultPage is
            // cleared afterwards, so the next popup takes the main menu path.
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
        else  if (CGameSettings.m_IsPlayerLoggedOut)
        {
            CGameSettings.m_IsPlayerLoggedOut = false;
            CGameFSM.Instance.TransitionTo(CGameState.StateEvents.MAINMENU_STATE, false);
        }
    }

    /// <summary>
    /// Cancel mirrors OK for Popup3 but ignores the logged-out flag.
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
    /// Called through EventManager while the state is registered. No popup appears while the FTUE
    /// is still running.
    /// </summary>
    void OnNetworkLost(object[] a_arrObjs)
    {
        if (GameFSM.FTUEManager.GetStatus() == CFTUEManager.eFTUEStatus.Complete)
        {
            CObjectBehaviourSingleton<CUIManager>.Instance.AddPage(CUIPage.EUIPageId.GENERIC_POPUP, ShowNetworkLostPopup);
        }
    }

    void ShowNetworkLostPopup(CUIPage aPage)
    {
        CGenericPopupPage lPage = aPage as CGenericPopupPage;
        string message = "You are not connected to Internet. Kindly Check your internet Connection";
        lPage.ShowPopUp(message, CGenericPopupPage.eMessageType.Error, "Network Lost", CGenericPopupPage.EPopupId.Popup3,CGenericPopupPage.EPopupType.Other);
    }
}
