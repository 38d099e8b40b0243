/*
 * Drives the wicketkeeper character on top of the shared fielder behaviour. On start it caches its
 * transform and Animator, gives itself its own instantiated animator controller and takes the
 * shared animation hash IDs. PlayAnimation turns a requested keeper animation into animator
 * parameters: it first clears every listed flag, then sets the requested one. SetDefaultPosition
 * places the keeper by bowler type and batting hand, and MoveWicketKeeper slides it sideways over
 * the ball's travel time. Animation events (catch the ball, catch the throw, stumping done) move
 * the ball and game state machines on. Counters make the catch and stumping events act only once
 * until ResetCounters is called.
 */
using System.Collections;
using UnityEngine;

public class CWicketKeeper : CFielder
{
    /// <summary>
    /// Private copy of the fielder controller made in CreateControllerAndAvatar, so this keeper
    /// does not share animator state with the loaded asset; it is freed by
    /// DetroyAnimationControllers.
    /// </summary>
    private RuntimeAnimatorController m_RunTimeAnimController;

    /// <summary>
    /// Set in CreateControllerAndAvatar; PlayAnimation and ResetAllAnimations dereference it, so
    /// they need OnStart to have run first.
    /// </summary>
    private CHashId m_Hash;

    private Transform m_Transform;


    /// <summary>
    /// Value written to WK_BlendTreeWeight. The stand-alert case sets it to 1 for the spinner
    /// position and 0 otherwise, and every catch case and ResetAllAnimations reuse whatever value
    /// it last held.
    /// </summary>
    public float m_ShotAnimationWeight;

    /// <summary>
    /// Value written to WK_WaitingForThrowWeight: 0.98 when the ball's hit area is front-left,
    /// otherwise 0.
    /// </summary>
    public float m_WicketkeeperWaitingForThrowWeight;

    /// <summary>
    /// Sent as WK_BlendTreeMovementWeight only by the wicket_keeper_moving case; it is public and
    /// is not changed in this class.
    /// </summary>
    public float m_MovementWeight;

    /// <summary>
    /// Applied as animator speed at the start of every PlayAnimation call, before the case runs;
    /// many cases then override it.
    /// </summary>
    public float m_AnimationTargetSpeed;


    [SerializeField]

    private Transform m_HandTransform;

    /// <summary>
    /// Base standing spots, 19, 17 and 11 units along z for fast, medium and spin. The x is
    /// mirrored for a left-handed striker, so a fast bowler to a left-hander puts the keeper at
    /// (0.69, 0, 19).
    /// </summary>
    private Vector3 m_FastBowlerPos = new Vector3(-0.69f, 0f, 19.0f);

    private Vector3 m_MediumBowlerPos = new Vector3(-0.69f, 0f, 17.0f);

    private Vector3 m_SpinnerBowlerPos = new Vector3(-0.69f, 0f, 11.0f);

    public CWicketKeeperAnimationData m_RunoutCatchAnimation;


    /// <summary>
    /// True when the last SetDefaultPosition saw a spin bowler; it picks blend weight 1 in the
    /// stand-alert case. It is left unchanged when no bowler is present.
    /// </summary>
    private bool m_SpinnerPosition;

    /// <summary>
    /// Counts AnimEventCatchTheBall calls so that only the first call after ResetCounters acts.
    /// </summary>
    private int m_CatchBallCount;

    /// <summary>
    /// Counts AnimEventOnStumpingCompleted calls so that only the first call after ResetCounters
    /// acts.
    /// </summary>
    private int m_StumpingCompletedCount;

    public Transform HandTransform
    {
        get { return m_HandTransform; }
    }

    /// <summary>
    /// The base start runs first. An Animator already assigned is kept, and the component is looked
    /// up only when none is set.
    /// </summary>
    protected override void OnStart()
    {
        base.OnStart();
        m_Transform = transform;
        if (Animator == null)
        {
            Animator = GetComponent<Animator>();
        }

        CreateControllerAndAvatar();
    }

