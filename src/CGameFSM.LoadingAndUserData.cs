using System;
using System.IO;
using System.Collections.Generic;
using UnityEngine;
using Stopwatch = System.Diagnostics.Stopwatch;
using System.Text;
using System.Security.Cryptography;


public partial class CGameFSM : CFSM
{
    /// <summary>
    /// Plays the button sound first, then hands the link text from the credits page to
    /// Application.OpenURL unchanged.
    /// </summary>
    public void OnCreditsInfoLinkClicked(string a_Link)
    {
        p_SoundManagerInstance.PlaySound(SoundType.sfx_cricket_procricket_button_press1_03);
        Application.OpenURL(a_Link);
    }
    /// <summary>
    /// Unity calls this on quit; the match and objectives are interrupted before the inactivity
    /// notification is scheduled and loadingRms is set to 1.
    /// </summary>
    void OnApplicationQuit()
    {
        CAchievementAndObjectiveManager.Instance.InterruptMatchAndObjectives();
        // The notification manager instance may not exist, so the notification is skipped rather
        // than dereferencing null.
        if (CLocalNotificationManager.p_GetInstance != null)
        {
            CLocalNotificationManager.p_GetInstance.NotifyInactiveForNumberOfDays(1);
        }
        PlayerPrefs.SetInt("loadingRms", 1);
    }
    public void FirstTimeSavingCompleted()
    {
        // The popup does not stop the method; both collection updates below are still queued when
        // offline.
        if (!Singleton<NetworkManager>.Instance.IsOnline)
        {
            NetworkErrorPopup("Network Error");
        }

        // Both pushes pass true here, while SaveScoreCompleted passes false for the world cup
        // data.
        Singleton<StorageManager>.Instance.UpdateGameCollection(LoadUpdateNetworkCall.UpdateUserProfileForRC, true);
        Singleton<StorageManager>.Instance.UpdateGameCollection(LoadUpdateNetworkCall.UpdateUserWorldCUPDataRC, true);

    }
    public void NetworkErrorPopup(string a_strErrorMessage = "Network Error")
    {
        DebugUtils.Log("Network error is : " + a_strErrorMessage, 0, DebugCategory.ALL);
        // The page is fetched by enum right after AddPage and cast to CGenericPopupPage; if
        // GetPageByEnum returned null, the cast would give null and the ShowPopUp call would
        // throw.
        CObjectBehaviourSingleton<CUIManager>.Instance.AddPage(CUIPage.EUIPageId.GENERIC_POPUP);
        CGenericPopupPage genericPopupPage = (CGenericPopupPage)GameUIManager.GetPageByEnum(CUIPage.EUIPageId.GENERIC_POPUP);

        // Multiplayer gets its own message type and no retry; every other mode shows a plain error
        // and then starts the retry path for a lost connection.
        if (Instance.CurrentGameMode == EGameMode.Multiplayer)
        {
            genericPopupPage.ShowPopUp(a_strErrorMessage, CGenericPopupPage.eMessageType.Error_In_MultiplayerMode, "Network Error");
        }
        else
        {
            genericPopupPage.ShowPopUp(a_strErrorMessage, CGenericPopupPage.eMessageType.Error, "Network Error");
            genericPopupPage.OnInternetConnectionLostRetry();
        }
        
        // The hint text is hidden after the popup is shown in either branch.
        HideHintText();
    }

    /// <summary>
    /// Has an empty body, so this completion callback returns at once.
    /// </summary>
    public void UpdateUserProfileComplete()
    {

    }

  

    public void SaveScoreCompleted()
    {
        // World Tour results push the user profile with true; every other mode pushes the world
        // cup data with false.
        if (Instance.m_currentGameMode == EGameMode.WorldTour)
        {
            Singleton<StorageManager>.Instance.UpdateGameCollection(LoadUpdateNetworkCall.UpdateUserProfileForRC, true);
        }
        else
        {
            Singleton<StorageManager>.Instance.UpdateGameCollection(LoadUpdateNetworkCall.UpdateUserWorldCUPDataRC, false);
        }
    }

		/// <summary>
		/// Page-loaded callback; the as-cast yields null for any page that is not a
		/// CWorldTourAndCupResultsPage, and the next call would then throw.
		/// </summary>
		private void OnResultPageLoaded(CUIPage aPage)
		{
				CWorldTourAndCupResultsPage aResultPage = aPage as CWorldTourAndCupResultsPage ;
				// The match result is passed both as the value and as its enum name string.
				aResultPage.SetUpWorldTourResults (MatchScoreManager.MatchResult, MatchScoreManager.MatchResult.ToString ());
		}

    /// <summary>
    /// Backed by m_bSkipButton; AddSkippage resets it to false and OnSkipButtonClick sets it to
    /// true, so it tells whether the current SKIP page was pressed.
    /// </summary>
    public bool SkipButtonPress
    {
        get
        {
            return m_bSkipButton;
        }
        set
        {
            m_bSkipButton = value;
        }
    }

    public void AddSkippage()
    {
        DebugUtils.Log("Add Skip Button ", 8, DebugCategory.ALL);
        // The flag is cleared before the page is added, so a new SKIP page always starts as not
        // pressed.
        SkipButtonPress = false;
        CObjectBehaviourSingleton<CUIManager>.Instance.AddPage(CUIPage.EUIPageId.SKIP);
    }

    public void RemoveSkipPage()
    {
        CObjectBehaviourSingleton<CUIManager>.Instance.RemovePage(CUIPage.EUIPageId.SKIP);
    }

