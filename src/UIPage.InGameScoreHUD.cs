/*
 * Drives the in-match score overlay: team name, score and wickets, overs, run rates, target, the
 * recent-ball strip, batsman names with runs, the power-play icon, the bowler-speed panel and a
 * set of debug labels. The text is pulled from the match score manager and game settings
 * singletons whenever outside code calls the update or setter methods. Initialize resets the
 * labels and toggles the debug visuals. The top, bottom and bowler-speed panels fade through
 * TweenAlpha components, while pause and resume switch them off and on directly. Score milestones
 * also trigger commentary, gated by flags held on CGameFSM.
 */
using UnityEngine;
using System.Collections.Generic;

public class CInGameScoreHudPage : CUIPage
{
    #region Property Fields
	
    public GameObject BG;
    public GameObject CountryName;
    public GameObject CurrentRunRate;
    public GameObject RequiredrunRate;
    public GameObject TargetRunRate;
    public GameObject OversPanel;
    public UILabel    Difficulty;
    
    public UILabel m_CountryName;
    public UILabel m_Score;
    public UILabel m_TargetScore;
    public UILabel m_CurrentRunRate;
    public UILabel m_RequiredRunRate;
    public GameObject m_goTargetScore;
    public GameObject m_goRequiredRunRate;
    public GameObject m_PowerPlayIcon;
    public GameObject m_TopDropDownPanel;

    public UILabel m_Batsman1;
    public UILabel m_Batsman2;
    public GameObject m_BottonPanel;
    public UILabel m_Overs;
    /// <summary>
    /// Fixed pool of ball slots for the recent-ball strip. UpdateInGameScoreHUD fills them in order
    /// and hides the rest, so the pool's length caps how many balls can show.
    /// </summary>
    public List<CThisOverBallData> m_listOfLastOver = new List<CThisOverBallData>();
    List<string> m_lastSix;
    public GameObject m_goThisOver;
    public GameObject m_BowlerSpeedPanel;
    public UILabel    m_BowlerSpeed;
    /// <summary>
    /// Cleared by DisableTweenForBowlerSpeedPanel when the speed panel fades out.
    /// </summary>
    public bool       m_IsShowingBowlierSpeed;

    public UILabel m_SpeedLabel;
    public UILabel m_ShotAngleLabel;
    public UILabel m_RegionLabel;
    public UILabel m_GridLabel;
    public UILabel m_StrikerTierLabel;
    public UILabel m_BowlerTierLabel;
    public UILabel m_BallGridLabel;
    public UILabel m_BowlerTypeLabel;
    public UILabel m_FieldNumberLabel;
    public UILabel m_BallAngleLabel;
    public UILabel m_ShotTrajectoryTypeLabel;
    public UILabel m_ShotTiming;
    public UILabel m_ShotInline;
	public UILabel m_ShotAnimationName;
	public UILabel m_FielderCatch;

    /// <summary>
    /// Containers whose children ShowPlayerData switches on or off from the debug settings.
    /// </summary>
    public GameObject m_DebugVisuals;
    public GameObject m_DebugTimingAndInlineFeedback;
    
    public UILabel    m_TimingFeedback;
    public UILabel    m_InlineFeedback;
    public UILabel    m_LuckyFeedback;
    
    public UILabel    m_ExpectedGridPos;
	
	private static bool IsAsLoadOnce = false;
	#endregion

    public override void Initialize()
    {
        base.Initialize();
        this.m_PageId = EUIPageId.INGAME_SCORE_HUD_PAGE;

        // The reset runs before the debug toggle, so the labels read 0 and 0.0 and the recent-ball
        // strip is hidden when the page first appears.
        this.ResetInGameScoreHUD();

        this.ShowPlayerData();
    }