    /// <summary>
    /// Finds the object tagged AvatarController, instantiates the fielder controller from Resources
    /// and gives it to this keeper's Animator. It also takes the hash IDs that every animator
    /// parameter call here depends on.
    /// </summary>
    private void CreateControllerAndAvatar()
    {
        AvatarController =
            GameObject.FindGameObjectWithTag("AvatarController").GetComponent<CAvatarController>();

        m_RunTimeAnimController =
            Instantiate(Resources.Load("AnimationController/FielderAnimationController")) as RuntimeAnimatorController;
        m_Hash = CGameFSM.Instance.AnimationHashIDs;

        SetRuntimeAnimator(m_RunTimeAnimController);
    }

    /// <summary>
    /// Clears all flags and applies m_AnimationTargetSpeed, then sets only the requested state's
    /// parameters, so one keeper state flag is left raised per call. Requests not matched by a case
    /// are left with every flag cleared.
    /// </summary>
    public void PlayAnimation(CAnimationEnums.WicketKeeperAnimation a_Anim)
    {
        ResetAllAnimations();

        SetAnimatorSpeed(m_AnimationTargetSpeed);

        switch (a_Anim)
        {
            case CAnimationEnums.WicketKeeperAnimation.wicket_keeper_idle:

                // Idle jumps straight to the start state instead of raising a flag.
                PlayAnimationInAnimator(m_Hash.WK_StateStart);

                // The keeper is put back at its default spot unless the throw is set to a direct
                // hit at the striker's end.
                if ((CGameSettings.m_eThrowAt != CGameSettings.EFielderThrowAtEnd.StrikerEndDirectHit))
                {
                    SetDefaultPosition();
                }

                // To free it from Wait for throw pose
                SetAnimatorSpeed(1);

                break;
            case CAnimationEnums.WicketKeeperAnimation.wicket_keeper_stand_alert:

                // Spinner position gives blend weight 1, pace gives 0. The catch cases then reuse
                // this weight, so stand-alert should come before a catch.
                if (m_SpinnerPosition)
                {
                    m_ShotAnimationWeight = 1.0f;
                }
                else
                {
                    m_ShotAnimationWeight = 0.0f;
                }

                SetAnimatorParameter(m_Hash.WK_BlendTreeWeight, m_ShotAnimationWeight);

                SetAnimatorParameter(m_Hash.WK_bIdle, true);

                SetAnimatorSpeed(1);

                break;
            // Raises WK_bStandAlert. Speed is the configured target only when above 1, so 2.0
            // gives 2 and 0.5 gives 1, the same rule as SetSpeed.
            case CAnimationEnums.WicketKeeperAnimation.wicket_keeper_catch_right_and_stump:
                if (CGameSettings.m_WicketkeeperAnimationTargetSpeed > 1)
                {
                    SetAnimatorSpeed(CGameSettings.m_WicketkeeperAnimationTargetSpeed); //For one frame
                }
                else
                {
                    SetAnimatorSpeed(1);
                }

                SetAnimatorParameter(m_Hash.WK_bStandAlert, true);

                break;
            case CAnimationEnums.WicketKeeperAnimation.wicketkeeper_run:

                PlayAnimationInAnimator(m_Hash.WK_bRun);

                SetAnimatorSpeed(1);

                break;
            // Each pacer and spinner catch variant writes the current shot weight and then raises
            // its own catch flag; nothing here checks that the variant matches m_SpinnerPosition.
            case CAnimationEnums.WicketKeeperAnimation.H11_Wicketkeeper_Spinner_Catch:
                SetAnimatorParameter(m_Hash.WK_BlendTreeWeight, m_ShotAnimationWeight);
                SetAnimatorParameter(m_Hash.WK_H11_Wicketkeeper_Spinner_Catch, true);

                break;
            case CAnimationEnums.WicketKeeperAnimation.H12_Wicketkeeper_Spinner_Catch:
                SetAnimatorParameter(m_Hash.WK_BlendTreeWeight, m_ShotAnimationWeight);
                SetAnimatorParameter(m_Hash.WK_H12_Wicketkeeper_Spinner_Catch, true);

                break;
            case CAnimationEnums.WicketKeeperAnimation.H21_Wicketkeeper_Spinner_Catch:
                SetAnimatorParameter(m_Hash.WK_BlendTreeWeight, m_ShotAnimationWeight);
                SetAnimatorParameter(m_Hash.WK_H21_Wicketkeeper_Spinner_Catch, true);

                break;
            case CAnimationEnums.WicketKeeperAnimation.H22_Wicketkeeper_Spinner_Catch:
                SetAnimatorParameter(m_Hash.WK_BlendTreeWeight, m_ShotAnimationWeight);
                SetAnimatorParameter(m_Hash.WK_H22_Wicketkeeper_Spinner_Catch, true);

                break;
            case CAnimationEnums.WicketKeeperAnimation.H31_Wicketkeeper_Spinner_Catch:
                SetAnimatorParameter(m_Hash.WK_BlendTreeWeight, m_ShotAnimationWeight);
                SetAnimatorParameter(m_Hash.WK_H31_Wicketkeeper_Spinner_Catch, true);

                break;
            case CAnimationEnums.WicketKeeperAnimation.H32_Wicketkeeper_Spinner_Catch:
                SetAnimatorParameter(m_Hash.WK_BlendTreeWeight, m_ShotAnimationWeight);
                SetAnimatorParameter(m_Hash.WK_H32_Wicketkeeper_Spinner_Catch, true);

                break;
            case CAnimationEnums.WicketKeeperAnimation.H11_Wicketkeeper_Pacer_Catch:
                SetAnimatorParameter(m_Hash.WK_BlendTreeWeight, m_ShotAnimationWeight);
                SetAnimatorParameter(m_Hash.WK_H11_Wicketkeeper_Pacer_Catch, true);

                break;
            case CAnimationEnums.WicketKeeperAnimation.H12_Wicketkeeper_Pacer_Catch:
                SetAnimatorParameter(m_Hash.WK_BlendTreeWeight, m_ShotAnimationWeight);

                SetAnimatorParameter(m_Hash.WK_H12_Wicketkeeper_Pacer_Catch, true);

                break;
            case CAnimationEnums.WicketKeeperAnimation.H21_Wicketkeeper_Pacer_Catch:
                SetAnimatorParameter(m_Hash.WK_BlendTreeWeight, m_ShotAnimationWeight);
                SetAnimatorParameter(m_Hash.WK_H21_Wicketkeeper_Pacer_Catch, true);

                break;
            case CAnimationEnums.WicketKeeperAnimation.H22_Wicketkeeper_Pacer_Catch:
                SetAnimatorParameter(m_Hash.WK_BlendTreeWeight, m_ShotAnimationWeight);
                SetAnimatorParameter(m_Hash.WK_H22_Wicketkeeper_Pacer_Catch, true);

                break;
            case CAnimationEnums.WicketKeeperAnimation.H31_Wicketkeeper_Pacer_Catch:
                SetAnimatorParameter(m_Hash.WK_BlendTreeWeight, m_ShotAnimationWeight);
                SetAnimatorParameter(m_Hash.WK_H31_Wicketkeeper_Pacer_Catch, true);

                break;
            case CAnimationEnums.WicketKeeperAnimation.H32_Wicketkeeper_Pacer_Catch:
                SetAnimatorParameter(m_Hash.WK_BlendTreeWeight, m_ShotAnimationWeight);
                SetAnimatorParameter(m_Hash.WK_H32_Wicketkeeper_Pacer_Catch, true);

                break;
            // These stumping requests set no parameter, so they leave every flag cleared and keep
            // m_AnimationTargetSpeed.
            case CAnimationEnums.WicketKeeperAnimation.wicketkeeper_a2_spinner_stump:
            case CAnimationEnums.WicketKeeperAnimation.wicketkeeper_b2_spinner_stump:
            case CAnimationEnums.WicketKeeperAnimation.wicketkeeper_c2_spinner_stump:
            case CAnimationEnums.WicketKeeperAnimation.wicketkeeper_a2_pacer_stump:
            case CAnimationEnums.WicketKeeperAnimation.wicketkeeper_b2_pacer_stump:
            case CAnimationEnums.WicketKeeperAnimation.wicketkeeper_c2_pacer_stump:
                break;
            case CAnimationEnums.WicketKeeperAnimation.wicketkeeper_appeal:

                SetAnimatorParameter(m_Hash.WK_Appeal, true);

                break;
            case CAnimationEnums.WicketKeeperAnimation.wicketkeeper_taking_position_for_stumping_alert_front_backleft_left:

                // Front-left hits get weight 0.98 and every other area gets 0. The weight is set
                // before the flag so the animator sees it when the transition starts.
                if (CGameSettings.m_eWKBallHitArea == CGameSettings.EWKBallHitArea.FrontLeftArea)
                {
                    m_WicketkeeperWaitingForThrowWeight = 0.98f;

                    SetAnimatorParameter(m_Hash.WK_WaitingForThrowWeight, m_WicketkeeperWaitingForThrowWeight);
                }
                else
                {
                    m_WicketkeeperWaitingForThrowWeight = 0.0f;
                    SetAnimatorParameter(m_Hash.WK_WaitingForThrowWeight, m_WicketkeeperWaitingForThrowWeight);
                }

                SetAnimatorParameter(m_Hash.WK_Runout_alert_backright_left, true);
                break;
            case CAnimationEnums.WicketKeeperAnimation.wicketkeeper_taking_position_for_stumping_alert_backright_right:

                SetAnimatorParameter(m_Hash.WK_Runout_alert_front_backleft_right, true);
                break;
            case CAnimationEnums.WicketKeeperAnimation.wicketkeeper_stumping_backleftside:

                // The stumping cases share SetSpeed's rule before raising their own flag.
                SetSpeed();

                SetAnimatorParameter(m_Hash.WK_Stumping_back_left, true);
                break;
            case CAnimationEnums.WicketKeeperAnimation.wicketkeeper_stumping_backrightside:
                SetSpeed();
                SetAnimatorParameter(m_Hash.WK_Stumping_back_right, true);

                break;
            case CAnimationEnums.WicketKeeperAnimation.wicketkeeper_stumping_frontside_n_rightside:
                SetSpeed();
                SetAnimatorParameter(m_Hash.WK_Stumping_front_right, true);

                break;
            case CAnimationEnums.WicketKeeperAnimation.wicketkeeper_stumping_leftside:
                SetSpeed();

                SetAnimatorParameter(m_Hash.WK_Stumping_left, true);
                break;
            case CAnimationEnums.WicketKeeperAnimation.wicket_keeper_relax_idle:

                SetAnimatorSpeed(1);

                SetAnimatorParameter(m_Hash.WK_RelaxIdle, true);

                break;
            case CAnimationEnums.WicketKeeperAnimation.wicket_keeper_celebration:
                SetAnimatorSpeed(1);
                SetAnimatorParameter(m_Hash.WK_Celebration, true);
                break;
            // The movement weight is written before WK_Moving so that the blend tree reads the
            // current value on entry.
            case CAnimationEnums.WicketKeeperAnimation.wicket_keeper_moving:

                SetAnimatorSpeed(1);

                SetAnimatorParameter(m_Hash.WK_BlendTreeMovementWeight, m_MovementWeight);

                SetAnimatorParameter(m_Hash.WK_Moving, true);
                break;
        }
    }

