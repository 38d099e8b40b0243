/*
 * Routes button presses, login and account callbacks and world tour and world cup choices into
 * state transitions on the game state machine, usually after a button sound and a
 * screen-transition sound. Login works through callbacks: OnLoginOkClicked starts the request,
 * LoginCompleted either flags an error or runs PostLoginComplete, and the AllDataRetrive coroutine
 * loads stored data, waits out any splash step, and picks the first screen. UpdateWorldTourData
 * rebuilds the per-fixture played, won and drawn counts and points from each team's match status.
 * GetCurrentPlayingFixture, IsCurrentlyPlayingOtherFixture and CheckForFixtureIsOver read those
 * counts or the ongoing season and fixture selected in the world tour handlers.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using System.IO;
using JsonFx.Json;

public partial class CGameFSM : CFSM
{
    /// <summary>
    /// Element 0 is the login result and element 1 the user name; only a true result is acted on,
    /// by raising the connection objective event.
    /// </summary>
    private void OnFacebookLoginCompleted(object[] a_arrObj)
    {
        bool result = (bool)a_arrObj[0];
        string fbUserName = (string)a_arrObj[1];

        if (result)
        {
            CAchievementAndObjectiveManager.Instance.SetValueChange(CAchievementAndObjectiveManager.eObjectiveEventType.FacebookConnection);
        }
    }

    #region World Tour

    public void OnWorldTourBackButtonClick()
    {
        p_SoundManagerInstance.PlaySound(SoundType.sfx_cricket_procricket_button_press1_03, 1f, 1f);
        this.PlayScreenTransitionSound();
        this.ChangeStateToMainMenu();
    }

    /// <summary>
    /// Rebuilds the derived world tour totals from each team's match status. Every counter is
    /// zeroed first, so calling it again gives the same result. A WIN adds 2 points and a DRAW adds
    /// 1. SeasonTotalPoints grows by 2 for every team, played or not. Example: a fixture of 4 teams
    /// with 2 wins, 1 draw and 1 not played gives 3 played and 5 points, but stays incomplete
    /// because 3 is not 4.
    /// </summary>
    void UpdateWorldTourData()
    {
        if ((m_CurrentTourData != null) && (m_CurrentTourData.Tour != null))
        {
            int _TotalTrophyCount = 0;
            int _TrophyWonCount = 0;

            foreach (var season in m_CurrentTourData.Tour.m_lstOfSeason)
            {
                season.SeasonPointsEarned = 0;
                season.SeasonTotalPoints = 0;

                foreach (var fixture in season.m_lstOfFixtures)
                {
                    fixture.m_MatchPlayed = 0;
                    fixture.m_MatchWon = 0;
                    fixture.m_MatchDrawn = 0;
                    fixture.UserPointForFixture = 0;
                    foreach (CWorldTourTeam team in fixture.m_lstOfTeam)
                    {
                        
                        if (team.m_MatchStatus != CWorldTourTeam.EMatchStatus.NotPlayed)
                        {
                            fixture.m_MatchPlayed += 1;
                        }

                        switch (team.m_MatchStatus)
                        {
                            case CWorldTourTeam.EMatchStatus.WIN:
                                fixture.UserPointForFixture = fixture.UserPointForFixture + 2;
                                fixture.m_MatchWon += 1;
                                break;

                            case CWorldTourTeam.EMatchStatus.DRAW:
                                fixture.UserPointForFixture = fixture.UserPointForFixture + 1;
                                fixture.m_MatchDrawn += 1;
                                break;
                        }
                        season.SeasonTotalPoints += 2;
                    }

                    //set Fixture flag for Trophy completion.
                    if (fixture.m_MatchPlayed == fixture.m_lstOfTeam.Count
                        && fixture.UserPointForFixture >= fixture.m_iMinimumPoints)
                    {
                        fixture.m_bCompleted = true;
                    }
                    else
                    {
                        fixture.m_bCompleted = false;
                    }
                    season.SeasonPointsEarned += fixture.m_iUserPointForFixture;
                    // Every fixture is counted as one trophy, so TotalTrophyCount is the number of
                    // fixtures across all seasons.
                    _TotalTrophyCount += 1;

                    if (fixture.m_bCompleted)
                        _TrophyWonCount += 1;
                }

            }

            m_CurrentTourData.Tour.TotalTrophyCount = _TotalTrophyCount;
            m_CurrentTourData.Tour.TrophyWonCount = _TrophyWonCount;

        }
    }

    /// <summary>
    /// Returns true when some fixture is part-way through (at least one match played but not all)
    /// and it is not the selected season and fixture pair. Example: fixture 2 of season 1 with 1 of
    /// 3 matches played, while fixture 3 of season 1 is selected, gives true. It reads
    /// m_MatchPlayed, so it depends on UpdateWorldTourData having refreshed the counts.
    /// </summary>
    public bool IsCurrentlyPlayingOtherFixture( int a_SelectedSeasonId , int a_SelectedFixtureId )
    {
        foreach (CSeason season in m_CurrentTourData.Tour.m_lstOfSeason)
        {
            foreach (CFixtures fixture in season.m_lstOfFixtures)
            {
                if (fixture.m_MatchPlayed > 0 && fixture.m_MatchPlayed < fixture.m_lstOfTeam.Count)
                {
                    if (a_SelectedSeasonId != season.m_iID)
                        return true;
                    else
                        if (a_SelectedFixtureId != fixture.m_iID) return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Returns the first fixture, in season then fixture order, that has been started but is not
    /// completed, or null if there is none. A fixture with every match played that missed its
    /// minimum points is also not completed, so it can be returned too.
    /// </summary>
    public CFixtures GetCurrentPlayingFixture()
    {
        foreach (CSeason season in m_CurrentTourData.Tour.m_lstOfSeason)
        {

            foreach (CFixtures fixture in season.m_lstOfFixtures)
            {
                if (fixture.m_MatchPlayed > 0 && !fixture.m_bCompleted)
                {

                    return fixture;
                }
            }

        }
        return null;

    }

    #endregion

    #region Multiplayer

    public void OnMultiplayerBackButtonClick()
    {
        p_SoundManagerInstance.PlaySound(SoundType.sfx_cricket_procricket_button_press1_03, 1f, 1f);
        this.PlayScreenTransitionSound();
        this.ChangeStateToMainMenu();
    }

    #endregion

    #region ProfilePage

    /// <summary>
    /// Has three outcomes. When the profile was opened from the results page, it sets the return
    /// flag, puts up the background filler, tells the results state not to update the profile, and
    /// goes back there. Otherwise, when the previous state was achievements or leaderboard it goes
    /// to the main menu. Any other previous state is returned to directly.
    /// </summary>
    public void OnProfilePageBackClicked()
    {
        p_SoundManagerInstance.PlaySound(SoundType.sfx_cricket_procricket_button_press1_03, 1f, 1f);
        this.PlayScreenTransitionSound();
        if (CGameSettings.ComingFromResultPage)
        {
            CGameSettings.ComingToResultPageFromProfilePage = true;
            CObjectBehaviourSingleton<CUIManager>.Instance.AddPage(CUIPage.EUIPageId.BG_Filler, null);
            GetStateByTransitionEvent<CWorldTourProgressionResultsState>(CGameState.StateEvents.WORLD_TOUR_RESULTS_STATE).SetUpdateProfileAtWorldTour(false);
            TransitionTo(CGameState.StateEvents.WORLD_TOUR_RESULTS_STATE);
            // The flag is cleared only after the transition, so the results state can still see
            // that the player came from the profile page.
            CGameSettings.ComingFromResultPage = false;
        }
        else if(PreviousState != null)
        {
            if (PreviousState.m_stateEvent == CGameState.StateEvents.ACHIEVEMENTS_STATE ||
                PreviousState.m_stateEvent == CGameState.StateEvents.LEADERBOARD_STATE)
            {
                ChangeStateToMainMenu();
            }
            else
            {
                TransitionTo(PreviousState);
            }
        }
    }

    /// <summary>
    /// Opens team management first, then asks its page singleton to show the card catalogue.
    /// </summary>
    public void OnProfileBuyMoreClicked()
    {
        TransitionTo(CGameState.StateEvents.TEAMMANAGEMENT_STATE);
        CTeamManagementNewPage.Instance.ShowCardCatalogue();
    }

    public void OnProfileViewPlayersClicked()
    {
        TransitionTo(CGameState.StateEvents.TEAMMANAGEMENT_STATE);
    }
    #endregion

    #region Leaderboard

    /// <summary>
    /// Only a main menu or profile previous state leads to a transition; from any other state the
    /// button only plays its sounds.
    /// </summary>
    public void OnLeaderBoardBackClicked()
    {
        p_SoundManagerInstance.PlaySound(SoundType.sfx_cricket_procricket_button_press1_03, 1f, 1f);
        this.PlayScreenTransitionSound();
        if (PreviousState.m_stateEvent == CGameState.StateEvents.MAINMENU_STATE)
        {
            TransitionTo(CGameState.StateEvents.MAINMENU_STATE);
        }
        else if (PreviousState.m_stateEvent == CGameState.StateEvents.PROFILE_STATE)
        {
            TransitionTo(CGameState.StateEvents.PROFILE_STATE);
        }
    }

    /// <summary>
    /// Builds a mailto link that opens the device mail client with a report about the team name.
    /// The subject and body are percent-encoded with Uri.EscapeDataString, so spaces, ampersands or
    /// question marks in the name or reason do not break the query string.
    /// </summary>
    public void OnLeaderBoardReportTeamNameClicked(int a_TeamID, string a_TeamName, string a_Reason)
    {
        string email = "report.user@support.example";
        string subject = "Abusive Team Name";
        string body = string.Format("Team Name : {0} Reason : {1}", a_TeamName, a_Reason);

        subject = Uri.EscapeDataString(subject);
        body = Uri.EscapeDataString(body);

        Application.OpenURL("mailto:" + email + "?subject=" + subject + "&body=" + body);

        p_SoundManagerInstance.PlaySound(SoundType.sfx_cricket_procricket_button_press1_03, 1f, 1f);
    }

    public void OnLeaderBoardButtonsClicked()
    {
        p_SoundManagerInstance.PlaySound(SoundType.sfx_cricket_procricket_button_press1_03, 1f, 1f);
    }
    #endregion

    #region BattingSelection
    public void OnBattingSelectionNext()
    {
        p_SoundManagerInstance.PlaySound(SoundType.sfx_cricket_procricket_button_press1_03, 1f, 1f);
        this.PlayScreenTransitionSound();
    }

    public void OnBattingSelectionBack() 
    {
        p_SoundManagerInstance.PlaySound(SoundType.sfx_cricket_procricket_button_press1_03, 1f, 1f);
        this.PlayScreenTransitionSound();
    }
    #endregion

    #region FSM Transition page handler
    /// <summary>
    /// When online, it recreates the service managers, logs the email but masks the password, and
    /// starts the login request. The result comes back later through LoginCompleted. With
    /// a_showGenericPopup it also swaps the login pages for a waiting popup. When offline, only a
    /// connection-lost popup is shown.
    /// </summary>
    public void OnLoginOkClicked(string a_UserEmail, string a_UserPassWord, bool a_showGenericPopup)
    {
        if (Singleton<NetworkManager>.Instance.IsOnline)
        {
            DebugUtils.Log("LOGIN OK CLICKED !!!", 0, DebugCategory.ALL);
            this.ReinstantiateAllShephertzManager();
            DebugUtils.Log("a_UserEmail -- " + a_UserEmail, 0, DebugCategory.ALL);
            DebugUtils.Log("password -- ****", 0, DebugCategory.ALL);
            Singleton<UserManager>.Instance.LoginUsingShepHertz(a_UserEmail, a_UserPassWord);
            if (a_showGenericPopup)
            {
                CObjectBehaviourSingleton<CUIManager>.Instance.RemovePage(CUIPage.EUIPageId.CROSS_PROMOTION_LOGIN_PAGE);
                CObjectBehaviourSingleton<CUIManager>.Instance.RemovePage(CUIPage.EUIPageId.GUEST_USER_LOGIN_DETAILS);
                CObjectBehaviourSingleton<CUIManager>.Instance.AddPage(CUIPage.EUIPageId.GENERIC_POPUP, OnLoginAccount);
            }
        }
        else
        {
            CObjectBehaviourSingleton<CUIManager>.Instance.AddPage(CUIPage.EUIPageId.GENERIC_POPUP, OnLoginAccountInternetConnectionLost);
        }
    }

    public void LoadUserProfile(object[] a_arrObj)
    {
    }

    public void LoadInventory(object[] a_arrObj)
    {

    }

    /// <summary>
    /// Copies the team name saved under the "teamname" preference (written by
    /// OnCreateAccountOkClicked) into the settings and profile before looking at the result.
    /// Element 0 must be a boxed bool and element 1 a boxed int, or the casts throw. A false first
    /// element continues to PostLoginComplete. A true one records the issue in preferences and
    /// replaces the popup with the login error popup.
    /// </summary>
    public void LoginCompleted(object[] a_arrObj)
    {
        CGameSettings.UserTeamName = PlayerPrefs.GetString("teamname");
        CUserProfileRC.Instance.RCProfileData.TeamName = PlayerPrefs.GetString("teamname");
        bool success = (bool)a_arrObj[0];
        int errorCode = (int)a_arrObj[1];
        m_ErrorCodeLogin = errorCode;
        if (success == false)
        {
            PostLoginComplete();
        }
        else
        {
            PlayerPrefs.SetString("issueOnLastLogin", "Yes");
            CObjectBehaviourSingleton<CUIManager>.Instance.RemovePage(CUIPage.EUIPageId.GENERIC_POPUP);
            CObjectBehaviourSingleton<CUIManager>.Instance.AddPage(CUIPage.EUIPageId.GENERIC_POPUP, OnLoginAccountError);
        }
    }

    /// <summary>
    /// Marks that the game is returning from login, loads version data and saves the current level
    /// for the experience system.
    /// </summary>
    public void PostLoginComplete()
    {
        isComingFromLogin = true;
        VersionData.Instance.LoadVersionData();
        CExperiencePointsSystem.p_ExperiencePointsInstance.SaveLastUpdatedLevel();
    }

    /// <summary>
    /// A new user gets default inventory and profile data created. An existing user has their
    /// inventory loaded by user name.
    /// </summary>
    void PostAllAssetBundlesDownloaded()
    {
        if (Singleton<UserManager>.Instance.IsNewUser)
        {
            CGameSettings.GenericPopupText = "Creating default data for inventory and user profile basic, i.e. coins etc";
            Singleton<StorageManager>.Instance.CreateDefaultData(LoadUpdateNetworkCall.CreateInventoryAndUserProfile);
        }
        else
        {
            Singleton<CUserInventory>.Instance.LoadUpdatedInventory(Singleton<UserManager>.Instance.UserName);
        }
    }

    /// <summary>
    /// A coroutine that finishes data loading and chooses where the game goes next. Stored data is
    /// read only when the local-only debug setting is on and a local user is logged in. Both the
    /// offline and the online local paths depend on that same check.
    /// </summary>
    public IEnumerator AllDataRetrive()
    {
        DebugUtils.Log("################# All data retrive : ", 4, DebugCategory.USER5);
        bool loadedOffline = false;
        // When offline, or when ignorecalls is set, the loaded callbacks run with empty responses
        // and the daily objectives come from stored game data. loadedOffline then skips the
        // parsing block below.
        if (CDebugSettings.Instance.m_bLoadOnlyFromLocal && LocalUserLoggedInOrNot())
        {
            if (Singleton<NetworkManager>.Instance.IsOnline == false || ignorecalls) 
            {
                PostUserDataLoadedCallback(string.Empty, true);
                Singleton<CUserInventory>.Instance.UserInventoryLoadedCallback(string.Empty);
                SetUserDaliyObjective(new JSON(Singleton<StorageManager>.Instance.ReadFromGameSpecificData()));
                loadedOffline = true;
            }
        }
        if (!loadedOffline && CDebugSettings.Instance.m_bLoadOnlyFromLocal && LocalUserLoggedInOrNot()) 
        {
            string responseGameSpecific = Singleton<StorageManager>.Instance.ReadFromGameSpecificData();
			string tRespGameData = responseGameSpecific;
            string responseUserData = Singleton<StorageManager>.Instance.ReadFromUserData();



            DebugUtils.Log("AllDataRetrive :\n" +
                "responseGameSpecific = " + responseGameSpecific + "\n" +
                "responseUserData = " + responseUserData, 4, DebugCategory.USER2);

            // Both stored strings must be non-empty before anything is parsed. If either is
            // missing, no setter runs and the data already in memory stays as it is.
            if ((!string.IsNullOrEmpty(responseGameSpecific)) && (!string.IsNullOrEmpty(responseUserData))) 
            {
                JSON _NativeGameData = new JSON(responseGameSpecific);
                JSON _NativeUserData = new JSON(responseUserData);

                // Each setter reads its own section from the same game data JSON, and the
                // inventory is filled from the user data JSON.
                SetUserDaliyObjective(_NativeGameData);

                SetUserProfile(_NativeGameData);
                setUserStorage(_NativeGameData);
                setAchievement(_NativeGameData);
                setWorldTourSeasonData(_NativeGameData); 
                setWorldTourFixtureData(_NativeGameData);
                setWorldTourTeamData(_NativeGameData); 
                setWorldCupInfo(_NativeGameData);
                setWorldCupGroupStageData(_NativeGameData);
                setWorldCupQualifierStageData(_NativeGameData);
                setWorldCupSemiFinalStageData(_NativeGameData);
                setWorldCupFinalStageData(_NativeGameData);
                setRemoveAdInfo(_NativeGameData);
                setOnlyBattingInfo(_NativeGameData);
                setPlayerCountryLevelInfo(_NativeGameData);
                setOnlyBattingLevelInfo(_NativeGameData);
                setQuickMatch_Over2(_NativeGameData);
                setQuickMatch_Over5(_NativeGameData);
                setQuickMatch_Over20(_NativeGameData);
                setMultiplayerLeagueMatchCount(_NativeGameData);
                setMultiplayerRewadDetails(_NativeGameData);

                Singleton<CUserInventory>.Instance.SetUserInventoryPC(_NativeUserData);
            }
        }
        if (FTUEManager.GetStatus() == CFTUEManager.eFTUEStatus.Start && Singleton<UserManager>.Instance.IsLoggedin)
        {
            Singleton<IXVANIAEventPost>.Instance.PostGameActions("ftue", "1_Splash1", "ftue", string.Empty, "0", string.Empty + 0);
        }

        // While a splash step of the first-time flow is executing, the coroutine waits 15, 10 or 5
        // seconds for splash steps 1, 2 or 3 before removing the popup and moving on.
        if (FTUEManager.GetStatus() == CFTUEManager.eFTUEStatus.Splash)
        {
            if (FTUEManager.TestConditions(CFTUEManager.eFTUEStatus.Splash, CFTUEManager.eFTUEState.Splash1, CFTUEManager.eFTUEStateStatus.Executing))
            {
                yield return new WaitForSeconds(15f);
            }
            else if (FTUEManager.TestConditions(CFTUEManager.eFTUEStatus.Splash, CFTUEManager.eFTUEState.Splash2, CFTUEManager.eFTUEStateStatus.Executing))
            {
                yield return new WaitForSeconds(10f);
            }
            else if (FTUEManager.TestConditions(CFTUEManager.eFTUEStatus.Splash, CFTUEManager.eFTUEState.Splash3, CFTUEManager.eFTUEStateStatus.Executing))
            {
                yield return new WaitForSeconds(5f);
            }
        }

        CObjectBehaviourSingleton<CUIManager>.Instance.RemovePage(CUIPage.EUIPageId.GENERIC_POPUP);
        // The tour counts are rebuilt here so the screens reached next see totals that match the
        // loaded team statuses.
        UpdateWorldTourData();

        if (GameUIManager.GetPageByEnum(CUIPage.EUIPageId.GameLoading) != null)
        {
            CObjectBehaviourSingleton<CUIManager>.Instance.RemovePage(CUIPage.EUIPageId.GameLoading);
        }
        Singleton<IXVANIAEventPost>.Instance.PostUserInfo();
        Singleton<IXVANIAEventPost>.Instance.PostPlayerInfo();

        if (Singleton<UserManager>.Instance.IsLoggedin)
        {
            Singleton<IXVANIAEventPost>.Instance.PostGameActions("player_info", string.Empty, string.Empty + Singleton<CUserInventory>.Instance.UserProfile.PlayerLevel + 
                "_" + Singleton<CUserInventory>.Instance.UserProfile.Gold.ToString() + 
                "_" + Singleton<CUserInventory>.Instance.UserProfile.Dust.ToString(),
                 string.Empty, "0", "0");
        }
        // The first run goes through TakeGameToCurrentGameMode and sets m_CheckFtueOnce. On later
        // runs, a logged-in user without the starter cards is shown the guest details popup or
        // sent through registration. Everyone else goes to the main menu.
        if (!m_CheckFtueOnce)
        {
            TakeGameToCurrentGameMode();
            m_CheckFtueOnce = true;
        }
        else if (Singleton<UserManager>.Instance.IsLoggedin &&  !CUserProfileRC.Instance.RCProfileData.FTUECardsGranted)
                
        {
            if (IsGuest)
            {
                CObjectBehaviourSingleton<CUIManager>.Instance.AddPage(CUIPage.EUIPageId.GUEST_USER_LOGIN_DETAILS, this.ShowGuestUserDetailsPopup);
            }
            else
            {
                Instance.OnRegisterOK();
            }
        }
        else 
        {
            ChangeStateToMainMenu();
        }
    }

    /// <summary>
    /// Updates the daily objectives on the main menu only if that page is currently loaded;
    /// otherwise it does nothing.
    /// </summary>
    public void AfterDailyObjectiveRecived() 
    {
        CMainMenuPage tMainMenuPage = GameUIManager.GetPageByEnum(CUIPage.EUIPageId.MAIN_MENU_PAGE) as CMainMenuPage;
        if ( tMainMenuPage != null )
        {
            tMainMenuPage.UpdateDailyObjectives( CUserProfileRC.Instance.UserObjectivesData,
                                                 CAchievementAndObjectiveManager.Instance.GetListOfDailyObjectives() );
        }
    }

    private void ShowGuestUserDetailsPopup(CUIPage aPage)
    {
    }

	/// <summary>
	/// Picks the next state from CurrentGameMode. Until the starter cards have been granted, it
	/// always goes to the starter pack state and ignores the mode. Both WorldTour and WorldCup go
	/// through OnWorldCupEntry, which tells them apart.
	/// </summary>
	public void TakeGameToCurrentGameMode()
	{
		if(!CUserProfileRC.Instance.RCProfileData.FTUECardsGranted)
		{
			TransitionTo(CGameState.StateEvents.FTUE_STARTER_PACK);
			return;
		}

		string tempCurrentGameMode= CurrentGameMode.ToString();
		switch(CurrentGameMode)
        {
			case EGameMode.ManageTeam:
                TransitionTo(CGameState.StateEvents.TEAMMANAGEMENT_STATE);
			break;
			case EGameMode.Store:
                TransitionTo(CGameState.StateEvents.STORE_STATE);
			break;
            case EGameMode.WorldTour:
                OnWorldCupEntry();
			break;
            case EGameMode.WorldCup:
                OnWorldCupEntry();
            break;
		case EGameMode.NetworkLoading:
			// Local and server data are compared only when both per-user update markers exist in
			// preferences and at least one of them is "0".
			if(Singleton<UserManager>.Instance.IsLoggedin && PlayerPrefs.HasKey("UpdatedOnUserDataLocal_" + Instance.LastLoggedInUser)
                && PlayerPrefs.HasKey("UpdatedOnGameDataLocal_" + Instance.LastLoggedInUser))
			{
				if((PlayerPrefs.GetString("UpdatedOnUserDataLocal_" + Instance.LastLoggedInUser) == "0")
                    || (PlayerPrefs.GetString("UpdatedOnGameDataLocal_" + Instance.LastLoggedInUser) == "0")) 
				{
                      Instance.CompareResult = Singleton<StorageManager>.Instance.CompareLocalAndServerData();
				}
			}
			// m_PromoValue is refreshed only when online with promotional values loaded; otherwise
			// any value kept from an earlier call is still used in the check below.
			if(Singleton<NetworkManager>.Instance.IsOnline && m_promotionalValues != null)
			{
				m_PromoValue = m_promotionalValues.GetCampaign(PromoCampaign.Regions.IND, 5f);
			}

			// The promotion popup appears only after the first-time flow is complete, while
			// online, when neither time is the zeroed placeholder, and when the current time lies
			// between the campaign start and end. The state still changes to the main menu
			// afterwards.
			if (m_PromoValue != null && FTUEManager.GetStatus() == CFTUEManager.eFTUEStatus.Complete && Singleton<NetworkManager>.Instance.IsOnline&&
                m_PromoValue.m_startTime != "00/00/00,00:00:00" && m_PromoValue.m_endTime != "00/00/00,00:00:00" &&
                MBSingleton<CGameTimer>.Instance.IsTimePassed (m_PromoValue.m_startTime) &&
                !MBSingleton<CGameTimer>.Instance.IsTimePassed (m_PromoValue.m_endTime))
			{
				InitialiseTimerForCampaign();
				CObjectBehaviourSingleton<CUIManager>.Instance.AddPage(CUIPage.EUIPageId.PROMOTION_POPUP_PAGE, null);
			}

            ChangeStateToMainMenu();
			break;
		default:
            ChangeStateToMainMenu();
			break;
		}
	}

    /// <summary>
    /// Runs the older comparison only when a "UserSave" file exists under the persistent data path,
    /// storing its result in CompareResult.
    /// </summary>
    public void CompareAndFixTheLocalFiles()
    {
        string tempFile = string.Empty;
        tempFile = Application.persistentDataPath + "/UserSave";
        if (File.Exists(tempFile))
        {
            Instance.CompareResult = Singleton<StorageManager>.Instance.CompareLocalAndServerDataOld(tempFile);
        }
    }


	public void OnLoginBackClicked()
	{
		p_SoundManagerInstance.PlaySound (SoundType.sfx_cricket_procricket_button_press1_03, 1f, 1f);
        this.PlayScreenTransitionSound();
		string loginId = PlayerPrefs.GetString("loginId");
        TransitionTo(CGameState.StateEvents.CROSS_PROMOTION_LOGIN_STATE);
	}

	public void OnCrossPromotionLoginBackClicked()
	{
		p_SoundManagerInstance.PlaySound (SoundType.sfx_cricket_procricket_button_press1_03, 1f, 1f);
        this.PlayScreenTransitionSound();
		// When the skip-FTUE flag is set, it checks the first-time flow status instead of going to
		// the main menu, and then clears the flag so later back presses behave normally.
		if (CGameSettings.SkipFTUEClicked == true)
		{
			CheckForFTUEStatus();
			CGameSettings.SkipFTUEClicked = false;
		}
        else
        {
            ChangeStateToMainMenu();
        }

    }

	public void OnLoginCreateAccountClicked()
	{
		p_SoundManagerInstance.PlaySound (SoundType.sfx_cricket_procricket_button_press1_03, 1f, 1f);
        this.PlayScreenTransitionSound();
        TransitionTo(CGameState.StateEvents.CREATE_ACCOUNT_STATE);
	}

	/// <summary>
	/// When offline, only an offline popup is shown. When online, it sends the reset request and
	/// shows a waiting popup; the outcome arrives through ForgotPasswordCallBack.
	/// </summary>
	public void OnLoginForgotPasswordClicked(string a_UserEmail)
	{
        if (!Singleton<NetworkManager>.Instance.IsOnline)
        {
            CObjectBehaviourSingleton<CUIManager>.Instance.AddPage(CUIPage.EUIPageId.GENERIC_POPUP, OnForgotPasswordUserOffline);
        }
        else
		{
			Singleton<UserManager>.Instance.ResetUserPassword(a_UserEmail);
			CObjectBehaviourSingleton<CUIManager>.Instance.AddPage(CUIPage.EUIPageId.GENERIC_POPUP,
				OnForgotPasswordClick
				);
		}
	}

    /// <summary>
    /// The first element uses false for success and true for failure. The error code in element 1
    /// is read only on the failure path. In both cases the waiting popup is replaced by a result
    /// popup.
    /// </summary>
    public void ForgotPasswordCallBack(object[] a_arrObj)
    {
        bool success = (bool)a_arrObj[0];
        if (success == false)
        { // Successfull
            CObjectBehaviourSingleton<CUIManager>.Instance.RemovePage(CUIPage.EUIPageId.GENERIC_POPUP);
            CObjectBehaviourSingleton<CUIManager>.Instance.AddPage(CUIPage.EUIPageId.GENERIC_POPUP,
                OnForgotPasswordSuccessful
				);
        }
        else
        {   // Something is wrong
            int errorCode = (int)a_arrObj[1];

            CObjectBehaviourSingleton<CUIManager>.Instance.RemovePage(CUIPage.EUIPageId.GENERIC_POPUP);
            CObjectBehaviourSingleton<CUIManager>.Instance.AddPage(CUIPage.EUIPageId.GENERIC_POPUP,
                OnForgotPasswordFailed
                );
        }
    }

    /// <summary>
    /// The team name is stored in preferences before the account request is sent, because
    /// LoginCompleted later reads it back from there.
    /// </summary>
    public void OnCreateAccountOkClicked(string a_TeamName, string a_UserEmail, string a_Password, string a_ReEnterPassword)
    {
        PlayerPrefs.SetString("teamname", a_TeamName);
        Singleton<UserManager>.Instance.CreateShepHertzUser(a_TeamName, a_Password, a_UserEmail);
        CObjectBehaviourSingleton<CUIManager>.Instance.AddPage(CUIPage.EUIPageId.GENERIC_POPUP, OnCreateAccountPopUp);
    }

    /// <summary>
    /// The error code is always stored. As in the other callbacks, a true result means failure and
    /// replaces the popup with the register-failed popup.
    /// </summary>
    public void RegisterUserCallBack(bool result, int errorCode)
    {
        m_RegisterUserErrorCode = errorCode;
        if (result == false)
        { // Successfull
        }
        else
        {
            DebugUtils.Log("Error Code :: " + errorCode);
    		DebugUtils.Log("RegisterUserCallBack : If result is TRUE that means the user is not logged in and there are some errors");
    		CObjectBehaviourSingleton<CUIManager>.Instance.RemovePage(CUIPage.EUIPageId.GENERIC_POPUP);
            CObjectBehaviourSingleton<CUIManager>.Instance.AddPage(CUIPage.EUIPageId.GENERIC_POPUP,OnRegisterFailed);
        }
    }

	public void OnCreateAccountBackClicked()
	{
		p_SoundManagerInstance.PlaySound (SoundType.sfx_cricket_procricket_button_press1_03, 1f, 1f);
        this.PlayScreenTransitionSound();
        if (PreviousState.m_stateEvent == CGameState.StateEvents.LOGIN_STATE)
        {
            TransitionTo(CGameState.StateEvents.CROSS_PROMOTION_LOGIN_STATE);
        }
        else
        {
            TransitionTo(CGameState.StateEvents.CROSS_PROMOTION_LOGIN_STATE);
        }
		
	}
    /// <summary>
    /// World tour goes to the main map. For the world cup, a flag set at login sends the player
    /// once to the main menu and is then cleared. Otherwise a positive player team id goes to
    /// fixture selection and zero or less goes to team selection. Any other mode only plays the
    /// transition sound.
    /// </summary>
    public void OnWorldCupEntry()
    {
        this.PlayScreenTransitionSound();

        if (CurrentGameMode == EGameMode.WorldTour)
        {
            TransitionTo(CGameState.StateEvents.WORLD_TOUR_MAIN_MAP_STATE);
        }
        else if (CurrentGameMode == EGameMode.WorldCup)
        {
            if (IsComingFromLoginForWorldCup)
            {
                ChangeStateToMainMenu();
                IsComingFromLoginForWorldCup = false;
            }
            else if (WorldCup_PlayerTeamID > 0)
            {
                TransitionTo(CGameState.StateEvents.WORLD_CUP_FIXTURE_SELECT_STATE);
            }
            else
            {
                TransitionTo(CGameState.StateEvents.WORLD_CUP_TEAM_SELECT_STATE);
            }
        }
    }

    /// <summary>
    /// Returns true when no ongoing season, fixture or team list is set, or when every team in the
    /// ongoing fixture has a played status. A single not-played team makes it false.
    /// </summary>
    bool CheckForFixtureIsOver()
    {
        bool _Flag = true;
        if ((CurrentTourData.Tour.OnGoingSeason != null)
            && (CurrentTourData.Tour.OnGoingSeason.OnGoingFixture != null)
            && (CurrentTourData.Tour.OnGoingSeason.OnGoingFixture.m_lstOfTeam != null))
        {
            foreach (CWorldTourTeam _Team in CurrentTourData.Tour.OnGoingSeason.OnGoingFixture.m_lstOfTeam)
            {
                if (_Team.m_MatchStatus == CWorldTourTeam.EMatchStatus.NotPlayed)
                {
                    _Flag = false;
                    break;
                }
            }
        }
        return _Flag;
    }

	public void OnPracticeSettingsNextClicked()
	{
		p_SoundManagerInstance.PlaySound (SoundType.sfx_cricket_procricket_button_press1_03, 1f, 1f);
        this.PlayScreenTransitionSound();
		TransitionTo(CGameState.StateEvents.QUICKMATCH_MAIN_MENU_STATE);
	}

	public void OnPracticeSettingsBackClicked()
	{
		p_SoundManagerInstance.PlaySound (SoundType.sfx_cricket_procricket_button_press1_03, 1f, 1f);
        this.PlayScreenTransitionSound();
		TransitionTo(CGameState.StateEvents.QUICKMATCH_MAIN_MENU_STATE);
	}

    /// <summary>
    /// Passes the region and grid to the in-game score HUD only when that page is loaded.
    /// </summary>
    public void SetRegionAndGridInfo(string aRegion , string aGrid)
    {
        CInGameScoreHudPage tInGameHud = GameUIManager.GetPageByEnum(CUIPage.EUIPageId.INGAME_SCORE_HUD_PAGE) as CInGameScoreHudPage;
        if (tInGameHud != null)
        {
            tInGameHud.SetRegionAndGrid(aRegion, aGrid);
        }
    }
    #endregion

    #region world tour 
    public void setSelectedWorldTourCountryId(int a_CountryID)
    {
        m_SelectedWorldTourCountryID = a_CountryID;
    }

    /// <summary>
    /// Stores the chosen season as the ongoing one and saves the tour data after the transition has
    /// been requested.
    /// </summary>
    public void WorldTourMainMapCountrySelected( CSeason a_CurrentSeason)
    {
        this.PlayScreenTransitionSound();
        p_SoundManagerInstance.PlaySound(SoundType.sfx_cricket_procricket_button_press1_03, 1f, 1f);
        CurrentTourData.Tour.OnGoingSeason = a_CurrentSeason;
        TransitionTo(CGameState.StateEvents.WORLD_TOUR_TROPHY_SELECT_STATE);
        CurrentTourData.saveWorldTourData();
    }

    public void OnNewSeasonUnlockGenericPopupResponseClicked()
    {
        UpdateProCricketUserProfile();
        m_CurrentTourData.saveWorldTourData();
        this.PlayScreenTransitionSound();
        p_SoundManagerInstance.PlaySound(SoundType.sfx_cricket_procricket_button_press1_03, 1f, 1f);
    }

    /// <summary>
    /// Looks up the fixture id in the ongoing season. A locked match clears OnGoingFixture and an
    /// unlocked one sets it. If no fixture has that id, the previous value stays, and the fixture
    /// state is entered either way.
    /// </summary>
    public void WorldTourTrophySelect(int a_iFixtureID)
    {
        foreach (CFixtures fixture in m_CurrentTourData.Tour.OnGoingSeason.m_lstOfFixtures)
        {
            if (fixture.m_iID == a_iFixtureID)
            {
                if (fixture.m_bLock == false)
                {
                    m_CurrentTourData.Tour.OnGoingSeason.OnGoingFixture = fixture;
                }
                else
                {
                    m_CurrentTourData.Tour.OnGoingSeason.OnGoingFixture = null;
                }
            }
        }
        this.PlayScreenTransitionSound();
        p_SoundManagerInstance.PlaySound(SoundType.old_button_over_effect, 1f, 1f);
        TransitionTo(CGameState.StateEvents.WORLD_TOUR_TROPHY_FIXTURE_STATE);
    }

    /// <summary>
    /// The ongoing fixture is cleared before the profile update and save, so the stored tour data
    /// no longer points to the finished fixture.
    /// </summary>
    public void OnFixtureCompleteGenericPopupResponseClicked()
    {
        m_CurrentTourData.Tour.OnGoingSeason.OnGoingFixture = null;
        UpdateProCricketUserProfile();
        m_CurrentTourData.saveWorldTourData();
        this.PlayScreenTransitionSound();
        p_SoundManagerInstance.PlaySound(SoundType.sfx_cricket_procricket_button_press1_03, 1f, 1f);
    }

    /// <summary>
    /// Resets the whole season, unlike the lose-progress handlers, which reset only the current
    /// fixture.
    /// </summary>
    public void TrophySelectCancleTour()
    {
        ResetSeason();
        this.PlayScreenTransitionSound();
        p_SoundManagerInstance.PlaySound(SoundType.sfx_cricket_procricket_button_press1_03, 1f, 1f);
        TransitionTo(CGameState.StateEvents.WORLD_TOUR_MAIN_MAP_STATE);
        m_CurrentTourData.saveWorldTourData();
    }

    public void TrophySelectBack()
    {
        this.PlayScreenTransitionSound();
        p_SoundManagerInstance.PlaySound(SoundType.sfx_cricket_procricket_button_press1_03, 1f, 1f);
        TransitionTo(CGameState.StateEvents.WORLD_TOUR_MAIN_MAP_STATE);
    }

    public void WorldTourTrophyFixturePlay()
    {
        this.PlayScreenTransitionSound();
        TransitionTo(CGameState.StateEvents.WORLD_TOUR_TEAM_SELECT_STATE); 
    }

    public void OnCancelTourLooseProgressConfirmationOkClicked()
    {
        ResetCurrentFixture();
        this.PlayScreenTransitionSound();
        p_SoundManagerInstance.PlaySound(SoundType.sfx_cricket_procricket_button_press1_03, 1f, 1f);
        TransitionTo(CGameState.StateEvents.WORLD_TOUR_MAIN_MAP_STATE);
        m_CurrentTourData.saveWorldTourData();
    }

    /// <summary>
    /// Resets the current fixture and then goes to team selection through
    /// WorldTourTrophyFixturePlay, which also plays the transition sound.
    /// </summary>
    public void OnMatchPlayLooseProgressConfirmationOkClicked()
    {
        p_SoundManagerInstance.PlaySound(SoundType.sfx_cricket_procricket_button_press1_03, 1f, 1f);
        ResetCurrentFixture();
        WorldTourTrophyFixturePlay();
    }

    public void TrophyFixuresBack()
    {
        this.PlayScreenTransitionSound();
        p_SoundManagerInstance.PlaySound(SoundType.sfx_cricket_procricket_button_press1_03, 1f, 1f);
        TransitionTo(CGameState.StateEvents.WORLD_TOUR_TROPHY_SELECT_STATE);
    }
    #endregion

    #region worldcup
    /// <summary>
    /// Sets up a world cup match before the toss: stadium 1, 30 balls unless the one-ball-over
    /// debug setting supplies its own count, and 2 powerplay overs. The teams are set up before the
    /// toss state is entered.
    /// </summary>
    public void WorldCUPPlayClicked()
    {
        CGameSettings.CurrentStadiumID = 1;
        if (CDebugSettings.Instance.m_bOneBallOver) 
        {
            CGameSettings.MaxBallToLoopAGame = CDebugSettings.Instance.m_iNumberOfBall;
        }
        else 
        {
            CGameSettings.MaxBallToLoopAGame = 30;
        }
        CGameSettings.PowerPlayOvers = 2;
        MatchScoreManager.InitialiseTeams();
        this.PlayScreenTransitionSound();
        p_SoundManagerInstance.PlaySound(SoundType.old_button_over_effect, 1f, 1f);
        TransitionTo(CGameState.StateEvents.TOSS_STATE);
    }
    #endregion
}