    /// <summary>
    /// Only the children are toggled, so the container objects themselves keep their own active
    /// state.
    /// </summary>
    void ShowPlayerData()
    {
        NGUITools.SetActiveChildren(m_DebugVisuals.gameObject,CDebugSettings.Instance.ShowPlayerDataOnScreen);
        NGUITools.SetActiveChildren(m_DebugTimingAndInlineFeedback.gameObject,CDebugSettings.Instance.ShowTimingDataOnScreen);
    }
    public void EnableTweenAnimation()
    {
        // Run rates are recalculated before m_CurrentRunRate is read, so the label reflects the
        // current ball count rather than an earlier string.
        CGameFSM.Instance.MatchScoreManager.RunRateCalculations();
        m_CurrentRunRate.text = CGameFSM.Instance.MatchScoreManager.m_CurrentRunRate;

        // The target and required rate are shown in the second innings and in OnlyBatting mode.
        // Multiplayer still writes both labels but keeps them hidden, and other first-innings
        // modes only hide them.
        if (CGameSettings.ECurrentInning == CGameSettings.EMatchInnings.SecondInning)
        {
            NGUITools.SetActive(m_goRequiredRunRate, true);
            NGUITools.SetActive(m_goTargetScore, true);
            
            
            m_RequiredRunRate.text = CGameFSM.Instance.MatchScoreManager.m_TargetRunRate;
            // Shows one more than GetTargetScore returns; for example, a returned 150 displays
            // 151.
            m_TargetScore.text = (CGameFSM.Instance.MatchScoreManager.GetTargetScore() + 1).ToString();
        }
        else
        {
            if(CGameFSM.Instance.CurrentGameMode == CGameFSM.EGameMode.OnlyBatting)
            {
                NGUITools.SetActive(m_goRequiredRunRate, true);
                NGUITools.SetActive(m_goTargetScore, true);
			
                m_RequiredRunRate.text = CGameFSM.Instance.MatchScoreManager.m_TargetRunRate;
                m_TargetScore.text = (CGameFSM.Instance.OnlyBattingTargetScore + 1).ToString();
            }
            else if(CGameFSM.Instance.CurrentGameMode == CGameFSM.EGameMode.Multiplayer)
            {
                NGUITools.SetActive(m_goRequiredRunRate, false);
                NGUITools.SetActive(m_goTargetScore, false);
                
                m_RequiredRunRate.text = CGameFSM.Instance.MatchScoreManager.m_TargetRunRate;
                m_TargetScore.text     = (CGameFSM.Instance.M_MultiplayerTargetScore+1).ToString();
            }
            else
            {
                NGUITools.SetActive(m_goRequiredRunRate, false);
                NGUITools.SetActive(m_goTargetScore, false);

            }
        }

        // The fade is skipped when coming back from the pause state, so resuming does not replay
        // the panel intro.
        if(CInGameFSM.InGameFSM.m_previousInGameState.m_stateEvent != CInGameState.StateEvents.PauseState)
        {
            TweenAlpha tween1 = m_TopDropDownPanel.GetComponent<TweenAlpha>();
            TweenAlpha tween2 = m_BottonPanel.GetComponent<TweenAlpha>();
            
            // Resetting first makes the 1.5 second fade start from the tween's beginning value,
            // even if an earlier fade was left half done.
            tween1.ResetToBeginning();
            tween2.ResetToBeginning();
            
            tween1.duration = 1.50f;
            tween2.duration = 1.50f;
                        
            tween1.PlayForward();
            tween2.PlayForward();
        }

		SetPowerPlayIconOnOff ();
    }

    /// <summary>
    /// The icon is visible only when the FTUE is complete or the mode is Multiplayer, power play is
    /// on, and the mode is not Nets. Every other path hides it.
    /// </summary>
    void SetPowerPlayIconOnOff()
    {
        if (CGameFSM.Instance.FTUEManager.GetStatus () == CFTUEManager.eFTUEStatus.Complete
            || CGameFSM.Instance.CurrentGameMode == CGameFSM.EGameMode.Multiplayer) 
		{
			if (CGameFSM.ModuleHandler.IsPowerPlayOn())
			{
                if (CGameFSM.Instance.CurrentGameMode == CGameFSM.EGameMode.Nets)
                {
                    m_PowerPlayIcon.SetActive(false);
                }
                else
                {
                    m_PowerPlayIcon.SetActive(true);
                }
			}
			else
			{
				m_PowerPlayIcon.SetActive(false);
			}
		}
		else
		{
			m_PowerPlayIcon.SetActive(false);
		}
    }