    /// <summary>
    /// Uses the configured target only when it is above 1, so the speed is never below normal: 1.5
    /// gives 1.5, 0.8 gives 1.
    /// </summary>
    private void SetSpeed()
    {
        if (CGameSettings.m_WicketkeeperAnimationTargetSpeed > 1)
        {
            SetAnimatorSpeed(CGameSettings.m_WicketkeeperAnimationTargetSpeed); //One frame  
        }
        else
        {
            SetAnimatorSpeed(1);
        }
    }

    /// <summary>
    /// Same two steps as each catch case: write the current shot weight, then raise the given flag.
    /// </summary>
    private void SetWicketkeeperAnimation(int a_AnimationHash)
    {
        SetAnimatorParameter(m_Hash.WK_BlendTreeWeight, m_ShotAnimationWeight);

        SetAnimatorParameter(a_AnimationHash, true);
    }

    /// <summary>
    /// Does nothing until OnStart has cached the transform. With no bowler, or a bowler type not
    /// listed, the current position is kept as the base.
    /// </summary>
    public void SetDefaultPosition()
    {
        if (m_Transform != null)
        {
            if (CObjectBehaviourSingleton<CBowlingModuleHandler>.Instance.Bowler != null)
            {
                switch (
                    CObjectBehaviourSingleton<CBowlingModuleHandler>.Instance.Bowler.IGPlayer.PlayerBowlerType)
                {
                    case CIGModelPlayer.EBowlerType.Fast_LH:
                    case CIGModelPlayer.EBowlerType.Fast_RH:
                        m_SpinnerPosition = false;
                        m_Transform.position = m_FastBowlerPos;
                        break;
                    case CIGModelPlayer.EBowlerType.Medium_LH:
                    case CIGModelPlayer.EBowlerType.Medium_RH:
                        m_SpinnerPosition = false;
                        m_Transform.position = m_MediumBowlerPos;
                        break;
                    case CIGModelPlayer.EBowlerType.LegSpin_LH:
                    case CIGModelPlayer.EBowlerType.LegSpin_RH:
                    case CIGModelPlayer.EBowlerType.OffSpin_LH:
                    case CIGModelPlayer.EBowlerType.OffSpin_RH:
                        m_SpinnerPosition = true;
                        m_Transform.position = m_SpinnerBowlerPos;
                        break;
                }
            }

            // This tutorial check runs after the bowler switch, so it overrides the position with
            // the medium spot. m_SpinnerPosition keeps the value the switch gave it.
            if (CGameFSM.Instance.FTUEManager.TestConditions(CFTUEManager.eFTUEStatus.Batting,
                CFTUEManager.eFTUEState.BattingBallBouncePosition,
                CFTUEManager.eFTUEStateStatus.Executing))
            {
                m_Transform.position = m_MediumBowlerPos;
            }

            // Only x is negated for a left-handed striker: (-0.69, 0, 11) becomes (0.69, 0, 11).
            var l_temp = m_Transform.position;
            if (CGameFSM.Instance.GetStriker().IGPlayer.PlayerModelDetail.m_eBattingHand ==
                CPlayerModel.EPlayerHandness.Left)
            {
                l_temp = new Vector3(-1.0f * l_temp.x, l_temp.y, l_temp.z);
            }

            m_Transform.position = l_temp;
            // Rotation is computed from the world origin and the keeper's transform after the
            // final position is set.
            m_Transform.rotation = CUtilities.GetRotationForLookAt(Vector3.zero, m_Transform);
        }
    }