    /// <summary>
    /// The batting side's entry is over, by the SKIP page or at the end of the striker's walk-in.
    /// </summary>
    public void OnBattingEntryCompleted()
    {
        // A missing key reads as 0, which means the batting tutorial has not been shown yet.
        int battingFTUE = PlayerPrefs.GetInt("rms_ftue_batting", 0);
        if (battingFTUE == 0)
        {
            // First time only: the batting tutorial page is shown instead of starting play, and
            // GamePlayStartHandler is not called on this path.
            CObjectBehaviourSingleton<CUIManager>.Instance.AddPage(CUIPage.EUIPageId.FTUE_BATTING);
            if (CurrentGameMode == EGameMode.WorldTour)
            {
                // Only the navigation labels differ between World Tour and other modes.
                Singleton<IXVANIAEventPost>.Instance.PostNavigationAction("FTUE", "UAE_batting", "2_batting_screen", string.Empty);
            }
            else
            {
                Singleton<IXVANIAEventPost>.Instance.PostNavigationAction("FTUE", "quickmatch_batting", "1_bowling_screen", string.Empty);
            }
            // Setting the flag after the page is added means the next batting entry takes the else
            // branch and starts play directly.
            PlayerPrefs.SetInt("rms_ftue_batting", 1);

            // The batting flag was just written as 1, so this test turns on the bowling flag
            // alone; for example, a player who saw the bowling tutorial in an earlier match
            // (bowling = 1) completes the whole tutorial here.
            if (PlayerPrefs.GetInt("rms_ftue_batting", 0) == 1 && PlayerPrefs.GetInt("rms_ftue_bowling", 0) == 1) //if both are finished... completely the ftue
            {
                // Completion is written to the manager's status, state and state-status in turn,
                // then to the profile data, which is queued for upload before
                // CUserProfileRC.SetFTUEStatus is called with true.
                CObjectBehaviourSingleton<CGameFSM>.Instance.FTUEManager.SetStatus(CFTUEManager.eFTUEStatus.Complete);
                CObjectBehaviourSingleton<CGameFSM>.Instance.FTUEManager.SetState(CFTUEManager.eFTUEState.Complete);
                CObjectBehaviourSingleton<CGameFSM>.Instance.FTUEManager.SetStateStatus(CFTUEManager.eFTUEStateStatus.Complete);

                CUserProfileRC.Instance.RCProfileData.SetFTUEStatus(CFTUEManager.eFTUEStatus.Complete);
                Singleton<StorageManager>.Instance.UpdateGameCollection(LoadUpdateNetworkCall.UpdateUserProfileForRC, true);
                CUserProfileRC.Instance.SetFTUEStatus(CFTUEManager.eFTUEStatus.Complete, true);
            }
        }
        else
        {
            // Returning players start play at once and lose the player stats card page.
            GamePlayStartHandler();
            MBSingleton<CPlayerStatsOnCardAtActionOrIdle>.Instance.RemovePage();
        }
    }