    /// <summary>
    /// Plays the same tweens backwards over 0.5 seconds without resetting them, so the fade-out
    /// starts from wherever the panels currently are.
    /// </summary>
    public void DisableTweenAnimation()
    {
        TweenAlpha tween1 = m_TopDropDownPanel.GetComponent<TweenAlpha>();
        TweenAlpha tween2 = m_BottonPanel.GetComponent<TweenAlpha>();
        
        tween1.duration = 0.5f;
        tween2.duration = 0.5f;

        tween1.PlayReverse();
        tween2.PlayReverse();
    }

    /// <summary>
    /// The expected grid from game settings goes through StringFilter before it reaches the debug
    /// label.
    /// </summary>
    public void UpdateExpectedGridPosition()
    {
        m_ExpectedGridPos.text = "Expected Grid : " + StringFilter(CGameSettings.m_ExpectedGridPosition.ToString ());
    }

    /// <summary>
    /// All three feedback values go through StringFilter, so their enum names appear with spaces
    /// and brackets.
    /// </summary>
    public void TriggerTimingPopup()
    {
            m_TimingFeedback.text = "Timing : " + StringFilter(CGameSettings.TimingFeedback.ToString());
            m_InlineFeedback.text = "Inline : " + StringFilter(CGameSettings.InlineFeedback.ToString());
            m_LuckyFeedback.text  = "Lucky : "  + StringFilter(CGameSettings.LuckyFeedback.ToString());


    }

    /// <summary>
    /// Turns enum names into readable text: underscores become spaces, X becomes an opening bracket
    /// and Q a closing one, so Good_XEarlyQ becomes Good (Early). Every uppercase X or Q is
    /// replaced, including ones that are part of a word.
    /// </summary>
    string StringFilter(string a_Str)
    {
    
        a_Str = a_Str.Replace("_"," ");

        a_Str = a_Str.Replace("X","(");

        a_Str = a_Str.Replace("Q",")");

        return a_Str;
    }
    
