/*
 * Holds game-flow helpers for the state machine. They classify where the ball reached the
 * wicketkeeper, store the nets setup, score World Tour fixtures and unlock fixtures and seasons,
 * run asset bundle downloads through to building player and team data, and route the first-time
 * user experience. World Tour results go from SetWorldTourMatchData into fixture point totals.
 * Once every team in a fixture has a result, they go on to
 * CheckForFixtureWinOrLooseAndFixtureOrSeasonUnlock, and each scored result is saved through
 * m_CurrentTourData.saveWorldTourData. PostFilesDownloaded flags and starts the essential bundles,
 * AllEssAssetBundleDownloaded either finishes on a PC build or flags and starts the other bundles,
 * and AllOtherAssetBundleDownloaded clears both flags and checks for a stored login. FTUE progress
 * lives in CUserProfileRC and a PlayerPrefs flag: CheckForFTUE normalises it, and
 * CheckForFTUEStatus sets the FTUEManager state and picks the next screen.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Linq;
using System.Xml.Serialization;
using System.Text;

public partial class CGameFSM : CFSM
{
    /// <summary>
    /// This method will be called from animation event
    /// </summary>
    internal void OnWicketkeeperRunState()
    {
        float spinAngle = 0.0f;
        Vector2 BatHitDir = Vector2.zero;

        // Vector3.Angle returns 0 to 180 degrees between the two positions taken as vectors from
        // the world origin, not an angle seen from the stumps; this value alone picks the front,
        // back or side group below.
        spinAngle = Vector3.Angle(CObjectBehaviourSingleton<CStumpsModuleHandler>.Instance.StrikerStumps.transform.position,
                                            ModuleHandler.GetFieldingAIData().CollisionPoint);

        // When the bat touched the ball, the x and y of the bat-hit direction are used as they
        // come, without normalising; otherwise the direction comes from the collision point below.
        if (CGameSettings.m_bBallHit)
        {
            BatHitDir = new Vector2(ModuleHandler.GetBallBatHitdata().m_vecDirection.x, ModuleHandler.GetBallBatHitdata().m_vecDirection.y);
        }
        else
        {
            // The collision point is normalised, so its x and z are parts of a unit vector and
            // each lies between -1 and 1; y is dropped and z fills the Vector2's y slot.
            Vector3 CollisionDir = new Vector3();
            CollisionDir = ModuleHandler.GetFieldingAIData().CollisionPoint;
            CollisionDir.Normalize();
            BatHitDir = new Vector2(CollisionDir.x, CollisionDir.z);
        }

        DebugUtils.Log("~~~~~~~~~ aAngle : " + spinAngle + " Position : " + BatHitDir.x + "," + BatHitDir.y,
            0, DebugCategory.ALL);
        // Angles of 125 or more give a front area and 45 or less a back area, split left or right
        // by the sign of x, with x of exactly 0 counting as right. Example: angle 130 with x -0.3
        // gives FrontLeftArea; angle 40 with x 0.2 gives BackRightArea.
        if (spinAngle >= 125.0f)
        {
            if (BatHitDir.x < 0)
            {
                CGameSettings.m_eWKBallHitArea = CGameSettings.EWKBallHitArea.FrontLeftArea;
            }
            else
            {
                CGameSettings.m_eWKBallHitArea = CGameSettings.EWKBallHitArea.FrontRightArea;
            }
        }
        else if (spinAngle <= 45.0f)
        {
            if (BatHitDir.x < 0)
            {
                CGameSettings.m_eWKBallHitArea = CGameSettings.EWKBallHitArea.BackLeftArea;
            }
            else
            {
                CGameSettings.m_eWKBallHitArea = CGameSettings.EWKBallHitArea.BackRightArea;
            }
        }
        else
        {
            // Between 45 and 125 degrees only x from 0.5 to 1 inclusive counts as the right side;
            // any other x, including 0.3, negatives or a bat direction x above 1, gives
            // LeftSideArea. Example: angle 90 with x 0.7 gives RightSideArea.
            if (BatHitDir.x >= 0.5f && BatHitDir.x <= 1)
            {
                CGameSettings.m_eWKBallHitArea = CGameSettings.EWKBallHitArea.RightSideArea;
            }
            else
            {
                CGameSettings.m_eWKBallHitArea = CGameSettings.EWKBallHitArea.LeftSideArea;
            }
        }

        // The hit area is written to CGameSettings before the keeper changes state, so it is
        // already set when the running state is entered.
        CObjectBehaviourSingleton<CWicketKeeperModuleHandler>.Instance.ChangeStateTo(CWicketKeeperState.EStateEvents.WicketKeeperRunningState);
    }

	/// <summary>
	/// Sets the nets data.
	/// </summary>
	/// <param name="aBatsmanHand">A batsman hand.</param>
	/// <param name="aBatsmanTier">A batsman tier.</param>
	/// <param name="aBowlerHand">A bowler hand.</param>
	/// <param name="aBowlerTier">A bowler tier.</param>
	/// <param name="aBowlerType">A bowler type.</param>
	public void SetNetsData(CPlayerModel.EPlayerHandness aBatsmanHand,CIGModelPlayer.EPlayerTier aBatsmanTier,CPlayerModel.EPlayerHandness aBowlerHand,CIGModelPlayer.EPlayerTier aBowlerTier,CIGModelPlayer.EBowlerType aBowlerType)
	{
		// Only stores the five values; of these, GetBowlerModelForNets reads just
		// m_NetsBowlerType.
		m_NetsBowlerHanded = aBowlerHand;
		m_NetsBowlerTier = aBowlerTier;
		m_NetsBowlerType = aBowlerType;

		m_NetsBatsmanHanded = aBatsmanHand;
		m_NetsBatsmanTier = aBatsmanTier;
		return;
	}

	/// <summary>
	/// Gets the bowler model for nets.
	/// </summary>
	/// <returns>The bowler model for nets.</returns>
	public CIGModelPlayer GetBowlerModelForNets()
	{
		CIGModelPlayer lBowler = null;
		// Picks the first bowler of the stored type from PlayerData; a bowler type with no case
		// here leaves lBowler null, and null is returned.
		switch(m_NetsBowlerType)
		{
		case CIGModelPlayer.EBowlerType.Fast:
			lBowler = Instance.PlayerData.GetFirstFastBowler();
			break;
			
		case CIGModelPlayer.EBowlerType.Medium:
			lBowler = Instance.PlayerData.GetFirstMediumFastBowler();
			break;
			
		case CIGModelPlayer.EBowlerType.LegSpin:
			lBowler = Instance.PlayerData.GetFirstLegSpinBowler();
			break;
			
		case CIGModelPlayer.EBowlerType.OffSpin:
			lBowler = Instance.PlayerData.GetFirstOffSpinBowler();
			break;	
		}
		return lBowler;
	}

	/// <summary>
	/// This method will reset the season Result
	/// </summary>
	public void ResetSeason()
	{
		// Every fixture of the ongoing season has each team set back to NotPlayed and its user
		// points zeroed. This walks OnGoingSeason, so it has to run before that reference is
		// cleared below.
		foreach(CFixtures itFixture in m_CurrentTourData.Tour.OnGoingSeason.m_lstOfFixtures)
		{
			foreach(CWorldTourTeam itWorldTourTeam in itFixture.m_lstOfTeam)
			{
				itWorldTourTeam.m_MatchStatus = CWorldTourTeam.EMatchStatus.NotPlayed;
			}
			
			itFixture.UserPointForFixture = 0;
		}
		
		// With OnGoingSeason null, SetWorldTourMatchData only logs that the season is null and
		// scores nothing.
		m_CurrentTourData.Tour.OnGoingSeason = null;
		
		// The profile update and the save both run after the reset, so they see the cleared
		// statuses and points.
		UpdateProCricketUserProfile();
		m_CurrentTourData.saveWorldTourData();
	}

    /// <summary>
    /// Resets only the fixture returned by GetCurrentPlayingFixture and leaves the season in place;
    /// the profile update, UpdateWorldTourData and the save run even when no fixture is found.
    /// </summary>
    public void ResetCurrentFixture()
    {
        CFixtures lCurrentFixture = GetCurrentPlayingFixture();
        if (lCurrentFixture != null)
        {
            foreach (CWorldTourTeam itTeam in lCurrentFixture.m_lstOfTeam)
            {
                itTeam.m_MatchStatus = CWorldTourTeam.EMatchStatus.NotPlayed;
            }
            lCurrentFixture.UserPointForFixture = 0;
            lCurrentFixture = null;
        }

        UpdateProCricketUserProfile();
        UpdateWorldTourData();
        m_CurrentTourData.saveWorldTourData();
    }

    /// <summary>
    /// This method will get called from the state in which world tour match ends.
    /// Here all the internal data will be updated and will check for fixture unlock and season unlock
    /// </summary>
    /// <param name="a_userData"></param>
    /// <param name="a_oppentmatchdata"></param>
    public void SetWorldTourMatchData(CMatchDataVO a_userData, CMatchDataVO a_oppentmatchdata, CWorldTourTeam.EMatchStatus a_result)
    {
        // Results outside World Tour mode are ignored without a log; in World Tour mode, a missing
        // season, fixture or team list is only logged and nothing is saved.
        if (CurrentGameMode == CGameFSM.EGameMode.WorldTour)
        {
            if (m_CurrentTourData.Tour.OnGoingSeason != null)
            {
                CFixtures lFixtureCompleted = m_CurrentTourData.Tour.OnGoingSeason.OnGoingFixture;

                if (lFixtureCompleted != null)
                {

                    if (lFixtureCompleted.m_lstOfTeam != null)
                    {
                        foreach (CWorldTourTeam itTeam in lFixtureCompleted.m_lstOfTeam)
                        {
                            // Only the entry whose m_iMatchID equals the current MatchID is
                            // scored, and the loop breaks after it, so at most one team entry
                            // changes per call.
                            if (itTeam.m_iMatchID == MatchID)
                            {
                                // A first result counts the match as played and adds points: 2 for
                                // WIN, 1 for DRAW, none for LOSE or any other status, with the
                                // matching win or draw counter raised. Example: a first DRAW adds
                                // 1 point and increments m_MatchDrawn.
                                if (itTeam.m_MatchStatus == CWorldTourTeam.EMatchStatus.NotPlayed)
                                {
                                    lFixtureCompleted.m_MatchPlayed++;

                                    itTeam.m_MatchStatus = a_result;
                                    if (itTeam.m_MatchStatus == CWorldTourTeam.EMatchStatus.WIN)
                                    {
                                        lFixtureCompleted.UserPointForFixture += 2;
                                        lFixtureCompleted.m_MatchWon++;
                                    }
                                    else if (itTeam.m_MatchStatus == CWorldTourTeam.EMatchStatus.DRAW)
                                    {
                                        lFixtureCompleted.UserPointForFixture += 1;
                                        lFixtureCompleted.m_MatchDrawn++;
                                    }

                                }
                                else
                                {
                                    // A replay of an already played match can only improve the
                                    // stored result and adds the point difference: LOSE to WIN
                                    // adds 2, DRAW to WIN or LOSE to DRAW adds 1. An equal or
                                    // worse result changes nothing, and the played, won and drawn
                                    // counters are never touched on replays.
                                    Debug.Log(a_result.ToString() + " : " + itTeam.m_MatchStatus.ToString());
                                    if (a_result == CWorldTourTeam.EMatchStatus.WIN && itTeam.m_MatchStatus == CWorldTourTeam.EMatchStatus.LOSE)
                                    {
                                        lFixtureCompleted.UserPointForFixture += 2;
                                        itTeam.m_MatchStatus = a_result;
                                    }
                                    else if ((a_result == CWorldTourTeam.EMatchStatus.WIN && itTeam.m_MatchStatus == CWorldTourTeam.EMatchStatus.DRAW) ||
                                        (a_result == CWorldTourTeam.EMatchStatus.DRAW && itTeam.m_MatchStatus == CWorldTourTeam.EMatchStatus.LOSE))
                                    {
                                        lFixtureCompleted.UserPointForFixture += 1;
                                        itTeam.m_MatchStatus = a_result;
                                    }
                                }

                                break;
                            }
                        }

                        // Check for fixture win or loss
                        if (lFixtureCompleted.m_MatchPlayed == lFixtureCompleted.m_lstOfTeam.Count)
                        {
                            CheckForFixtureWinOrLooseAndFixtureOrSeasonUnlock(lFixtureCompleted);
                        }
                        UpdateWorldTourData();
                        m_CurrentTourData.saveWorldTourData();
                    }
                    else
                    {
                        DebugUtils.Log("Team is NULL", 0, DebugCategory.ALL);
                    }
                }
                else
                {
                    DebugUtils.Log("Fixture is NULL", 0, DebugCategory.ALL);
                }
            }
            else
            {
                DebugUtils.Log("Season is NULL", 0, DebugCategory.ALL);
            }
        }
    }

    /// <summary>
    /// Checks for fixture win or loose and fixture or season unlock.
    /// </summary>
    /// <param name="a_FixtureCompleted">A fixture completed.</param>
    private void CheckForFixtureWinOrLooseAndFixtureOrSeasonUnlock(CFixtures a_FixtureCompleted)
    {
        // Cleared first so the flag reports only a season unlocked by this call.
        m_IsNewSeasonUnlocked = false;

        //Checking win
        if (a_FixtureCompleted.m_iUserPointForFixture >= a_FixtureCompleted.m_iMinimumPoints)
        {
			if(!a_FixtureCompleted.m_bCompleted)
			{
				a_FixtureCompleted.m_bJustCompletedResult = CFixtures.EFixtureCompletedStatus.WIN;
				a_FixtureCompleted.m_bCompleted = true;
				
				Singleton<CRewardSystem>.Instance.GetRewardWorldTourSeries();
			}
			else
			{
				a_FixtureCompleted.m_bJustCompletedResult = CFixtures.EFixtureCompletedStatus.NONE;
			}

            // Fixture IDs are matched only among the ongoing season's fixtures, and every fixture
            // with a matching ID is unlocked; this runs on every winning pass, not only the first.
            foreach (int itFixtureID in a_FixtureCompleted.m_lstOfFixturesUnlock)
            {
                foreach (CFixtures itFixture in m_CurrentTourData.Tour.OnGoingSeason.m_lstOfFixtures)
                {
                    if (itFixture.m_iID == itFixtureID)
                    {
                        itFixture.m_bLock = false;
                    }
                }
            }

            // Seasons are searched across the whole tour. Only a season that is still locked gets
            // unlocked, sets m_IsNewSeasonUnlocked and has its first fixture unlocked, so an
            // already open season does not raise the flag again.
            foreach (int itSeasonID in a_FixtureCompleted.m_lstOfSeasonUnlock)
            {
                foreach (CSeason itSeason in m_CurrentTourData.Tour.m_lstOfSeason)
                {
                    if (itSeason.m_iID == itSeasonID)
                    {
                        if (itSeason.m_bLock)
                        {
                            itSeason.m_bLock = false;
                            m_IsNewSeasonUnlocked = true;

                            if (itSeason.m_lstOfFixtures != null)
                            {
                                if (itSeason.m_lstOfFixtures[0] != null)
                                {
                                    itSeason.m_lstOfFixtures[0].m_bLock = false;
                                }
                            }
                        }
                    }
                }
            }
        }
        else // loose
        {
            // Below the minimum only the just-completed result is set; m_bCompleted, unlocks and
            // rewards stay as they are, so a fixture won earlier stays completed.
            a_FixtureCompleted.m_bJustCompletedResult = CFixtures.EFixtureCompletedStatus.LOOSE;
        }
    }

    /// <summary>
    /// This method will change the state to main menu
    /// </summary>
    public void AchievementsPageNext()
    {
        PlayScreenTransitionSound();

        p_SoundManagerInstance.PlaySound(SoundType.sfx_cricket_procricket_button_press1_03, 1.0f, 1.0f);

        ChangeStateToMainMenu();
    }

    /// <summary>
    /// Navigates back to the main menu or the profile, depending on the previous state.
    /// </summary>
    public void AchievementsPageBack()
    {
        PlayScreenTransitionSound();

        p_SoundManagerInstance.PlaySound(SoundType.sfx_cricket_procricket_button_press1_03, 1.0f, 1.0f);

        // Only the main menu and profile are handled; from any other previous state the sounds
        // play and no transition happens.
        if (PreviousState.m_stateEvent == CGameState.StateEvents.MAINMENU_STATE)
        {
            ChangeStateToMainMenu();
        }
        else if (PreviousState.m_stateEvent == CGameState.StateEvents.PROFILE_STATE)
        {
            TransitionTo(CGameState.StateEvents.PROFILE_STATE);
        }
    }

    /// <summary>
    /// This method will do some housekeeping and show the popup of objectives completed after you complete a match
    /// </summary>
    internal void ShowObjectives(List<LORROTEC.Tuple<bool, CObjectiveNode>> aLstOfCompletedObjectiveToShow)
    {
        // A fresh list takes the caller's entries, so later changes to the caller's list do not
        // reach the popup. The field carries them to OnObjectivePopupPageCreated, which is handed
        // to AddPage as the page callback.
        m_LstOfCompletedObjectiveToShow = new List<LORROTEC.Tuple<bool, CObjectiveNode>>();
        m_LstOfCompletedObjectiveToShow.AddRange(aLstOfCompletedObjectiveToShow);

        CObjectBehaviourSingleton<CUIManager>.Instance.AddPage(CUIPage.EUIPageId.OBJECTIVE_POPUP_PAGE, OnObjectivePopupPageCreated);
    }

    private void OnObjectivePopupPageCreated(CUIPage page)
    {
        ((page as CObjectivePopUpPage)).ShowCompletedObjectives(m_LstOfCompletedObjectiveToShow);

        // The list is cleared right after ShowCompletedObjectives returns, leaving the field empty
        // until the next ShowObjectives call.
        m_LstOfCompletedObjectiveToShow.Clear();
    }

    /// <summary>
    /// This method will be called when player clicks next on Fill your team name page
    /// </summary>
    /// <param name="a_TeamName"></param>
    public void NameYourTeamNext(string a_TeamName)
    {
        p_SoundManagerInstance.PlaySound(SoundType.sfx_cricket_procricket_button_press1_03, 1.0f, 1.0f);

        PlayScreenTransitionSound();

        TransitionTo(CGameState.StateEvents.WORLD_TOUR_MAIN_MAP_STATE);
    }

    /// <summary>
    /// This method will be called when player clicks back on Fill your team name page
    /// </summary>
    public void NameYourTeamBack()
    {
        p_SoundManagerInstance.PlaySound(SoundType.sfx_cricket_procricket_button_press1_03, 1.0f, 1.0f);

        PlayScreenTransitionSound();
        // After the sounds, control goes to CheckIfLoggedInOrNot instead of a fixed state, so the
        // next screen depends on that check.
        CheckIfLoggedInOrNot();
    }

    public void DataDownloaded()
    {
        m_DataDownloaded = true;

    }

    public void AllOtherAssetBundleDownloaded()
    {
        DebugUtils.Log("All Other Asset Bundles Downloaded", 4, DebugCategory.ALL);
        // Both download flags are cleared here as the end of the chain begun by
        // PostFilesDownloaded and AllEssAssetBundleDownloaded, and the progress popup they showed
        // is removed before the stored-login check.
        Singleton<AssetBundleManager>.Instance.DownloadingOtherAssetbundles = false;
        Singleton<AssetBundleManager>.Instance.DowloadingEssentialAssetBundles = false;
        CObjectBehaviourSingleton<CUIManager>.Instance.RemovePage(CUIPage.EUIPageId.ASSET_BUNDLE_DOWNLOAD_POPUP);
        CheckForLocalLogin();

    }
    public void AllEssAssetBundleDownloaded()
    {
        // On a PC build only the essential bundles are loaded: postLoading runs, the essential
        // flag is cleared and the popup closes. On other builds the other bundles are flagged and
        // loaded, and the essential flag stays set until AllOtherAssetBundleDownloaded clears it.
        if (CDebugSettings.Instance.RunningForPCBuild)
        {
            postLoading();
            Singleton<AssetBundleManager>.Instance.DowloadingEssentialAssetBundles = false;
            CObjectBehaviourSingleton<CUIManager>.Instance.RemovePage(CUIPage.EUIPageId.ASSET_BUNDLE_DOWNLOAD_POPUP);
        }
        else
        {
            Singleton<AssetBundleManager>.Instance.DownloadingOtherAssetbundles = true;
            Singleton<AssetBundleManager>.Instance.LoadOtherAssetBundle();
        }


    }
    /// <summary>
    /// This method will enable the file downlaod.
    /// </summary>
    public void LoadEssAssetBundle()
    {
        // Starts the download chain by handing over to PostFilesDownloaded.
        PostFilesDownloaded();
    }
    /// <summary>
    /// This method will call post files downloaded.
    /// </summary>
    public void PostFilesDownloaded()
    {
        // The essential flag and the progress popup are set up before loading starts, so both are
        // in place while the bundles load.
        Singleton<AssetBundleManager>.Instance.DowloadingEssentialAssetBundles = true;
        CObjectBehaviourSingleton<CUIManager>.Instance.AddPage(CUIPage.EUIPageId.ASSET_BUNDLE_DOWNLOAD_POPUP, null);
        Singleton<AssetBundleManager>.Instance.LoadEssAssetBundle();
    }

    /// <summary>
    /// Sets all the player and team data.
    /// </summary>
    public void setAllPlayerAndTeamData()
    {

        // The player manager and its list are created on first use and otherwise reused. The list
        // is emptied so a repeated call rebuilds it rather than adding duplicates.
        if (m_PlayerData == null)
        {
            m_PlayerData = new CIGPlayerManagement();
        }

        if (m_PlayerData.ListOfPlayers == null)
        {
            m_PlayerData.ListOfPlayers = new List<CIGModelPlayer>();
        }
        else
        {
            m_PlayerData.ListOfPlayers.Clear();
        }

        // All player rows are fetched with no card filter; the -1 arguments are passed as they
        // are.
        List<CPlayerData> lListOfPlayerData = Singleton<CMasterTables>.Instance.GetPlayerDataList(CUserInventory.CardFilter.None, -1, -1, -1, -1);

        // Team rosters are rebuilt from scratch: every team's ID list is emptied, then each player
        // is added to the first team whose ID equals its m_TeamId. A player whose team ID matches
        // no team is in no roster but still gets a model in the loop below.
        if (m_TeamData != null)
        {
            foreach (CIGTeam itTeam in m_TeamData.m_lstOfTeams)
            {
                itTeam.m_lstOfIDPlayer.Clear();
            }

            foreach (CPlayerData itPlayerData in lListOfPlayerData)
            {
                foreach (CIGTeam itTeam in m_TeamData.m_lstOfTeams)
                {
                    if (itTeam.m_iID == itPlayerData.m_TeamId)
                    {
                        // The player ID is given both to the constructor and to m_iID.
                        CTeamPlayer lTeamPlayer = new CTeamPlayer(itPlayerData.m_Id);
                        lTeamPlayer.m_iID = itPlayerData.m_Id;

                        if (itTeam.m_lstOfIDPlayer == null)
                        {
                            itTeam.m_lstOfIDPlayer = new List<CTeamPlayer>();
                        }
                        itTeam.m_lstOfIDPlayer.Add(lTeamPlayer);
                        break;
                    }
                }
            }
        }

        foreach (CPlayerData itPlayerData in lListOfPlayerData)
        {
            // This lookup is skipped when m_TeamData is null, as in the roster step above. Only
            // players whose team is International are marked as part of the catalog; an unknown
            // team gives false.
            CIGTeam lCurrenntTeam = (m_TeamData != null) ? m_TeamData.GetTeamByID(itPlayerData.m_TeamId) : null;
            if (lCurrenntTeam != null && lCurrenntTeam != null && lCurrenntTeam.m_ModeType == CIGTeam.ETeamModeType.International)
            {
                itPlayerData.IsPartOfCatalog = true;
            }
            else
            {
                itPlayerData.IsPartOfCatalog = false;
            }

            // Models are added in the order GetPlayerDataList returned them, after IsPartOfCatalog
            // has been set on the source row.
            m_PlayerData.ListOfPlayers.Add(setPlayerAtturibute(itPlayerData));
        }
    }

    /// <summary>
    /// This method will be called when all Content are loaded.
    /// </summary>
    public void AllAssetBundleDownloaded()
    {
        // Player and team data are rebuilt before the login branch, so both paths start from fresh
        // lists.
        setAllPlayerAndTeamData();

        // Logged-in users continue through PostAllAssetBundlesDownloaded; otherwise the
        // ALL_USER_DATA_RETRIVED event is raised straight away.
        if (Singleton<UserManager>.Instance.IsLoggedin)
        {
            PostAllAssetBundlesDownloaded();
        }
        else
        {
            Singleton<EventManager>.Instance.TriggerEvent(EventManager.eGameEvents.ALL_USER_DATA_RETRIVED);
        }

        CObjectBehaviourSingleton<CUIManager>.Instance.RemovePage(CUIPage.EUIPageId.ASSET_BUNDLE_DOWNLOAD_POPUP);

        // PC builds pass m_PlayerIconsPC to the bundle manager; other builds save VersionData
        // under the "VersionData" key, and only when an instance exists.
        if (CDebugSettings.Instance.RunningForPCBuild)
        {
            Singleton<AssetBundleManager>.Instance.SetPlayerIconsPC(m_PlayerIconsPC);
        }
        else
        {
          if (VersionData.Instance != null)
          {
            SerializedSave.Save<VersionData>("VersionData", VersionData.Instance);
          }          
        }
    }

    /// <summary>
    /// This method will set the player attribute
    /// </summary>
    /// <param name="a_Data">A data.</param>
    public CIGModelPlayer setPlayerAtturibute(CPlayerData a_Data)
    {
        // Builds a new model on every call. The integer columns are cast straight to enums, and in
        // C# such a cast keeps a number with no matching enum member as it is instead of failing.
        CIGModelPlayer m_PlayerInfo = new CIGModelPlayer();

        m_PlayerInfo.m_iID = a_Data.m_Id;
        m_PlayerInfo.m_strPlayerName = a_Data.m_PlayerName;

        m_PlayerInfo.PlayerModelDetail.m_PlayerHeadType = (CPlayerModel.EPlayerHeads)a_Data.m_HeadModel;
        m_PlayerInfo.PlayerModelDetail.m_PlayerHairStyle = (CPlayerModel.EPlayerHairStyle)a_Data.m_HairModel;
        m_PlayerInfo.PlayerModelDetail.m_PlayerBeardStyle = (CPlayerModel.EPlayerBeardStyle)a_Data.m_BeardModel;
        m_PlayerInfo.PlayerModelDetail.m_PlayerBat = (CPlayerModel.EPlayerBat)a_Data.m_BatModel;
        m_PlayerInfo.PlayerModelDetail.m_PlayerBody = (CPlayerModel.EPlayerBody)a_Data.m_BodyModel;
        m_PlayerInfo.PlayerModelDetail.m_PlayerGloves = (CPlayerModel.EPlayerGloves)a_Data.m_GlovesModel;
        m_PlayerInfo.PlayerModelDetail.m_PlayerPad = (CPlayerModel.EPlayerPad)a_Data.m_PadModel;
        m_PlayerInfo.PlayerModelDetail.m_PlayerShoe = (CPlayerModel.EPlayerShoe)a_Data.m_ShoeModel;
        m_PlayerInfo.PlayerModelDetail.m_PlayerLogo = (CPlayerModel.EPlayerLogo)a_Data.m_LogoModel;
        m_PlayerInfo.PlayerModelDetail.m_PlayerProgression = (CPlayerModel.EPlayerProgression)a_Data.m_ProgressionModel;

        m_PlayerInfo.PlayerModelDetail.m_PlayerHelmet = (CPlayerModel.EPlayerHelment)a_Data.m_HelmetModel;
        m_PlayerInfo.PlayerModelDetail.m_PlayerGoggles = (CPlayerModel.EPlayerGoggles)a_Data.m_GogglesModel;
        m_PlayerInfo.PlayerModelDetail.m_PlayerCap = (CPlayerModel.EPlayerCap)a_Data.m_CapModel;

        //Setting Batting Attribute
        m_PlayerInfo.PlayerBatting.Power = a_Data.m_BattingPower;
        m_PlayerInfo.PlayerBatting.PowerFactor = a_Data.m_BattingPowerFactor;
        m_PlayerInfo.PlayerBatting.Ability = a_Data.m_BattingAbility;
        m_PlayerInfo.PlayerBatting.AbilityFactor = a_Data.m_BattingAbilityFactor;
        m_PlayerInfo.PlayerBatting.Elevation = a_Data.m_BattingElevation;
        m_PlayerInfo.PlayerBatting.ElevationFactor = a_Data.m_BattingElevationFactor;
        m_PlayerInfo.PlayerBatting.Accuracy = a_Data.m_BattingAccuracy;
        m_PlayerInfo.PlayerBatting.AccuracyFactor = a_Data.m_BattingAccuracyFactor;

        //Setting Bowling Attribute
        m_PlayerInfo.PlayerBowling.Speed = a_Data.m_BowlingPower;
        // As with Speed on the line above, the bowling speed factor is filled from the row's
        // bowling power factor column.
        m_PlayerInfo.PlayerBowling.SpeedFactor = a_Data.m_BowlingPowerFactor;
        m_PlayerInfo.PlayerBowling.Accuracy = a_Data.m_BowlingAccuracy;
        m_PlayerInfo.PlayerBowling.AccuracyFactor = a_Data.m_BowlingAccuracyFactor;
        m_PlayerInfo.PlayerBowling.Ability = a_Data.m_BowlingAbility;
        m_PlayerInfo.PlayerBowling.AbilityFactor = a_Data.m_BowlingAbilityFactor;

        //Setting Fieldings Attribute
        m_PlayerInfo.PlayerFielding.Catching = a_Data.m_FieldingCatching;
        m_PlayerInfo.PlayerFielding.CatchingFactor = a_Data.m_FieldingCatchingFactor;
        m_PlayerInfo.PlayerFielding.Dexterity = a_Data.m_FieldingDexterity;
        m_PlayerInfo.PlayerFielding.DexterityFactor = a_Data.m_FieldingDexterityFactor;
        m_PlayerInfo.PlayerFielding.RunningSpeed = a_Data.m_FieldingRunningSpeed;
        m_PlayerInfo.PlayerFielding.RunningSpeedFactor = a_Data.m_FieldingRunningSpeedFactor;
        m_PlayerInfo.PlayerFielding.Throwing = a_Data.m_FieldingThrowing;
        m_PlayerInfo.PlayerFielding.ThrowingFactor = a_Data.m_FieldingThrowingFactor;

        m_PlayerInfo.BattingLevelType = (CIGModelPlayer.EPlayerLevel)a_Data.p_CurrentBattingLevel;
        m_PlayerInfo.BowlingLevelType = (CIGModelPlayer.EPlayerLevel)a_Data.p_CurrentBowlingLevel;

        m_PlayerInfo.WCBattingLevelType = (CIGModelPlayer.EPlayerLevel)a_Data.m_WCBattingLevel;
        m_PlayerInfo.WCBowlingLevelType = (CIGModelPlayer.EPlayerLevel)a_Data.m_WCBowlingLevel;

        m_PlayerInfo.m_PlayerType = (CIGModelPlayer.EPlayerType)a_Data.m_PlayerType;

        // Batting hand and bowling hand both come from the single m_PlayerHand column.
        m_PlayerInfo.PlayerModelDetail.BattingHand = (CPlayerModel.EPlayerHandness)a_Data.m_PlayerHand;
        m_PlayerInfo.PlayerModelDetail.BowlingHand = (CPlayerModel.EPlayerHandness)a_Data.m_PlayerHand;

        m_PlayerInfo.PlayerBowlerType = (CIGModelPlayer.EBowlerType)a_Data.m_PlayerBowlerType;

        return m_PlayerInfo;
    }


    #region FTUE
    /// <summary>
    /// Looks up the CFTUEManager through CGameManager on first read and caches it in
    /// m_FTUEManagerInstance; while the lookup returns null, it is repeated on each read.
    /// </summary>
    public CFTUEManager FTUEManager
    {
        get { return m_FTUEManagerInstance ?? (m_FTUEManagerInstance = CGameManager.GetInstance<CFTUEManager>()); }
    }

    /// <summary>
    /// This method check for ftue.
    /// </summary>
    /// <param name="a_ShouldSaveToFile">If set to <c>true</c> a should save to file.</param>
    private void CheckForFTUE(bool a_ShouldSaveToFile = true)
    {
        // Debug settings run first. resetFTUE moves the stored status to FTUEResetPoint, then
        // skipFTUE overrides it with Complete, so skip wins when both are on. Both of these saves
        // pass true whatever a_ShouldSaveToFile is.
        if (CDebugSettings.Instance.resetFTUE)
        {
            CUserProfileRC.Instance.SetFTUEStatus(CDebugSettings.Instance.FTUEResetPoint, true);
        }

        if (CDebugSettings.Instance.skipFTUE)
        {
            CUserProfileRC.Instance.SetFTUEStatus(CFTUEManager.eFTUEStatus.Complete, true);
        }

        // The PlayerPrefs flag outlives the profile status. A status in the opening part (Start
        // through QuickMatchResult) with the flag at 1 jumps to MainMenuWorldCupMatch, and any
        // later status sets the flag to 1. Example: a stored Batting status with the flag at 1
        // becomes MainMenuWorldCupMatch.
        if ((CUserProfileRC.Instance.GetFTUEStatus() == CFTUEManager.eFTUEStatus.Start) ||
            (CUserProfileRC.Instance.GetFTUEStatus() == CFTUEManager.eFTUEStatus.Splash) ||
            (CUserProfileRC.Instance.GetFTUEStatus() == CFTUEManager.eFTUEStatus.Batting) ||
            (CUserProfileRC.Instance.GetFTUEStatus() == CFTUEManager.eFTUEStatus.Bowling) ||
            (CUserProfileRC.Instance.GetFTUEStatus() == CFTUEManager.eFTUEStatus.QuickMatchResult)
            )
        {
            if (PlayerPrefs.GetInt("ftueFirstPartComplete", 0) == 1)
            {
                CUserProfileRC.Instance.SetFTUEStatus(CFTUEManager.eFTUEStatus.MainMenuWorldCupMatch, a_ShouldSaveToFile);
            }
        }
        else
        {
            if (PlayerPrefs.GetInt("ftueFirstPartComplete", 0) == 0)
            {
                PlayerPrefs.SetInt("ftueFirstPartComplete", 1);
            }
        }

        // The skip flag set by OnSkipFTUEClicked is consumed here, so it stays set only until the
        // next check.
        if (CGameSettings.SkipFTUEClicked)
        {
            CGameSettings.SkipFTUEClicked = false;
        }
    }

    /// <summary>
    /// This method check for FTUE status.
    /// </summary>
    public CFTUEManager.eFTUEStatus CheckForFTUEStatus()
    {
        // Each handled status puts the manager at the end of the step before it and then chooses
        // the next screen; statuses with no case do nothing here.
        switch (CUserProfileRC.Instance.GetFTUEStatus())
        {
            // Any opening-part status restarts the tutorial: the manager is placed at the end of
            // the splash and a quick match is set up through SetGameToStartOfFTUE(1).
            case CFTUEManager.eFTUEStatus.Start:
            case CFTUEManager.eFTUEStatus.Splash:
            case CFTUEManager.eFTUEStatus.Batting:
            case CFTUEManager.eFTUEStatus.Bowling:
            case CFTUEManager.eFTUEStatus.QuickMatchResult:
            {
                FTUEManager.SetStatus(CFTUEManager.eFTUEStatus.Splash);
                FTUEManager.SetState(CFTUEManager.eFTUEState.SplashEnd);
                FTUEManager.SetStateStatus(CFTUEManager.eFTUEStateStatus.Complete);

                SetGameToStartOfFTUE(1);
            }
            break;

            case CFTUEManager.eFTUEStatus.MainMenuWorldCupMatch:
            {
                FTUEManager.SetStatus(CFTUEManager.eFTUEStatus.QuickMatchResult);
                FTUEManager.SetState(CFTUEManager.eFTUEState.QuickMatchResultEnd);
                FTUEManager.SetStateStatus(CFTUEManager.eFTUEStateStatus.Complete);

                // Logged-in users whose FTUE cards are not yet granted see the guest details popup
                // when playing as a guest and go to the starter pack state otherwise; everyone
                // else goes to the main menu.
                if (Singleton<UserManager>.Instance.IsLoggedin && !CUserProfileRC.Instance.RCProfileData.FTUECardsGranted)
                {
                    if (IsGuest)
                    {
                        CObjectBehaviourSingleton<CUIManager>.Instance.AddPage(CUIPage.EUIPageId.GUEST_USER_LOGIN_DETAILS, ShowGuestUserDetailsPopup);
                    }
                    else
                    {
                        TransitionTo(CGameState.StateEvents.FTUE_STARTER_PACK);
                    }
                }
                else
                {
                    ChangeStateToMainMenu();
                }
            }
            break;

            case CFTUEManager.eFTUEStatus.ResultPageDetails:
            {
                FTUEManager.SetStatus(CFTUEManager.eFTUEStatus.MainMenuWorldCupMatch);
                FTUEManager.SetState(CFTUEManager.eFTUEState.MainMenuWorldTourEnd);
                FTUEManager.SetStateStatus(CFTUEManager.eFTUEStateStatus.Complete);

                // The mode is set and the results state is told not to update the profile before
                // the transition, so the results page opens in World Tour mode without a profile
                // update.
                CurrentGameMode = CGameFSM.EGameMode.WorldTour;
                GetStateByTransitionEvent<CWorldTourProgressionResultsState>(CGameState.StateEvents.WORLD_TOUR_RESULTS_STATE).SetUpdateProfileAtWorldTour(false);
                TransitionTo(CGameState.StateEvents.WORLD_TOUR_RESULTS_STATE);
            }
            break;

            case CFTUEManager.eFTUEStatus.Complete:
            {
                FTUEManager.SetStatus(CFTUEManager.eFTUEStatus.Complete);
                FTUEManager.SetState(CFTUEManager.eFTUEState.Complete);
                FTUEManager.SetStateStatus(CFTUEManager.eFTUEStateStatus.Complete);

                // Same branch as MainMenuWorldCupMatch, except that registered users go through
                // OnRegisterOK instead of the starter pack state.
                if (Singleton<UserManager>.Instance.IsLoggedin && !CUserProfileRC.Instance.RCProfileData.FTUECardsGranted)
                {
                    if(IsGuest)
                    {
                        CObjectBehaviourSingleton<CUIManager>.Instance.AddPage(CUIPage.EUIPageId.GUEST_USER_LOGIN_DETAILS, ShowGuestUserDetailsPopup);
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
            break;

            default:
                break;
        }

        // Returns the profile status read after the routing calls, not the status the manager was
        // set to above.
        return CUserProfileRC.Instance.GetFTUEStatus();
    }
    #endregion FTUE

    /// <summary>
    /// This method check for local login.
    /// </summary>
    private void CheckForLocalLogin()
    {
        // A missing key reads as an empty string, and issueOnLastLogin is used only in the log
        // line below.
        string lLoginId = PlayerPrefs.GetString("loginId", string.Empty);
        string lLoginPassword = PlayerPrefs.GetString("loginPassword", string.Empty);
        string lLastLoginIssue = PlayerPrefs.GetString("issueOnLastLogin", string.Empty);

        DebugUtils.Log("loginId = " + lLoginId + " : issueOnLastLogin = " + lLastLoginIssue, 0, DebugCategory.ALL);

        // The stored login is tried only when both ID and password are non-empty and the network
        // manager reports online; any other case forces local data loading and loads economy
        // values from it.
        if (!string.IsNullOrEmpty(lLoginId) && !string.IsNullOrEmpty(lLoginPassword) && Singleton<NetworkManager>.Instance.IsOnline)
        {
            Singleton<UserManager>.Instance.LoginUsingShepHertz(lLoginId, lLoginPassword);
        }
        else
        {
            MasterBase.ForceLoadLocal = true;
            EconomyValues.Instance.LoadData();
        }
    }

    /// <summary>
    /// This method set game to start of FTUE.
    /// </summary>
    /// <param name="aTeamID">A team ID.</param>
    internal void SetGameToStartOfFTUE(int aTeamID)
    {
        // Sets up a quick match for the tutorial and then enters the first innings.
        ignorecalls = false;

        CurrentGameMode = CGameFSM.EGameMode.QuickMatch;
        
        UserTeamID = aTeamID;
        CUserProfileRC.Instance.SetFavouriteTeam(aTeamID);

        // The opposition is drawn from teams other than UserTeamID. Random.Range with integers
        // excludes its upper bound, so with 10 teams the 9 candidates are picked from indexes 0 to
        // 7. Both team IDs are then replaced by fixed IDs before InitialiseTeams, so the match
        // uses those while the favourite team keeps aTeamID.
        OppositionTeamID = TeamData.m_lstOfTeams.FindAll(team => team.m_iID != UserTeamID)
            [UnityEngine.Random.Range(0, (TeamData.m_lstOfTeams.Count - 2))].m_iID;

        CGameSettings.CurrentStadiumID = 1;

        UserTeamID = 50001;
        OppositionTeamID = 50002;

        MatchScoreManager.InitialiseTeams();

        // The game loops for 6 balls unless the debug one-ball-over switch supplies
        // m_iNumberOfBall instead.
        CGameSettings.MaxBallToLoopAGame = 6;

        
        if (CDebugSettings.Instance.m_bOneBallOver)
        {
            CGameSettings.MaxBallToLoopAGame = CDebugSettings.Instance.m_iNumberOfBall;
        }
        CGameSettings.PowerPlayOvers = 1;

        // The user bats in the first innings. After InitialiseTeams, the opposition is sorted by
        // bowling data and the user side by batting data, before the first innings entry state.
        CGameSettings.IsPlayerBatting = true;
        CGameSettings.ECurrentInning = CGameSettings.EMatchInnings.FirstInning;

        CObjectBehaviourSingleton<CBowlingModuleHandler>.Instance.SortTeamByBowlingData(MatchScoreManager.m_OpponentMatchData);
        ModuleHandler.BatsmanModuleHandler.SortTeamByBattingData(MatchScoreManager.m_UserMatchData);

        CCameraSetting.m_SwitchInGameCamera = false;

        TransitionTo(CGameState.StateEvents.FIRST_INNING_ENTRY_STATE);
    }

    /// <summary>
    /// This method is called when skip ftue is clicked.
    /// </summary>
    public void OnSkipFTUEClicked()
    {
        // The ball is stopped and the skip flag set before avatars are destroyed and the match is
        // cleaned up, and then SwitchLevel is called with the UI and empty scenes.
        CObjectBehaviourSingleton<CBallModuleHandler>.Instance.ChangeStateTo(CBallState.StateEvents.Idle);
        CGameSettings.SkipFTUEClicked = true;
        ModuleHandler.DestroyAllAvatar();
        ModuleHandler.CleanUpAfterMatch();
        MBSingleton<CSceneLoadingHandler>.Instance.SwitchLevel(CGameSettings.EGameScenes.GameSceneUI, CGameSettings.EGameScenes.EmptyScene);

        string lTag = string.Empty;
        // The event tag depends on the FTUE state read after the cleanup: the batsman entry state
        // gives the batsman-enter tag, and every other state gives the batting tag.
        if (FTUEManager.GetState() == CFTUEManager.eFTUEState.BattingBatsmanEntry)
        {
            lTag = "501_skip_tutorial_batsman_enter";
        }
        else
        {
            lTag = "502_skip_tutorial_batting";
        }

        Singleton<IXVANIAEventPost>.Instance.PostGameActions("ftue", lTag, string.Empty, string.Empty, "0", "0");
    }

    /// <summary>
    /// AddPage callbacks, each showing a generic popup with fixed text. The trophy, season and
    /// season-lose popups also hide the cancel button, while the tour-completed and
    /// international-lose popups leave it as it is.
    /// </summary>
    private void CreatedTrophyGenericPopup(CUIPage a_page)
    {
        (a_page as CGenericPopupPage).ShowPopUp("Congratulations! You unlocked a new Trophy.", CGenericPopupPage.eMessageType.Info, "Trophy Unlock", CGenericPopupPage.EPopupId.Popup2, CGenericPopupPage.EPopupType.Other);
        (a_page as CGenericPopupPage).m_CancleButton.SetActive(false);
    }

    private void CreatedSeasonGenericPopup(CUIPage a_page)
    {
        (a_page as CGenericPopupPage).ShowPopUp("Congratulations You Unlocked New Season!!", CGenericPopupPage.eMessageType.Info, "Season Unlock", CGenericPopupPage.EPopupId.Popup2, CGenericPopupPage.EPopupType.Other);
        (a_page as CGenericPopupPage).m_CancleButton.SetActive(false);
    }

    private void CreatedLoseSeasonGenericPopup(CUIPage a_page)
    {
        (a_page as CGenericPopupPage).ShowPopUp("Sorry You Lose the season!!", CGenericPopupPage.eMessageType.ErrorInfo, "Trophy Lose", CGenericPopupPage.EPopupId.Popup2, CGenericPopupPage.EPopupType.Other);
        (a_page as CGenericPopupPage).m_CancleButton.SetActive(false);
    }

    private void CreatedTourCompletedGenericPopup(CUIPage a_page)
    {
        (a_page as CGenericPopupPage).ShowPopUp("Congratulations You have completed the Tour.", CGenericPopupPage.eMessageType.ErrorInfo, "Tour Completed", CGenericPopupPage.EPopupId.Popup2, CGenericPopupPage.EPopupType.Other);
    }

    private void CreatedLoseInternationalGenericPopup(CUIPage a_page)
    {
        (a_page as CGenericPopupPage).ShowPopUp("Sorry You Lose.", CGenericPopupPage.eMessageType.ErrorInfo, "Trophy Lose", CGenericPopupPage.EPopupId.Popup2, CGenericPopupPage.EPopupType.Other);
    }

    public void AddGoldAndDust(int a_Gold, int a_Dust)
    {
        // Only positive amounts are added, so zero or negative values for either currency are
        // ignored; dust is added before gold.
        if (a_Dust > 0)
        {
            Singleton<CUserInventory>.Instance.UserProfile.AddDust(a_Dust);
        }
        if (a_Gold > 0)
        {
            Singleton<CUserInventory>.Instance.UserProfile.AddGold(a_Gold);
        }
    }

    /// <summary>
    /// This method is called when Credit info back clicked.
    /// </summary>
    public void OnCreditsInfoPageBackClicked()
    {
        // Runs the quit-to-menu handling before moving to the main menu state.
        OnQuitToMenuButtonClicked();
        TransitionTo(CGameState.StateEvents.MAINMENU_STATE);
    }

    public void OnCreditsInfoServiceLinkClicked(string a_MailId)
    {
        p_SoundManagerInstance.PlaySound(SoundType.sfx_cricket_procricket_button_press1_03, 1.0f, 1.0f);
        // The address is percent-encoded before it is appended after mailto:, so for example a
        // space becomes %20.
        a_MailId = Uri.EscapeDataString(a_MailId);
        Application.OpenURL("mailto:" + a_MailId);
    }
}