    public void OnSkipButtonClick()
    {
        // The flag is set and the SKIP page removed before the state is checked, so every branch
        // below runs with the page already gone.
        PlayIngameEventSounds(SoundType.sfx_cricket_procricket_button_press1_03);
        SkipButtonPress = true;
        RemoveSkipPage();

        // The action depends on the TransitionEvent of the in-game FSM's current state; any event
        // not listed in the switch does nothing beyond the steps above.
        CInGameState comingState = CInGameFSM.InGameFSM.GetCurrentState();

        switch (comingState.TransitionEvent)
        {
            case CInGameState.StateEvents.BattingEntryState:

                // The team strength page is removed whether the player bats or bowls.
                CObjectBehaviourSingleton<CUIManager>.Instance.RemovePage(CUIPage.EUIPageId.TEAM_STRENGTH_ON_ENTRY);
                // The flag is read before it is set, so the check below sees the stored value
                // from before this press.
                int bowlingFTUE = PlayerPrefs.GetInt("rms_ftue_bowling", 0);
                if (CGameSettings.IsPlayerBatting)
                {
                    OnBattingEntryCompleted();
                }
                else
                {
                    // Mirrors the batting tutorial with rms_ftue_bowling: first time shows the
                    // bowling page and records the flag, otherwise play starts.
                    if (bowlingFTUE == 0)
                    {
                        CObjectBehaviourSingleton<CUIManager>.Instance.AddPage(CUIPage.EUIPageId.FTUE_BOWLING);
                        if (CurrentGameMode == EGameMode.WorldTour)
                        {
                            Singleton<IXVANIAEventPost>.Instance.PostNavigationAction("FTUE", "UAE_bowling", "1_bowling_screen", string.Empty);
                        }
                        else
                        {
                            Singleton<IXVANIAEventPost>.Instance.PostNavigationAction("FTUE", "quickmatch_bowling", "1_bowling_screen", string.Empty);
                        }
                        PlayerPrefs.SetInt("rms_ftue_bowling", 1);
                        // The bowling flag was just set to 1, so completion here depends only on
                        // the batting flag having been set earlier, e.g. batting = 1 from a
                        // previous match.
                        if (PlayerPrefs.GetInt("rms_ftue_batting", 0) == 1 && PlayerPrefs.GetInt("rms_ftue_bowling", 0) == 1) //if both are finished... completely the ftue
                        {
                            CObjectBehaviourSingleton<CGameFSM>.Instance.FTUEManager.SetStatus(CFTUEManager.eFTUEStatus.Complete);
                            CObjectBehaviourSingleton<CGameFSM>.Instance.FTUEManager.SetState(CFTUEManager.eFTUEState.Complete);
                            CObjectBehaviourSingleton<CGameFSM>.Instance.FTUEManager.SetStateStatus(CFTUEManager.eFTUEStateStatus.Complete);

                            CUserProfileRC.Instance.RCProfileData.SetFTUEStatus(CFTUEManager.eFTUEStatus.Complete);
                            Singleton<StorageManager>.Instance.UpdateGameCollection(LoadUpdateNetworkCall.UpdateUserProfileForRC, true);
                            CUserProfileRC.Instance.SetFTUEStatus(CFTUEManager.eFTUEStatus.Complete, true);
                        }
                    }
                    else
                    {
                        // Returning bowlers skip the tutorial and start play directly.
                        GamePlayStartHandler();
                        MBSingleton<CPlayerStatsOnCardAtActionOrIdle>.Instance.RemovePage();
                    }
                }//for bowling version
                break;

            case CInGameState.StateEvents.BatsmanEntry:
            {
                // Both batsman FSMs are sent to their None event before the module handler decides
                // batting or bowling.
                ModuleHandler.BatsmanModuleHandler.m_StrikerFSM.TransitionTo(CStrikerState.StateEvents.None);
                ModuleHandler.BatsmanModuleHandler.m_NonStrikerFSM.TransitionTo(CNonStrikerState.StateEvents.None);
                    
                    ModuleHandler.CheckBattingOrBowling();
                
                    // The stats card page is removed only when the player is batting.
                    if (CGameSettings.IsPlayerBatting)
                    {
                        MBSingleton<CPlayerStatsOnCardAtActionOrIdle>.Instance.RemovePage();
                    }
                }
                break;

            case CInGameState.StateEvents.BatsmanExit:
                {
                    // As with entry, both batsman FSMs are reset to None before choosing the next
                    // state.
                    ModuleHandler.BatsmanModuleHandler.m_StrikerFSM.TransitionTo(CStrikerState.StateEvents.None);
                    ModuleHandler.BatsmanModuleHandler.m_NonStrikerFSM.TransitionTo(CNonStrikerState.StateEvents.None);

                    if (CGameSettings.IsPlayerBatting)
                    {
                        // A batting player goes to batting selection; otherwise the handler
                        // assigns the batsmen with (0, 0, true) and moves straight on to
                        // BatsmanEntry.
                        ModuleHandler.InGameChangeStateTo(CInGameState.StateEvents.BattingSelectionState);
                        MBSingleton<CPlayerStatsOnCardAtActionOrIdle>.Instance.RemovePage();
                    }
                    else
                    {
                        ModuleHandler.AssignStrikerAndNonStriker(0, 0, true);
                        ModuleHandler.InGameChangeStateTo(CInGameState.StateEvents.BatsmanEntry);

                    }
                }
                break;

            case CInGameState.StateEvents.BeforeResetForNextBall:
                {
                    // The direct cast requires that the state carrying this event is a
                    // CBeforeResetForNextBall; any other class would raise InvalidCastException.
                    CBeforeResetForNextBall comingState1 = (CBeforeResetForNextBall)comingState;
                    comingState1.SkipButtonCalled();
                }
                break;

          
			case CInGameState.StateEvents.CupceremonyState:
                // Skipping the cup ceremony runs the same completion handler as the ceremony
                // itself.
                FielderCupCeremonyCompleted();
            break;
        }
    }
    public void postLoading()
    {

        // The download popup is added before the load starts, so it is on screen while bundles
        // load.
        CObjectBehaviourSingleton<CUIManager>.Instance.AddPage(CUIPage.EUIPageId.ASSET_BUNDLE_DOWNLOAD_POPUP);
        Singleton<AssetBundleManager>.Instance.LoadAssetBundle();
    }