    public void UpdateInGameScoreHUD()
    {
        CMatchDataVO l_Me;
        CMatchDataVO l_Opp;
        
        // Run rates are refreshed here so the strings copied into the labels further down are
        // current.
        CGameFSM.Instance.MatchScoreManager.RunRateCalculations();
        string l_me_teamname = string.Empty;
        // l_Me supplies the score, team name and batsmen shown, and l_Opp supplies the balls
        // bowled. The two swap depending on whether the player is batting.
        if (CGameSettings.IsPlayerBatting)
        {
            l_Me = CGameFSM.Instance.MatchScoreManager.m_UserMatchData;
            l_Opp = CGameFSM.Instance.MatchScoreManager.m_OpponentMatchData;
            //if it is world tour get it form the profile
            if (CGameFSM.Instance.CurrentGameMode == CGameFSM.EGameMode.WorldTour)
            {
                l_me_teamname = CUserProfileRC.Instance.RCProfileData.TeamName;
            }
            else
            {
                l_me_teamname = l_Me.m_TeamName;
            }
            
        }
        else
        {
            l_Me = CGameFSM.Instance.MatchScoreManager.m_OpponentMatchData;
            l_Opp = CGameFSM.Instance.MatchScoreManager.m_UserMatchData;
            l_me_teamname = l_Me.m_TeamName;
        }
        
        m_CountryName.text = l_me_teamname;
        
        // Overs are derived from l_Opp's balls bowled. For example, 27 balls gives 4 full overs
        // and 3 balls, shown as 4.3.
        int lOver = (int) (Mathf.Floor(l_Opp.m_BallsBowled / 6.0f));
        int lBall = l_Opp.m_BallsBowled % 6;
        
        m_Overs.text = lOver + "." + lBall;
        
       m_Score.text = l_Me.m_TotalScore.ToString() +"/"+ l_Me.m_TotalWickets.ToString();
        // At most one team milestone fires per call, and the 50 branch is tested first. A total
        // that passes several thresholds at once is therefore announced over successive updates.
        // Each CGameFSM flag stops its commentary from repeating.
        if (l_Me.m_TotalScore >= 50 && CGameFSM.teamhalfcentury == false)
        {
            CGameFSM.Instance.PlayCommentary(CGameSoundManager.CommentaryType.teamhalfcentury);
            CGameFSM.teamhalfcentury = true;
        }
        else if (l_Me.m_TotalScore >= 100 && CGameFSM.teamcentury == false)
        {
            CGameFSM.Instance.PlayCommentary(CGameSoundManager.CommentaryType.teamcentury);
            CGameFSM.teamcentury = true;
        }
        else if (l_Me.m_TotalScore >= 200 && CGameFSM.teamdoublecentury == false)
        {
            CGameFSM.Instance.PlayCommentary(CGameSoundManager.CommentaryType.teamdoublecentury);
            CGameFSM.teamdoublecentury = true;
        }
        else if (l_Me.m_TotalScore >= 300 && CGameFSM.teamtripelcentury == false)
        {
            CGameFSM.Instance.PlayCommentary(CGameSoundManager.CommentaryType.teamtripelcentury);
            CGameFSM.teamtripelcentury = true;
        }
        m_CurrentRunRate.text = CGameFSM.Instance.MatchScoreManager.m_CurrentRunRate;
        // m_TargetRunRate must hold a numeric string here, because float.Parse throws on anything
        // else. The parsed value is rounded to two places for display.
        m_RequiredRunRate.text = CUtilities.RoundToTwoDecimalPlaces(float.Parse(CGameFSM.Instance.MatchScoreManager.m_TargetRunRate));
        m_TargetScore.text = (CGameFSM.Instance.MatchScoreManager.GetTargetScore() + 1).ToString();
        
        List<string> l_ListOfOverData = CGameModuleHandler.Instance.MatchScoreManager.m_CurrentOverData;
        List<string> l_NewListOfOverData = new List<string>();
        
        // Only the last ten entries are kept. For example, 13 entries keeps indices 3 to 12.
        if (CGameModuleHandler.Instance.MatchScoreManager.m_CurrentOverData.Count > 10)
        {
            for (int i = CGameModuleHandler.Instance.MatchScoreManager.m_CurrentOverData.Count - 10;
                 i < CGameModuleHandler.Instance.MatchScoreManager.m_CurrentOverData.Count;
                 i++)
            {
                l_NewListOfOverData.Add(CGameModuleHandler.Instance.MatchScoreManager.m_CurrentOverData[i]);
            }
            
            l_ListOfOverData = l_NewListOfOverData;
        }
        
        NGUITools.SetActive(m_goThisOver, true);
        
        // All slots are hidden first, so slots left over from a longer earlier list do not stay
        // visible.
        for (int i = 0; i < m_listOfLastOver.Count; i++)
        {
            NGUITools.SetActive(m_listOfLastOver[i].gameObject, false);
        }
        
        // Slots are filled in order up to whichever is shorter, the slot pool or the entry list.
        for (int i = 0; i < m_listOfLastOver.Count && i < l_ListOfOverData.Count; i++)
        {
            NGUITools.SetActive(m_listOfLastOver[i].gameObject, true);
            // An entry containing w. in any letter case gets the red sprite. The dots are then
            // stripped from the displayed text.
            if(l_ListOfOverData[i].ToString().ToLower().Contains("w."))
            {
                NGUITools.SetActive(m_listOfLastOver[i].m_RedSprite.gameObject, true);
            }
            else
            {
                NGUITools.SetActive(m_listOfLastOver[i].m_RedSprite.gameObject, false);
            }
            
            m_listOfLastOver[i].m_BallTxt.text = l_ListOfOverData[i].ToString().Replace(".", string.Empty).Trim();
        }
        
        int l_StryikerRuns = 0;
        int l_NonStryikerRuns = 0;
        
        // Runs are found by matching player IDs against the current striker and non-striker. A
        // batsman with no match in the team data shows 0.
        for (int i = 0; i < l_Me.m_TeamData.Count; i++)
        {
            if (l_Me.m_TeamData[i].m_ModelPlayer.m_iID == GameFSM.GetStriker().IGPlayer.m_iID)
            {
                l_StryikerRuns = l_Me.m_TeamData[i].m_RunsScored;
            }
            if (l_Me.m_TeamData[i].m_ModelPlayer.m_iID == GameFSM.GetNonStriker().IGPlayer.m_iID)
            {
                l_NonStryikerRuns = l_Me.m_TeamData[i].m_RunsScored;
            }
        }

        // Batsman milestones are tested on exact equality with 50, 100 or 200 for either batsman,
        // so a score that skips over the exact value is not announced. Each flag is set before its
        // commentary plays.
        if (l_StryikerRuns == 50 || l_NonStryikerRuns ==50)
        {
            if (CGameFSM.NonStrikerhalfcentury == false)
            {
                CGameFSM.NonStrikerhalfcentury = true;
                CGameFSM.Instance.PlayCommentary(CGameSoundManager.CommentaryType.halfcentury);
            }

            if (CGameFSM.Strikerhalfcentury == false)
            {
                CGameFSM.Strikerhalfcentury = true;
                CGameFSM.Instance.PlayCommentary(CGameSoundManager.CommentaryType.halfcentury);
            }
        }
        else if (l_StryikerRuns == 100 || l_NonStryikerRuns == 100)
        {
            if (CGameFSM.Strikercentury == false)
            {
                CGameFSM.Strikercentury = true;
                CGameFSM.Instance.PlayCommentary(CGameSoundManager.CommentaryType.century);
            }

            if (CGameFSM.NonStrikercentury == false)
            {
                CGameFSM.NonStrikercentury = true;
                CGameFSM.Instance.PlayCommentary(CGameSoundManager.CommentaryType.century);
            }
        }
        else if (l_StryikerRuns == 200 || l_NonStryikerRuns == 200)
        {
            if (CGameFSM.Strikerdoublecentury == false)
            {
                CGameFSM.Strikerdoublecentury = true;
                CGameFSM.Instance.PlayCommentary(CGameSoundManager.CommentaryType.doublecentury);
            }

            if (CGameFSM.NonStrikerdoublecentury == false)
            {
                CGameFSM.NonStrikerdoublecentury = true;
                CGameFSM.Instance.PlayCommentary(CGameSoundManager.CommentaryType.doublecentury);
            }
        }
        // Each name is trimmed and followed by the runs found above; a striker on 34 shows the
        // name, then (34).
        m_Batsman1.text = GameFSM.GetStriker().IGPlayer.m_strPlayerName.ToString().Trim() + " (" + l_StryikerRuns + ")";
        m_Batsman2.text = GameFSM.GetNonStriker().IGPlayer.m_strPlayerName.ToString().Trim() + " (" + l_NonStryikerRuns + ")";
        
		SetBattingTierAndBowlingTier ();
		
		UpdateStrickerTierAndLevel (GameFSM.GetStriker ().IGPlayer);
		UpdateNonStrickerTierAndLevel (GameFSM.GetNonStriker ().IGPlayer);
    }
    
