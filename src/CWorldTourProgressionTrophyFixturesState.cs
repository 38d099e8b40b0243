/*
 * Game state for the World Tour trophy fixtures screen. On load it deletes the loading scene and
 * fills the top bar with the user's level, experience points and team name. When the
 * trophy-highlight FTUE step is Complete, it shows the next step at the end of the frame. Leaving
 * dismisses the fixture-highlight step if that step is still executing, then removes the page. The
 * popup buttons lead to the main menu or to the FSM's lose-progress confirmations.
 */
#region NameSpaces
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
#endregion

public class CWorldTourProgressionTrophyFixturesState : CGameState
{
    #region Constructor_Destructor

    public CWorldTourProgressionTrophyFixturesState() { }

    #endregion

    #region CGameStateOverRide

    public override void Initialize()
    {
        base.Initialize();
        m_stateEvent = StateEvents.WORLD_TOUR_TROPHY_FIXTURE_STATE;
    }

    public override void OnEnter()
    {
        base.OnEnter();
        setUpUI();
    }

    public override void OnExit()
    {
        base.OnExit();
        destroyUI();
    }
    #endregion

    public void setUpUI()
    {
        CObjectBehaviourSingleton<CUIManager>.Instance.AddPage(CUIPage.EUIPageId.WORLD_TOUR_PROGRESSION_TROPHY_FIXTURES_PAGE, OnPageLoaded);
    }

    void destroyUI() 
    {
        // The FTUE display is dismissed before the page is removed, and only while
        // WorldFixtureHightlight is executing. The team select state shows the next step once this
        // one is Complete.
        if(GameFSM.FTUEManager.TestConditions(CFTUEManager.eFTUEStatus.MainMenuWorldCupMatch
                                              , CFTUEManager.eFTUEState.WorldFixtureHightlight
                                              , CFTUEManager.eFTUEStateStatus.Executing))
        {
            GameFSM.FTUEManager.EventRaiseForRemoval();
        }

        CObjectBehaviourSingleton<CUIManager>.Instance.RemovePage(CUIPage.EUIPageId.WORLD_TOUR_PROGRESSION_TROPHY_FIXTURES_PAGE);
    }

    #region EventHandling
    private void OnPageLoaded(CUIPage aPage)
    {
        // Disable Scene
        MBSingleton<CSceneLoadingHandler>.Instance.DeletionOfLoadingScene();

        CWorldTourProgressionTrophyFixturesPage page = aPage as CWorldTourProgressionTrophyFixturesPage;
        page.SetUpTopBar(CExperiencePointsSystem.p_ExperiencePointsInstance.GetUserCurrentLevel(), CExperiencePointsSystem.p_ExperiencePointsInstance.GetUserExperiencePoints(), CGameSettings.UserTeamName, 100, 100);
        if(GameFSM.FTUEManager.TestConditions(CFTUEManager.eFTUEStatus.MainMenuWorldCupMatch
                                              , CFTUEManager.eFTUEState.WorldTrophyHighlight
                                              , CFTUEManager.eFTUEStateStatus.Complete))
        {
            // The show is deferred through a coroutine instead of being raised inside the load
            // callback.
            StartCoroutine(FTUEEventRaiseForShowInNextFrame());
        }
    }

    public override void OnGenericPopupCancelClicked(CGenericPopupPage.EPopupId a_PopUpId)
    {
        base.OnGenericPopupCancelClicked(a_PopUpId);

        // Popup3 goes to the main menu on Cancel as well as on OK.
        if (a_PopUpId == CGenericPopupPage.EPopupId.Popup3)
        {
            CGameFSM.Instance.TransitionTo(StateEvents.MAINMENU_STATE, false);
        }
    }

    public override void OnGenericPopupOkClicked(CGenericPopupPage.EPopupId a_PopUpId)
    {
        base.OnGenericPopupOkClicked(a_PopUpId);

        // A logged-out player is sent to the main menu whatever popup was confirmed. Otherwise
        // Popup2, PopUp4 and Popup3 each have their own handler, and other ids do nothing.
        if (CGameSettings.m_IsPlayerLoggedOut == true)
        {
            CGameSettings.m_IsPlayerLoggedOut = false;
            CGameFSM.Instance.TransitionTo(StateEvents.MAINMENU_STATE, false);
        }
        else if(a_PopUpId == CGenericPopupPage.EPopupId.Popup2)
        {
            GameFSM.OnMatchPlayLooseProgressConfirmationOkClicked();
        }
        else if(a_PopUpId == CGenericPopupPage.EPopupId.PopUp4)
        {
            GameFSM.OnCancelTourLooseProgressConfirmationOkClicked();
        }
        else if (a_PopUpId == CGenericPopupPage.EPopupId.Popup3)
        {
            CGameFSM.Instance.TransitionTo(StateEvents.MAINMENU_STATE, false);
        }
    }

    IEnumerator FTUEEventRaiseForShowInNextFrame()
    {
        // WaitForEndOfFrame resumes after the current frame has finished rendering, and only then
        // is the FTUE step shown.
        yield return new WaitForEndOfFrame();
        GameFSM.FTUEManager.EventRaiseForShow();
    }
    #endregion
}