    void StartDownloadingFiles()
    {
        // Online, loading begins with version data, and LoadMaster_PostLoad then chains the other
        // masters.
        if (Singleton<NetworkManager>.Instance.IsOnline)
        {
            VersionData.Instance.LoadVersionData(); //START OF THE LOADING
        }
        else
        {
            // Offline, a stored GameVersion of 0 shows the update-required message; a missing key
            // reads as 1, so an offline start with no stored value does nothing here.
            if (PlayerPrefs.GetInt("GameVersion", 1) == 0)
            {
                Singleton<CMasterTables>.Instance.ShowUpdateRequiredMessage();
            }
            else
            {
      
            }
        }
    }
    /// <summary>
    /// Every case, the default included, only breaks, so this method has no effect for any master
    /// type.
    /// </summary>
    public void LoadMaster(MasterBase.EMasterType masterType)
    {

        switch (masterType)
        {
            case MasterBase.EMasterType.Version: break;
            case MasterBase.EMasterType.Economy: break;
			case MasterBase.EMasterType.Abusive: break;
            case MasterBase.EMasterType.MasterTable: break;
            default: break;
        }
    }
    /// <summary>
    /// Like LoadMaster, every case only breaks, so this callback has no effect.
    /// </summary>
    public void LoadMaster_CallBack(MasterBase.EMasterType masterType)
    {

        switch (masterType)
        {
            case MasterBase.EMasterType.Version: break;
            case MasterBase.EMasterType.Economy: break;
			case MasterBase.EMasterType.Abusive: break;
            case MasterBase.EMasterType.MasterTable: break;
            default: break;
        }
    }
    /// <summary>
    /// Each case names the load that follows the master type just finished. Two routes run from
    /// Version: logged in goes BattingAIXMLData, WorldTourMatchInfoData, then EconomyValues; logged
    /// out goes WorldTourMatchInfoData, then AbusiveData, PromotionData, StoreTabData,
    /// MasterTableData and LoadEssAssetBundle. Economy goes on to EventsData, Config and the
    /// superstar value.
    /// </summary>
    public void LoadMaster_PostLoad(MasterBase.EMasterType masterType)
    {

        DebugUtils.Log("Loaded Master POSTLOAD: masterType = " + masterType.ToString() + " : UserManager.Instance.IsLoggedin = " + Singleton<UserManager>.Instance.IsLoggedin,1,DebugCategory.ALL);

        switch (masterType)
        {
            case MasterBase.EMasterType.Version:
                // When logged out, the legacy save files are renamed to per-user names before
                // world tour data loads.
                if (Singleton<UserManager>.Instance.IsLoggedin)
                {
                    BattingAIXMLdata.Instance.LoadData();
                }
                else
                {
                    UpdateGameSpecificUserDataFileName();
                    WorldTourMatchInfoData.Instance.LoadData();
                }
                break;

            case MasterBase.EMasterType.BattingAIXMLData:
                WorldTourMatchInfoData.Instance.LoadData();
                break;

            case MasterBase.EMasterType.BowlingAIXMLData:
                WorldTourMatchInfoData.Instance.LoadData();
                break;

            // The logged-in route continues with economy values, the logged-out route with abusive
            // data.
            case MasterBase.EMasterType.WorldTourMatchInfoData:
                if (Singleton<UserManager>.Instance.IsLoggedin)
                {
                    EconomyValues.Instance.LoadData();
                }
                else
                {
                    AbusiveData.Instance.LoadData();
                }
                break;
            case MasterBase.EMasterType.Abusive:
                PromotionData.Instance.LoadData();
                break;
            case MasterBase.EMasterType.PromotionMaster:
                StoreTabData.Instance.LoadData();
                break;
			case MasterBase.EMasterType.StoreTabData:
				MasterTableData.Instance.LoadData();
				break;
			case MasterBase.EMasterType.EventsData:
				ConfigData.Instance.LoadData();
				break;
			case MasterBase.EMasterType.ABTest:
				EconomyValues.Instance.LoadData();
				break;
			// Level and event point data is loaded before the events data load is started.
			case MasterBase.EMasterType.Economy:
				CExperiencePointsSystem.p_ExperiencePointsInstance.LoadLevelAndEventPointsData("LevelAndEventPoints");
				EventsData.Instance.LoadData();
				break;
            // This run continues SalePopup, DailyBonusGrid, ShowAdsData, then league information,
            // each started by the previous type's case.
            case MasterBase.EMasterType.featuredPlayersData:
                SalePopup.Instance.LoadData();
				break;
			case MasterBase.EMasterType.SalesPopUp:
				DailyBonusGrid.Instance.LoadData();
				break;
			case MasterBase.EMasterType.DailyBonusGrid:
				ShowAdsData.Instance.LoadData();
				break;
			case MasterBase.EMasterType.Config:
				CSuperStarOfTheDayValue.Instance.LoadData();
				break;
			case MasterBase.EMasterType.ShowAds:
				CCurrentLeagueInformation.Instance.LoadData();
                break;
	
			case MasterBase.EMasterType.LeagueDetails:
				// League details end the data chain; the essential-bundle flag is cleared before
				// the asset bundle load starts.
				Singleton<AssetBundleManager>.Instance.DowloadingEssentialAssetBundles = false;
				Singleton<AssetBundleManager>.Instance.LoadAssetBundle();
                break;
				
            // challengersList starts no further load, so the chain stops there.
            case MasterBase.EMasterType.challengersList:
                break;
			case MasterBase.EMasterType.MasterTable:
				// The master table is the last step of the logged-out route shown here and hands
				// over to the essential asset bundles.
				LoadEssAssetBundle();
                break;
            default:
                // Any master type without a case only logs a warning and starts nothing.
                DebugUtils.Warning("Somthing went really wrong at " + masterType);
                break;
        }

    }
    
    /// <summary>
    /// Moves two legacy save files to per-user names by appending "_" and LastLoggedInUser; for
    /// example persistentDataPath/UserData becomes persistentDataPath/UserData_ followed by that
    /// user value.
    /// </summary>
    void UpdateGameSpecificUserDataFileName()
    {
        string SaveFilePath = string.Empty;

        SaveFilePath = Application.persistentDataPath + "/UserProfileProCricket";
        DebugUtils.Log("UpdateGameSpecificUserDataFileName : SaveFilePath = " + SaveFilePath + " : CGameFSM.Instance.LastLoggedInUser = " + CGameFSM.Instance.LastLoggedInUser, 9, DebugCategory.USER2);
        if ( File.Exists(SaveFilePath))
        {
            // The copy is written before the old file is deleted, so if the write throws, the old
            // file is still there; File.WriteAllText overwrites any per-user file already present.
            string sSaveData = File.ReadAllText(SaveFilePath);
            File.WriteAllText(SaveFilePath + "_" + CGameFSM.Instance.LastLoggedInUser, sSaveData);
            File.Delete(SaveFilePath);
        }
        else
        {
            DebugUtils.Log("UpdateGameSpecificUserDataFileName : File Doesn't Exist - SaveFilePath = " + SaveFilePath, 9, DebugCategory.USER2);
        }

        SaveFilePath = Application.persistentDataPath + "/UserData";
        DebugUtils.Log("UpdateGameSpecificUserDataFileName : SaveFilePath = " + SaveFilePath + " : CGameFSM.Instance.LastLoggedInUser = " + CGameFSM.Instance.LastLoggedInUser, 9, DebugCategory.USER2);
        if ( File.Exists(SaveFilePath))
        {
            string sSaveData = File.ReadAllText(SaveFilePath);
            File.WriteAllText(SaveFilePath + "_" + CGameFSM.Instance.LastLoggedInUser, sSaveData);
            File.Delete(SaveFilePath);
        }
        else
        {
            DebugUtils.Log("UpdateGameSpecificUserDataFileName : File Doesn't Exist - SaveFilePath = " + SaveFilePath, 9, DebugCategory.USER2);
            // With no legacy file, no per-user file and no connection there is no user data to
            // load, so a logged-in local user is shown a popup once it is created.
            if (!Singleton<NetworkManager>.Instance.IsOnline && !File.Exists(SaveFilePath + "_" + CGameFSM.Instance.LastLoggedInUser))
            {
                if(LocalUserLoggedInOrNot() == true)
                    CObjectBehaviourSingleton<CUIManager>.Instance.AddPage(CUIPage.EUIPageId.GENERIC_POPUP, OnUserDataNotFoundPopUpCreated);
            }
        }
    }