    /// <summary>
    /// Sets every listed keeper flag to false and rewrites the current shot weight.
    /// WK_WaitingForThrowWeight and the movement weight are not touched, so they keep their last
    /// values.
    /// </summary>
    private void ResetAllAnimations()
    {
        var value = false;

        SetAnimatorParameter(m_Hash.WK_bIdle, value);

        SetAnimatorParameter(m_Hash.WK_bStandAlert, value);

        SetAnimatorParameter(m_Hash.WK_bRunExit, value);

        SetAnimatorParameter(m_Hash.WK_bCatchRightAndStump, value);

        //Blendtree animations

        SetAnimatorParameter(m_Hash.WK_BlendTreeWeight, m_ShotAnimationWeight);

        SetAnimatorParameter(m_Hash.WK_H11_Wicketkeeper_Pacer_Catch, value);
        SetAnimatorParameter(m_Hash.WK_H12_Wicketkeeper_Pacer_Catch, value);
        SetAnimatorParameter(m_Hash.WK_H21_Wicketkeeper_Pacer_Catch, value);
        SetAnimatorParameter(m_Hash.WK_H22_Wicketkeeper_Pacer_Catch, value);
        SetAnimatorParameter(m_Hash.WK_H31_Wicketkeeper_Pacer_Catch, value);
        SetAnimatorParameter(m_Hash.WK_H32_Wicketkeeper_Pacer_Catch, value);


        SetAnimatorParameter(m_Hash.WK_H11_Wicketkeeper_Spinner_Catch, value);
        SetAnimatorParameter(m_Hash.WK_H12_Wicketkeeper_Spinner_Catch, value);
        SetAnimatorParameter(m_Hash.WK_H21_Wicketkeeper_Spinner_Catch, value);
        SetAnimatorParameter(m_Hash.WK_H22_Wicketkeeper_Spinner_Catch, value);
        SetAnimatorParameter(m_Hash.WK_H31_Wicketkeeper_Spinner_Catch, value);
        SetAnimatorParameter(m_Hash.WK_H32_Wicketkeeper_Spinner_Catch, value);


        //Appeal

        SetAnimatorParameter(m_Hash.WK_Appeal, value);

        //Runout alert
        SetAnimatorParameter(m_Hash.WK_Runout_alert_backright_left, value);
        SetAnimatorParameter(m_Hash.WK_Runout_alert_front_backleft_right, value);


        //Stumping animations
        SetAnimatorParameter(m_Hash.WK_Stumping_back_left, value);
        SetAnimatorParameter(m_Hash.WK_Stumping_back_right, value);
        SetAnimatorParameter(m_Hash.WK_Stumping_front_right, value);
        SetAnimatorParameter(m_Hash.WK_Stumping_left, value);

        SetAnimatorParameter(m_Hash.WK_RelaxIdle, value);

        SetAnimatorParameter(m_Hash.WK_Celebration, value);

        SetAnimatorParameter(m_Hash.WK_Moving, value);
    }

