/*
 * Main menu state. Initialize subscribes to network gained and lost events, whose handlers only
 * log, and OnExit unsubscribes them. Entering optionally reloads daily objectives, adds the main
 * menu page and may add the cross promotion page. Once the menu page exists, OnMainMenuPageCreated
 * reports launch timing, fills the menu and decides whether to show the data sync page. Exiting
 * removes both pages and raises FTUE removal if the world tour highlight is still running.
 */
using System;

using UnityEngine;


public class CMainMenuState : CGameState
{
    public CMainMenuState()
    { }

    public override void Initialize()
    {
        base.Initialize();

        m_stateEvent = StateEvents.MAINMENU_STATE;

        EventManager.Instance.RegisterEvent(EventManager.eGameEvents.NetworkConnectionGained, OnNeworkConnectionGained);
        EventManager.Instance.RegisterEvent(EventManager.eGameEvents.NetworkConnectionLost, OnNeworkConnectionLost);
	}

	public override void OnEnter()
    {
        base.OnEnter();

        // Daily objectives are reloaded from storage only when the FSM flag asks for fresh ones.
        if (GameFSM.m_FetchUpdatedDailyObjectives)
        {
            Singleton<StorageManager>.Instance.LoadLatestDailyObjectives();
        }

        setUpUI();

        CUserProfile l_UserProfile = Singleton<CUserInventory>.Instance.UserProfile;
        // The cross promotion page appears once the FTUE is complete but the card battle inventory
        // has not yet been granted.
        if (!l_UserProfile.IsCardBattleInventoryGiven && GameFSM.FTUEManager.GetStatus() == CFTUEManager.eFTUEStatus.Complete)
        {
            CObjectBehaviourSingleton<CUIManager>.Instance.AddPage(CUIPage.EUIPageId.CROSS_PROMOTION_PAGE, null);
        }
	}

	public override void OnExit()
    {
        base.OnExit();

        destroyUI();
        CObjectBehaviourSingleton<CUIManager>.Instance.RemovePage(CUIPage.EUIPageId.CROSS_PROMOTION_PAGE);

        EventManager.Instance.DeRegisterEvent(EventManager.eGameEvents.NetworkConnectionGained, OnNeworkConnectionGained);
        EventManager.Instance.DeRegisterEvent(EventManager.eGameEvents.NetworkConnectionLost, OnNeworkConnectionLost);
    }
    
    public void setUpUI()
    {
        CObjectBehaviourSingleton<CUIManager>.Instance.RemovePage(CUIPage.EUIPageId.SKIP);
        CObjectBehaviourSingleton<CUIManager>.Instance.AddPage(CUIPage.EUIPageId.MAIN_MENU_PAGE, OnMainMenuPageCreated);
    }

    void OnNeworkConnectionGained(params System.Object[] args)
    {
        DebugUtils.Log("CMainMenuState::OnNeworkConnectionGained");
    }

    void OnNeworkConnectionLost(params System.Object[] args)
    {
        DebugUtils.Log("CMainMenuState::OnNeworkConnectionLost");
    }