    public void OnUserDataNotFoundPopUpCreated(CUIPage aPage)
    {
        CGenericPopupPage aGenericPopUpPage = aPage as CGenericPopupPage;
        // The popup tells the player to restart online, and m_ShowQuitGamePopUp is set so the quit
        // popup state is recorded.
        aGenericPopUpPage.ShowPopUp("You need to restart the game online in order to continue.", CGenericPopupPage.eMessageType.ErrorInfo, "Internet Required");
        m_ShowQuitGamePopUp = true;
        HideHintText();
        
    }

    /// <summary>
    /// Empty callback; version loading is continued by LoadMaster_PostLoad instead.
    /// </summary>
    public void PostVersionLoadCallBack()
    {
        
    }
    public void PostAbusiveDataLoadCallBack()
    {
        // Finishing the abusive data starts file downloading, which online begins with version
        // data.
        StartDownloadingFiles();
    }

    public void PostABTestDataReceived()
    {
        // A/B test data arriving leads straight to the local login check.
        CheckForLocalLogin();
    }


    public void LoadMasterTableData()
    {
    }

    public void LoadMasterTableDataCallBack()
    {

    }
    public void PostMasterTableDataLoad()
    {

    }

    /// <summary>
    /// Loads nothing itself; it goes straight on to PostFilesDownloaded.
    /// </summary>
    public void LoadMasterEconomyData()
    {

        PostFilesDownloaded();
    }


    public void PostEconomyDataLoad()
    {

    }
    //player Data related calls

    public void PostLoadUpdatedInventoryComplete()
    {
        // New users get default data created; existing users load events data first, whose
        // completion in PostLoadUpdatedEventsDataComplete loads user data, so the order is
        // inventory, events, then user data.
        if (Singleton<UserManager>.Instance.IsNewUser)
        {
            CGameSettings.GenericPopupText = "Creating new user data";
            Singleton<StorageManager>.Instance.CreateDefaultData(LoadUpdateNetworkCall.CreateUserData);
                                                                                    
        }
        else
        {
            Singleton<StorageManager>.Instance.LoadData(LoadUpdateNetworkCall.LoadUserEventsData);
        }
    }

    public void PostLoadUpdatedEventsDataComplete()
    {
        // Second step of the existing-user path: user data is loaded only after events data has
        // completed.
        Singleton<StorageManager>.Instance.LoadData(LoadUpdateNetworkCall.LoadUserData);
    }

    void SetUserDaliyObjective(JSON responseData)
    {
        // PC builds leave daily objectives untouched.
        if (CDebugSettings.Instance.RunningForPCBuild)
        {
            return;
        }

        string DOBdata = string.Empty;
        if (responseData.ContainsKey("dob2"))                                               //User objectives
        {
            // The value's text carries its surrounding quotes, which Substring(1, Length - 2)
            // drops: "\"3;0,12;1,7;2,40\"" becomes 3;0,12;1,7;2,40.
            DOBdata = responseData["dob2"].ToString();
            DOBdata = DOBdata.Substring(1, DOBdata.Length - 2); //removed ""
            if(string.IsNullOrEmpty(DOBdata))
            {
                return;
            }
            // Fields are ';'-separated: field 0 is the objective version and fields 1 to 3 are
            // "index,objectiveId" pairs; in the example, the version is 3, the indices are [0,1,2]
            // and the ids [12,7,40].
            string[] words = DOBdata.Split(';');

            List<int> dataIndex = new List<int>();
            List<int> objectiveIDBank = new List<int>();
            // Fewer than four fields, e.g. "3;0,12", leave the objectives unchanged; fields after
            // the fourth are ignored, so both arrays always hold three entries.
            if(words.Length < 4)
            {
                return;
            }
            for (int count = 0; count < words.Length; count++)
            {
                switch (count)
                {
                    case 0:
                        CUserProfileRC.Instance.UserObjectivesData.DaliyObjectiveVersion = int.Parse(words[count]);
                        break;
                    
                    case 1:case 2:case 3:
                    // int.Parse throws FormatException on a non-numeric part, and a pair without a
                    // comma makes index [1] throw IndexOutOfRangeException.
                    dataIndex.Add(int.Parse((words[count].Split(','))[0]));
                    objectiveIDBank.Add(int.Parse((words[count].Split(','))[1]));
                    break;
                }
            }
            CUserProfileRC.Instance.UserObjectivesData.SetNewDOBForUser(dataIndex.ToArray(), objectiveIDBank.ToArray());
        }
    }

