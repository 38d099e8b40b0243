/*
 * Drives the multiplayer league screen: it shows the leaderboard, the countdown to the league's
 * end, the escalating match fee and the reward tiers, and it opens popups for an opponent's team,
 * the list of past challengers and the end-of-league reward summary. OnStart builds the
 * leaderboard and reward highlights when a league is running, and OnGameUpdate refreshes the timer
 * and calls OnCompleteLeague every frame, which ends the league once time runs out. The chosen
 * opponent's name, score and rank sit in fields that SetChallangersData and the win-screen helpers
 * read after a match. The static matchCount indexes the fee table; it is stored in PlayerPrefs as
 * a Base64 integer and synced to the server after each change.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using LitJson;

public class CMultiplayerPage:CUIPage
{
        #region LeagueReward
        /// <summary>
        /// Static so it can be set before the page opens; OnStart shows the reward summary when it
        /// is true, and OnClickTournamentSummary clears it.
        /// </summary>
        public static bool isShowRewardSummary=false;
        public UILabel leagueRewardRank_Lable;
        public UILabel leagueReward_Lable;

		/// <summary>
		/// Final league rank used by calculateRewardSummary; it is static and set from outside this
		/// page.
		/// </summary>
		private static int leagueRewardRank;
    	public static int LeagueRewardRank{
		      get{return leagueRewardRank;}
		      set{leagueRewardRank=value;}
        }
               
		/// <summary>
		/// Reward computed by calculateRewardSummary and granted by OnClickTournamentSummary only
		/// when it is above zero.
		/// </summary>
		private int leagueReward;

		/// <summary>
		/// Number of entries in the league, used as the base for the top 20% and top 50% rank
		/// cutoffs.
		/// </summary>
		private static int totalLeagueRecord;
		public static int TotalLeagueRecord{
		      get{return totalLeagueRecord;}
		      set{totalLeagueRecord=value;}
		}

		/// <summary>
		/// Rank cutoffs recomputed from totalLeagueRecord by calculateRewardSummary and
		/// setRewardAccordingToRank.
		/// </summary>
		private int top_20_percent;
		private int top_50_percent;

        #endregion
	

        public UILabel challengeLimitMessage;


		/// <summary>
		/// Set only by the first page that runs Initialize.
		/// </summary>
		static CMultiplayerPage instance;
		/// <summary>
		/// Static opponent score that SetChallangersData and GetOpponentScoreForWinScreen subtract
		/// the halved user score from.
		/// </summary>
		static  double  opponentCurrentScore;
		/// <summary>
		/// False when the team popup is opened from the leaderboard (LoadUserPlayingTeam), true
		/// when it is opened from the challengers list (OnClickPayBack).
		/// </summary>
		bool isChallangeFromViewChallangePage;

		public static CMultiplayerPage Instance{
			get{return instance;}
		


		}
		public static double OpponentCurrentScore {
				get {
						return opponentCurrentScore;
				}
				set {
						opponentCurrentScore = value;
				}
		}

		public bool IsChallangeFromViewChallangePage{
			get{return isChallangeFromViewChallangePage;}
			set{isChallangeFromViewChallangePage=value;}
		}



		/// <summary>
		/// UTC end of the current league, parsed in OnStart; OnGameUpdate and OnCompleteLeague
		/// measure time left against it.
		/// </summary>
		System.DateTime tournamentEndTime; 
		// Timer
    	public UILabel m_Timer_Lable_1;
    	public UILabel m_Timer_Lable_2;
    	public UILabel m_matchFee;

		// Opponent's Xp Level
		public UILabel m_OpponentXpLevelLabel;
    	int m_OpponentXpLevel;
       	public int M_OpponentXpLevel {
      		get {
        		return m_OpponentXpLevel;
      		}
   		}
		

    //popup objects

		public UnityEngine.GameObject matchFeeSummary;
		public UnityEngine.GameObject matchTimeSummary;
		int matchFee;
    	public int MatchFee {
      		get {
        		return matchFee;
      		}
    	}
		/// <summary>
		/// Fee per match, indexed by matchCount, which must stay within 0 to 99; UpdateMatchCount
		/// wraps the count back to 0 at 100, so the fee restarts at 50 after the last entry.
		/// </summary>
		private static int[] matchFeeStructure=new int[100]{50, 100, 150, 200, 250, 300, 350, 400 , 450, 500, 600, 
			700, 800, 900, 1000, 1100, 1200, 1300, 1400, 1500, 
			1600, 1800, 2000, 2200, 2400, 2600, 2800, 3000, 3200, 3400, 
			3600, 3800, 4000, 4250, 4500, 4750, 5000, 5250, 5500, 5750, 
			6000, 6250, 6500, 6750, 7000, 7250, 7500, 8000, 8500, 9000, 
			9500, 10000, 10500, 11000, 11500, 12000, 12500, 13000, 13500, 14000, 
			14500, 15000, 16000, 17000, 18000, 19000, 20000, 21000, 22000, 23000, 
			24000, 25000, 26000, 27000, 28000, 29000, 30000, 31000, 32000, 33000, 
			34000, 35000, 36000, 37000, 38000, 39000, 40000, 42000, 44000, 46000, 
			48000, 50000, 52000, 54000, 56000, 58000, 60000, 62000, 64000, 66000};
		
		public UILabel opponentNameText;
		public UIGrid m_Challengers_Grid;
		public UnityEngine.GameObject m_Challengers_GridItem;
		public System.Collections.Generic.IList<CChallengersPrefeb> m_ListOfChallengersRecord;
		public UILabel noChallengersFound;
		public UILabel dataLoadingLable;

		public UnityEngine.GameObject OpponentPlayingTeamInfo;
		public UnityEngine.GameObject challangeIsGoingToClose;
		public UnityEngine.GameObject noLeagueAvailable;

		public UnityEngine.GameObject m_buySeliver;


		public UnityEngine.GameObject winningReward_1;
		public UnityEngine.GameObject winningReward_2;
		public UnityEngine.GameObject winningReward_3;
		public UnityEngine.GameObject winningReward_4;
		public UnityEngine.GameObject winningReward_5;
        public UnityEngine.GameObject alphaScreenObject;
		/// <summary>
		/// Static count of matches played in the league; it selects the fee and is reset to 0 when
		/// the league ends or its reward is claimed.
		/// </summary>
		public static int matchCount;

		public UILabel leagueOverString;

    	public CTopBarScript m_TopBarScriptScript;
    	public UnityEngine.GameObject m_backButton;
   		public System.Collections.Generic.IList<CMultiplayerLeaderBoardRecord> m_ListOfLeaderBoardRecord;
    	public UIGrid m_GridLeaderBoard;
    	public UnityEngine.GameObject m_StripLeaderBoard;

    	CPlayerData card;
    	public List<CMultiplayerPlayerCards> m_playerCard;

		public UnityEngine.GameObject m_challangersOfCurrentLeague;
		public UnityEngine.GameObject m_league_leaderboard;
		public UnityEngine.GameObject m_challanges_limit;
		public UnityEngine.GameObject m_tournamentSummary;

		public UnityEngine.GameObject OpponentPlayingTeamInfoNotAvailable;
		string opponentName;
		public UIScrollBar ScrollContainer;

        /// <summary>
        /// Gates OnBackButtonPressed; it is false while the tournament summary popup is open.
        /// </summary>
        bool backButtonActive=false;

		public UILabel txtWinner;
        public UILabel txtRunnerUp;
        public UILabel txt_3_to_10;
        public UILabel txt_top_20_percent;
        public UILabel txt_top_50_percent;

		static int currentEarnedScore;
		/// <summary>
		/// Recomputed by OnCompleteLeague each frame: true only while more than
		/// TIME_TO_NOT_ACCESS_LEAGUE minutes remain in a running league.
		/// </summary>
		static bool canChallangeToPlayer=false;
				public static bool CanChallangeToPlayer {
						get {
								return canChallangeToPlayer;
						}
				}

        public string OpponentName {
						get {
								return opponentName;
						}
				}

		int opponentRank;
		public int OpponentRank {
				get {
						return opponentRank;
				}
				set {
						opponentRank = value;
				}
		}

		public List<CMultiplayerPlayerCards> M_OpponentPlayerCard {
			get {
				return m_playerCard;
			}
		}


    	public override void Initialize()
    	{
			

				// The base call runs first, and the instance is registered only if none exists
				// yet, so a second page does not replace the first.
				base.Initialize();


				m_PageId = EUIPageId.MULTIPLAYER;
					
					 if(CMultiplayerPage.Instance==null)
					 {
						instance=this;
					 }

    	}


    	protected override void OnStart()
    	{
			base.OnStart();

        	if(m_TopBarScriptScript!=null)
        	{
					m_TopBarScriptScript.UpdateTopBar(true);
			}


			backButtonActive=true;

			// Starts false so no challenge is allowed until OnCompleteLeague has checked the
			// remaining time.
			canChallangeToPlayer=false;

			// Reads the fee for the current static matchCount; with matchCount 3 the label shows
			// 200.
			matchFee = matchFeeStructure[matchCount];
			m_matchFee.text = string.Empty + matchFee;
			

			#region LeagueReward

			// Both summary panels are turned on first and turned off again in the no-league branch
			// or when OnCompleteLeague ends the league.
			matchFeeSummary.gameObject.SetActive (true);
			matchTimeSummary.gameObject.SetActive (true);

		
		if(CGameSettings.isAnyLeagueRunning)
		{
					// The end time string is parsed in local time and converted to UTC before
					// anything measures time left against it.
					tournamentEndTime = DateTime.Parse (CCurrentLeagueInformation.Instance.M_endTime);
					tournamentEndTime = tournamentEndTime.ToUniversalTime ();
			// The leaderboard is built before OnCompleteLeague runs, so an expired league still
			// loads its rows and then has the leaderboard hidden.
			LoadLeaderboardSData();	
			m_league_leaderboard.SetActive (true);
			OnCompleteLeague ();

				

			// Run after OnCompleteLeague, so the reward tier highlight uses the rank the
			// leaderboard holds at this point.
			setRewardAccordingToRank();

		}else
		{
			matchFeeSummary.gameObject.SetActive (false);
			matchTimeSummary.gameObject.SetActive (false);
			noLeagueAvailable.SetActive(true);
			m_league_leaderboard.SetActive (false);
		}

		// The reward summary can open whether or not a league is running, because the flag is set
		// from outside the page.
		if(isShowRewardSummary)
		{
			enableRewardSummary ();
		}
		
		#endregion

			//================================================
			//initialiaze UI
			//================================================
				challengeLimitMessage.text = "You can challenge only +/-" + CGameSettings.LeaderboardMaxRecordToShow / 2;


                txtWinner.text = CGameSettings.REWARD_PRICE_WINNER.ToString();
                txtRunnerUp.text = CGameSettings.REWARD_PRICE_RUNNER_UP.ToString();
                txt_3_to_10.text = CGameSettings.REWARD_PRICE_3_TO_10.ToString();
                txt_top_20_percent.text = CGameSettings.REWARD_PRICE_TOP_20_PERCENT.ToString();
                txt_top_50_percent.text = CGameSettings.REWARD_PRICE_TOP_50_PERCENT.ToString();

    	}

		protected override void OnStop()
    	{
        	base.OnStop();

			// Destroys the leaderboard rows so the next OnStart, which adds rows without removing
			// any, does not show them twice.
			ClearLeaderboradRecord();

    	}

		public void enableRewardSummary()
		{
			// The reward is computed before the popup opens so its rank and reward labels are
			// filled, and the match count is reset after the popup is shown.
			calculateRewardSummary();

			if (!CGameSettings.isAnyLeagueRunning) {
						m_league_leaderboard.SetActive (false);
				}
			ShowTournamentSummaryPopup();
			
			resetMatchCount();
		}
	
		void OnCompleteLeague()
		{
			// totalSeconds_2 holds whole minutes left, because TotalMinutes is truncated by the
			// cast; for example 90.7 minutes becomes 90, which enables challenges when the
			// threshold is below 90.
			int totalSeconds_2=(int)MBSingleton<CGameTimer>.Instance.GetTimeLeftInTimeSpan(tournamentEndTime).TotalMinutes;
			if(totalSeconds_2>CGameSettings.TIME_TO_NOT_ACCESS_LEAGUE)
			{
					canChallangeToPlayer=true;
			}
			else
			{
					canChallangeToPlayer=false;
			}
		
			int totalSeconds=(int)MBSingleton<CGameTimer>.Instance.GetTimeLeftInTimeSpan(tournamentEndTime).TotalSeconds;

			
			// Runs every frame from OnGameUpdate; the isAnyLeagueRunning check and setting it to
			// false make this ending block run once per league.
			if(totalSeconds <= 0 && CGameSettings.isAnyLeagueRunning)
			{
				matchFeeSummary.gameObject.SetActive (false);
				matchTimeSummary.gameObject.SetActive (false);
				// The flag is cleared before disableLeaderboard, which acts only when no league is
				// running, so the leaderboard is always hidden here.
				CGameSettings.isAnyLeagueRunning=false;
				resetMatchCount();
				canChallangeToPlayer=false;
				disableLeaderboard();
				CCurrentLeagueInformation.Instance.AssignReward();
			}

		}

		public void disableLeaderboard()
		{
			// Acts only when no league is running; otherwise the call changes nothing.
			if (!CGameSettings.isAnyLeagueRunning) {
				m_league_leaderboard.SetActive (false);
				noLeagueAvailable.SetActive(true);
				leagueOverString.text="Checking for reward..";
			}			
		}

    	void ClearLeaderboradRecord()
    	{
        	// Each child of the leaderboard grid is destroyed through NGUITools.
        	if (m_GridLeaderBoard != null)
        	{
            	BetterList<Transform> listChildTransform = new BetterList<Transform>();
            	listChildTransform = m_GridLeaderBoard.GetChildList();
            	if (listChildTransform.size > 0)
            	{
					
                	foreach (Transform transformChild in listChildTransform)
					{
						
						NGUITools.Destroy(transformChild.gameObject);
					}
            	}

        	}

    	}
		

    	void LoadLeaderboardSData()
    	{
        	// The list is created on first use and cleared on every load, so index i in the loop
        	// always matches the row just added.
        	if (m_ListOfLeaderBoardRecord == null)
        	{
            	m_ListOfLeaderBoardRecord = new System.Collections.Generic.List<CMultiplayerLeaderBoardRecord>();

        	}

			// Stays 0 when the user's name is not in the strips, so the scroll bar goes to the
			// top.
			float ScrollValue=0;

        	m_ListOfLeaderBoardRecord.Clear();

        	if (MBSingleton<CMultiplayerLeaderboard>.Instance.M_ListOfStrips != null)
        	{

            	int nLength = MBSingleton<CMultiplayerLeaderboard>.Instance.M_ListOfStrips.Count;

            	for (int i = 0; i < nLength; i++)
            	{

                	//create gameobject

                	m_ListOfLeaderBoardRecord.Add(NGUITools.AddChild(m_GridLeaderBoard.gameObject, m_StripLeaderBoard).GetComponent<CMultiplayerLeaderBoardRecord>());

                	// Rank, score and team name are copied from the leaderboard singleton's strip
                	// into the new row.
                	CMultiplayerLeaderBoardRecord Stripdata = MBSingleton<CMultiplayerLeaderboard>.Instance.M_ListOfStrips[i];

                	m_ListOfLeaderBoardRecord[i].m_Rank = Stripdata.m_Rank;

                	m_ListOfLeaderBoardRecord[i].m_RankLable.text = Stripdata.m_Rank.ToString();

                	m_ListOfLeaderBoardRecord[i].m_Score = Stripdata.m_Score;
                	m_ListOfLeaderBoardRecord[i].m_ScoreLable.text = Stripdata.m_Score.ToString();

                	string team = Stripdata.m_TeamName;

                	m_ListOfLeaderBoardRecord[i].m_TeamName = team;
                	
					Color gridColor;
                	int recordType = m_ListOfLeaderBoardRecord[i].m_Rank;
                	// Rows alternate background color by the parity of their rank, not by their
                	// position in the list.
                	if (recordType % 2 == 0)
                	{
                    	gridColor =new Color32(20,16,119,255);
                	}
                	else
                	{
                    	gridColor =new Color32(13,43,93,255);
                	}

                	m_ListOfLeaderBoardRecord[i].bgSprite.color = gridColor;

					// A row flagged as top 3 gets the top-ranker style unless it is the user's own
					// row; among the first three rows, any not flagged top 3 and not the user's
					// gets AssignStripToTop_3 instead.
					if(Stripdata.IsTop_3_Rank && m_ListOfLeaderBoardRecord[i].m_TeamName!= Singleton<UserManager>.Instance.UserName)
					{
							m_ListOfLeaderBoardRecord[i].SetTopRankers();
					}

					else if(!Stripdata.IsTop_3_Rank &&
					           m_ListOfLeaderBoardRecord[i].m_TeamName!= Singleton<UserManager>.Instance.UserName && i<3)
					{
							m_ListOfLeaderBoardRecord[i].AssignStripToTop_3();
					}

					//check userScore
                	if (m_ListOfLeaderBoardRecord[i].m_TeamName == Singleton<UserManager>.Instance.UserName)
                	{
                    	m_ListOfLeaderBoardRecord[i].bgSprite.color = gridColor;

                    	m_ListOfLeaderBoardRecord[i].LockRecord();

						ScrollValue= ((float)i)/((float)nLength);

	
					}

					// Names longer than 10 characters are cut to 10 and lowercased;
					// "ChampionsLeague" shows as "championsl".
					if(team.Length>10)
					{
						m_ListOfLeaderBoardRecord[i].m_TeamNameLable.text= team.Substring(0,10).ToLower();
					}else
					{
						m_ListOfLeaderBoardRecord[i].m_TeamNameLable.text = team.ToLower();
					}

				
            	}

				// Reposition lays out the new rows before the coroutine moves the scroll bar.
				m_GridLeaderBoard.Reposition();

				StartCoroutine(ScrollUserPosition(ScrollValue));


			}

    	}
		/// <summary>
		/// Waits half a second before setting the scroll bar, so the value is applied after the
		/// grid has been repositioned.
		/// </summary>
		IEnumerator ScrollUserPosition(float value)
		{
			yield return new WaitForSeconds(0.5f);
			ScrollContainer.value=value;
		}

		/// <summary>
		/// Adds one row per challenger entry to the challengers grid without removing old rows;
		/// OnCancelChallengedMatches and OnClickPayBack destroy them.
		/// </summary>
		void LoadChallangersData()
		{
			if (m_ListOfChallengersRecord == null)
        	{
            	m_ListOfChallengersRecord = new System.Collections.Generic.List<CChallengersPrefeb>();
				
  
        	}

   		 	m_ListOfChallengersRecord.Clear();

			// When M_ListOfStrips is null no rows are added, so the list stays empty and
			// LoadChallangersDataSuccessfully shows the no-challengers label.
			if(CMultiplayerChallengersList.Instance.M_ListOfStrips!=null)
			{
					for (int i = 0; i < CMultiplayerChallengersList.Instance.M_ListOfStrips.Count; i++)
					{
						m_ListOfChallengersRecord.Add(NGUITools.AddChild(m_Challengers_Grid.gameObject, m_Challengers_GridItem).GetComponent<CChallengersPrefeb>());

						CChallengersInfo Stripdata = CMultiplayerChallengersList.Instance.M_ListOfStrips[i];

						m_ListOfChallengersRecord[i].m_OpponentID = Stripdata.M_OpponentID;

                		m_ListOfChallengersRecord[i].m_OpponentTeamLable.text = m_ListOfChallengersRecord[i].m_OpponentID;

						string team = m_ListOfChallengersRecord[i].m_OpponentID;

                		m_ListOfChallengersRecord[i].m_OpponentTeamLable.text = m_ListOfChallengersRecord[i].m_OpponentID;

						// Same 10-character lowercase cut as the leaderboard team names.
						if(team.Length>10)
						{
							m_ListOfChallengersRecord[i].m_OpponentTeamLable.text= team.Substring(0,10).ToLower();
						}else
						{
							m_ListOfChallengersRecord[i].m_OpponentTeamLable.text = team.ToLower();
						}

						m_ListOfChallengersRecord[i].m_PointsDeducted = Stripdata.M_PointsDeducted;
						// Deducted points are shown with a minus prefix: 15 becomes "-15".
						m_ListOfChallengersRecord[i].m_PointsDeductedLable.text = "-" + m_ListOfChallengersRecord[i].m_PointsDeducted;

						m_ListOfChallengersRecord[i].m_scoredPoint = Stripdata.M_scoredPoint;
						m_ListOfChallengersRecord[i].m_scoredPointLable.text =  m_ListOfChallengersRecord[i].m_scoredPoint.ToString ();

					}

					m_Challengers_Grid.Reposition();

			}

		}
		
		
		/// <summary>
		/// Stores the opponent picked from the leaderboard and, when their playing team is known,
		/// fills the card slots and opens the team popup; otherwise only the not-available panel is
		/// shown.
		/// </summary>
		public void LoadUserPlayingTeam(string username,double score,int rank)
		{

			opponentName=username;
			opponentCurrentScore=score;
			opponentRank=rank;
			opponentNameText.text=opponentName;

			PlayerTeamInfo Team = COpponentsPlayingTeam.Instance.GetCurrentPlayingTeam(username);
			OpponentPlayingTeamInfoNotAvailable.SetActive(false);
			
			if(Team!=null)
			{

					m_OpponentXpLevelLabel.text = (Team.XpLevel).ToString();
			    	m_OpponentXpLevel = Team.XpLevel;

					int levelOfCard=1;

					if(Team!=null)
					{
						// Card IDs and tiers are read in parallel by index, so Tier and
						// m_playerCard must have at least as many entries as M_CardID.
						for (int i = 0; i < Team.M_CardID.Count; i++)
						{
							levelOfCard=Team.Tier[i];
							int CardId=Team.M_CardID[i];
							CMultiplayerPlayerCards _card=m_playerCard[i];
							CPlayerData playerData = Singleton<CUserInventory>.Instance.GetNewPlayerDataFromID(CardId,levelOfCard);
							_card.SetDataToCard(playerData,0);
						}

					}

				isChallangeFromViewChallangePage=false;
				// The overlay is turned on while the team popup is open;
				// OnClosePlayingTeamInfoPoup turns it off again.
				DeActivateButton();

				OpponentPlayingTeamInfo.SetActive(true);

			}else
			{

				OpponentPlayingTeamInfoNotAvailable.SetActive(true);
			}


		}
			
		public void OnClosePlayingTeamInfoPoup()
		{
            CGameSoundManager.GetSoundManagerInstance().PlaySound(SoundType.old_button_over_effect, 1, 1);
			ActivateButton();
			OpponentPlayingTeamInfo.SetActive(false);
			// Closing the team popup also re-shows the leaderboard.
			m_league_leaderboard.SetActive (true);
		}
		
		public void OnPlayClick()
		{
            CGameSoundManager.GetSoundManagerInstance().PlaySound(SoundType.old_button_over_effect, 1, 1);
			// The opponent ranking ID is requested before the state machine moves on to the match.
			MBSingleton<CMultiplayerLeaderboard>.Instance.GetOpponentRankingIDForLeagueLeaderboard();
            GameFSM.MultiplayerOpponentSelectPlay();
		}
		public void OnCloseChallangeLimitPopup()
		{

		   	CGameFSM.Instance.p_SoundManagerInstance.PlaySound(SoundType.old_button_over_effect, 1, 1);
            ActivateButton();
			m_challanges_limit.SetActive (false);
		}


        /// <summary>
        /// Opens the team popup for a player from the challengers list. Offline shows the network
        /// popup; online with no running league does nothing.
        /// </summary>
        public void OnClickPayBack(string username,int score)
        {
		  if(Singleton<NetworkManager>.Instance.IsOnline)
		  {
			if(CGameSettings.isAnyLeagueRunning)
			{

				PlayerTeamInfo Team = null;
				OpponentPlayingTeamInfoNotAvailable.SetActive(false);
            	try
            	{
					m_challanges_limit.SetActive(false);

						opponentName=username;
            			opponentNameText.text=opponentName;
						MBSingleton<CMultiplayerLeaderboard>.Instance.GetOpponentRankingIDForLeagueLeaderboard();
            		
						// The int score is widened into the static double score used after the
						// match.
						opponentCurrentScore=score;
						Team = CChallengersTeamInfo.Instance.TeamInfo;

                		// A null TeamInfo throws at this read; the catch then logs the stack trace
                		// and shows the not-available panel because Team is still null.
                		m_OpponentXpLevelLabel.text = (Team.XpLevel).ToString();
				    	m_OpponentXpLevel = Team.XpLevel;

				
		
						int levelOfCard=1;
		
                		
						if(Team!=null)
						{
							for (int i = 0; i < Team.M_CardID.Count; i++)
							{
								levelOfCard=Team.Tier[i];
								int CardId=Team.M_CardID[i];
								// Same parallel-index rule as LoadUserPlayingTeam: m_playerCard
								// needs a slot for each card ID.
								CMultiplayerPlayerCards _card=m_playerCard[i];
								CPlayerData playerData = Singleton<CUserInventory>.Instance.GetNewPlayerDataFromID(CardId,levelOfCard);
								_card.SetDataToCard(playerData,0);
							}

						}
						
						isChallangeFromViewChallangePage=true;
						DeActivateButton();

                		OpponentPlayingTeamInfo.SetActive(true);

						// The challengers rows are destroyed and their panel hidden, so the team
						// popup replaces the challengers list.
						if (m_Challengers_Grid != null)
						{
								BetterList<Transform> listChildTransform = new BetterList<Transform>();
								listChildTransform = m_Challengers_Grid.GetChildList();
								if (listChildTransform.size > 0)
								{
							
									foreach (Transform transformChild in listChildTransform)
									{
										NGUITools.Destroy(transformChild.gameObject);
									}
								}
						}

						m_challangersOfCurrentLeague.SetActive(false);
						Singleton<IXVANIAEventPost>.Instance.PostNavigationAction("view_challenge", "multi_player_screen", "team_info_popup", "");   
        		}catch(Exception ex)
        		{
					Debug.Log(ex.StackTrace);
					if(Team==null)
					{
						OpponentPlayingTeamInfoNotAvailable.SetActive(true);
					}
        		}


			}
		  }else
		  {
			CObjectBehaviourSingleton<CUIManager>.Instance.AddPage(EUIPageId.GENERIC_POPUP, ShowNetworkLostPopup);
		  }
        }

		/// <summary>
		/// Callback for AddPage; it casts the new page to CGenericPopupPage and fills it with the
		/// network-lost message.
		/// </summary>
		void ShowNetworkLostPopup(CUIPage aPage)
		{
			CGenericPopupPage popupPage = aPage as CGenericPopupPage;
			popupPage.ShowPopUp("You are not connected to Internet. Kindly Check your internet Connection", CGenericPopupPage.eMessageType.Error, "Network Lost", CGenericPopupPage.EPopupId.Popup3, CGenericPopupPage.EPopupType.Other);
		}
	

		/// <summary>
		/// Opens the challengers panel with its loading label and asks the list singleton to load;
		/// with no running league the click only plays the sound.
		/// </summary>
		public void OnClickChallengedMatches ()
		{
		
			CGameFSM.Instance.p_SoundManagerInstance.PlaySound(SoundType.old_button_over_effect, 1, 1);
			if(CGameSettings.isAnyLeagueRunning)
			{
				if(Singleton<NetworkManager>.Instance.IsOnline)
				{
					noChallengersFound.gameObject.SetActive(false);
					m_challangersOfCurrentLeague.SetActive (true);
					DeActivateButton ();
					dataLoadingLable.gameObject.SetActive (true);
					CMultiplayerChallengersList.Instance.LoadData ();
				}else
				{
					CObjectBehaviourSingleton<CUIManager>.Instance.AddPage(EUIPageId.GENERIC_POPUP, ShowNetworkLostPopup);
				}
			}
		

		}

		/// <summary>
		/// Expects CMultiplayerChallengersList to have filled its strips before it runs; it swaps
		/// the loading label for the rows or for the no-challengers label.
		/// </summary>
		public void LoadChallangersDataSuccessfully ()
		{
				dataLoadingLable.gameObject.SetActive (false);
				LoadChallangersData ();
				
				if(m_ListOfChallengersRecord.Count==0)
				{
					noChallengersFound.gameObject.SetActive (true);
				}else
				{
					noChallengersFound.gameObject.SetActive (false);
				}
		}

        /// <summary>
        /// Destroys the challengers rows before hiding the panel, so the next open starts from an
        /// empty grid.
        /// </summary>
        public void OnCancelChallengedMatches()
		{

			CGameSoundManager.GetSoundManagerInstance().PlaySound(SoundType.old_button_over_effect, 1, 1);
			if (m_Challengers_Grid != null)
			{
				BetterList<Transform> listChildTransform = new BetterList<Transform>();
				listChildTransform = m_Challengers_Grid.GetChildList();
				if (listChildTransform.size > 0)
				{
					
					foreach (Transform transformChild in listChildTransform)
					{
						NGUITools.Destroy(transformChild.gameObject);
					}
				}
			}

			m_challangersOfCurrentLeague.SetActive (false);
			ActivateButton ();
		}

        /// <summary>
        /// Turns on the overlay object; every popup opened with this is closed with ActivateButton.
        /// </summary>
        private void DeActivateButton()
        {
            alphaScreenObject.SetActive(true);
        }


        private void ActivateButton()
        {
            alphaScreenObject.SetActive(false);
        }

		/// <summary>
		/// For every leaderboard row except the one whose "team" label equals the user name,
		/// enables or disables the collider under "challangeLable".
		/// </summary>
		private void EnableLeaderboardRecord(bool enableStatus)
		{
			
				BetterList<Transform> listChildTransform = new BetterList<Transform>();
				listChildTransform = m_GridLeaderBoard.GetChildList();
				
				foreach (Transform transformChild in listChildTransform)
				{
					string	rankUser=transformChild.gameObject.FindInChildren("team").GetComponent<UILabel>().text;
					if(rankUser!=Singleton<UserManager>.Instance.UserName)
					transformChild.gameObject.FindInChildren("challangeLable").GetComponentInChildren<BoxCollider>().enabled=enableStatus;

				}
			
		}

    public void SetUpTopBar()
    {
        if (m_TopBarScriptScript != null)
        {
            m_TopBarScriptScript.UpdateTopBar(true);
        }
    }
		
    /// <summary>
    /// Does nothing when the count is already 0; otherwise it stores the encoded 0, resets the fee
    /// to the first table entry (50) and syncs the user data to the server.
    /// </summary>
    public void resetMatchCount()
    {

				Debug.Log("reset Match Count" + matchCount);

				if (matchCount != 0) {
						
			PlayerPrefs.SetString ("matchCount", getEncodedInt (0)); 
			matchCount = 0;
			matchFee = matchFeeStructure[matchCount];
			m_matchFee.text = string.Empty + matchFee;

						Singleton<StorageManager>.Instance.UpdateGameCollection (LoadUpdateNetworkCall.UpdateUserMultiplayerMatchCount, true);

						Singleton<StorageManager>.Instance.StartSyncToServer (Singleton<StorageManager>.Instance.ReadFromUserData ()); 

				}
        
    }

    /// <summary>
    /// The count wraps from 99 to 0 before indexing, so matchFeeStructure[100] is never read; 98
    /// becomes 99 (fee 66000), then 0 (fee 50).
    /// </summary>
    public void UpdateMatchCount()
    {
        matchCount++;
        if (matchCount >= 100)
        {
            matchCount = 0;
        }
		
        
        // The count is saved as Base64 through getEncodedInt, so it must be read back with
        // getDecodedInt.
        PlayerPrefs.SetString("matchCount", getEncodedInt(matchCount));

        matchFee = matchFeeStructure[matchCount] ;
        m_matchFee.text = string.Empty + matchFee;	

        Singleton<StorageManager>.Instance.UpdateGameCollection(LoadUpdateNetworkCall.UpdateUserMultiplayerMatchCount,true);

		Singleton<StorageManager>.Instance.StartSyncToServer(Singleton<StorageManager>.Instance.ReadFromUserData()); 
        
    }


    protected override void OnFixGameUpdate(float a_fDeltaTime)
    {
        base.OnFixGameUpdate(a_fDeltaTime);
    }

    protected override void OnGameUpdate(float a_fDeltaTime)
    {
        base.OnGameUpdate(a_fDeltaTime);

		// GetTimeLeft returns two strings for the two timer labels; a null result leaves the
		// labels as they were.
		string[] currentTime = MBSingleton<CGameTimer>.Instance. GetTimeLeft(tournamentEndTime);
        if (currentTime != null)
        {

            m_Timer_Lable_1.text = currentTime[0];

            m_Timer_Lable_2.text = currentTime[1];
        }

		// Called every frame so challenge access and the league ending follow the clock while the
		// page is open.
		OnCompleteLeague();

    }

		public void OnBackButtonPressed()
		{
				if(backButtonActive)
				{
                	GameFSM.OnMultiplayerBackButtonClick();
				}
        	
		}

			public void ShowChallangeLimitPopup ()
			{
				DeActivateButton ();
				CGameFSM.Instance.p_SoundManagerInstance.PlaySound(SoundType.old_button_over_effect, 1, 1);
				m_challanges_limit.SetActive (true);
			}

			public void ShowChallangeClosePopup ()
			{
				challangeIsGoingToClose.SetActive (true);
			}

		public void CancelChallangeClosePopup ()
		{
				CGameFSM.Instance.p_SoundManagerInstance.PlaySound(SoundType.old_button_over_effect, 1, 1);
				challangeIsGoingToClose.SetActive (false);
		}

		public void ShowBuySilverPopup()
		{
           m_buySeliver.SetActive(true);
		}

        /// <summary>
        /// Removes this page and points the state machine at the store with the Silver start page
        /// before MainMenuCallBack runs, so the transition lands on the silver section.
        /// </summary>
        public void ClickBuySilver()
        {
            CObjectBehaviourSingleton<CUIManager>.Instance.RemovePage(CUIPage.EUIPageId.MULTIPLAYER);
            m_buySeliver.SetActive(false);
            System.GC.Collect();
            CGameFSM.Instance.m_stateEventCardDeckManagement = CGameState.StateEvents.STORE_STATE;
			CGameFSM.Instance.CurrentGameMode = CGameFSM.EGameMode.Store;
			CGameFSM.Instance.GetStateByTransitionEvent<CStoreState>(CGameState.StateEvents.STORE_STATE).SetDirectlyFor(CStoreState.StartPage.Silver); 
            CGameFSM.Instance.MainMenuCallBack();
        }

        public void CloseBuySilverPopup()
        {
            m_buySeliver.SetActive(false);
        }
		#region timeCounter methods

		/// <summary>
		/// Called from SetChallangersData after a match: it stores the opponent's new score, adds
		/// the full earned score to the user's leaderboard score, advances the match fee and saves
		/// the user's score.
		/// </summary>
		void EditAndUpdateLeaderboard(int _OpponentScore)
		{
			
			
			opponentCurrentScore=_OpponentScore;
			
			
			// The user gains the whole earned score, while the opponent loses only half of it in
			// SetChallangersData.
			CMultiplayerLeaderboard.UserScoreOnLeaderboard+=currentEarnedScore;
			
			
			#region Match_fee update
			UpdateMatchCount();
			#endregion
			
			MBSingleton<CMultiplayerLeaderboard>.Instance.SaveScoreToLeaderboard(CMultiplayerLeaderboard.UserScoreOnLeaderboard);
			
			
   
			
		}
			
		public void CheckFroLatestData()
		{


			MBSingleton<CMultiplayerLeaderboard>.Instance.GetUserLatestScore();
		}

			/// <summary>
			/// With an earned score of 31, userScore is 15 (integer division) and an opponent at
			/// 500 drops to 485. The JSON puts the opponent's name under "userID" and the local
			/// user under "challangersID".
			/// </summary>
			public void SetChallangersData(int _currentEarnedScore)
			{
					currentEarnedScore = _currentEarnedScore;
					int userScore = currentEarnedScore / 2;
					int opponentScore = (int)opponentCurrentScore - userScore;

					string form = string.Empty;
					JsonWriter formWriter = new JsonWriter();
					formWriter.WriteObjectStart();
					formWriter.WritePropertyName("userID");
					formWriter.Write(string.Empty + OpponentName);
					formWriter.WritePropertyName("challangersID");
					formWriter.Write(string.Empty + Singleton<UserManager>.Instance.UserName);
					formWriter.WritePropertyName("leaderboard");
					formWriter.Write(string.Empty + CCurrentLeagueInformation.Instance.M_leagueLeaderboard);
					formWriter.WritePropertyName("deductedScore");
					formWriter.Write(userScore);
					formWriter.WritePropertyName("score");
					formWriter.Write(opponentScore);
					formWriter.WriteObjectEnd();
					form = formWriter.ToString();

					// An earned score below 2 halves to 0, so no push or challenge record is sent,
					// but the leaderboard is still updated below.
					if (userScore >= 1)
					{
							MBSingleton<PushManager>.Instance.SendPushToUser(OpponentName, PushManager.PushType.MULTIPLAYER_CHALLENGE);
							Singleton<StorageManager>.Instance.saveChallangersDataOnServer(form);
					}

					EditAndUpdateLeaderboard(opponentScore);

			}

		/// <summary>
		/// A rank of -99 makes CGameSettings.MultiplayerInitialScore the base instead of the stored
		/// leaderboard score.
		/// </summary>
		public int GetUserScoreForWinScreen(int currentScore)
		{
			if(CMultiplayerLeaderboard.m_UserRank==-99)
			{
				return (currentScore + CGameSettings.MultiplayerInitialScore); 
			}

			return (int)(currentScore+CMultiplayerLeaderboard.UserScoreOnLeaderboard);
		}
		/// <summary>
		/// Uses the same halving as SetChallangersData, so the win screen matches what is sent: 500
		/// minus 31/2 gives 485.
		/// </summary>
		public int GetOpponentScoreForWinScreen(int currentUserScore)
		{				
			return (int)opponentCurrentScore-(currentUserScore/2);
		}

		#endregion

        #region LeagueRewardSummeryFeature
        /// <summary>
        /// Closes the reward summary. A positive reward is added as the second AddGoldAndDust
        /// argument, the profile is updated and the top bar animates; then the flag is cleared, the
        /// back button is re-enabled and the match count is reset.
        /// </summary>
        public void OnClickTournamentSummary() {           
			ActivateButton();
            if (leagueReward > 0) {
                CGameFSM.Instance.AddGoldAndDust(0,leagueReward);                

				Singleton<StorageManager>.Instance.UpdateCommonCollection(LoadUpdateNetworkCall.UpdateUserProfile);

				m_TopBarScriptScript.StartSilverAnimation ();
				m_TopBarScriptScript.SilverCoinHalfAnimationDone ();
				m_TopBarScriptScript.InitialiseGoldAndDust (Singleton<CUserInventory>.Instance.UserProfile.Gold, Singleton<CUserInventory>.Instance.UserProfile.Dust);

            }
			m_tournamentSummary.SetActive(false);
			isShowRewardSummary = false;
			backButtonActive=true;
			showNoLeaguePopup();
			resetMatchCount();

			CCurrentLeagueInformation.Instance.ReAssignLeguePrefeb();
     		
        }

        /// <summary>
        /// Integer cutoffs from the entry count: with 200 entries top_20_percent is 40 and
        /// top_50_percent is 100, so rank 35 gets the top-20% reward, rank 60 the top-50% reward
        /// and rank 150 none.
        /// </summary>
        private void calculateRewardSummary()
        {
            top_20_percent = totalLeagueRecord * 20 / 100;
            top_50_percent = totalLeagueRecord * 50 / 100;



            if (leagueRewardRank == 1)
            {
                leagueReward = CGameSettings.REWARD_PRICE_WINNER;
                leagueRewardRank_Lable.text = "Rank  " + leagueRewardRank.ToString();
                leagueReward_Lable.text = "Reward  " + leagueReward;
            }
            else if (leagueRewardRank == 2)
            {
                leagueReward = CGameSettings.REWARD_PRICE_RUNNER_UP;
                leagueRewardRank_Lable.text = "Rank  " + leagueRewardRank.ToString();
                leagueReward_Lable.text = "Reward  " + leagueReward;
            }
            else if (leagueRewardRank >= 3 && leagueRewardRank <= 10)
            {
                leagueReward = CGameSettings.REWARD_PRICE_3_TO_10;
                leagueRewardRank_Lable.text = "Rank  " + leagueRewardRank.ToString();
                leagueReward_Lable.text = "Reward  " + leagueReward;
            }
            else if (leagueRewardRank > 10 && leagueRewardRank <= top_20_percent)
            {
                leagueReward = CGameSettings.REWARD_PRICE_TOP_20_PERCENT;
                leagueRewardRank_Lable.text = "Rank  " + leagueRewardRank.ToString();
                leagueReward_Lable.text = "Reward  " + leagueReward;
            }
            else if (leagueRewardRank > top_20_percent && leagueRewardRank <= top_50_percent)
            {
                leagueReward = CGameSettings.REWARD_PRICE_TOP_50_PERCENT;
                leagueRewardRank_Lable.text = "Rank  " + leagueRewardRank.ToString();
                leagueReward_Lable.text = "Reward  " + leagueReward;
            }
            else
            {
                // In this branch only the reward label is written; the rank label keeps its
                // previous text.
                leagueReward = 0;
                leagueReward_Lable.text = "Reward  Nil";
            }


        }

		/// <summary>
		/// Turns off the first child of all five reward tiers, then turns on the one matching the
		/// user's current leaderboard rank; a rank outside every tier, such as -99, leaves all five
		/// off.
		/// </summary>
		private void setRewardAccordingToRank()
		{
            top_20_percent = totalLeagueRecord * 20 / 100;
			top_50_percent = totalLeagueRecord * 50 / 100;

			winningReward_1.transform.GetChild (0).gameObject.SetActive (false);
			winningReward_2.transform.GetChild (0).gameObject.SetActive (false);
			winningReward_3.transform.GetChild (0).gameObject.SetActive (false);
			winningReward_4.transform.GetChild (0).gameObject.SetActive (false);
			winningReward_5.transform.GetChild (0).gameObject.SetActive (false);
			
			if (CMultiplayerLeaderboard.m_UserRank== 1)
            {
				winningReward_1.transform.GetChild (0).gameObject.SetActive (true);
            }
			else if (CMultiplayerLeaderboard.m_UserRank == 2)
            {
				winningReward_2.transform.GetChild (0).gameObject.SetActive (true);
            }
			else if (CMultiplayerLeaderboard.m_UserRank >= 3 && CMultiplayerLeaderboard.m_UserRank <= 10)
            {
				winningReward_3.transform.GetChild (0).gameObject.SetActive (true);
            }
			else if (CMultiplayerLeaderboard.m_UserRank > 10 && CMultiplayerLeaderboard.m_UserRank <= top_20_percent)
            {
				winningReward_4.transform.GetChild (0).gameObject.SetActive (true);
            }
			else if (CMultiplayerLeaderboard.m_UserRank > top_20_percent && CMultiplayerLeaderboard.m_UserRank <= top_50_percent)
            {
				winningReward_5.transform.GetChild (0).gameObject.SetActive (true);
            }
			
		}
		
		
		/// <summary>
		/// Disables the back button until OnClickTournamentSummary closes the popup.
		/// </summary>
		private void ShowTournamentSummaryPopup()
		{

			if(!CGameSettings.isAnyLeagueRunning)
			{
				matchFeeSummary.gameObject.SetActive (false);
				matchTimeSummary.gameObject.SetActive (false);
			}

			backButtonActive=false;
			m_tournamentSummary.SetActive(true);
		}

		/// <summary>
		/// Re-enables the back button, and with no running league replaces the "Checking for
		/// reward.." text set by disableLeaderboard.
		/// </summary>
		public void showNoLeaguePopup()
		{

			backButtonActive=true;

			if (!CGameSettings.isAnyLeagueRunning) {
							leagueOverString.text = "No league is available";
			}
		

		}

			/// <summary>
			/// Inverse of getEncodedInt: it decodes Base64 and reverses the bytes on little-endian
			/// hardware before reading, so both read the stored bytes in big-endian order; a string
			/// not valid Base64 makes FromBase64String throw.
			/// </summary>
			public static int getDecodedInt(string str)
			{
					
					byte[] b= System.Convert.FromBase64String(str);
					if(BitConverter.IsLittleEndian)
					{
							Array.Reverse(b);
					}
					
					return BitConverter.ToInt32(b, 0);

			}

			/// <summary>
			/// Writes the int as four big-endian bytes in Base64, whatever the hardware byte order;
			/// 1 becomes bytes 00 00 00 01 and the string "AAAAAQ==".
			/// </summary>
			public static string getEncodedInt(int encodingInt)
			{
				byte[] bytes = BitConverter.GetBytes(encodingInt);
				if (BitConverter.IsLittleEndian)
					Array.Reverse(bytes);
				byte[] encoded = bytes;
				string result = System.Convert.ToBase64String(encoded);
				return result;
				
			}

			public void OnCloseNoDataAvailable()
			{
				OpponentPlayingTeamInfoNotAvailable.SetActive(false);
			}
			#endregion
}
