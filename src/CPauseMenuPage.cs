/*
 * Pause overlay for a match. Pausing and resuming toggle the FSM pause flag and Time.timeScale
 * while swapping the pause-button container and the menu container. The menu also drives music and
 * SFX toggles through a lazily fetched sound manager, a camera switch saved to PlayerPrefs, and a
 * score summary. A quit confirmation popup posts a game-action event, flags a forced quit and
 * tears the match down. OnStart opens the menu, adjusts the quit texts and buttons for the mode,
 * and syncs the toggles to the current sound settings.
 */
using UnityEngine;
using System;
using System.Xml.Serialization;

public class CPauseMenuPage : CUIPage
{
	public GameObject m_PauseContainer;
	public GameObject m_PauseMenuContainer;
	public GameObject m_BtnResume;
	public GameObject m_BtnScorecard;
	public GameObject m_BtnOptions;
	public GameObject m_BtnSimulate;
	public GameObject m_BtnQuitToMenu;
	public GameObject m_BtnQuitToGame;
	
	public UIToggle m_MusicOn;
	public UIToggle m_MusicOff;
	
	public UIToggle m_SFXOn;
	public UIToggle m_SFXOff;
	
	public UILabel m_MusicLabel;
    public UILabel m_SFXLabel;
    public UILabel m_lblScore;
	
	public GameObject m_ButtonsGrid;
	public UIGrid m_ButtonsGridUIGrid;
	
	public GameObject m_QuitMatchPopUp;
    public UILabel m_labelQuitPopupHeading;
    public UILabel m_labelQuitPopupMessage;
	public UILabel m_LabelQuitMatchOrPractice;

    private CGameSoundManager m_SoundManagerInstance;
    /// <summary>
    /// The sound manager is looked up on first use and cached. If the lookup returns null, it is
    /// retried on the next access.
    /// </summary>
    private CGameSoundManager p_SoundManagerInstance
    {
        get
        {
            if (m_SoundManagerInstance != null)
            {
                return m_SoundManagerInstance;
            }
            return m_SoundManagerInstance = CGameSoundManager.GetSoundManagerInstance();
        }
    }
    #region OVERRIDE
	
    public override void Initialize()
    {
        base.Initialize();
        m_PageId = CUIPage.EUIPageId.PAUSE_PAGE;
    }
    protected override void OnStart()
    {
        base.OnStart();
		
        // In Nets mode the quit popup and button speak of practice rather than a match.
        if (GameFSM.CurrentGameMode == CGameFSM.EGameMode.Nets)
        {
            m_labelQuitPopupHeading.text = "Quit Practice ?";
            m_labelQuitPopupMessage.text = "Are you sure you want to quit?";
            m_LabelQuitMatchOrPractice.text = "QUIT PRACTICE";
        }
		
		// The page starts in its paused layout: the pause-button container is hidden and the menu
		// container is shown.
		NGUITools.SetActive(m_PauseContainer, false);
		NGUITools.SetActive(m_PauseMenuContainer, true);
		UpdateScore();
		
		// Nets has no scorecard, so that button is hidden there.
		if (GameFSM.CurrentGameMode == CGameFSM.EGameMode.Nets)
		{
			NGUITools.SetActive(m_BtnScorecard, false);
		}
		else
		{
			NGUITools.SetActive(m_BtnScorecard, true);
		}

		// This button toggles the in-game camera (see OnSimulateButtonClicked) and is shown only
		// while the player bats.
		NGUITools.SetActive(m_BtnSimulate, CGameSettings.IsPlayerBatting);
		
		if (p_SoundManagerInstance.m_PlayMusic)
		{
			m_MusicOn.value = true;
			m_MusicOff.value = false;
			m_MusicLabel.text = "ON";
			p_SoundManagerInstance.m_PlayMusic = true;
		}
		else
		{
			m_MusicOn.value = false;
			m_MusicOff.value = true;
			m_MusicLabel.text = "OFF";
			p_SoundManagerInstance.m_PlayMusic = false;
		}
		
		if (p_SoundManagerInstance.m_PlaySound)
		{
			m_SFXOn.value = true;
			m_SFXOff.value = false;
			m_SFXLabel.text = "ON";
			p_SoundManagerInstance.m_PlaySound = true;
		}
		else
		{
			m_SFXOn.value = false;
			m_SFXOff.value = true;
			m_SFXLabel.text = "OFF";
			p_SoundManagerInstance.m_PlaySound = false;
		}
		
		// The grid is re-laid out after the scorecard and simulate buttons were shown or hidden
		// above.
		m_ButtonsGridUIGrid.Reposition();
    }
	
    #endregion OVERRIDE
	
    #region UI_CALLBACKS

    public void OnPauseButtonClicked()
    {
        DebugUtils.Log("OnPauseButtonClick..." + GameFSM.PauseGame, 0, DebugCategory.ALL);
        GameFSM.PauseGame = true;
        // A time scale of zero freezes time-scaled updates while paused. OnResumeButtonClicked
        // restores it to 1.
        Time.timeScale = 0.0f;
        NGUITools.SetActive(m_PauseContainer, false);
		NGUITools.SetActive(m_PauseMenuContainer, true);
        GameFSM.OnPauseButtonClicked();
    }