    void SetUserProfile(JSON responseData)
    {
        string profileData = string.Empty;
        // All ';' and '"' characters are removed and the rest is split on ',', so fields are
        // positional: XP, wins, losses, draws, team name, FTUE status name, favourite team,
        // cards-granted flag, logo id, home favourite team, sync version, only-bats favourite
        // team. Missing trailing fields leave their values unchanged and extra ones are ignored.
        if (responseData.ContainsKey("pro2"))                                               //user profile
        {
            profileData = responseData["pro2"].ToString();
            string words1 = profileData.Replace(";", "");
            string[] words = words1.Replace("\"", "").Split(',');
            for (int count = 0; count < words.Length; count++)
            {
                DebugUtils.Log("words[" + count + "] = " + words[count], 3, DebugCategory.USER2);
                switch (count)
                {
                    case 0:
                        CUserProfileRC.Instance.RCProfileData.GameXP = int.Parse(words[count]);
                        break;
                    case 1:
                        CUserProfileRC.Instance.RCProfileData.MatchWin = int.Parse(words[count]);
                        break;
                    case 2:
                        CUserProfileRC.Instance.RCProfileData.MatchLose = int.Parse(words[count]);
                        break;
                    case 3:
                        CUserProfileRC.Instance.RCProfileData.MatchDraw = int.Parse(words[count]);
                        break;
                    case 4:
                        // An empty team name falls back to the response's uid, and to a fixed
                        // default name when that is empty too.
                        if (string.IsNullOrEmpty(words[count]))
                        {
                            string userID = (string)responseData["uid"];
                            if (string.IsNullOrEmpty(userID))
                            {
                                CUserProfileRC.Instance.RCProfileData.TeamName = "ProCricketTeam";
                            }
                            else
                                CUserProfileRC.Instance.RCProfileData.TeamName = userID;

                        }
                        else
                            CUserProfileRC.Instance.RCProfileData.TeamName = words[count];
                        break;
                    case 5:
                        // The FTUE status is stored by enum name, e.g. "Complete", and converted
                        // back with ConvertStringToEnum.
                        CUserProfileRC.Instance.RCProfileData.SetFTUEStatus(CUtilities.ConvertStringToEnum<CFTUEManager.eFTUEStatus>(words[count]));
                        break;
                    case 6:
                        CUserProfileRC.Instance.RCProfileData.SetFAVTeamID(int.Parse(words[count]));
                        break;
                    case 7:
                        // bool.Parse accepts only "True"/"False" in any case; anything else throws
                        // FormatException.
                        CUserProfileRC.Instance.RCProfileData.FTUECardsGranted = bool.Parse(words[count]);
                        break;
                    case 8:
                        int trophyID = int.Parse(words[count]);
                        // Negative logo ids are stored as 0, so -1 becomes 0 while 0 and above are
                        // kept.
                        if (trophyID >= 0)
                        {
                            CUserProfileRC.Instance.RCProfileData.TeamLogoId = trophyID;
                        }
                        else
                        {
                            CUserProfileRC.Instance.RCProfileData.TeamLogoId = 0;
                        }
                        break;
                    case 9:
                        UserHomeFavTeamsId = int.Parse(words[count]);

                        break;
                    case 10:
                        CUserProfileRC.Instance.RCProfileData.m_iSyncVersion = int.Parse(words[count]);
                        break;
                    case 11:
                        UserOnlyBatsFavTeamsId = int.Parse(words[count]);
                        // Only this positional field is also copied into PlayerPrefs.
                        PlayerPrefs.SetInt("UserOnlyBatsFavTeamsId", UserOnlyBatsFavTeamsId);
                        break;
                    default:
                        break;
                }
            }
        }
    }
    void setUserStorage(JSON responseData)
    {
        string Data = string.Empty;
        // Entries are "key,value" separated by ';', e.g. "4,10;7,2" gives {4:10, 7:2}.
        if (responseData.ContainsKey("storage2"))
        {
            Dictionary<int, int> storage = new Dictionary<int, int>();
            Data = responseData["storage2"].ToString();
            string words1 = Data;
            string[] words = words1.Replace("\"", "").Split(';');
            for (int count = 0; count < words.Length; count++)
            {
                string[] content = words[count].Replace("\"", "").Split(',');
                // Entries that do not split into exactly two parts, such as an empty one after a
                // trailing ';', are skipped; a repeated key makes Dictionary.Add throw
                // ArgumentException.
                if (content.Length == 2)
                {
                    storage.Add(int.Parse(content[0]), int.Parse(content[1]));
                }
            }
            // An empty result leaves the stored local data as it was instead of replacing it.
            if (storage != null && storage.Count > 0)
            {

                CUserProfileRC.Instance.UserObjectivesData.SetlocalStorageData(storage);
            }
        }
    }
    void setAchievement(JSON responseData)
    {
        string Data = string.Empty;
        // Same "key,value;key,value" format as storage2, with the same skipping of malformed
        // entries, duplicate-key exception and empty-result rule.
        if (responseData.ContainsKey("ach2"))
        {
            Dictionary<int, int> achevement = new Dictionary<int, int>();
            Data = responseData["ach2"].ToString();
            string words1 = Data;
            string[] words = words1.Replace("\"", "").Split(';');
            for (int count = 0; count < words.Length; count++)
            {
                string[] content = words[count].Replace("\"", "").Split(',');
                if (content.Length == 2)
                {
                    achevement.Add(int.Parse(content[0]), int.Parse(content[1]));
                }
            }
            if (achevement != null && achevement.Count > 0)
            {

                CUserProfileRC.Instance.UserObjectivesData.SetAchivmentData(achevement);
            }
        }
    }
    void setWorldTourSeasonData(JSON responseData)
    {
        string Data = string.Empty;
        // Each ';'-separated entry is "seasonId,lock,active"; e.g. "2,0,1" unlocks season 2 and
        // marks it active.
        if (responseData.ContainsKey("season"))       //wt season data
        {
            Data = responseData["season"].ToString();
            string words1 = Data;
            string[] words = words1.Replace("\"", "").Split(';');
            for (int count = 0; count < words.Length; count++)
            {
                string[] content = words[count].Replace("\"", "").Split(',');
                int iSeasonId = -1;
                int iLock = -1;
                int iActive = -1;

                for (int count1 = 0; count1 < content.Length; count1++)
                {
                    switch (count1)
                    {
                        case 0:
                            // Empty parts are skipped and leave the default -1; seasons change
                            // only when the third part is present, so an entry with just two parts
                            // has no effect.
                            if (!content[count1].Equals(string.Empty) && content[count1] != null && content[count1] != null)
                            {
                                iSeasonId = int.Parse(content[count1]);
                            }
                            break;
                        case 1:
                            if (!content[count1].Equals(string.Empty) && content[count1] != null)
                            {
                                iLock = int.Parse(content[count1]);
                            }
                            break;
                        case 2:
                            if (!content[count1].Equals(string.Empty) && content[count1] != null)
                            {
                                iActive = int.Parse(content[count1]);
                                // Nothing is applied until the current tour data exists.
                                if (m_CurrentTourData != null)
                                {
                                    foreach (CSeason tempSeason in m_CurrentTourData.Tour.m_lstOfSeason)
                                    {
                                        // With unlock-all set in debug settings, every season's
                                        // lock follows this entry's lock value regardless of its
                                        // id, and m_bActive is not changed.
                                        if (CDebugSettings.Instance.m_bUnlockAllTour)
                                            tempSeason.m_bLock = (iLock == 0);
                                        else if (tempSeason.m_iID == iSeasonId)
                                        {
                                            // Only 0 counts as unlocked or inactive, so an empty
                                            // lock part left at -1 locks the season.
                                            if (iLock == 0)
                                                tempSeason.m_bLock = false;
                                            else
                                                tempSeason.m_bLock = true;

                                            if (iActive == 0)
                                                tempSeason.m_bActive = false;
                                            else
                                                tempSeason.m_bActive = true;
                                        }
                                    }
                                }
                            }
                            break;
                    }
                }
            }
        }
    }
    void setWorldTourFixtureData(JSON responseData)
    {
        string Data = string.Empty;
        // Each ';'-separated entry is "seasonId,fixtureId,lock"; e.g. "1,4,0" unlocks fixture 4 of
        // season 1.
        if (responseData.ContainsKey("fixture"))       //worldtour fixture
        {
            Data = responseData["fixture"].ToString();
            string words1 = Data;
            string[] words = words1.Replace("\"", "").Split(';');
            for (int count = 0; count < words.Length; count++)
            {
                string[] content = words[count].Replace("\"", "").Split(',');
                int iSeasonId = -1;
                int iFixureId = -1;
                int iLock = -1;
                for (int count1 = 0; count1 < content.Length; count1++)
                {
                    switch (count1)
                    {
                        case 0:
                            if (!content[count1].Equals(string.Empty) && content[count1] != null)
                            {
                                iSeasonId = int.Parse(content[count1]);
                            }
                            break;
                        case 1:
                            if (!content[count1].Equals(string.Empty) && content[count1] != null)
                            {
                                iFixureId = int.Parse(content[count1]);
                            }
                            break;
                        case 2:
                            if (!content[count1].Equals(string.Empty) && content[count1] != null)
                            {
                                iLock = int.Parse(content[count1]);
                                foreach (CSeason tempSeason in m_CurrentTourData.Tour.m_lstOfSeason)
                                {
                                    if (tempSeason.m_iID == iSeasonId)
                                    {
                                        foreach (CFixtures tempFixture in tempSeason.m_lstOfFixtures)
                                        {
                                            // With unlock-all set in debug settings, every fixture
                                            // of the matching season follows this entry's lock
                                            // value.
                                            if (CDebugSettings.Instance.m_bUnlockAllTour)
                                                tempFixture.m_bLock = (iLock == 0);
                                            else if (tempFixture.m_iID == iFixureId)
                                            {
                                                // Here only 1 locks a fixture; any other parsed
                                                // value, 0 included, unlocks it.
                                                if (iLock == 1)
                                                    tempFixture.m_bLock = true;
                                                else
                                                    tempFixture.m_bLock = false;
                                            }
                                        }

                                        // After each entry, an unlocked season with more than one
                                        // fixture always keeps its first fixture unlocked; a
                                        // season with exactly one fixture is not changed by this
                                        // step.
                                        if (tempSeason.m_bLock == false && tempSeason.m_lstOfFixtures.Count > 1 && tempSeason.m_lstOfFixtures[0] != null)
                                        {
                                            tempSeason.m_lstOfFixtures[0].m_bLock = false;
                                        }
                                    }
                                }
                            }
                            break;
                    }
                }
            }
        }
    }
    void setWorldTourTeamData(JSON responseData)
    {
        string Data = string.Empty;
        // Each ';'-separated entry is "seasonId,fixtureId,matchId,status", applied to
        // m_WorldTourData rather than m_CurrentTourData; e.g. "1,3,12,2" sets status value 2 on
        // the team with match id 12 in fixture 3 of season 1.
        if (responseData.ContainsKey("fixtureTeam"))       //worldtour team data
        {
            Data = responseData["fixtureTeam"].ToString();
            string words1 = Data;
            string[] words = words1.Replace("\"", "").Split(';');
            for (int count = 0; count < words.Length; count++)
            {
                string[] content = words[count].Replace("\"", "").Split(',');
                int iSeasonId = -1;
                int iFixureId = -1;
                int iMatchId = -1;
                int iMatchStatus = -1;
                for (int count1 = 0; count1 < content.Length; count1++)
                {
                    switch (count1)
                    {
                        case 0:
                            if (!content[count1].Equals(string.Empty) && content[count1] != null)
                            {
                                iSeasonId = int.Parse(content[count1]);
                            }
                            break;
                        case 1:
                            if (!content[count1].Equals(string.Empty) && content[count1] != null)
                            {
                                iFixureId = int.Parse(content[count1]);
                            }
                            break;
                        case 2:
                            if (!content[count1].Equals(string.Empty) && content[count1] != null)
                            {
                                iMatchId = int.Parse(content[count1]);
                            }
                            break;
                        case 3:
                            if (!content[count1].Equals(string.Empty) && content[count1] != null)
                            {
                                DebugUtils.Log("fixture ID : " + content[count1], 0, DebugCategory.ALL);
                                iMatchStatus = int.Parse(content[count1]);

								foreach(CSeason tempDefaultSeason in m_WorldTourData.Tour.m_lstOfSeason)
								{
		                            if (tempDefaultSeason.m_iID == iSeasonId)
		                            {
		                                foreach (CFixtures tempDefaultFixture in tempDefaultSeason.m_lstOfFixtures)
		                                {
		                                    if (tempDefaultFixture.m_iID == iFixureId)
		                                    {
		                                        foreach (CWorldTourTeam tempDefaultTeam in tempDefaultFixture.m_lstOfTeam)
		                                        {
		                                            if (tempDefaultTeam.m_iMatchID == iMatchId)
		                                            {
		                                                // The integer is cast to EMatchStatus without a
		                                                // range check; C# enum casts accept any int value.
		                                                tempDefaultTeam.m_MatchStatus = (CWorldTourTeam.EMatchStatus)iMatchStatus;
		                                            }
		                                        }
		                                    }
		                                }
		                            }
								}
                            }
                            break;
                    }
                }
            }
        }
    }
    //multiplayer Data
    void setPlayerCountryLevelInfo(JSON responseData)
    {
        string Data = string.Empty;
        // The text test matches the key name anywhere in the serialized response, so ContainsKey
        // still guards the read; when the name is absent, the local value is added to the response
        // and PlayerPrefs is not written.
        if (responseData.ToString().Contains("PlayerCountryLevel_Info"))
        {
            if (responseData.ContainsKey("PlayerCountryLevel_Info"))
            {
                m_PlayerCountryLevel = (string)responseData["PlayerCountryLevel_Info"];
                PlayerPrefs.SetString("PlayerCountry", m_PlayerCountryLevel);
            }
        }
        else
        {
            responseData.Add("PlayerCountryLevel_Info", (JSON)m_PlayerCountryLevel);
            m_PlayerCountryLevel = (string)responseData["PlayerCountryLevel_Info"];
        }
    }

