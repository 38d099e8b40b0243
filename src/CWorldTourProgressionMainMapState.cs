/*
 * Game state for the World Tour main map. On enter, before adding the map page, it skips ahead in
 * the FTUE sequence for a player whose later steps are already Complete. The page's load callback
 * may then reset the current fixture and show the next FTUE step; it also deletes the loading
 * scene, sets up the top bar and listens for country selection. Choosing a country dismisses the
 * map-highlight step while it is executing. OK on Popup2 either sends a logged-out player to the
 * main menu or passes on a new-season unlock response.
 */
#region NameSpaces
using UnityEngine;
#endregion

public class CWorldTourProgressionMainMapState : CGameState
{
    #region Constructor_Destructor

    public CWorldTourProgressionMainMapState() { }

    #endregion

    #region CGameStateOverRide

    public override void Initialize()
    {
        base.Initialize();
        m_stateEvent = StateEvents.WORLD_TOUR_MAIN_MAP_STATE;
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
        // The skip runs before the page is added, so the FTUE checks in OnPageLoaded already see
        // the advanced state.
        SetFTUEIfUserWasAlreadyLoggedIn();
        CObjectBehaviourSingleton<CUIManager>.Instance.AddPage(CUIPage.EUIPageId.WORLD_TOUR_PROGRESSION_MAIN_MAP_PAGE, OnPageLoaded);
    }

    void destroyUI() 
    {
        CObjectBehaviourSingleton<CUIManager>.Instance.RemovePage(CUIPage.EUIPageId.WORLD_TOUR_PROGRESSION_MAIN_MAP_PAGE);
    }

    #region EventHandling
    private void OnPageLoaded(CUIPage aPage)
    {
        if (GameFSM.FTUEManager.TestConditions(CFTUEManager.eFTUEStatus.MainMenuWorldCupMatch
                                               , CFTUEManager.eFTUEState.WorldTourSelectTeamLogo
                                               , CFTUEManager.eFTUEStateStatus.Complete))
        {
            GameFSM.ResetCurrentFixture();
            GameFSM.FTUEManager.EventRaiseForShow();
        }

        // Disable Scene
        MBSingleton<CSceneLoadingHandler>.Instance.DeletionOfLoadingScene(); 

        // The cast assumes the loaded page is a CWorldTourProgressionMainMapPage. Any other page
        // type gives null, and the next call would then throw.
        CWorldTourProgressionMainMapPage lMainMapPage = aPage as CWorldTourProgressionMainMapPage;
        lMainMapPage.SetUpTopBar();
        lMainMapPage.RegisterEventForCountrySelect(OnCountrySelected);
    }

    /// <summary>
    /// The tests run in the order shown and only the first match acts, skipping 4, 3, 2 or 1 steps.
    /// For example, if WorldTourRegister is Complete but MainMenuWorldTourHighlight is not, the
    /// second test passes and three steps are skipped. Only the four-step case also resets the
    /// current fixture; with no match, nothing changes.
    /// </summary>
    private void SetFTUEIfUserWasAlreadyLoggedIn()
    {
        if (GameFSM.FTUEManager.TestConditions(CFTUEManager.eFTUEStatus.MainMenuWorldCupMatch
                                               , CFTUEManager.eFTUEState.MainMenuWorldTourHighlight
                                               , CFTUEManager.eFTUEStateStatus.Complete))
        {
            GameFSM.ResetCurrentFixture();
            GameFSM.FTUEManager.SkipFTUESteps(4);
        }
        else if (GameFSM.FTUEManager.TestConditions(CFTUEManager.eFTUEStatus.MainMenuWorldCupMatch
                                                    , CFTUEManager.eFTUEState.WorldTourRegister
                                                    , CFTUEManager.eFTUEStateStatus.Complete))
        {
            GameFSM.FTUEManager.SkipFTUESteps(3);
        }
        else if (GameFSM.FTUEManager.TestConditions(CFTUEManager.eFTUEStatus.MainMenuWorldCupMatch
                                                    , CFTUEManager.eFTUEState.WorldTourTapTeamCardPack
                                                    , CFTUEManager.eFTUEStateStatus.Complete))
        {
            GameFSM.FTUEManager.SkipFTUESteps(2);
        }
        else if (GameFSM.FTUEManager.TestConditions(CFTUEManager.eFTUEStatus.MainMenuWorldCupMatch
                                                    , CFTUEManager.eFTUEState.WorldTourOpenAllCards
                                                    , CFTUEManager.eFTUEStateStatus.Complete))
        {
            GameFSM.FTUEManager.SkipFTUESteps(1);
        }
    }

    /// <summary>
    /// This acts only while WorldMapHighlight is executing. The trophy select state shows the next
    /// step once that step is Complete.
    /// </summary>
    private void OnCountrySelected(int a_CountryID)
    {
        if (GameFSM.FTUEManager.TestConditions(CFTUEManager.eFTUEStatus.MainMenuWorldCupMatch
                                               , CFTUEManager.eFTUEState.WorldMapHighlight
                                               , CFTUEManager.eFTUEStateStatus.Executing))
        {
            GameFSM.FTUEManager.EventRaiseForRemoval();
        }
    }

    public override void OnGenericPopupOkClicked(CGenericPopupPage.EPopupId a_PopUpId)
    {
        base.OnGenericPopupOkClicked(a_PopUpId);
        // Only Popup2 is handled. A logged-out player has the flag cleared and goes to the main
        // menu; otherwise the new-season unlock response runs.
        if (a_PopUpId == CGenericPopupPage.EPopupId.Popup2)
        {
            if (CGameSettings.m_IsPlayerLoggedOut == true)
            {
                CGameSettings.m_IsPlayerLoggedOut = false;
                CGameFSM.Instance.TransitionTo(StateEvents.MAINMENU_STATE, false);
            }
            else
            {
                GameFSM.OnNewSeasonUnlockGenericPopupResponseClicked();
            }
        }
    }

    #endregion
    public override void OnGenericPopupCancelClicked(CGenericPopupPage.EPopupId a_PopUpId)
    {
        base.OnGenericPopupCancelClicked(a_PopUpId);
    }
}
