/*
 * Drives the game state machine's screen flow around tour and multiplayer matches. It builds the
 * user's team and match settings before play, routes the buttons on the tour results page, and
 * fills the shared generic popup for login, registration, password, connectivity and quit
 * messages. The play-click handlers write the team, opponent, stadium and ball count into shared
 * state that later states read: UserTeam, CGameSettings and the squad list. The results-page
 * handlers record the current game mode in CGameSettings before switching mode, so the destination
 * screen can lead back to the results page. The popup OK, Cancel and Retry handlers close the
 * popup and pass the choice to the current state, with extra handling keyed off the stored login
 * error code and the quit-popup flag.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using System.Linq;


public partial class CGameFSM : CFSM
{
	
		/// <summary>
		/// Sets up a world tour match. The pairs in a_Dics are copied into parallel lists; the Keys
		/// and Values of one Dictionary enumerate in matching order, so index i pairs a placeholder
		/// key with its value. a_NumberOfOver is not read here, because the over count comes from
		/// the debug settings or from the ongoing fixture's match info.
		/// </summary>
		public void WorldTourPlayClick(int a_UserTeamID, int a_OppentTeamID, int a_StadiumId, int a_NumberOfOver, Dictionary<long, long> a_Dics, int a_iMatchID)
		{
			List<long> keyData = new List<long>();
			List<long> ValueData = new List<long>();
			keyData = a_Dics.Keys.ToList (); ValueData = a_Dics.Values.ToList ();
			
			// Loading User Selected Team
			UserTeam = Instance.TeamData.GetTeamByID(a_UserTeamID);
			if (UserTeam == null) // means the team in not in local list
			{
				// A missing team is built only for the user-team ID. It gets the profile's team
				// name, is filled from a_Dics, and is appended to the shared team list so later
				// GetTeamByID calls find it.
				if (a_UserTeamID == (int)CTeamData.eTeamID.eUserTeamID)
				{
						UserTeam = new CIGTeam ();
					UserTeam.m_iID = a_UserTeamID;

					UserTeam.m_strTeamName = CUserProfileRC.Instance.RCProfileData.TeamName;
				
					if(UserTeam.m_lstOfIDPlayer == null)
					{
						UserTeam.m_lstOfIDPlayer = new List<CTeamPlayer>();
					}
					for( int i = 0 ; i < a_Dics.Values.Count ; ++i )
					{
						// The long value is cast to int for the CTeamPlayer constructor. The
						// dictionary key is kept as the placeholder ID, which is used at the end
						// of the method to find the matching inventory card.
						CTeamPlayer theTeamPlayer = new CTeamPlayer((int)ValueData[i]);
                        theTeamPlayer.m_PlaceHolderID = keyData[i];
						UserTeam.m_lstOfIDPlayer.Add(theTeamPlayer);
					}
					Instance.TeamData.m_lstOfTeams.Add(UserTeam);
				}
			}
			else
			{
				// An existing team has its player list replaced, not merged, so the squad always
				// matches the latest selection.
				UserTeam.m_lstOfIDPlayer.Clear();
				
				for( int i = 0 ; i < a_Dics.Values.Count ; ++i )
				{
					CTeamPlayer theTeamPlayer = new CTeamPlayer((int)ValueData[i]);
					theTeamPlayer.m_PlaceHolderID = keyData[i];
					
					UserTeam.m_lstOfIDPlayer.Add(theTeamPlayer);

				}
			}

			
			// MatchID must be stored before the switch below, because the switch looks up the over
			// count by it.
			UserTeamID = a_UserTeamID;
			OppositionTeamID = a_OppentTeamID;
			MatchID = a_iMatchID;
			// Cleared so the retry flow in ShowRetryLoading can add this match's score once.
			m_bRetryScoreAdded = false;
			CGameSettings.CurrentStadiumID = a_StadiumId; 

			// With the debug one-ball flag set, the ball count comes straight from the debug
			// settings and power play overs are left unchanged.
			if(CDebugSettings.Instance.m_bOneBallOver)
			{
				CGameSettings.MaxBallToLoopAGame = CDebugSettings.Instance.m_iNumberOfBall;
			}
			else
			{
				// These defaults of two overs and one power play over apply when the fixture
				// status matches none of the cases below.
				int iOvers = 2;
				CGameSettings.PowerPlayOvers = 1;
				switch(m_CurrentTourData.Tour.OnGoingSeason.OnGoingFixture.m_FixtureStatus)
				{
				case CFixtures.EFixtureStatus.DomesticBronze:
					iOvers = WorldTourMatchInfoData.Instance.GetOverAndDiffByMatchId(MatchID).m_Overs;
					break;				
				case CFixtures.EFixtureStatus.DomesticSliver:
					iOvers =  WorldTourMatchInfoData.Instance.GetOverAndDiffByMatchId(MatchID).m_Overs;
					break;
				case CFixtures.EFixtureStatus.DomesticGold:
					CGameSettings.PowerPlayOvers = 2;
					iOvers = WorldTourMatchInfoData.Instance.GetOverAndDiffByMatchId(MatchID).m_Overs;
					break;
					
				case CFixtures.EFixtureStatus.International:
					CGameSettings.PowerPlayOvers = 2;
					iOvers = WorldTourMatchInfoData.Instance.GetOverAndDiffByMatchId(MatchID).m_Overs;
					break;
				}

				// For 2, 3 and 5 overs, the over count overrides the power play value that the
				// status chose; any other count keeps the status's value. Example: a DomesticGold
				// match with 4 overs keeps PowerPlayOvers 2 and gets 6 * 4 = 24 balls.
				if(iOvers == 2)
				{
					CGameSettings.PowerPlayOvers = 1;
				}
				else if(iOvers == 3)
				{
					CGameSettings.PowerPlayOvers = 1;
				}
				else if(iOvers == 5)
				{
					CGameSettings.PowerPlayOvers = 2;
				}
				CGameSettings.MaxBallToLoopAGame = 6 * iOvers;

			}


			// Called after UserTeamID and OppositionTeamID are set, so the score manager sees this
			// match's teams.
			MatchScoreManager.InitialiseTeams();

			PlayScreenTransitionSound();
			TransitionTo(CGameState.StateEvents.TOSS_STATE);
		
			// Each squad entry is the inventory card whose placeholder ID matches the team player
			// at the same index. List.Find returns null when nothing matches, so
			// m_CurrentSquadList can hold null entries, but it always has exactly one entry per
			// player.
			List<CInventoryItem>lstCardList = Singleton<CUserInventory>.Instance.GetUserInventoryList(CUserInventory.CardFilter.None, -1L, -1);
			m_CurrentSquadList = new List<CInventoryItem>();
			for (int i = 0; i < UserTeam.m_lstOfIDPlayer.Count; i++) 
			{        
				CInventoryItem item =	lstCardList.Find(x => x.m_PlaceHolderId == UserTeam.m_lstOfIDPlayer[i].m_PlaceHolderID);		
				m_CurrentSquadList.Add(item);
			}
		}

		/// <summary>
		/// Leaving team selection from a tour resets the current fixture and then saves the tour
		/// data, so the reset is persisted. TeamSelectBack makes the same transition without the
		/// reset or the save.
		/// </summary>
		public void TeamSelectCancleTour()
		{
			ResetCurrentFixture();
			PlayScreenTransitionSound();
			p_SoundManagerInstance.PlaySound(SoundType.sfx_cricket_procricket_button_press1_03, 1f, 1f);
			TransitionTo(CGameState.StateEvents.WORLD_TOUR_MAIN_MAP_STATE);
			m_CurrentTourData.saveWorldTourData();
		}

		public void TeamSelectBack()
		{
			PlayScreenTransitionSound();
			p_SoundManagerInstance.PlaySound(SoundType.sfx_cricket_procricket_button_press1_03, 1f,1f);
			TransitionTo(CGameState.StateEvents.WORLD_TOUR_MAIN_MAP_STATE);
		}

		/// <summary>
		/// Uses the same team setup as WorldTourPlayClick, with three differences: the over count
		/// comes from a_NumberOfOver, power play overs are fixed at one, and the target score is
		/// stored for the match. No state transition happens in this method.
		/// </summary>
		public void MultiplayerPlayClick(int a_UserTeamID,int opponentTeamID, int a_StadiumId, int a_NumberOfOver, Dictionary<long, long> a_Dics, double targetScore)
		{
			List<long> keyData = new List<long>();
			List<long> ValueData = new List<long>();
			keyData = a_Dics.Keys.ToList (); ValueData = a_Dics.Values.ToList ();
			
			m_MultiplayerTargetScore = targetScore;
			// Loading User Selected Team
			UserTeam = Instance.TeamData.GetTeamByID(a_UserTeamID);
			
			
			
			
			if (UserTeam == null) // means the team in not in local list
			{
				if (a_UserTeamID == (int)CTeamData.eTeamID.eUserTeamID)
				{
					UserTeam = new CIGTeam();
					UserTeam.m_iID = a_UserTeamID;
					
					UserTeam.m_strTeamName = CUserProfileRC.Instance.RCProfileData.TeamName;
					
					if(UserTeam.m_lstOfIDPlayer == null)
					{
						UserTeam.m_lstOfIDPlayer = new List<CTeamPlayer>();
					}
					for( int i = 0 ; i < a_Dics.Values.Count ; ++i )
					{
						CTeamPlayer theTeamPlayer = new CTeamPlayer((int) ValueData[i]);
						theTeamPlayer.m_PlaceHolderID = keyData[i];
						UserTeam.m_lstOfIDPlayer.Add(theTeamPlayer);
					}
					Instance.TeamData.m_lstOfTeams.Add(UserTeam);
				}
			}else{
				UserTeam.m_lstOfIDPlayer.Clear();
				
				for( int i = 0 ; i < a_Dics.Values.Count ; ++i )
				{
					CTeamPlayer theTeamPlayer = new CTeamPlayer((int) ValueData[i]);
					theTeamPlayer.m_PlaceHolderID = keyData[i];
					
					UserTeam.m_lstOfIDPlayer.Add(theTeamPlayer);
				}
			}
			
			UserTeamID = a_UserTeamID;
			OppositionTeamID = opponentTeamID;
			
			
			CGameSettings.CurrentStadiumID = a_StadiumId;
			
			// Example: a_NumberOfOver of 3 gives MaxBallToLoopAGame 18, unless the debug one-ball
			// flag is set.
			int iOvers = a_NumberOfOver;

			CGameSettings.PowerPlayOvers = 1;
			
			if(CDebugSettings.Instance.m_bOneBallOver  )
			{
				CGameSettings.MaxBallToLoopAGame = CDebugSettings.Instance.m_iNumberOfBall;
			}else
			{
				CGameSettings.MaxBallToLoopAGame = 6 * iOvers;
			}
			
			MatchScoreManager.InitialiseTeams();
			
			PlayScreenTransitionSound();
			p_SoundManagerInstance.PlaySound(SoundType.old_button_over_effect, 1f,1f);
			List<CInventoryItem>lstCardList = Singleton<CUserInventory>.Instance.GetUserInventoryList(CUserInventory.CardFilter.None, -1L, -1);
			m_CurrentSquadList = new List<CInventoryItem>();
			for (int i = 0; i < UserTeam.m_lstOfIDPlayer.Count; i++) 
			{        
				CInventoryItem item =	lstCardList.Find(x => x.m_PlaceHolderId == UserTeam.m_lstOfIDPlayer[i].m_PlaceHolderID);		
				m_CurrentSquadList.Add(item);
			}
		}

		public void MultiplayerTeamSelectBack()
		{
			PlayScreenTransitionSound();
			p_SoundManagerInstance.PlaySound(SoundType.sfx_cricket_procricket_button_press1_03, 1f,1f);
			TransitionTo(CGameState.StateEvents.MULTI_PLAYER_MAIN_MENU_STATE);
		}
	
	/// <summary>
	/// Saves the current mode and flags where the request came from, so the rank table can lead
	/// back to the results page. The mode is switched to WorldCup before the transition.
	/// </summary>
	public void WorldTourResultsRankTable()
	{
		PlayScreenTransitionSound();
		p_SoundManagerInstance.PlaySound(SoundType.old_button_over_effect, 1f,1f);
		CGameSettings.ComingFromResultPageToRankTable=true;
		CGameSettings.GameModeBeforeGoingToRankTableFromResultPage=CGameFSM.Instance.CurrentGameMode;
		CurrentGameMode=CGameFSM.EGameMode.WorldCup;
		TransitionTo(CGameState.StateEvents.WORLD_CUP_RANK_TABLE_STATE);
	}

	/// <summary>
	/// Opens the score card by entering the gameplay state and then its score sub-state. The score
	/// card page is fetched only after both changes, and is set to show its Back button but not its
	/// Next button.
	/// </summary>
	public void WorldTourResultsShowScoreCard()
	{
		PlayScreenTransitionSound();
		p_SoundManagerInstance.PlaySound(SoundType.old_button_over_effect, 1f,1f);
		CGameSettings.ComingFromResultPageToScoreCard=true;
		CGameSettings.GameModeBeforeGoingToScoreCardFromResultPage=CGameFSM.Instance.CurrentGameMode;
		CurrentGameMode=CGameFSM.EGameMode.WorldTour;
		TransitionTo(CGameState.StateEvents.GAMEPLAY_STATE);
		InGameChangeStateTo(CInGameState.StateEvents.ScoreState);
		CScorePage scorepage = (CScorePage)GameUIManager.GetPageByEnum(CUIPage.EUIPageId.SCORE_CARD_PAGE);
		
		scorepage.ActiveNextButton(false);
		scorepage.ActiveBackButton(true);
		
	}

	/// <summary>
	/// Manage-team and store both set ComingFromResultPage and
	/// ComingToResultPageFromStoreOrManageTeam and save the current mode. They then leave through
	/// MainMenuCallBack with the new mode set.
	/// </summary>
	public void WorldTourResultsManageTeam()
	{
		PlayScreenTransitionSound();
		p_SoundManagerInstance.PlaySound(SoundType.sfx_cricket_procricket_button_press1_03, 1f,1f);
		CGameSettings.ComingFromResultPage=true;
		CGameSettings.ComingToResultPageFromStoreOrManageTeam=true;
		CGameSettings.GameModeBeforeGoingToStoreOrManageTeamFromResultPage=CGameFSM.Instance.CurrentGameMode;
		CurrentGameMode=CGameFSM.EGameMode.ManageTeam;
		MainMenuCallBack();
	}
	
	public void WorldTourResultsStore()
	{
		PlayScreenTransitionSound();
		p_SoundManagerInstance.PlaySound(SoundType.sfx_cricket_procricket_button_press1_03, 1f,1f);
		CGameSettings.ComingFromResultPage=true;
		CGameSettings.ComingToResultPageFromStoreOrManageTeam=true;
		CGameSettings.GameModeBeforeGoingToStoreOrManageTeamFromResultPage=CGameFSM.Instance.CurrentGameMode;
		// The store path also records STORE_STATE as the deck-management target and tells the
		// store state to open its normal start page, both before the main menu callback runs.
		m_stateEventCardDeckManagement = CGameState.StateEvents.STORE_STATE;
		CurrentGameMode=CGameFSM.EGameMode.Store;
		
		Instance.GetStateByTransitionEvent<CStoreState>(CGameState.StateEvents.STORE_STATE).SetDirectlyFor(CStoreState.StartPage.Normal);
		
		MainMenuCallBack();
	}

	/// <summary>
	/// Handles Next on the results page. In world tour mode it shows at most one end-of-fixture
	/// popup, saves the tour data, and then either starts the FTUE profile upload or returns to the
	/// tour map. In other modes it resets world cup data when the cup was won or lost; otherwise it
	/// goes back to fixture selection.
	/// </summary>
	public void WorldTourResultsNext()
	{
		DebugUtils.Log("1 - CGameSettings.NextPressedAfterCompletingFTUE = " + CGameSettings.NextPressedAfterCompletingFTUE);

		if(m_FetchUpdatedDailyObjectives)
		{
			Singleton<StorageManager>.Instance.LoadLatestDailyObjectives();
		}
		
		// The experience points system is reset on every Next, whatever the game mode.
		if(CExperiencePointsSystem.p_ExperiencePointsInstance != null)
		{
			CExperiencePointsSystem.p_ExperiencePointsInstance.ResetExperiencePointsSystem ();
		}
		
		
		
		DebugUtils.Log("WorldTourResultsNext : CurrentGameMode = " + CurrentGameMode, 9, DebugCategory.USER2);
		
		if(CurrentGameMode == CGameFSM.EGameMode.WorldTour)
		{
			CFixtures a_OnGoingFixture = null;
			// Each link in the chain is null-checked, so a missing tour or season leaves
			// a_OnGoingFixture null and skips all the fixture handling below.
			if(m_CurrentTourData != null && m_CurrentTourData.Tour != null && m_CurrentTourData.Tour.OnGoingSeason != null)
			{
				a_OnGoingFixture = m_CurrentTourData.Tour.OnGoingSeason.OnGoingFixture;
			}
			
			DebugUtils.Log("WorldTourResultsNext : a_OnGoingFixture = " + a_OnGoingFixture , 9, DebugCategory.USER2);
			
			if(a_OnGoingFixture != null)
			{
				DebugUtils.Log("WorldTourResultsNext : a_OnGoingFixture.m_MatchPlayed = " + a_OnGoingFixture.m_MatchPlayed + 
				               " : a_OnGoingFixture.m_lstOfTeam.Count = " + a_OnGoingFixture.m_lstOfTeam.Count + " : m_IsNewSeasonUnlocked = " + m_IsNewSeasonUnlocked + 
				               " : a_OnGoingFixture.m_bJustCompletedResult = " + a_OnGoingFixture.m_bJustCompletedResult, 9, DebugCategory.USER2);
				
				// A fixture counts as finished once its matches played equal its team count. For
				// example, with four teams the popup logic runs after the fourth match.
				if(a_OnGoingFixture.m_MatchPlayed == a_OnGoingFixture.m_lstOfTeam.Count)
				{
					// Show the Trophy Page for the last match and won or show the new season unlocked if new season got unlocked or show carddeck with reward card
					// Show the Lose Season popup if lost in the season. 
					// Show Lose Tour (Last Ditch Attempt) popup if lost in International
					
					if(m_IsNewSeasonUnlocked)
					{
						CObjectBehaviourSingleton<CUIManager>.Instance.AddPage(CUIPage.EUIPageId.GENERIC_POPUP, new CUIPage.OnDownloadCompleteCallBack(CreatedSeasonGenericPopup));
					}
					else if(a_OnGoingFixture.m_bJustCompletedResult == CFixtures.EFixtureCompletedStatus.WIN)
					{
						// A win on the season's last fixture shows the tour-completed popup, and a
						// win on any earlier fixture shows the trophy popup. Each popup's text is
						// filled by its callback once the page has been added.
						if(a_OnGoingFixture.m_iID == m_CurrentTourData.Tour.OnGoingSeason.m_lstOfFixtures[m_CurrentTourData.Tour.OnGoingSeason.m_lstOfFixtures.Count - 1].m_iID)
						{
							CObjectBehaviourSingleton<CUIManager>.Instance.AddPage(CUIPage.EUIPageId.GENERIC_POPUP, new CUIPage.OnDownloadCompleteCallBack(CreatedTourCompletedGenericPopup));
						}
						else
						{
							CObjectBehaviourSingleton<CUIManager>.Instance.AddPage(CUIPage.EUIPageId.GENERIC_POPUP, new CUIPage.OnDownloadCompleteCallBack(CreatedTrophyGenericPopup));
						}
					}
					else if(a_OnGoingFixture.m_bJustCompletedResult == CFixtures.EFixtureCompletedStatus.LOOSE)
					{
						if(a_OnGoingFixture.m_FixtureStatus == CFixtures.EFixtureStatus.International)
						{
							CObjectBehaviourSingleton<CUIManager>.Instance.AddPage(CUIPage.EUIPageId.GENERIC_POPUP, new CUIPage.OnDownloadCompleteCallBack(CreatedLoseInternationalGenericPopup));
						}
						else
						{
							CObjectBehaviourSingleton<CUIManager>.Instance.AddPage(CUIPage.EUIPageId.GENERIC_POPUP, new CUIPage.OnDownloadCompleteCallBack(CreatedLoseSeasonGenericPopup));
						}
					}
					
					// Raise this event on the basis of the tour completion
					if(a_OnGoingFixture.m_bJustCompletedResult == CFixtures.EFixtureCompletedStatus.WIN && a_OnGoingFixture.m_FixtureStatus == CFixtures.EFixtureStatus.International)
					{
						// Raised only for a win in an International fixture, whether or not a
						// popup was shown.
						CAchievementAndObjectiveManager.Instance.SetValueChange(CAchievementAndObjectiveManager.eObjectiveEventType.WorldTour);
					}
				}
			}
			
			if(m_CurrentTourData != null)
			{
				m_CurrentTourData.saveWorldTourData();
			}
			
			PlayScreenTransitionSound();
			p_SoundManagerInstance.PlaySound(SoundType.sfx_cricket_procricket_button_press1_03, 1f,1f);
			
			DebugUtils.Log("2-CGameSettings.NextPressedAfterCompletingFTUE = " + CGameSettings.NextPressedAfterCompletingFTUE);
			
			// On the FTUE path, a wait page is added and the user profile update is sent before
			// the flag is cleared. The map transition in the else branch is skipped on this path.
			if(CGameSettings.NextPressedAfterCompletingFTUE)
			{
				CObjectBehaviourSingleton<CUIManager>.Instance.AddPage(CUIPage.EUIPageId.NETWORK_CALLBACK_WAIT, null);
				Singleton<StorageManager>.Instance.UpdateGameCollection(LoadUpdateNetworkCall.UpdateUserProfileForRC, true);
				
				//Fix for infinite Network Call Page after enroute to New Season on completing SilverFTUE. 
				CGameSettings.NextPressedAfterCompletingFTUE = false;
				OnSuccessfullSaveFTUECompleteToServer();
			}
			else
			{  
				CurrentGameMode = CGameFSM.EGameMode.WorldTour;
				// A new-season unlock is consumed here, so its popup shows only once. Otherwise, a
				// loss resets the current fixture before the return to the map, while a win leaves
				// the fixture as it is.
				if(m_IsNewSeasonUnlocked) 
				{
					m_IsNewSeasonUnlocked = false;
				}
				else if(a_OnGoingFixture != null)
				{	
					if(a_OnGoingFixture.m_bJustCompletedResult == CFixtures.EFixtureCompletedStatus.WIN ||
					   a_OnGoingFixture.m_bJustCompletedResult == CFixtures.EFixtureCompletedStatus.LOOSE)
					{ 
						if(a_OnGoingFixture.m_bJustCompletedResult == CFixtures.EFixtureCompletedStatus.LOOSE)
						{
							ResetCurrentFixture();
						}
					}
				}
				
				TransitionTo(CGameState.StateEvents.WORLD_TOUR_MAIN_MAP_STATE);
			}

			// The just-completed result is cleared only after every check above has read it, so
			// the same result does not trigger popups or a reset on a later Next.
			if(a_OnGoingFixture != null)
			{
				a_OnGoingFixture.m_bJustCompletedResult = CFixtures.EFixtureCompletedStatus.NONE;
			}

		}else if(m_WorldCupWon){
			ResetWorldCupUserData(true);
						
		}else if(m_WorldCupLost){
			ResetWorldCupUserData(true);
						
		}else{
			TransitionTo(CGameState.StateEvents.WORLD_CUP_FIXTURE_SELECT_STATE);
		}
	}
	
	public void CardDeckmanagementBackButtonClicked()
	{
		ChangeStateToMainMenu();
	}

	public void CardDeckManagementButtonHandler()
	{

	}

	/// <summary>
	/// Reads and writes m_errorPopupType. The popup handlers below set it before showing an error.
	/// </summary>
	public CGameFSM.ErrorPopupType ErrorType
	{
		get { return m_errorPopupType; }
		set { m_errorPopupType = value; }
	}

	/// <summary>
	/// The popup handlers from here on are page-ready callbacks. Each casts the page to
	/// CGenericPopupPage, fills in a message, title and type, and hides the hint text.
	/// </summary>
	public void OnLoginAccount(	CUIPage aPage)
	{
		CGenericPopupPage page = aPage as CGenericPopupPage;
		page.ShowPopUp( "Please Wait Logging In Account", CGenericPopupPage.eMessageType.Loading,
		                       "Logging In", CGenericPopupPage.EPopupId.Popup1, CGenericPopupPage.EPopupType.Other);
		HideHintText();
	}

	public void OnLoginAccountInternetConnectionLost(CUIPage aPage)
	{
		DebugUtils.LogError("Internet Connectivity Lost Popup called");
		CGenericPopupPage page = aPage as CGenericPopupPage;
		page.ShowPopUp("You are not connected to Internet. Kindly Check your internet Connection",CGenericPopupPage.eMessageType.Error,
		                       "Internet Connectivity Lost",CGenericPopupPage.EPopupId.Popup1, CGenericPopupPage.EPopupType.Other);
		// After the error is shown, the page is switched into its lost-connection retry mode.
		page.OnInternetConnectionLostRetry();
		HideHintText();
	}

	public void OnLoginAccountError(CUIPage aPage)
	{
		CGenericPopupPage page = aPage as CGenericPopupPage;
		


		// The message is chosen from m_ErrorCodeLogin. Any code without its own branch is shown as
		// a number after "Unknown Error - ".
		if (m_ErrorCodeLogin == 2002)
		{
			page.ShowPopUp( "The username or password you entered is incorrect. Please try again.", CGenericPopupPage.eMessageType.Error,
			               "Error", CGenericPopupPage.EPopupId.PopUpLoginRelated, CGenericPopupPage.EPopupType.Other  );
			
			// The wrong-credentials case also posts a login analytics action.
			Singleton<IXVANIAEventPost>.Instance.PostGameActions("Login","LogingIn", "Password", string.Empty, "0", "0");
		}		
		else if (m_ErrorCodeLogin == 2005)
		{
			
			page.ShowPopUp( "A user is registered with this E-mail.", CGenericPopupPage.eMessageType.Error,
			               "Error", CGenericPopupPage.EPopupId.Popup1, CGenericPopupPage.EPopupType.Other);

		}
		else
		{
			page.ShowPopUp("Unknown Error - " + m_ErrorCodeLogin, CGenericPopupPage.eMessageType.Error, "Error",
			               CGenericPopupPage.EPopupId.Popup1, CGenericPopupPage.EPopupType.Other );
		}
		
		HideHintText();
	}
	public void OnCreateAccountPopUp(CUIPage aPage)
	{
		CGenericPopupPage page = aPage as CGenericPopupPage;
		page.ShowPopUp( "Please Wait Registering Account",
		               CGenericPopupPage.eMessageType.Loading, "Registering", CGenericPopupPage.EPopupId.Popup1, CGenericPopupPage.EPopupType.Other);

		HideHintText();

	}

	/// <summary>
	/// Sets the error type to invalid data before a message is chosen from m_RegisterUserErrorCode,
	/// so later OK handling sees that type.
	/// </summary>
	public void OnRegisterFailed(CUIPage aPage)
	{
		
		ErrorType = ErrorPopupType.InvalidData;
		
		CGenericPopupPage page = aPage as CGenericPopupPage;
		if (m_RegisterUserErrorCode == 2001)
		{
			page.ShowPopUp( "Entered Username is already registered", CGenericPopupPage.eMessageType.Error,
			               "Error", CGenericPopupPage.EPopupId.Popup1, CGenericPopupPage.EPopupType.Other );      
		}		
		else if (m_RegisterUserErrorCode == 2005)
		{
			page.ShowPopUp( "Entered email id is already registered", CGenericPopupPage.eMessageType.Error,
			               "Error", CGenericPopupPage.EPopupId.Popup1, CGenericPopupPage.EPopupType.Other);
		}
		else if (m_RegisterUserErrorCode == 6001)
		{
			page.ShowPopUp("Network Not available", CGenericPopupPage.eMessageType.Error, "Error",  CGenericPopupPage.EPopupId.Popup1, CGenericPopupPage.EPopupType.Other );
		}
		else if (m_RegisterUserErrorCode == 6002)
		{
			page.ShowPopUp("Network Busy. Please try again", CGenericPopupPage.eMessageType.Error, "Error", 
			               CGenericPopupPage.EPopupId.Popup1, CGenericPopupPage.EPopupType.Other);
		}else if (m_RegisterUserErrorCode == 6003)
		{
			page.ShowPopUp("Abusive words not allowed in username", CGenericPopupPage.eMessageType.Error, "Error", 
			               CGenericPopupPage.EPopupId.Popup1, CGenericPopupPage.EPopupType.Other);
		}
		else
		{
			page.ShowPopUp("Register Account Failed \nPlease Enter Valid Details", CGenericPopupPage.eMessageType.Error, "Error",
			               CGenericPopupPage.EPopupId.Popup1, CGenericPopupPage.EPopupType.Other);
		}
		// Every registration failure posts an analytics action whose label ends with the code, for
		// example "Failed_6002".
		Singleton<IXVANIAEventPost>.Instance.PostGameActions("ftue", "504_ftue_register_error_popup", "Failed_"+m_RegisterUserErrorCode, string.Empty,"0","0");
		HideHintText();
	}

	public void OnForgotPasswordClick(CUIPage aPage)
	{
		CGenericPopupPage page = aPage as CGenericPopupPage;
		page.ShowPopUp("Please Wait While we send you \nReset Password Mail",
		                       CGenericPopupPage.eMessageType.Loading, "Forgot Password",
		                       CGenericPopupPage.EPopupId.Popup1, CGenericPopupPage.EPopupType.Other);
		HideHintText();
	}

	public void OnForgotPasswordSuccessful(CUIPage aPage)
	{
		CGenericPopupPage page = aPage as CGenericPopupPage;
		page.ShowPopUp("Mail Sent",
		                       CGenericPopupPage.eMessageType.Info, "Forgot Password", 
		                       CGenericPopupPage.EPopupId.Popup1, CGenericPopupPage.EPopupType.Other);
		HideHintText();
	}

	public void OnForgotPasswordFailed(CUIPage aPage)
	{
		CGenericPopupPage page = aPage as CGenericPopupPage;
		page.ShowPopUp( "Invalid Username", CGenericPopupPage.eMessageType.Error, "Error", 
		               CGenericPopupPage.EPopupId.Popup1, CGenericPopupPage.EPopupType.Other);
		HideHintText();
	}
	
	public void OnForgotPasswordUserOffline(CUIPage aPage)
	{
		CGenericPopupPage page = aPage as CGenericPopupPage;
		page.ShowPopUp( "Internet Connection is not available", CGenericPopupPage.eMessageType.Error, "Error", 
		               CGenericPopupPage.EPopupId.Popup1, CGenericPopupPage.EPopupType.Other);
		HideHintText();
	}

	public void OnNoLoginFound(CUIPage aPage)
	{
		CGenericPopupPage page = aPage as CGenericPopupPage;
		page.ShowPopUp("Please login first to continue",CGenericPopupPage.eMessageType.Info, 
		                       "Login", CGenericPopupPage.EPopupId.Popup1, CGenericPopupPage.EPopupType.Other );
		HideHintText();
	}

	/// <summary>
	/// The aPage argument is ignored and replaced by a lookup of the generic popup. If the popup
	/// exists, it is filled at once. If not, the page is added with
	/// SetGenericPopupForLossOfInternetConnectivity as its callback, and that callback shows the
	/// shorter message without the logged-off wording.
	/// </summary>
	public void SetPopupForLossOfInternetConnectivityOrLoggedOff(CUIPage aPage = null)
	{
		aPage = GameUIManager.GetPageByEnum(CUIPage.EUIPageId.GENERIC_POPUP);
		if(aPage != null)
		{
			ErrorType = ErrorPopupType.LostInternetConnectivity;
			(aPage as CGenericPopupPage).ShowPopUp("You are not connected to Internet or you got logged off. Kindly Check your internet Connection and login again", CGenericPopupPage.eMessageType.Error,
			                                       "Internet Connectivity Lost ",CGenericPopupPage.EPopupId.Popup1, CGenericPopupPage.EPopupType.Other);
		}
		else
		{
			CObjectBehaviourSingleton<CUIManager>.Instance.AddPage(CUIPage.EUIPageId.GENERIC_POPUP, new CUIPage.OnDownloadCompleteCallBack(SetGenericPopupForLossOfInternetConnectivity));
		}
		HideHintText();
	}

	/// <summary>
	/// Also ignores its argument and looks up the popup again. If the page is still not found, it
	/// adds the page again with itself as the callback.
	/// </summary>
	public void SetGenericPopupForLossOfInternetConnectivity(CUIPage aPage = null)
	{
		aPage = GameUIManager.GetPageByEnum(CUIPage.EUIPageId.GENERIC_POPUP);
		if(aPage != null)
		{
			ErrorType = ErrorPopupType.LostInternetConnectivity;
			(aPage as CGenericPopupPage).ShowPopUp("You are not connected to Internet. Kindly Check your internet Connection", CGenericPopupPage.eMessageType.Error,
			                                       "Internet Connectivity Lost ",CGenericPopupPage.EPopupId.Popup1, CGenericPopupPage.EPopupType.Other);
		}
		else
		{
			CObjectBehaviourSingleton<CUIManager>.Instance.AddPage(CUIPage.EUIPageId.GENERIC_POPUP, new CUIPage.OnDownloadCompleteCallBack(SetGenericPopupForLossOfInternetConnectivity));
		}
		HideHintText();
	}

	/// <summary>
	/// On the main menu the quit prompt is a plain question; in any other state it warns that
	/// progress is not saved. Both use the Quit popup type.
	/// </summary>
	public void OnShowQuitGamePopup(CUIPage aPage)
	{
		if(CurrentState.m_stateEvent == CGameState.StateEvents.MAINMENU_STATE)
		{
			(aPage as CGenericPopupPage).ShowPopUp("Do you want to Quit Game?",CGenericPopupPage.eMessageType.Info, 
			                                       "Quit Game ?", CGenericPopupPage.EPopupId.Popup1, CGenericPopupPage.EPopupType.Quit);
		}
		else
		{
			(aPage as CGenericPopupPage).ShowPopUp("Game does not save your progress, Are you sure you want to quit ?",CGenericPopupPage.eMessageType.Info,
			                                       "Quit Game ?",CGenericPopupPage.EPopupId.Popup1, CGenericPopupPage.EPopupType.Quit);
		}
		HideHintText();
	}


	/// <summary>
	/// Closes the generic popup and forwards the OK to the current state, except while the quit
	/// popup is showing. In that case the game quits after any login-page handling.
	/// </summary>
	public void OnGenericPopupOkClicked(CGenericPopupPage.EPopupId a_PopUpId)
	{
		p_SoundManagerInstance.PlaySound(SoundType.sfx_cricket_procricket_button_press1_03, 1f, 1f);
		CObjectBehaviourSingleton<CUIManager>.Instance.RemovePage(CUIPage.EUIPageId.GENERIC_POPUP);
		if(CurrentState != null && !m_ShowQuitGamePopUp)
		{
			CurrentState.OnGenericPopupOkClicked(a_PopUpId);
		}

		//Adding Resolve according to different error response
		//Login Error
		if(m_ErrorCodeLogin == 2002 || m_ErrorCodeLogin == 8001)
		{
			// Login error codes 2002 and 8001 reopen the login page after the popup closes,
			// whichever button was pressed.
			CObjectBehaviourSingleton<CUIManager>.Instance.AddPage(CUIPage.EUIPageId.CROSS_PROMOTION_LOGIN_PAGE, null);
		}

		if(m_ShowQuitGamePopUp)
		{
			CGameFSM.Instance.OnGameQuit();
		}
	}

	public void OnGenericPopupCancelClicked(CGenericPopupPage.EPopupId a_PopUpId)
	{
		p_SoundManagerInstance.PlaySound(SoundType.sfx_cricket_procricket_button_press1_03, 1f, 1f);

		//Adding Resolve according to different error response
		//Login Error
		if(m_ErrorCodeLogin == 2002 || m_ErrorCodeLogin == 8001)
		{
			CObjectBehaviourSingleton<CUIManager>.Instance.AddPage(CUIPage.EUIPageId.CROSS_PROMOTION_LOGIN_PAGE, null);
		}


		// Cancelling the quit popup removes the quit popup page rather than the generic one. It
		// also unpauses the game and restores the time scale saved at pause, then clears the flag
		// so later popups go to the current state again.
		if(m_ShowQuitGamePopUp)
		{
			CObjectBehaviourSingleton<CUIManager>.Instance.RemovePage(CUIPage.EUIPageId.GENERIC_GAME_QUIT_POPUP);
			PauseGame = false;
			Time.timeScale = m_TimeScaleOnQuitToMatchPopupPause;
			m_ShowQuitGamePopUp = false;
		}
		else
		{

			CObjectBehaviourSingleton<CUIManager>.Instance.RemovePage(CUIPage.EUIPageId.GENERIC_POPUP);
			if(CurrentState != null)
			{
				CurrentState.OnGenericPopupCancelClicked(a_PopUpId);
			}
		}
	}

	/// <summary>
	/// Hides Retry and Cancel so they cannot be pressed again while the retry coroutine runs.
	/// </summary>
	public void OnGenericPopupRetryClicked()
	{
		CGenericPopupPage aPage = (CGenericPopupPage)GameUIManager.GetPageByEnum(CUIPage.EUIPageId.GENERIC_POPUP);


		aPage.m_RetryButton.SetActive(false);
		aPage.m_CancleButton.SetActive(false);
		
		// The coroutine is started by its name as a string, so renaming ShowRetryLoading without
		// also changing this string stops the retry flow at runtime.
		StartCoroutine("ShowRetryLoading", aPage);

	}

	/// <summary>
	/// Makes the score addition on a world tour retry happen only once. WorldTourPlayClick clears
	/// it at the start of each tour match.
	/// </summary>
	private bool m_bRetryScoreAdded = false;

    /// <summary>
    /// Shows a loading indicator for two seconds, which WaitForSeconds counts in scaled game time.
    /// It then hides the popup and reports it to the current state as an OK on Popup1. On the world
    /// tour results state it may add the score locally; in world cup mode it sends the world cup
    /// data update instead.
    /// </summary>
    IEnumerator ShowRetryLoading( CGenericPopupPage aPage)
	{
		aPage.m_RetryLoading.SetActive(true);
		yield return new WaitForSeconds(2);
		aPage.m_RetryLoading.SetActive(false);
		aPage.HidePage();
		if(CurrentState != null)
		{
			CurrentState.OnGenericPopupOkClicked(CGenericPopupPage.EPopupId.Popup1);
		}
		
		if(CurrentState.m_stateEvent == CGameState.StateEvents.WORLD_TOUR_RESULTS_STATE )
		{
			if(CurrentGameMode == EGameMode.WorldTour)
			{
				if(Singleton<UserManager>.Instance.IsLoggedin && !m_bRetryScoreAdded)
				{
					// On a tour result, a retry adds the match score to the local total only when
					// logged in. It is added once per tour match, however many retries follow.
					Singleton<ScoreManager>.Instance.UserLocalScore += Singleton<ScoreManager>.Instance.Score;
					m_bRetryScoreAdded = true;
				}
			}else if(CurrentGameMode == EGameMode.WorldCup)
            {
                Singleton<StorageManager>.Instance.UpdateGameCollection(LoadUpdateNetworkCall.UpdateUserWorldCUPDataRC, true);
			}
		}
		
	}

}