    void setOnlyBattingLevelInfo(JSON responseData)
    {
        string Data = string.Empty;
        if (responseData.ToString().Contains("OnlyBattingLevel_Info"))
        {
            if (responseData.ContainsKey("OnlyBattingLevel_Info"))
            {
                // The level travels as a string: a local value of 3 is written as "3" and parsed
                // back to 3 in the else branch.
                m_OnlyBattingLevel = int.Parse((string)responseData["OnlyBattingLevel_Info"]);
                PlayerPrefs.SetInt("OnlyBattingLevel", m_OnlyBattingLevel);
            }
        }
        else
        {
            responseData.Add("OnlyBattingLevel_Info", (JSON)m_OnlyBattingLevel.ToString());
            m_OnlyBattingLevel = int.Parse((string)responseData["OnlyBattingLevel_Info"]);
        }
    }

    void setOnlyBattingInfo(JSON responseData)
    {
        string Data = string.Empty;
        // Same read-or-fill pattern as the level: the purchase value is parsed from its string and
        // mirrored into PlayerPrefs only when the server supplied it.
        if (responseData.ToString().Contains("OnlyBatting_Info"))
        {
            if (responseData.ContainsKey("OnlyBatting_Info"))
            {
                m_IsOnlyBattingPurchased = int.Parse((string)responseData["OnlyBatting_Info"]);
                PlayerPrefs.SetInt("OnlyBatting_mode", m_IsOnlyBattingPurchased);
            }
        }
        else
        {
            responseData.Add("OnlyBatting_Info", (JSON)m_IsOnlyBattingPurchased.ToString());
            m_IsOnlyBattingPurchased = int.Parse((string)responseData["OnlyBatting_Info"]);
        }
    }

