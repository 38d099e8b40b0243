/*
 * Routes match-play events for the game state machine. Most methods forward to ModuleHandler or to
 * singleton module handlers; the rest move the in-game, bowling, fielding, wicketkeeper, camera,
 * ball, striker and non-striker state machines together. When a delivery's trajectory is set, the
 * bowling enumerator is rebuilt and the ball target is placed. The wicketkeeper's catch grid label
 * and side movement are then worked out into CGameSettings and the wicketkeeper handler, and a
 * wide-ball check runs last. Running-control taps read the parity of the provisional runs and
 * shared CGameSettings flags to start, queue, chain or cancel runs. UI handlers play button
 * sounds, add or remove pages, set Time.timeScale for pause and quit, and keep the two bowling
 * marker objects in fields until they are deleted.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

// Contains all the game's states and controls the state transition based on the game logic
public partial class CGameFSM : CFSM
{

    #region methods

    internal void BallInBatZone()
    {
        ModuleHandler.BallInBatZone();
    }

    /// <summary>
    /// Handles a ball the batsman missed. It updates the ball speed display, plays the
    /// wicketkeeper's catch animation taken from the handler's m_CatchAnimation, then sends the
    /// non-striker back to the crease.
    /// </summary>
    internal void OnWicketKeeperCollectMissedBallState()
    {
        SetBallSpeedDisplay();

        CObjectBehaviourSingleton<CWicketKeeperModuleHandler>.Instance.WicketKeeper.PlayAnimation(CObjectBehaviourSingleton<CWicketKeeperModuleHandler>.Instance.m_CatchAnimation.m_Animation);
        if (!CGameSettings.BallCanBeHit)
        {
        }

        NonStrikerChangeStateTo(CNonStrikerState.StateEvents.ReturnToCrease);
    }

    internal void PlayFielderAnimation(CAnimationEnums.FielderAnimation a_FielderAnimation, List<int> a_FielderIDs)
    {
        ModuleHandler.PlayFielderAnimation(a_FielderAnimation, a_FielderIDs);
    }

    internal void PlayFielderAnimationWithSpeed(CAnimationEnums.FielderAnimation a_FielderAnimation, List<int> a_FielderIDs, float a_Speed)
    {
        ModuleHandler.PlayFielderAnimationWithSpeed(a_FielderAnimation, a_FielderIDs, a_Speed);
    }

    internal void PlayFielderAnimationInAnimator(int a_hashvalue, List<int> a_FielderIDs)
    {
        ModuleHandler.PlayFielderAnimationInAnimator(a_hashvalue, a_FielderIDs);
    }

    public bool EnableFacebookPlugin
    {
        get
        {
            return m_EnableFacebookPlugin;
        }
        set
        {
            m_EnableFacebookPlugin = value;
        }
    }

    internal void OnBatsmanReadyEvent()
    {
        ModuleHandler.OnBatsmanReadyEvent();
    }

    /// <summary>
    /// When callers leave out friction and restitution, the defaults of 0.2 and 0.7 are passed to
    /// the module handler unchanged.
    /// </summary>
    internal Vector3 GetVelocityAfterBounce(Vector3 a_startPos, Vector3 a_endPos, Vector3 a_initialVeclocity, float a_friction = 0.2f, float a_restitution = 0.7f)
    {
        return ModuleHandler.GetVelocityAfterBounce(a_startPos, a_endPos, a_initialVeclocity, a_friction, a_restitution);
    }

    /// <summary>
    /// Stores a new delivery and prepares everything that depends on it. The target, the keeper
    /// grid, the striker's grid and region data, and ball visibility are all derived after the
    /// positions are stored, and the wide-ball check runs last.
    /// </summary>
    internal void SetBowlingTrajectoryPositions(Dictionary<float, CBallPositionNTime> a_list)
    {
        ModuleHandler.SetBowlingTrajectoryPositions(a_list);
        // The enumerator is taken only after SetBowlingTrajectoryPositions has stored the new
        // points, so it walks this delivery. Reset rewinds it to before the first point.
        ModuleHandler.BowlingModuleHandler.BowlingTrajectoryPointsEnumerator = ModuleHandler.BowlingModuleHandler.GetBowlingTrajectoryPointsList().GetEnumerator();
        ModuleHandler.BowlingModuleHandler.BowlingTrajectoryPointsEnumerator.Reset();
        SetBallTargetPosition();

        CalculateWicketkeeperAIValues();

        GetStriker().SetGridAndRegionCalculations(true);
        CObjectBehaviourSingleton<CBallModuleHandler>.Instance.SetBallVisibilityData();

        ModuleHandler.CheckIfWideBall();
    }

    /// <summary>
    /// Samples where the ball is when the trajectory reaches the keeper's z position and turns that
    /// into a catch grid. With no keeper it returns at once, so the grid and movement settings from
    /// the previous ball stay as they were.
    /// </summary>
    private void CalculateWicketkeeperAIValues()
    {
        if (CObjectBehaviourSingleton<CWicketKeeperModuleHandler>.Instance.WicketKeeper == null)
        {
            return;
        }

        Vector3 l_BallPos = ModuleHandler.GetBallPositionAsPerBatingGrid(CObjectBehaviourSingleton<CWicketKeeperModuleHandler>.Instance.WicketKeeper.transform.position.z);

        CalculateWicketkeeperGrid(l_BallPos);
    }

    /// <summary>
    /// Builds a label from a height band (H1 highest, H3 lowest) plus a side digit and stores it as
    /// the keeper's grid. Along the way it sets m_bWicketkeeperMissTheBall, m_eWKSideMovement and,
    /// for balls outside the three columns, the position the keeper should move to.
    /// </summary>
    private void CalculateWicketkeeperGrid(Vector3 a_BallPos)
    {
        float l_GridHeight = 0.552f;
        float l_GridWidth = 0.637f;

        float l_StumpsZPos = -0.94f;
       
        // A bowler type whose text contains "spin" keeps the smaller row height, column width and
        // stump offset. Every other bowler type switches to the larger set.
        if (!CObjectBehaviourSingleton<CBowlingModuleHandler>.Instance.Bowler.IGPlayer.PlayerBowlerType.ToString().ToLower().Contains("spin"))
        {
            l_GridHeight = 0.836f;
            l_GridWidth = 1.253f;

            l_StumpsZPos = -1.876f;
        }

        string l_CatchGrid = string.Empty;

        Vector3 l_WicketKeeperPos = CObjectBehaviourSingleton<CWicketKeeperModuleHandler>.Instance.WicketKeeper.transform.position;

        // Movement is reset to DoNotMove first, so each branch below starts from a known value.
        CGameSettings.m_eWKSideMovement = CGameSettings.EWicketkeeperMovement.DoNotMove;
        // Rows stack upward from the ground. With the spin height 0.552, a ball at y 1.2 is above
        // 1.104 and at most 1.656, so it is H1, and y 0.3 is H3. A ball higher than three rows, or
        // at or below -0.2, gets no height part, and the label is then only the side digit or
        // empty.
        if (a_BallPos.y <= (l_GridHeight * 3) && a_BallPos.y > (l_GridHeight * 2))
        {
            l_CatchGrid = "H1";
        }
        else if (a_BallPos.y <= (l_GridHeight * 2) && a_BallPos.y > (l_GridHeight))
        {
            l_CatchGrid = "H2";
        }
        else if (a_BallPos.y <= (l_GridHeight) && a_BallPos.y > (-0.2f))
        {
            l_CatchGrid = "H3";
        }

        // A temporary child object turns the local offset of -l_StumpsZPos along the keeper's x
        // axis into a world point. That point's x is the low edge of the three catch columns, and
        // the object is destroyed once the position has been read.
        GameObject l_CalculationObj = new GameObject();
        l_CalculationObj.transform.localScale = new Vector3(0.3f, 0.3f, 0.3f);
        l_CalculationObj.transform.parent = CObjectBehaviourSingleton<CWicketKeeperModuleHandler>.Instance.WicketKeeper.transform;
        l_CalculationObj.transform.localPosition = Vector3.zero;
        l_CalculationObj.transform.localPosition = new Vector3(-l_StumpsZPos, 0, 0);
        Vector3 l_CalculationPosition = l_CalculationObj.transform.position;
        Destroy(l_CalculationObj);

        // Ball below the low edge: the keeper is flagged to miss and moves right by the gap. For
        // example, with an edge at x 0.5 and the ball at x 0.2, the target x becomes the keeper's
        // x minus 0.3.
        if (a_BallPos.x < l_CalculationPosition.x )
        {
            CGameSettings.m_bWicketkeeperMissTheBall = true;
            CGameSettings.m_eWKSideMovement = CGameSettings.EWicketkeeperMovement.RightSideMovement;
            CObjectBehaviourSingleton<CWicketKeeperModuleHandler>.Instance.m_vPositionToMove = new Vector3(l_WicketKeeperPos.x - Mathf.Abs(l_CalculationPosition.x - a_BallPos.x), l_WicketKeeperPos.y, l_WicketKeeperPos.z);
            l_CatchGrid += "1";
        }
        else if (a_BallPos.x > l_CalculationPosition.x + (l_GridWidth * 3))
        {
            // Ball beyond the far edge (edge plus three column widths): the keeper moves left by
            // the overshoot. With width 1.253, an edge at x 0 and the ball at x 4, the far edge is
            // 3.759, so the keeper moves by 0.241.
            CGameSettings.m_bWicketkeeperMissTheBall = true;
            CGameSettings.m_eWKSideMovement = CGameSettings.EWicketkeeperMovement.LeftSideMovement;
            CObjectBehaviourSingleton<CWicketKeeperModuleHandler>.Instance.m_vPositionToMove = new Vector3(l_WicketKeeperPos.x + Math.Abs(a_BallPos.x - (l_CalculationPosition.x + (l_GridWidth * 3))), l_WicketKeeperPos.y, l_WicketKeeperPos.z);
            
            l_CatchGrid += "2";
        }
        else
        {
            // Inside the columns the keeper stays put and catches cleanly. The side digit compares
            // the ball with the keeper's own x: 1 when the ball is smaller, 2 when it is equal or
            // greater.
            CGameSettings.m_bWicketkeeperMissTheBall = false;
            CGameSettings.m_eWKSideMovement = CGameSettings.EWicketkeeperMovement.DoNotMove;
            
            if (a_BallPos.x >= l_CalculationPosition.x)
            {
                if (a_BallPos.x < l_WicketKeeperPos.x)
                {
                    l_CatchGrid += "1";    
                }
                else if (a_BallPos.x >= l_WicketKeeperPos.x)
                {
                    l_CatchGrid += "2";
                }
                else
                {
                    l_CatchGrid += "1";   
                }
            }
        }

        // The label is written in every case, including an empty string when the ball matched no
        // row and sat outside all column tests.
        CObjectBehaviourSingleton<CWicketKeeperModuleHandler>.Instance.m_Grid = l_CatchGrid;
    }

    internal void SetBallTargetPosition()
    {
        ModuleHandler.SetBallTargetPosition();
    }

    internal Vector3 GetBallPositionAsPerBatingGrid(float a_ZPos)
    {
        return ModuleHandler.GetBallPositionAsPerBatingGrid(a_ZPos);
    }

    /// <summary>
    /// Starts a delivery. It first shows the bowler accuracy tutorial card if it has not been shown
    /// yet. It then moves the in-game machine, bowler, fielders, camera (only when in-game camera
    /// switching is on) and keeper into their run-up, alert or follow states, and reloads the
    /// batting attributes last.
    /// </summary>
    internal void BowlingInputDone()
    {
        if (!MBSingleton<FTUECardManager>.Instance.m_FTUE_Bowler_Accuracy_Shown)
        {
            MBSingleton<FTUECardManager>.Instance.FTUEBowlerAccuracy();
        }
        InGameChangeStateTo(CInGameState.StateEvents.BowlingNoBallControlState);
        CObjectBehaviourSingleton<CBowlingModuleHandler>.Instance.ChangeStateTo(CBowlingState.EStateEvents.BowlingRunupState);
        FieldingChangeStateTo(CFieldingState.StateEvents.FielderAlertState);
        if (CCameraSetting.m_SwitchInGameCamera)
        {
            CObjectBehaviourSingleton<CCameraModuleHandler>.Instance.ChangeStateTo(CCameraState.StateEvents.CameraBowlerFollowState);
        }
        CObjectBehaviourSingleton<CWicketKeeperModuleHandler>.Instance.ChangeStateTo(CWicketKeeperState.EStateEvents.WicketKeeperAlertState);

        LoadBattingAttributesIfTweaked();
    }

    internal void InitiateBattingAIShots()
    {
        ModuleHandler.InitiateBattingAIShots();
    }

    /// <summary>
    /// Shows an achievement by stacking its page under a shared zoom-bounce container page. The
    /// container is given this object and the method name InvokeDeleteAchievementEffect as its
    /// callback target, so renaming that method breaks the link by string.
    /// </summary>
    public void ShowAchivementEffects(CUIPage.EUIPageId a_achievementType, string a_text)
    {
        CObjectBehaviourSingleton<CUIManager>.Instance.AddPage(CUIPage.EUIPageId.AchievementObject, null);
        CZoomInBounceAnimation l_Zoom = GameUIManager.GetPageByEnum(CUIPage.EUIPageId.AchievementObject).gameObject.GetComponent<CZoomInBounceAnimation>();

        if (l_Zoom != null)
        {
            l_Zoom.SetTargetCallback(this.gameObject, "InvokeDeleteAchievementEffect");
        }

        CObjectBehaviourSingleton<CUIManager>.Instance.AddPage(a_achievementType, null);
        // The page object is kept in achievementId so the delete callback can find its page id
        // again from the object's name.
        achievementId = GameUIManager.GetPageByEnum(a_achievementType).gameObject;
        achievementId.transform.parent = l_Zoom.gameObject.transform;

        if (l_Zoom.gameObject != null)
        {
            // The text goes to the first UILabel found anywhere under the container, which may
            // belong to the achievement page that was just parented there.
            UILabel l_Label = l_Zoom.gameObject.GetComponentInChildren<UILabel>();

            if (l_Label != null)
            {
                l_Label.text = a_text;
            }
        }
    }

    /// <summary>
    /// Removes the container page and, when an achievement object is stored, turns that object's
    /// name back into a page id. This requires the page object's name to match an EUIPageId member
    /// exactly. The string argument is not used.
    /// </summary>
    public void InvokeDeleteAchievementEffect(string a_arg)
    {
        CObjectBehaviourSingleton<CUIManager>.Instance.RemovePage(CUIPage.EUIPageId.AchievementObject);
        if (achievementId != null)
        {
            CObjectBehaviourSingleton<CUIManager>.Instance.RemovePage(CUtilities.ConvertStringToEnum<CUIPage.EUIPageId>(achievementId.name));
        }
    }

    internal void SetBatsmanAIShotAttribute(float a_Strength, float a_Elevation)
    {
        ModuleHandler.SetBatsmanAIShotAttribute(a_Strength, a_Elevation);
    }

    /// <summary>
    /// Creates the main marker once and reuses it until DeleteBowlingMarker clears it. The accuracy
    /// marker is created only while the player is not batting, and its Animator component is
    /// destroyed straight away. The main marker is returned in every case.
    /// </summary>
    public GameObject LoadBowlingMarker()
    {
        if (m_markerObject == null)
            m_markerObject = (GameObject)Instantiate(Resources.Load("Prefabs/MARKER"));

        if (m_markerObject_BasedOnAccuracy == null && !CGameSettings.IsPlayerBatting)
        {
            m_markerObject_BasedOnAccuracy = (GameObject)Instantiate(Resources.Load("Prefabs/MARKER_ACCURACY"));

            Animator l_Animator = m_markerObject_BasedOnAccuracy.GetComponent<Animator>();
            if (l_Animator != null)
            {
                Destroy(l_Animator);
                l_Animator = null;
            }
        }

        return m_markerObject;
    }

    /// <summary>
    /// Expects LoadBowlingMarker to have run, because m_markerObject is read without a null check.
    /// </summary>
    public CMarkerAdjustment GetMarkerObject()
    {
        return m_markerObject.GetComponent<CMarkerAdjustment>();
    }

    /// <summary>
    /// Returns null when no accuracy marker exists, for example when the player was batting at load
    /// time.
    /// </summary>
    public CMarkerAdjustment GetSecondMarkerObject()
    {
        if (m_markerObject_BasedOnAccuracy == null)
        {
            return null;
        }

        return m_markerObject_BasedOnAccuracy.GetComponent<CMarkerAdjustment>();
    }

    /// <summary>
    /// Shows or hides both markers. While the player is batting, the accuracy marker ends up hidden
    /// whatever a_IsActive asks, because the second call overrides the first.
    /// </summary>
    public void SetEnableBallMarker(bool a_IsActive)
    {
        if (m_markerObject != null)
        {
            NGUITools.SetActiveSelf(m_markerObject, a_IsActive);
        }

        if (m_markerObject_BasedOnAccuracy != null)
        {
            NGUITools.SetActiveSelf(m_markerObject_BasedOnAccuracy, a_IsActive);
            if (CGameSettings.IsPlayerBatting)
            {
                NGUITools.SetActiveSelf(m_markerObject_BasedOnAccuracy, false);
            }
        }

    }

    /// <summary>
    /// Destroys both markers and nulls the fields, so the next LoadBowlingMarker call instantiates
    /// fresh ones from Resources.
    /// </summary>
    public void DeleteBowlingMarker()
    {
        if (m_markerObject != null)
        {
            CMarkerAdjustment l_MarkerComponent = m_markerObject.GetComponent<CMarkerAdjustment>();
            if (l_MarkerComponent != null)
            {
                l_MarkerComponent.enabled = true;
            }

            Destroy(m_markerObject);
            m_markerObject = null;
        }

        if (m_markerObject_BasedOnAccuracy != null)
        {
            Destroy(m_markerObject_BasedOnAccuracy);
            m_markerObject_BasedOnAccuracy = null;
        }
    }

    /// <summary>
    /// Fetched through the score manager's static accessor on every read rather than stored in this
    /// class.
    /// </summary>
    public CMatchScoreManager MatchScoreManager
    {
        get { return CMatchScoreManager.GetMatchScoreManagerInstance(); }
    }

    /// <summary>
    /// Compares by reference, so only the exact m_UserMatchData instance counts as the user's team,
    /// not an equal copy.
    /// </summary>
    public bool IsUserTeam(CMatchDataVO a_TeamData)
    {
        if (a_TeamData == MatchScoreManager.m_UserMatchData) { return true; }

        return false;
    }

    /// <summary>
    /// Ball hit the striker's stumps. It animates the stumps, moves the ball state and plays a
    /// random bowled sound. In nets mode it only gives feedback, shows the timing popup and stops
    /// here. In other modes the outcome depends on CheckNoBallOrFreeBall.
    /// </summary>
    internal void OnStumpsBowledState()
    {
        CObjectBehaviourSingleton<CStumpsModuleHandler>.Instance.StrikerStumps.PlayAnimation(CAnimationEnums.StumpsAnimation.Bowled, true);
        CObjectBehaviourSingleton<CBallModuleHandler>.Instance.ChangeStateTo(CBallState.StateEvents.BallStumpsBowledState);

        PlayBallHitStumpsSound(CObjectBehaviourSingleton<CStumpsModuleHandler>.Instance.StrikerStumps.transform.position);

        if (CurrentGameMode == CGameFSM.EGameMode.Nets)
        {
            ProcessInlineFeedback();
            ModuleHandler.TriggerTimingPopup();
            CGameModuleHandler.Instance.SetGameReadyForReset(false);
            return;
        }

        // When CheckNoBallOrFreeBall returns true, the striker is out bowled, the ball becomes
        // unhittable and the keeper celebrates. When it returns false, BOWLED is only recorded as
        // the temporary wicket type.
        if (Instance.CheckNoBallOrFreeBall())
        {
            GetStriker().m_IsBatsmanOut = true;
            CGameSettings.WicketType = CGameSettings.EWicketType.BOWLED;
            // The striker and non-striker state changes are delayed by one second through
            // ShowStrikerOut.
            StartCoroutine(ShowStrikerOut());
            CGameSettings.BallCanBeHit = false;
            ProcessInlineFeedback();

            CObjectBehaviourSingleton<CWicketKeeperModuleHandler>.Instance.ChangeStateTo(CWicketKeeperState.EStateEvents.WicketKeeperCelebrationState);

           
        }
        else
        {
            CGameSettings.TempWicketType = CGameSettings.EWicketType.BOWLED;
        }

        // On a free hit or a no ball, pending non-striker stumping invokes are cancelled and the
        // fielders slow down, whichever branch ran above.
        if (CGameSettings.m_bIsFreeHit || CGameSettings.m_EBallType == CGameSettings.EBallType.NO_BALL)
        {
            ModuleHandler.FieldingModuleHandler.CancelNonStrikerStumpingInvokes();
            ModuleHandler.FieldingModuleHandler.ChangeStateTo(CFieldingState.StateEvents.FielderSlowDownState);
        }
        ModuleHandler.TriggerTimingPopup();
        ModuleHandler.SetGameReadyForReset(false);

       
    }


    /// <summary>
    /// Sets timing to Missed when ball and shot were not in the same region. It clears the lucky
    /// flag unless shot selection was perfect, fair or good, and SetLuckyUnluckyFeedback then turns
    /// any Lucky left into None. After this call LuckyFeedback is never Lucky.
    /// </summary>
    private void ProcessInlineFeedback()
    {
        if (!CGameSettings.BallAndShotInSameRegion)
        {
            CGameSettings.TimingFeedback = CGameSettings.ETimingFeedback.Missed;
        }

        switch (CGameSettings.InlineFeedback)
        {
            case CGameSettings.EInlineFeedback.Perfect_Shot_Selection:
            case CGameSettings.EInlineFeedback.Fair_Shot_Selection:
            case CGameSettings.EInlineFeedback.Good_Shot_Selection:
                break;
            default:
                CGameSettings.LuckyFeedback = CGameSettings.EIsLuckyFeedback.None;
                break;
        }

        SetLuckyUnluckyFeedback();
    }

    /// <summary>
    /// WaitForSeconds uses scaled time, so a pause that sets Time.timeScale to 0 also holds back
    /// these state changes.
    /// </summary>
    IEnumerator ShowStrikerOut()
    {
        yield return new WaitForSeconds(1f);
        ModuleHandler.NonStrikerChangeStateTo(CNonStrikerState.StateEvents.OtherGotRunOut);
        ModuleHandler.StrikerChangeStateTo(CStrikerState.StateEvents.Runout);
    }

    public void SetLuckyUnluckyFeedback()
    {
        if (CGameSettings.LuckyFeedback == CGameSettings.EIsLuckyFeedback.Lucky)
        {
            CGameSettings.LuckyFeedback = CGameSettings.EIsLuckyFeedback.None;
        }
    }

    /// <summary>
    /// Random.Range with int bounds returns 0 to 9. Values 0 to 3 play the first bowled clip, and
    /// values 4 to 9 reach the final else and play the third.
    /// </summary>
    public void PlayBallHitStumpsSound(Vector3 a_StumpsPos)
    {
        int l_Choice = UnityEngine.Random.Range(0, 10);
        if (l_Choice <= 3)
        {
            p_SoundManagerInstance.PlaySound(SoundType.sfx_cricket_inGame_bowled_out_01, a_StumpsPos);
        }
        else if (l_Choice <= 3)
        {
            p_SoundManagerInstance.PlaySound(SoundType.sfx_cricket_inGame_bowled_out_02, a_StumpsPos);
        }
        else
        {
            p_SoundManagerInstance.PlaySound(SoundType.sfx_cricket_inGame_bowled_out_03, a_StumpsPos);
        }
    }

    /// <summary>
    /// Direct hit at either end. The keeper relaxes, the stumps at the end given by a_IsStriker
    /// animate, the run-out check runs for that batsman, reset readiness is cleared, fielders stop
    /// looking at the ball, and the ball moves to its direct-hit state last.
    /// </summary>
    internal void OnDirectHitState(bool a_IsStriker = true)
    {
        CObjectBehaviourSingleton<CWicketKeeperModuleHandler>.Instance.ChangeStateTo(CWicketKeeperState.EStateEvents.WicketKeeperRelaxIdleState);

        if (a_IsStriker)
        {
            CObjectBehaviourSingleton<CStumpsModuleHandler>.Instance.StrikerStumps.PlayAnimation(CAnimationEnums.StumpsAnimation.DirectHit, a_IsStriker);
        }
        else
        {
            CObjectBehaviourSingleton<CStumpsModuleHandler>.Instance.NonStrikerStumps.PlayAnimation(CAnimationEnums.StumpsAnimation.DirectHit, a_IsStriker);
        }

        ModuleHandler.CheckIfBatsmanRunOutOrNot(a_IsStriker);
        DebugUtils.Log("----------------3", DebugUtils.DebugLevel.ERRORS_3, DebugCategory.ALL);

        ModuleHandler.SetGameReadyForReset(false);
        ModuleHandler.StopFieldersLookAtBall();

        CObjectBehaviourSingleton<CBallModuleHandler>.Instance.ChangeStateTo(CBallState.StateEvents.BallStumpsDirectHitState);
    }

    public void OnOptionsButtonClicked()
    {
        p_SoundManagerInstance.PlaySound(SoundType.sfx_cricket_procricket_button_press1_03, 1.0f, 1.0f);
    }


    #endregion

    #region GUI EVENT functions
    public void OnSimulateButtonClicked()
    {
        p_SoundManagerInstance.PlaySound(SoundType.sfx_cricket_procricket_button_press1_03, 1.0f, 1.0f);
    }

    /// <summary>
    /// Moves to the score state and hides the scorecard's next button. The cast requires the score
    /// card page to be a CScorePage.
    /// </summary>
    public void OnReplayButtonClicked()
    {
        p_SoundManagerInstance.PlaySound(SoundType.sfx_cricket_procricket_button_press1_03, 1.0f, 1.0f);
        InGameChangeStateTo(CInGameState.StateEvents.ScoreState);
        CScorePage l_Page = (CScorePage)GameUIManager.GetPageByEnum(CUIPage.EUIPageId.SCORE_CARD_PAGE);
        l_Page.ActiveNextButton(false);
    }

    public void OnQuitToMenuButtonClicked()
    {
        p_SoundManagerInstance.PlaySound(SoundType.sfx_cricket_procricket_button_press1_03, 1.0f, 1.0f);
        PlayScreenTransitionSound();
        p_SoundManagerInstance.StopSound(SoundType.sfx_cricket_inGame_crowd_01_lp);

    }


    /// <summary>
    /// Restores normal time before quitting, because pausing sets Time.timeScale to 0.
    /// </summary>
    public void OnQuitToGameButtonClicked()
    {
        Time.timeScale = 1.0f;
        p_SoundManagerInstance.PlaySound(SoundType.sfx_cricket_procricket_button_press1_03, 1.0f, 1.0f);
        Instance.OnGameQuit();
    }


    #endregion

    #region Utility functions

    /// <summary>
    /// Running controls are never added in nets mode, and the matching unload below skips nets the
    /// same way.
    /// </summary>
    internal void LoadRunningControlPage()
    {
        if (CurrentGameMode != EGameMode.Nets)
        {
            CObjectBehaviourSingleton<CUIManager>.Instance.AddPage(CUIPage.EUIPageId.RUNNING_CONTROL_PAGE, null);
        }
    }

    internal void UnLoadRunningControlPage()
    {
        if (CurrentGameMode != EGameMode.Nets)
        {
            CObjectBehaviourSingleton<CUIManager>.Instance.RemovePage(CUIPage.EUIPageId.RUNNING_CONTROL_PAGE);
        }
    }

    /// <summary>
    /// Resumes to the batting or bowling control state depending on whether the player is batting,
    /// then reactivates the score HUD and tells it the game resumed.
    /// </summary>
    internal void OnResumeButtonClicked()
    {
        if (CGameSettings.IsPlayerBatting)
        {
            InGameChangeStateTo(CInGameState.StateEvents.BattingControlState);
        }
        else
        {
            InGameChangeStateTo(CInGameState.StateEvents.BowlingControlState);
        }
        CInGameScoreHudPage l_Page = (CInGameScoreHudPage)GameUIManager.GetPageByEnum(CUIPage.EUIPageId.INGAME_SCORE_HUD_PAGE);
        if (l_Page != null)
        {
            l_Page.gameObject.SetActive(true);
            l_Page.OnGameResumed();
        }
        p_SoundManagerInstance.PlaySound(SoundType.sfx_cricket_procricket_button_press1_03, 1.0f, 1.0f);
    }

    /// <summary>
    /// Pausing freezes scaled time and removes the control pages: batting, running and pause button
    /// while batting, only the pause button while bowling. It also hides the score HUD before
    /// switching to the pause state.
    /// </summary>
    internal void OnPauseButtonClicked()
    {
        PauseGame = true;
        Time.timeScale = 0.0f;


        p_SoundManagerInstance.PlaySound(SoundType.sfx_cricket_procricket_button_press1_03, 1.0f, 1.0f);


        if (CGameSettings.IsPlayerBatting)
        {
            CObjectBehaviourSingleton<CUIManager>.Instance.RemovePage(CUIPage.EUIPageId.BATTING_CONTROL_PAGE);
            CObjectBehaviourSingleton<CUIManager>.Instance.RemovePage(CUIPage.EUIPageId.RUNNING_CONTROL_PAGE);
            CObjectBehaviourSingleton<CUIManager>.Instance.RemovePage(CUIPage.EUIPageId.PAUSE_BUTTON);
        }
        else
        {
            CObjectBehaviourSingleton<CUIManager>.Instance.RemovePage(CUIPage.EUIPageId.PAUSE_BUTTON);
        }
        CInGameScoreHudPage l_Page = (CInGameScoreHudPage)GameUIManager.GetPageByEnum(CUIPage.EUIPageId.INGAME_SCORE_HUD_PAGE);
        if (l_Page != null)
        {
            l_Page.gameObject.SetActive(false);
            l_Page.OnGamePaused();
        }
        InGameChangeStateTo(CInGameState.StateEvents.PauseState);
    }

    /// <summary>
    /// Assigns the chosen striker and non-striker indexes before the batsman entry state begins.
    /// </summary>
    internal void BattingSelectionNextButtonClicked(int a_FirstIndex, int a_SecondIndex)
    {
        PlayScreenTransitionSound();
        ModuleHandler.AssignStrikerAndNonStriker(a_FirstIndex, a_SecondIndex, false);
        
        InGameChangeStateTo(CInGameState.StateEvents.BatsmanEntry);

    }
    #endregion

    #region Public methods
    internal CStrikerState.StateEvents GetStrikerFSMCurrentState()
    {
        return ModuleHandler.GetStrikerFSMCurrentState();
    }
    internal CNonStrikerState.StateEvents GetNonStrikerFSMCurrentState()
    {
        return ModuleHandler.GetNonStrikerFSMCurrentState();
    }
    #endregion Public methods

    internal void QuickMatchNetsButtonClicked()
    {
        p_SoundManagerInstance.PlaySound(SoundType.old_button_over_effect, 1.0f, 1.0f);
        PlayScreenTransitionSound();
        TransitionTo(CGameState.StateEvents.PRACTICE_NETS_SETTINGS_PAGE_STATE);
    }

    public CUserInventory UserInventory
    {
        get { return CUserInventory.Instance; }
    }

    public CMasterTables MasterTables
    {
        get
        {
            return CMasterTables.Instance;
        }
    }

    /// <summary>
    /// Up tap on the running control. With an even provisional run count it starts a run for both
    /// batsmen unless they have already crossed. With an odd count it queues a run while either
    /// batsman is completing one, chains another run after a crossover, or cancels a run already
    /// under way.
    /// </summary>
    internal void UpRunningControlClicked()
    {
        // While a cancel is in progress every further tap is ignored.
        if (CGameSettings.m_bCancelTheRunNow)
        {
            return;
        }

        // During the first-run tutorial steps, a tap removes the tutorial prompt and disables the
        // running page's collider before the normal run logic below still runs.
        if (FTUEManager.TestConditions(CFTUEManager.eFTUEStatus.Batting, CFTUEManager.eFTUEState.BattingFirstRun, CFTUEManager.eFTUEStateStatus.Executing))
        {
            FTUEManager.EventRaiseForRemoval();
            (GameUIManager.GetPageByEnum(CUIPage.EUIPageId.RUNNING_CONTROL_PAGE) as CRunningControlPage).DisableCollider();
        }
        else if (FTUEManager.TestConditions(CFTUEManager.eFTUEStatus.Batting, CFTUEManager.eFTUEState.BattingFirstRunSecondTime, CFTUEManager.eFTUEStateStatus.Executing))
        {
            FTUEManager.EventRaiseForRemoval();
            (GameUIManager.GetPageByEnum(CUIPage.EUIPageId.RUNNING_CONTROL_PAGE) as CRunningControlPage).DisableCollider();
            // For the second-time step, the tutorial is shown again and the collider is re-enabled
            // after 0.3 seconds.
            StartCoroutine(FTUEShowForCancelRun());
        }



        // Example: with 0 provisional runs the count is even, so an up tap starts running. With 1
        // run and a crossover already done, both consecutive-run flags are set instead.
        if (ModuleHandler.BatsmanModuleHandler.m_ProvisionalRuns % 2 == 0)
        {
            if (CGameSettings.m_bBatsmanCrossOverDone)
            {
                return;
            }

            CGameSettings.m_bBatsmanRunningStarted = true;

            StrikerChangeStateTo(CStrikerState.StateEvents.Run);
            NonStrikerChangeStateTo(CNonStrikerState.StateEvents.Run);
        }
        else if (GetStrikerFSMCurrentState() == CStrikerState.StateEvents.CompleteRun ||
                                           GetNonStrikerFSMCurrentState() == CNonStrikerState.StateEvents.CompleteRun)
        {
            SetQueuedRunning();
        }
        else if (CGameSettings.m_bBatsmanCrossOverDone)
        {
            CGameSettings.m_bStrikerConsecutiveRun = true;
            CGameSettings.m_bNonStrikerConsecutiveRun = true;
        }
        else if (CGameSettings.m_bBatsmanRunningStarted && !CGameSettings.m_bCancelTheRunNow)
        {
            CGameSettings.m_bCancelTheRunNow = true;

            StrikerChangeStateTo(CStrikerState.StateEvents.CancelRun);
            NonStrikerChangeStateTo(CNonStrikerState.StateEvents.CancelRun);
        }
    }

    private void SetQueuedRunning()
    {
        CGameSettings.m_bQueueContinuousRun = true;
    }

    /// <summary>
    /// Down tap mirrors the up tap with parity reversed. On an even count it queues, chains or
    /// cancels. On an odd count it starts a run only before a crossover and only once either
    /// batsman has completed a run.
    /// </summary>
    internal void DownRunningControlClicked()
    {
        if (CGameSettings.m_bCancelTheRunNow)
        {
            return;
        }

        if (FTUEManager.TestConditions(CFTUEManager.eFTUEStatus.Batting, CFTUEManager.eFTUEState.BattingSecondRun, CFTUEManager.eFTUEStateStatus.Executing))
        {
            FTUEManager.EventRaiseForRemoval();
            (GameUIManager.GetPageByEnum(CUIPage.EUIPageId.RUNNING_CONTROL_PAGE) as CRunningControlPage).DisableCollider();
        }

        if (ModuleHandler.BatsmanModuleHandler.m_ProvisionalRuns % 2 == 0)
        {
            if (GetStrikerFSMCurrentState() == CStrikerState.StateEvents.CompleteRun ||
                                          GetNonStrikerFSMCurrentState() == CNonStrikerState.StateEvents.CompleteRun)
            {
                SetQueuedRunning();
            }
            else if (CGameSettings.m_bBatsmanCrossOverDone)
            {
                CGameSettings.m_bStrikerConsecutiveRun = true;
                CGameSettings.m_bNonStrikerConsecutiveRun = true;
            }
            else if (CGameSettings.m_bBatsmanRunningStarted && !CGameSettings.m_bCancelTheRunNow)
            {
                CGameSettings.m_bCancelTheRunNow = true;

                StrikerChangeStateTo(CStrikerState.StateEvents.CancelRun);
                NonStrikerChangeStateTo(CNonStrikerState.StateEvents.CancelRun);

                // The cancel-run tutorial step is dismissed only when the tap actually cancelled a
                // run.
                if (FTUEManager.TestConditions(CFTUEManager.eFTUEStatus.Batting, CFTUEManager.eFTUEState.BattingCancelRun, CFTUEManager.eFTUEStateStatus.Executing))
                {
                    FTUEManager.EventRaiseForRemoval();
                    (GameUIManager.GetPageByEnum(CUIPage.EUIPageId.RUNNING_CONTROL_PAGE) as CRunningControlPage).DisableCollider();
                }
            }
        }
        else
        {
            if (!CGameSettings.m_bBatsmanCrossOverDone)
            {
                if (CGameSettings.m_bStrikerARunCompleted || CGameSettings.m_bNonStrikerARunCompleted)
                {
                    CGameSettings.m_bBatsmanRunningStarted = true;

                    StrikerChangeStateTo(CStrikerState.StateEvents.Run);
                    NonStrikerChangeStateTo(CNonStrikerState.StateEvents.Run);
                } 
            }
        }
    }

    IEnumerator FTUEShowForCancelRun()
    {
        yield return new WaitForSeconds(0.3f);
        FTUEManager.EventRaiseForShow();
        (GameUIManager.GetPageByEnum(CUIPage.EUIPageId.RUNNING_CONTROL_PAGE) as CRunningControlPage).EnableCollider();
    }

    /// <summary>
    /// Stops the sound last started through this overload before playing the new one, so each event
    /// sound cuts off the previous one. The positional overload below neither records nor stops
    /// anything.
    /// </summary>
    public void PlayIngameEventSounds(SoundType soundToPlay)
    {
        p_SoundManagerInstance.StopSound(lastplayed);
        lastplayed = soundToPlay;
        p_SoundManagerInstance.PlaySound(soundToPlay, 1.0f, 1.0f);
    }


    public void PlayIngameEventSounds(SoundType soundToPlay, Vector3 a_AudioSourcePos)
    {
        p_SoundManagerInstance.PlaySound(soundToPlay, a_AudioSourcePos);
    }
    internal void setThrowPosition(CFielder a_Fielder)
    {
        CGameModuleHandler.Instance.setThrowPosition(a_Fielder);
    }
    internal Transform getThrowTargetTransform()
    {
        return CGameModuleHandler.Instance.getThrowTargetTransform();
    }

    public void PlayScreenTransitionSound()
    {
    }
    #region For Quickmatch
    /// <summary>
    /// Stores both team ids and the stadium, initialises the teams, sets the ball limit and the
    /// power-play overs, then moves to the toss. Example: 5 overs gives MaxBallToLoopAGame 30,
    /// while the debug one-ball-over setting replaces that with its own ball count.
    /// </summary>
    public void TeamSelectionNextButtonClicked(int a_UserTeamID, int a_OppentTeamID, int a_StadiumId, COvers a_OversCout)
    {
        UserTeamID = a_UserTeamID;
        OppositionTeamID = a_OppentTeamID;
        CGameSettings.CurrentStadiumID = a_StadiumId;

        MatchScoreManager.InitialiseTeams();

        if (CDebugSettings.Instance.m_bOneBallOver)
        {
            CGameSettings.MaxBallToLoopAGame = CDebugSettings.Instance.m_iNumberOfBall;
        }
        else
        {
            CGameSettings.MaxBallToLoopAGame = 6 * a_OversCout.m_NumberOfOver;
        }

        CGameSettings.PowerPlayOvers = a_OversCout.m_PowerPlayOver;

        TransitionTo(CGameState.StateEvents.TOSS_STATE);
    }

    public void TeamSelectionBackButtonClicked()
    {
        SoundManager.PlaySound(SoundType.sfx_cricket_procricket_button_press1_03, 1.0f, 1.0f);
        PlayScreenTransitionSound();
        TransitionTo(CGameState.StateEvents.QUICKMATCH_MAIN_MENU_STATE);
    }
    #endregion

    #region For Sound Manager
    /// <summary>
    /// Looked up once from CGameSoundManager on first access and cached in m_SoundManagerInstance
    /// afterwards.
    /// </summary>
    public CGameSoundManager SoundManager
    {
        get
        {
            if (m_SoundManagerInstance == null)
            {
                m_SoundManagerInstance = CGameSoundManager.GetSoundManagerInstance();
            }
            return m_SoundManagerInstance;
        }
    }
    #endregion
    /// <summary>
    /// Writes the chosen bowler id into the user's match data before ChangeToNewBowler runs. It
    /// then sets bowler and keeper to idle and rechecks the batting side and the camera state.
    /// </summary>
    internal void OnBowlerSelectionByUser(int aId)
    {
        ModuleHandler.MatchScoreManager.m_UserMatchData.m_CurrentBowlerId = aId;
        ModuleHandler.ChangeToNewBowler();
        CObjectBehaviourSingleton<CBowlingModuleHandler>.Instance.ChangeStateTo(CBowlingState.EStateEvents.BowlingIdleState);
        ModuleHandler.CheckBattingOrBowling();
        ModuleHandler.CameraStateCheck();
        CObjectBehaviourSingleton<CWicketKeeperModuleHandler>.Instance.ChangeStateTo(CWicketKeeperState.EStateEvents.WicketKeeperIdleState);
        PlayScreenTransitionSound();
    }

    public void OnBowlingSelectionNext()
    {
        p_SoundManagerInstance.PlaySound(SoundType.sfx_cricket_procricket_button_press1_03, 1.0f, 1.0f);
        PlayScreenTransitionSound();

    }

    /// <summary>
    /// Goes back to the main menu after the button sound.
    /// </summary>
    public void OnSettingsButtonBack()
    {
        PlayScreenTransitionSound();
        p_SoundManagerInstance.PlaySound(SoundType.sfx_cricket_procricket_button_press1_03, 1.0f, 1.0f);
        ChangeStateToMainMenu();
    }

    public void OnSettingsFaceBookButtonClick()
    {

    }
}