    private void OnMainMenuPageCreated(CUIPage page)
    {
        float l_StartTiming;
        



        // startTimimg holds the launch time as a string and is cleared after reporting, so only
        // the first menu page creation after launch parses and posts it. Example: a start of 2.5
        // with realtimeSinceStartup at 9.0 reports 6.5 seconds.
        if (float.TryParse(CGameSettings.startTimimg, out l_StartTiming))
        {
            DebugUtils.Log("<color=red>*******<game_launch_loading_time_spent>*********</color>" + (Time.realtimeSinceStartup - l_StartTiming));
            CGameSettings.startTimimg = string.Empty;
            Singleton<IXVANIAEventPost>.Instance.PostTimings(string.Empty,Time.realtimeSinceStartup-l_StartTiming ,"game_launch_loading_time_spent", string.Empty);
        }






        MBSingleton<CSceneLoadingHandler>.Instance.DeletionOfLoadingScene();
        // The page handed back is expected to be the CMainMenuPage created for MAIN_MENU_PAGE.
        CMainMenuPage l_MainMenuPage = page as CMainMenuPage;
        l_MainMenuPage.SetUpMainMenu(CUserProfileRC.Instance.UserObjectivesData, CAchievementAndObjectiveManager.Instance.GetListOfDailyObjectives());

        CObjectBehaviourSingleton<CUIManager>.Instance.RemovePage(CUIPage.EUIPageId.BG_Filler);

        if (GameFSM.FTUEManager.TestConditions(CFTUEManager.eFTUEStatus.QuickMatchResult, CFTUEManager.eFTUEState.QuickMatchResultEnd, CFTUEManager.eFTUEStateStatus.Complete))
        {
            GameFSM.FTUEManager.CheckFTUEStatus();
        }

        if (CGameFSM.Instance.CompareResult != null)
        {
            StorageManager.DataCompareResult l_CompareResult = CGameFSM.Instance.CompareResult;

            // The data sync page shows only when stored data changed, the player came from network
            // loading and the FTUE is complete. If the post-FTUE flag is set, that one pass clears
            // the flag instead of showing the page.
            if (l_CompareResult != null && l_CompareResult.IsChanged == true && CGameFSM.Instance.IsComingFromNetworkLoading == true)
            {
                if(CGameSettings.InMainMenuAfterCompletingFTUE == true)
                    CGameSettings.InMainMenuAfterCompletingFTUE = false;
                else
                {
                    if(CGameFSM.Instance.FTUEManager.GetStatus() == CFTUEManager.eFTUEStatus.Complete)
                    {
                        DebugUtils.Log("Data Sync Page Called....", 5);
                        CObjectBehaviourSingleton<CUIManager>.Instance.AddPage(CUIPage.EUIPageId.DataSync, null);
                    }
                }
            }
        }
        // Reset on every page creation, so a later return to the menu does not repeat the data
        // sync check.
        CGameFSM.Instance.IsComingFromNetworkLoading = false;
    }


    void destroyUI()
    {
        // Raises FTUE removal only while the world tour highlight step is still executing, before
        // the menu page goes away.
        if (GameFSM.FTUEManager.TestConditions(CFTUEManager.eFTUEStatus.MainMenuWorldCupMatch, CFTUEManager.eFTUEState.MainMenuWorldTourHighlight, CFTUEManager.eFTUEStateStatus.Executing))
        {
            GameFSM.FTUEManager.EventRaiseForRemoval();
        }
        CObjectBehaviourSingleton<CUIManager>.Instance.RemovePage(CUIPage.EUIPageId.MAIN_MENU_PAGE);
    }

    /// <summary>
    /// Collapses an unfinished world tour FTUE. MainMenuWorldCupMatch is first set to
    /// QuickMatchResult, which the second check then catches, so both statuses end in CompleteFTUE.
    /// </summary>
    void ResetWorldTourFTUEIfNotCompleted()
    {
        if (GameFSM.FTUEManager.GetStatus() == CFTUEManager.eFTUEStatus.MainMenuWorldCupMatch)
        {
            GameFSM.FTUEManager.SetStatus(CFTUEManager.eFTUEStatus.QuickMatchResult);
        }

        if (GameFSM.FTUEManager.GetStatus() == CFTUEManager.eFTUEStatus.QuickMatchResult)
        {
            GameFSM.FTUEManager.CompleteFTUE();
        }
    }

    public override void OnGenericPopupOkClicked(CGenericPopupPage.EPopupId a_PopUpId)
    {
		base.OnGenericPopupOkClicked(a_PopUpId);
		if(a_PopUpId == CGenericPopupPage.EPopupId.Popup3)
		{
		}
    }

    public override void OnGenericPopupCancelClicked(CGenericPopupPage.EPopupId a_PopUpId)
    {
        base.OnGenericPopupCancelClicked(a_PopUpId);

        if (a_PopUpId == CGenericPopupPage.EPopupId.Popup3)
        {
        }
    }
}