    void setRemoveAdInfo(JSON responseData)
    {
        string Data = string.Empty;
        // Same read-or-fill pattern for the remove-ads value, which is stored under remove_ads
        // when the server supplies it.
        if (responseData.ToString().Contains("RemoveAds_Info"))
        {
            if (responseData.ContainsKey("RemoveAds_Info"))
            {
                m_IsRemoveAdPurchased = int.Parse((string)responseData["RemoveAds_Info"]);
                PlayerPrefs.SetInt("remove_ads", m_IsRemoveAdPurchased);
            }
        }
        else
        {
            responseData.Add("RemoveAds_Info", (JSON)m_IsRemoveAdPurchased.ToString());
            m_IsRemoveAdPurchased = int.Parse((string)responseData["RemoveAds_Info"]);
        }
    }

	void setMultiplayerLeagueMatchCount(JSON responseData){
		string Data=string.Empty;
		// The count is kept encoded: server values are decoded into CMultiplayerPage.matchCount
		// and stored in PlayerPrefs in encoded form.
		if(responseData.ToString().Contains("matchCount"))
		{
            if (responseData.ContainsKey("matchCount"))
            {
                CMultiplayerPage.matchCount = CMultiplayerPage.getDecodedInt ((string)responseData ["matchCount"]);
                PlayerPrefs.SetString("matchCount",CMultiplayerPage.getEncodedInt(CMultiplayerPage.matchCount));
            }
		}
		else
		{
            // When the server has no count, the saved encoded value, or the encoding of 0 when
            // none is saved, is added to the response and decoded, then the count update is queued
            // and a sync of the user data is started.
            responseData.Add("matchCount",(JSON)PlayerPrefs.GetString("matchCount",CMultiplayerPage.getEncodedInt(0)));
            CMultiplayerPage.matchCount = CMultiplayerPage.getDecodedInt ((string)responseData ["matchCount"]);
            Singleton<StorageManager>.Instance.UpdateGameCollection(LoadUpdateNetworkCall.UpdateUserMultiplayerMatchCount, true);
   
            Singleton<StorageManager>.Instance.StartSyncToServer(Singleton<StorageManager>.Instance.ReadFromUserData());
		}
	}

}
