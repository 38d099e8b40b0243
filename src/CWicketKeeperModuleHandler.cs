/*
 * Owns the wicketkeeper avatar and its state machine. SetupAvatar loads and instantiates the
 * keeper prefab from the fielding side's team data. OnStart starts it and, in the first innings,
 * initialises the FSM and reads the catch-animation table, and the update hooks forward ticks to
 * the keeper and FSM. On a delivery, InitiateWicketkeeping chooses a catch animation and blend
 * weight, slides the keeper sideways and, if the bat missed, times the missed-ball collect state
 * from trajectory times. For throws, SetBallThrowTime chooses a stumping animation by hit area and
 * times the collect or relax state; most decisions read shared flags in CGameSettings.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Xml.Serialization;
using System.IO;

public class CWicketKeeperModuleHandler : CObjectBehaviourSingleton<CWicketKeeperModuleHandler>
{
    /// <summary>
    /// State machine driving the keeper; OnFixGameUpdate ticks the keeper only while this is
    /// assigned.
    /// </summary>
    public CWicketKeeperFSM WicketKeeperFSM;
    /// <summary>
    /// Parent object the instantiated keeper is attached to in SetupAvatar.
    /// </summary>
    public  GameObject m_WicketKeeperrHolder;

    private  CWicketKeeper m_WicketKeeperInstance = null;
    public CWicketKeeper  WicketKeeper
    {
        get { return m_WicketKeeperInstance; }
        set { m_WicketKeeperInstance = value; }
    }

    /// <summary>
    /// ID of the keeper recorded in SetupAvatar; -1 until then, which IsOriginalKeeperKeeping
    /// treats as the original keeper.
    /// </summary>
    public int m_OriginalWicketkeeperID = -1;

    /// <summary>
    /// Seconds for a fielder's throw to reach the keeper, stored by SetBallThrowTime and compared
    /// with the catch-frame time there.
    /// </summary>
    public float m_ThrowTimeToReachWicketKeeper = 0;
    

    /// <summary>
    /// Catch animation chosen by SetAnimationForWicketkeeper; SetWicketKeeperToMove and
    /// SetCatchMissedBallLogic read its catch frame and catch position.
    /// </summary>
    public CWicketKeeperAnimationData m_CatchAnimation ;

    /// <summary>
    /// Only the x component is used, as the sideways target passed to the keeper in
    /// MoveWicketKeeper.
    /// </summary>
    public Vector3 m_vPositionToMove = Vector3.zero;

    /// <summary>
    /// Grid name matched case-insensitively as a substring of animation enum names in
    /// IsAnimationFromBlendTree.
    /// </summary>
    public string m_Grid;

    /// <summary>
    /// Animation table XML; when left unassigned, LoadAnimationsData loads it from the Resources
    /// path in CGameSettings.
    /// </summary>
    public TextAsset itemXMLFile;

    /// <summary>
    /// Catch and stumping animation data, each with a catch frame number and a catch position
    /// already passed through the vector conversion in LoadAnimationsData.
    /// </summary>
    public List<CWicketKeeperAnimationData> m_LstOfAnimations;

    /// <summary>
    /// While true, ChangeStateTo ignores requests; the throw timing paths call the FSM directly and
    /// are not blocked by it. Cleared in OnStop.
    /// </summary>
    public bool m_bWicketKeeperFielding { get; set; }


    protected override void OnStart()
    {
        base.OnStart();

       CGameSettings.LoadingText = "Wicketkeeper Tightening the pads";
       
        // Without an instance from SetupAvatar, start does nothing beyond setting the loading
        // text.
        if (m_WicketKeeperInstance == null)
            return;


        m_WicketKeeperInstance.DoStart();

        // FSM initialisation and the animation table load happen only in the first innings; later
        // innings keep using what was built then.
        if(CGameSettings.ECurrentInning == CGameSettings.EMatchInnings.FirstInning)
        {
            WicketKeeperFSM.Init();

            LoadAnimationsData();
        }
      
        // The keeper is put in its idle animation at every start, including later innings.
        WicketKeeper.PlayAnimation(CAnimationEnums.WicketKeeperAnimation.wicket_keeper_idle);
        
        if(WicketKeeper != null)
        {
            WicketKeeper.DoStart();
        }
    }

    #region Wicketkeeping_Animation
    public void LoadAnimationsData()
    {   
        if(itemXMLFile == null)
        {
            itemXMLFile = (TextAsset)Resources.Load(CGameSettings.WicketkeeperAnimDataFilePath, typeof(TextAsset));
        }

        // The XML root must deserialize as a List of CWicketKeeperAnimationData; the result
        // replaces m_LstOfAnimations wholesale rather than appending.
        System.Xml.Serialization.XmlSerializer serializer = new System.Xml.Serialization.XmlSerializer(typeof(List<CWicketKeeperAnimationData>));
        using (StringReader reader = new StringReader(itemXMLFile.text))
        {
            List<CWicketKeeperAnimationData> allShots = serializer.Deserialize(reader) as List<CWicketKeeperAnimationData>;

            //Convert all catch points to unity coords
            foreach (CWicketKeeperAnimationData _aniData in allShots)
            {
                // Each catch position is passed through the conversion once at load, so every
                // later reader of the list gets converted values; a second pass would convert them
                // twice.
                Vector3 _catchPos = CUtilities.ConvertObreVexVectorsToUnityVectors(_aniData.m_vCatchPosition);
                _aniData.m_vCatchPosition = _catchPos;
            }
            m_LstOfAnimations = allShots;
        }
       
    }
    #endregion

    #region wicketkeeper_HandlerNM


    public override  IEnumerator  SetupAvatar()
    {
        base.SetupAvatar();

        CGameSettings.LoadingText = "WicketKeeper Warming Up";

        // Loads the keeper prefab asynchronously; the coroutine resumes after the request
        // completes, so the instance exists only once this coroutine has run past the yield.
        ResourceRequest _aRequest = Resources.LoadAsync("MainCharacters/wicketkeeper_generic");
        yield return _aRequest;

        m_WicketKeeperInstance = ((GameObject)Instantiate(_aRequest.asset)).GetComponent<CWicketKeeper>();

        // The keeper comes from the side not batting: the opponent's data when the player bats,
        // otherwise the user's.
        CMatchDataVO _aTeamData = CGameSettings.IsPlayerBatting ? CGameFSM.Instance.MatchScoreManager.m_OpponentMatchData : CGameFSM.Instance.MatchScoreManager.m_UserMatchData;

        m_WicketKeeperInstance.IGPlayer.m_iID = _aTeamData.GetWicketKeeperId();
        // Remembered so IsOriginalKeeperKeeping can later tell whether the keeper's ID has since
        // changed.
        m_OriginalWicketkeeperID = m_WicketKeeperInstance.IGPlayer.m_iID;
        _aTeamData.SetWicketkeeperData(m_WicketKeeperInstance,CGameFSM.Instance.IsUserTeam(_aTeamData));

        m_WicketKeeperInstance.name = m_WicketKeeperInstance.IGPlayer.m_strPlayerName;
        m_WicketKeeperInstance.transform.parent = m_WicketKeeperrHolder.transform;

        //Removing Shadow Based On The Stadium Mode
        ApplyShadowBasedOnTheStadiumMode(m_WicketKeeperInstance);
    }
    public override void DestroyAvatar()
    {
        base.DestroyAvatar();
        DestroyWicketkeeper();
    }

    void ApplyShadowBasedOnTheStadiumMode(CWicketKeeper a_WicketKeeper)
    {
        // Stadium IDs 4 and 5 drop the real-time shadow object and keep the night one; every other
        // stadium drops the night shadow instead. Null checks let a keeper missing either object
        // pass untouched.
        if (CGameSettings.CurrentStadiumID == 4 ||
            CGameSettings.CurrentStadiumID == 5)
        {
            if (a_WicketKeeper != null && a_WicketKeeper.m_RealTimeShadowObject != null)
                Destroy(a_WicketKeeper.m_RealTimeShadowObject);
        }
        else
        {
            if (a_WicketKeeper != null && a_WicketKeeper.m_NightShadowObject != null)
                Destroy(a_WicketKeeper.m_NightShadowObject);
        }
    }

    void DestroyWicketkeeper()
    {
        // Does nothing when no keeper has been created.
        if (WicketKeeper != null)
        {
            WicketKeeper.DoStop();
            Destroy(WicketKeeper.gameObject);
        }
    }

    protected override void OnStop()
    {
        // Clearing the flag first lets ChangeStateTo work again the next time this handler is
        // used.
        m_bWicketKeeperFielding = false;
        CleanupWicketKeeperModule();
        base.OnStop();
    }

    void CleanupWicketKeeperModule()
    {
        if (m_WicketKeeperInstance == null)
            return;

        // Unlike DestroyWicketkeeper, this path also tears down the keeper's animation controllers
        // before stopping and destroying it.
        WicketKeeper.DetroyAnimationControllers();
        WicketKeeper.DoStop();
        Destroy(WicketKeeper.gameObject);
    }

    protected override void OnGameUpdate(float a_fDeltaTime)
    {
        base.OnGameUpdate(a_fDeltaTime);

        if (WicketKeeper != null)
        {
            WicketKeeper.GameUpdate(a_fDeltaTime);
        }
    }

    internal void ChangeStateTo(CWicketKeeperState.EStateEvents a_stateEvent)
    {
        // Requests are dropped while the keeper is fielding, so the missed-ball trigger routed
        // through here cannot switch the state then.
        if (m_bWicketKeeperFielding)
            return;

        WicketKeeperFSM.ChangeStateTo(a_stateEvent);
    }

    protected override void OnFixGameUpdate(float a_fDeltaTime)
    {
        base.OnFixGameUpdate(a_fDeltaTime);
        // The FSM ticks before the keeper, and the keeper is skipped entirely when no FSM is
        // assigned.
        if (WicketKeeperFSM != null)
        {
            WicketKeeperFSM.FixGameUpdate(a_fDeltaTime);
            if (WicketKeeper != null)
            {
                WicketKeeper.FixGameUpdate(a_fDeltaTime);
            }
        }
    }

    internal void OnWicketKeeperWaitForThrowState()
    {
        // Four areas (back-left, right side, front-right, front-left) share one take-position
        // animation and back-right and left side share the other; any other area plays nothing.
        switch (CGameSettings.m_eWKBallHitArea)
        {
            case CGameSettings.EWKBallHitArea.BackLeftArea:
                {//Standing at stump to blend btw FL idle and BL idle without any movement
                    WicketKeeper.PlayAnimation(CAnimationEnums.WicketKeeperAnimation.wicketkeeper_taking_position_for_stumping_alert_front_backleft_left);
                }
                break;
            case CGameSettings.EWKBallHitArea.RightSideArea:
                {
                    WicketKeeper.PlayAnimation(CAnimationEnums.WicketKeeperAnimation.wicketkeeper_taking_position_for_stumping_alert_front_backleft_left);
                }
                break;
            case CGameSettings.EWKBallHitArea.FrontRightArea:
                {
                    WicketKeeper.PlayAnimation(CAnimationEnums.WicketKeeperAnimation.wicketkeeper_taking_position_for_stumping_alert_front_backleft_left);
                }
                break;
            case CGameSettings.EWKBallHitArea.FrontLeftArea:
                {
                    WicketKeeper.PlayAnimation(CAnimationEnums.WicketKeeperAnimation.wicketkeeper_taking_position_for_stumping_alert_front_backleft_left);
                }
                break;
            case CGameSettings.EWKBallHitArea.BackRightArea:
                {//Standing at stump to blend btw FL idle and BL idle without any movement
                    WicketKeeper.PlayAnimation(CAnimationEnums.WicketKeeperAnimation.wicketkeeper_taking_position_for_stumping_alert_backright_right);
                }
                break;
            case CGameSettings.EWKBallHitArea.LeftSideArea:
                {
                    WicketKeeper.PlayAnimation(CAnimationEnums.WicketKeeperAnimation.wicketkeeper_taking_position_for_stumping_alert_backright_right);
                }
                break;
        }
    }

    internal void MoveWicketKeeper(float a_BallTravelTime)
    {
        // When the keeper is set to miss the ball, no sideways movement starts.
        if(!CGameSettings.m_bWicketkeeperMissTheBall)
        {
            switch (CGameSettings.m_eWKSideMovement)
            {
                case CGameSettings.EWicketkeeperMovement.LeftSideMovement:
                    {
                        // Movement weight is 0 for left and 1 for right; the keeper moves toward
                        // m_vPositionToMove.x over the given time and the moving animation follows
                        // 0.01 s later from InitiateWKMovement.
                        WicketKeeper.m_MovementWeight = 0f;
                        WicketKeeper.MoveWicketKeeper(a_BallTravelTime, m_vPositionToMove.x);
                        StartCoroutine(InitiateWKMovement(0.01f));
                    }
                    break;
                case CGameSettings.EWicketkeeperMovement.RightSideMovement:
                    {
                        WicketKeeper.m_MovementWeight = 1f;
                        WicketKeeper.MoveWicketKeeper(a_BallTravelTime, m_vPositionToMove.x);
                        StartCoroutine(InitiateWKMovement(0.01f));
                    }
                    break;
                case CGameSettings.EWicketkeeperMovement.DoNotMove:
                    {
                        //do nothing
                    }
                    break;
            }
        }
    }

    /// <summary>
    /// Waits a_BallTravelTime1 seconds (0.01 from MoveWicketKeeper), then switches the keeper to
    /// the moving animation.
    /// </summary>
    IEnumerator InitiateWKMovement(float a_BallTravelTime1)
    {
        yield return new WaitForSeconds(a_BallTravelTime1);
        WicketKeeper.PlayAnimation(CAnimationEnums.WicketKeeperAnimation.wicket_keeper_moving);
    }


    #region Chase And Throw
    internal void SetBallThrowTime(float a_Time)
    {
        m_ThrowTimeToReachWicketKeeper = a_Time;
        // Takes the first list entry whose stumping animation matches the hit area: back-left and
        // back-right have their own, front-right, front-left and right side share
        // frontside_n_rightside, and left side uses leftside. With no match,
        // m_RunoutCatchAnimation keeps whatever it held before.
        foreach (CWicketKeeperAnimationData _aniData in m_LstOfAnimations)
        {
            if (CGameSettings.m_eWKBallHitArea == CGameSettings.EWKBallHitArea.BackLeftArea &&
               _aniData.m_Animation == CAnimationEnums.WicketKeeperAnimation.wicketkeeper_stumping_backleftside)
            {
                WicketKeeper.m_RunoutCatchAnimation = _aniData;
                break;
            }
            else if (CGameSettings.m_eWKBallHitArea == CGameSettings.EWKBallHitArea.BackRightArea &&
               _aniData.m_Animation == CAnimationEnums.WicketKeeperAnimation.wicketkeeper_stumping_backrightside)
            {

                WicketKeeper.m_RunoutCatchAnimation = _aniData;
                break;

            }
            else if (CGameSettings.m_eWKBallHitArea == CGameSettings.EWKBallHitArea.FrontRightArea &&
               _aniData.m_Animation == CAnimationEnums.WicketKeeperAnimation.wicketkeeper_stumping_frontside_n_rightside)
            {

                WicketKeeper.m_RunoutCatchAnimation = _aniData;
                break;

            }
            else if (CGameSettings.m_eWKBallHitArea == CGameSettings.EWKBallHitArea.FrontLeftArea &&
              _aniData.m_Animation == CAnimationEnums.WicketKeeperAnimation.wicketkeeper_stumping_frontside_n_rightside)
            {
                WicketKeeper.m_RunoutCatchAnimation = _aniData;
                break;

            }
            else if (CGameSettings.m_eWKBallHitArea == CGameSettings.EWKBallHitArea.RightSideArea &&
               _aniData.m_Animation == CAnimationEnums.WicketKeeperAnimation.wicketkeeper_stumping_frontside_n_rightside)
            {
                WicketKeeper.m_RunoutCatchAnimation = _aniData;
                break;

            }
            else if (CGameSettings.m_eWKBallHitArea == CGameSettings.EWKBallHitArea.LeftSideArea &&
               _aniData.m_Animation == CAnimationEnums.WicketKeeperAnimation.wicketkeeper_stumping_leftside)
            {

                WicketKeeper.m_RunoutCatchAnimation = _aniData;
                break;

            }
        }

        // The cast avoids integer division. Example: catch frame 15 at 30 frames per second gives
        // 0.5 s from animation start to the catch.
        float CatchingTime = (float)WicketKeeper.m_RunoutCatchAnimation.m_iCatchFrameNumber / CGameSettings.ANIMATION_FRAME_PER_SECOND;
        float InvokeTime = m_ThrowTimeToReachWicketKeeper - CatchingTime;

        // Speed is reset to normal on every call, so a speed-up from an earlier short throw does
        // not carry over.
        CGameSettings.m_WicketkeeperAnimationTargetSpeed = 1;

        // The throw arrives before the catch frame could be reached, so the state switches at
        // once. Example: a 0.4 s throw against a 0.5 s catch gives speed 0.5 / 0.4 = 1.25 when the
        // throw is to the keeper's hands; otherwise the keeper relaxes.
        if (m_ThrowTimeToReachWicketKeeper < CatchingTime)
        {
            if (CGameSettings.m_eThrowAt == CGameSettings.EFielderThrowAtEnd.WicketkeeperInHand)
            {
                CGameSettings.m_WicketkeeperAnimationTargetSpeed = CatchingTime / m_ThrowTimeToReachWicketKeeper;
                WicketKeeperFSM.ChangeStateTo(CWicketKeeperState.EStateEvents.WicketKeeperCollectFromFielderState);
            }
            else
                WicketKeeperFSM.ChangeStateTo(CWicketKeeperState.EStateEvents.WicketKeeperRelaxIdleState);

            return;
        }
        // Otherwise the switch waits so the catch frame lines up with the ball: a 1.0 s throw and
        // 0.5 s catch invoke after 0.5 s. Invoke finds the method by name, so renaming
        // InvokeCatchAnimationTrigger breaks this without a compile error.
        Invoke("InvokeCatchAnimationTrigger", InvokeTime);
    }

    internal Vector3 GetWicketKeeperThrowCatchPosition()
    {
        // The hand position is the fallback when no entry matches the hit area; the
        // area-to-animation mapping is the same as in SetBallThrowTime.
        Vector3 resultVector = WicketKeeper.HandTransform.position;
        foreach (CWicketKeeperAnimationData _aniData in m_LstOfAnimations)
        {
            if (CGameSettings.m_eWKBallHitArea == CGameSettings.EWKBallHitArea.BackLeftArea &&
               _aniData.m_Animation == CAnimationEnums.WicketKeeperAnimation.wicketkeeper_stumping_backleftside)
            {
                resultVector = GetWorldCatchPosition(_aniData.m_vCatchPosition);
                break;
            }
            else if (CGameSettings.m_eWKBallHitArea == CGameSettings.EWKBallHitArea.BackRightArea &&
               _aniData.m_Animation == CAnimationEnums.WicketKeeperAnimation.wicketkeeper_stumping_backrightside)
            {
                resultVector = GetWorldCatchPosition(_aniData.m_vCatchPosition);
                break;

            }
            else if (CGameSettings.m_eWKBallHitArea == CGameSettings.EWKBallHitArea.FrontRightArea &&
               _aniData.m_Animation == CAnimationEnums.WicketKeeperAnimation.wicketkeeper_stumping_frontside_n_rightside)
            {
                resultVector = GetWorldCatchPosition(_aniData.m_vCatchPosition);
                break;

            }
            else if (CGameSettings.m_eWKBallHitArea == CGameSettings.EWKBallHitArea.FrontLeftArea &&
              _aniData.m_Animation == CAnimationEnums.WicketKeeperAnimation.wicketkeeper_stumping_frontside_n_rightside)
            {
                resultVector = GetWorldCatchPosition(_aniData.m_vCatchPosition);
                break;

            }
            else if (CGameSettings.m_eWKBallHitArea == CGameSettings.EWKBallHitArea.RightSideArea &&
               _aniData.m_Animation == CAnimationEnums.WicketKeeperAnimation.wicketkeeper_stumping_frontside_n_rightside)
            {
                resultVector = GetWorldCatchPosition(_aniData.m_vCatchPosition);
                break;

            }
            else if (CGameSettings.m_eWKBallHitArea == CGameSettings.EWKBallHitArea.LeftSideArea &&
               _aniData.m_Animation == CAnimationEnums.WicketKeeperAnimation.wicketkeeper_stumping_leftside)
            {
                resultVector = GetWorldCatchPosition(_aniData.m_vCatchPosition);
                break;

            }
        }
        return resultVector;
    }

    /// <summary>
    /// Converts a keeper-local position to world space using a temporary child object; Unity's
    /// Destroy removes that object at the end of the frame, not immediately.
    /// </summary>
    Vector3 ConvertToWorldCooardinates(Vector3 a_LocalPos)
    {
        GameObject m_dummy = new GameObject();
        m_dummy.transform.parent = WicketKeeper.transform;
        m_dummy.transform.localPosition = a_LocalPos;

        Vector3 target_World = m_dummy.transform.position;
        Destroy(m_dummy);
        return target_World;
    }

    Vector3 GetWorldCatchPosition(Vector3 a_CatchPos)
    {
        Vector3 target_World;

        // Only the length of the catch offset is kept: the point lies that far from the keeper
        // toward the fielding AI collision point on the ground plane, at height 1. Example: keeper
        // at origin, collision point (3, 5, 4), offset length 2 gives direction (0.6, 0, 0.8) and
        // result (1.2, 1, 1.6).
        Transform m_TargetTransform = WicketKeeper.transform;
        Vector3 dir = CGameFSM.ModuleHandler.GetFieldingAIData().CollisionPoint - m_TargetTransform.transform.position;
        // Zeroing y keeps the direction horizontal; a collision point straight above the keeper
        // leaves a zero vector, which Normalize keeps as zero, so the result is the keeper's
        // position at height 1.
        dir.y = 0;
        dir.Normalize();

        target_World = m_TargetTransform.transform.position + (dir * a_CatchPos.magnitude);
        target_World.y = 1;

        return target_World;
    }

    /// <summary>
    /// Called by name from SetBallThrowTime's Invoke; it goes straight to the FSM, so the fielding
    /// flag checked in ChangeStateTo does not block it.
    /// </summary>
    void InvokeCatchAnimationTrigger()
    {
            if (CGameSettings.m_eThrowAt == CGameSettings.EFielderThrowAtEnd.WicketkeeperInHand)
            {
                WicketKeeperFSM.ChangeStateTo(CWicketKeeperState.EStateEvents.WicketKeeperCollectFromFielderState);
            }
            else
                WicketKeeperFSM.ChangeStateTo(CWicketKeeperState.EStateEvents.WicketKeeperRelaxIdleState);
    }

    internal void SetAnimationForWicketkeeper()
    {
        // Takes the first entry, in list order, whose name contains both the grid name and the
        // bowler type; a grid name found inside several names matches the earliest.
        foreach (CWicketKeeperAnimationData _aniData in m_LstOfAnimations)
        {
            if (IsAnimationFromBlendTree(_aniData.m_Animation.ToString(), m_Grid))
            {
                m_CatchAnimation = _aniData;
                m_CatchAnimation = BlendTreeContactPointCalculation(m_CatchAnimation);
                return;
            }
        }
        // Fallback when nothing matches; this needs m_LstOfAnimations to hold at least one entry.
        m_CatchAnimation = BlendTreeContactPointCalculation(m_LstOfAnimations[0]);
    }


    CWicketKeeperAnimationData BlendTreeContactPointCalculation(CWicketKeeperAnimationData a_Shot)
    {
        // Weight starts at 0 and stays 0 for any animation outside the twelve H-named blend cases.
        WicketKeeper.m_ShotAnimationWeight = 0;
        Vector3 LeftExtreamContact = Vector3.zero;
        Vector3 RightExtreamContact = Vector3.zero;
        bool bWillBeInSwitchCase = false;
        // Each H case names the two extreme clips to blend between: names ending in 1 pair the a
        // and b clips with the same digit, names ending in 2 the b and c clips, separately for
        // spinner and pacer.
        switch (a_Shot.m_Animation)
        {
            case CAnimationEnums.WicketKeeperAnimation.H11_Wicketkeeper_Spinner_Catch:
                {
                    GetLeftAndRightExtreamPosition(CAnimationEnums.WicketKeeperAnimation.wicketkeeper_a1_spinner_catch,
                                                    CAnimationEnums.WicketKeeperAnimation.wicketkeeper_b1_spinner_catch,
                                                    out LeftExtreamContact, out RightExtreamContact, out bWillBeInSwitchCase);
                }
                break;
            case CAnimationEnums.WicketKeeperAnimation.H12_Wicketkeeper_Spinner_Catch:
                {
                    GetLeftAndRightExtreamPosition(CAnimationEnums.WicketKeeperAnimation.wicketkeeper_b1_spinner_catch,
                                                    CAnimationEnums.WicketKeeperAnimation.wicketkeeper_c1_spinner_catch,
                                                    out LeftExtreamContact, out RightExtreamContact, out bWillBeInSwitchCase);
                }
                break;
            case CAnimationEnums.WicketKeeperAnimation.H21_Wicketkeeper_Spinner_Catch:
                {
                    GetLeftAndRightExtreamPosition(CAnimationEnums.WicketKeeperAnimation.wicketkeeper_a2_spinner_catch,
                                                    CAnimationEnums.WicketKeeperAnimation.wicketkeeper_b2_spinner_catch,
                                                    out LeftExtreamContact, out RightExtreamContact, out bWillBeInSwitchCase);
                }
                break;
            case CAnimationEnums.WicketKeeperAnimation.H22_Wicketkeeper_Spinner_Catch:
                {
                    GetLeftAndRightExtreamPosition(CAnimationEnums.WicketKeeperAnimation.wicketkeeper_b2_spinner_catch,
                                                    CAnimationEnums.WicketKeeperAnimation.wicketkeeper_c2_spinner_catch,
                                                    out LeftExtreamContact, out RightExtreamContact, out bWillBeInSwitchCase);
                }
                break;
            case CAnimationEnums.WicketKeeperAnimation.H31_Wicketkeeper_Spinner_Catch:
                {
                    GetLeftAndRightExtreamPosition(CAnimationEnums.WicketKeeperAnimation.wicketkeeper_a3_spinner_catch,
                                                    CAnimationEnums.WicketKeeperAnimation.wicketkeeper_b3_spinner_catch,
                                                    out LeftExtreamContact, out RightExtreamContact, out bWillBeInSwitchCase);
                }
                break;
            case CAnimationEnums.WicketKeeperAnimation.H32_Wicketkeeper_Spinner_Catch:
                {
                    GetLeftAndRightExtreamPosition(CAnimationEnums.WicketKeeperAnimation.wicketkeeper_b3_spinner_catch,
                                                    CAnimationEnums.WicketKeeperAnimation.wicketkeeper_c3_spinner_catch,
                                                    out LeftExtreamContact, out RightExtreamContact, out bWillBeInSwitchCase);
                }
                break;
            case CAnimationEnums.WicketKeeperAnimation.H11_Wicketkeeper_Pacer_Catch:
                {
                    GetLeftAndRightExtreamPosition(CAnimationEnums.WicketKeeperAnimation.wicketkeeper_a1_pacer_catch,
                                                    CAnimationEnums.WicketKeeperAnimation.wicketkeeper_b1_pacer_catch,
                                                    out LeftExtreamContact, out RightExtreamContact, out bWillBeInSwitchCase);
                }
                break;
            case CAnimationEnums.WicketKeeperAnimation.H12_Wicketkeeper_Pacer_Catch:
                {
                    GetLeftAndRightExtreamPosition(CAnimationEnums.WicketKeeperAnimation.wicketkeeper_b1_pacer_catch,
                                                    CAnimationEnums.WicketKeeperAnimation.wicketkeeper_c1_pacer_catch,
                                                    out LeftExtreamContact, out RightExtreamContact, out bWillBeInSwitchCase);
                }
                break;
            case CAnimationEnums.WicketKeeperAnimation.H21_Wicketkeeper_Pacer_Catch:
                {
                    GetLeftAndRightExtreamPosition(CAnimationEnums.WicketKeeperAnimation.wicketkeeper_a2_pacer_catch,
                                                    CAnimationEnums.WicketKeeperAnimation.wicketkeeper_b2_pacer_catch,
                                                    out LeftExtreamContact, out RightExtreamContact, out bWillBeInSwitchCase);
                }
                break;
            case CAnimationEnums.WicketKeeperAnimation.H22_Wicketkeeper_Pacer_Catch:
                {
                    GetLeftAndRightExtreamPosition(CAnimationEnums.WicketKeeperAnimation.wicketkeeper_b2_pacer_catch,
                                                    CAnimationEnums.WicketKeeperAnimation.wicketkeeper_c2_pacer_catch,
                                                    out LeftExtreamContact, out RightExtreamContact, out bWillBeInSwitchCase);
                }
                break;
            case CAnimationEnums.WicketKeeperAnimation.H31_Wicketkeeper_Pacer_Catch:
                {
                    GetLeftAndRightExtreamPosition(CAnimationEnums.WicketKeeperAnimation.wicketkeeper_a3_pacer_catch,
                                                    CAnimationEnums.WicketKeeperAnimation.wicketkeeper_b3_pacer_catch,
                                                    out LeftExtreamContact, out RightExtreamContact, out bWillBeInSwitchCase);
                }
                break;
            case CAnimationEnums.WicketKeeperAnimation.H32_Wicketkeeper_Pacer_Catch:
                {
                    GetLeftAndRightExtreamPosition(CAnimationEnums.WicketKeeperAnimation.wicketkeeper_b3_pacer_catch,
                                                    CAnimationEnums.WicketKeeperAnimation.wicketkeeper_c3_pacer_catch,
                                                    out LeftExtreamContact, out RightExtreamContact, out bWillBeInSwitchCase);
                }
                break;
            default:
                break;
        }

        if (bWillBeInSwitchCase == true)
        {
            // The ball position is sampled at the z midway between the two extreme contacts, then
            // moved into the keeper's local space through a temporary child object.
            float m_fMidPointOfZ = (LeftExtreamContact.z + RightExtreamContact.z) / 2;

            Vector3 _a_BallPos = CGameFSM.Instance.GetBallPositionAsPerBatingGrid(m_fMidPointOfZ);
            //Creating World to Local
            GameObject m_dummy = new GameObject();
            m_dummy.transform.position = _a_BallPos;

            m_dummy.transform.parent = WicketKeeper.transform;
            _a_BallPos = m_dummy.transform.localPosition;
            Destroy(m_dummy);

            float XRange = Mathf.Abs(LeftExtreamContact.x - RightExtreamContact.x);
            float YRange = Mathf.Abs(LeftExtreamContact.y - RightExtreamContact.y);
            float ZRange = Mathf.Abs(LeftExtreamContact.z - RightExtreamContact.z);
            // Zero ranges become 0.001 so the division below never divides by zero; equal x
            // contacts therefore scale the local x by 1000.
            if (XRange == 0)
            {
                XRange = 0.001f;
            }
            if (YRange == 0)
            {
                YRange = 0.001f;
            }
            if (ZRange == 0)
            {
                ZRange = 0.001f;
            }
            // Weight is the ball's local x over the x spread of the extremes. Example: contacts at
            // x -1 and 1 give range 2; a local ball x of 0.5 gives weight 0.25. The value is not
            // clamped, so a ball beyond the range gives more than 1.
            WicketKeeper.m_ShotAnimationWeight = Mathf.Abs(_a_BallPos.x / XRange);
        }
        // The data passed in is returned unchanged; the result of this method is the weight
        // written on the keeper.
        return a_Shot;

    }

    private void GetLeftAndRightExtreamPosition(CAnimationEnums.WicketKeeperAnimation a_LeftAnim, CAnimationEnums.WicketKeeperAnimation a_RightAnim,
                                                out Vector3 a_LeftExtreamContact, out Vector3 a_RightExtreamContact, out bool a_bIsInSwitchCase)
    {
        int counter = 0;
        // The flag is set true even when neither clip is found, leaving the missing contacts at
        // zero.
        a_bIsInSwitchCase = true;
        a_LeftExtreamContact = Vector3.zero;
        a_RightExtreamContact = Vector3.zero;
        foreach (CWicketKeeperAnimationData _aniData in m_LstOfAnimations)
        {
            if (_aniData.m_Animation == a_LeftAnim)
            {
                a_LeftExtreamContact = GetContactPosition(_aniData.m_vCatchPosition);
                counter++;
            }
            else if (_aniData.m_Animation == a_RightAnim)
            {
                a_RightExtreamContact = GetContactPosition(_aniData.m_vCatchPosition);
                counter++;
            }
            // Stops after two matches; a clip listed twice counts twice, so the other contact can
            // be left at zero.
            if (counter == 2)
                break;
        }
    }

    /// <summary>
    /// Turns a keeper-local offset into a world position by placing a temporary child of the keeper
    /// at that offset.
    /// </summary>
    private Vector3 GetContactPosition(Vector3 a_HitPosition)
    {

        GameObject m_dummy = new GameObject();
        m_dummy.transform.parent = WicketKeeper.transform;
        m_dummy.transform.localPosition = Vector3.zero;
        m_dummy.transform.localPosition += a_HitPosition;

        Vector3 target_World = m_dummy.transform.position;
        Destroy(m_dummy);
        return target_World;
    }



    bool IsAnimationFromBlendTree(string a_AnimationName, string a_GridName)
    {
        bool bIsAnimationIsFromBlend = false;
        string _BowlerType = string.Empty;

        // Fast and medium bowlers map to pacer; spinners and any other bowler type map to spinner.
        switch (CObjectBehaviourSingleton<CBowlingModuleHandler>.Instance.Bowler.IGPlayer.PlayerBowlerType)
        {
            case CIGModelPlayer.EBowlerType.Fast_RH:
            case CIGModelPlayer.EBowlerType.Fast_LH:
                _BowlerType = "pacer";
                break;
            case CIGModelPlayer.EBowlerType.Medium_RH:
            case CIGModelPlayer.EBowlerType.Medium_LH:
                _BowlerType = "pacer";
                break;
            case CIGModelPlayer.EBowlerType.LegSpin_RH:
            case CIGModelPlayer.EBowlerType.LegSpin_LH:
            case CIGModelPlayer.EBowlerType.OffSpin_RH:
            case CIGModelPlayer.EBowlerType.OffSpin_LH:
                _BowlerType = "spinner";
                break;
            default:
                _BowlerType = "spinner";
                break;
        }

        // Both checks are case-insensitive substring tests. Example: grid H12 with a pacer matches
        // H12_Wicketkeeper_Pacer_Catch.
        string sAnimationname = a_AnimationName.ToString().ToLower();
        if (sAnimationname.Contains(a_GridName.ToLower()) && sAnimationname.Contains(_BowlerType.ToLower()))
        {
            bIsAnimationIsFromBlend = true;
        }

        return bIsAnimationIsFromBlend;
    }
    #endregion Chase And Throw

    #region CatchMissedBallLogic
    internal void InitiateWicketkeeping()
    {


        // Order matters: the catch animation must be chosen before SetWicketKeeperToMove and
        // SetCatchMissedBallLogic read its catch frame and position.
        SetAnimationForWicketkeeper();

        SetWicketKeeperToMove();

        // The missed-ball timing is scheduled only when the bat did not hit the ball.
        if (CGameSettings.m_bBallHit == false)
        {
            SetCatchMissedBallLogic();
        }
    }

    void SetWicketKeeperToMove()
    {
        float CatchingTime = 0;

        if (m_CatchAnimation != null)
        {
            CatchingTime = (float)m_CatchAnimation.m_iCatchFrameNumber / CGameSettings.ANIMATION_FRAME_PER_SECOND;
        }
        // Ball time now comes from the trajectory at the ball's current z; catch time comes from
        // the trajectory at the world z of the catch position placed as a child of the keeper.
        Vector3 m_BallHittingPoint = CObjectBehaviourSingleton<CBallModuleHandler>.Instance.Ball.transform.position;
        Vector3 m_CatchPosition = m_CatchAnimation.m_vCatchPosition;

        float m_TimeOfHitting = CGameModuleHandler.Instance.GetBallPointInTrajectoryForZ(m_BallHittingPoint.z).m_time;

        GameObject m_dummy = new GameObject();
        m_dummy.transform.parent = WicketKeeper.transform;
        m_dummy.transform.localPosition = Vector3.zero;
        m_dummy.transform.localPosition += m_CatchPosition;



        float m_TimeToCatch = CGameModuleHandler.Instance.GetBallPointInTrajectoryForZ(m_dummy.transform.position.z).m_time;

        Destroy(m_dummy);

        float BallTravelTime = m_TimeToCatch - m_TimeOfHitting;

        // Example: ball now at 0.2 s and reaching the catch z at 0.9 s gives 0.7 s of travel; with
        // a 0.5 s catch frame the keeper has 0.2 s to move. A negative result becomes 0, so the
        // move is immediate.
        float m_TimeToReachToCatchPosition = BallTravelTime - CatchingTime;
        if (m_TimeToReachToCatchPosition < 0)
        {
            MoveWicketKeeper((0));
        }
        else
        {
            MoveWicketKeeper((m_TimeToReachToCatchPosition));
        }
    }

    void SetCatchMissedBallLogic()
    {

        Vector3 m_BallHittingPoint = CObjectBehaviourSingleton<CBallModuleHandler>.Instance.Ball.transform.position;
        float m_TimeOfHitting = CGameModuleHandler.Instance.GetBallPointInTrajectoryForZ(m_BallHittingPoint.z).m_time;

        GameObject m_dummy = new GameObject();
        m_dummy.transform.parent = WicketKeeper.transform;
        m_dummy.transform.localPosition = Vector3.zero;
        m_dummy.transform.localPosition += m_CatchAnimation.m_vCatchPosition;



        float m_TimeToCatch = CGameModuleHandler.Instance.GetBallPointInTrajectoryForZ(m_dummy.transform.position.z).m_time;

        Destroy(m_dummy);

        float BallTravelTime =  m_TimeToCatch - m_TimeOfHitting;

        float m_CatchingTime = (float)m_CatchAnimation.m_iCatchFrameNumber / CGameSettings.ANIMATION_FRAME_PER_SECOND;

        // If the ball arrives before the catch frame, the animation is sped up by catching /
        // travel time and the collect state starts now: a 0.5 s catch against 0.4 s travel gives
        // speed 1.25. Otherwise speed is 1 and the state change is delayed by the difference.
        float m_InvokeTime = BallTravelTime - m_CatchingTime;

        if (m_InvokeTime < 0)
        {
            // This path sets the keeper's own m_AnimationTargetSpeed, whereas the throw path sets
            // CGameSettings.m_WicketkeeperAnimationTargetSpeed.
            CObjectBehaviourSingleton<CWicketKeeperModuleHandler>.Instance.WicketKeeper.m_AnimationTargetSpeed = (m_CatchingTime / BallTravelTime);
            InvokeCollectMissedBallAnimationTrigger();
        }
        else
        {
            CObjectBehaviourSingleton<CWicketKeeperModuleHandler>.Instance.WicketKeeper.m_AnimationTargetSpeed = 1;
            // Invoked by method name, so renaming InvokeCollectMissedBallAnimationTrigger breaks
            // the delay without a compile error.
            Invoke("InvokeCollectMissedBallAnimationTrigger", m_InvokeTime);
        }
    }
  
    void InvokeCollectMissedBallAnimationTrigger()
    {
        // Goes through ChangeStateTo, so the switch is skipped if the keeper is fielding when the
        // timer fires.
        ChangeStateTo(CWicketKeeperState.EStateEvents.WicketKeeperCollectMissBallState);
    }
    #endregion CatchMissedBallLogic
    #endregion

    #region Public_Methods
    public bool IsOriginalKeeperKeeping()
    {
        // -1 means SetupAvatar never recorded an ID, which counts as the original keeper;
        // otherwise the current keeper's ID must equal the recorded one.
        if(m_OriginalWicketkeeperID == -1)
        {
            return true;
        }
        if(m_OriginalWicketkeeperID == WicketKeeper.IGPlayer.m_iID)
        {
            return true;
        }
        return false;
    }
    #endregion Public_Methods
}
