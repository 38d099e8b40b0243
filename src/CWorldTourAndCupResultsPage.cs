/*
 * Drives the results screen shown after a World Tour or World Cup match, sliding in one panel at a
 * time: match reward, series reward, experience points, achievements and daily objectives, then
 * the score card. OnStart collects the just-completed objectives, achievements and batting/bowling
 * experience events, picks the first panel that has something to show, and then either starts the
 * sequence or jumps straight to a score card when returning from another page. ShowPanel tweens a
 * panel to the centre and, when the tween ends, runs UpdateTopBar, which grants that panel's
 * reward and plays its effects. For non-card rewards and the experience and achievement panels,
 * UpdateTopBar then schedules InvokeAutoRemovePanel. That method picks the next panel, tweens the
 * current one off screen and calls LoadResultScreenPanels to show the next, so
 * m_CurrentResultsPanel is the shared state that keeps the chain in order.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CWorldTourAndCupResultsPage : CUIPage
{
	#region Data Members

	/// <summary>
	/// Which panel of the sequence is current. OnStart sets it, InvokeAutoRemovePanel advances it,
	/// and LoadResultScreenPanels and UpdateTopBar branch on it.
	/// </summary>
	private EShowResultsPanels m_CurrentResultsPanel;

	// Instance of TopBarScript
	public CTopBarScript m_TopBarScriptScript;

	//Objective and Achievements list 
	public List<CObjectiveNode> m_ListOfAchivements;
	public List<CObjectiveNode> m_ListOfDailyObjectives;

	//Batting and Bowling events dictionary
	public Dictionary<e_EventTypes, CEventDetailsHolder> m_DictionaryBattingEvents;
	public Dictionary<e_EventTypes, CEventDetailsHolder> m_DictionaryBowlingEvents;

	/// <summary>
	/// Page-local hint passed to ShowPanel. The reward actually granted is decided by
	/// MatchRewardType and SeriesRewardType, which use CRewardValues.ERewardType.
	/// </summary>
	public enum ERewardType
	{
		None,
		Gold,
		Silver,
		Card,
		CardPack,
		Inventory
	};

	/// <summary>
	/// Members are declared in display order. InvokeAutoRemovePanel only ever moves forward through
	/// them, ending at None once the score card has been removed.
	/// </summary>
	public enum EShowResultsPanels
	{
		None,
		RewardsMatch,
		RewardsSeries,
		ExperiencePoints,
		AchievementsAndDailyObj,
		ScoreCard
	};

	public GameObject m_MatchResultsBox;
	public UILabel m_MatchWinStatusText;
	public UILabel m_MatchLoseStatusText;
	public UILabel m_MatchDrawStatusText;
	public GameObject m_MatchWin;
	public GameObject m_MatchLose;
	public GameObject m_MatchDraw;
	/// <summary>
	/// Added to Screen.width in OnStart to build the off-screen target. For example, on a
	/// 1280-pixel-wide screen, removed panels slide to x = 2280.
	/// </summary>
	private float m_ScrollTime = 0.0f;
	public GameObject m_NextButton;
	public GameObject m_MatchSummeryButton;
	public GameObject m_StoreButton;
	public GameObject m_ManageTeamButton;
	public GameObject m_RankTableButton;

	public GameObject m_RewardsMatchPanel;
	public GameObject m_RewardsSeriesPanel;
	public GameObject m_ExpPanel;
	public GameObject m_DailyObjAndAchievementsPanel;
	public GameObject m_WorldTourScoreCardPanel;
	public GameObject m_WorldCupScoreCardPanel;
	public GameObject m_RewardCardPopup;
	public CWorldTourCupExperiencePointsPanelController m_CWorldTourCupExpPointsPanelControllerInstance;
	public CWorldTourCupAchivAndDailyObjPanelControler m_CWorldTourCupAchivAndDailybjPanelControlerInstance;
	public CWorldTourCupScoreCardPanelControler m_CWorldTourCupScoreCardPanelControler;
	public CWorldTourCupTopBattingBowlingStatsPanelController m_CWorldTourCupTopBattingBowlingStatsPanelController;
	public CRewardSelectionPage m_CRewardSelectionInstance;

	private int m_EndTweenPosXLimit = 1000;
	/// <summary>
	/// Set through SetNextCallBack and run by OnNextButtonClick only when it is not null.
	/// </summary>
	private System.Action m_OnNextClicked = null;
	/// <summary>
	/// Set through SetAnimationCompleteCallBack. SetUpWorldTourResults invokes it with no null
	/// check, so it must be assigned before that method is called.
	/// </summary>
	private System.Action m_OnAnimationComplete = null;

	/// <summary>
	/// Duration of the slide used for the normal panel sequence. The return-from-another-page paths
	/// in OnStart pass 0 instead.
	/// </summary>
	private float m_TweenTime = 0.25f;
	/// <summary>
	/// Seconds a reward, experience or achievement panel stays up before InvokeAutoRemovePanel
	/// moves on.
	/// </summary>
	private float m_RemovePanelTime = 3.0f;

	private Vector3 m_EndTweenPos;
	/// <summary>
	/// Panel most recently passed to ShowPanel. InvokeAutoRemovePanel slides this object off
	/// screen.
	/// </summary>
	public GameObject m_CurrentDisplayPanelObj;

	public UILabel m_RewardMatchHeading;
	public UISprite m_RewardMatchSprite;
	public UILabel m_RewardMatchGoldOrSilver;

	public UILabel m_RewardSeriesHeading;
	public UISprite m_RewardSeriesSprite;
	public UILabel m_RewardSeriesGoldOrSilver;

	public GameObject m_MatchRewardPanelContentHolder;
	public GameObject m_SeriesRewardPanelContentHolder;

	/// <summary>
	/// Filled in OnStart after LoadResultScreenPanels has started the first tween. UpdateTopBar
	/// reads it only when the tween finishes, so it is already set by then.
	/// </summary>
	private CRewardValues.ERewardType MatchRewardType;
	private CRewardValues.ERewardType SeriesRewardType;


	private CWorldTour m_WorldTourData;
	private CWorldTourTeam.EMatchStatus m_MatchStatus;
	private string m_MatchStatusText;
	public ParticleSystem m_ParticalMatchRewardGold;
	public TweenPosition m_ParticalMatchRewardsTweenGold;
	public ParticleSystem m_ParticalMatchRewardSilver;
	public TweenPosition m_ParticalMatchRewardsTweenSilver;
	public ParticleSystem m_ParticalMatchRewardInventory;
	public TweenPosition m_ParticalMatchRewardsTweenInventory;

	public ParticleSystem m_ParticalSeriesRewardGold;
	public TweenPosition m_ParticalSeriesRewardsTweenGold;
	public ParticleSystem m_ParticalSeriesRewardSilver;
	public TweenPosition m_ParticalSeriesRewardsTweenSilver;
	public ParticleSystem m_ParticalSeriesRewardInventory;
	public TweenPosition m_ParticalSeriesRewardsTweenInventory;

	public ParticleSystem m_ParticalAchievementsAndDailyObj;
	public TweenPosition m_ParticalAchievementsAndDailyObjTween;

	public ParticleSystem m_ParticalXPs;
	public TweenPosition m_ParticalXPsTween;

	public GameObject m_PokktButton;

	/// <summary>
	/// Static handle to the first page that ran Initialize. Later instances do not replace it.
	/// </summary>
	public static CWorldTourAndCupResultsPage instance;

	#endregion

	#region Methods

	public override void Initialize()
	{
		base.Initialize();
		m_PageId = EUIPageId.WORLD_TOUR_CUP_RESULTS_PAGE;

		// Only the first initialized page claims the static instance.
		if (instance == null)
		{
			instance = this;
		}
	}

	protected override void OnStart()
	{
		base.OnStart();

		// All navigation buttons start hidden. UpdateTopBar shows them only once the score card
		// panel has slid in.
		m_NextButton.SetActive(false);
		m_MatchSummeryButton.SetActive(false);
		m_StoreButton.SetActive(false);
		m_ManageTeamButton.SetActive(false);
		m_RankTableButton.SetActive(false);

		if (m_PokktButton != null)
			m_PokktButton.SetActive(false);

		m_WorldTourData = GameFSM.CurrentTourData.Tour;
		
		// Start with empty collections so the Check methods can read Count even when the managers
		// below return null.
		m_ListOfAchivements = new List<CObjectiveNode>();
		m_ListOfDailyObjectives = new List<CObjectiveNode>();
		m_DictionaryBattingEvents = new Dictionary<e_EventTypes, CEventDetailsHolder>();
		m_DictionaryBowlingEvents = new Dictionary<e_EventTypes, CEventDetailsHolder>();
		// Off-screen target for removed panels: the full screen width plus m_EndTweenPosXLimit to
		// the right, at zero height.
		m_EndTweenPos = new Vector3(Screen.width + m_EndTweenPosXLimit, 0, 0);

		// Get daily objectives
		if (CAchievementAndObjectiveManager.Instance.GetListOfJustCompletedDailyObjectives() != null)
		{
			m_ListOfDailyObjectives = CAchievementAndObjectiveManager.Instance.GetListOfJustCompletedDailyObjectives();
		}

		//Get achievements
		if (CAchievementAndObjectiveManager.Instance.GetListOfJustCompletedAchievements() != null)
		{
			m_ListOfAchivements = CAchievementAndObjectiveManager.Instance.GetListOfJustCompletedAchievements();
		}
		// Get batting events
		if (CExperiencePointsSystem.p_ExperiencePointsInstance.GetBattingEventsDictionary != null)
		{
			m_DictionaryBattingEvents = CExperiencePointsSystem.p_ExperiencePointsInstance.GetBattingEventsDictionary;
		}

		// Get bowling events
		if (CExperiencePointsSystem.p_ExperiencePointsInstance.GetBowlingEventsDictionary != null)
		{
			m_DictionaryBowlingEvents = CExperiencePointsSystem.p_ExperiencePointsInstance.GetBowlingEventsDictionary;
		}

		// On PC builds the achievements panel is not filled here, and
		// CheckForAchievementsOrDailyObjective also returns false there, so that panel is skipped
		// in the sequence.
		if (!CDebugSettings.Instance.RunningForPCBuild)
		{
			//Check if there are daily objectives
			if (m_ListOfDailyObjectives != null || m_ListOfAchivements != null || m_ListOfDailyObjectives.Count > 0 || m_ListOfAchivements.Count > 0)
			{
				// Update achivements and daily objectives panel
				m_CWorldTourCupAchivAndDailybjPanelControlerInstance.UpdateDailyObjs(m_ListOfDailyObjectives);
				m_CWorldTourCupAchivAndDailybjPanelControlerInstance.UpdateAchievements(m_ListOfAchivements);
				m_CWorldTourCupAchivAndDailybjPanelControlerInstance.UpdatePanel();
			}
		}
		// Update exp panel
		if (m_DictionaryBattingEvents != null || m_DictionaryBowlingEvents != null)
		{
			// The experience panel is filled now, before it can be shown, so its StartAnimation in
			// UpdateTopBar has data ready.
			m_CWorldTourCupExpPointsPanelControllerInstance.UpdateExpPointsPanel(m_DictionaryBattingEvents, m_DictionaryBowlingEvents);
		}

		// The banner shows the match just played; during this tutorial step, the status comes from
		// the first team of the first fixture of the first season instead.
		m_MatchStatus = GameFSM.MatchScoreManager.MatchResult;
		if (CGameFSM.Instance.FTUEManager.GetStatus() == CFTUEManager.eFTUEStatus.ResultPageDetails)
		{
			m_MatchStatus = CGameFSM.Instance.WorldTourData.Tour.m_lstOfSeason[0].m_lstOfFixtures[0].m_lstOfTeam[0].m_MatchStatus;
		}

		// Set FTUE rewards for user
		if (GameFSM.FTUEManager.TestConditions(CFTUEManager.eFTUEStatus.MainMenuWorldCupMatch, CFTUEManager.eFTUEState.MainMenuWorldTourEnd, CFTUEManager.eFTUEStateStatus.Complete))
		{
			CRewardSystem.Instance.SetFTUERewards();
		}

		// First panel is the first one with content, in the order match reward, series reward,
		// experience, achievements/objectives, score card. With no rewards but some batting
		// events, for example, the sequence starts at ExperiencePoints.
		if (CheckForMatchReward())
		{
			m_CurrentResultsPanel = EShowResultsPanels.RewardsMatch;
		}
		else if(CheckForSeriesReward())
		{
			m_CurrentResultsPanel = EShowResultsPanels.RewardsSeries;
		} 
		else if (CheckForExperiencePoints())
		{
			m_CurrentResultsPanel = EShowResultsPanels.ExperiencePoints;
		}
		else if(CheckForAchievementsOrDailyObjective())
		{
			m_CurrentResultsPanel = EShowResultsPanels.AchievementsAndDailyObj;
		}
		else
		{
			m_CurrentResultsPanel = EShowResultsPanels.ScoreCard;
		}

		// Returning from another page skips the reward sequence: the game mode saved before
		// leaving is restored and the score card is forced. Only a normal arrival runs
		// LoadResultScreenPanels.
		if (CGameSettings.ComingToResultPageFromStoreOrManageTeam)
		{
			GameFSM.CurrentGameMode = CGameSettings.GameModeBeforeGoingToStoreOrManageTeamFromResultPage;
			m_CurrentResultsPanel = EShowResultsPanels.ScoreCard;
			// Coming back from the store or team management goes on at once, as if Next had been
			// pressed.
			OnNextButtonClick();
		}
		else if (CGameSettings.ComingToResultPageFromRankTable)
		{
			GameFSM.CurrentGameMode = CGameSettings.GameModeBeforeGoingToRankTableFromResultPage;
			m_CurrentResultsPanel = EShowResultsPanels.ScoreCard;
			ShowPanel(m_WorldCupScoreCardPanel,0f);
		}
		else if (CGameSettings.ComingToResultPageFromScoreCard)
		{
			GameFSM.CurrentGameMode = CGameSettings.GameModeBeforeGoingToScoreCardFromResultPage;
			m_CurrentResultsPanel = EShowResultsPanels.ScoreCard;
			// The mode checked here is the one just restored, not the mode the page had when this
			// method began.
			if (GameFSM.CurrentGameMode == CGameFSM.EGameMode.WorldTour)
			{
				ShowPanel(m_WorldTourScoreCardPanel, 0f);
			}
			else if (GameFSM.CurrentGameMode == CGameFSM.EGameMode.WorldCup)
			{
				ShowPanel(m_WorldCupScoreCardPanel, 0f);
			}
		}
		else if (CGameSettings.ComingToResultPageFromProfilePage) 
		{
			GameFSM.CurrentGameMode = CGameSettings.GameModeBeforeGoingToProfilePageFromResultPage;
			m_CurrentResultsPanel = EShowResultsPanels.ScoreCard;
			ShowPanel(m_WorldTourScoreCardPanel, 0f);
		}
		else
		{
			LoadResultScreenPanels();
		}

		// Only World Cup results fill the top batting and bowling stats panel.
		if (GameFSM.CurrentGameMode == CGameFSM.EGameMode.WorldTour)
		{
		}
		else
		{
			Debug.Log("Current gameMode>>> " + GameFSM.CurrentGameMode);
			m_CWorldTourCupTopBattingBowlingStatsPanelController.LoadPlayerStats();
		}

		// These return flags are one-shot. They are cleared after use so the next visit to this
		// page runs the normal sequence.
		CGameSettings.ComingToResultPageFromStoreOrManageTeam = false;
		CGameSettings.ComingToResultPageFromRankTable = false;
		CGameSettings.ComingToResultPageFromScoreCard = false;
		CGameSettings.ComingToResultPageFromProfilePage = false;

		// Card and CardPack rewards hide the reward amount holder because UpdateTopBar shows the
		// card selection popup instead. Silver, Gold and Inventory only pick the icon.
		if (CheckForMatchReward())
		{
			MatchRewardType = CRewardSystem.Instance.MatchReward.m_Type;

			switch (MatchRewardType)
			{
				case CRewardValues.ERewardType.Card:
					m_MatchRewardPanelContentHolder.SetActive(false);
					break;
				case CRewardValues.ERewardType.CardPack:
					m_MatchRewardPanelContentHolder.SetActive(false);
					break;
				case CRewardValues.ERewardType.Sliver:
					m_RewardMatchSprite.spriteName = "Silver_Icon_Big_128";
					break;
				case CRewardValues.ERewardType.Gold:
					m_RewardMatchSprite.spriteName = "Gold_Icon_Big_128";
					break;
				case CRewardValues.ERewardType.Inventory:
					m_RewardMatchSprite.spriteName = "Inventory_Icon_Big_128";
					break;
			}
		}

		if (CheckForSeriesReward())
		{
			SeriesRewardType = CRewardSystem.Instance.SeriesReward.m_Type;

			switch (SeriesRewardType)
			{
				case CRewardValues.ERewardType.Card:
					m_SeriesRewardPanelContentHolder.SetActive(false);
					break;
				case CRewardValues.ERewardType.CardPack:
					m_SeriesRewardPanelContentHolder.SetActive(false);
					break;
				case CRewardValues.ERewardType.Sliver:
					m_RewardSeriesSprite.spriteName = "Silver_Icon_Big_128";
					break;
				case CRewardValues.ERewardType.Gold:
					m_RewardSeriesSprite.spriteName = "Gold_Icon_Big_128";
					break;
				case CRewardValues.ERewardType.Inventory:
					m_RewardSeriesSprite.spriteName = "Inventory_Icon_Big_128";
					break;
			}
		}
	}

	protected override void OnStop()
	{
		base.OnStop();

		// Forces a managed garbage collection each time the page stops.
		System.GC.Collect();
	}

	// Set up the world screen results
	public void SetUpWorldTourResults(CWorldTourTeam.EMatchStatus a_Status, string a_MatchStatusText)
	{
		// Same tutorial override as in OnStart: during that step the first tour team's status is
		// used instead of the one passed in.
		if (CGameFSM.Instance.FTUEManager.GetStatus() == CFTUEManager.eFTUEStatus.ResultPageDetails)
		{
			a_Status = CGameFSM.Instance.WorldTourData.Tour.m_lstOfSeason[0].m_lstOfFixtures[0].m_lstOfTeam[0].m_MatchStatus;
		}

		// The callback runs before the top bar refresh and before the status fields are stored.
		m_OnAnimationComplete();

		if (m_TopBarScriptScript != null)
		{
			m_TopBarScriptScript.UpdateTopBar(false);
		}

		m_MatchStatus = a_Status;
		m_MatchStatusText = a_MatchStatusText;
	}

	/// <summary>
	/// Clears all three banners and then turns on only the one matching the status. Any status
	/// other than WIN, LOSE or DRAW leaves every banner hidden.
	/// </summary>
	private void UpdateMatchStatusText(CWorldTourTeam.EMatchStatus a_Status, string a_MatchStatusText)
	{
		m_MatchWinStatusText.text = string.Empty;
		m_MatchLoseStatusText.text = string.Empty;
		m_MatchDrawStatusText.text = string.Empty;

		m_MatchWin.SetActive(false);
		m_MatchLose.SetActive(false);
		m_MatchDraw.SetActive(false);

		switch (a_Status)
		{
			case CWorldTourTeam.EMatchStatus.WIN:
				m_MatchWinStatusText.text = "YOU WON THE MATCH";
				m_MatchWin.SetActive(true);
				break;
			case CWorldTourTeam.EMatchStatus.LOSE:
				m_MatchLoseStatusText.text = "YOU LOST THE MATCH";
				m_MatchLose.SetActive(true);
				break;
			case CWorldTourTeam.EMatchStatus.DRAW:
				m_MatchDrawStatusText.text = "MATCH TIED";
				m_MatchDraw.SetActive(true);
				break;
		}
	}

	/// <summary>
	/// Slides in the panel named by m_CurrentResultsPanel. For None, no case matches and nothing is
	/// shown, which is how the sequence ends after the score card is removed.
	/// </summary>
	public void LoadResultScreenPanels()
	{
		switch (m_CurrentResultsPanel)
		{
			case EShowResultsPanels.RewardsMatch:
				// The match banner is shown only together with the match reward panel.
				UpdateMatchStatusText(m_MatchStatus, m_MatchStatus.ToString());
				ShowPanel(m_RewardsMatchPanel, m_TweenTime, ERewardType.Gold);
				break;
			case EShowResultsPanels.RewardsSeries:
				m_MatchWinStatusText.text = string.Empty;
				m_MatchLoseStatusText.text = string.Empty;
				m_MatchDrawStatusText.text = string.Empty;

				m_MatchWin.SetActive(false);
				m_MatchLose.SetActive(false);
				m_MatchDraw.SetActive(false);

				if (GameFSM.CurrentGameMode == CGameFSM.EGameMode.WorldTour)
				{
					// The tour series counts as won when the user's points for the fixture reach
					// the minimum and at least as many matches have been played as the fixture has
					// teams. For example, 8 points against a minimum of 6 with 3 of 3 matches
					// played shows the win banner; 5 points shows the loss banner.
					if (m_WorldTourData.OnGoingSeason.OnGoingFixture.m_iUserPointForFixture >= m_WorldTourData.OnGoingSeason.OnGoingFixture.m_iMinimumPoints &&
						m_WorldTourData.OnGoingSeason.OnGoingFixture.m_MatchPlayed >= m_WorldTourData.OnGoingSeason.OnGoingFixture.m_lstOfTeam.Count)
					{
						m_MatchWinStatusText.text = "YOU WON THE SERIES";
						m_MatchWin.SetActive(true);
					}
					else
					{
						m_MatchLoseStatusText.text = "YOU LOST THE SERIES";
						m_MatchLose.SetActive(true);
					}	
				}
				else 
				{
					// For the World Cup there is no loss banner; when the cup was not won, all
					// banners stay hidden.
					if (GameFSM.m_WorldCupWon)
					{
						m_MatchWinStatusText.text = "YOU WON THE WORLD CUP";
						m_MatchWin.SetActive(true);
					}
					else
					{
						m_MatchWinStatusText.text = string.Empty;
						m_MatchWin.SetActive(false);
					}
				}
				ShowPanel(m_RewardsSeriesPanel, m_TweenTime, ERewardType.Gold);
				break;
			case EShowResultsPanels.ExperiencePoints:
				ShowPanel(m_ExpPanel, m_TweenTime, ERewardType.None);
				break;
			case EShowResultsPanels.AchievementsAndDailyObj:
				ShowPanel(m_DailyObjAndAchievementsPanel, m_TweenTime, ERewardType.None);
				break;
			case EShowResultsPanels.ScoreCard:
				// On the first score card ever reached, this PlayerPrefs flag is 0. The
				// team-management tutorial page is opened instead of the score card panel, and the
				// flag is set to 1 so this happens once.
				int ftueTeamManagementCards = PlayerPrefs.GetInt("rms_ftue_teammanagement",0);
				if(ftueTeamManagementCards == 0)
				{
					CObjectBehaviourSingleton<CUIManager>.Instance.AddPage(CUIPage.EUIPageId.FTUE_TEAMMANAGEMENT,null);
					UnityEngine.PlayerPrefs.SetInt("rms_ftue_teammanagement",1);
					Singleton<IXVANIAEventPost>.Instance.PostNavigationAction("FTUE","UAE_teammanagement","3_cards_screen",string.Empty);
					int iftueBattingStatus = PlayerPrefs.GetInt("rms_ftue_batting",0);
					int iftueBowlingStatus = PlayerPrefs.GetInt("rms_ftue_bowling",0);
					// Batting and bowling tutorial flags both at 1 means every tutorial part is
					// done. The FTUE status, state and state status are then all marked Complete,
					// and the profile copy is updated and synced.
					if(iftueBattingStatus == 1 && iftueBowlingStatus == 1)
					{
						CGameFSM.Instance.FTUEManager.SetStatus(CFTUEManager.eFTUEStatus.Complete);
						CGameFSM.Instance.FTUEManager.SetState(CFTUEManager.eFTUEState.Complete);
						CGameFSM.Instance.FTUEManager.SetStateStatus(CFTUEManager.eFTUEStateStatus.Complete);
						
						CUserProfileRC.Instance.RCProfileData.SetFTUEStatus(CFTUEManager.eFTUEStatus.Complete);
						Singleton<StorageManager>.Instance.UpdateGameCollection(LoadUpdateNetworkCall.UpdateUserProfileForRC, true);
						CUserProfileRC.Instance.SetFTUEStatus(CFTUEManager.eFTUEStatus.Complete, true);
					}
				}
				else if (GameFSM.CurrentGameMode == CGameFSM.EGameMode.WorldTour)
				{
					ShowPanel(m_WorldTourScoreCardPanel, m_TweenTime);
				}
				else
				{
					ShowPanel(m_WorldCupScoreCardPanel, m_TweenTime);
				}
				break;
		}
			
	}

	/// <summary>
	/// Shows the score card for the current mode without changing m_CurrentResultsPanel.
	/// UpdateTopBar therefore branches on whatever panel is current when the tween ends.
	/// </summary>
	public void showPanelScoreCard()
	{
		if (GameFSM.CurrentGameMode == CGameFSM.EGameMode.WorldTour)
		{
			ShowPanel(m_WorldTourScoreCardPanel, m_TweenTime);
		}
		else
		{
			ShowPanel(m_WorldCupScoreCardPanel, m_TweenTime);
		}
	}

	private void ShowPanel(GameObject a_Obj, float a_TweenTime, ERewardType a_RewardType = ERewardType.None)
	{
		// The match result box is hidden only under the World Tour score card. The World Cup score
		// card leaves it visible.
		if (m_CurrentResultsPanel == EShowResultsPanels.ScoreCard && GameFSM.CurrentGameMode == CGameFSM.EGameMode.WorldTour)
		{
			m_MatchResultsBox.SetActive(false);
		}

		CGameFSM.Instance.p_SoundManagerInstance.PlaySound(SoundType.sfx_cricket_inGame_bowling_gesture_swipe_01, 1.0f, 1.0f);
		m_CurrentDisplayPanelObj = a_Obj;
		// Every panel slides to the local origin. RemovePanel later slides it to m_EndTweenPos.
		TweenPosition TweenPanel = TweenPosition.Begin(a_Obj, a_TweenTime, Vector3.zero);

		// With a zero duration, UpdateTopBar runs at once instead of waiting for the tween's
		// onFinished. The last argument to EventDelegate.Add makes the delegate one-shot, so a
		// reused panel does not pile up handlers.
		if(a_TweenTime <= 0)
		{
			UpdateTopBar();
		}
		else
		{
			EventDelegate.Add(TweenPanel.onFinished, UpdateTopBar, true);
		}
	}

	/// <summary>
	/// Runs once a panel has slid in. Rewards are granted here rather than when the panel is
	/// chosen, and the amounts come from CRewardSystem's current match and series rewards.
	/// </summary>
	private void UpdateTopBar()
	{
		switch (m_CurrentResultsPanel)
		{
			case EShowResultsPanels.RewardsMatch:
				switch(MatchRewardType)
				{
					case CRewardValues.ERewardType.Gold:
						// The gold amount goes in as AddGoldAndDust's first argument. The currency
						// post reports the gold amount times 1.5, truncated: a gold amount of 10
						// is posted as "15".
						CGameFSM.Instance.AddGoldAndDust(CRewardSystem.Instance.MatchReward.m_GoldAmt, 0);
						m_ParticalMatchRewardSilver.Play();
						m_ParticalMatchRewardsTweenGold.PlayForward();
						m_TopBarScriptScript.StartSilverAnimation();
						m_TopBarScriptScript.InitialiseGoldAndDust(CUserInventory.Instance.UserProfile.Gold, CUserInventory.Instance.UserProfile.Dust);
						Singleton<IXVANIAEventPost>.Instance.PostInAppCurrencyInfo("silver",""+(int)(CRewardSystem.Instance.MatchReward.m_GoldAmt * 1.5f),"reward","durable","result",""+CUserInventory.Instance.UserProfile.Gold,""+CUserInventory.Instance.UserProfile.PlayerLevel,3,"silver_reward",""+(int)(CRewardSystem.Instance.MatchReward.m_GoldAmt * 1.5f),"");
						// For this reward type the panel shows the silver heading, icon and
						// m_SilverAmt, not the gold amount just added.
						m_RewardMatchHeading.text = "TOTAL SILVER EARNED";
						m_RewardMatchSprite.spriteName = "Silver_Icon_Big_128";
						m_TopBarScriptScript.InitialiseGoldAndDust(CUserInventory.Instance.UserProfile.Gold, CUserInventory.Instance.UserProfile.Dust);
						m_RewardMatchGoldOrSilver.text = CRewardSystem.Instance.MatchReward.m_SilverAmt.ToString();
						StartCoroutine(StartNumberAnimation(m_RewardMatchGoldOrSilver, CRewardSystem.Instance.MatchReward.m_SilverAmt));
						// Non-card rewards close themselves: after m_RemovePanelTime seconds
						// InvokeAutoRemovePanel moves to the next panel.
						Invoke("InvokeAutoRemovePanel", m_RemovePanelTime);
						break;

					case CRewardValues.ERewardType.Sliver:
						// Silver is added as AddGoldAndDust's second argument, and the balance
						// posted with it is the profile's Dust.
						CGameFSM.Instance.AddGoldAndDust(0, CRewardSystem.Instance.MatchReward.m_SilverAmt);
						m_ParticalMatchRewardSilver.Play();
						m_ParticalMatchRewardsTweenSilver.PlayForward();
						m_TopBarScriptScript.StartSilverAnimation();
						Singleton<IXVANIAEventPost>.Instance.PostInAppCurrencyInfo("silver",""+CRewardSystem.Instance.MatchReward.m_SilverAmt,"reward","durable","result",""+CUserInventory.Instance.UserProfile.Dust,""+CUserInventory.Instance.UserProfile.PlayerLevel,3,"silver_reward",""+CRewardSystem.Instance.MatchReward.m_SilverAmt,"");
						m_RewardMatchHeading.text = "TOTAL SILVER EARNED";
						m_RewardMatchSprite.spriteName = "Silver_Icon_Big_128";
						m_TopBarScriptScript.InitialiseGoldAndDust(CUserInventory.Instance.UserProfile.Gold, CUserInventory.Instance.UserProfile.Dust);
						m_RewardMatchGoldOrSilver.text = CRewardSystem.Instance.MatchReward.m_SilverAmt.ToString();
						StartCoroutine(StartNumberAnimation(m_RewardMatchGoldOrSilver, CRewardSystem.Instance.MatchReward.m_SilverAmt));
						Invoke("InvokeAutoRemovePanel", m_RemovePanelTime);
						break;

					case CRewardValues.ERewardType.Inventory:
						// Inventory rewards add slots rather than currency, and the panel counts
						// the slot amount.
						CUserInventory.Instance.AddInventorySlots(CRewardSystem.Instance.MatchReward.m_InventoryAmt); 
						m_ParticalMatchRewardInventory.Play();
						m_ParticalMatchRewardsTweenInventory.PlayForward();
						m_TopBarScriptScript.StartInventorySlotAnimation(false);
						m_RewardMatchHeading.text = "TOTAL SLOTS";
						m_RewardMatchSprite.spriteName = "Inventory_Icon_Big_128";
						m_RewardMatchGoldOrSilver.text = CRewardSystem.Instance.MatchReward.m_InventoryAmt.ToString();
						StartCoroutine(StartNumberAnimation(m_RewardMatchGoldOrSilver, CRewardSystem.Instance.MatchReward.m_InventoryAmt));
						Invoke("InvokeAutoRemovePanel", m_RemovePanelTime);
						break;

					// Card rewards open the selection popup instead of a counter. No auto-removal
					// is scheduled, so the sequence does not advance from here on its own.
					case CRewardValues.ERewardType.Card:
						m_MatchRewardPanelContentHolder.SetActive(false);
						NGUITools.SetActive(m_RewardCardPopup, true);
						m_CRewardSelectionInstance.RewardSelectionShow(CRewardSystem.Instance.MatchReward.m_NoOfPlayersToSelect, CRewardSystem.Instance.MatchReward.m_PlayerDataList);
						// A card reward during the World Cup match tutorial step completes that
						// step before the FTUE status is checked again.
						if (GameFSM.FTUEManager.GetStatus() == CFTUEManager.eFTUEStatus.MainMenuWorldCupMatch) 
						{
							GameFSM.FTUEManager.CompleteFTUE();
						}
						if(GameFSM.FTUEManager.TestConditions(CFTUEManager.eFTUEStatus.MainMenuWorldCupMatch,CFTUEManager.eFTUEState.MainMenuWorldTourEnd,CFTUEManager.eFTUEStateStatus.Complete))
						{
							GameFSM.FTUEManager.CheckFTUEStatus();
						}
						break;

					case CRewardValues.ERewardType.CardPack:
						m_MatchRewardPanelContentHolder.SetActive(false);
						NGUITools.SetActive(m_RewardCardPopup, true);
						m_CRewardSelectionInstance.RewardSelectionShow(CRewardSystem.Instance.MatchReward.m_NoOfPlayersToSelect, CRewardSystem.Instance.MatchReward.m_PlayerDataList);
						break;
				}
				break;
			case EShowResultsPanels.RewardsSeries:
				switch (SeriesRewardType)
				{
					case CRewardValues.ERewardType.Gold:
						// Same pattern as the match Gold case, but using the series reward, the
						// series particle objects and the series heading and counter.
						CGameFSM.Instance.AddGoldAndDust(CRewardSystem.Instance.SeriesReward.m_GoldAmt, 0);
						m_ParticalSeriesRewardSilver.Play();
						m_ParticalSeriesRewardsTweenSilver.PlayForward();
						m_TopBarScriptScript.StartSilverAnimation();
						Singleton<IXVANIAEventPost>.Instance.PostInAppCurrencyInfo("silver",""+(int)(CRewardSystem.Instance.SeriesReward.m_GoldAmt * 1.5f),"reward","durable","result",""+CUserInventory.Instance.UserProfile.Gold,""+CUserInventory.Instance.UserProfile.PlayerLevel,5,"silver_reward",""+(int)(CRewardSystem.Instance.SeriesReward.m_GoldAmt * 1.5f),"");
						m_RewardSeriesHeading.text = "TOTAL SILVER EARNED";
						m_RewardSeriesSprite.spriteName = "Silver_Icon_Big_128";
						m_RewardSeriesGoldOrSilver.text = CRewardSystem.Instance.SeriesReward.m_SilverAmt.ToString();
						StartCoroutine(StartNumberAnimation(m_RewardSeriesGoldOrSilver, CRewardSystem.Instance.SeriesReward.m_SilverAmt));
						Invoke("InvokeAutoRemovePanel", m_RemovePanelTime);
						break;

					case CRewardValues.ERewardType.Sliver:
						CGameFSM.Instance.AddGoldAndDust(0, CRewardSystem.Instance.SeriesReward.m_SilverAmt);
						m_ParticalSeriesRewardSilver.Play();
						m_ParticalSeriesRewardsTweenSilver.PlayForward();
						m_TopBarScriptScript.StartSilverAnimation();
						Singleton<IXVANIAEventPost>.Instance.PostInAppCurrencyInfo("silver",""+CRewardSystem.Instance.SeriesReward.m_SilverAmt,"reward","durable","result",""+CUserInventory.Instance.UserProfile.Dust,""+CUserInventory.Instance.UserProfile.PlayerLevel,5,"silver_reward",""+CRewardSystem.Instance.SeriesReward.m_SilverAmt,"");
						m_RewardSeriesHeading.text = "TOTAL SILVER EARNED";
						m_RewardSeriesSprite.spriteName = "Silver_Icon_Big_128";
						m_RewardSeriesGoldOrSilver.text = CRewardSystem.Instance.SeriesReward.m_SilverAmt.ToString();
						StartCoroutine(StartNumberAnimation(m_RewardSeriesGoldOrSilver, CRewardSystem.Instance.SeriesReward.m_SilverAmt));
						Invoke("InvokeAutoRemovePanel", m_RemovePanelTime);
						break;

					case CRewardValues.ERewardType.Inventory:
						CUserInventory.Instance.AddInventorySlots(CRewardSystem.Instance.SeriesReward.m_InventoryAmt);
						m_ParticalSeriesRewardInventory.Play();
						m_ParticalSeriesRewardsTweenInventory.PlayForward();
						m_TopBarScriptScript.StartInventorySlotAnimation(false);
						m_RewardSeriesHeading.text = "TOTAL SLOTS";
						m_RewardSeriesSprite.spriteName = "Inventory_Icon_Big_128";
						m_RewardSeriesGoldOrSilver.text = CRewardSystem.Instance.SeriesReward.m_InventoryAmt.ToString();
						StartCoroutine(StartNumberAnimation(m_RewardSeriesGoldOrSilver,CRewardSystem.Instance.SeriesReward.m_InventoryAmt));
						Invoke("InvokeAutoRemovePanel", m_RemovePanelTime);
						break;

					// The series card cases open the popup without hiding
					// m_SeriesRewardPanelContentHolder here; OnStart already hid it for these
					// reward types.
					case CRewardValues.ERewardType.Card:
						NGUITools.SetActive(m_RewardCardPopup, true);
						m_CRewardSelectionInstance.RewardSelectionShow(CRewardSystem.Instance.SeriesReward.m_NoOfPlayersToSelect, CRewardSystem.Instance.SeriesReward.m_PlayerDataList);
						break;

					case CRewardValues.ERewardType.CardPack:
						NGUITools.SetActive(m_RewardCardPopup, true);
						m_CRewardSelectionInstance.RewardSelectionShow(CRewardSystem.Instance.SeriesReward.m_NoOfPlayersToSelect, CRewardSystem.Instance.SeriesReward.m_PlayerDataList);
						break;
				}
				break;
			case EShowResultsPanels.ExperiencePoints:
				m_CWorldTourCupExpPointsPanelControllerInstance.StartAnimation();
				m_ParticalXPs.Play();
				m_ParticalXPsTween.PlayForward();
				m_TopBarScriptScript.StartExpPointsAnimation();
				// The current profile XP is stored as the previous value once the XP animation has
				// started.
				CExperiencePointsSystem.p_ExperiencePointsInstance.m_UserPreviousExperiencePoints = CUserProfileRC.Instance.RCProfileData.GameXP;
				Invoke("InvokeAutoRemovePanel", m_RemovePanelTime);
				break;
			case EShowResultsPanels.AchievementsAndDailyObj:
				m_CWorldTourCupAchivAndDailybjPanelControlerInstance.StartAnimation();
				m_ParticalAchievementsAndDailyObj.Play();
				m_ParticalAchievementsAndDailyObjTween.PlayForward();
				m_TopBarScriptScript.StartSilverAnimation();
				// The storage manager flag is set only when the claim call reports true.
				if (CAchievementAndObjectiveManager.Instance.ClaimAllJustCompletedObjectives())
				{
					Singleton<StorageManager>.Instance.IsComingForObjectivesAndAchievments = true;
				}
				if (CGameFSM.Instance.FTUEManager.TestConditions(CFTUEManager.eFTUEStatus.ResultPageDetails, CFTUEManager.eFTUEState.ResultRewardOpen2Cards, CFTUEManager.eFTUEStateStatus.Complete)) 
				{
					CGameFSM.Instance.FTUEManager.EventRaiseForShow();
				}
				m_TopBarScriptScript.InitialiseGoldAndDust(CUserInventory.Instance.UserProfile.Gold, CUserInventory.Instance.UserProfile.Dust);
				Invoke("InvokeAutoRemovePanel", m_RemovePanelTime);
				break;
			case EShowResultsPanels.ScoreCard:
				// The Pokkt button is left untouched here and stays as OnStart set it.
				if(m_PokktButton != null)
				{
				}
				// The cross-promotion page opens only after the tutorial is complete and while the
				// card battle inventory has not been given.
				if (!CUserInventory.Instance.UserProfile.IsCardBattleInventoryGiven && CGameFSM.Instance.FTUEManager.GetStatus() == CFTUEManager.eFTUEStatus.Complete)
				{
					CObjectBehaviourSingleton<CUIManager>.Instance.AddPage(CUIPage.EUIPageId.CROSS_PROMOTION_PAGE, null);
				}
				
				if(CGameFSM.Instance.m_WorldCupLost)
				{
					// The World Cup lost popup is delayed by 0.1 s. A CancelInvoke in
					// InvokeAutoRemovePanel before then would also cancel it.
					Invoke("InvokeShowWorldCupLostPopUp",0.1f);
				}

				m_NextButton.gameObject.SetActive(true);
				m_MatchSummeryButton.gameObject.SetActive(true);
				if (GameFSM.CurrentGameMode == CGameFSM.EGameMode.WorldTour)
				{
					m_StoreButton.gameObject.SetActive(true);
					m_ManageTeamButton.gameObject.SetActive(true);
				}
				else if (GameFSM.CurrentGameMode == CGameFSM.EGameMode.WorldCup)
				{
					// The rank table button is offered only while the user has played 6 or fewer
					// matches; from the 7th on it stays hidden.
					if (CGameFSM.Instance.m_UserNoOfMatchecsPlayed > 6)
					{
						m_RankTableButton.gameObject.SetActive(false);
					}
					else
					{
						m_RankTableButton.gameObject.SetActive(true);
					}
				}
				// At these tutorial points the FTUE manager is asked to show its next step.
				// Otherwise a network wait page is pushed before the inventory and profile update
				// below.
				if (GameFSM.FTUEManager.TestConditions(CFTUEManager.eFTUEStatus.ResultPageDetails,CFTUEManager.eFTUEState.ResultDailyObjectiveHighlight,CFTUEManager.eFTUEStateStatus.Complete) ||
					GameFSM.FTUEManager.TestConditions(CFTUEManager.eFTUEStatus.ResultPageDetails,CFTUEManager.eFTUEState.StoreCardPackBack,CFTUEManager.eFTUEStateStatus.Complete) ||
					GameFSM.FTUEManager.TestConditions(CFTUEManager.eFTUEStatus.ResultPageDetails,CFTUEManager.eFTUEState.ManageBack,CFTUEManager.eFTUEStateStatus.Complete))
				{
					CGameFSM.Instance.FTUEManager.EventRaiseForShow();
				}
				else
				{
					CObjectBehaviourSingleton<CUIManager>.Instance.AddPage(CUIPage.EUIPageId.NETWORK_CALLBACK_WAIT,null);
				}
				Singleton<StorageManager>.Instance.UpdateCommonCollection(LoadUpdateNetworkCall.UpdateInventoryAndUserProfile);
				break;
		}
	}

	/// <summary>
	/// Advances the sequence by one step, skipping panels that have nothing to show, then slides
	/// the current panel out and loads the next. Normally it is reached through Invoke from
	/// UpdateTopBar; being public, it can also be called directly, for example after a card popup.
	/// </summary>
	public void InvokeAutoRemovePanel()
	{
		switch (m_CurrentResultsPanel)
		{
			case EShowResultsPanels.RewardsMatch:
				if (CheckForSeriesReward())
				{
					m_CurrentResultsPanel = EShowResultsPanels.RewardsSeries;
				}
				else if(CheckForExperiencePoints())
				{
					m_CurrentResultsPanel = EShowResultsPanels.ExperiencePoints;
				}
				else if(CheckForAchievementsOrDailyObjective())
				{
					m_CurrentResultsPanel = EShowResultsPanels.AchievementsAndDailyObj;
				}
				else
				{
					// When going straight to the score card at this completed tutorial state, one
					// FTUE step is skipped, since no reward panel remains to display it.
					if(CGameFSM.Instance.FTUEManager.TestConditions(CFTUEManager.eFTUEStatus.ResultPageDetails, CFTUEManager.eFTUEState.ResultRewardOpen2Cards, CFTUEManager.eFTUEStateStatus.Complete))
					{
						GameFSM.FTUEManager.SkipFTUESteps(1);
					}
					m_CurrentResultsPanel = EShowResultsPanels.ScoreCard;
				}
				// Clearing the match reward makes CheckForMatchReward false from now on, so the
				// panel cannot come round again. The series case below does the same for the
				// series reward.
				CRewardSystem.Instance.ResetMatchReward();
				break;
			case EShowResultsPanels.RewardsSeries:
				if (CheckForExperiencePoints())
				{
					m_CurrentResultsPanel = EShowResultsPanels.ExperiencePoints;
				}
				else if (CheckForAchievementsOrDailyObjective())
				{
					m_CurrentResultsPanel = EShowResultsPanels.AchievementsAndDailyObj;
				}
				else
				{
					if(CGameFSM.Instance.FTUEManager.TestConditions(CFTUEManager.eFTUEStatus.ResultPageDetails, CFTUEManager.eFTUEState.ResultRewardOpen2Cards, CFTUEManager.eFTUEStateStatus.Complete))
					{
						GameFSM.FTUEManager.SkipFTUESteps(1);
					}
					m_CurrentResultsPanel = EShowResultsPanels.ScoreCard;
				}

				CRewardSystem.Instance.ResetSeriesReward();
				break;
			case EShowResultsPanels.ExperiencePoints:
				if (CheckForAchievementsOrDailyObjective())
				{
					m_CurrentResultsPanel = EShowResultsPanels.AchievementsAndDailyObj;
				}
				else
				{
					if(CGameFSM.Instance.FTUEManager.TestConditions(CFTUEManager.eFTUEStatus.ResultPageDetails, CFTUEManager.eFTUEState.ResultRewardOpen2Cards, CFTUEManager.eFTUEStateStatus.Complete))
					{
						GameFSM.FTUEManager.SkipFTUESteps(1);
					}
					m_CurrentResultsPanel = EShowResultsPanels.ScoreCard;
				}
				break;
			case EShowResultsPanels.AchievementsAndDailyObj:
				if (CGameFSM.Instance.FTUEManager.TestConditions(CFTUEManager.eFTUEStatus.ResultPageDetails, CFTUEManager.eFTUEState.ResultDailyObjectiveHighlight, CFTUEManager.eFTUEStateStatus.Executing))
				{
					CGameFSM.Instance.FTUEManager.EventRaiseForRemoval();
				}
				m_CurrentResultsPanel = EShowResultsPanels.ScoreCard;
				break;

			case EShowResultsPanels.ScoreCard:
				m_CurrentResultsPanel = EShowResultsPanels.None;
				break;
		}

		// The current panel is removed only after m_CurrentResultsPanel has moved on, because
		// RemovePanel immediately loads the new panel.
		RemovePanel(m_CurrentDisplayPanelObj);

		// Cancels every pending Invoke on this page. The next panel's UpdateTopBar only runs after
		// its m_TweenTime slide, so the auto-removal it schedules is not affected.
		CancelInvoke();
	}

	private void InvokeShowWorldCupLostPopUp()
	{
		CGameFSM.Instance.WorldCupLostPopup();
	}

	/// <summary>
	/// Starts the outgoing slide and, without waiting for it, starts the incoming panel, so both
	/// tweens run at the same time.
	/// </summary>
	private void RemovePanel(GameObject a_Obj)
	{
		TweenPosition TweenPanel = TweenPosition.Begin(a_Obj, m_TweenTime, m_EndTweenPos);
		LoadResultScreenPanels();
	}


	public void OnNextButtonClick()
	{
		// Pressing Next while the tutorial highlights it finishes the tutorial and sets the flags
		// read after returning to the main menu.
		if(GameFSM.FTUEManager.TestConditions(CFTUEManager.eFTUEStatus.ResultPageDetails,CFTUEManager.eFTUEState.ResultNextButtonHighlight,CFTUEManager.eFTUEStateStatus.Executing))
		{
			GameFSM.FTUEManager.CompleteFTUE();
			CGameSettings.NextPressedAfterCompletingFTUE = true;
			CGameSettings.InMainMenuAfterCompletingFTUE = true;
			Singleton<CUserInventory>.Instance.UserProfile.ManageDeckTutorialStartPoint = 1;
		}
		
		// The registered callback runs before the FSM leaves the results page.
		if (m_OnNextClicked != null)
		{
			m_OnNextClicked();
		}

		CGameFSM.Instance.WorldTourResultsNext();
		CGameSettings.m_TourCupResultsPanelCheckGenericCondtion = false;
	}

	public void OnViewScoreCardClicked()
	{
		CGameFSM.Instance.WorldTourResultsShowScoreCard();
	}

	public void OnManageTeamClicked()
	{
		if(GameFSM.FTUEManager.TestConditions(CFTUEManager.eFTUEStatus.ResultPageDetails,CFTUEManager.eFTUEState.ResultManageButtonHighlight,CFTUEManager.eFTUEStateStatus.Executing))
		{
			GameFSM.FTUEManager.EventRaiseForRemoval();
		}
		
		// Offline, team management is still allowed at the two tutorial states that lead there.
		// Otherwise the page shows the network error popup.
		if(Singleton<NetworkManager>.Instance.IsOnline)
			CGameFSM.Instance.WorldTourResultsManageTeam();
		else
		{
			if (GameFSM.FTUEManager.TestConditions(CFTUEManager.eFTUEStatus.ResultPageDetails, CFTUEManager.eFTUEState.ResultStoreButtonHighlight, CFTUEManager.eFTUEStateStatus.Complete) ||
				GameFSM.FTUEManager.TestConditions(CFTUEManager.eFTUEStatus.ResultPageDetails, CFTUEManager.eFTUEState.ResultManageButtonHighlight, CFTUEManager.eFTUEStateStatus.Complete))
			{
				CGameFSM.Instance.WorldTourResultsManageTeam();
			}
			else
			{
				CObjectBehaviourSingleton<CUIManager>.Instance.AddPage(EUIPageId.GENERIC_POPUP, ShowNetworkErrorPopup);
			}
		}
	}

	public void OnStoreClicked()
	{
		if(GameFSM.FTUEManager.TestConditions(CFTUEManager.eFTUEStatus.ResultPageDetails,CFTUEManager.eFTUEState.ResultStoreButtonHighlight,CFTUEManager.eFTUEStateStatus.Executing))
		{
			GameFSM.FTUEManager.EventRaiseForRemoval();
		}
		CGameFSM.Instance.WorldTourResultsStore();
	}

	public void OnViewRankTableClicked()
	{
		CGameFSM.Instance.WorldTourResultsRankTable();
	}

	//Called for opening up Profile Page
	public void OpenProfilePage()
	{
		GameFSM.OpenProfilePageClicked();
	}

	public void OnClaimMatchRewardClicked()
	{
	}

	public void OnClaimSeriesRewardClicked()
	{
	}

	/// <summary>
	/// Replaces any earlier callback; only the last one registered runs on Next.
	/// </summary>
	internal void SetNextCallBack(System.Action OnNextPressed)
	{
		m_OnNextClicked = OnNextPressed;
	}

	internal void SetAnimationCompleteCallBack(System.Action OnAnimationComplete)
	{
		m_OnAnimationComplete = OnAnimationComplete;
	}

	/// <summary>
	/// Toggles the page's active state each time it is called.
	/// </summary>
	public void HideUnhidePage()
	{
		gameObject.SetActive(!gameObject.activeSelf);
	}

	/// <summary>
	/// True when a match reward exists and its type is not None. InvokeAutoRemovePanel resets it
	/// once its panel has been shown.
	/// </summary>
	private bool CheckForMatchReward()
	{
		bool hasMatchReward = false;

		if (CRewardSystem.Instance.MatchReward != null && CRewardSystem.Instance.MatchReward.m_Type != CRewardValues.ERewardType.None)
		{
			hasMatchReward = true;
		}

		return hasMatchReward;
	}

	private bool CheckForSeriesReward()
	{
		bool hasSeriesReward = false;
		
		if (CRewardSystem.Instance.SeriesReward != null && CRewardSystem.Instance.SeriesReward.m_Type != CRewardValues.ERewardType.None)
		{
			hasSeriesReward = true;
		}

		return hasSeriesReward;
	}

	/// <summary>
	/// Requires OnStart to have run, since both dictionaries are created there and only ever
	/// replaced by non-null values.
	/// </summary>
	private bool CheckForExperiencePoints()
	{
		bool hasExperiencePoints = false;

		if(m_DictionaryBattingEvents.Count > 0 || m_DictionaryBowlingEvents.Count > 0)
		{
			hasExperiencePoints = true;
		}

		return hasExperiencePoints;
	}

	/// <summary>
	/// Always false on PC builds, matching the skipped panel fill in OnStart.
	/// </summary>
	private bool CheckForAchievementsOrDailyObjective()
	{
		bool hasAchievementsorObjective = false;

		if (!CDebugSettings.Instance.RunningForPCBuild)
		{
			if (m_ListOfDailyObjectives.Count > 0 || m_ListOfAchivements.Count > 0)
			{
				hasAchievementsorObjective = true;
			}
		}

		return hasAchievementsorObjective;
	}

	/// <summary>
	/// After a one-second pause, counts the label down from a_Value to 0 over 0.6 s, then writes
	/// "0". For a_Value 100, the label reads 50 when the counter reaches 0.3.
	/// </summary>
	private IEnumerator StartNumberAnimation(UILabel a_Label, int a_Value)
	{
		yield return new WaitForSeconds(1.0f);
		float totalTime = 0.6f;
		float counter = 0.0f;
		while (counter < totalTime)
		{
			int no = a_Value;
			no = (int) Mathf.Lerp(a_Value, 0, (counter/totalTime));
			a_Label.text = no.ToString();
			// The counter advances by Time.fixedDeltaTime once per rendered frame, not by real
			// frame time. If fixedDeltaTime is 0.02, the count takes 30 frames whatever the frame
			// rate.
			counter += Time.fixedDeltaTime;
			yield return null;
		}
		a_Label.text = "0";
	}

	/// <summary>
	/// Stops the effect and rewinds the TweenPosition on the same object, so its next PlayForward
	/// starts from the beginning.
	/// </summary>
	public void StopParticalSimulation(ParticleSystem a_ParticalSystem)
	{
		a_ParticalSystem.Stop();
		a_ParticalSystem.GetComponent<TweenPosition>().ResetToBeginning();
	}

	private void ShowNetworkErrorPopup (CUIPage aPage)
	{
		// The page passed back by AddPage is used as the generic popup. This popup shows Retry and
		// Cancel instead of OK.
		CGenericPopupPage GenericPage = (aPage as CGenericPopupPage);
		GenericPage.ShowPopUp("You are not connected to Internet. Kindly Check your internet Connection", CGenericPopupPage.eMessageType.Error, "Internet Connectivity Lost", CGenericPopupPage.EPopupId.Popup1, CGenericPopupPage.EPopupType.Other);
		GenericPage.m_OkButton.SetActive (false);
		GenericPage.m_RetryButton.SetActive (true);
		GenericPage.m_CancleButton.SetActive (true);

	}

	public void PokktButtonClicked()
	{
		// The offer wall opens only when it is available and the device is online. Offline shows
		// the connectivity popup whether or not it is available, and an unavailable wall while
		// online does nothing.
		if (!(MBSingleton<PokktHandler>.Instance.IsOfferWallAvailable()))
		{
			if (!(Singleton<NetworkManager>.Instance.IsOnline))
			{
				GameFSM.SetGenericPopupForLossOfInternetConnectivity(null);
			}
		}
		else if (!(Singleton<NetworkManager>.Instance.IsOnline))
		{
			GameFSM.SetGenericPopupForLossOfInternetConnectivity(null);
		}
		else
			MBSingleton<PokktHandler>.Instance.GetOfferWall();
	}
	#endregion
}