    public void OnResumeButtonClicked()
    {
        Debug.Log("RESUME BUTTON");
        GameFSM.PauseGame = false;
		Time.timeScale = 1.0f;
		NGUITools.SetActive(m_PauseContainer, true);
		NGUITools.SetActive(m_PauseMenuContainer, false);
        GameFSM.OnResumeButtonClicked();
    }
	
	public void OnReplayButtonClicked()
	{
		GameFSM.OnReplayButtonClicked();
	}
	
	public void OnOptionsButtonClicked()
	{
		GameFSM.OnOptionsButtonClicked();
	}
	
	public void OnSimulateButtonClicked()
	{
		// The camera choice is flipped and then persisted as 1 or 0 under the same PlayerPrefs key
		// before the camera module reapplies it.
		CCameraSetting.m_SwitchInGameCamera = !CCameraSetting.m_SwitchInGameCamera ;
		
		if (CCameraSetting.m_SwitchInGameCamera)
		{
			PlayerPrefs.SetInt("PlayerHasSwitchedInGameCamera", 1);
		}
		else
		{
			PlayerPrefs.SetInt("PlayerHasSwitchedInGameCamera", 0);
		}
		
		CObjectBehaviourSingleton<CCameraModuleHandler>.Instance.SetCamera();
		
    	GameFSM.OnSimulateButtonClicked();
	}
	
	public void OnQuitToMenuButtonClicked()
	{
        // The grid and popup are kept in opposite states, so toggling both swaps the button list
        // for the quit confirmation. The cancel handler swaps them back the same way.
        m_ButtonsGrid.SetActive(!m_ButtonsGrid.activeSelf);
        m_QuitMatchPopUp.SetActive(!m_QuitMatchPopUp.activeSelf);
        CGameFSM.Instance.PlayIngameEventSounds(SoundType.sfx_cricket_procricket_button_press1_03);

	}
	
	public void OnQuitToGameButtonClicked()
	{
		GameFSM.OnQuitToGameButtonClicked();
        // A full garbage collection is forced after leaving the match.
        GC.Collect();
	}
	
    #endregion UI_CALLBACKS
	
    #region METHODS
	
    public void MusicOnOff()
    {
        // With the toggles in opposite states these two lines swap them, e.g. On=true/Off=false
        // becomes On=false/Off=true. The sound manager flag and label then follow the new On
        // value.
        m_MusicOn.value = m_MusicOff.value;
        m_MusicOff.value = !m_MusicOn.value;
		
        if (m_MusicOn.value)
        {
            p_SoundManagerInstance.m_PlayMusic = true;
            m_MusicLabel.text = "ON";
        }
        else
        {
            p_SoundManagerInstance.m_PlayMusic = false;
            m_MusicLabel.text = "OFF";
        }
		
		p_SoundManagerInstance.PlaySound(SoundType.old_button_over_effect, 1.0f, 1.0f);
    }
	
    public void SFXOnOff()
    {
        m_SFXOn.value = m_SFXOff.value;
        m_SFXOff.value = !m_SFXOn.value;

        if (m_SFXOn.value)
        {
            p_SoundManagerInstance.m_PlaySound = true;
            // The crowd loop is restarted when SFX comes back on, except in Nets. Turning SFX off
            // stops it.
            if (CGameFSM.Instance.CurrentGameMode != CGameFSM.EGameMode.Nets)
            {
                p_SoundManagerInstance.PlaySound(SoundType.sfx_cricket_inGame_crowd_01_lp, 1.0f, 1.0f);
            }
            m_SFXLabel.text = "ON";
        }
        else
        {
            p_SoundManagerInstance.m_PlaySound = false;
            p_SoundManagerInstance.StopSound(SoundType.sfx_cricket_inGame_crowd_01_lp);
            m_SFXLabel.text = "OFF";
        }
		
		p_SoundManagerInstance.PlaySound(SoundType.old_button_over_effect, 1.0f, 1.0f);
    }

    public void UpdateScore()
    {
        // Under six balls the text is "0." plus the ball count, e.g. 4 balls gives "0.4". From six
        // balls on, only whole overs are shown, e.g. 14 balls gives floor(14/6) = "2".
        string Over = "0.";
        CMatchScoreManager score = GameFSM.MatchScoreManager;
        if (score.GetTotalBalls() < 6)
        {
            Over += score.GetTotalBalls();
        }
        else
        {
            Over = Mathf.Floor(score.GetTotalBalls() / 6f).ToString();
        }
        // The label reads score/wickets over the overs text, e.g. "120/3" then "Over :2".
        m_lblScore.text = (score.GetTotalScore().ToString() + "/" + score.GetTotalWickets().ToString() + "\nOver :" + Over);
    }
	
    #endregion METHODS

    protected override void OnStop()
    {
        base.OnStop();
    }
	
