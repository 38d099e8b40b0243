/*
 * Builds and fills a two-tab cricket scorecard page: tab one shows the first innings and tab two
 * the second, each with a batting grid and a bowling grid of eleven cloned strip rows.
 * Instantiations clones the strip prefabs into the four grids, and OnStart then reads the shared
 * match score manager together with the global innings and batting-side settings to write extras,
 * totals, overs, fall of wickets, the target and per-player rows, and chooses which tab, buttons
 * and target label are visible. Click handlers switch tabs and batting/bowling panels by swapping
 * sprite names and active states. OnClickSkip posts timing and result events for a finished second
 * innings before handing control back to the game FSM, and OnNextButtonClick runs the callback
 * stored by SetNextCallBack before advancing the FSM.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class CScorePage : CUIPage
{
	/// <summary>
	/// Team names in the two tab headers, written only through SetCountryName.
	/// </summary>
	public UILabel m_lblFirstCountryName = null;
	public UILabel m_lblSecondCountryName = null;

	/// <summary>
	/// Text is one more than the first-innings total, or the fixed target in OnlyBatting mode (see
	/// SetTargetScore); the label and its container object at the next line are shown or hidden
	/// separately in OnStart.
	/// </summary>
	public UILabel m_lblTargetScoreNumber = null;
	public GameObject m_TargetScoreNumber = null;
	
	/// <summary>
	/// Tab one summary labels. SetOversAndExtraRunsTAB1 writes them for whichever side batted
	/// first.
	/// </summary>
	public UILabel m_lblExtras = null;
	public UILabel m_lblWide = null;
	public UILabel m_lblNoBall = null;
	public UILabel m_lblBye = null;
	public UILabel m_lblTotalScore = null;
	public UILabel m_TAB1FOW = null;
	public UILabel m_lblOvers = null;
	public UILabel m_TAB1RunRate = null;

	/// <summary>
	/// Grids that receive eleven cloned strips each. Batting rows are laid out by
	/// UIGrid.Reposition, and bowling rows are positioned by hand.
	/// </summary>
	public UIGrid m_TAB1BattingGrid = null;
	public UIGrid m_TAB1BowlingGrid = null;
	public GameObject m_TAB1GridPanel = null;

	/// <summary>
	/// Strip instances for tab one. Batting row i shows the i-th team entry, while bowling rows are
	/// packed so that only players who have bowled fill the first slots.
	/// </summary>
	private List<GameObject> m_BattingStripList = null;
	private List<GameObject> m_BowlingStripList = null;

	public GameObject m_TAB1BtnBattingButton = null;
	public GameObject m_TAB1BtnBowlingButton = null;

	/// <summary>
	/// The normalSprite of these buttons is swapped between two sprite names so that the selected
	/// panel's button looks different from the other.
	/// </summary>
	public UIButton m_TAB1BtnBattingUIButton = null;
	public UIButton m_TAB1BtnBowlingUIButton = null;

	/// <summary>
	/// Tab one content panels; the batting and bowling click handlers show exactly one of them.
	/// </summary>
	public GameObject m_BattingPanelObject = null;
	public GameObject m_BowlingPanelObject = null;

	// TAB 2

	public UILabel m_TAB2_lblExtras = null;
	/// <summary>
	/// Tab two summary labels. SetOversAndExtraRunsTAB2 writes them only during the second innings,
	/// so in the first innings they keep whatever text they already had.
	/// </summary>
	public UILabel m_TAB2_lblWide = null;
	public UILabel m_TAB2_lblNoBall = null;
	public UILabel m_TAB2_lblBye = null;
	public UILabel m_TAB2_lblTotalScore = null;
	public UILabel m_TAB2_lblFOW = null;
	
	public UILabel m_TAB2_lblOvers = null;
	public UILabel m_TAB2RunRate = null;

	/// <summary>
	/// Tab two grids, built the same way as the tab one grids.
	/// </summary>
	public UIGrid m_TAB2_BattingGrid = null;
	public UIGrid m_TAB2_BowlingGrid = null;

	public GameObject m_TAB2_GridPanel = null;
	
	/// <summary>
	/// Strip instances for tab two, indexed in the same way as the tab one lists.
	/// </summary>
	private List<GameObject> m_TAB2_BattingStripList = null;
	private List<GameObject> m_TAB2_BowlingStripList = null;
	
	public GameObject m_TAB2_BtnBattingButton = null;
	public GameObject m_TAB2_BtnBowlingButton = null;
	
	public UIButton m_TAB2_BtnBattingUIButton = null;
	public UIButton m_TAB2_BtnBowlingUIButton = null;
	
	/// <summary>
	/// Tab two content panels, toggled by the opponent batting and bowling click handlers.
	/// </summary>
	public GameObject m_TAB2_BattingPanelObject = null;
	public GameObject m_TAB2_BowlingPanelObject = null;
	/// <summary>
	/// Shown by OnStart only when the current innings is the second.
	/// </summary>
	public GameObject m_SecondInningButton = null;

	/// <summary>
	/// The name of the Sprite behind each of these is set to one of two sprite names to mark which
	/// tab is selected.
	/// </summary>
	public UI2DSprite m_CountryOneSprite = null;
	public UI2DSprite m_CountryTwoeSprite = null;

	/// <summary>
	/// Prefabs cloned eleven times into each grid by the grid setup methods.
	/// </summary>
	public GameObject m_BatttingPlayerStrip = null;
	public GameObject m_BowlingPlayerStrip = null;

	/// <summary>
	/// Static, so it outlives page instances. It is reassigned only during the first innings, and
	/// then it points at the batting side's list in the score manager rather than a copy. In the
	/// second innings, tab one keeps showing that same list object, or an empty new list if the
	/// page never started during a first innings.
	/// </summary>
	private static List<CTeamDataVO> m_BattingListForTAb1 = null;
	
	/// <summary>
	/// Set by the country click handlers.
	/// </summary>
	public bool m_ISFirstInning = false;
	public bool m_ISSecondInningStarted = false;
	/// <summary>
	/// Chooses the tab: true shows tab one's grid panel and highlights the first country sprite,
	/// false shows tab two.
	/// </summary>
	public bool m_ISFirstTabSelected = false;

	/// <summary>
	/// Vector3.zero serves as "not yet captured", so only the first OnStart records the bowling
	/// button's local position and later starts keep that value.
	/// </summary>
	public Vector3 m_OriginalBowlingButtonPosition = Vector3.zero;
	
	public GameObject m_btnNext = null;
	public GameObject m_btnBack = null;
	
	/// <summary>
	/// Optional action run by OnNextButtonClick before the FSM advances; set through
	/// SetNextCallBack.
	/// </summary>
	private Action m_OnNextClicked;
	
	#region INTANTIATION
	/// <summary>
	/// Static flags shared across instances; OnClickSkip resets bComingFromWDSResultPage to false
	/// on every call.
	/// </summary>
	public static bool bComingFromWDSResultPage = false;
	public static GameObject iActivateObject = null;
	#endregion
	
	#region STD FUNCTIONS
	/// <summary>
	/// Sets the page id after base initialisation; DoCloseforWDS later removes the page by this id.
	/// </summary>
	public override void Initialize()
	{
		base.Initialize();
		m_PageId = EUIPageId.SCORE_CARD_PAGE;
	}

	/// <summary>
	/// Rebuilds all four grids. The tab two setup methods also fill their rows straight away, while
	/// tab one rows are filled only in OnStart.
	/// </summary>
	public override void Instantiations()
	{
		base.Instantiations();
		
		SetBattingGridForTAB1();
		SetBowlingGridForTAB1();

		SetBattingGridForTAB2();
		SetBowlingGridForTAB2();

	}
	
	/// <summary>
	/// Runs each time the page opens. It sets button visibility, refreshes every label and row from
	/// the live score manager, then chooses the tab, target visibility and team names from the
	/// innings, game mode and build.
	/// </summary>
	protected override void OnStart()
	{
		base.OnStart();
		
		// Inverts the toss page's m_isUserBatting flag on every start of this page.
		if(CTossPage.instance.m_isUserBatting)
		{
			CTossPage.instance.m_isUserBatting = false;
		}
		else
		{
			CTossPage.instance.m_isUserBatting = true;
		}

		// Button visibility depends on the transition into ScoreState. Coming from PauseState
		// shows Back only; coming from BeforeResetForNextBall or ResultState shows Next only. Any
		// other transition leaves both buttons as they were.
		if(CInGameFSM.InGameFSM.m_previousInGameState.m_stateEvent == CInGameState.StateEvents.PauseState 
		   && CInGameFSM.InGameFSM.m_currentInGameState.m_stateEvent == CInGameState.StateEvents.ScoreState)
		{
			ActiveBackButton(true);
			ActiveNextButton(false);
		}
		else if(CInGameFSM.InGameFSM.m_previousInGameState.m_stateEvent == CInGameState.StateEvents.BeforeResetForNextBall
		        && CInGameFSM.InGameFSM.m_currentInGameState.m_stateEvent == CInGameState.StateEvents.ScoreState)
		{
			ActiveBackButton(false);
			ActiveNextButton(true);
		}
		else if(CInGameFSM.InGameFSM.m_previousInGameState.m_stateEvent == CInGameState.StateEvents.ResultState
		        && CInGameFSM.InGameFSM.m_currentInGameState.m_stateEvent == CInGameState.StateEvents.ScoreState)
		{
			ActiveBackButton(false);
			ActiveNextButton(true);
		}
		
		// The position is read before any tab switching in this method, so the captured value is
		// the button's layout position.
		if (m_OriginalBowlingButtonPosition == Vector3.zero)
		{
			m_OriginalBowlingButtonPosition = m_TAB1BtnBowlingButton.transform.localPosition;
		}
		// Summary labels and the target come first, then the grid rows. All of them read the score
		// manager as it is now, so reopening the page shows fresh numbers.
		SetOversAndExtraRunsTAB1();
		SetOversAndExtraRunsTAB2();
		SetTargetScore ();
		FillBattingDataForTAB1();
		FillBowlingDataForTAB1();
		FillBattingDataForTAB2();
		FillBowlingDataForTAB2();
		// Clears the tab flags and hides both grid panels, so the innings branch below decides
		// what becomes visible.
		m_ISSecondInningStarted = false;
		m_ISFirstTabSelected = false;
		m_TAB1GridPanel.SetActive(false);
		m_TAB2_GridPanel.SetActive(false);
		if(m_TargetScoreNumber != null)
		{
			m_TargetScoreNumber.SetActive(true);
		}
		// In the second innings, tab two is selected and the target is shown. In the first innings
		// the target is hidden unless the innings is already over, either by balls (total balls >
		// MaxBallToLoopAGame - 1, i.e. at least the limit) or by wickets reaching m_MaxWickets.
		// For example, with a limit of 12 balls, 12 balls bowled gives 12 > 11, so the target
		// appears.
		if(CGameSettings.ECurrentInning == CGameSettings.EMatchInnings.SecondInning)
		{
			m_ISSecondInningStarted = true;
			m_ISFirstTabSelected = false;
			NGUITools.SetActive(m_SecondInningButton, true);
			m_lblTargetScoreNumber.gameObject.SetActive(true);
		}
		else
		{
			m_ISSecondInningStarted = false;
			m_ISFirstTabSelected = true;
			NGUITools.SetActive(m_SecondInningButton, false);
			m_lblTargetScoreNumber.gameObject.SetActive(false);
			m_TargetScoreNumber.SetActive(false);
			if(CGameFSM.Instance.MatchScoreManager.GetTotalBalls() > CGameSettings.MaxBallToLoopAGame - 1
			   || CGameFSM.Instance.MatchScoreManager.GetTotalWickets() >= CGameSettings.m_MaxWickets)
			{
				if(CGameSettings.ECurrentInning == CGameSettings.EMatchInnings.FirstInning)
				{
					m_lblTargetScoreNumber.gameObject.SetActive(true);
					m_TargetScoreNumber.SetActive(true);
				}
			}
		}

		// Multiplayer hides the target container whatever the innings checks above decided.
		if(m_TargetScoreNumber != null)
		{
			if(CGameFSM.Instance.CurrentGameMode == CGameFSM.EGameMode.Multiplayer)
			{
				m_TargetScoreNumber.SetActive(false);
			}
		}
		
		// Applies the tab chosen above: the selected tab's sprite gets "TabBoxGradient", the other
		// gets "CommonBoxBlackBg", and only the matching grid panel is active.
		if(!m_ISSecondInningStarted)
		{
			m_CountryOneSprite.sprite2D.name = "TabBoxGradient";
			m_CountryTwoeSprite.sprite2D.name = "CommonBoxBlackBg";

			m_TAB1GridPanel.SetActive(true);
			m_TAB2_GridPanel.SetActive(false);
		}
		else
		{
			m_CountryOneSprite.sprite2D.name = "CommonBoxBlackBg";
			m_CountryTwoeSprite.sprite2D.name = "TabBoxGradient";

			m_TAB1GridPanel.SetActive(false);
			m_TAB2_GridPanel.SetActive(true);
		}

		// Both tabs start with the batting button style that the batting click handlers set, which
		// matches OnStop resetting both tabs to their batting panels.
		m_TAB1BtnBattingUIButton.normalSprite = "CommonBoxBlackBg";
		m_TAB1BtnBowlingUIButton.normalSprite = "TabBoxGradient";

		m_TAB2_BtnBattingUIButton.normalSprite = "CommonBoxBlackBg";
		m_TAB2_BtnBowlingUIButton.normalSprite = "TabBoxGradient";
		
		// A PC build in WorldTour labels the user side "You". Multiplayer takes the opponent's
		// display name from the multiplayer page. Every other case uses the team names looked up
		// by user and opposition team ID.
		if(CDebugSettings.Instance.RunningForPCBuild && CGameFSM.Instance.CurrentGameMode == CGameFSM.EGameMode.WorldTour)
		{
			SetCountryName("You", CGameFSM.Instance.TeamData.GetTeamByID(CGameFSM.Instance.OppositionTeamID).m_strTeamName);
		}
		else if(CGameFSM.Instance.CurrentGameMode == CGameFSM.EGameMode.Multiplayer)
		{
			SetCountryName(CGameFSM.Instance.TeamData.GetTeamByID(CGameFSM.Instance.UserTeamID).m_strTeamName,
			               CMultiplayerPage.Instance.OpponentName);

		}
		else
		{
			SetCountryName(CGameFSM.Instance.TeamData.GetTeamByID(CGameFSM.Instance.UserTeamID).m_strTeamName,
		               CGameFSM.Instance.TeamData.GetTeamByID(CGameFSM.Instance.OppositionTeamID).m_strTeamName);
		}
		
		// Once the batting continue-play FTUE step is complete, the FTUE manager is asked to raise
		// its show event.
		if(CGameFSM.Instance.FTUEManager.TestConditions(CFTUEManager.eFTUEStatus.Batting, CFTUEManager.eFTUEState.BattingContinuePlay, CFTUEManager.eFTUEStateStatus.Complete))
		{
			GameFSM.FTUEManager.EventRaiseForShow();
		}
	}
	
	/// <summary>
	/// Resets both tabs to their batting panels, so the next time the page opens it starts on
	/// batting.
	/// </summary>
	protected override void OnStop()
	{
		base.OnStop();
		
		OnUserBattingButtonClicked();
		OnOpponentBattingButtonClicked();
	}
	
	/// <summary>
	/// Back navigation is handled entirely by the game FSM.
	/// </summary>
	public void OnBackButtonClicked()
	{
		GameFSM.OnScoreBackClick();
	}
	
	/// <summary>
	/// Completes the FTUE if either the batting scoreboard step or the world-cup batting order step
	/// is complete. When the profile's FTUE status is Complete or ResultPageDetails and the match
	/// is in its second innings, it posts elapsed-time events for the current mode. The
	/// ScoreClickSkipCallback hand-off at the end runs in every case.
	/// </summary>
	public void OnClickSkip()
	{        
		if(GameFSM.FTUEManager.TestConditions(CFTUEManager.eFTUEStatus.Batting, CFTUEManager.eFTUEState.BattingScoreBoard, CFTUEManager.eFTUEStateStatus.Complete) ||
		   GameFSM.FTUEManager.TestConditions(CFTUEManager.eFTUEStatus.MainMenuWorldCupMatch, CFTUEManager.eFTUEState.WorldTourBattingOrder, CFTUEManager.eFTUEStateStatus.Complete))
		{
			GameFSM.FTUEManager.CompleteFTUE();
		}
		
		if (CUserProfileRC.Instance.GetFTUEStatus() == CFTUEManager.eFTUEStatus.Complete 
		    || CUserProfileRC.Instance.GetFTUEStatus() == CFTUEManager.eFTUEStatus.ResultPageDetails)
		{
			//Time Spend on World Tour
			if(GameFSM.CurrentGameMode == CGameFSM.EGameMode.WorldTour)
			{
				if(CGameSettings.ECurrentInning == CGameSettings.EMatchInnings.SecondInning)
				{
					float instance;
					// Each stored start time is a string parsed as seconds since startup, and
					// elapsed = realtimeSinceStartup - start. For example, "120.5" read at 300.0
					// posts 179.5. The string is cleared after posting, so a later skip fails
					// TryParse on the empty string and posts nothing twice.
					if(float.TryParse(CGameSettings.WorldTourStartTimimg,out instance))
					{
						//Display Difference
						DebugUtils.Log("<color=red>*******<world_tour_time_spent>*********</color>" +
						               (Time.realtimeSinceStartup - instance), 0, DebugCategory.ALL);
						CGameSettings.WorldTourStartTimimg = string.Empty;
						IXVANIAEventPost.Instance.PostTimings(string.Empty, Time.realtimeSinceStartup-instance, "world_tour_time_spent", string.Empty);
					}
					instance = 0.00f;
					// The per-side timing follows the side batting now: IsPlayerBatting picks the
					// batting timer, otherwise the bowling timer is used. Each timer is cleared
					// once it has been posted.
					if(CGameSettings.IsPlayerBatting)
					{
						if(float.TryParse(CGameSettings.playerinningTimimgBatting, out instance)){
							Debug.Log("<color=red>*******<playerinningTimimgBatting>*********</color>" + (Time.realtimeSinceStartup-instance));
							CGameSettings.playerinningTimimgBatting = string.Empty;
							IXVANIAEventPost.Instance.PostTimings(string.Empty, Time.realtimeSinceStartup-instance, "world_tour_batting_time_spent", string.Empty);
						}
						}
					else
					{
						if(float.TryParse(CGameSettings.playerinningTimimgBowling, out instance))
						{
							Debug.Log("<color=red>*******<playerinningTimimgBowling>*********</color>" + (Time.realtimeSinceStartup-instance));
							CGameSettings.playerinningTimimgBowling = string.Empty;
							IXVANIAEventPost.Instance.PostTimings(string.Empty, Time.realtimeSinceStartup-instance, "world_tour_bowling_time_spent", string.Empty);
						}
					}
				}				
			}

			// WorldCup posts the same pair of timings as WorldTour, but the per-side timing goes
			// first and the whole-match timing second.
			if(GameFSM.CurrentGameMode == CGameFSM.EGameMode.WorldCup)
			{
				if(CGameSettings.ECurrentInning == CGameSettings.EMatchInnings.SecondInning)
				{
					float instance;
					if(CGameSettings.IsPlayerBatting)
					{
						if(float.TryParse(CGameSettings.playerinningTimimgBatting, out instance)){
							Debug.Log("<color=red>*******<playerinningTimimgBatting>*********</color>" + (Time.realtimeSinceStartup-instance));
							CGameSettings.playerinningTimimgBatting = string.Empty;
							IXVANIAEventPost.Instance.PostTimings(string.Empty, Time.realtimeSinceStartup-instance, "world_cup_batting_time_spent", string.Empty);
						}
						}
					else
					{
						if(float.TryParse(CGameSettings.playerinningTimimgBowling, out instance)){
							Debug.Log("<color=red>*******<playerinningTimimgBowling>*********</color>" + (Time.realtimeSinceStartup-instance));
							CGameSettings.playerinningTimimgBowling = string.Empty;
							IXVANIAEventPost.Instance.PostTimings(string.Empty, Time.realtimeSinceStartup-instance, "world_cup_bowling_time_spent", string.Empty);
						}
					}

					instance = 0.00f;
					if(float.TryParse(CGameSettings.WorldCupStartTimimg, out instance))
					{
						//Display Difference
						DebugUtils.Log("<color=red>*******<world_cup_time_spent>*********</color>" +
						               (Time.realtimeSinceStartup - instance), 0, DebugCategory.ALL);
						CGameSettings.WorldCupStartTimimg = string.Empty;
						IXVANIAEventPost.Instance.PostTimings(string.Empty, Time.realtimeSinceStartup-instance, "world_cup_time_spent", string.Empty);
					}
					}				
			}


			// QuickMatch posts a game-action event with the match result, the opposition ID and a
			// score summary, followed by the same per-side and whole-match timings.
			if(GameFSM.CurrentGameMode == CGameFSM.EGameMode.QuickMatch)
			{
				if(CGameSettings.ECurrentInning == CGameSettings.EMatchInnings.SecondInning)
				{
					// The summary string is
					// userScore_userWickets_opponentBallsBowled_opponentScore_opponentWickets_userBallsBowled.
					// For example, 150, 3, 120, 140, 10 and 114 give "150_3_120_140_10_114"; the
					// opponent's balls bowled are the balls the user faced.
					CMatchScoreManager a_ScoreMgr = CGameFSM.Instance.MatchScoreManager;

					int userTotalScore = a_ScoreMgr.m_UserMatchData.m_TotalScore;
					int oppoTotalScore = a_ScoreMgr.m_OpponentMatchData.m_TotalScore;
					
					//Post Game Event
					if (CUserProfileRC.Instance.GetFTUEStatus() == CFTUEManager.eFTUEStatus.Complete 
					    || CUserProfileRC.Instance.GetFTUEStatus() == CFTUEManager.eFTUEStatus.ResultPageDetails)
					{
						IXVANIAEventPost.Instance.PostGameActions("quick_match", CGameFSM.Instance.MatchScoreManager.MatchResult.ToString().ToLower(),
						                                       "" + CGameFSM.Instance.OppositionTeamID,
						                                       userTotalScore + "_" + a_ScoreMgr.m_UserMatchData.m_TotalWickets + "_" + a_ScoreMgr.m_OpponentMatchData.m_BallsBowled + "_"
						                                       + oppoTotalScore + "_" + a_ScoreMgr.m_OpponentMatchData.m_TotalWickets + "_" 
						                                       + a_ScoreMgr.m_UserMatchData.m_BallsBowled,
						                                       "" + CExperiencePointsSystem.p_ExperiencePointsInstance.GetUserCurrentLevel(),
						                                       "" + 0);
					}
					
					float instance;
					if(CGameSettings.IsPlayerBatting)
					{
						if(float.TryParse(CGameSettings.playerinningTimimgBatting, out instance)){
							Debug.Log("<color=red>*******<playerinningTimimgBatting>*********</color>" + (Time.realtimeSinceStartup-instance));
							CGameSettings.playerinningTimimgBatting = string.Empty;
							IXVANIAEventPost.Instance.PostTimings(string.Empty, Time.realtimeSinceStartup-instance, "quick_match_batting_time_spent", string.Empty);
						}
						}
					else
					{
						if(float.TryParse(CGameSettings.playerinningTimimgBowling, out instance))
						{
							Debug.Log("<color=red>*******<playerinningTimimgBowling>*********</color>" + (Time.realtimeSinceStartup-instance));
							CGameSettings.playerinningTimimgBowling = string.Empty;
							IXVANIAEventPost.Instance.PostTimings(string.Empty, Time.realtimeSinceStartup-instance, "quick_match_bowling_time_spent", string.Empty);
						}
					}
					instance = 0.00f;
					if(float.TryParse(CGameSettings.QuickstartTimimg, out instance))
					{
						//Display Difference
						DebugUtils.Log("<color=red>*******<quick_match_time_spent>*********</color>" +
						               (Time.realtimeSinceStartup - instance), 0, DebugCategory.ALL);
						CGameSettings.QuickstartTimimg = string.Empty;
						IXVANIAEventPost.Instance.PostTimings(string.Empty, Time.realtimeSinceStartup-instance, "quick_match_time_spent", string.Empty);
					}
					}
			}
			
		}
		// Always runs, whether or not any analytics were posted, and then clears the static
		// WDS-result flag.
		GameFSM.ScoreClickSkipCallback();
		bComingFromWDSResultPage = false;
	}    
	
	/// <summary>
	/// Swaps this page for the WDS result screen, relying on m_PageId set in Initialize.
	/// </summary>
	private void DoCloseforWDS()
	{
		CUIManager.Instance.RemovePage(m_PageId);
		CUIManager.Instance.AddPage(EUIPageId.WDS_RESULT_SCREEN_NEW, null);
	}
	
	#endregion
	#region CLICK_EVENT_HANDLER
	
	/// <summary>
	/// The country header clicks set both flags together and refresh the tab visuals.
	/// </summary>
	private void OnFirstCountryButtonClicked()
	{
		m_ISFirstInning = true;
		m_ISFirstTabSelected = true;

		UpdateCountryButtonSprites();
	}
	
	private void OnSecondCountryButtonClicked()
	{
		m_ISFirstInning = false;
		m_ISFirstTabSelected = false;

		UpdateCountryButtonSprites();
	}

	/// <summary>
	/// Hover re-applies only this sprite's selected or unselected name, based on the current tab
	/// flag, and leaves the panels unchanged.
	/// </summary>
	private void OnFirstCountryButtonMouseOver()
	{
		if(m_ISFirstTabSelected)
		{
			m_CountryOneSprite.sprite2D.name = "TabBoxGradient";
		}
		else
		{
			m_CountryOneSprite.sprite2D.name = "CommonBoxBlackBg";
		}
	}
	
	private void OnSecondCountryButtonMouseOver()
	{
		if(!m_ISFirstTabSelected)
		{
			m_CountryTwoeSprite.sprite2D.name = "TabBoxGradient";

		}
		else
		{
			m_CountryTwoeSprite.sprite2D.name = "CommonBoxBlackBg";
		}
	}

	/// <summary>
	/// Applies the same tab visuals as the tab branch in OnStart: sprite names for both headers,
	/// and exactly one grid panel active.
	/// </summary>
	private void UpdateCountryButtonSprites()
	{
		if(m_ISFirstTabSelected)
		{
			m_CountryOneSprite.sprite2D.name = "TabBoxGradient";
			m_CountryTwoeSprite.sprite2D.name = "CommonBoxBlackBg";
			
			m_TAB1GridPanel.SetActive(true);
			m_TAB2_GridPanel.SetActive(false);
		}
		else
		{
			m_CountryOneSprite.sprite2D.name = "CommonBoxBlackBg";
			m_CountryTwoeSprite.sprite2D.name = "TabBoxGradient";
			
			m_TAB1GridPanel.SetActive(false);
			m_TAB2_GridPanel.SetActive(true);
		}
	}

	
	#endregion
	#region CUSTOM_FUNCTIONS
	/// <summary>
	/// Destroys whatever children the grid already holds, clears the list, clones eleven batting
	/// strips and lets the grid reposition them. The fill methods index these rows by team
	/// position, so they expect at most eleven team entries.
	/// </summary>
	private void SetBattingGridForTAB1()
	{
		if(m_BattingStripList == null)
		{
			m_BattingStripList = new List<GameObject>();
		}

		BetterList<Transform> a_TempChildList = new BetterList<Transform>();
		a_TempChildList = m_TAB1BattingGrid.GetChildList();

		if( a_TempChildList.size > 0)
		{
			foreach(Transform a_ChildTransform in a_TempChildList)
			{
				NGUITools.Destroy(a_ChildTransform.gameObject);
			}
		}
		
		m_BattingStripList.Clear();
		for (int k_Index = 0; k_Index < 11; k_Index++)
		{
			m_BattingStripList.Add(NGUITools.AddChild(m_TAB1BattingGrid.gameObject, m_BatttingPlayerStrip));
		}

		m_TAB1BattingGrid.Reposition();

	}
	
	/// <summary>
	/// The bowling panel is made active while the strips are cloned and deactivated afterwards.
	/// Each strip is placed by hand at y = index × -cellHeight (with a cellHeight of 40, row 3 sits
	/// at -120) and hidden until FillBowlingDataForTAB1 shows it.
	/// </summary>
	private void SetBowlingGridForTAB1()
	{
		if(m_BowlingStripList == null)
		{
			m_BowlingStripList = new List<GameObject>();
		}
		m_BowlingPanelObject.SetActive(true);
		BetterList<Transform> a_TempChildList = new BetterList<Transform>();
		a_TempChildList = m_TAB1BowlingGrid.GetChildList();
		if( a_TempChildList.size > 0)
		{
			foreach(Transform a_ChildTransform in a_TempChildList)
			{
				NGUITools.Destroy(a_ChildTransform.gameObject);
			}
		}
		m_BowlingStripList.Clear();
		
		for (int k_Index = 0; k_Index < 11; k_Index++)
		{
			m_BowlingStripList.Add(NGUITools.AddChild(m_TAB1BowlingGrid.gameObject, m_BowlingPlayerStrip));
			m_BowlingStripList[k_Index].transform.localPosition = new Vector3(0f, k_Index*-m_TAB1BowlingGrid.cellHeight, 0f);
			m_BowlingStripList[k_Index].SetActive(false);
		}

		m_BowlingPanelObject.SetActive(false);

	}
	
	
	/// <summary>
	/// Fills one batting row per entry of the first-innings batting list, in team order. It needs
	/// SetBattingGridForTAB1 to have run first so that the strips exist.
	/// </summary>
	private void FillBattingDataForTAB1()
	{
		if(m_BattingListForTAb1 == null)
		{
			m_BattingListForTAb1 = new List<CTeamDataVO>();
		}

		// Only in the first innings does the static list capture the side batting now. In the
		// second innings the previously captured list is reused, because the current batting side
		// is then the other team.
		if(CGameSettings.ECurrentInning == CGameSettings.EMatchInnings.FirstInning)
		{
			if(CGameSettings.IsPlayerBatting)
			{
				m_BattingListForTAb1 = CGameFSM.Instance.MatchScoreManager.m_UserMatchData.m_TeamData;
			}
			else
			{
				m_BattingListForTAb1 = CGameFSM.Instance.MatchScoreManager.m_OpponentMatchData.m_TeamData;
			}
		}
		
		int k_Counter = 0;
		
		foreach(CTeamDataVO a_Data in m_BattingListForTAb1)
		{
			CBattingUIData a_BatterScoreInfo = m_BattingStripList[k_Counter].GetComponent < CBattingUIData >();
			a_BatterScoreInfo.m_PlayerBattingData.a_lblPlayerName.text = a_Data.ModelPlayer.m_strPlayerName;
			// Players still to bat show only their name. Players who have batted show their stats,
			// and an empty wicket string means they are not out.
			if(a_Data.m_bStillToBat == false)
			{
				a_BatterScoreInfo.m_PlayerBattingData.a_lblPlayerRuns.text = a_Data.m_RunsScored.ToString();
				a_BatterScoreInfo.m_PlayerBattingData.a_lblPlayerballs.text = a_Data.m_BallsFaced.ToString();
				a_BatterScoreInfo.m_PlayerBattingData.a_lblPlayer4s.text = a_Data.m_Fours.ToString();
				a_BatterScoreInfo.m_PlayerBattingData.a_lblPlayer6s.text = a_Data.m_Sixes.ToString();
				if(a_Data.m_WicketString == string.Empty)
				{
					a_BatterScoreInfo.m_PlayerBattingData.a_lblPlayerWicketDetails.text = "Not Out";
				}
				else
				{
					a_BatterScoreInfo.m_PlayerBattingData.a_lblPlayerWicketDetails.text = a_Data.m_WicketString;
				}
			}
			else
			{
				a_BatterScoreInfo.m_PlayerBattingData.a_lblPlayerRuns.text = string.Empty;
				a_BatterScoreInfo.m_PlayerBattingData.a_lblPlayerballs.text = string.Empty;
				a_BatterScoreInfo.m_PlayerBattingData.a_lblPlayer4s.text = string.Empty;
				a_BatterScoreInfo.m_PlayerBattingData.a_lblPlayer6s.text = string.Empty;
				a_BatterScoreInfo.m_PlayerBattingData.a_lblPlayerWicketDetails.text = string.Empty;
			}
			
			// The level shown is 1-based. WorldTour uses CurrentBattingLevel + 1, and other modes
			// use the level type + 1, with negative types shown as "1" (a type of 2 shows "3").
			// SetDeactive clears the tier visuals before SetActive applies the player's tier.
			if(CGameFSM.Instance.CurrentGameMode == CGameFSM.EGameMode.WorldTour)
			{
				DebugUtils.Log("====> " + a_Data.ModelPlayer.m_strPlayerName + " ==> " + a_Data.ModelPlayer.CurrentBattingLevel, 0, DebugCategory.ALL);
				a_BatterScoreInfo.m_PlayerBattingData.a_lblPlayerLevel.text = (a_Data.ModelPlayer.CurrentBattingLevel + 1).ToString();
				a_BatterScoreInfo.SetDeactive();
				a_BatterScoreInfo.SetActive(a_Data.ModelPlayer.BattingTier);
			}
			else
			{
				if(a_Data.ModelPlayer.m_eWCBattingLevelType < 0)
				{
					a_BatterScoreInfo.m_PlayerBattingData.a_lblPlayerLevel.text = "1";
				}
				else
				{
					a_BatterScoreInfo.m_PlayerBattingData.a_lblPlayerLevel.text = ((int)a_Data.ModelPlayer.m_eWCBattingLevelType + 1).ToString();
				}
				a_BatterScoreInfo.SetDeactive();
				a_BatterScoreInfo.SetActive(a_Data.ModelPlayer.m_eWCBattingTier);
			}
			k_Counter++;
		}	
	}
	
	
	/// <summary>
	/// Fills tab one with the side that bowled in the first innings. In the first innings that is
	/// the team not batting now; in the second innings it is the team batting now, because the
	/// sides have swapped.
	/// </summary>
	private void FillBowlingDataForTAB1()
	{
		List < CTeamDataVO > a_BowlingList = new List<CTeamDataVO>();
		if(CGameSettings.ECurrentInning == CGameSettings.EMatchInnings.FirstInning)
		{
			if(CGameSettings.IsPlayerBatting)
			{
				a_BowlingList = CGameFSM.Instance.MatchScoreManager.m_OpponentMatchData.m_TeamData;
			}
			else
			{
				a_BowlingList = CGameFSM.Instance.MatchScoreManager.m_UserMatchData.m_TeamData;
			}
		}
		else
		{
			if(!CGameSettings.IsPlayerBatting)
			{
				a_BowlingList = CGameFSM.Instance.MatchScoreManager.m_OpponentMatchData.m_TeamData;
			}
			else
			{
				a_BowlingList = CGameFSM.Instance.MatchScoreManager.m_UserMatchData.m_TeamData;
			}
		}
		
		int l_Counter = 0;
		
		
		// Only players with at least one ball bowled get a row, and l_Counter advances only for
		// them, so bowlers are packed into consecutive strips. A non-bowler hides the next unused
		// strip.
		foreach(CTeamDataVO a_Data in a_BowlingList)
		{
			if(a_Data.m_BallsBowled > 0)
			{
				m_BowlingStripList[l_Counter].SetActive(true);
				CBowlingUIData a_BowlingScoreInfo = m_BowlingStripList[l_Counter].GetComponent < CBowlingUIData >();
				a_BowlingScoreInfo.m_PlayerBowlingData.a_lblPlayerName.text = a_Data.ModelPlayer.m_strPlayerName;
				a_BowlingScoreInfo.m_PlayerBowlingData.a_lblPlayerRuns.text = a_Data.m_RunsGiven.ToString();
				
				// Overs are written as completed overs "." balls remaining, for example 14 balls
				// gives "2.2". The maiden count is written as "0" for every bowler.
				int k_Over = (int)Mathf.Floor(a_Data.m_BallsBowled / 6f);
				int k_Ball = a_Data.m_BallsBowled % 6; 
				string a_Str = k_Over + "." + k_Ball;
				a_BowlingScoreInfo.m_PlayerBowlingData.a_lblPlayerOvers.text = a_Str;
				
				a_BowlingScoreInfo.m_PlayerBowlingData.a_lblPlayerMaidenOvers.text = "0";
				a_BowlingScoreInfo.m_PlayerBowlingData.a_lblPlayerWickets.text = a_Data.m_WicketsGained.ToString();
				
				
				// Same 1-based level rule as the batting rows, using the bowling level and tier.
				if(CGameFSM.Instance.CurrentGameMode == CGameFSM.EGameMode.WorldTour)
				{
					a_BowlingScoreInfo.m_PlayerBowlingData.a_lblPlayerLevel.text = (a_Data.ModelPlayer.CurrentBowlingLevel + 1).ToString();
					a_BowlingScoreInfo.SetDeactive();
					a_BowlingScoreInfo.SetActive(a_Data.ModelPlayer.BowlingTier);
				}
				else
				{
					if(a_Data.ModelPlayer.m_eWCBowlingLevelType < 0)
					{
						a_BowlingScoreInfo.m_PlayerBowlingData.a_lblPlayerLevel.text = "1";
					}
					else
					{
						a_BowlingScoreInfo.m_PlayerBowlingData.a_lblPlayerLevel.text = ((int)a_Data.ModelPlayer.m_eWCBowlingLevelType + 1).ToString();
					}
					a_BowlingScoreInfo.SetDeactive();
					a_BowlingScoreInfo.SetActive(a_Data.ModelPlayer.m_eWCBowlingTier);
				}

				l_Counter++;
			}
			else
			{
				m_BowlingStripList[l_Counter].SetActive(false);
			}
		}
	}
	
	/// <summary>
	/// Shows tab one's batting panel; the selected button gets "CommonBoxBlackBg" and the other
	/// gets "TabBoxGradient".
	/// </summary>
	public void OnUserBattingButtonClicked()
	{
		DebugUtils.Log("Moving Bowling Grid down", 0, DebugCategory.ALL);

		NGUITools.SetActive(m_BattingPanelObject, true);
		NGUITools.SetActive(m_BowlingPanelObject, false);

		m_TAB1BtnBattingUIButton.normalSprite = "CommonBoxBlackBg";
		m_TAB1BtnBowlingUIButton.normalSprite = "TabBoxGradient";
	}
	
	/// <summary>
	/// Mirror of the batting handler: shows the bowling panel and swaps the two button sprites.
	/// </summary>
	public void OnUserBowlingButtonClicked()
	{
		NGUITools.SetActive(m_BattingPanelObject, false);
		NGUITools.SetActive(m_BowlingPanelObject, true);

		m_TAB1BtnBattingUIButton.normalSprite = "TabBoxGradient";
		m_TAB1BtnBowlingUIButton.normalSprite = "CommonBoxBlackBg";
	}
	
	/// <summary>
	/// Writes tab one's summary for the side that batted first. In the first innings that is the
	/// side batting now; in the second innings it is the side not batting now. Overs come from the
	/// other team's balls bowled, the extras breakdown is summed over the other team's players, and
	/// the fall of wickets comes from the batting side.
	/// </summary>
	private void SetOversAndExtraRunsTAB1()
	{
		CMatchScoreManager a_ScoreManager = CGameFSM.Instance.MatchScoreManager;
		if(CGameSettings.ECurrentInning == CGameSettings.EMatchInnings.FirstInning)
		{
			if(CGameSettings.IsPlayerBatting)
			{
				m_lblExtras.text = a_ScoreManager.m_UserMatchData.m_TotalExtras.ToString();
				
				int l_UserTotalScore = a_ScoreManager.m_UserMatchData.m_TotalScore;
				
				m_lblTotalScore.text = l_UserTotalScore.ToString() + "/" + a_ScoreManager.m_UserMatchData.m_TotalWickets;

				m_TAB1RunRate.text = (a_ScoreManager.m_UserMatchData.m_CurrentRunRate).ToString();
				
				// For example, 27 balls bowled gives 4 overs and 3 balls, so "4.3". For 1 to 5
				// balls the special branch writes "0.n", the same text the general formula would
				// produce, and 0 balls gives "0.0".
				int l_Over = (int)Mathf.Floor(a_ScoreManager.m_OpponentMatchData.m_BallsBowled / 6f);
				int l_Ball = a_ScoreManager.m_OpponentMatchData.m_BallsBowled % 6; 
				if(a_ScoreManager.m_OpponentMatchData.m_BallsBowled < 6
				   && a_ScoreManager.m_OpponentMatchData.m_BallsBowled > 0)
				{
					m_lblOvers.text = "0." + a_ScoreManager.m_OpponentMatchData.m_BallsBowled;
				}
				else
				{
					m_lblOvers.text = l_Over + "." + l_Ball;					
				}

				int l_WideRunsTotal = 0;
				int l_NoBallRunsTotal = 0;
				int l_ByeRunsTotal = 0;
				
				// Wides, no-balls and byes are recorded on the bowling team's player entries, so
				// each of the three totals sums over that team.
				foreach(CTeamDataVO a_Data in a_ScoreManager.m_OpponentMatchData.m_TeamData)
				{
					l_WideRunsTotal += a_Data.m_WideBall;
					l_NoBallRunsTotal += a_Data.m_NoBall;
					l_ByeRunsTotal += a_Data.m_ByeRuns;
				}
				m_lblWide.text = l_WideRunsTotal.ToString();
				m_lblNoBall.text = l_NoBallRunsTotal.ToString();
				m_lblBye.text = l_ByeRunsTotal.ToString();
				
				m_TAB1FOW.text = CGameFSM.Instance.MatchScoreManager.m_UserMatchData.m_FOW;

			}
			else
			{
				m_lblExtras.text = a_ScoreManager.m_OpponentMatchData.m_TotalExtras.ToString();
				
				int l_OppTotalScore = a_ScoreManager.m_OpponentMatchData.m_TotalScore;
				
				m_lblTotalScore.text = l_OppTotalScore.ToString() + "/" + a_ScoreManager.m_OpponentMatchData.m_TotalWickets;

				m_TAB1RunRate.text = (a_ScoreManager.m_OpponentMatchData.m_CurrentRunRate.ToString());
				
				int l_Over = (int)Mathf.Floor(a_ScoreManager.m_UserMatchData.m_BallsBowled / 6f);
				int l_Ball = a_ScoreManager.m_UserMatchData.m_BallsBowled % 6; 
				if(a_ScoreManager.m_UserMatchData.m_BallsBowled < 6
				   && a_ScoreManager.m_UserMatchData.m_BallsBowled > 0)
				{
					m_lblOvers.text = "0." + a_ScoreManager.m_UserMatchData.m_BallsBowled;
				}
				else
				{
					m_lblOvers.text = l_Over + "." + l_Ball;					
				}
				
				
				int l_WideRunsTotal = 0;
				int l_NoBallRunsTotal = 0;
				int l_ByeRunsTotal = 0;
				
				foreach(CTeamDataVO a_Data in a_ScoreManager.m_UserMatchData.m_TeamData)
				{
					l_WideRunsTotal += a_Data.m_WideBall;
					l_NoBallRunsTotal += a_Data.m_NoBall;
					l_ByeRunsTotal += a_Data.m_ByeRuns;
				}

				m_lblWide.text = l_WideRunsTotal.ToString();
				m_lblNoBall.text = l_NoBallRunsTotal.ToString();
				m_lblBye.text = l_ByeRunsTotal.ToString();
				
				m_TAB1FOW.text = CGameFSM.Instance.MatchScoreManager.m_OpponentMatchData.m_FOW;
			}

		}
		else
		{
			if(!CGameSettings.IsPlayerBatting)
			{
				m_lblExtras.text = a_ScoreManager.m_UserMatchData.m_TotalExtras.ToString();
				
				int l_UserTotalScore = a_ScoreManager.m_UserMatchData.m_TotalScore;
				
				m_lblTotalScore.text = l_UserTotalScore.ToString() + "/" + a_ScoreManager.m_UserMatchData.m_TotalWickets;

				m_TAB1RunRate.text = (a_ScoreManager.m_UserMatchData.m_CurrentRunRate.ToString());
				
				int l_Over = (int)Mathf.Floor(a_ScoreManager.m_OpponentMatchData.m_BallsBowled / 6f);
				int l_Ball = a_ScoreManager.m_OpponentMatchData.m_BallsBowled % 6; 
				
				if(a_ScoreManager.m_OpponentMatchData.m_BallsBowled < 6
				   && a_ScoreManager.m_OpponentMatchData.m_BallsBowled > 0)
				{
					m_lblOvers.text = "0." + a_ScoreManager.m_OpponentMatchData.m_BallsBowled;
				}
				else
				{
					m_lblOvers.text = l_Over + "." + l_Ball;					
				}
				
				int l_WideRunsTotal = 0;
				int l_NoBallRunsTotal = 0;
				int l_ByeRunsTotal = 0;
				
				foreach(CTeamDataVO a_Data in a_ScoreManager.m_OpponentMatchData.m_TeamData)
				{
					l_WideRunsTotal += a_Data.m_WideBall;
					l_NoBallRunsTotal += a_Data.m_NoBall;
					l_ByeRunsTotal += a_Data.m_ByeRuns;
				}
				m_lblWide.text = l_WideRunsTotal.ToString();
				m_lblNoBall.text = l_NoBallRunsTotal.ToString();
				m_lblBye.text = l_ByeRunsTotal.ToString();
				
				m_TAB1FOW.text = CGameFSM.Instance.MatchScoreManager.m_UserMatchData.m_FOW;
				
			}
			else
			{
				m_lblExtras.text = a_ScoreManager.m_OpponentMatchData.m_TotalExtras.ToString();
				
				int l_OppTotalScore = a_ScoreManager.m_OpponentMatchData.m_TotalScore;
				m_lblTotalScore.text = l_OppTotalScore.ToString() + "/" + a_ScoreManager.m_OpponentMatchData.m_TotalWickets;

				m_TAB1RunRate.text = (a_ScoreManager.m_OpponentMatchData.m_CurrentRunRate.ToString());
				
				int l_Over = (int)Mathf.Floor(a_ScoreManager.m_UserMatchData.m_BallsBowled / 6f);
				int l_Ball = a_ScoreManager.m_UserMatchData.m_BallsBowled % 6; 
				
				if(a_ScoreManager.m_UserMatchData.m_BallsBowled < 6
				   && a_ScoreManager.m_UserMatchData.m_BallsBowled > 0)
				{
					m_lblOvers.text = "0." + a_ScoreManager.m_UserMatchData.m_BallsBowled;
				}
				else
				{
					m_lblOvers.text = l_Over + "." + l_Ball;					
				}
				
				
				int l_WideRunsTotal = 0;
				int l_NoBallRunsTotal = 0;
				int l_ByeRunsTotal = 0;
				
				foreach(CTeamDataVO a_Data in a_ScoreManager.m_UserMatchData.m_TeamData)
				{
					l_WideRunsTotal += a_Data.m_WideBall;
					l_NoBallRunsTotal += a_Data.m_NoBall;
					l_ByeRunsTotal += a_Data.m_ByeRuns;
				}
				
				m_lblWide.text = l_WideRunsTotal.ToString();
				m_lblNoBall.text = l_NoBallRunsTotal.ToString();
				m_lblBye.text = l_ByeRunsTotal.ToString();
				
				m_TAB1FOW.text = CGameFSM.Instance.MatchScoreManager.m_OpponentMatchData.m_FOW;
			}


		}
	}
	
	// Second TAB
	
	private void SetBattingGridForTAB2()
	{
		// Builds tab two's batting grid the same way as tab one's, then fills it immediately with
		// FillBattingDataForTAB2.
		if(m_TAB2_BattingStripList == null)
		{
			m_TAB2_BattingStripList = new List<GameObject>();
		}
		
		BetterList<Transform> a_TempChildList = new BetterList<Transform>();
		a_TempChildList = m_TAB2_BattingGrid.GetChildList();
		
		if( a_TempChildList.size > 0)
		{
			foreach(Transform a_ChildTransform in a_TempChildList)
			{
				NGUITools.Destroy(a_ChildTransform.gameObject);
			}
		}
		
		m_TAB2_BattingStripList.Clear();
		for (int k_Index = 0; k_Index < 11; k_Index++)
		{
			m_TAB2_BattingStripList.Add(NGUITools.AddChild(m_TAB2_BattingGrid.gameObject, m_BatttingPlayerStrip));
		}
		
		m_TAB2_BattingGrid.Reposition();

		FillBattingDataForTAB2();
	}
	
	/// <summary>
	/// Builds tab two's bowling strips with the same manual positioning and hiding as tab one, then
	/// fills them immediately.
	/// </summary>
	private void SetBowlingGridForTAB2()
	{
		if(m_TAB2_BowlingStripList == null)
		{
			m_TAB2_BowlingStripList = new List<GameObject>();
		}
		m_TAB2_BowlingPanelObject.SetActive(true);
		BetterList<Transform> a_TempChildList = new BetterList<Transform>();
		a_TempChildList = m_TAB2_BowlingGrid.GetChildList();
		if( a_TempChildList.size > 0)
		{
			foreach(Transform a_ChildTransform in a_TempChildList)
			{
				NGUITools.Destroy(a_ChildTransform.gameObject);
			}
		}
		
		m_TAB2_BowlingStripList.Clear();
		
		for (int k_Index = 0; k_Index < 11; k_Index++)
		{
			m_TAB2_BowlingStripList.Add(NGUITools.AddChild(m_TAB2_BowlingGrid.gameObject, m_BowlingPlayerStrip));
			m_TAB2_BowlingStripList[k_Index].transform.localPosition = new Vector3(0f, k_Index*-m_TAB2_BowlingGrid.cellHeight, 0f);
			m_TAB2_BowlingStripList[k_Index].SetActive(false);
		}
		
		m_TAB2_BowlingPanelObject.SetActive(false);
		FillBowlingDataForTAB2();
	}
	
	/// <summary>
	/// In the first innings the list stays empty, so no tab two batting row is written and the
	/// strips keep their prefab text. In the second innings it lists the side batting now, using
	/// the same row rules as tab one.
	/// </summary>
	private void FillBattingDataForTAB2()
	{
		List < CTeamDataVO > a_BattingList = new List<CTeamDataVO>();
		if(CGameSettings.ECurrentInning == CGameSettings.EMatchInnings.FirstInning)
		{
		}
		else
		{
			if(CGameSettings.IsPlayerBatting)
			{
				a_BattingList = CGameFSM.Instance.MatchScoreManager.m_UserMatchData.m_TeamData;
			}
			else
			{
				a_BattingList = CGameFSM.Instance.MatchScoreManager.m_OpponentMatchData.m_TeamData;
			}
		}
		int k_Counter = 0;
		
		foreach(CTeamDataVO a_Data in a_BattingList)
		{
			CBattingUIData a_BatterScoreInfo = m_TAB2_BattingStripList[k_Counter].GetComponent < CBattingUIData >();
			a_BatterScoreInfo.m_PlayerBattingData.a_lblPlayerName.text = a_Data.ModelPlayer.m_strPlayerName;
			if(a_Data.m_bStillToBat == false)
			{
				a_BatterScoreInfo.m_PlayerBattingData.a_lblPlayerRuns.text = a_Data.m_RunsScored.ToString();
				a_BatterScoreInfo.m_PlayerBattingData.a_lblPlayerballs.text = a_Data.m_BallsFaced.ToString();
				a_BatterScoreInfo.m_PlayerBattingData.a_lblPlayer4s.text = a_Data.m_Fours.ToString();
				a_BatterScoreInfo.m_PlayerBattingData.a_lblPlayer6s.text = a_Data.m_Sixes.ToString();
				if(a_Data.m_WicketString == string.Empty)
				{
					a_BatterScoreInfo.m_PlayerBattingData.a_lblPlayerWicketDetails.text = "Not Out";
				}
				else
				{
					a_BatterScoreInfo.m_PlayerBattingData.a_lblPlayerWicketDetails.text = a_Data.m_WicketString;
				}
			}
			else
			{
				a_BatterScoreInfo.m_PlayerBattingData.a_lblPlayerRuns.text = string.Empty;
				a_BatterScoreInfo.m_PlayerBattingData.a_lblPlayerballs.text = string.Empty;
				a_BatterScoreInfo.m_PlayerBattingData.a_lblPlayer4s.text = string.Empty;
				a_BatterScoreInfo.m_PlayerBattingData.a_lblPlayer6s.text = string.Empty;
				a_BatterScoreInfo.m_PlayerBattingData.a_lblPlayerWicketDetails.text = string.Empty;
			}
			
			if(CGameFSM.Instance.CurrentGameMode == CGameFSM.EGameMode.WorldTour)
			{
				a_BatterScoreInfo.m_PlayerBattingData.a_lblPlayerLevel.text = (a_Data.ModelPlayer.CurrentBattingLevel + 1).ToString();
				a_BatterScoreInfo.SetDeactive();
				a_BatterScoreInfo.SetActive(a_Data.ModelPlayer.BattingTier);
				DebugUtils.Log("BATTING TAB 2 :::: a_Data.ModelPlayer.CurrentBattingLevel = " + a_Data.ModelPlayer.CurrentBattingLevel, 0, DebugCategory.ALL);
				DebugUtils.Log("BATTING TAB 2 :::: a_Data.ModelPlayer.BattingTier = " + a_Data.ModelPlayer.BattingTier, 0, DebugCategory.ALL);
			}
			else
			{
				if(a_Data.ModelPlayer.m_eWCBattingLevelType < 0)
				{
					a_BatterScoreInfo.m_PlayerBattingData.a_lblPlayerLevel.text = "1";
				}
				else
				{
					a_BatterScoreInfo.m_PlayerBattingData.a_lblPlayerLevel.text = ((int)a_Data.ModelPlayer.m_eWCBattingLevelType + 1).ToString();
				}
				a_BatterScoreInfo.SetDeactive();
				a_BatterScoreInfo.SetActive(a_Data.ModelPlayer.m_eWCBattingTier);
			}
			k_Counter++;
		}	
	}
	
	
	/// <summary>
	/// Second innings only: lists the team not batting now, with the same packing of players who
	/// have bowled and the same overs format as tab one.
	/// </summary>
	private void FillBowlingDataForTAB2()
	{
		List < CTeamDataVO > a_BowlingList = new List<CTeamDataVO>();
		if(CGameSettings.ECurrentInning == CGameSettings.EMatchInnings.FirstInning)
		{
		}
		else
		{
			if(CGameSettings.IsPlayerBatting)
			{
				a_BowlingList = CGameFSM.Instance.MatchScoreManager.m_OpponentMatchData.m_TeamData;
			}
			else
			{
				a_BowlingList = CGameFSM.Instance.MatchScoreManager.m_UserMatchData.m_TeamData;
			}
		}
		int l_Counter = 0;
		
		foreach(CTeamDataVO a_Data in a_BowlingList)
		{
			if(a_Data.m_BallsBowled > 0)
			{
				m_TAB2_BowlingStripList[l_Counter].SetActive(true);
				CBowlingUIData a_BowlingScoreInfo = m_TAB2_BowlingStripList[l_Counter].GetComponent < CBowlingUIData >();
				a_BowlingScoreInfo.m_PlayerBowlingData.a_lblPlayerName.text = a_Data.ModelPlayer.m_strPlayerName;
				a_BowlingScoreInfo.m_PlayerBowlingData.a_lblPlayerRuns.text = a_Data.m_RunsGiven.ToString();
				
				int k_Over = (int)Mathf.Floor(a_Data.m_BallsBowled / 6f);
				int k_Ball = a_Data.m_BallsBowled % 6; 
				string a_Str = k_Over + "." + k_Ball;
				a_BowlingScoreInfo.m_PlayerBowlingData.a_lblPlayerOvers.text = a_Str;
				
				a_BowlingScoreInfo.m_PlayerBowlingData.a_lblPlayerMaidenOvers.text = "0";
				a_BowlingScoreInfo.m_PlayerBowlingData.a_lblPlayerWickets.text = a_Data.m_WicketsGained.ToString();
				
				
				if(CGameFSM.Instance.CurrentGameMode == CGameFSM.EGameMode.WorldTour)
				{
					a_BowlingScoreInfo.m_PlayerBowlingData.a_lblPlayerLevel.text = (a_Data.ModelPlayer.CurrentBowlingLevel + 1).ToString();
					a_BowlingScoreInfo.SetDeactive();
					a_BowlingScoreInfo.SetActive(a_Data.ModelPlayer.BowlingTier);
					DebugUtils.Log("BOWLING TAB 2 :::: a_Data.ModelPlayer.CurrentBowlingLevel = " + a_Data.ModelPlayer.CurrentBowlingLevel, 0, DebugCategory.ALL);
					DebugUtils.Log("BOWLING TAB 2 :::: a_Data.ModelPlayer.BowlingTier = " + a_Data.ModelPlayer.BowlingTier, 0, DebugCategory.ALL);
				}
				else
				{
					if(a_Data.ModelPlayer.m_eWCBowlingLevelType < 0)
					{
						a_BowlingScoreInfo.m_PlayerBowlingData.a_lblPlayerLevel.text = "1";
					}
					else
					{
						a_BowlingScoreInfo.m_PlayerBowlingData.a_lblPlayerLevel.text = ((int)a_Data.ModelPlayer.m_eWCBowlingLevelType + 1).ToString();
					}
					a_BowlingScoreInfo.SetDeactive();
					a_BowlingScoreInfo.SetActive(a_Data.ModelPlayer.m_eWCBowlingTier);
				}
				l_Counter++;
			}
			else
			{
				m_TAB2_BowlingStripList[l_Counter].SetActive(false);
			}
		}
	}
	
	/// <summary>
	/// Tab two equivalent of OnUserBattingButtonClicked, also called from OnStop to reset tab two.
	/// </summary>
	public void OnOpponentBattingButtonClicked()
	{
		NGUITools.SetActive(m_TAB2_BattingPanelObject, true);
		NGUITools.SetActive(m_TAB2_BowlingPanelObject, false);

		m_TAB2_BtnBattingUIButton.normalSprite = "CommonBoxBlackBg";
		m_TAB2_BtnBowlingUIButton.normalSprite = "TabBoxGradient";
	}
	
	public void OnOpponentBowlingButtonClicked()
	{
		NGUITools.SetActive(m_TAB2_BattingPanelObject, false);
		NGUITools.SetActive(m_TAB2_BowlingPanelObject, true);
		m_TAB2_BtnBattingUIButton.normalSprite = "TabBoxGradient";
		m_TAB2_BtnBowlingUIButton.normalSprite = "CommonBoxBlackBg";
		
	}
	
	/// <summary>
	/// Writes tab two's summary only in the second innings, for the side batting now, using the
	/// same overs formatting and extras summing rules as tab one.
	/// </summary>
	private void SetOversAndExtraRunsTAB2()
	{
		CMatchScoreManager a_ScoreManager = CGameFSM.Instance.MatchScoreManager;
		int l_Over = (int)Mathf.Floor(a_ScoreManager.m_OpponentMatchData.m_BallsBowled / 6f);
		int l_Ball = a_ScoreManager.m_OpponentMatchData.m_BallsBowled % 6; 
		if(CGameSettings.ECurrentInning == CGameSettings.EMatchInnings.FirstInning)
		{
		}
		else
		{
			if(CGameSettings.IsPlayerBatting)
			{
				m_TAB2_lblExtras.text = a_ScoreManager.m_UserMatchData.m_TotalExtras.ToString();
				
				int l_UserTotalScore = a_ScoreManager.m_UserMatchData.m_TotalScore;
				
				m_TAB2_lblTotalScore.text = l_UserTotalScore.ToString() + "/" + a_ScoreManager.m_UserMatchData.m_TotalWickets;

				m_TAB2RunRate.text = (a_ScoreManager.m_UserMatchData.m_CurrentRunRate.ToString());

				int l_UserOver = (int)Mathf.Floor(a_ScoreManager.m_OpponentMatchData.m_BallsBowled / 6f);
				int l_UserBall = a_ScoreManager.m_OpponentMatchData.m_BallsBowled % 6; 
				
				if(a_ScoreManager.m_OpponentMatchData.m_BallsBowled < 6
				   && a_ScoreManager.m_OpponentMatchData.m_BallsBowled > 0)
				{
					m_TAB2_lblOvers.text = "0." + a_ScoreManager.m_OpponentMatchData.m_BallsBowled;
				}
				else
				{
					m_TAB2_lblOvers.text = l_UserOver + "." + l_UserBall;					
				}				
				int l_WideRunsTotal = 0;
				int l_NoBallRunsTotal = 0;
				int l_ByeRunsTotal = 0;
				
				foreach(CTeamDataVO a_Data in a_ScoreManager.m_OpponentMatchData.m_TeamData)
				{
					l_WideRunsTotal += a_Data.m_WideBall;
					l_NoBallRunsTotal += a_Data.m_NoBall;
					l_ByeRunsTotal += a_Data.m_ByeRuns;
				}
				
				m_TAB2_lblWide.text = l_WideRunsTotal.ToString();
				m_TAB2_lblNoBall.text = l_NoBallRunsTotal.ToString();
				m_TAB2_lblBye.text = l_ByeRunsTotal.ToString();
				
				m_TAB2_lblFOW.text = CGameFSM.Instance.MatchScoreManager.m_UserMatchData.m_FOW;
			}
			else
			{
				m_TAB2_lblExtras.text = a_ScoreManager.m_OpponentMatchData.m_TotalExtras.ToString();
				
				int l_OppTotalScore = a_ScoreManager.m_OpponentMatchData.m_TotalScore;
				m_TAB2_lblTotalScore.text = l_OppTotalScore.ToString() + "/" + a_ScoreManager.m_OpponentMatchData.m_TotalWickets;

				m_TAB2RunRate.text = (a_ScoreManager.m_OpponentMatchData.m_CurrentRunRate).ToString();
				
				int l_UserOver = (int)Mathf.Floor(a_ScoreManager.m_UserMatchData.m_BallsBowled / 6f);
				int l_UserBall = a_ScoreManager.m_UserMatchData.m_BallsBowled % 6; 
				
				if(a_ScoreManager.m_UserMatchData.m_BallsBowled < 6
				   && a_ScoreManager.m_UserMatchData.m_BallsBowled > 0)
				{
					m_TAB2_lblOvers.text = "0." + a_ScoreManager.m_UserMatchData.m_BallsBowled;
				}
				else
				{
					m_TAB2_lblOvers.text = l_UserOver + "." + l_UserBall;					
				}			
				int l_WideRunsTotal = 0;
				int l_NoBallRunsTotal = 0;
				int l_ByeRunsTotal = 0;
				
				foreach(CTeamDataVO a_Data in a_ScoreManager.m_UserMatchData.m_TeamData)
				{
					l_WideRunsTotal += a_Data.m_WideBall;
					l_NoBallRunsTotal += a_Data.m_NoBall;
					l_ByeRunsTotal += a_Data.m_ByeRuns;
				}
				
				m_TAB2_lblWide.text = l_WideRunsTotal.ToString();
				m_TAB2_lblNoBall.text = l_NoBallRunsTotal.ToString();
				m_TAB2_lblBye.text = l_ByeRunsTotal.ToString();
				
				m_TAB2_lblFOW.text = CGameFSM.Instance.MatchScoreManager.m_OpponentMatchData.m_FOW;
			}
		}
	}
	
	/// <summary>
	/// Sets the two tab header labels as given; no lookup or fallback happens here.
	/// </summary>
	private void SetCountryName(string a_countryOne, string a_countryTwo)
	{
		m_lblFirstCountryName.text = a_countryOne;
		m_lblSecondCountryName.text = a_countryTwo;
	}

	/// <summary>
	/// The target is the first-innings total + 1; for example, a first-innings score of 145 shows
	/// "146". The first-innings side is the one batting now during the first innings and the one
	/// not batting now during the second.
	/// </summary>
	private void SetTargetScore()
	{
		CMatchScoreManager a_ScoreManager = CGameFSM.Instance.MatchScoreManager;

		int l_TotalScore = 0;
		
		if(CGameSettings.ECurrentInning == CGameSettings.EMatchInnings.FirstInning)
		{
			if(CGameSettings.IsPlayerBatting)
			{
				l_TotalScore = a_ScoreManager.m_UserMatchData.m_TotalScore;
			}
			else
			{
				l_TotalScore = a_ScoreManager.m_OpponentMatchData.m_TotalScore;
			}
		}
		else
		{
			if(CGameSettings.IsPlayerBatting)
			{
				l_TotalScore = a_ScoreManager.m_OpponentMatchData.m_TotalScore;
			}
			else
			{
				l_TotalScore = a_ScoreManager.m_UserMatchData.m_TotalScore;
			}
		}

		m_lblTargetScoreNumber.text = ((l_TotalScore + 1)).ToString();
		
		// OnlyBatting mode overrides the computed value with the configured target + 1.
		if(CGameFSM.Instance.CurrentGameMode == CGameFSM.EGameMode.OnlyBatting)
		{
			m_lblTargetScoreNumber.text = ((CGameFSM.Instance.OnlyBattingTargetScore + 1)).ToString();
		}
		
	}
	
	public void ActiveNextButton(bool a_active)
	{
		m_btnNext.SetActive(a_active);
	}

	public void ActiveBackButton(bool a_active)
	{
		m_btnBack.SetActive(a_active);
	}

	/// <summary>
	/// Logs each user team player's name, batting level and bowling level, tab separated, but only
	/// while the game FSM is in GAMEPLAY_STATE.
	/// </summary>
	public void PrintPlayerTeamDetails()
	{
		if(CGameFSM.Instance.CurrentState.m_stateEvent == CGameState.StateEvents.GAMEPLAY_STATE)
		{
			List<CTeamDataVO> a_TeamData = null;
			
			a_TeamData = CGameFSM.Instance.MatchScoreManager.m_UserMatchData.m_TeamData;
			DebugUtils.Log("************ Printing User Team data ****************", 0, DebugCategory.ALL);
			DebugUtils.Log("Name \t\t Batting Level \t Bowling level", 0, DebugCategory.ALL);
			if(CGameFSM.Instance.CurrentGameMode == CGameFSM.EGameMode.WorldTour)
			{
				foreach(CTeamDataVO a_Data in a_TeamData)
				{
					DebugUtils.Log(a_Data.m_ModelPlayer.m_strPlayerName + "\t\t"
					               + a_Data.m_ModelPlayer.CurrentBattingLevel + "\t" + a_Data.m_ModelPlayer.CurrentBowlingLevel, 0, DebugCategory.ALL);
				}
			}
			else
			{
				foreach(CTeamDataVO a_Data in a_TeamData)
				{
					DebugUtils.Log(a_Data.m_ModelPlayer.m_strPlayerName + "\t\t"
					               + a_Data.m_ModelPlayer.CurrentBattingLevel + "\t" + a_Data.m_ModelPlayer.CurrentBowlingLevel, 0, DebugCategory.ALL);
				}
			}
		}
	}
	
	/// <summary>
	/// Logs the same per-player columns for the opponent team, under the same GAMEPLAY_STATE
	/// condition.
	/// </summary>
	public void PrintOpponentTeamDetails()
	{
		if(CGameFSM.Instance.CurrentState.m_stateEvent == CGameState.StateEvents.GAMEPLAY_STATE)
		{
			List<CTeamDataVO> a_TeamData = null;
			
			a_TeamData = CGameFSM.Instance.MatchScoreManager.m_OpponentMatchData.m_TeamData;
			DebugUtils.Log("************ Printing User Team data ****************", 0, DebugCategory.ALL);
			DebugUtils.Log("Name \t\t Batting Level \t Bowling level", 0, DebugCategory.ALL);
			if(CGameFSM.Instance.CurrentGameMode == CGameFSM.EGameMode.WorldTour)
			{
				foreach(CTeamDataVO a_Data in a_TeamData)
				{
					DebugUtils.Log(a_Data.m_ModelPlayer.m_strPlayerName + "\t\t"
					               + a_Data.m_ModelPlayer.CurrentBattingLevel + "\t" + a_Data.m_ModelPlayer.CurrentBowlingLevel, 0, DebugCategory.ALL);
				}
			}
			else
			{
				foreach(CTeamDataVO a_Data in a_TeamData)
				{
					DebugUtils.Log(a_Data.m_ModelPlayer.m_strPlayerName + "\t\t"
					               + a_Data.m_ModelPlayer.CurrentBattingLevel + "\t" + a_Data.m_ModelPlayer.CurrentBowlingLevel, 0, DebugCategory.ALL);
				}
			}
		}
	}
	
	/// <summary>
	/// If the result-page Next highlight FTUE step is executing, it completes the FTUE, sets the
	/// post-FTUE flags and sets the deck tutorial start point to 1. Then it runs the stored
	/// callback, advances the FSM through WorldTourResultsNext and clears the results-panel
	/// condition flag, in that order.
	/// </summary>
	public void OnNextButtonClick()
	{
		if(GameFSM.FTUEManager.TestConditions(CFTUEManager.eFTUEStatus.ResultPageDetails, CFTUEManager.eFTUEState.ResultNextButtonHighlight, CFTUEManager.eFTUEStateStatus.Executing))
		{
			//update the ftue state
			GameFSM.FTUEManager.CompleteFTUE();
			CGameSettings.NextPressedAfterCompletingFTUE = true;
			CGameSettings.InMainMenuAfterCompletingFTUE = true;
			CUserInventory.Instance.UserProfile.ManageDeckTutorialStartPoint = 1;
		}
		
        if (m_OnNextClicked != null)
        {
            m_OnNextClicked();
        }
		
		CGameFSM.Instance.WorldTourResultsNext();
		CGameSettings.m_TourCupResultsPanelCheckGenericCondtion = false;
	}

    /// <summary>
    /// Replaces any earlier callback; passing null means Next only advances the FSM.
    /// </summary>
    internal void SetNextCallBack(Action OnNextPressed)
    {
        m_OnNextClicked = OnNextPressed;
    }
	#endregion
}
