/*
 * Runs the game's top-level state machine and routes UI button callbacks and match events through
 * it. States register in a static list; OnStart calls Init, which hands each registered state this
 * machine and its event, while the lookup dictionary that TransitionTo searches is filled only
 * through AddTransition. Menu, toss, result and store callbacks mostly play a click sound and then
 * either call TransitionTo, open a UI page, or drive the in-game machine through the module
 * handler, and many outcomes depend on CurrentGameMode and on static CGameSettings flags. Each
 * Unity frame, once started, passes delta time to the game manager, then the current state, then,
 * only during gameplay or nets, the module handler. PlayerPrefs keys such as "OnlyBattingLevel"
 * and the favourite team ids are shared between RestoreLocalValues and the handlers that save
 * progress.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

using JsonFx.Json;
using LitJson;

public partial class CGameFSM : CFSM
{
	#region Game_Soundmanager
	/// <summary>
	/// Fetches the sound manager once and keeps it in m_SoundManagerInstance; every later access
	/// returns the cached reference.
	/// </summary>
	public CGameSoundManager p_SoundManagerInstance
	{
		get
		{
			if (m_SoundManagerInstance == null)
			{
				// The assignment both stores and returns the fetched instance, so if the lookup
				// yields null the next access simply tries again.
				return m_SoundManagerInstance = CGameSoundManager.GetSoundManagerInstance();
			}
			return m_SoundManagerInstance;
		}
	}
	#endregion
    #region Game Callbacks


    #region Main Menu
    /// <summary>
    /// The click sound plays in both branches, but the transition sound and the state change happen
    /// only for a logged-in user; anyone else gets the generic popup, which
    /// ShowUserNotLoggedInPopup fills in.
    /// </summary>
    public void OnLeaderBoardClicked()
    {
        p_SoundManagerInstance.PlaySound(SoundType.sfx_cricket_procricket_button_press1_03, 1, 1);

        if (Singleton<UserManager>.Instance.IsLoggedin)
        {
            PlayScreenTransitionSound();
            TransitionTo(CGameState.StateEvents.LEADERBOARD_STATE);
        }
        else
        {
            // ShowUserNotLoggedInPopup is passed as the page callback and receives the popup page
            // to configure.
            CObjectBehaviourSingleton<CUIManager>.Instance.AddPage(CUIPage.EUIPageId.GENERIC_POPUP, ShowUserNotLoggedInPopup);
        }
    }

    /// <summary>
    /// Uses the same login gate as the leaderboard, but the mailbox is added as a page over the
    /// current screen, so the game state does not change.
    /// </summary>
    public void OnMailBoxClicked()
    {
        p_SoundManagerInstance.PlaySound(SoundType.sfx_cricket_procricket_button_press1_03, 1, 1);

        if (Singleton<UserManager>.Instance.IsLoggedin)
        {
            PlayScreenTransitionSound();
            CObjectBehaviourSingleton<CUIManager>.Instance.AddPage(CUIPage.EUIPageId.MAILBOX_PAGE, null);
        }
        else
        {
            CObjectBehaviourSingleton<CUIManager>.Instance.AddPage(CUIPage.EUIPageId.GENERIC_POPUP, ShowUserNotLoggedInPopup);
        }
    }


    //Check if User is logged in when he tries to access Leader Board and Mail Box
    private void ShowUserNotLoggedInPopup(CUIPage aPage)
    {
        // The cast assumes a generic popup page; both callers register this method only when they
        // add GENERIC_POPUP.
        CGenericPopupPage page = (CGenericPopupPage)aPage;
        // Online users are only asked to log in, so OK is the sole button; offline users get the
        // connectivity message with Retry and Cancel and no OK.
        if (Singleton<NetworkManager>.Instance.IsOnline)
        {
            page.ShowPopUp("Please Login to continue", CGenericPopupPage.eMessageType.Error, "Not Logged In!", CGenericPopupPage.EPopupId.Popup1, CGenericPopupPage.EPopupType.Other);
            page.m_OkButton.SetActive(true);
            page.m_RetryButton.SetActive(false);
            page.m_CancleButton.SetActive(false);
        }
        else
        {
            DebugUtils.Log("Internet Connectivity Lost Popup called", 3);
            page.ShowPopUp("You are not connected to Internet. Kindly Check your internet Connection", CGenericPopupPage.eMessageType.Error, "Internet Connectivity Lost", CGenericPopupPage.EPopupId.Popup1, CGenericPopupPage.EPopupType.Other);
            page.m_OkButton.SetActive(false);
            page.m_RetryButton.SetActive(true);
            page.m_CancleButton.SetActive(true); 
        }
                
        // The hint text is hidden whichever message was shown.
        HideHintText();
    }
    #endregion


    #region Team Selection Callbacks

    public void TeamSelectionCallBack()
    {
        TransitionTo(CGameState.StateEvents.TEAMMANAGEMENT_STATE);
    }

    public void TeamSelectionBackCallBack()
    {
        // Goes back to the state saved as previous at the last transition; PreviousState stays
        // null until one state has replaced another, so this needs an earlier transition.
        TransitionTo(PreviousState.m_stateEvent);
    }

    #endregion

    #region Team Management Callbacks

    public void TeamManagementPlayTournamentClickCallBack()
    {
    }

    /// <summary>
    /// Back from team management goes to one of two places: to the match result when the page was
    /// opened from there, and to the main menu otherwise.
    /// </summary>
    public void TeamManagementBackButtonClickCallBack()
    {
        p_SoundManagerInstance.PlaySound(SoundType.sfx_cricket_procricket_button_press1_03, 1, 1);

        PlayScreenTransitionSound();

        if (CGameSettings.ComingFromResultPage)
        {
            // Marks that the result page is being re-entered from team management, then puts a
            // filler background in place before the team page is removed and the in-game machine
            // returns to ResultState.
            CGameSettings.ComingToResultPageFromStoreOrManageTeam = true;
            CObjectBehaviourSingleton<CUIManager>.Instance.AddPage(CUIPage.EUIPageId.BG_Filler, null);
            CObjectBehaviourSingleton<CUIManager>.Instance.RemovePage(CUIPage.EUIPageId.TEAM_MANAGEMENT_PAGE);
            InGameChangeStateTo(CInGameState.StateEvents.ResultState);
            // ComingFromResultPage is cleared only after the return, so the next back press from
            // team management goes to the main menu.
            CGameSettings.ComingFromResultPage = false;
        }
        else
        {
            ChangeStateToMainMenu();
        }
    }
    /// <summary>
    /// Shared route to the main menu, used by several back handlers here.
    /// </summary>
    public void ChangeStateToMainMenu()
    {
        TransitionTo(CGameState.StateEvents.MAINMENU_STATE);
    }

    #endregion

    #region Tournament Selection Callbacks
    public void TournamentSelectionCallback()
    {
        TransitionTo(CGameState.StateEvents.FIXTURE_STATE);
    }

    public void TournamentSelectionBackButtonClickCallBack()
    {

        // Unlike most handlers this plays the click through SoundManager and plays no transition
        // sound.
        SoundManager.PlaySound(SoundType.sfx_cricket_procricket_button_press1_03, 1, 1);

        TransitionTo(CGameState.StateEvents.TEAMMANAGEMENT_STATE);
    }
    #endregion

    #region Tournament Fixture Callbacks
    public void TournamentFixtureOnClickPlayCallback()
    {
        TransitionTo(CGameState.StateEvents.GAMEPLAY_STATE);
    }
    #endregion


    #region Toss Page
    public void TossClickCallback()
    {

    }

    /// <summary>
    /// Sets up the user batting first: the innings and batting flags are written, both sides are
    /// ordered for their roles, and then the first-innings entry state is entered.
    /// </summary>
    public void TossPlayerSelectedBattingCallback()
    {

        CGameSoundManager.GetSoundManagerInstance().PlaySound(SoundType.sfx_cricket_procricket_button_press1_03, 1, 1);

        // Only in these two modes does the toss page record that the user bats as well.
        if (CurrentGameMode == CGameFSM.EGameMode.OnlyBatting || CurrentGameMode == CGameFSM.EGameMode.Multiplayer)
        {
            CTossPage.instance.m_isUserBatting = true;
        }

        PlayScreenTransitionSound();
        CGameSettings.IsPlayerBatting = true;
        CGameSettings.ECurrentInning = CGameSettings.EMatchInnings.FirstInning;
        // The opponent bowls and the user bats, so the opponent side is ordered by bowling data
        // and the user side by batting data; the bowling callback mirrors this.
        CObjectBehaviourSingleton<CBowlingModuleHandler>.Instance.SortTeamByBowlingData(MatchScoreManager.m_OpponentMatchData);
        ModuleHandler.BatsmanModuleHandler.SortTeamByBattingData(MatchScoreManager.m_UserMatchData);
        TransitionTo(CGameState.StateEvents.FIRST_INNING_ENTRY_STATE);
        // Runs after IsPlayerBatting has been set, because SetIsInGameCameraSwitched reads it.
        SetIsInGameCameraSwitched();
    }
    /// <summary>
    /// When the user bats, the camera switch follows the saved "PlayerHasSwitchedInGameCamera"
    /// preference, and a missing key reads as 1, so switching is on by default; when the user
    /// bowls, switching is always on.
    /// </summary>
    public void SetIsInGameCameraSwitched()
    {
        if (CGameSettings.IsPlayerBatting)
        {
            if(PlayerPrefs.GetInt("PlayerHasSwitchedInGameCamera", 1) == 1)
            {
                CCameraSetting.m_SwitchInGameCamera = true;
            }
            else
            {
                CCameraSetting.m_SwitchInGameCamera = false;
            }
        }
        else
        {
            CCameraSetting.m_SwitchInGameCamera = true;
        }
    }

    /// <summary>
    /// Mirror of the batting choice: the user side is ordered for bowling and the opponent side for
    /// batting, and the innings is the first.
    /// </summary>
    public void TossPlayerSelectedBowlingCallback()
    {
        CGameSoundManager.GetSoundManagerInstance().PlaySound(SoundType.sfx_cricket_procricket_button_press1_03, 1, 1);

        PlayScreenTransitionSound();
        CGameSettings.IsPlayerBatting = false;
        CGameSettings.ECurrentInning = CGameSettings.EMatchInnings.FirstInning;
        CObjectBehaviourSingleton<CBowlingModuleHandler>.Instance.SortTeamByBowlingData(MatchScoreManager.m_UserMatchData);
        ModuleHandler.BatsmanModuleHandler.SortTeamByBattingData(MatchScoreManager.m_OpponentMatchData);
        TransitionTo(CGameState.StateEvents.FIRST_INNING_ENTRY_STATE);
    }

    public void MultiplayerBackKeyPressed()
    {
        ChangeStateToMainMenu();
    }

    public void MultiplayerOpponentSelectPlay()
    {
        TransitionTo(CGameState.StateEvents.MULTIPAYER_TEAM_SELECT_STATE);
    }

    #endregion

    #region Weather Callback

    /// <summary>
    /// Moving on from the weather report always leads to the toss.
    /// </summary>
    public void WeatherReportNextButtonClicked()
    {
        PlayScreenTransitionSound();
        p_SoundManagerInstance.PlaySound(SoundType.sfx_cricket_procricket_button_press1_03, 1, 1);
        TransitionTo(CGameState.StateEvents.TOSS_STATE);
    }
    
	#endregion

    #region StadiumView Callbacks
    internal void WeatherReportBackButtonClicked()
    {
       
    }

    internal void GetWeatherReport()
    {
    }

    public void StadiumViewClickSkipCallback()
    {
        // The skip goes through the in-game machine rather than this one, so the game state itself
        // stays where it is.
        CInGameFSM.InGameFSM.TransitionTo(CInGameState.StateEvents.WeatherReportState);
    }
    #endregion

    #region Result State CallBack

    /// <summary>
    /// Runs the trophy ceremony: when the user batted, each fielder is re-dressed as the user's
    /// team, then the win commentary plays, the in-game, fielding and camera machines switch to
    /// their cup ceremony states, and the scorecard page is removed.
    /// </summary>
    public void ShowCelebrationCutscene()
    {
        // Setting Model and Dress for Fielder
        if (CGameSettings.IsPlayerBatting)
        {
            // Fielder i takes the body of user team player i and the user team's dress, so the
            // team data is indexed by the fielder's position and needs at least as many players as
            // there are fielders.
            for (int i = 0; i < ModuleHandler.FieldingModuleHandler.ListOfFielder.Count; i++)
            {
                CFielder currentFielder = ModuleHandler.FieldingModuleHandler.ListOfFielder[i];
                CMatchDataVO teamData = CMatchScoreManager.GetMatchScoreManagerInstance().m_UserMatchData;
                CIGModelPlayer currentPlayer = teamData.m_TeamData[i].ModelPlayer;
                currentFielder.IGPlayer.SetBodyEnums(currentPlayer.PlayerModelDetail);
                currentFielder.MakeFielderPlayer(teamData.m_strDressName, currentFielder.IGPlayer.m_eBowlingTier, false);
            }
        }


        Instance.PlayCommentary(CGameSoundManager.CommentaryType.tournamentwin);
        ModuleHandler.InGameChangeStateTo(CInGameState.StateEvents.CupceremonyState);
        CObjectBehaviourSingleton<CUIManager>.Instance.RemovePage(CUIPage.EUIPageId.SCORE_CARD_PAGE);
        ModuleHandler.FieldingChangeStateTo(CFieldingState.StateEvents.FielderCupCeremonyState);
        // The camera is re-parented before its state changes to the ceremony state.
        CObjectBehaviourSingleton<CCameraModuleHandler>.Instance.ReParent();
        CObjectBehaviourSingleton<CCameraModuleHandler>.Instance.ChangeStateTo(CCameraState.StateEvents.CameraCupCeremonyState);

    }
    /// <summary>
    /// Called when the fielders' ceremony ends: the skip page goes, the fielders return to their
    /// alert state, all avatars are destroyed, and then the post-match flow runs.
    /// </summary>
    public void FielderCupCeremonyCompleted()
    {
        RemoveSkipPage();
        ModuleHandler.FieldingChangeStateTo(CFieldingState.StateEvents.FielderAlertState);
        ModuleHandler.DestroyAllAvatar();

        AfterMatchOver();
    }
	/// <summary>
	/// Decides what follows a finished innings or match. In a two-innings mode after the first
	/// innings, the sides swap and the second innings starts; World Tour and World Cup reset the
	/// in-game machine and load the UI scene; any other case quits to the menu and loads the UI
	/// scene as well.
	/// </summary>
	private void AfterMatchOver()
	{
        // Passing false hands the screen-sleep timeout back to the system setting after play.
        SetScreenDimmerOFF(false);
		p_SoundManagerInstance.PlaySound(SoundType.sfx_cricket_procricket_button_press1_03, 1, 1);
		PlayScreenTransitionSound();
        
	
		// OnlyBatting and Multiplayer have a single innings, so they never take this branch even
		// in the first innings.
		if (CGameSettings.ECurrentInning == CGameSettings.EMatchInnings.FirstInning 
			&&CurrentGameMode != CGameFSM.EGameMode.OnlyBatting && CurrentGameMode != CGameFSM.EGameMode.Multiplayer)
		{
            CGameSettings.ECurrentInning = CGameSettings.EMatchInnings.SecondInning;
			// Example: a quick match where the user batted first sets IsPlayerBatting to false
			// here, so the user side is ordered for bowling and the opponent side for batting.
			CGameSettings.IsPlayerBatting = !CGameSettings.IsPlayerBatting;
			if (CGameSettings.IsPlayerBatting)
			{
                CObjectBehaviourSingleton<CBowlingModuleHandler>.Instance.SortTeamByBowlingData(MatchScoreManager.m_OpponentMatchData);
				ModuleHandler.BatsmanModuleHandler.SortTeamByBattingData(MatchScoreManager.m_UserMatchData);
			}
			else
			{
				CObjectBehaviourSingleton<CBowlingModuleHandler>.Instance.SortTeamByBowlingData(MatchScoreManager.m_UserMatchData);
				ModuleHandler.BatsmanModuleHandler.SortTeamByBattingData(MatchScoreManager.m_OpponentMatchData);
			}
            // The in-game machine is reset to None before the second-innings entry state is
            // entered.
            ModuleHandler.InGameChangeStateTo(CInGameState.StateEvents.None);

			TransitionTo(CGameState.StateEvents.SECOND_INNING_ENTRY_STATE);
		}
        else if (CurrentGameMode == CGameFSM.EGameMode.WorldTour)
        {
            DebugUtils.Log(string.Concat(
                "<color=green>********</color>", CurrentGameMode, " : ", CGameSettings.ECurrentInning.ToString()));

            InGameChangeStateTo(CInGameState.StateEvents.None);
            ModuleHandler.CleanUpAfterMatch();
            // Both tournament modes unload the match into the UI scene without the quit-to-menu
            // step used in the last branch.
            MBSingleton<CSceneLoadingHandler>.Instance.SwitchLevel(CGameSettings.EGameScenes.GameSceneUI, CGameSettings.EGameScenes.EmptyScene);
        }
        else if (CurrentGameMode == CGameFSM.EGameMode.WorldCup)
        {
            DebugUtils.Log(string.Concat(
               "<color=green>********</color>", CurrentGameMode, " : ", CGameSettings.ECurrentInning.ToString()));

            InGameChangeStateTo(CInGameState.StateEvents.None);
            ModuleHandler.CleanUpAfterMatch();
            MBSingleton<CSceneLoadingHandler>.Instance.SwitchLevel(CGameSettings.EGameScenes.GameSceneUI, CGameSettings.EGameScenes.EmptyScene);

        }
        else
        {

            OnQuitToMenuButtonClicked();
			// Time is put back to normal speed before the scene switch, whatever scale the match
			// or a pause left it at.
			Time.timeScale = 1;
			ModuleHandler.CleanUpAfterMatch();
			MBSingleton<CSceneLoadingHandler>.Instance.SwitchLevel(CGameSettings.EGameScenes.GameSceneUI, CGameSettings.EGameScenes.EmptyScene);
		}
	}
    /// <summary>
    /// Reports a fresh start for the given stage and match id to the events manager, tears the
    /// current match down, then reloads the gameplay scene instead of the empty scene.
    /// </summary>
    public void ReStartMatch(int a_stage, int a_matchid)
    {
        MBSingleton<CEventsManager>.Instance.MatchStarted(true,a_stage,a_matchid);
        ModuleHandler.DestroyAllAvatar();
        InGameChangeStateTo(CInGameState.StateEvents.None);
        ModuleHandler.CleanUpAfterMatch();
        MBSingleton<CSceneLoadingHandler>.Instance.SwitchLevel(CGameSettings.EGameScenes.GameSceneUI, CGameSettings.EGameScenes.GameScene_00);
    }

    /// <summary>
    /// Chooses the post-score flow; the branches are tested in order and the first match wins, so
    /// the debug cutscene flag is checked only after the first-innings case has been ruled out.
    /// </summary>
    public void ScoreClickSkipCallback()
    {
        if (CGameSettings.ECurrentInning == CGameSettings.EMatchInnings.FirstInning &&
			        CurrentGameMode != CGameFSM.EGameMode.OnlyBatting && CurrentGameMode != CGameFSM.EGameMode.Multiplayer)
        {
            // Mid-match skip: goes straight to AfterMatchOver, without removing the skip page or
            // destroying avatars.
            AfterMatchOver();
        }
        else if (CDebugSettings.Instance.m_bShowWorldCupCutscene)
        {
            ShowCelebrationCutscene();
        }
        else if (CurrentGameMode == CGameFSM.EGameMode.WorldCup && m_WorldCupWon)
        {
            // Reward for a World Cup win: the win count rises, the profile is synced, 300 gold is
            // added, and a random card from the filtered player list is bought before the
            // cutscene.
            m_NoOfWorldCupWon++;
            Singleton<StorageManager>.Instance.UpdateGameCollection(LoadUpdateNetworkCall.UpdateUserProfileForRC, true);
            Singleton<CUserInventory>.Instance.UserProfile.AddGold(300);
            List<CPlayerData> PlayerDataList = new List<CPlayerData>();
            PlayerDataList = Singleton<CMasterTables>.Instance.GetPlayerDataList(CUserInventory.CardFilter.TeamTier, -1, 4, -1, -1);
            // Random.Range with int bounds excludes the upper bound, so for a list of 5 players
            // the index runs from 0 to 4.
            int RandomPlayer = UnityEngine.Random.Range(0, PlayerDataList.Count);
            Singleton<CUserInventory>.Instance.BuyItem(PlayerDataList[RandomPlayer].m_Id);
            Singleton<StorageManager>.Instance.UpdateCommonCollection(LoadUpdateNetworkCall.UpdateUserProfile);
            ShowCelebrationCutscene();
        }
        else if (CurrentGameMode == CGameFSM.EGameMode.OnlyBatting)
        {
            // The two completion cases, one for this team id at this level and one for this level
            // with any team, play the cutscene on a win and reset both saved keys to 0, so the
            // ladder starts again.
            if (UserOnlyBatsFavTeamsId == 10 && OnlyBattingOpponentTeamLevel == 12 && m_onlybattingmatchwin)
            {
                ShowCelebrationCutscene();
                PlayerPrefs.SetInt("UserOnlyBatsFavTeamsId", 0);
                PlayerPrefs.SetInt("OnlyBattingLevel", 0);
            }          
             else if (OnlyBattingOpponentTeamLevel == 13 && m_onlybattingmatchwin)
                {
                ShowCelebrationCutscene();
                PlayerPrefs.SetInt("UserOnlyBatsFavTeamsId", 0);
                PlayerPrefs.SetInt("OnlyBattingLevel", 0);
            }
            else
            {
                // A win over the current rung opens the next one on the ladder, locally and on the
                // backend.
                if (m_onlybattingmatchwin && OnlyBattingOpponentTeamLevel == PlayerPrefs.GetInt("OnlyBattingLevel"))
                {
                    // Example: winning the level-4 match while "OnlyBattingLevel" holds 4 saves 5;
                    // winning a replay at level 2 changes nothing, and a missing key reads as 0.
                    PlayerPrefs.SetInt("OnlyBattingLevel", OnlyBattingOpponentTeamLevel + 1);
                    Singleton<StorageManager>.Instance.UpdateGameCollection(LoadUpdateNetworkCall.UpdateUserOnlyBattingLevel, true);
                }
                RemoveSkipPage();
                ModuleHandler.DestroyAllAvatar();
                AfterMatchOver();
                // The win flag is cleared after the post-match flow, so it does not carry into the
                // next match.
                m_onlybattingmatchwin = false;
            }     
                
        }
        else
        {
            // All remaining modes end the same way: skip page removed, avatars destroyed, then
            // AfterMatchOver.
            RemoveSkipPage();
            ModuleHandler.DestroyAllAvatar();
            AfterMatchOver();
        }

	}

    #endregion

    #region ScoreState Callbacks
    public void OnScoreCardShow()
    {
    }

    /// <summary>
    /// Leaving the scorecard stops the music and returns the in-game machine to the state it held
    /// before the scorecard. When the scorecard was opened from the result page, the game state
    /// also goes back to RESULT_STATE.
    /// </summary>
    public void OnScoreBackClick()
    {
        p_SoundManagerInstance.StopBackgroundMusic();
        p_SoundManagerInstance.PlaySound(SoundType.sfx_cricket_procricket_button_press1_03, 1, 1);

        if (CGameSettings.ComingFromResultPageToScoreCard)
        {
            // m_previousInGameState is the in-game machine's own previous state, not this
            // machine's PreviousState.
            InGameChangeStateTo(CInGameFSM.InGameFSM.m_previousInGameState.m_stateEvent);
            CGameSettings.ComingToResultPageFromScoreCard = true;
            CObjectBehaviourSingleton<CUIManager>.Instance.AddPage(CUIPage.EUIPageId.BG_Filler, null);
            // False is passed to the World Tour results state's SetUpdateProfileAtWorldTour before
            // the result state is entered.
            GetStateByTransitionEvent<CWorldTourProgressionResultsState>(CGameState.StateEvents.WORLD_TOUR_RESULTS_STATE).SetUpdateProfileAtWorldTour(false);
            TransitionTo(CGameState.StateEvents.RESULT_STATE);
            // The flag is cleared only after the transition, so a later back press from the
            // scorecard takes the plain branch.
            CGameSettings.ComingFromResultPageToScoreCard = false;        
        }
        else
        {
            InGameChangeStateTo(CInGameFSM.InGameFSM.m_previousInGameState.m_stateEvent);
        }
    }
    #endregion

    #region Animation State Handling
    public void BackButtonClicked()
    {
        ChangeStateToMainMenu();
    }

    public void TeamManagementPlayButtonClicked()
    {       
        TransitionTo(CGameState.StateEvents.GAMEPLAY_STATE);
    }
    #endregion

    #region Result State
    /// <summary>
    /// Nets and QuickMatch are left out of the objective sync and the MatchEnd event; the objective
    /// reset and the profile save run for every mode.
    /// </summary>
    public void SetObjectiveAfterMatch()
    {
        if (CurrentGameMode != CGameFSM.EGameMode.Nets && CurrentGameMode != CGameFSM.EGameMode.QuickMatch)
        {
            CAchievementAndObjectiveManager.Instance.CompletedMatchWithDataSync();
            // TRIGGERING MATCH END EVENT
            CAchievementAndObjectiveManager.Instance.SetValueChange(CAchievementAndObjectiveManager.eObjectiveEventType.MatchEnd, null);
        }
        CAchievementAndObjectiveManager.Instance.ResetValuesAfterMatchEnd();
        CUserProfileRC.Instance.SaveAllData(true);
    }

    /// <summary>
    /// Same sequence as the last branch of AfterMatchOver: quit to the menu, restore normal time,
    /// clean up the match, then load the UI scene.
    /// </summary>
    public void QuitToGame()
    {
        OnQuitToMenuButtonClicked();
        Time.timeScale = 1;
        ModuleHandler.CleanUpAfterMatch();
        MBSingleton<CSceneLoadingHandler>.Instance.SwitchLevel(CGameSettings.EGameScenes.GameSceneUI, CGameSettings.EGameScenes.EmptyScene);
    }
    #endregion

    #region ResultClickSkipCallback
    public void ResultClickSkipCallback()
    {
        // Skipping the result page moves the in-game machine on to the score state.
        ModuleHandler.InGameChangeStateTo(CInGameState.StateEvents.ScoreState);
    }

    #endregion

    #region MainMenu
    public void OnSettingsClicked()
    {
        p_SoundManagerInstance.PlaySound(SoundType.sfx_cricket_procricket_button_press1_03, 1, 1);
        PlayScreenTransitionSound();
        TransitionTo(CGameState.StateEvents.SETTINGS_STATE);

    }

    /// <summary>
    /// The data sync page opens only when online; offline, a network error popup is shown instead
    /// and no transition sound plays.
    /// </summary>
    public void OnSyncClicked()
    {
        if (Singleton<NetworkManager>.Instance.IsOnline)
        {
            p_SoundManagerInstance.PlaySound(SoundType.sfx_cricket_procricket_button_press1_03, 1, 1);
            PlayScreenTransitionSound();
            CObjectBehaviourSingleton<CUIManager>.Instance.AddPage(CUIPage.EUIPageId.DataSync, null);
        }
        else
        {
            p_SoundManagerInstance.PlaySound(SoundType.sfx_cricket_procricket_button_press1_03, 1, 1);
            NetworkErrorPopup("Network Error");
        }
    }

    public void OnInfoClicked()
    {
        p_SoundManagerInstance.PlaySound(SoundType.sfx_cricket_procricket_button_press1_03, 1, 1);
        PlayScreenTransitionSound();
        TransitionTo(CGameState.StateEvents.CREDITS_AND_INFO_STATE);
    }

    public void QuickMatcheBackButtonPressed()
    {
        PlayScreenTransitionSound();
        ChangeStateToMainMenu();
    }

    /// <summary>
    /// Outside the PC build, a favourite home team must be chosen first; -1 means none, and
    /// RestoreLocalValues reads that value back from PlayerPrefs. The PC build always goes straight
    /// to team selection.
    /// </summary>
    public void QuickMatchODIButonPressed()
    {
        PlayScreenTransitionSound();
        if(CDebugSettings.Instance.RunningForPCBuild == false)
        {
            if (UserHomeFavTeamsId != -1)
            {
                TransitionTo(CGameState.StateEvents.TEAMSELECTION_STATE);
            }
            else
            {
                TransitionTo(CGameState.StateEvents.FAV_TEAM_SELECTION_STATE);
            }
        }
        else
        {
            TransitionTo(CGameState.StateEvents.TEAMSELECTION_STATE);
        }
    }

    /// <summary>
    /// Same gate as the quick match: without a saved only-batting team (-1), the favourite team
    /// screen opens first, except in the PC build.
    /// </summary>
    public void OnlyBattingButonPressed()
    {
        PlayScreenTransitionSound();
        if (CDebugSettings.Instance.RunningForPCBuild == false)
        {
            if (UserOnlyBatsFavTeamsId != -1)
            {
                TransitionTo(CGameState.StateEvents.ONLY_BATTING_TOURNAMENT_MAP_STATE);
            }
            else
            {
                TransitionTo(CGameState.StateEvents.FAV_TEAM_SELECTION_STATE);
            }
        }
        else
        {
            TransitionTo(CGameState.StateEvents.ONLY_BATTING_TOURNAMENT_MAP_STATE);
        }
        
    }

    /// <summary>
    /// Stores the parameters for an only-batting match without changing state; the stadium is
    /// always 1 and the power play always lasts 2 overs.
    /// </summary>
    public void OnlyBattingPlayClicked(int OpponentLevel, int TargetScore, int a_UserTeamID,int a_OppentTeamID, int a_OversCout)
    {
        int StadiumID = 1;
        OnlyBattingTargetScore = TargetScore;
        OnlyBattingOpponentTeamLevel = OpponentLevel;
        UserTeamID = a_UserTeamID;
        OppositionTeamID = a_OppentTeamID;
        CGameSettings.CurrentStadiumID = StadiumID;
        // Teams are initialised only after the user and opposition ids above have been stored.
        MatchScoreManager.InitialiseTeams();
        if(CDebugSettings.Instance.m_bOneBallOver)
        {
            CGameSettings.MaxBallToLoopAGame = CDebugSettings.Instance.m_iNumberOfBall;
        }
        else
        {
            // Six balls per over, so 5 overs gives 30 balls; the debug one-ball setting replaces
            // this with its own ball count.
            CGameSettings.MaxBallToLoopAGame=6*a_OversCout;
        }
        CGameSettings.PowerPlayOvers = 2;
    }

    public void QuickMatchMainMenuPageBowlOutButtonPressed()
    {
        PlayScreenTransitionSound();
        TransitionTo(CGameState.StateEvents.GAMEPLAY_STATE);
    }

    public void QuickMatchQuickPlayButtonClicked()
    {
        TransitionTo(CGameState.StateEvents.GAMEPLAY_STATE);
    }

    public void QuickMatchSuperOverButtonPressed()
    {
        PlayScreenTransitionSound();
        TransitionTo(CGameState.StateEvents.GAMEPLAY_STATE);
    }

    public void QuickMatchDailyObjectiveKeyPressed()
    {
        TransitionTo(CGameState.StateEvents.DAILY_OBJECTIVE_STATE);
    }
    #endregion

    #region QuickMatch Favourite Team Selection
    
	/// <summary>
	/// In QuickMatch the choice becomes the home team, its country slot is unlocked, and team
	/// selection follows. In any other mode the choice is treated as the only-batting favourite,
	/// just as OnlyBatsTeamSelected does.
	/// </summary>
	public void HomeTeamSelected(int a_TeamID)
	{
		if (CurrentGameMode == CGameFSM.EGameMode.QuickMatch)
		{
			UserHomeFavTeamsId = a_TeamID;

            //open first country by default
            COpponetSelectionAndLocationPage.Instance.mCountryLock[a_TeamID - 1] = 1;
            // The lock array is indexed from zero while team ids start at 1, so team 3 unlocks
            // slot 2; UpdateDataForUnlock then applies the change.
            COpponetSelectionAndLocationPage.Instance.UpdateDataForUnlock();

			PlayerPrefs.SetInt("UserHomeFavTeamsId", a_TeamID);
			TransitionTo(CGameState.StateEvents.TEAMSELECTION_STATE);
		}
		else
		{
			UserOnlyBatsFavTeamsId = a_TeamID;
			PlayerPrefs.SetInt("UserOnlyBatsFavTeamsId", a_TeamID);
			// The only-batting choice is saved locally and also sent with the profile update
			// before the tournament map opens.
			Singleton<StorageManager>.Instance.UpdateGameCollection(LoadUpdateNetworkCall.UpdateUserProfileForRC, true);
			TransitionTo(CGameState.StateEvents.ONLY_BATTING_TOURNAMENT_MAP_STATE);
		}
	}

    /// <summary>
    /// Saves the only-batting favourite locally and on the backend, then opens the tournament map.
    /// </summary>
    public void OnlyBatsTeamSelected(int a_TeamID)
    {
        UserOnlyBatsFavTeamsId = a_TeamID;

        PlayerPrefs.SetInt("UserOnlyBatsFavTeamsId", a_TeamID);
        Singleton<StorageManager>.Instance.UpdateGameCollection(LoadUpdateNetworkCall.UpdateUserProfileForRC, true);
        TransitionTo(CGameState.StateEvents.ONLY_BATTING_TOURNAMENT_MAP_STATE);
    }

    /// <summary>
    /// Back from home team selection returns to the quick match menu, not the main menu.
    /// </summary>
    public void OnHomeTeamSelectBackClick()
    {
        TransitionTo(CGameState.StateEvents.QUICKMATCH_MAIN_MENU_STATE);
    }
    #endregion

    #region Tutorial

    public void SkipKeyPressed()
    {
        TransitionTo(CGameState.StateEvents.TEAMMANAGEMENT_STATE);
    }

    #endregion

    #region Daily objective

    public void DailyObjectiveBackKeyPressed()
    {
        ChangeStateToMainMenu();
    }
    #endregion

    #region Back Button
    public void BackKeyPressed()
    {
    }
    #endregion


    #region SubstituteButtonClicked

    public void SubstituteButtonClicked()
    {
    }

    #endregion

    #region TrainingButtonClicked

    public void TrainingButtonClicked()
    {
    }

    #endregion


    #region PlayButtonClicked

    public void PlayButtonClicked()
    {
    }

    #endregion


    #region Store
	public void StoreOnBuyCardClickedCallback()
	{
	}

	public void StoreOnTrainCardClickedCallback()
	{
	}

	/// <summary>
	/// Back from the store: when the store was opened from the result page, it is removed and the
	/// active result page is shown again; otherwise the main menu opens.
	/// </summary>
	public void StoreOnBackButtonClickedCallback()
	{
        Debug.Log("--------CGameSettings.ComingFromResultPage--------" + CGameSettings.ComingFromResultPage);
        SoundManager.PlaySound(SoundType.sfx_cricket_procricket_button_press1_03, 1, 1);
        if(CGameSettings.ComingFromResultPage)
        {
            CGameSettings.ComingToResultPageFromStoreOrManageTeam = true;
            CObjectBehaviourSingleton<CUIManager>.Instance.RemovePage(CUIPage.EUIPageId.STORE_PAGE);
            CUIPage aUIPage;
            // When no active result page is registered, the method returns here with both
            // result-page flags still set and the game mode unchanged.
            if (!CObjectBehaviourSingleton<CUIManager>.Instance.ActiveUIPageDictionary.TryGetValue(CUIPage.EUIPageId.RESULT_PAGE, out aUIPage))
            {
                return;
            }
            aUIPage.ShowPage();
            CGameSettings.ComingFromResultPage = false;
            CGameSettings.ComingToResultPageFromStoreOrManageTeam = false;
            // The mode in use before the store is restored once the result page is back.
            CurrentGameMode = PreviousGameMode;
        }
        else
        {
            ChangeStateToMainMenu();
        }
	}

    #endregion

    #region InAPP
    /// <summary>
    /// Opens the device mail client with a prefilled message that carries the user name,
    /// transaction id and product id of the current purchase.
    /// </summary>
    public void OnInAppPurchaseSaveToOurServerFailedPopupOkClicked()
    {
        string to = "support@game-help.example";
        string subject = "In-App Failure";
        string body = string.Format("Hello Brivilia,\n\nMy User Name : {0}\nMy Transaction Id : {1}\nProduct Id : {2}", Singleton<UserManager>.Instance.UserName, Singleton<CInAppManager>.Instance.CurrentTransactionId, Singleton<CInAppManager>.Instance.CurrentProductId);
        // Both parts are percent-encoded, so spaces, colons and the line breaks in the body
        // survive inside the mailto URL.
        subject = Uri.EscapeDataString(subject);
        body = Uri.EscapeDataString(body);

        Application.OpenURL("mailto:" + to + "?subject=" + subject + "&body=" + body);
    }
    #endregion

    /// <summary>
    /// This and the following internal methods pass batsman and non-striker state hooks straight to
    /// the module handler.
    /// </summary>
    internal void OnNonStrikerIdleStateInitialization()
    {
        ModuleHandler.OnNonStrikerIdleStateInitialization();
    }

    internal void OnNonStrikerNoneStateInitialization()
    {
        ModuleHandler.OnNonStrikerNoneStateInitialization();
    }

    internal void OnNonStrikerRunAlertStateInitialization()
    {
        ModuleHandler.OnNonStrikerRunAlertStateInitialization();
    }

    internal void OnNonStrikerRunReadyToRunStateInitialization()
    {
        ModuleHandler.OnNonStrikerRunReadyToRunStateInitialization();
    }

    internal void OnNonStrikerRunReturnToCreaseStateInitialization()
    {
        ModuleHandler.OnNonStrikerRunReturnToCreaseStateInitialization();
    }

    internal void OnNonStrikerEntry()
    {
        ModuleHandler.OnNonStrikerEntry();
    }

    internal void OnBatsmanGameEntry()
    {
        ModuleHandler.OnBatsmanGameEntry();
    }

    internal void OnBatsmanEntry()
    {
        // The entry hook runs before the state change for batsman entry; OnBatsmanExit keeps the
        // same order.
        ModuleHandler.OnBatsmanEntry();
        ModuleHandler.ChangeStateForBatsmanEntry();
    }

    internal void OnBatsmanExit()
    {
        ModuleHandler.OnBatsmanExit();
        ModuleHandler.ChangeStateForBatsmanExit();
    }

    internal void OnStrikerNoneStateInitialization()
    {
        ModuleHandler.OnStrikerNoneStateInitialization();
    }

    internal CBatsman GetStriker()
    {
        return ModuleHandler.GetStriker();
    }

    internal CBatsman GetNonStriker()
    {
        return ModuleHandler.GetNonStriker();
    }

    /// <summary>
    /// In the nets no fielding AI simulation is run for the shot.
    /// </summary>
    internal void GetBallValuesInSimulationForFieldingAI(CProjectileDataWithDirectionElevation a_shot)
    {
        if (CurrentGameMode != CGameFSM.EGameMode.Nets)
        {
            ModuleHandler.GetBallValuesInSimulationForFieldingAI(a_shot);
        }
    }

    internal void GetBallValuesInSimulationForFieldingAIWhenWKMissTheBall()
    {
        // The AI calculation time is stamped before the mode check, so it is set in the nets as
        // well.
        CFieldingSetting.m_AICalculationTime = Time.timeSinceLevelLoad;
        if (CurrentGameMode != CGameFSM.EGameMode.Nets)
        {
            ModuleHandler.GetBallValuesInSimulationForFieldingAIWhenWKMissTheBall();
        }
    }

    /// <summary>
    /// A ball the wicketkeeper missed counts as having bounced, sends the camera a hit with no
    /// data, runs the fielding AI, and opens the running controls only when the shot animation
    /// played.
    /// </summary>
    internal void OnWicketKeeperMissTheBall()
    {
        CGameSettings.IsFirstBounce = true;
        CameraBallBatHit(null);
        GetBallValuesInSimulationForFieldingAIWhenWKMissTheBall();
        if (CGameSettings.m_bShotAnimationPlayed)
        {
            Instance.LoadRunningControlPage();

        }
    }

    internal void BallHit()
    {
        // The running time between wickets is computed only when the user bats, and before the
        // ball module handles the hit.
        if (CGameSettings.IsPlayerBatting)
        {
            ModuleHandler.BatsmanModuleHandler.CalculateRunningBetweenWicketsTime();
        }
		
        CObjectBehaviourSingleton<CBallModuleHandler>.Instance.BallHit();
    }

    private void SetBallSpeedDisplay()
    {
        
        // The as-cast yields null when the page is missing or of another type, and the tween is
        // then skipped.
        CInGameScoreHudPage inGameScoreUiPage = GameUIManager.GetPageByEnum(CUIPage.EUIPageId.INGAME_SCORE_HUD_PAGE) as CInGameScoreHudPage;
        if (inGameScoreUiPage != null)
        {
            inGameScoreUiPage.EnableTweenForBowlerSpeedPanel();
        }
    }

    internal void SetBallBatHitData(CProjectileDataWithDirectionElevation a_shot)
    {
        ModuleHandler.SetBallBatHitdata(a_shot);
    }

    internal CProjectileDataWithDirectionElevation GetBallBatHitData()
    {
        return ModuleHandler.GetBallBatHitdata();
    }

    internal void InGameChangeStateTo(CInGameState.StateEvents a_StateEvent)
    {

        ModuleHandler.InGameChangeStateTo(a_StateEvent);
    }

    /// <summary>
    /// Returns 0 when no module handler exists.
    /// </summary>
    internal float GetStrikerStrength()
    {
        if (ModuleHandler != null)
        {
            return ModuleHandler.GetStrikerStrength();
        }
        return 0;
    }

    internal float GetStrikerElevationAngle()
    {
        return ModuleHandler.GetStrikerElevationAngle();
    }

    internal void GamePlayStartHandler()
    {
        PlayScreenTransitionSound();
        ModuleHandler.GamePlayStartHandler();
		
		if (!MBSingleton<FTUECardManager>.Instance.m_FTUE_Batsman_Skill_Shown)
		{
			MBSingleton<FTUECardManager>.Instance.FTUEBatsmanSkill();
		}
    }

	/// <summary>
	/// True keeps the screen awake; false, the default, hands the sleep timeout back to the system
	/// setting.
	/// </summary>
	public void SetScreenDimmerOFF(bool a_OverrideSystemSettings = false)
    {
        if (a_OverrideSystemSettings)
            Screen.sleepTimeout = SleepTimeout.NeverSleep;
        else
            Screen.sleepTimeout = SleepTimeout.SystemSetting;
    }



    /// <summary>
    /// With no swipe given, the direction is the zero vector.
    /// </summary>
    internal void OnShotTappedForBatting(Vector3 a_vDirectionalSwipe = default(Vector3))
    {
        if (ModuleHandler != null)
        {
            ModuleHandler.OnShotTappedForBatting(a_vDirectionalSwipe);
        }
    }

    internal void ChangeFieldingPositions()
    {
        ModuleHandler.ChangeFieldingPositions();
    }
    internal void StrikerChangeStateTo(CStrikerState.StateEvents stateEvents)
    {
        ModuleHandler.StrikerChangeStateTo(stateEvents);
    }
    internal void FieldingChangeStateTo(CFieldingState.StateEvents stateEvents)
    {
        ModuleHandler.FieldingChangeStateTo(stateEvents);
    }
    internal void NonStrikerChangeStateTo(CNonStrikerState.StateEvents stateEvents)
    {
        ModuleHandler.NonStrikerChangeStateTo(stateEvents);
    }

    internal void CameraBallBatHit(CCameraBallHitData aBallHitData)
    {
        ModuleHandler.CameraBallBatHit(aBallHitData);
    }

    internal void SaveXMLFile(string a_DataPath, string a_DataToSave)
    {
        CUtilities.Save(a_DataPath,a_DataToSave);
    }
	
	/// <summary>
	/// The attributes are changed for the timing difference before the shot timing is set.
	/// </summary>
	internal void ChangeBatsmanAttributesOnTiming(float a_DifferenceInTiming)
	{
		ModuleHandler.ChangeBatsmanAttributesOnTiming(a_DifferenceInTiming);
		ModuleHandler.SetShotTiming();
	}

    internal void  SetGroundShot(bool a_isGrounded = true)
    {
        ModuleHandler.SetGroundShot(a_isGrounded);
    }

    internal void LoadBattingAttributesIfTweaked()
    {
        ModuleHandler.LoadBattingAttributesIfTweaked();
    }

    internal float GetStrikerTimingPercentage()
    {
        return ModuleHandler.GetStrikerTimingPercentage();
    }

    #endregion 

    #region Core FSM
    /// <summary>
    /// The states register here from their Awake, before the machine has started; Init binds them
    /// to their transition events.
    /// </summary>
    private static List<CGameState> m_lstGameStates = null;
    /// <summary>
    /// Filled only through AddTransition and replaced with an empty dictionary in each Init.
    /// </summary>
    private Dictionary<CGameState.StateEvents, CGameState> m_DictGameStates = null;

    private static CGameFSM s_Instance = null;
    /// <summary>
    /// Static, so it outlives any one instance; Init resets it to null.
    /// </summary>
    private static CGameState s_PreviousState = null;
    private CGameState m_currentState = null;
    /// <summary>
    /// Gates the three Unity update loops; it is true only from the end of OnStart until OnStop.
    /// </summary>
    private bool m_bStarted = false;

    /// <summary>
    /// The scene's machine. When none exists yet one is created, so the UI root of a scene loaded
    /// before the base scene still finds it.
    /// </summary>
    public static CGameFSM Instance
    {
        // Lookup order: the cached instance, then any loaded CGameFSM object, then a new
        // persistent object created for it.
        get
        {
            if (s_Instance == null)
            {
                s_Instance = (CGameFSM)FindObjectOfType(typeof(CGameFSM));
            }
            if (s_Instance == null)
            {
                GameObject l_FSMObject = new GameObject("CGameFSM");
                // The created object survives scene loads, which the post-match flow performs
                // through SwitchLevel.
                DontDestroyOnLoad(l_FSMObject);
                s_Instance = l_FSMObject.AddComponent<CGameFSM>();
            }
            return s_Instance;
        }
    }

    public static CGameManager GameManager { get; set; }

    public static CGameModuleHandler ModuleHandler
    {
        get { return CGameModuleHandler.Instance; }
    }

    public CGameState CurrentState
    {
        get { return m_currentState; }
    }

    public static CGameState PreviousState
    {
        get { return s_PreviousState; }
    }

    /// <summary>
    /// Claims the static slot only when it is empty; a second instance does not replace the first.
    /// </summary>
    void Awake()
    {
        if (s_Instance == null)
        {
            s_Instance = this;
        }
    }

    /// <summary>
    /// Creates the list on first use and ignores null states; the same state added twice is kept
    /// twice and gets Init twice.
    /// </summary>
    public static void AddState(CGameState a_state)
    {
        if (m_lstGameStates == null)
        {
            m_lstGameStates = new List<CGameState>();
        }
        if (a_state != null)
        {
            m_lstGameStates.Add(a_state);
        }
    }

    /// <summary>
    /// Clears the current and previous states, makes a fresh dictionary, then gives each registered
    /// state this machine and its event. Any transition registered before this point is lost with
    /// the old dictionary.
    /// </summary>
    public override void Init()
    {
        base.Init();
        m_currentState = null;
        s_PreviousState = null;
        m_DictGameStates = new Dictionary<CGameState.StateEvents, CGameState>();
        if (m_lstGameStates != null)
        {
            foreach (CGameState l_State in m_lstGameStates)
            {
                if (l_State != null)
                {
                    l_State.Init(this, l_State.TransitionEvent);
                }
            }
        }
    }

    /// <summary>
    /// Registers a state under its event. Add throws on a duplicate, so two states of one event
    /// fail here during Init.
    /// </summary>
    public void AddTransition(CGameState a_state, CGameState.StateEvents a_stateEvent)
    {
        LORROTEC.CUtility.NullAssert(m_DictGameStates, "List of states is uninitialised for adding transition '" + a_stateEvent + "' for FSM: '" + name + "'");
        LORROTEC.CUtility.NullAssert(a_state, "Provided state for adding transition is null for FSM: '" + name + "'");

        // The state's m_stateEvent is set to the event it is registered under; TransitionTo and
        // IsModulePlaying read that field later.
        a_state.m_stateEvent = a_stateEvent;
        m_DictGameStates.Add(a_stateEvent, a_state);
    }

    /// <summary>
    /// With r_ShouldStore the event is stored as the loading state's next state and the loading
    /// state is entered instead; the scene loader runs the next state's loading and then moves on
    /// to it. An event with no state asserts and leaves the current state as it is.
    /// </summary>
    public void TransitionTo(CGameState.StateEvents a_stateEvent, bool r_ShouldStore = false)
    {
        if (r_ShouldStore)
        {
            // Example: calling this with GAMEPLAY_STATE and true while in MAINMENU_STATE records
            // MAINMENU_STATE and GAMEPLAY_STATE in the loading state and enters LOADING_STATE;
            // with no current state, NONE_STATE is recorded instead.
            GetStateByTransitionEvent<CLoadingState>(CGameState.StateEvents.LOADING_STATE).SetLoadingParameters(
                m_currentState != null ? m_currentState.m_stateEvent : CGameState.StateEvents.NONE_STATE, a_stateEvent);
            a_stateEvent = CGameState.StateEvents.LOADING_STATE;
        }

        CGameState l_NextState = null;
        if (m_DictGameStates != null && m_DictGameStates.TryGetValue(a_stateEvent, out l_NextState))
        {
            TransitionTo(l_NextState);
            return;
        }
        // Reached only when the event is unknown or Init has not yet run.
        LORROTEC.CUtility.Assert(false, "No such state found: '" + a_stateEvent + "' in FSM: '" + ToString() + "'");
    }

    /// <summary>
    /// The current state becomes the previous one before its OnExit, so the exiting state can see it.
    /// </summary>
    private void TransitionTo(CGameState a_state)
    {
        // Order: save the previous state, exit the current one, replace it, then enter the new
        // one, so CurrentState already returns the new state during its OnEnter. A transition to
        // the current state exits and re-enters it.
        LORROTEC.CUtility.NullAssert(a_state, "Nul state provided to fsm: " + name);

        DebugUtils.Log("GameFSM transition to " + a_state.m_stateEvent, 0, DebugCategory.ALL);
        if (m_currentState != null)
        {
            s_PreviousState = m_currentState;
            m_currentState.OnExit();
        }
        m_currentState = a_state;
        m_currentState.OnEnter();
    }

    /// <summary>
    /// Returns null for an unregistered event; a registered state of a different type makes the
    /// cast throw.
    /// </summary>
    public T GetStateByTransitionEvent<T>(CGameState.StateEvents a_transitionEvent) where T : CGameState
    {
        CGameState l_State = null;
        if (m_DictGameStates != null && m_DictGameStates.TryGetValue(a_transitionEvent, out l_State))
        {
            return (T)l_State;
        }
        return null;
    }

    /// <summary>
    /// Binds the states, starts the managers and the menu music, and enters network loading while
    /// the version data starts the master-data load chain.
    /// </summary>
    protected override void OnStart()
    {
        // Init must run before RestoreLocalValues and the event registration, and m_bStarted is
        // set only after the game manager has started. The mode is set to NetworkLoading before
        // the transition, so the loading state sees it.
        base.OnStart();
        Init();
        RestoreLocalValues();
        RegisterEvents();

        if (GameManager != null)
        {
            GameManager.DoStart();
        }
        m_bStarted = true;

        p_SoundManagerInstance.PlayBackgroundMusic();
        CurrentGameMode = EGameMode.NetworkLoading;
        TransitionTo(CGameState.StateEvents.NETWORK_LOADING);
        StartDownloadingFiles();
    }

    protected override void OnStop()
    {
        base.OnStop();
        // The flag is cleared first, so no later frame update runs after the stop.
        m_bStarted = false;
        if (GameManager != null)
        {
            GameManager.DoStop();
        }
    }

    /// <summary>
    /// The three loops pass their delta times through the CFSM base to the On... overrides below;
    /// the fixed loop uses the fixed delta time.
    /// </summary>
    void Update()
    {
        if (m_bStarted)
        {
            GameUpdate(Time.deltaTime);
        }
    }

    void LateUpdate()
    {
        if (m_bStarted)
        {
            LateGameUpdate(Time.deltaTime);
        }
    }

    void FixedUpdate()
    {
        if (m_bStarted)
        {
            FixGameUpdate(Time.fixedDeltaTime);
        }
    }

    /// <summary>
    /// The match modules run only while a match or the nets are being played.
    /// </summary>
    private bool IsModulePlaying()
    {
        // Requires a current state and a module handler, and only the gameplay and nets states
        // count.
        return m_currentState != null && ModuleHandler != null
            && (m_currentState.m_stateEvent == CGameState.StateEvents.GAMEPLAY_STATE || m_currentState.m_stateEvent == CGameState.StateEvents.NETS_GAMEPLEY_STATE);
    }

    /// <summary>
    /// Update order each frame: base machine, game manager, current state, then the match modules
    /// while playing; the late and fixed updates keep the same order.
    /// </summary>
    protected override void OnGameUpdate(float a_fDeltaTime)
    {
        base.OnGameUpdate(a_fDeltaTime);
        if (GameManager != null)
        {
            GameManager.GameUpdate(a_fDeltaTime);
        }
        if (m_currentState != null)
        {
            m_currentState.GameUpdate(a_fDeltaTime);
        }
        if (IsModulePlaying())
        {
            ModuleHandler.GameUpdate(a_fDeltaTime);
        }
    }

    protected override void OnLateGameUpdate(float a_fDeltaTime)
    {
        base.OnLateGameUpdate(a_fDeltaTime);
        if (GameManager != null)
        {
            GameManager.LateGameUpdate(a_fDeltaTime);
        }
        if (m_currentState != null)
        {
            m_currentState.LateGameUpdate(a_fDeltaTime);
        }
        if (IsModulePlaying())
        {
            ModuleHandler.LateGameUpdate(a_fDeltaTime);
        }
    }

    protected override void OnFixGameUpdate(float a_fDeltaTime)
    {
        base.OnFixGameUpdate(a_fDeltaTime);
        if (GameManager != null)
        {
            GameManager.FixGameUpdate(a_fDeltaTime);
        }
        if (m_currentState != null)
        {
            m_currentState.FixGameUpdate(a_fDeltaTime);
        }
        if (IsModulePlaying())
        {
            ModuleHandler.FixGameUpdate(a_fDeltaTime);
        }
    }

    public void OnUIPageLoaded(CUIPage a_Page)
    {
        DebugUtils.Log("UI page loaded: " + a_Page.name, 0, DebugCategory.ALL);
    }
    #endregion

    #region Scene and UI references
    public CUIManager GameUIManager
    {
        get { return CObjectBehaviourSingleton<CUIManager>.Instance; }
    }

    public Camera MainCamera
    {
        get { return Camera.main; }
    }

    public UIRoot UIRoot { get; set; }

    public UICamera UICamera { get; set; }

    private CHashId m_AnimationHashIDs;
    public CHashId AnimationHashIDs
    {
        // Created on first read and reused afterwards.
        get { return m_AnimationHashIDs ?? (m_AnimationHashIDs = new CHashId()); }
    }

    public static bool s_bCombineMesh = false;

    /// <summary>
    /// Opponent ids of tour matches by match id, for the analytics of the tour team select page.
    /// </summary>
    public static Dictionary<int, int> teamIdDictionary = new Dictionary<int, int>();

    /// <summary>
    /// Inspector reference to the player icons, used by the PC build only.
    /// </summary>
    public PlayerCardIcons m_PlayerIconsPC;

    /// <summary>
    /// Cache behind p_SoundManagerInstance.
    /// </summary>
    private CGameSoundManager m_SoundManagerInstance;
    private SoundType lastplayed;
    private GameObject achievementId;
    public GameObject m_markerObject;
    private GameObject m_markerObject_BasedOnAccuracy;
    #endregion

    #region Game data
    public CIGTeamManagement m_TeamData;
    public CIGTeamManagement TeamData
    {
        get { return m_TeamData; }
        set { m_TeamData = value; }
    }

    public CIGPlayerManagement m_PlayerData;
    public CIGPlayerManagement PlayerData
    {
        get { return m_PlayerData; }
    }

    public CWorldTourData m_CurrentTourData;
    public CWorldTourData CurrentTourData
    {
        get { return m_CurrentTourData; }
        set { m_CurrentTourData = value; }
    }

    public CWorldTourData m_WorldTourData;
    public CWorldTourData WorldTourData
    {
        get { return m_WorldTourData; }
        set { m_WorldTourData = value; }
    }

    private CWorldTourData m_WorldCupData;
    public CWorldTourData WorldCupData
    {
        get { return m_WorldCupData; }
        set { m_WorldCupData = value; }
    }

    private CToursData m_tourDataFromAssetBundle;
    private CFTUEManager m_FTUEManagerInstance;
    public CRewardValues m_RewardValues;
    public CStoreUIValues m_StoreUIValue;
    public CPromotionalPopupValues m_promotionalValues;
    public PromoCampaign m_PromoValue;
    public DateTime endTime;
    /// <summary>
    /// Day/month/two-digit year, a comma, then 24-hour time with seconds.
    /// </summary>
    private const string format_date_time = "dd/MM/yy,HH:mm:ss";
    #endregion

    #region Mode and match
    /// <summary>
    /// Starts as None; OnStart sets NetworkLoading, and the menu and post-match code branches on
    /// it.
    /// </summary>
    private EGameMode m_currentGameMode = EGameMode.None;
    public EGameMode CurrentGameMode
    {
        get { return m_currentGameMode; }
        set { m_currentGameMode = value; }
    }

    /// <summary>
    /// The store's back handler restores CurrentGameMode from this when it returns to the result
    /// page.
    /// </summary>
    public EGameMode PreviousGameMode { get; set; }

    public CIGTeam UserTeam { get; set; }
    public int UserTeamID { get; set; }
    public int OppositionTeamID { get; set; }
    public int MatchID { get; set; }
    public int WorldCup_PlayerTeamID { get; set; }
    // -1 until a favourite team is chosen.
    public int UserHomeFavTeamsId { get; set; }
    public int UserOnlyBatsFavTeamsId { get; set; }
    public int OnlyBattingTargetScore { get; set; }
    public int OnlyBattingOpponentTeamLevel { get; set; }
    public bool PauseGame { get; set; }

    private double m_MultiplayerTargetScore;
    public double M_MultiplayerTargetScore
    {
        get { return m_MultiplayerTargetScore; }
    }

    public List<CInventoryItem> m_CurrentSquadList;
    public CGameState.StateEvents m_stateEventCardDeckManagement;
    public int m_SelectedWorldTourCountryID;
    public int m_CurrentFixtureIndex;
    public int m_CurrentMatchIndex;
    public int m_UserNoOfMatchecsPlayed;
    public int m_NoOfWorldCupWon;
    /// <summary>
    /// Read in ScoreClickSkipCallback to grant the World Cup reward; m_NoOfWorldCupWon is raised
    /// there.
    /// </summary>
    public bool m_WorldCupWon;
    public bool m_WorldCupLost;
    public bool m_isComingFromResetWorldCupData;
    /// <summary>
    /// Read and then cleared by the only-batting branch of ScoreClickSkipCallback.
    /// </summary>
    public bool m_onlybattingmatchwin;
    private bool m_IsNewSeasonUnlocked;
    public bool isBowlerbowlling;
    public int wdsTotalPoints;

    // The nets are played in the kit of this team.
    public int m_NetsTeamID = 1;
    public CPlayerModel.EPlayerHandness m_NetsBatsmanHanded;
    public CIGModelPlayer.EPlayerTier m_NetsBatsmanTier;
    public CPlayerModel.EPlayerHandness m_NetsBowlerHanded;
    public CIGModelPlayer.EPlayerTier m_NetsBowlerTier;
    public CIGModelPlayer.EBowlerType m_NetsBowlerType;

    // Commentary milestones already announced in this match.
    public static bool teamhalfcentury;
    public static bool teamcentury;
    public static bool teamdoublecentury;
    public static bool teamtripelcentury;
    public static bool Strikerhalfcentury;
    public static bool Strikercentury;
    public static bool Strikerdoublecentury;
    public static bool NonStrikerhalfcentury;
    public static bool NonStrikercentury;
    public static bool NonStrikerdoublecentury;
    private List<int> randomlist = new List<int>();
    #endregion

    #region Purchases and unlocks
    /// <summary>
    /// Read from PlayerPrefs as ints, 0 when no value has been saved.
    /// </summary>
    public int m_IsOnlyBattingPurchased;
    public int m_IsRemoveAdPurchased;
    public bool m_IsWorldCupPurchased;
    public int m_QuickMatch_Over_2;
    public int m_QuickMatch_Over_5;
    public int m_QuickMatch_Over_20;
    public int m_OnlyBattingLevel;
    public string m_PlayerCountryLevel;

    /// <summary>
    /// The local copies that the server data overwrites, or is completed from when it lacks them.
    /// </summary>
    private void RestoreLocalValues()
    {
        // -1 for the favourite teams matches the "not chosen" test in the menu handlers; the other
        // keys default to 0 or an empty country string.
        UserHomeFavTeamsId = PlayerPrefs.GetInt("UserHomeFavTeamsId", -1);
        UserOnlyBatsFavTeamsId = PlayerPrefs.GetInt("UserOnlyBatsFavTeamsId", -1);
        m_PlayerCountryLevel = PlayerPrefs.GetString("PlayerCountry", string.Empty);
        m_OnlyBattingLevel = PlayerPrefs.GetInt("OnlyBattingLevel", 0);
        m_IsOnlyBattingPurchased = PlayerPrefs.GetInt("OnlyBatting_mode", 0);
        m_IsRemoveAdPurchased = PlayerPrefs.GetInt("remove_ads", 0);
        m_QuickMatch_Over_2 = PlayerPrefs.GetInt("QuickMatchMode_2", 0);
        m_QuickMatch_Over_5 = PlayerPrefs.GetInt("QuickMatchMode_5", 0);
        m_QuickMatch_Over_20 = PlayerPrefs.GetInt("QuickMatchMode_20", 0);
    }
    #endregion

    #region Login and flow
    public static bool ignorecalls = false;

    private string m_LastLoggedInUser;
    /// <summary>
    /// Until a login completes, the user of the last saved login is taken, so the local saves are
    /// found offline.
    /// </summary>
    public string LastLoggedInUser
    {
        // Example: a saved login id "Player1" yields "player1"; a value set through the setter is
        // returned as given, without lower-casing, and with no saved id the result is empty.
        get { return string.IsNullOrEmpty(m_LastLoggedInUser) ? PlayerPrefs.GetString("loginId", string.Empty).ToLower() : m_LastLoggedInUser; }
        set { m_LastLoggedInUser = value; }
    }

    public StorageManager.DataCompareResult CompareResult { get; set; }
    public bool IsComingFromNetworkLoading { get; set; }
    public string LocalLastSavedTimeUserData { get; set; }
    public string ServerUpdatedOnTimeUserData { get; set; }
    public JSON savedJsonResponseFromLoad;
    public JSON savedJsonResponseFromProfile;

    private bool isComingFromLogin;
    private bool isComingFromLoginForWorldCup;
    private bool m_CheckFtueOnce;
    private bool m_bSkipButton;
    private bool m_DataDownloaded;
    private bool m_EnableFacebookPlugin;
    private bool m_IsGuest;
    private bool m_ShowQuitGamePopUp;
    private float m_TimeScaleOnQuitToMatchPopupPause = 1.0f;
    private int m_ErrorCodeLogin;
    private int m_RegisterUserErrorCode;
    private ErrorPopupType m_errorPopupType;
    public bool m_FetchUpdatedDailyObjectives;
    private List<LORROTEC.Tuple<bool, CObjectiveNode>> m_LstOfCompletedObjectiveToShow;

    /// <summary>
    /// UserManager's login and password-reset answers come back here through the event manager.
    /// </summary>
    private void RegisterEvents()
    {
        // Called once from OnStart, after Init and RestoreLocalValues.
        Singleton<EventManager>.Instance.RegisterEvent(EventManager.eGameEvents.LoginCompleted, LoginCompleted);
        Singleton<EventManager>.Instance.RegisterEvent(EventManager.eGameEvents.ResetPasswordResponse, ForgotPasswordCallBack);
    }

    /// <summary>
    /// A local user has a saved login whose last attempt did not fail.
    /// </summary>
    public bool LocalUserLoggedInOrNot()
    {
        // Example: an id and a password are saved but "issueOnLastLogin" is non-empty, so the
        // result is false.
        return !string.IsNullOrEmpty(PlayerPrefs.GetString("loginId", string.Empty))
            && !string.IsNullOrEmpty(PlayerPrefs.GetString("loginPassword", string.Empty))
            && string.IsNullOrEmpty(PlayerPrefs.GetString("issueOnLastLogin", string.Empty));
    }

    /// <summary>
    /// A logged-in user goes on to the current game mode; otherwise, or when asked to, the login
    /// state opens.
    /// </summary>
    public void CheckIfLoggedInOrNot(bool a_bShowLogin = false)
    {
        // a_bShowLogin forces the login state even for a user who is already logged in.
        if (Singleton<UserManager>.Instance.IsLoggedin && !a_bShowLogin)
        {
            TakeGameToCurrentGameMode();
        }
        else
        {
            TransitionTo(CGameState.StateEvents.LOGIN_STATE);
        }
    }

    public bool IsNotOnline()
    {
        return !Singleton<NetworkManager>.Instance.IsOnline;
    }

    /// <summary>
    /// Offline it adds the connectivity popup and returns false, so callers should stop on false.
    /// </summary>
    public bool IsOnlineIfNotShowMessage()
    {
        if (IsNotOnline())
        {
            CObjectBehaviourSingleton<CUIManager>.Instance.AddPage(CUIPage.EUIPageId.GENERIC_POPUP, new CUIPage.OnDownloadCompleteCallBack(SetGenericPopupForLossOfInternetConnectivity));
            return false;
        }
        return true;
    }
    #endregion

    #region Menu navigation
    /// <summary>
    /// Leaves the menu for the screen of the mode the caller has set; the store and the card deck
    /// open the state set in m_stateEventCardDeckManagement.
    /// </summary>
    public void MainMenuCallBack()
    {
        // World Tour and World Cup leave through OnWorldCupEntry, without the transition sound;
        // for the other modes the sound plays and the switch picks the target state.
        if (CurrentGameMode == EGameMode.WorldTour || CurrentGameMode == EGameMode.WorldCup)
        {
            OnWorldCupEntry();
            return;
        }

        PlayScreenTransitionSound();
        switch (CurrentGameMode)
        {
            case EGameMode.CardDeckManagement:
            case EGameMode.Store:
                // The store and the card deck share m_stateEventCardDeckManagement, which the
                // caller must set before calling here.
                TransitionTo(m_stateEventCardDeckManagement);
                break;
            case EGameMode.ManageTeam:
                TransitionTo(CGameState.StateEvents.TEAMMANAGEMENT_STATE);
                break;
            case EGameMode.Multiplayer:
                TransitionTo(CGameState.StateEvents.MULTI_PLAYER_MAIN_MENU_STATE);
                break;
            case EGameMode.DailyObjective:
                TransitionTo(CGameState.StateEvents.DAILY_OBJECTIVE_STATE);
                break;
            default:
                // Any mode not listed, including None, falls back to the main menu.
                ChangeStateToMainMenu();
                break;
        }
    }

    public void OnAchievementsClicked()
    {
        p_SoundManagerInstance.PlaySound(SoundType.sfx_cricket_procricket_button_press1_03, 1f, 1f);
        PlayScreenTransitionSound();
        TransitionTo(CGameState.StateEvents.ACHIEVEMENTS_STATE);
    }

    public void OpenProfilePageClicked()
    {
        p_SoundManagerInstance.PlaySound(SoundType.sfx_cricket_procricket_button_press1_03, 1f, 1f);
        PlayScreenTransitionSound();
        TransitionTo(CGameState.StateEvents.PROFILE_STATE);
    }
    #endregion
}
