/*
 * Fills the profile screen with team name, level, experience progress, match count, trophy count,
 * global rank and team logo. When online it fetches the ranking first. OnStart registers
 * onFectchedData for Score_Fetching_Completed, and OnStop removes it. While online, OnStart asks
 * ScoreManager for the user ranking, disables the back button's collider and shows a loading
 * panel. When the event arrives, m_CurrenteGetRankState routes the result to a rank handler; a
 * null payload or either handler ends in SetUpPage, which hides the panel and re-enables the
 * collider. Offline, SetUpPage runs at once. The trophy popup strips are built once, while the
 * list is empty.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CProfilePage : CUIPage
{
    /// <summary>
    /// Selects which handler onFectchedData calls. OnStart sets GetAllTimeRank when it requests the
    /// ranking online.
    /// </summary>
    private enum eGetRankState
    {
    	none,
		GetAllTimeRank,
		GetWeeklyRank
    }

	private eGetRankState m_CurrenteGetRankState = eGetRankState.none;

    //Profile Details
    public UILabel m_TeamName;
    public UILabel m_Level;
    public UILabel m_ExperiencePoints;
    public UISlider m_ExperiencePointsProgressBar;
    public UILabel m_MatchesWon;

    public UILabel m_RankGlobal;
    public UILabel m_RankIndia;

    public UI2DSprite m_TeamLogo;
    public GameObject m_ICCWorldCupWinner;


    //Achievements
    public UILabel m_AchievementsCompleted;

    public GameObject m_PlayersTrophiesPopup;
    public UIGrid m_GridForTrophyPopup;
    public GameObject m_GridElement;
    public List<CWorldTourMyTrophiesStripController> m_ListOfTrohpiesPerFixture;
    public CWorldTour m_WorldTourData;
    public UILabel m_TrophiesWonCount;


	public UILabel m_BackHomeButtonText;
	public GameObject m_BackHomeButton;
	public GameObject m_LoadingProfileDetails;
    
	public CTopBarScript m_TopBarScriptScript;
    public override void Initialize()
    {
        base.Initialize();
        m_PageId = CUIPage.EUIPageId.PROFILE_LATEST_NEW_WIREFRAME;
    }

    protected override void OnStop()
    {
        base.OnStop();
        // Removes the fetch-completed handler that OnStart registered.
        Singleton<EventManager>.Instance.DeRegisterEvent(EventManager.eGameEvents.Score_Fetching_Completed, new EventManager.GameEventDelegate(this.onFectchedData));
    }

    protected override void OnStart()
    {
        base.OnStart();
        Debug.Log("-----------m_TopBarScriptScript.StartAfterMainMenuIsInitialized ();---------" + m_TopBarScriptScript);
        if(null != m_TopBarScriptScript)
        {
            m_TopBarScriptScript.UpdateTopBar(true);
        }
        Singleton<EventManager>.Instance.RegisterEvent(EventManager.eGameEvents.Score_Fetching_Completed, new EventManager.GameEventDelegate(this.onFectchedData));

        // The label reads HOME when the previous state was the main menu, achievements or
        // leaderboard, and BACK otherwise.
        if(CGameFSM.PreviousState.m_stateEvent==CGameState.StateEvents.MAINMENU_STATE ||CGameFSM.PreviousState.m_stateEvent==CGameState.StateEvents.ACHIEVEMENTS_STATE||CGameFSM.PreviousState.m_stateEvent==CGameState.StateEvents.LEADERBOARD_STATE)
        {
            m_BackHomeButtonText.text ="HOME";
        }
        else
        {
            m_BackHomeButtonText.text ="BACK";
        }


        m_WorldTourData = GameFSM.WorldTourData.Tour;
        // The list is created only when missing. LoadTrophyPopup adds strips only while the list
        // is empty, so later starts reuse the strips already built.
        if (m_ListOfTrohpiesPerFixture == null)
        {
            m_ListOfTrohpiesPerFixture = new List<CWorldTourMyTrophiesStripController>();
        }

        // The back button's collider stays disabled until SetUpPage runs after the rank result
        // arrives.
        if (Singleton<NetworkManager>.Instance.IsOnline)
        {
			Singleton<ScoreManager>.Instance.GetUserRanking ();
			m_CurrenteGetRankState = eGetRankState.GetAllTimeRank;
			m_BackHomeButton.GetComponent<Collider> ().enabled = false;
			m_LoadingProfileDetails.SetActive (true);
        }
        else
        {
            SetUpPage();
        }

        // The winner badge is only ever switched on here and never hidden.
        if (CGameFSM.Instance.m_NoOfWorldCupWon > 0)
        {
            m_ICCWorldCupWinner.SetActive(true);
        }

        LoadTrophyPopup();
    }

    public void SetUpPage()
    {
		m_LoadingProfileDetails.SetActive (false);
		m_BackHomeButton.GetComponent<Collider> ().enabled = true;
        //Achievements

        m_AchievementsCompleted.text = CAchievementAndObjectiveManager.Instance.GetListOfCompletedClaimedAchievements().Count.ToString();
        //Profile Details

        m_TeamName.text = CUserProfileRC.Instance.RCProfileData.TeamName;
        m_Level.text = "" + CExperiencePointsSystem.p_ExperiencePointsInstance.GetUserCurrentLevel();
        
        UpdateExperiencePoints(CUserProfileRC.Instance.RCProfileData.GameXP);

        // The label shows the sum of wins, draws and losses. For example, 5 + 1 + 4 shows 10.
        m_MatchesWon.text = (CUserProfileRC.Instance.RCProfileData.MatchWin + CUserProfileRC.Instance.RCProfileData.MatchDraw + CUserProfileRC.Instance.RCProfileData.MatchLose).ToString();

        // Any number of world cups adds a single trophy. For example, 3 world cups and 2 tour
        // trophies show 3.
        int totalTrophies = 0;
        if (GameFSM.m_NoOfWorldCupWon > 0)
        {
            totalTrophies++;
        }
        totalTrophies = totalTrophies + m_WorldTourData.TrophyWonCount;
        m_TrophiesWonCount.text = totalTrophies.ToString();

        // -1 marks a rank that has not been fetched and is shown as a dash.
        if (CGameSettings.m_PlayerAllTimeRank == -1)
        {
            m_RankGlobal.text = "-";
        }
        else
        {
            m_RankGlobal.text = CGameSettings.m_PlayerAllTimeRank.ToString();
        }

        // Finds the logo enum whose value equals the saved id and shows the team sprite of that
        // name; with no match the logo keeps its sprite.
        foreach (CNameYourTeamState.EnumTeamLogos logo in System.Enum.GetValues(typeof(CNameYourTeamState.EnumTeamLogos)))
        {
            if (CUserProfileRC.Instance.RCProfileData.TeamLogoId == (int)logo)
            {
                m_TeamLogo.sprite2D = Resources.Load<Sprite>("Country/" + logo.ToString());
                break;
            }
        }
    }

    /// <summary>
    /// GetPlayerLevel turns the rounded experience into a fractional level, and the fraction drives
    /// the progress bar.
    /// </summary>
    public void UpdateExperiencePoints(float a_ExperiencePoints)
    {
        m_ExperiencePoints.text = a_ExperiencePoints.ToString();
        float earnedPoints = Singleton<CMasterTables>.Instance.EconomyValuesInstance.GetPlayerLevel(Mathf.RoundToInt(a_ExperiencePoints));
        // Truncating keeps the fraction as the progress into the current level, e.g. 4.7 gives
        // 0.7.
        earnedPoints -= Mathf.FloorToInt(earnedPoints);
        // Formatting to "0.00" and parsing back rounds to two places, so 0.6789 becomes 0.68. Both
        // steps use the current culture.
        string slider = earnedPoints.ToString("0.00");
        float sliderValue = float.Parse(slider);
        m_ExperiencePointsProgressBar.value = Mathf.Abs(sliderValue);
    }


    //when we press back
    public void OnNextButtonPressed()
    {
        GameFSM.OnProfilePageBackClicked();
    }


    //when we press back
    public void OnBackButtonPressed()
    {
        GameFSM.OnProfilePageBackClicked();
    }


    //when we press buy more
    public void OnBuyMorePressed()
    {
        GameFSM.OnProfileBuyMoreClicked();
    }


    //when we press view players
    public void OnViewPlayers()
    {
        GameFSM.OnProfileViewPlayersClicked();
    }

    //View LeaderBoard
    public void OnViewLeaderBoardClicked()
    {
        GameFSM.OnLeaderBoardClicked();
    }

    //View Achievements
    public void OnViewAchievementsClicked()
    {
        GameFSM.OnAchievementsClicked();
    }

    public void OnClickDailyObjective()
    {
        CGameFSM.Instance.TransitionTo(CGameState.StateEvents.DAILY_OBJECTIVE_STATE, false);
    }

    public void OnClickLeaderboard()
    {
        CGameFSM.Instance.OnLeaderBoardClicked();
    }

    public void OnClickAchievement()
    {
        CGameFSM.Instance.OnAchievementsClicked();
    }

    /// <summary>
    /// The popup is switched on while the strips are added and the grid repositioned, then switched
    /// off until OnViewTrophiesClicked shows it.
    /// </summary>
    void LoadTrophyPopup()
    {
        m_PlayersTrophiesPopup.SetActive(true);
        if (m_ListOfTrohpiesPerFixture.Count <= 0)
        {
            // This builds one strip more than there are seasons. Strip 0 is the world cup using
            // season 0's fixtures, and strip i shows season i - 1. So 3 seasons give 4 strips, and
            // at least one season is needed.
            for (int i = 0; i < m_WorldTourData.m_lstOfSeason.Count + 1; i++)
            {
                m_ListOfTrohpiesPerFixture.Add(NGUITools.AddChild(m_GridForTrophyPopup.gameObject, m_GridElement).GetComponent<CWorldTourMyTrophiesStripController>());
                if (i == 0)
                    m_ListOfTrohpiesPerFixture[i].LoadTrophies("ICC World Cup 2015", m_WorldTourData.m_lstOfSeason[i].m_lstOfFixtures, true);
                else
                    m_ListOfTrohpiesPerFixture[i].LoadTrophies(m_WorldTourData.m_lstOfSeason[i - 1].m_strSeasonName, m_WorldTourData.m_lstOfSeason[i - 1].m_lstOfFixtures, false);
                m_ListOfTrohpiesPerFixture[i].m_AllTrophiesLoaded = true;
            }
        }
        m_GridForTrophyPopup.Reposition();

        m_PlayersTrophiesPopup.SetActive(false);
    }

    //View Trophies
    public void OnViewTrophiesClicked()
    {
        m_PlayersTrophiesPopup.SetActive(true);
    }


    public void OnCloseViewTrophiesClicked()
    {
        m_PlayersTrophiesPopup.SetActive(false);
    }


    //NETWORK FUNCTIONS

    public void UserAllTimeRankFetched(com.shephertz.app42.paas.sdk.csharp.game.Game a_Game)
    {
        // Takes the first score only; an empty list just fills the page.
        IList<com.shephertz.app42.paas.sdk.csharp.game.Game.Score> scoreList = a_Game.GetScoreList();
        if (scoreList == null || scoreList.Count == 0)
        {
            SetUpPage();
            return;
        }
        com.shephertz.app42.paas.sdk.csharp.game.Game.Score score = scoreList[0];
        // A missing rank string is read as "0". Any other rank text that is not numeric makes
        // int.Parse throw.
        string appRank = "0";
        if (!string.IsNullOrEmpty(score.GetRank()))
        {
            appRank = score.GetRank();
        }
        CGameSettings.m_PlayerAllTimeRank = int.Parse(appRank);
        if (CGameSettings.m_PlayerAllTimeRank <= 0)
        {
            m_RankGlobal.text = "-";
        }
        else
        {
            m_RankGlobal.text = appRank;
        }

        SetUpPage();

    }
    /// <summary>
    /// Scans the scores for a user name equal to the team name. On a match, the rank is stored in
    /// m_PlayerAllTimeRank and shown in m_RankIndia.
    /// </summary>
    public void UserWeeklyRankFetched(com.shephertz.app42.paas.sdk.csharp.game.Game a_Game)
    {
        string rank = "-";
        int leadersCount = a_Game.GetScoreList().Count;
        IList<com.shephertz.app42.paas.sdk.csharp.game.Game.Score> scoreList = a_Game.GetScoreList();

        for (int i = 0; i < leadersCount; i++)
        {
            string userName = scoreList[i].GetUserName().ToString();
            string appRank = scoreList[i].GetRank();
            
            if (userName.Equals(CUserProfileRC.Instance.RCProfileData.TeamName))
            {
                rank = appRank;
                break;
            }
        }


        if (rank != "-" && !string.IsNullOrEmpty(rank))
        {
            CGameSettings.m_PlayerAllTimeRank = int.Parse(rank);
            m_RankIndia.text = CGameSettings.m_PlayerAllTimeRank.ToString();
        }
        SetUpPage();

    }
    
	/// <summary>
	/// The Game result is expected at a_args[1], and the cast throws if that slot holds another
	/// type. When the state is none, no handler runs.
	/// </summary>
	void onFectchedData(object[] a_args)
    {
        com.shephertz.app42.paas.sdk.csharp.game.Game aGame = null;
        if (a_args != null)
        {
            aGame = (com.shephertz.app42.paas.sdk.csharp.game.Game)a_args[1];
            if (aGame != null)
            {
				if(m_CurrenteGetRankState == eGetRankState.GetAllTimeRank)
				{
					UserAllTimeRankFetched(aGame);
				}
				else if(m_CurrenteGetRankState == eGetRankState.GetWeeklyRank)
				{
					UserWeeklyRankFetched(aGame);
				}
            }
            else
            {
                SetUpPage();
            }
        }
        else
        {
            SetUpPage();
        }
    }

    public void OnViewPassWordClicked()
    {
        // Opens the guest login details page with ShowGuestUserDetails as its callback.
        CObjectBehaviourSingleton<CUIManager>.Instance.AddPage(CUIPage.EUIPageId.GUEST_USER_LOGIN_DETAILS, ShowGuestUserDetails);
    }

    void ShowGuestUserDetails(CUIPage aPage)
    {

    }

}