    /// <summary>
    /// Animation event. Later calls after the first return early, before the speed reset, until
    /// ResetCounters runs.
    /// </summary>
    internal void AnimEventCatchTheBall()
    {
        m_CatchBallCount++;

        //Make sure catch event needs to trigger once
        if (m_CatchBallCount > 1)
        {
            return;
        }

        // Hide batting UI
        CUIPage l_BattingControlPage =
            CGameFSM.Instance.GameUIManager.GetPageByEnum(CUIPage.EUIPageId.BATTING_CONTROL_PAGE);

        // The page lookup can return null, so the page is hidden only when it is found.
        if (l_BattingControlPage != null)
        {
            l_BattingControlPage.HidePage();
        }

        // When any of these batting tutorial steps is complete the ball is not taken, so it can
        // carry on; only a log is written.
        if (CGameFSM.Instance.FTUEManager.TestConditions(CFTUEManager.eFTUEStatus.Batting,
                                                         CFTUEManager.eFTUEState.BattingGround,
                                                         CFTUEManager.eFTUEStateStatus.Complete)
            || CGameFSM.Instance.FTUEManager.TestConditions(CFTUEManager.eFTUEStatus.Batting,
                                                            CFTUEManager.eFTUEState.BattingLoft,
                                                            CFTUEManager.eFTUEStateStatus.Complete)
            || CGameFSM.Instance.FTUEManager.TestConditions(CFTUEManager.eFTUEStatus.Batting,
                                                            CFTUEManager.eFTUEState.BattingGeneralShot,
                                                            CFTUEManager.eFTUEStateStatus.Complete))
        {
            DebugUtils.Log("Dont Catch the ball.let it hit..");
        }
        else
        {
            DebugUtils.Log("OnWicketKeeperMissTheBall + SendFieldersToIdleStateAfterMissBall");

            // The ball is taken only while it is still in flight from the bowler and the wicket
            // type is still NOT_OUT. Otherwise only the UI hide and the speed reset happen.
            if (CObjectBehaviourSingleton<CBallModuleHandler>.Instance.BallFSM.CurrentState.m_stateEvent ==
                CBallState.StateEvents.BowlingProjectile
                && CGameSettings.WicketType == CGameSettings.EWicketType.NOT_OUT)
            {
                // The game setting decides between a missed take and a clean take, which puts the
                // ball in the keeper's hand and sends fielders back to idle.
                if (CGameSettings.m_bWicketkeeperMissTheBall)
                {
                    CGameFSM.Instance.OnWicketKeeperMissTheBall();
                }
                else
                {
                    CObjectBehaviourSingleton<CBallModuleHandler>.Instance.ChangeStateTo(
                        CBallState.StateEvents.WicketKeeperInHandState);

                    CGameFSM.ModuleHandler.FieldingModuleHandler.SendFieldersToIdleStateAfterMissBall();
                }
            }
        }
        // Runs on the first call in every branch, including the tutorial and not-taken paths.
        SetAnimatorSpeed(1f);
    }