    /// <summary>
    /// The difficulty label is also refreshed from the debug settings each time region and grid are
    /// set.
    /// </summary>
    public void SetRegionAndGrid(string aRegion,string aGrid)
    {
        m_RegionLabel.text = "Region : " + aRegion;
        m_GridLabel.text   = "Grid : "   + aGrid;
        Difficulty.text    = "Difficulty : "+CDebugSettings.Instance.CurrentDiffLevel.ToString();
    }

	void SetBattingTierAndBowlingTier()
	{
		// World Cup mode reads the WC-specific tiers, and every other mode uses BattingTier and
		// BowlingTier.
		if (CGameFSM.Instance.CurrentGameMode == CGameFSM.EGameMode.WorldCup)
		{
			m_BowlerTierLabel.text  = "Bowler Tier : "   + CBowlingModuleHandler.Instance.Bowler.IGPlayer.m_eWCBowlingTier.ToString();
			m_StrikerTierLabel.text = "Striker Tier : "  + GameFSM.GetStriker().IGPlayer.m_eWCBattingTier.ToString();
		}
		else
		{
			m_BowlerTierLabel.text  = "Bowler Tier : "   + CBowlingModuleHandler.Instance.Bowler.IGPlayer.BowlingTier.ToString();
			m_StrikerTierLabel.text = "Striker Tier : "  + GameFSM.GetStriker().IGPlayer.BattingTier.ToString();
		}
	}

