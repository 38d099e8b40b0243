/*
 * Game state for the World Tour team selection screen, adding its page on enter and removing it on
 * exit. Once the page loads, it sets up the top bar and registers the team-card and play
 * listeners. If the fixture-highlight FTUE step is Complete, it also shows the next step. Either
 * listener dismisses the select-team-for-match step while that step is executing.
 */
#region NameSpaces
using UnityEngine;
#endregion

public class CWorldTourProgressionTeamSelectState : CGameState
{
    #region Constructor_Destructor

    public CWorldTourProgressionTeamSelectState() { }

    #endregion

    #region CGameSateOverRide

    public override void Initialize()
    {
        base.Initialize();
        m_stateEvent = StateEvents.WORLD_TOUR_TEAM_SELECT_STATE;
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
        CObjectBehaviourSingleton<CUIManager>.Instance.AddPage(CUIPage.EUIPageId.WORLD_TOUR_PROGRESSION_TEAM_SELECT_PAGE, OnPageLoaded);
    }

    void destroyUI()
    {
        CObjectBehaviourSingleton<CUIManager>.Instance.RemovePage(CUIPage.EUIPageId.WORLD_TOUR_PROGRESSION_TEAM_SELECT_PAGE);
    }

    #region EventHandling
    private void OnPageLoaded(CUIPage aPage)
    {
        // This assumes the loaded page is a CWorldTourProgressionTeamSelectPage; any other page
        // type makes the cast give null.
        CWorldTourProgressionTeamSelectPage lPage = aPage as CWorldTourProgressionTeamSelectPage;
        lPage.SetUpTopBar();
        lPage.SetSelectedTeamListener(PlayerCardSelected);
        lPage.SetWorlTourPlayListener(WorlTourPlayClicked);

        // The trophy fixtures state dismisses WorldFixtureHightlight on exit while it is
        // executing. Here, once that step is Complete, the next step is shown.
        if(GameFSM.FTUEManager.TestConditions(CFTUEManager.eFTUEStatus.MainMenuWorldCupMatch
                                              , CFTUEManager.eFTUEState.WorldFixtureHightlight
                                              , CFTUEManager.eFTUEStateStatus.Complete))
        {
            GameFSM.FTUEManager.EventRaiseForShow();
        }

    }

    private void PlayerCardSelected()
    {
        // Selecting a card and pressing play run the same check, so whichever happens first while
        // the step is executing dismisses it.
        if(GameFSM.FTUEManager.TestConditions(CFTUEManager.eFTUEStatus.MainMenuWorldCupMatch
                                              , CFTUEManager.eFTUEState.WorldTourSelectTeamForMatch
                                              , CFTUEManager.eFTUEStateStatus.Executing))
        {
            GameFSM.FTUEManager.EventRaiseForRemoval();
        }
    }

    private void WorlTourPlayClicked()
    {
        if(GameFSM.FTUEManager.TestConditions(CFTUEManager.eFTUEStatus.MainMenuWorldCupMatch
                                              , CFTUEManager.eFTUEState.WorldTourSelectTeamForMatch
                                              , CFTUEManager.eFTUEStateStatus.Executing))
        {
            GameFSM.FTUEManager.EventRaiseForRemoval();
        }
    }

    public override void OnGenericPopupOkClicked(CGenericPopupPage.EPopupId a_PopUpId)
    {
        base.OnGenericPopupOkClicked(a_PopUpId);

        // This acts on any popup id once the logged-out flag is set, and clears the flag before
        // going to the main menu.
        if (CGameSettings.m_IsPlayerLoggedOut == true)
        {
            CGameSettings.m_IsPlayerLoggedOut = false;
            CGameFSM.Instance.TransitionTo(StateEvents.MAINMENU_STATE, false);
        }
    }

    #endregion
}