    /// <summary>
    /// Animation event with no counter, so it can act on every call; it only takes the ball while
    /// the ball is in its Throw state, and always resets speed.
    /// </summary>
    internal void AnimEventCatchTheThrow()
    {
        if (CObjectBehaviourSingleton<CBallModuleHandler>.Instance.BallFSM.CurrentState.m_stateEvent ==
            CBallState.StateEvents.Throw)
        {
            CObjectBehaviourSingleton<CBallModuleHandler>.Instance.ChangeStateTo(
                CBallState.StateEvents.WicketKeeperInHandState);
        }

        SetAnimatorSpeed(1);
    }

    /// <summary>
    /// Each call starts a new coroutine; coroutines already running are not stopped, so they would
    /// all write x.
    /// </summary>
    internal void MoveWicketKeeper(float a_BallTravelTime, float a_XPos)
    {
        StartCoroutine(SlideWicketkeeperXDirection(a_BallTravelTime, a_XPos));
    }

    /// <summary>
    /// Lerps x from its start to a_FinalX by timer/travel time and adds fixedDeltaTime per frame;
    /// with 0.5 and 0.02 that is 25 steps. A travel time of zero or less skips the loop, so x is
    /// not changed.
    /// </summary>
    private IEnumerator SlideWicketkeeperXDirection(float a_BallTravelTime, float a_FinalX)
    {
        var timer = 0f;

        var xPos = transform.position.x;

        while (timer < a_BallTravelTime)
        {
            var _pos = Mathf.Lerp(xPos, a_FinalX, timer / a_BallTravelTime);

            transform.position = new Vector3(_pos, transform.position.y, transform.position.z);

            yield return 0;

            timer += Time.fixedDeltaTime;
        }
    }