	public void OnQuitMatchPopUpOkClicked()
	{
        // Event parameters are built only for World Cup, World Tour and Quick Match. In any other
        // mode gameModeStr stays empty and no event is posted.
        string gameModeStr = string.Empty; string param1 = string.Empty; string param2 = string.Empty;
        CMatchScoreManager scoreMgr = GameFSM.MatchScoreManager;
        int myScore = scoreMgr.m_UserMatchData.m_TotalScore;
        int oppScore = scoreMgr.m_OpponentMatchData.m_TotalScore;
        if (CGameFSM.Instance.CurrentGameMode == CGameFSM.EGameMode.WorldCup)
        {
            gameModeStr = "world_cup";
            // The stage comes from matches already played: 0 to 5 give group_match_1 to
            // group_match_6 (e.g. 2 played gives "group_match_3"), 6 quarter final, 7 semi final
            // and 8 final. Above 8, param1 stays empty.
            if (GameFSM.m_UserNoOfMatchecsPlayed < 6) param1 = "group_match_" + (GameFSM.m_UserNoOfMatchecsPlayed + 1);
            else if (GameFSM.m_UserNoOfMatchecsPlayed == 6) param1 = "quater_final";
            else if (GameFSM.m_UserNoOfMatchecsPlayed == 7) param1 = "semi_final";
            else if (GameFSM.m_UserNoOfMatchecsPlayed == 8) param1 = "final";
            // Fields joined by underscores: user score, user wickets, opponent balls bowled,
            // opponent score, opponent wickets, user balls bowled. World Tour also appends team
            // strength and the opponent's difficulty.
            param2 = myScore + "_" + scoreMgr.m_UserMatchData.m_TotalWickets + "_" + scoreMgr.m_OpponentMatchData.m_BallsBowled + "_" + oppScore + "_" + scoreMgr.m_OpponentMatchData.m_TotalWickets + "_" + scoreMgr.m_UserMatchData.m_BallsBowled;
        }
        else if (GameFSM.CurrentGameMode == CGameFSM.EGameMode.WorldTour)
        {
            gameModeStr = "world_tour";
            param1 = string.Empty + GameFSM.OppositionTeamID;
            CIGTeam opponentTeam = GameFSM.TeamData.GetTeamByID(GameFSM.OppositionTeamID);
            param2 = myScore + "_" + scoreMgr.m_UserMatchData.m_TotalWickets + "_" + scoreMgr.m_OpponentMatchData.m_BallsBowled + "_" + oppScore + "_" + scoreMgr.m_OpponentMatchData.m_TotalWickets + "_" + scoreMgr.m_UserMatchData.m_BallsBowled + "_" + CGameSettings.m_MyTeamStrength + "_" + opponentTeam.TeamLevelDifficulty;
        }
        else if (GameFSM.CurrentGameMode == CGameFSM.EGameMode.QuickMatch)
        {
            gameModeStr = "quick_match";
            param1 = GameFSM.TeamData.GetTeamByID(CGameFSM.Instance.OppositionTeamID).m_strTeamName.ToUpper();
            param2 = myScore + "_" + scoreMgr.m_UserMatchData.m_TotalWickets + "_" + scoreMgr.m_OpponentMatchData.m_BallsBowled + "_" + oppScore + "_" + scoreMgr.m_OpponentMatchData.m_TotalWickets + "_" + scoreMgr.m_UserMatchData.m_BallsBowled;
        }

        if (gameModeStr != string.Empty)
        {
            Singleton<IXVANIAEventPost>.Instance.PostGameActions(gameModeStr, "pause_menu_quit", param1, param2, string.Empty + CExperiencePointsSystem.p_ExperiencePointsInstance.GetUserCurrentLevel(), string.Empty + 0);
        }

        // The forced-quit flag is raised and objectives are interrupted first. The in-game state
        // then drops to None and the bowling page and avatars are cleared before QuitToGame runs.
        // CBattingEntryState clears this flag on the next innings.
        CGameSettings.GameForceQuit = true;
        CAchievementAndObjectiveManager.Instance.InterruptMatchAndObjectives();

        GameFSM.PauseGame = false;
        GameFSM.InGameChangeStateTo(CInGameState.StateEvents.None);
        CObjectBehaviourSingleton<CUIManager>.Instance.RemovePage(CUIPage.EUIPageId.BOWLING_CONTROL_PAGE);
        CGameModuleHandler.Instance.DestroyAllAvatar();
        GameFSM.QuitToGame();
	}

	public void OnQuitMatchPopUpCancleClicked()
	{
        // Reverses the toggle made by OnQuitToMenuButtonClicked, bringing the button grid back and
        // hiding the popup.
        m_ButtonsGrid.SetActive(!m_ButtonsGrid.activeSelf);
        m_QuitMatchPopUp.SetActive(!m_QuitMatchPopUp.activeSelf);
        CGameFSM.Instance.PlayIngameEventSounds(SoundType.sfx_cricket_procricket_button_press1_03);
	}
}