	/// <summary>
	/// Linearly stretches the range 60 to 150 onto 60 to 160; for example, 105 gives mag 50 and
	/// returns 110. Speeds above 150 are clamped first, so the result never exceeds 160. Speeds
	/// below 60 are not clamped and map below 60, so 51 returns 50.
	/// </summary>
	public float MapBowlingSpeedToNewMaxBowlingSpeed(float a_speed)
	{
		float OldMin = 60.0f;
		float OldMax = 150.0f;
		float NewMin = 60.0f;
		float NewMax = 160.0f;

		if (a_speed >= 150)
			a_speed = 150;

		float OldRange = (OldMax - OldMin);
		float NewRange = (NewMax - NewMin); 

		float mag = ((a_speed - OldMin) * 100.0f / OldRange);
		float NewValue = ((NewMin) + ( (NewRange * (mag))/100.0f ));
		
		return NewValue;
	}

    public void SetSpeedAndAngle(float speed,float angle)
    {
        
        // The remap applies only when the player is not batting and the current bowler is a fast
        // bowler. The batting case keeps the Speed prefix, while the bowling cases show a bare
        // number.
        if (CGameSettings.IsPlayerBatting)
        {
            m_SpeedLabel.text = "Speed: " + CUtilities.RoundToOneDecimalPlace(speed);
        }
        else
        {
            if (CBowlingModuleHandler.Instance.IsCurrentBowlerIsFastBowler())
			{
				m_SpeedLabel.text = "" + CUtilities.RoundToOneDecimalPlace(MapBowlingSpeedToNewMaxBowlingSpeed(speed));
			}
			else
			{
				m_SpeedLabel.text = "" + CUtilities.RoundToOneDecimalPlace(speed);
			}
        }
        
        m_BallAngleLabel.text = "Ball Angle: "  +angle;
    }

	/// <summary>
	/// Makes the same speed choice as SetSpeedAndAngle but writes to the bowler-speed panel label,
	/// with no prefix in any case.
	/// </summary>
	public void SetSpeedOnlyForDisplay(float a_Speed)
	{
		if (CGameSettings.IsPlayerBatting)
		{
			m_BowlerSpeed.text = "" + CUtilities.RoundToOneDecimalPlace(a_Speed);
		}
		else
		{
			if (CBowlingModuleHandler.Instance.IsCurrentBowlerIsFastBowler())
			{
				m_BowlerSpeed.text = "" + CUtilities.RoundToOneDecimalPlace(MapBowlingSpeedToNewMaxBowlingSpeed(a_Speed));
			}
			else
			{
				m_BowlerSpeed.text = "" + CUtilities.RoundToOneDecimalPlace(a_Speed);
			}
		}
	}

    /// <summary>
    /// Returns the HUD to a score of 0 and 0.0 overs and clears the recent-ball strip. The team
    /// name is the opponent's when the player bats, and otherwise the user's (taken from the
    /// profile in World Tour).
    /// </summary>
    internal void ResetInGameScoreHUD()
    {
        if(CGameSettings.IsPlayerBatting)
        {
            m_CountryName.text = CGameFSM.Instance.MatchScoreManager.m_OpponentMatchData.m_TeamName;
        }
        else
        {           
			string l_me_teamname = string.Empty;
			
			//if it is world tour get it form the profile
			if (CGameFSM.Instance.CurrentGameMode == CGameFSM.EGameMode.WorldTour)
			{
				l_me_teamname = CUserProfileRC.Instance.RCProfileData.TeamName;
			}
			else
			{
				l_me_teamname = CGameFSM.Instance.MatchScoreManager.m_UserMatchData.m_TeamName;
			}
			
			m_CountryName.text = l_me_teamname;
        }
        m_Score.text = "0";
        m_Overs.text = "0.0";
        
        ResetHUDForThisOverOnly();
    }

    /// <summary>
    /// Clears each slot's text as well as hiding the slot, then hides the whole strip and
    /// re-evaluates the power-play icon.
    /// </summary>
    internal void ResetHUDForThisOverOnly()
    {
        for (int i = 0; i < m_listOfLastOver.Count; i++)
        {
            NGUITools.SetActive(m_listOfLastOver[i].gameObject, false);
            m_listOfLastOver[i].m_BallTxt.text = string.Empty;
        }
        NGUITools.SetActive(m_goThisOver, false);
        SetPowerPlayIconOnOff();   
    }

