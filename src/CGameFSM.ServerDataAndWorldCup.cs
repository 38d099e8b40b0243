/*
 * Loads the player's saved game state from a server response, or from local storage when offline,
 * and drives the World Cup screens and results. PostUserDataLoadedCallback parses the response
 * text and hands the same JSON to a chain of setters. The World Cup setters read
 * semicolon-separated rows of comma-separated fields and write them into the World Cup tour tree
 * built by SetTourData, so that tree must exist first. The quick-match and league setters take a
 * value from the response when it is present and otherwise fall back to what is held locally. The
 * World Cup button handlers play a click and a transition sound before changing state, and the
 * reset and save methods edit the same tree that the loaders fill.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Linq;

public partial class CGameFSM : CFSM {

	/// <summary>
	/// Takes the encoded league name from the response when it carries one, decodes it into
	/// M_previousLeaderboard and saves the encoded form to PlayerPrefs. Otherwise it falls back to
	/// the stored PlayerPrefs value, or to the encoded default, and puts that into the response. If
	/// the key name appears in the text only as a value, the first check passes but ContainsKey
	/// fails, so nothing is set before the reward steps run.
	/// </summary>
	private void setMultiplayerRewadDetails(JSON responseData)
	{
		if(responseData.ToString().Contains("NonRewardedLeague"))
		{
			if(responseData.ContainsKey("NonRewardedLeague") )
			{
				CCurrentLeagueInformation.M_previousLeaderboard = CCurrentLeagueInformation.Instance.getDecodedString((string)responseData["NonRewardedLeague"]);
				PlayerPrefs.SetString("NonRewardedLeague", CCurrentLeagueInformation.Instance.getEncodedString(CCurrentLeagueInformation.M_previousLeaderboard));
			}
		}
		else
		{
			string noRewardedLeague = PlayerPrefs.GetString("NonRewardedLeague",CCurrentLeagueInformation.Instance.getEncodedString(CCurrentLeagueInformation.m_previousLeaderboardDeafuleValue));
			responseData.Add("NonRewardedLeague", noRewardedLeague);
			
			CCurrentLeagueInformation.M_previousLeaderboard = CCurrentLeagueInformation.Instance.getDecodedString((string)responseData["NonRewardedLeague"]);
			
			// Only the fallback path queues this league update and starts a sync of the user data.
			Singleton<StorageManager>.Instance.UpdateGameCollection(LoadUpdateNetworkCall.UpdateMultiplayerRewardLeague, true);
			Singleton<StorageManager>.Instance.StartSyncToServer( Singleton<StorageManager>.Instance.ReadFromUserData() );
		}
		// Both paths end here, so the reward check and the assignment see whichever league name
		// was just set.
		CCurrentLeagueInformation.Instance.checkForRewardedLeague();
		CCurrentLeagueInformation.Instance.AssignReward();
	}

	/// <summary>
	/// Reads the two-over quick-match value from the response and mirrors it into PlayerPrefs under
	/// QuickMatchMode_2. When the response lacks the key, the current field value is added to the
	/// response as a string and parsed back, so the field keeps its value and the JSON now carries
	/// it. A non-numeric string makes int.Parse throw.
	/// </summary>
	private void setQuickMatch_Over2(JSON responseData){
		string result = string.Empty;
		if(responseData.ToString().Contains("QuickMatchOver_2")){
			
			if(responseData.ContainsKey("QuickMatchOver_2") )
			{
				m_QuickMatch_Over_2 = int.Parse((string)responseData["QuickMatchOver_2"]);
				PlayerPrefs.SetInt("QuickMatchMode_2", m_QuickMatch_Over_2);
			}
		}else{
			responseData.Add("QuickMatchOver_2", m_QuickMatch_Over_2.ToString());
			m_QuickMatch_Over_2 = int.Parse((string)responseData["QuickMatchOver_2"]);
		}
	}

	/// <summary>
	/// Same pattern as the two-over setter, for the five-over value, stored under QuickMatchMode_5.
	/// </summary>
	private void setQuickMatch_Over5(JSON responseData){
		string result = string.Empty;
		if(responseData.ToString().Contains("QuickMatchOver_5")){
			
			if(responseData.ContainsKey("QuickMatchOver_5") )
			{
				m_QuickMatch_Over_5 = int.Parse((string)responseData["QuickMatchOver_5"]);
				PlayerPrefs.SetInt("QuickMatchMode_5", m_QuickMatch_Over_5);
			}
		}else{
			responseData.Add("QuickMatchOver_5", m_QuickMatch_Over_5.ToString());
			m_QuickMatch_Over_5 = int.Parse((string)responseData["QuickMatchOver_5"]);
		}
	}

	/// <summary>
	/// Same pattern for the twenty-over value, stored under QuickMatchMode_20.
	/// </summary>
	private void setQuickMatch_Over20(JSON responseData){
		string result = string.Empty;
		if(responseData.ToString().Contains("QuickMatchOver_20")){
			
			if(responseData.ContainsKey("QuickMatchOver_20") )
			{
				m_QuickMatch_Over_20 = int.Parse((string)responseData["QuickMatchOver_20"]);
				PlayerPrefs.SetInt("QuickMatchMode_20", m_QuickMatch_Over_20);
			}
		}else{
			responseData.Add("QuickMatchOver_20", m_QuickMatch_Over_20.ToString());
			m_QuickMatch_Over_20 = int.Parse((string)responseData["QuickMatchOver_20"]);
		}
	}

	/// <summary>
	/// Reads the player's World Cup summary from WorldCup_UserInfo. Quotes are stripped, rows are
	/// split on ';' and fields on ','. Field 0 is the chosen team ID, 1 the matches played, 4 the
	/// World Cups won and 5 whether the World Cup is purchased; fields 2 and 3 are skipped. For
	/// example 3,2,0,0,1,True sets team 3, two matches, one win and purchased. Empty fields leave
	/// the previous value, and each later row overwrites the earlier ones.
	/// </summary>
	private void setWorldCupInfo(JSON responseData)
	{
		string result = string.Empty;
		if(responseData.ContainsKey("WorldCup_UserInfo") )
		{
			result = responseData["WorldCup_UserInfo"].ToString();
			
			// A trailing ';' leaves an empty last row, whose single empty field fails the checks
			// below and changes nothing.
			string[] XMLWorldTabRows = result.Replace("\"",string.Empty).Split(';');
			for(int i = 0; i < XMLWorldTabRows.Length; i++)
			{
				string[] XMLWorldTabRowValues = XMLWorldTabRows[i].Replace("\"",string.Empty).Split(',');
				int iPlayerTeamID = -1;
				int iUserNoOfMatchecsPlayed = 0;
				string sReserved1 = "none";

				
				for(int j = 0; j < XMLWorldTabRowValues.Length; j++)
				{
					switch(j)
					{
					case 0:
						if(!XMLWorldTabRowValues[j].Equals(string.Empty) && XMLWorldTabRowValues[j] != null)
						{
							iPlayerTeamID = int.Parse(XMLWorldTabRowValues[j]);

							Instance.WorldCup_PlayerTeamID = iPlayerTeamID;
						}
						
						break;
					case 1:
						if(!XMLWorldTabRowValues[j].Equals(string.Empty) && XMLWorldTabRowValues[j] != null)
						{
							iUserNoOfMatchecsPlayed = int.Parse(XMLWorldTabRowValues[j]);

							Instance.m_UserNoOfMatchecsPlayed = iUserNoOfMatchecsPlayed;
							// Use debugsettings
						   if(CDebugSettings.Instance.UserNoOfMatchecPlayed != 0)
							{
							   Instance.m_UserNoOfMatchecsPlayed = (int)CDebugSettings.Instance.UserNoOfMatchecPlayed;
							}
						}
						
						break;
					case 2:
						// Used in version 1.0.15
						break;
					case 3:
						// Used in version 1.0.15
						break;
					case 4:
						if(!XMLWorldTabRowValues[j].Equals(string.Empty) && XMLWorldTabRowValues[j] != null)
						{
							m_NoOfWorldCupWon = int.Parse(XMLWorldTabRowValues[j]);
						}
						
						break;
					case 5:
						if(!XMLWorldTabRowValues[j].Equals(string.Empty) && XMLWorldTabRowValues[j] != null)
						{
							if(!XMLWorldTabRowValues[j].Equals(string.Empty) && XMLWorldTabRowValues[j] != null)
							{
								// bool.Parse accepts True or False in any letter case; any other
								// text throws.
								m_IsWorldCupPurchased = bool.Parse(XMLWorldTabRowValues[j]);
							}
							
							// The debug unlock forces the purchase flag only when field 5 is
							// present and non-empty.
							if(CDebugSettings.Instance.WorldCupUnlocked)
								m_IsWorldCupPurchased = true;
						}
						
						break;
					}
				}
			}
		}
	}

	/// <summary>
	/// Applies group-stage winners from WorldCup_GroupStage to fixture 0 of the World Cup's first
	/// season. Each row holds match index, matches played, user team, CPU team, group number and
	/// winner. A row is applied only when field 5 is reached, so rows with fewer than six fields
	/// change nothing. Matches are found by team pair, not by position: team1 must equal the user
	/// team and team2 the CPU team, and every match with that pair gets the winner.
	/// </summary>
	private void setWorldCupGroupStageData(JSON responseData){
		string result = string.Empty;
		if(responseData.ContainsKey("WorldCup_GroupStage") )
		{
			result = responseData["WorldCup_GroupStage"].ToString();
			
			string[] XMLWorldTabRows = result.Replace("\"",string.Empty).Split(';');
			for(int i = 0; i < XMLWorldTabRows.Length; i++)
			{
				string[] XMLWorldTabRowValues = XMLWorldTabRows[i].Replace("\"",string.Empty).Split(',');
				int iMatchIndex = -1;
				int iNoOfWorldCupTeamMatchesPlayed = -1;
				int iGroupNumber = -1;
				int iUserTeamID = -1;
				int iCPUTeamID = -1;
				int iWinningTeamID = -1;
				
				for(int j = 0; j < XMLWorldTabRowValues.Length; j++)
				{
					switch(j)
					{
					case 0:
						if(!XMLWorldTabRowValues[j].Equals(string.Empty) && XMLWorldTabRowValues[j] != null)
						{
							iMatchIndex = int.Parse(XMLWorldTabRowValues[j]);
						}
						
						break;
					case 1:
						if(!XMLWorldTabRowValues[j].Equals(string.Empty) && XMLWorldTabRowValues[j] != null)
						{
							iNoOfWorldCupTeamMatchesPlayed = int.Parse(XMLWorldTabRowValues[j]);
						}
						break;
					case 2:
						if(!XMLWorldTabRowValues[j].Equals(string.Empty) && XMLWorldTabRowValues[j] != null)
						{
							iUserTeamID = int.Parse(XMLWorldTabRowValues[j]);
						}
						break;
					case 3:
						if(!XMLWorldTabRowValues[j].Equals(string.Empty) && XMLWorldTabRowValues[j] != null)
						{
							iCPUTeamID = int.Parse(XMLWorldTabRowValues[j]);
						}
						break;
					case 4:
						if(!XMLWorldTabRowValues[j].Equals(string.Empty) && XMLWorldTabRowValues[j] != null)
						{
							iGroupNumber = int.Parse(XMLWorldTabRowValues[j]);
						}
						break;
					case 5:
						if(!XMLWorldTabRowValues[j].Equals(string.Empty) && XMLWorldTabRowValues[j] != null)
						{
							iWinningTeamID = int.Parse(XMLWorldTabRowValues[j]);
						}
						
						// This runs after field 5 whether or not it was empty, so an empty winner
						// writes -1, the value the AI result pass treats as undecided.
						CSeason currentSeason = m_WorldCupData.Tour.m_lstOfSeason[0];
						CFixtures currentFixture = currentSeason.m_lstOfFixtures[0];
						foreach(CWorldTourTeam match in currentFixture.m_lstOfTeam)
						{
							if(match.m_team1ID == iUserTeamID && match.m_team2ID == iCPUTeamID)
							{
								match.m_winningTeamID = iWinningTeamID;	
							}
						}
						
						break;
					}
				}
			}
		}
	}


	/// <summary>
	/// Loads qualifier results from WorldCup_QualifierStage into fixture 1, using the same row
	/// layout as the group stage. Unlike the group stage, row i overwrites match i outright,
	/// setting both team IDs and the winner. Rows must therefore come in match order, and for every
	/// complete row the row index must stay below the number of matches in fixture 1, or the list
	/// index throws.
	/// </summary>
	private void setWorldCupQualifierStageData(JSON responseData){
		
		string result = string.Empty;
		if(responseData.ContainsKey("WorldCup_QualifierStage") )
		{
			result = responseData["WorldCup_QualifierStage"].ToString();
			
			string[] XMLWorldTabRows = result.Replace("\"",string.Empty).Split(';');
			for(int i = 0; i < XMLWorldTabRows.Length; i++)
			{
				string[] XMLWorldTabRowValues = XMLWorldTabRows[i].Replace("\"",string.Empty).Split(',');
				int iMatchIndex = -1;
				int iNoOfWorldCupTeamMatchesPlayed = -1;
				int iGroupNumber = -1;
				int iUserTeamID = -1;
				int iCPUTeamID = -1;
				int iWinningTeamID = -1;
				
				for(int j = 0; j < XMLWorldTabRowValues.Length; j++)
				{
					switch(j)
					{
					case 0:
						if(!XMLWorldTabRowValues[j].Equals(string.Empty) && XMLWorldTabRowValues[j] != null)
						{
							iMatchIndex = int.Parse(XMLWorldTabRowValues[j]);
						}
						
						break;
					case 1:
						if(!XMLWorldTabRowValues[j].Equals(string.Empty) && XMLWorldTabRowValues[j] != null)
						{
							iNoOfWorldCupTeamMatchesPlayed = int.Parse(XMLWorldTabRowValues[j]);
						}
						break;
					case 2:
						if(!XMLWorldTabRowValues[j].Equals(string.Empty) && XMLWorldTabRowValues[j] != null)
						{
							iUserTeamID = int.Parse(XMLWorldTabRowValues[j]);
						}
						break;
					case 3:
						if(!XMLWorldTabRowValues[j].Equals(string.Empty) && XMLWorldTabRowValues[j] != null)
						{
							iCPUTeamID = int.Parse(XMLWorldTabRowValues[j]);
						}
						break;
					case 4:
						if(!XMLWorldTabRowValues[j].Equals(string.Empty) && XMLWorldTabRowValues[j] != null)
						{
							iGroupNumber = int.Parse(XMLWorldTabRowValues[j]);
						}
						break;
					case 5:
						if(!XMLWorldTabRowValues[j].Equals(string.Empty) && XMLWorldTabRowValues[j] != null)
						{
							iWinningTeamID = int.Parse(XMLWorldTabRowValues[j]);
						}
						
						
						CSeason currentSeason = m_WorldCupData.Tour.m_lstOfSeason[0];
						CFixtures currentFixture = currentSeason.m_lstOfFixtures[1];
						// Example: the third row (i = 2), 0,1,4,9,0,4, makes match 2 team 4
						// against team 9, won by team 4.
						CWorldTourTeam match = currentFixture.m_lstOfTeam[i];
						match.m_team1ID = iUserTeamID;
						match.m_team2ID = iCPUTeamID;
						match.m_winningTeamID = iWinningTeamID;
						
						break;
					}
				}
			}
		}
	}


	/// <summary>
	/// Same as the qualifier loader, but for WorldCup_SemifinalStage and fixture 2; it is the one
	/// stage loader that logs when its key is missing.
	/// </summary>
	private void setWorldCupSemiFinalStageData(JSON responseData){
		string result = string.Empty;
		if(responseData.ContainsKey("WorldCup_SemifinalStage") )
		{
			result = responseData["WorldCup_SemifinalStage"].ToString();
			
			string[] XMLWorldTabRows = result.Replace("\"",string.Empty).Split(';');
			for(int i = 0; i < XMLWorldTabRows.Length; i++)
			{
				string[] XMLWorldTabRowValues = XMLWorldTabRows[i].Replace("\"",string.Empty).Split(',');
				int iMatchIndex = -1;
				int iNoOfWorldCupTeamMatchesPlayed = -1;
				int iGroupNumber = -1;
				int iUserTeamID = -1;
				int iCPUTeamID = -1;
				int iWinningTeamID = -1;
				
				for(int j = 0; j < XMLWorldTabRowValues.Length; j++)
				{
					switch(j)
					{
					case 0:
						if(!XMLWorldTabRowValues[j].Equals(string.Empty) && XMLWorldTabRowValues[j] != null)
						{
							iMatchIndex = int.Parse(XMLWorldTabRowValues[j]);
						}
						
						break;
					case 1:
						if(!XMLWorldTabRowValues[j].Equals(string.Empty) && XMLWorldTabRowValues[j] != null)
						{
							iNoOfWorldCupTeamMatchesPlayed = int.Parse(XMLWorldTabRowValues[j]);
						}
						break;
					case 2:
						if(!XMLWorldTabRowValues[j].Equals(string.Empty) && XMLWorldTabRowValues[j] != null)
						{
							iUserTeamID = int.Parse(XMLWorldTabRowValues[j]);
						}
						break;
					case 3:
						if(!XMLWorldTabRowValues[j].Equals(string.Empty) && XMLWorldTabRowValues[j] != null)
						{
							iCPUTeamID = int.Parse(XMLWorldTabRowValues[j]);
						}
						break;
					case 4:
						if(!XMLWorldTabRowValues[j].Equals(string.Empty) && XMLWorldTabRowValues[j] != null)
						{
							iGroupNumber = int.Parse(XMLWorldTabRowValues[j]);
						}
						break;
					case 5:
						if(!XMLWorldTabRowValues[j].Equals(string.Empty) && XMLWorldTabRowValues[j] != null)
						{
							iWinningTeamID = int.Parse(XMLWorldTabRowValues[j]);
						}
						
						
						CSeason currentSeason = m_WorldCupData.Tour.m_lstOfSeason[0];
						CFixtures currentFixture = currentSeason.m_lstOfFixtures[2];
						CWorldTourTeam match = currentFixture.m_lstOfTeam[i];
						match.m_team1ID = iUserTeamID;
						match.m_team2ID = iCPUTeamID;
						match.m_winningTeamID = iWinningTeamID;
						
						break;
					}
				}
			}
		}
		else
		{
			DebugUtils.Log("m_userWorldCupSemifinalStageKey NOT FOUND !!!", 3, DebugCategory.ALL);
		}
	}	


	/// <summary>
	/// Same as the qualifier loader, but for WorldCup_FinalStage and fixture 3; a missing key is
	/// skipped without a log.
	/// </summary>
	private void setWorldCupFinalStageData(JSON responseData){
		string result = string.Empty;
		if(responseData.ContainsKey("WorldCup_FinalStage") )
		{
			result = responseData["WorldCup_FinalStage"].ToString();
			
			string[] XMLWorldTabRows = result.Replace("\"",string.Empty).Split(';');
			for(int i = 0; i < XMLWorldTabRows.Length; i++)
			{
				string[] XMLWorldTabRowValues = XMLWorldTabRows[i].Replace("\"",string.Empty).Split(',');
				int iMatchIndex = -1;
				int iNoOfWorldCupTeamMatchesPlayed = -1;
				int iGroupNumber = -1;
				int iUserTeamID = -1;
				int iCPUTeamID = -1;
				int iWinningTeamID = -1;
				
				for(int j = 0; j < XMLWorldTabRowValues.Length; j++)
				{
					switch(j)
					{
					case 0:
						if(!XMLWorldTabRowValues[j].Equals(string.Empty) && XMLWorldTabRowValues[j] != null)
						{
							iMatchIndex = int.Parse(XMLWorldTabRowValues[j]);
						}
						
						break;
					case 1:
						if(!XMLWorldTabRowValues[j].Equals(string.Empty) && XMLWorldTabRowValues[j] != null)
						{
							iNoOfWorldCupTeamMatchesPlayed = int.Parse(XMLWorldTabRowValues[j]);
						}
						break;
					case 2:
						if(!XMLWorldTabRowValues[j].Equals(string.Empty) && XMLWorldTabRowValues[j] != null)
						{
							iUserTeamID = int.Parse(XMLWorldTabRowValues[j]);
						}
						break;
					case 3:
						if(!XMLWorldTabRowValues[j].Equals(string.Empty) && XMLWorldTabRowValues[j] != null)
						{
							iCPUTeamID = int.Parse(XMLWorldTabRowValues[j]);
						}
						break;
					case 4:
						if(!XMLWorldTabRowValues[j].Equals(string.Empty) && XMLWorldTabRowValues[j] != null)
						{
							iGroupNumber = int.Parse(XMLWorldTabRowValues[j]);
						}
						break;
					case 5:
						if(!XMLWorldTabRowValues[j].Equals(string.Empty) && XMLWorldTabRowValues[j] != null)
						{
							iWinningTeamID = int.Parse(XMLWorldTabRowValues[j]);
						}
						
						
						CSeason currentSeason = m_WorldCupData.Tour.m_lstOfSeason[0];
						CFixtures currentFixture = currentSeason.m_lstOfFixtures[3];
						CWorldTourTeam match = currentFixture.m_lstOfTeam[i];
						match.m_team1ID = iUserTeamID;
						match.m_team2ID = iCPUTeamID;
						match.m_winningTeamID = iWinningTeamID;
						
						break;
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Applies a user-data response to the game. It uses the locally stored game data instead when
	/// offline, when calls are being ignored, or when the response is empty. The setters run in a
	/// fixed order, with World Tour data before World Cup data and the World Cup summary before the
	/// stage results. The flag lets a caller stop before PostUserDataLoadComplete; PC builds skip
	/// that step regardless and call postLoading instead.
	/// </summary>
	public void PostUserDataLoadedCallback(string response, bool shallProceedToPostUserDataLoadComplete = true)
	{
		JSON responseData = new JSON(response);
		
		DebugUtils.Log("PostUserDataLoadedCallback : NetworkManager.Instance.IsOnline = " + Singleton<NetworkManager>.Instance.IsOnline
		               + " : ignorecalls = " + CGameFSM.ignorecalls + " : response = " + response, 5, DebugCategory.USER2);
			if( !Singleton<NetworkManager>.Instance.IsOnline || CGameFSM.ignorecalls || response.Equals(string.Empty) )
			{
				// The local copy replaces the server text, so every setter below reads the same
				// source.
				response = Singleton<StorageManager>.Instance.ReadFromGameSpecificData();
				DebugUtils.Log("PostUserDataLoadedCallback : offline response = " + response, 6, DebugCategory.USER2);
			}
		JSON responseData1 = new JSON(response);
		SetUserProfile(responseData1);
		
		setUserStorage(responseData1);
		setAchievement(responseData1);
		
		setWorldTourSeasonData(responseData1);
		setWorldTourFixtureData(responseData1);
		setWorldTourTeamData(responseData1);
		
		// Version 1.0.13 Start
		setWorldCupInfo(responseData1);
		setWorldCupGroupStageData(responseData1);
		setWorldCupQualifierStageData(responseData1);
		setWorldCupSemiFinalStageData(responseData1);
		setWorldCupFinalStageData(responseData1);
		// Version 1.0.13 End
		
		// Version 1.0.15 Start
		setRemoveAdInfo(responseData1);
		// Version 1.0.15 End
		
		// Version 1.0.17 Start
		setOnlyBattingInfo(responseData1);
		setPlayerCountryLevelInfo(responseData1);
		setOnlyBattingLevelInfo (responseData1);

		setQuickMatch_Over2(responseData1);
		setQuickMatch_Over5(responseData1);
		setQuickMatch_Over20(responseData1);

		// Version 1.0.17 End
		if(Instance.LocalUserLoggedInOrNot() && !Singleton<NetworkManager>.Instance.IsOnline)	
		{
			// When the user is logged in but offline, the inventory is rebuilt from the locally
			// stored user data.
			Singleton<CUserInventory>.Instance.SetUserInventoryPC(new JSON(Singleton<StorageManager>.Instance.ReadFromUserData()));
		}
		// PC build goes straight to post loading
		if(CDebugSettings.Instance.RunningForPCBuild)
		{
			Instance.postLoading ();
		}
		else if( shallProceedToPostUserDataLoadComplete )
		{
			PostUserDataLoadComplete();
		}
	}
	
	/// <summary>
	/// Fires the all-user-data event only for logged-in users, then loads the latest daily
	/// objectives in every case.
	/// </summary>
	public void PostUserDataLoadComplete()
	{
		if(Singleton<UserManager>.Instance.IsLoggedin)
		   Singleton<EventManager>.Instance.TriggerEvent(EventManager.eGameEvents.ALL_USER_DATA_RETRIVED);
		
		 
		Singleton<StorageManager>.Instance.LoadLatestDailyObjectives();
	}
	
	public void PostFetchDailyObjectiveFromServer()
	{
		
	}
	

	/// <summary>
	/// Calls ReInitialize on each service manager in turn: network and user first, then push,
	/// storage and upload, then score and the multiplayer leaderboard.
	/// </summary>
	public void ReinstantiateAllShephertzManager()
	{
		DebugUtils.Log("ReinstantiateAllShephertzManager", 9, DebugCategory.ALL);
		
		Singleton<NetworkManager>.Instance.ReInitialize();
		Singleton<UserManager>.Instance.ReInitialize();
		MBSingleton<PushManager>.Instance.ReInitialize();
		
		Singleton<StorageManager>.Instance.ReInitialize();
		MBSingleton<UploadManager>.Instance.ReInitialize();
		
		Singleton<ScoreManager>.Instance.ReInitialize();
		MBSingleton<CMultiplayerLeaderboard>.Instance.ReInitialize();
	}

	/// <summary>
	/// Write-only; PostUserProfileDataRC reads the backing field to choose the economy path, and
	/// PostEconnomyValuesSavedToProfile clears it.
	/// </summary>
	public bool IsComingFromLogin
	{
		set
		{
			isComingFromLogin = value;
		}
	}
	
	public bool IsComingFromLoginForWorldCup
	{
		get
		{
			return isComingFromLoginForWorldCup;
		}
		set
		{
			isComingFromLoginForWorldCup = value;
		}
	}
	
	
	
	/// <summary>
	/// Handles a profile-data reply. The current state is told first. In the World Tour results
	/// state the profile update is then finished; in any other state, a login in progress goes on
	/// to the economy setup. Outside both cases the reply only reaches the current state.
	/// </summary>
	public void PostUserProfileDataRC( string a_strData )
	{
		DebugUtils.Log("PostUserProfileDataRC " + a_strData, 10, DebugCategory.ALL);

		DebugUtils.Log( "CurrentState.m_stateEvent = " + CurrentState.m_stateEvent + " : CGameSettings.NextPressedAfterCompletingFTUE = " + CGameSettings.NextPressedAfterCompletingFTUE, 0, DebugCategory.ALL);
		
        CurrentState.ShephertzDataCallBackRecived();

		if(CurrentState.m_stateEvent == CGameState.StateEvents.WORLD_TOUR_RESULTS_STATE)
		{
			UpdateUserProfileComplete();
		}
		else if( isComingFromLogin )
		{
			SetEconomyValuesForRegisteredUser();
		}
		
	}

	
	/// <summary>
	/// After the first-time flow is saved, the mode is cleared and the main menu shown, and only
	/// then is the mail, inventory and profile update queued.
	/// </summary>
	private void OnSuccessfullSaveFTUECompleteToServer()
	{
		CurrentGameMode = CGameFSM.EGameMode.None;
		ChangeStateToMainMenu();
		
		Singleton<StorageManager>.Instance.UpdateCommonCollection( LoadUpdateNetworkCall.UpdateUserMailInventoryProfile);
	}
	
	/// <summary>
	/// New users get their data re-initialised from the economy values; returning users skip that
	/// and only have the login flag cleared.
	/// </summary>
	public void SetEconomyValuesForRegisteredUser(){
		if( Singleton<UserManager>.Instance.IsNewUser )
		{			
			Singleton<StorageManager>.Instance.UpdateNewUserData_ReInitFromEconomy();
		}else{
			PostEconnomyValuesSavedToProfile();
		}
		
	}

	/// <summary>
	/// Reads the tens digit of InventoryReceivedData as a flag. For 120, 120 / 10 = 12 and 12 % 10
	/// = 2, so it returns true; for 105 the digit is 0 and it returns false. A negative value such
	/// as -15 gives -1 and counts as given.
	/// </summary>
	private bool IsRCInventoryGiven()
	{
		int InventoryReceivedDataProfile = Singleton<CUserInventory>.Instance.UserProfile.InventoryReceivedData;
		int rcInventoryGiven = (InventoryReceivedDataProfile / 10) % 10;
		if( rcInventoryGiven == 0 )
			return false;
		
		return true;
	}

	public void PostEconnomyValuesSavedToProfile()
	{
		isComingFromLogin = false;
	}

	/// <summary>
	/// Builds the starter squad from the economy's FirstElevenIDS, looking each ID up in the master
	/// tables in list order. The cards are added to the inventory in one call, marked as granted,
	/// and then a profile update is queued.
	/// </summary>
	internal void GrantFirst11Cards()
	{
		List<CPlayerData> CPlayerDataList = new List<CPlayerData>();
		
		List<CPlayerData> playerList = MasterTables.GetPlayerDataList(CUserInventory.CardFilter.OnlyInternationalPlayer, -1, -1, -1, -1);
		
		List<int> tempPlayerDataIds = CMasterTables.Instance.EconomyValuesInstance.FirstElevenIDS.ToList();
		foreach(int playerDataID in tempPlayerDataIds)
		{
			CPlayerDataList.Add(MasterTables.GetPlayerDataById(playerDataID));
		}
		UserInventory.AddItemListToInventory(CPlayerDataList);
		CUserProfileRC.Instance.RCProfileData.FTUECardsGranted = true ;
		
		StorageManager.Instance.UpdateGameCollection(LoadUpdateNetworkCall.UpdateUserProfileForRC, true);
	}

	/// <summary>
	/// Forwards only while the team management state is current; in any other state the call is
	/// dropped.
	/// </summary>
	internal void ProcessInventoryComplete()
	{
		if (CurrentState.TransitionEvent != CGameState.StateEvents.TEAMMANAGEMENT_STATE)
		{
			return;
		}
		(GameUIManager.GetPageByEnum(CUIPage.EUIPageId.TEAM_MANAGEMENT_PAGE) as CTeamManagementNewPage).ProcessInventoryComplete();		
	}

	/// <summary>
	/// Returns false for a no-ball or a free hit, and true for any other delivery.
	/// </summary>
	internal bool CheckNoBallOrFreeBall(){

		if (CGameSettings.m_EBallType.Equals (CGameSettings.EBallType.NO_BALL) || CGameSettings.m_bIsFreeHit) {
			return false;
		}
		return true;
	}
	

	
	private void UpdateProCricketUserProfile()
	{
		Singleton<StorageManager>.Instance.UpdateGameCollection(LoadUpdateNetworkCall.UpdateUserProfileForRC, true);
	}

	/// <summary>
	/// Rebuilds the tour data from asset data: tour 0 becomes both the current and the World Tour
	/// data and tour 1 the World Cup data, so m_lstOfTours needs at least two entries. The ongoing
	/// season and fixture are remembered by ID beforehand and looked up again in the new tree, with
	/// -1 meaning none, so progress survives the rebuild.
	/// </summary>
	public void SetTourData(CToursData obj)
	{
		int iOnGoingSeasonID = -1;
		int iOnGoingFixtureID = -1;
		if(CurrentTourData != null && CurrentTourData.Tour.m_iOnGoingSeason != null )
		{
			iOnGoingSeasonID = CurrentTourData.Tour.m_iOnGoingSeason.m_iID;
			if(CurrentTourData.Tour.m_iOnGoingSeason.m_iOnGoingFixture != null)
			{
				iOnGoingFixtureID = CurrentTourData.Tour.m_iOnGoingSeason.m_iOnGoingFixture.m_iID;
			}
		}
		
		m_tourDataFromAssetBundle = obj;
		CurrentTourData = WorldTourData = new CWorldTourData(obj.m_lstOfTours[0]);
		WorldCupData = new CWorldTourData(obj.m_lstOfTours[1]);
		
		// The debug unlock runs on the fresh World Cup data each time it is rebuilt.
		CDebugSettings.Instance.UnlockAllTour(WorldCupData);
		
		if(CurrentTourData != null)
		{
			if(iOnGoingSeasonID == -1)
			{
				CurrentTourData.Tour.m_iOnGoingSeason = null;
			}
			else
			{
				CurrentTourData.Tour.m_iOnGoingSeason = CurrentTourData.Tour.GetSeasonByID(iOnGoingSeasonID);
			}
			
			if(iOnGoingFixtureID == -1)
			{
				if(CurrentTourData.Tour.m_iOnGoingSeason != null)
					CurrentTourData.Tour.m_iOnGoingSeason.m_iOnGoingFixture = null;
			}
			else
			{
				// A fixture ID is captured only while a season was ongoing, so this runs after
				// that season was restored by its ID.
				CurrentTourData.Tour.m_iOnGoingSeason.m_iOnGoingFixture = CurrentTourData.Tour.GetFixturesByID(iOnGoingFixtureID);
			}
		}
	}
	
	/// <summary>
	/// Same restore-by-ID as SetTourData, but it rebuilds only the current tour data from the given
	/// object and leaves the World Tour and World Cup data untouched.
	/// </summary>
	public void SetWorldTourData(CWorldTourData obj)
	{
		int iOnGoingSeasonID = -1;
		int iOnGoingFixtureID = -1;
		if(CurrentTourData != null && CurrentTourData.Tour.m_iOnGoingSeason != null )
		{
			iOnGoingSeasonID = CurrentTourData.Tour.m_iOnGoingSeason.m_iID;
			if(CurrentTourData.Tour.m_iOnGoingSeason.m_iOnGoingFixture != null)
			{
				iOnGoingFixtureID = CurrentTourData.Tour.m_iOnGoingSeason.m_iOnGoingFixture.m_iID;
			}
		}
		
		CurrentTourData = new CWorldTourData(obj);
		
		if(CurrentTourData != null)
		{
			if(iOnGoingSeasonID == -1)
			{
				CurrentTourData.Tour.m_iOnGoingSeason = null;
			}
			else
			{
				CurrentTourData.Tour.m_iOnGoingSeason = CurrentTourData.Tour.GetSeasonByID(iOnGoingSeasonID);
			}
			
			if(iOnGoingFixtureID == -1)
			{
				if(CurrentTourData.Tour.m_iOnGoingSeason != null)
					CurrentTourData.Tour.m_iOnGoingSeason.m_iOnGoingFixture = null;
			}
			else
			{
				CurrentTourData.Tour.m_iOnGoingSeason.m_iOnGoingFixture = CurrentTourData.Tour.GetFixturesByID(iOnGoingFixtureID);
			}
		}
	}

	
	/// <summary>
	/// Walks every match of every fixture, season and tour, and skips any level that is null or
	/// empty so that partial asset data does not throw.
	/// </summary>
	private void GenerateMatchIDs(CToursData m_AssetFile)
	{
		if(m_AssetFile.m_lstOfTours != null && m_AssetFile.m_lstOfTours.Count >= 1)
		{
			foreach (CWorldTour tour in m_AssetFile.m_lstOfTours)
			{
				if ( tour != null && tour.m_lstOfSeason != null && tour.m_lstOfSeason.Count > 0 )
				{
					foreach (CSeason season in tour.m_lstOfSeason)
					{
						if(season != null && season.m_lstOfFixtures != null && season.m_lstOfFixtures.Count > 0)
						{
							foreach (CFixtures fixture in season.m_lstOfFixtures)
							{
								if(fixture!= null && fixture.m_lstOfTeam != null && fixture.m_lstOfTeam.Count > 0)
								{
									for (int i = 0; i < fixture.m_lstOfTeam.Count; i++) 
									{
										CWorldTourTeam match = fixture.m_lstOfTeam[i];
									}
								}
							}
						}
					}
				}
			}
		}
	}
	
	/// <summary>
	/// The colliders are disabled after a half-second delay on a coroutine, so the striker is
	/// looked up when the delay ends, not when this is called.
	/// </summary>
	internal void HandleOtherMiscCalculations()
	{
		StartCoroutine( DisableStrikerColliders(0.5f) );
	}
	
	IEnumerator DisableStrikerColliders(float a_Time)
	{
		yield return new WaitForSeconds(a_Time);
		GetStriker().DisableAllColliders();
	}

	/// <summary>
	/// Adds the pause button page for batting-only, quick match, multiplayer, nets, World Tour and
	/// World Cup; any other mode, including None, shows no pause button.
	/// </summary>
	internal void ShowPauseButton()
	{
		//Adding pause button
		switch(CurrentGameMode)
		{
			case EGameMode.OnlyBatting:
			case EGameMode.QuickMatch:
			case EGameMode.Multiplayer:
			{
				CObjectBehaviourSingleton<CUIManager>.Instance.AddPage(CUIPage.EUIPageId.PAUSE_BUTTON, null);
				break;
			}
			case EGameMode.Nets:
			{
				CObjectBehaviourSingleton<CUIManager>.Instance.AddPage(CUIPage.EUIPageId.PAUSE_BUTTON, null);
				break;
			}
			case EGameMode.WorldTour:
			{
				CObjectBehaviourSingleton<CUIManager>.Instance.AddPage(CUIPage.EUIPageId.PAUSE_BUTTON, null);
				break;
			}

			case EGameMode.WorldCup:
			{
				CObjectBehaviourSingleton<CUIManager>.Instance.AddPage(CUIPage.EUIPageId.PAUSE_BUTTON, null);
				break;
			}
		}
	}
	
	public void OnWorldCupTeamSelectBackClicked()
	{
		p_SoundManagerInstance.PlaySound(SoundType.sfx_cricket_procricket_button_press1_03, 1.0f, 1.0f);
		PlayScreenTransitionSound();
		ChangeStateToMainMenu();
	}
	
	/// <summary>
	/// The knockout data is initialised before the chosen team is stored, and then play moves to
	/// fixture selection.
	/// </summary>
	public void OnWorldCupTeamSelectContinueClicked(int a_TeamID)
	{
		SetInitialQulifiersSemifinalsAndFinalsData();
		
		p_SoundManagerInstance.PlaySound(SoundType.sfx_cricket_procricket_button_press1_03, 1.0f, 1.0f);
		PlayScreenTransitionSound();
		
		WorldCup_PlayerTeamID = a_TeamID;

		TransitionTo(CGameState.StateEvents.WORLD_CUP_FIXTURE_SELECT_STATE, false);
	}
	
	public void OnWorldCupFixtureMainMenuClick()
	{
		p_SoundManagerInstance.PlaySound(SoundType.sfx_cricket_procricket_button_press1_03, 1.0f, 1.0f);
		PlayScreenTransitionSound();
		
		ChangeStateToMainMenu();
	}
	
	public void OnWorldCupFixtureRankTableClick()
	{
		p_SoundManagerInstance.PlaySound(SoundType.sfx_cricket_procricket_button_press1_03, 1.0f, 1.0f);
		PlayScreenTransitionSound();
		
		TransitionTo(CGameState.StateEvents.WORLD_CUP_RANK_TABLE_STATE, false);
	}
	
	/// <summary>
	/// ConfirmCancelWorldCupTournament fills in the popup text once the page is added; the answer
	/// to the Popup1 confirmation is handled outside this method.
	/// </summary>
	public void OnWorldCupFixtureCancleTournamentClick()
	{
		p_SoundManagerInstance.PlaySound(SoundType.sfx_cricket_procricket_button_press1_03, 1.0f, 1.0f);
		PlayScreenTransitionSound();
		
		CObjectBehaviourSingleton<CUIManager>.Instance.AddPage( CUIPage.EUIPageId.GENERIC_POPUP, ConfirmCancelWorldCupTournament);
	}
	
	void ConfirmCancelWorldCupTournament(CUIPage a_Page)
	{
		(a_Page as CGenericPopupPage).ShowPopUp("You will lose all progress in this tournament if you cancel. Are you sure?",
		                                                 CGenericPopupPage.eMessageType.Info,
		                                                 "Confirmation",
		                                                 CGenericPopupPage.EPopupId.Popup1, 
		                                                 CGenericPopupPage.EPopupType.Other);
	}

	public void OnWorldCupFixturePlayMatchClick()
	{
		p_SoundManagerInstance.PlaySound(SoundType.sfx_cricket_procricket_button_press1_03, 1.0f, 1.0f);
		PlayScreenTransitionSound();
		
		TransitionTo(CGameState.StateEvents.TOSS_STATE, false);
	}
	
	/// <summary>
	/// From the result page, this flags the return, adds a background filler and moves to the World
	/// Tour results state without a profile update, then clears the flag. From fixture selection or
	/// the profile it goes back to fixture selection. From anywhere else the click only plays
	/// sounds.
	/// </summary>
	public void OnWorldCupRankTableBackClicked()
	{
		p_SoundManagerInstance.PlaySound(SoundType.sfx_cricket_procricket_button_press1_03, 1.0f, 1.0f);
		PlayScreenTransitionSound();
		
		if(CGameSettings.ComingFromResultPageToRankTable)
		{
			CGameSettings.ComingToResultPageFromRankTable = true;
			CObjectBehaviourSingleton<CUIManager>.Instance.AddPage( CUIPage.EUIPageId.BG_Filler, null);
			
			CWorldTourProgressionResultsState wtprState = GetStateByTransitionEvent<CWorldTourProgressionResultsState>(CGameState.StateEvents.WORLD_TOUR_RESULTS_STATE);
			// Turned off so that the return to the results state does not update the profile.
			wtprState.SetUpdateProfileAtWorldTour(false);
			
			TransitionTo(CGameState.StateEvents.WORLD_TOUR_RESULTS_STATE, false);
			CGameSettings.ComingFromResultPageToRankTable = false;
		}
		else if(PreviousState.m_stateEvent == CGameState.StateEvents.WORLD_CUP_FIXTURE_SELECT_STATE || PreviousState.m_stateEvent == CGameState.StateEvents.PROFILE_STATE)
		{
			TransitionTo(CGameState.StateEvents.WORLD_CUP_FIXTURE_SELECT_STATE, false);
		}
	}
	
	/// <summary>
	/// Decides the undecided group-stage matches between two AI teams by weighted chance. It skips
	/// the player's own matches and any match with a team of -1.
	/// </summary>
	public void WorldCupCalculateAIFixtureResultsForGroupStage()
	{
		foreach (CWorldTourTeam match in CGameFSM.Instance.CurrentTourData.Tour.m_lstOfSeason[0].m_lstOfFixtures[0].m_lstOfTeam)
		{
			if(match.m_team1ID == CGameFSM.Instance.WorldCup_PlayerTeamID || match.m_team2ID == CGameFSM.Instance.WorldCup_PlayerTeamID)
			{
				// Your team match, skip this
				continue;
			}
			
			if(match.m_team1ID == -1 || match.m_team2ID == -1)
			{
				DebugUtils.Log("Either of the team is NONE ", 0, DebugCategory.ALL);
				continue;
			}
			
			if(match.m_winningTeamID == -1)
			{
				int team1Weight = match.m_WinningWeightTeam1;
				int team2Weight = match.m_WinningWeightTeam2;
				
				int totalWeight = team1Weight + team2Weight;
				
				// Random.Range with ints excludes the maximum, so r runs from 0 to total - 1, and
				// team 1 wins for r from 0 through its weight. With weights 3 and 7, r runs from 0
				// to 9 and team 1 wins on 0 to 3, four of ten outcomes. If both weights are 0 the
				// range returns 0 and team 1 wins.
				int randomNumber = UnityEngine.Random.Range(0, totalWeight);
				
				if(randomNumber >= 0 && randomNumber <= team1Weight)
				{
					match.m_winningTeamID = match.m_team1ID;
				}
				else
				{
					match.m_winningTeamID = match.m_team2ID;
				}
			}
		}
	}

	

	
	/// <summary>
	/// Clears the player's World Cup progress: the chosen team, the match count and the won and
	/// lost flags. Group-stage matches keep their teams and lose only their winners. Qualifier,
	/// semifinal and final matches have their teams set to 0 and their winners to -1. The parameter
	/// is passed straight on as the second argument of the World Cup data update.
	/// </summary>
	public void ResetWorldCupUserData(bool a_ShallChangeState = true)
	{
		m_isComingFromResetWorldCupData = true;
		WorldCup_PlayerTeamID = -1;
		m_UserNoOfMatchecsPlayed = 0;
		
		m_WorldCupWon = false;
		m_WorldCupLost = false;
		
		foreach (CWorldTourTeam match in WorldCupData.Tour.m_lstOfSeason[0].m_lstOfFixtures[0].m_lstOfTeam)
		{
			match.m_winningTeamID = -1;
		}
		
		foreach (CWorldTourTeam qualifierMatch in WorldCupData.Tour.m_lstOfSeason[0].m_lstOfFixtures[1].m_lstOfTeam)
		{
			qualifierMatch.m_team1ID = 0;
			qualifierMatch.m_team2ID = 0;
			qualifierMatch.m_winningTeamID = -1;
		}
		
		foreach (CWorldTourTeam qualifierMatch in WorldCupData.Tour.m_lstOfSeason[0].m_lstOfFixtures[2].m_lstOfTeam)
		{
			qualifierMatch.m_team1ID = 0;
			qualifierMatch.m_team2ID = 0;
			qualifierMatch.m_winningTeamID = -1;
		}
		
		foreach (CWorldTourTeam qualifierMatch in WorldCupData.Tour.m_lstOfSeason[0].m_lstOfFixtures[3].m_lstOfTeam)
		{
			qualifierMatch.m_team1ID = 0;
			qualifierMatch.m_team2ID = 0;
			qualifierMatch.m_winningTeamID = -1;
		}
		
		if(a_ShallChangeState)
		{
			Singleton<StorageManager>.Instance.UpdateGameCollection(LoadUpdateNetworkCall.UpdateUserWorldCUPDataRC, true);
		}
		else
		{
			Singleton<StorageManager>.Instance.UpdateGameCollection(LoadUpdateNetworkCall.UpdateUserWorldCUPDataRC, false);
		}

		CWorldCupTeamSelectPage worldCupTeamSelectPage = (CWorldCupTeamSelectPage)CObjectBehaviourSingleton<CUIManager>.Instance.GetPageByEnum(CUIPage.EUIPageId.WORLD_CUP_TEAM_SELECT_PAGE);
	}
	
	/// <summary>
	/// Counts one more played match and records a_Result as the winning team ID of the given match;
	/// both indices must be valid for the World Cup's first season.
	/// </summary>
	public void WorldCupSaveCurrentFixtureData(int a_CurrentFixtureIndex, int a_MatchIndex, int a_Result)
	{
		Instance.m_UserNoOfMatchecsPlayed++;
		WorldCupData.Tour.m_lstOfSeason[0].m_lstOfFixtures[a_CurrentFixtureIndex].m_lstOfTeam[a_MatchIndex].m_winningTeamID = a_Result;
	}
}