    /// <summary>
    /// Destroys the controller copy made in CreateControllerAndAvatar.
    /// </summary>
    internal void DetroyAnimationControllers()
    {
        Destroy(m_RunTimeAnimController);
    }

    protected override void OnStop()
    {
        base.OnStop();
    }

    /// <summary>
    /// Animation event, acting once per ResetCounters. It acts only when the ball hit neither bat
    /// nor body, then either sends the keeper running after a miss or relaxes and resets the ball.
    /// </summary>
    internal void AnimEventOnStumpingCompleted()
    {
        m_StumpingCompletedCount++;

        //Make sure stump event needs to trigger once
        if (m_StumpingCompletedCount > 1)
        {
            return;
        }

        if (CGameSettings.m_bBallHit == false && CGameSettings.m_bBallBodyHit == false)
        {
            if (CGameSettings.m_bWicketkeeperMissTheBall)
            {
                CGameFSM.Instance.OnWicketkeeperRunState();
            }
            else
            {
                CObjectBehaviourSingleton<CWicketKeeperModuleHandler>.Instance.ChangeStateTo(
                    CWicketKeeperState.EStateEvents.WicketKeeperRelaxIdleState);

                CGameModuleHandler.Instance.TriggerTimingPopup();

                if (CGameSettings.IsPlayerBatting)
                {
                    // Invoke finds the method by name, so renaming InvokeDelayResetThisBall breaks
                    // this 3-second delayed reset.
                    Invoke("InvokeDelayResetThisBall", 3f);
                }
                else
                {
                    DebugUtils.Log("----------------13");

                    CGameModuleHandler.Instance.SetGameReadyForReset(false);
                }
            }
        }
    }

    /// <summary>
    /// Delayed target of the Invoke above; it does the same reset call as the non-player branch.
    /// </summary>
    private void InvokeDelayResetThisBall()
    {
        DebugUtils.Log("----------------13");

        CGameModuleHandler.Instance.SetGameReadyForReset(false);
    }

    /// <summary>
    /// Animation event for a run-out. It sets the stumped flag before moving the striker-end stumps
    /// into their direct-hit state.
    /// </summary>
    internal void AnimEventOnRunoutStumpingCompleted()
    {
        CGameSettings.m_bOnWKStumped = true;

        CObjectBehaviourSingleton<CStumpsModuleHandler>.Instance.ChangeStrikerStateTo(
            CStumpsStrikerState.StateEvents.StrikerDirectHitState);
    }

    /// <summary>
    /// Re-arms the one-shot catch and stumping events; without it they do nothing after their first
    /// call.
    /// </summary>
    internal void ResetCounters()
    {
        m_CatchBallCount = 0;
        m_StumpingCompletedCount = 0;
    }
}