    public void SetBowlingAIData(string aGridNumber,string aTypeOfBowler,int aFieldNumber)
    {
        m_BallGridLabel.text   = "Ball Grid : " +aGridNumber;
        m_BowlerTypeLabel.text = "Bowler Type : " + aTypeOfBowler;
        m_FieldNumberLabel.text = "Field : " + aFieldNumber.ToString(); 
    }

    public void SetBatsmanAngle()
    {
        m_ShotAngleLabel.text =  "Shot Angle: "+CGameSettings.m_ShotAngle.ToString();
    }

    public void SetBatsmanShotTrajectoryType()
    {
        m_ShotTrajectoryTypeLabel.text = "Shot Type : "+CGameSettings.ShotTrajectoryCategory.ToString();
    }

    public void SetShotTiming()
    {
       
    }
    public void SetShotInline()
    {
		m_ShotAnimationName.text = "Shot Played : "+GameFSM.GetStriker().m_currentShotData.m_Animation.ToString();
        m_ShotInline.text = "Shot Inline : "+CGameSettings.m_ShotInline.ToString();      
    }
	public void SetFielderCatchData(float a_catching,float a_value)
	{
		if(m_FielderCatch!=null)
			m_FielderCatch.text = "Catch Attr : "+a_catching + " : Value = "+a_value;
	}
    /// <summary>
    /// The panels are deactivated outright rather than faded, so OnGameResumed has to reactivate
    /// them.
    /// </summary>
    public void OnGamePaused()
    {
        m_TopDropDownPanel.SetActive(false);
        m_BottonPanel.SetActive(false);
		m_BowlerSpeedPanel.SetActive(false);
        DebugUtils.Log("Game Pause", 0, DebugCategory.ALL);
    }
    public void OnGameResumed()
    {
        m_TopDropDownPanel.SetActive(true);
        m_BottonPanel.SetActive(true);
        m_BowlerSpeedPanel.SetActive(true);
        
        // In Nets mode the score elements are hidden again right after the panels are reactivated,
        // which leaves only the on-screen debug labels.
        if (CGameFSM.Instance.CurrentGameMode == CGameFSM.EGameMode.Nets)
        {
            OnlyShowonScreenDebug();            
        }
        DebugUtils.Log("Game NOT Paused", 0, DebugCategory.ALL);
    }

	/// <summary>
	/// The speed text is set before the 3 second fade-in, so the panel appears showing
	/// BowlingAttributes.Speed. The bowler-speed FTUE card is requested only while its shown flag
	/// is false.
	/// </summary>
	public void EnableTweenForBowlerSpeedPanel()
	{
		SetSpeedOnlyForDisplay (CGameModuleHandler.Instance.BowlingData.BowlingAttributes.Speed);

		TweenAlpha tween1 = m_BowlerSpeedPanel.GetComponent<TweenAlpha>();
		tween1.duration = 3.0f;
		tween1.PlayForward();
        DebugUtils.Log("Bowler speed DISPLAYED", 5, DebugCategory.ALL);
		
		//FTUE Card
		if (!MBSingleton<FTUECardManager>.Instance.m_FTUE_Bowler_Speed_Shown)
			MBSingleton<FTUECardManager>.Instance.FTUEBowlerSpeed ();
	}

	/// <summary>
	/// Refreshes the speed text and snaps the tween back to its start without playing it, leaving
	/// the panel ready for the next forward fade.
	/// </summary>
	public void ResetBowlerSpeedTween()
	{
		SetSpeedOnlyForDisplay (CGameModuleHandler.Instance.BowlingData.BowlingAttributes.Speed);
		
		TweenAlpha tween1 = m_BowlerSpeedPanel.GetComponent<TweenAlpha>();
		
        DebugUtils.Log("Bowler speed RESET", 5, DebugCategory.ALL);
		
		tween1.ResetToBeginning();
	}

