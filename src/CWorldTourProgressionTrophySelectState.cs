/*
 * Game state for the World Tour trophy selection screen. After its page loads and sets up the top
 * bar, a coroutine waits one frame and shows the next FTUE step if the map-highlight step is
 * Complete. Leaving dismisses the trophy-highlight step while it is executing, then removes the
 * page. Popup2 on either button passes on a fixture-complete response, except that OK first sends
 * a logged-out player to the main menu.
 */
#region NameSpaces
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
#endregion

public class CWorldTourProgressionTrophySelectState : CGameState
{
    #region Constructor_Destructor

    public CWorldTourProgressionTrophySelectState() { }

    #endregion

    #region CGameStateOverRide

    public override void Initialize()
    {
        base.Initialize();
        m_stateEvent = StateEvents.WORLD_TOUR_TROPHY_SELECT_STATE;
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
        CObjectBehaviourSingleton<CUIManager>.Instance.AddPage(CUIPage.EUIPageId.WORLD_TOUR_PROGRESSION_TROPHY_SELECT_PAGE, OnPageLoaded);

    }

    void destroyUI() 
    {
        // WorldTrophyHighlight is dismissed here while it is executing. The trophy fixtures state
        // shows the next step once it is Complete.
        if(GameFSM.FTUEManager.TestConditions(CFTUEManager.eFTUEStatus.MainMenuWorldCupMatch
                                              , CFTUEManager.eFTUEState.WorldTrophyHighlight
                                              , CFTUEManager.eFTUEStateStatus.Executing))
        {
            GameFSM.FTUEManager.EventRaiseForRemoval();
        }
        CObjectBehaviourSingleton<CUIManager>.Instance.RemovePage(CUIPage.EUIPageId.WORLD_TOUR_PROGRESSION_TROPHY_SELECT_PAGE);
    }

    #region EventHandling
    private void OnPageLoaded(CUIPage aPage)
    {
        CWorldTourProgressionTrophySelectPage page = aPage as CWorldTourProgressionTrophySelectPage;
        page.SetUpTopBar();
        // The coroutine is started by name, so this string must match the RaiseFTUEEvent method.
        // Renaming one without the other stops the coroutine from starting.
        StartCoroutine("RaiseFTUEEvent");
    }

    IEnumerator RaiseFTUEEvent()
    {
        // yield return null resumes on the next frame, so the test runs one frame after the page
        // has loaded.
        yield return null;

        if(GameFSM.FTUEManager.TestConditions(CFTUEManager.eFTUEStatus.MainMenuWorldCupMatch
                                              , CFTUEManager.eFTUEState.WorldMapHighlight
                                              , CFTUEManager.eFTUEStateStatus.Complete))
        {
            GameFSM.FTUEManager.EventRaiseForShow();
        }
    }
    #endregion
    public override void OnGenericPopupOkClicked(CGenericPopupPage.EPopupId a_PopUpId)
    {
        base.OnGenericPopupOkClicked(a_PopUpId);

        if (a_PopUpId == CGenericPopupPage.EPopupId.Popup2)
        {
            if (CGameSettings.m_IsPlayerLoggedOut == true)
            {
                CGameSettings.m_IsPlayerLoggedOut = false;
                CGameFSM.Instance.TransitionTo(StateEvents.MAINMENU_STATE, false);
            }
            else
            {
                GameFSM.OnFixtureCompleteGenericPopupResponseClicked();
            }
        }
    }
    public override void OnGenericPopupCancelClicked(CGenericPopupPage.EPopupId a_PopUpId)
    {
        base.OnGenericPopupCancelClicked(a_PopUpId);
        // Cancel on Popup2 runs the same fixture-complete response as OK, but without the
        // logged-out check that the OK handler makes.
        if (a_PopUpId == CGenericPopupPage.EPopupId.Popup2)
        {
            GameFSM.OnFixtureCompleteGenericPopupResponseClicked();
        }
    }
}
