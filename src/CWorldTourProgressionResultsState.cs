/*
 * Game state for the World Tour and cup results screen. On enter it swaps the in-game crowd loop
 * for background music and, if asked to, stores the match data and sets the post-match objective.
 * It then adds the results page, whose load callback wires up the Next and animation-complete
 * handlers. Exit removes the results and cross-promotion pages and resets the user-in-game flag.
 */
#region NameSpaces
using UnityEngine;
#endregion

public class CWorldTourProgressionResultsState : CGameState
{
    // Vars
    bool m_UpdateProfile;

    #region Constructor_Destructor

    public CWorldTourProgressionResultsState() { }

    #endregion

    /// <summary>
    /// Call this before the state is entered. OnEnter reads the flag, and it keeps this value until
    /// it is set again.
    /// </summary>
    public void SetUpdateProfileAtWorldTour(bool aBool)
    {
        m_UpdateProfile = aBool;
    }

    #region CGameStateOverRide
    public override void Initialize()
    {
        base.Initialize();
        m_stateEvent = StateEvents.WORLD_TOUR_RESULTS_STATE;
    }

    public override void OnEnter()
    {
        base.OnEnter();
        GameFSM.p_SoundManagerInstance.StopSound(SoundType.sfx_cricket_inGame_crowd_01_lp);
        GameFSM.p_SoundManagerInstance.PlayBackgroundMusic();

        CMatchScoreManager lScoreManager = CGameFSM.Instance.MatchScoreManager;

        // When the flag is set, the score manager's user and opponent match data and the match
        // result are passed on first, and then the post-match objective is set.
        if (m_UpdateProfile == true)
        {
            GameFSM.SetWorldTourMatchData(lScoreManager.m_UserMatchData, lScoreManager.m_OpponentMatchData, lScoreManager.MatchResult);
            GameFSM.SetObjectiveAfterMatch();
        }
       
        SetUpUI();
        

        CGameSettings.ComingFromResultPage = false;
    }
    
    public override void OnExit()
    {
        base.OnExit();

        destroyUI();

        // Cross Promotion
        CObjectBehaviourSingleton<CUIManager>.Instance.RemovePage(CUIPage.EUIPageId.CROSS_PROMOTION_PAGE);

        GameFSM.ResetIsUserInGameBool(); 
    }
    #endregion

    #region UI

    public void SetUpUI()
    {
        CObjectBehaviourSingleton<CUIManager>.Instance.AddPage(CUIPage.EUIPageId.WORLD_TOUR_CUP_RESULTS_PAGE, OnWorldTourResultPageLoaded);
    }

    void destroyUI() 
    {
        CObjectBehaviourSingleton<CUIManager>.Instance.RemovePage(CUIPage.EUIPageId.WORLD_TOUR_CUP_RESULTS_PAGE);
    }
    #endregion

    #region CallbackEvents

    #region WorldTour
    void OnWorldTourResultPageLoaded(CUIPage aPage)
    {
        MBSingleton<CSceneLoadingHandler>.Instance.DeletionOfLoadingScene();

        CWorldTourAndCupResultsPage page = aPage as CWorldTourAndCupResultsPage;

        // The callbacks are registered before the results are set up, so they are already in place
        // when the page starts showing them.
        page.SetNextCallBack(OnNextPressed);
        page.SetAnimationCompleteCallBack(OnAnimationComplete);

        // The result is passed both as its value and as its enum name string.
        page.SetUpWorldTourResults(GameFSM.MatchScoreManager.MatchResult, GameFSM.MatchScoreManager.MatchResult.ToString());
    }
    public void OnNextPressed()
    {
        // Pressing Next only resets the innings to the first innings.
        CGameSettings.ECurrentInning = CGameSettings.EMatchInnings.FirstInning;
    }
    public override void GameUpdate(float a_fDeltaTime)
    {
        base.GameUpdate(a_fDeltaTime);
    }

    #endregion

    #region popups

    public override void OnGenericPopupCancelClicked(CGenericPopupPage.EPopupId a_PopUpId)
    {
        base.OnGenericPopupCancelClicked(a_PopUpId);
    }

    public override void OnGenericPopupOkClicked(CGenericPopupPage.EPopupId a_PopUpId)
    {
        base.OnGenericPopupOkClicked(a_PopUpId); 

        // Popup2 and Popup3 act only in World Cup mode, where they show a wait page and reset the
        // World Cup user data. PopUp4 is checked separately and acts in any mode.
        if (GameFSM.CurrentGameMode == CGameFSM.EGameMode.WorldCup)
        {
            if (a_PopUpId == CGenericPopupPage.EPopupId.Popup2 ||
                a_PopUpId == CGenericPopupPage.EPopupId.Popup3)
            {
                CObjectBehaviourSingleton<CUIManager>.Instance.AddPage(CUIPage.EUIPageId.NETWORK_CALLBACK_WAIT, null);
                GameFSM.ResetWorldCupUserData(true);
            }
        }

        if (a_PopUpId == CGenericPopupPage.EPopupId.PopUp4)
        {
            CRewardSelectionPage.Instance.RemoveRewardPanel();
        }
    }
    #endregion
    
    /// <summary>
    /// Callback for Animation complete in CWorldTourAndCupResultsPage .cs file
    /// </summary>
    public void OnAnimationComplete()
    {
        CObjectBehaviourSingleton<CUIManager>.Instance.RemovePage(CUIPage.EUIPageId.BG_Filler);
    }

    #endregion
}