	/// <summary>
	/// Fades the panel out over 3 seconds from its current tween state.
	/// </summary>
	public void DisableTweenForBowlerSpeedPanel()
	{
		m_IsShowingBowlierSpeed = false;
		
		TweenAlpha tween1 = m_BowlerSpeedPanel.GetComponent<TweenAlpha>();

        DebugUtils.Log("Bowler speed DISABLE", 5, DebugCategory.ALL);

        tween1.duration = 3.0f;
        tween1.PlayReverse();
    }

	protected override void OnStart()
	{
		base.OnStart ();

		// The icon is evaluated here as well, so it is correct before any reset or tween call.
		SetPowerPlayIconOnOff ();
	}
	
	void UpdateStrickerTierAndLevel(CIGModelPlayer a_Player)
	{
		string tier = string.Empty;
		CIGModelPlayer.EPlayerTier l_tierSet = CIGModelPlayer.EPlayerTier.None;
		
		if (CGameFSM.Instance.CurrentGameMode == CGameFSM.EGameMode.WorldTour)
		{
			tier = (a_Player.CurrentBattingLevel + 1).ToString();
			l_tierSet = a_Player.BattingTier;
		}
		else
		{
			
			if((int)a_Player.m_eWCBattingLevelType < 0)
			{
				tier = "1";
			}
			else
			{
				tier  = ((int)a_Player.m_eWCBattingLevelType+1).ToString();
			}

			l_tierSet = a_Player.m_eWCBattingTier;
		}
		
		
		switch(l_tierSet)
		{
		case CIGModelPlayer.EPlayerTier.Bronze:
			break;

		case CIGModelPlayer.EPlayerTier.Silver:
			break;
			
		case CIGModelPlayer.EPlayerTier.Gold:
			break;
			
		case CIGModelPlayer.EPlayerTier.Platinum:
			break;
			
		case CIGModelPlayer.EPlayerTier.Legend:
			break;
		}
	}
	
	void UpdateNonStrickerTierAndLevel(CIGModelPlayer a_Player)
	{
		string tier = string.Empty;
		CIGModelPlayer.EPlayerTier l_tierSet = CIGModelPlayer.EPlayerTier.None;
		
		if (CGameFSM.Instance.CurrentGameMode == CGameFSM.EGameMode.WorldTour)
		{
			tier = (a_Player.CurrentBattingLevel + 1).ToString();
			l_tierSet = a_Player.BattingTier;
		}
		else
		{
			if((int)a_Player.m_eWCBattingLevelType < 0)
			{
				tier = "1";
			}
			else
			{
				tier = ((int)a_Player.m_eWCBattingLevelType+1).ToString();
			}
			
			l_tierSet = a_Player.m_eWCBattingTier;
		}
		
		switch(l_tierSet)
		{
		case CIGModelPlayer.EPlayerTier.Bronze:
			break;
			
		case CIGModelPlayer.EPlayerTier.Silver:
			break;
			
		case CIGModelPlayer.EPlayerTier.Gold:
			break;
			
		case CIGModelPlayer.EPlayerTier.Platinum:
			break;
			
		case CIGModelPlayer.EPlayerTier.Legend:
			break;
		}
	}

	
    /// <summary>
    /// Called in Nets mode. It hides the score labels, the panels, the power-play icon and the
    /// backdrop objects.
    /// </summary>
    public void OnlyShowonScreenDebug()
    {
        m_CountryName.gameObject.SetActive(false);
        m_Score.gameObject.SetActive(false);
        m_TargetScore.gameObject.SetActive(false);
        m_CurrentRunRate.gameObject.SetActive(false);
        m_RequiredRunRate.gameObject.SetActive(false);
        m_PowerPlayIcon.gameObject.SetActive(false);
        m_TopDropDownPanel.gameObject.SetActive(false);
        m_BottonPanel.gameObject.SetActive(false);
        m_BowlerSpeedPanel.gameObject.SetActive(false);
        m_PowerPlayIcon.gameObject.SetActive(false);
        
        BG.SetActive(false);
        CountryName.SetActive(false);
        CurrentRunRate.SetActive(false);
        RequiredrunRate.SetActive(false);
        TargetRunRate.SetActive(false);
        OversPanel.SetActive(false);
    }
}
