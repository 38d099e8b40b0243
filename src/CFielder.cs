/*
 * Controls one fielder in a cricket match. Enum choices become animator trigger hashes, hand and
 * head IK is blended toward the ball or a collision point, coroutines slide and turn the fielder
 * into catch or pick spots, and the run to either end's stumps for stumping is driven from here.
 * Animation events raised by the clips call back in to hand the ball over, throw it, break the
 * stumps or settle a catch. SetFieldingAIDataAndBallTransform must run before IK or catch events,
 * since they read the ball transform it stores. Several delays use Invoke with a method name
 * string, so renaming those methods breaks the calls without any compile error.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LORROTEC;

public class CFielder : CIGPlayer
{
		#region public member variables
		/*
		* IF THE CURRENT PLAYER IS FIELDING THE BALL : ANIMATION SLOT
		*/
		public bool m_amIFieldingTheBall;	


        public bool m_IsInsideCircle;

        /// <summary>
        /// These flags pick which hand goals OnAnimatorIK sets. Right-only skips the left-hand
        /// goal. Left-only skips the right-hand goals and makes the catch events attach the ball to
        /// the left hand.
        /// </summary>
        public bool m_IKForRightHandOnly;
        public bool m_IKForLeftHandOnly;

        /// <summary>
        /// Copied from the player's fielding profile in SetFielderAttributes when the fielder
        /// starts.
        /// </summary>
        public float m_Dexterity;
        public float m_CatchProbability;

        /// <summary>
        /// Copied from the fielding AI data. AnimEventCatchBallInAir uses it to choose between
        /// putting the ball in hand and sending it to the miss-catch state.
        /// </summary>
        public bool m_IsGonnaCatchAfterProbability;

        /// <summary>
        /// Already normalised by the game module. It is also the speed of the stumping run.
        /// </summary>
        public float m_RunningSpeed;

        public float m_Throwing;

        public Vector3 m_StartPos;

        /// <summary>
        /// The world point the IK hands reach for when they are not following the live ball. It is
        /// set from the AI data, by the catch IK activation and by the under-arm positioning.
        /// </summary>
        public Vector3 m_CollisionPoint;

    /// <summary>
    /// Trigger hash of the last clip started through PlayAnimation. The value -1 means none, so the
    /// next play has no earlier trigger to reset.
    /// </summary>
    private int m_currentHash;

    /// <summary>
    /// Remembers the last bool parameter set, so ResetAnimBoolParameter can clear it after the
    /// throw.
    /// </summary>
    private string m_CurrentBoolParameter;

    /// <summary>
    /// Turning happens in OnFixGameUpdate only while this flag is on and the target below is not
    /// null.
    /// </summary>
    private bool m_SmoothLookAtTarget;

    private Transform m_TargetTransformToLookAt;

    #endregion

    #region private member variables
    /// <summary>
    /// While true, OnFixGameUpdate moves the fielder every step. The flag drives the run to either
    /// end, not only the non-striker end, and is cleared on arrival.
    /// </summary>
    public bool m_MoveFielderToNonStrikerEndForStumping;

    /// <summary>
    /// Speed and horizontal unit direction of the stumping run, both set in
    /// InvokeSendFielderToNonStrikerStumpsAfterWait.
    /// </summary>
    private float m_FielderMoveToNonStrikerEndSpeed;

    private Vector3 m_FielderNonStrikerDirection;

    /// <summary>
    /// The end chosen by SendFielderToStumpsForStumping. Every later stumping step branches on it.
    /// </summary>
    private CFieldingModuleHandler.EStumpingPosition m_StumpingPostion;

    #endregion

    #region public component variables
    /// <summary>
    /// Cached in Awake and again in OnStart.
    /// </summary>
    public Transform m_Transform;

    /// <summary>
    /// Hand bones the ball is attached to when it changes to the in-hand state.
    /// </summary>
    public Transform m_FielderHandTransform;

    public Transform m_FielderLeftHandTransform;
    #endregion

    #region local variables
    /// <summary>
    /// When true, IK goals follow the live ball, or the frozen miss-catch point, instead of
    /// m_CollisionPoint.
    /// </summary>
    private bool m_IsIKForBallTransform;

    /// <summary>
    /// Ball position frozen at a missed catch. While m_ChangeCollisionPoint is set, the IK goals
    /// use it instead of the moving ball.
    /// </summary>
    private Vector3 m_CollisionPointInMissCatch = Vector3.zero;

    private bool m_ChangeCollisionPoint;

    /// <summary>
    /// IK weight rises from 0 to 1 over m_LerpTime, then falls back to 0 over m_ReverseLerpTime.
    /// The timers count fixed steps and are zeroed by ResetIKParameters.
    /// </summary>
    private float m_LerpTime;
	private float m_ReverseLerpTime;

	private float m_TimerForLerp;
	private float m_TimerForReverseLerp;

	/// <summary>
	/// Turns on the hand IK ramp and goals. It is set directly or after an Invoke delay, and
	/// switched off once the reverse ramp ends.
	/// </summary>
	public bool ikActive;
    public bool isHeadIKActive;
	/// <summary>
	/// Applied as the position weight of both hands, not only the right.
	/// </summary>
	public float rightHandWeightPosition;
    /// <summary>
    /// Null until SetFieldingAIDataAndBallTransform runs. OnAnimatorIK reads it whenever hand or
    /// head IK is active.
    /// </summary>
    private Transform BallTransformRef;
    private CFieldingAIData m_FieldingAIData;

    public CFielderSetting.EFieldingPositionName m_PositionName;



    #region Attempt Region

    /// <summary>
    /// Side reported by a trigger. None means no attempt is pending.
    /// </summary>
    CFielderTrigger.eSide m_attemptSide;

    /// <summary>
    /// Gates CheckAttemptTrigger in OnGameUpdate. Only EnableTestingForAttempts sets it, and
    /// DisableAllAttemptTriggers clears it.
    /// </summary>
    public bool m_attemptEnabled = false;

    public CFielderTrigger m_RightTrigger;
    public CFielderTrigger m_LeftTrigger;

    /// <summary>
    /// Per-fielder copy of the controller asset, made in CreateControllerAndAvatar.
    /// </summary>
    private RuntimeAnimatorController m_FielderRunTimeAnimController;

    #endregion

    #endregion

    #region Unity Callback Functions

    void Awake()
	{
		m_Transform = transform;
        // Starting at -1 stops the first PlayAnimation from resetting a trigger that was never
        // set.
        m_currentHash = -1;
	}
	#endregion

	#region public functions

    /// <summary>
    /// Turns the fielder at once to face the point, keeping only yaw, so the body stays upright.
    /// </summary>
    public void LootAtCollisionPoint(Vector3 a_Position)
    {
        Vector3 lookVector = Quaternion.LookRotation(a_Position - transform.position).eulerAngles;
        lookVector.x = 0;
        lookVector.z = 0;
        transform.rotation = Quaternion.Euler(lookVector);
    }

    /// <summary>
    /// Does not rotate the transform. It writes the signed turn angle to the animator's "Direction"
    /// float, and the controller uses that to turn.
    /// </summary>
    public void LootAtTarget(Transform target)
    {
        float v_Angle = GiveMeAngleWithDirection(target.position);
        SetAnimatorParameter("Direction", v_Angle);
    }

    /// <summary>
    /// Compares headings in the ground plane via atan2(x, z), so height is ignored. Facing (0,0,1)
    /// gives SX 0. A target offset (1,0,0) gives EX 90, so the result is 90. An offset (-1,0,-1)
    /// gives -135. DeltaAngle wraps the result into -180 to 180.
    /// </summary>
    public float GiveMeAngleWithDirection(Vector3 targetPosition)
    {
        Vector3 StartDirection = transform.forward;
        Vector3 EndDirection = targetPosition - transform.position;

        float SX = Mathf.Atan2(StartDirection.x, StartDirection.z) * Mathf.Rad2Deg;
        float EX = Mathf.Atan2(EndDirection.x, EndDirection.z) * Mathf.Rad2Deg;

        float angle = Mathf.DeltaAngle(SX, EX);

        return angle;
    }

    /// <summary>
    /// Only records the target. The actual turning happens in OnFixGameUpdate.
    /// </summary>
    public void LookSmoothlyAtBall(Transform target)
    {
        m_TargetTransformToLookAt = target;
        m_SmoothLookAtTarget = true;
    }

    public void StopLookSmoothlyAtBall()
    {
        m_SmoothLookAtTarget = false;
        m_TargetTransformToLookAt = null;
    }

    /// <summary>
    /// At the non-striker end the run starts after 0.5 s. At the striker end it starts at once. Any
    /// other value does nothing.
    /// </summary>
    public void SendFielderToStumpsForStumping(CFieldingModuleHandler.EStumpingPosition a_StumpingPosition)
    {
        m_StumpingPostion = a_StumpingPosition;
        if(m_StumpingPostion == CFieldingModuleHandler.EStumpingPosition.NON_STRIKER_END)
        {
            Invoke("InvokeSendFielderToNonStrikerStumpsAfterWait", 0.5f);
        }
        else if(m_StumpingPostion == CFieldingModuleHandler.EStumpingPosition.STRIKER_END)
        {
            InvokeSendFielderToNonStrikerStumpsAfterWait();
        }
    }

    /// <summary>
    /// Both ends run through here despite the name. The end's fielder spot is chosen, the fielder
    /// faces it, and arrival is scheduled after distance divided by running speed. Example: 10 m at
    /// 5 m/s arrives after 2 s.
    /// </summary>
    public void InvokeSendFielderToNonStrikerStumpsAfterWait()
    {
        Vector3 a_FielderPosition = CFieldingSetting.m_FielderNonStrikerEndStumpingPosition;

        if (m_StumpingPostion == CFieldingModuleHandler.EStumpingPosition.NON_STRIKER_END)
        {
            a_FielderPosition = CFieldingSetting.m_FielderNonStrikerEndStumpingPosition;
        }
        else if (m_StumpingPostion == CFieldingModuleHandler.EStumpingPosition.STRIKER_END)
        {
            a_FielderPosition = CFieldingSetting.m_FielderStrikerEndStumpingPosition;
        }

        m_FielderNonStrikerDirection = a_FielderPosition - m_Transform.position;
        // Flattened so the fielder does not pitch, and so the distance is measured on the ground.
        m_FielderNonStrikerDirection.y = 0f;

        m_Transform.rotation = Quaternion.LookRotation(m_FielderNonStrikerDirection);

        float a_DistanceToNonStriker = m_FielderNonStrikerDirection.magnitude;

        m_FielderMoveToNonStrikerEndSpeed = m_RunningSpeed;
        float a_TimeToRunNonStriker = a_DistanceToNonStriker / m_FielderMoveToNonStrikerEndSpeed;

        // Normalized only after the magnitude is read. The per-step move then scales a unit vector
        // by speed.
        m_FielderNonStrikerDirection.Normalize();

        m_MoveFielderToNonStrikerEndForStumping = true;

        // Clears pending idle and slow-down triggers before the run state is played, so neither
        // can pull the fielder out of the run.
        ReSetAnimatorTrigger(CGameFSM.Instance.AnimationHashIDs.FL_tfielder_idle);
        ResetTriggerInAnimator(CGameFSM.Instance.AnimationHashIDs.FL_tFielder_slow_down);
        PlayAnimationInAnimator(CGameFSM.Instance.AnimationHashIDs.FL_sfielder_run);
        
        // Arrival is timed, not checked by distance. The snap in the arrival handler removes any
        // drift from the per-step movement.
        Invoke("InvokeOnFielderReachesToNonStrikerStumps", a_TimeToRunNonStriker);
    }

    /// <summary>
    /// Stops both stages of a stumping run that has not finished yet: the delayed start and the
    /// arrival.
    /// </summary>
    public void CancelNonStrikerStumpingInvokes()
    {
        CancelInvoke("InvokeSendFielderToNonStrikerStumpsAfterWait");
        CancelInvoke("InvokeOnFielderReachesToNonStrikerStumps");
    }

    /// <summary>
    /// Order matters here. Snap to the end's spot, face yaw -180, stop moving, then classify the
    /// ball's approach from that facing. The offset method reads the stored area, so classification
    /// must come first. The clip is chosen last.
    /// </summary>
    private void InvokeOnFielderReachesToNonStrikerStumps()
    {
        if (m_StumpingPostion == CFieldingModuleHandler.EStumpingPosition.NON_STRIKER_END)
        {
            transform.position = CFieldingSetting.m_FielderNonStrikerEndStumpingPosition;
            // Flags the end as manned for stumping in the shared game settings.
            CGameSettings.m_IsFielderAvailableAtNonStrikerEndForStumping = true;
        }
        else if (m_StumpingPostion == CFieldingModuleHandler.EStumpingPosition.STRIKER_END)
        {
            transform.position = CFieldingSetting.m_FielderStrikerEndStumpingPosition;
            CGameSettings.m_IsFielderAvailableAtStrikerEndForStumping = true;
        }
       
        // The ball-area angle is measured from this fixed facing. The BackArea case in the next
        // method also builds its turn from it.
        m_Transform.rotation = Quaternion.Euler(new Vector3(0f, (-180.0f), 0f));
        m_MoveFielderToNonStrikerEndForStumping = false;
       
        SetBallAreaFromWhichBallIsComingForNonStrikerStumping();
        SetFielderPositionAsPerAnimationForStumping();

        CGameSettings.ENonStrikerStumpingBallHitArea a_NonStrikingHitArea = CGameSettings.m_NonStrikerStumpingBallHitArea;

        if (m_StumpingPostion == CFieldingModuleHandler.EStumpingPosition.NON_STRIKER_END)
        {
            a_NonStrikingHitArea = CGameSettings.m_NonStrikerStumpingBallHitArea;
        }
        else if (m_StumpingPostion == CFieldingModuleHandler.EStumpingPosition.STRIKER_END)
        {
            a_NonStrikingHitArea = CGameSettings.m_StrikerStumpingBallHitArea;
        }

        // Values without a case fall back to the front position clip.
        switch (a_NonStrikingHitArea)
        {
            case CGameSettings.ENonStrikerStumpingBallHitArea.FrontArea:
                PlayAnimation(CAnimationEnums.FielderAnimation.fielder_taking_position_for_front);
                break;
            case CGameSettings.ENonStrikerStumpingBallHitArea.BackArea:
                PlayAnimation(CAnimationEnums.FielderAnimation.fielder_taking_position_for_back);
                break;
            case CGameSettings.ENonStrikerStumpingBallHitArea.LeftArea:
                PlayAnimation(CAnimationEnums.FielderAnimation.fielder_taking_position_for_left);
                break;
            case CGameSettings.ENonStrikerStumpingBallHitArea.RightArea:
                PlayAnimation(CAnimationEnums.FielderAnimation.fielder_taking_position_for_right);
                break;
            default:
                PlayAnimation(CAnimationEnums.FielderAnimation.fielder_taking_position_for_front);
                break;
        }
    }

    /// <summary>
    /// Offsets the fielder from the chosen end's stumps by a fixed amount per ball area. Example:
    /// stumps at (0,0,-10) with FrontArea give (0.6,0,-8.6). An area with no case keeps the current
    /// position and rotation.
    /// </summary>
    private void SetFielderPositionAsPerAnimationForStumping()
    {
        Vector3 a_FielderPositionForStumping = transform.position;
        Quaternion a_FielderRotationForStumping = transform.rotation;

        Vector3 a_NonStrikerStumpsPosition = CStumpsModuleHandler.Instance.NonStrikerStumps.transform.position;
        CGameSettings.ENonStrikerStumpingBallHitArea a_NonStrikingHitArea = CGameSettings.m_NonStrikerStumpingBallHitArea;

        if (m_StumpingPostion == CFieldingModuleHandler.EStumpingPosition.NON_STRIKER_END)
        {
            a_NonStrikerStumpsPosition = CStumpsModuleHandler.Instance.NonStrikerStumps.transform.position;
            a_NonStrikingHitArea = CGameSettings.m_NonStrikerStumpingBallHitArea;
        }
        else if (m_StumpingPostion == CFieldingModuleHandler.EStumpingPosition.STRIKER_END)
        {
            a_NonStrikerStumpsPosition = CStumpsModuleHandler.Instance.StrikerStumps.transform.position;
            a_NonStrikingHitArea = CGameSettings.m_StrikerStumpingBallHitArea;
        }
        switch (a_NonStrikingHitArea)
        {
            case CGameSettings.ENonStrikerStumpingBallHitArea.FrontArea:

                a_FielderPositionForStumping = new Vector3(a_NonStrikerStumpsPosition.x + 0.6f, a_NonStrikerStumpsPosition.y, a_NonStrikerStumpsPosition.z + 1.4f);
                break;

            case CGameSettings.ENonStrikerStumpingBallHitArea.BackArea:
                a_FielderPositionForStumping = new Vector3(a_NonStrikerStumpsPosition.x + 0.5f, a_NonStrikerStumpsPosition.y, a_NonStrikerStumpsPosition.z + 1.95f);
                float a_angleToRotate = 0;
                Vector3 a_RotationAxis = Vector3.up;

                // The axis from ToAngleAxis is ignored. The angle plus 90 degrees is rebuilt
                // around world up.
                transform.rotation.ToAngleAxis(out a_angleToRotate, out a_RotationAxis);
                a_FielderRotationForStumping = Quaternion.AngleAxis(a_angleToRotate + 90f, Vector3.up);
                break;
            case CGameSettings.ENonStrikerStumpingBallHitArea.LeftArea:
                a_FielderPositionForStumping = new Vector3(a_NonStrikerStumpsPosition.x + 0.3f, a_NonStrikerStumpsPosition.y, a_NonStrikerStumpsPosition.z + 1.4f);
                break;
            case CGameSettings.ENonStrikerStumpingBallHitArea.RightArea:
                a_FielderPositionForStumping = new Vector3(a_NonStrikerStumpsPosition.x + 0.25f, a_NonStrikerStumpsPosition.y, a_NonStrikerStumpsPosition.z + 0.7f);
                break;
        }

        transform.position = a_FielderPositionForStumping;
        transform.rotation = a_FielderRotationForStumping;
    }


    /// <summary>
    /// Buckets the angle from the fielder's facing to the AI collision point. From -45 to 45 is
    /// front. At 135 or more, or -135 or less, is back. Between -135 and -45 is left. Anything
    /// else, between 45 and 135, is right. Example: -90 gives left and 100 gives right.
    /// </summary>
    private void SetBallAreaFromWhichBallIsComingForNonStrikerStumping()
    {
        CGameSettings.ENonStrikerStumpingBallHitArea a_NonStrikingHitArea = CGameSettings.ENonStrikerStumpingBallHitArea.FrontArea;
        CFieldingAIData a_FielderingData = CGameModuleHandler.Instance.GetFieldingAIData();
        float a_FielderAngle = GiveMeAngleWithDirection(a_FielderingData.CollisionPoint);

        if (a_FielderAngle >= -45f && a_FielderAngle <= 45f)
        {
            a_NonStrikingHitArea = CGameSettings.ENonStrikerStumpingBallHitArea.FrontArea;
        }
        else if (a_FielderAngle >= 135f || a_FielderAngle <= -135f)
        {
            a_NonStrikingHitArea = CGameSettings.ENonStrikerStumpingBallHitArea.BackArea;
        }
        else if (a_FielderAngle > -135f && a_FielderAngle < -45f)
        {
            a_NonStrikingHitArea = CGameSettings.ENonStrikerStumpingBallHitArea.LeftArea;
        }
        else
        {
            a_NonStrikingHitArea = CGameSettings.ENonStrikerStumpingBallHitArea.RightArea;
        }
        
        // Each end keeps its own stored area, so the non-striker and striker stumping can be
        // decided apart.
        if (m_StumpingPostion == CFieldingModuleHandler.EStumpingPosition.NON_STRIKER_END)
        {
            CGameSettings.m_NonStrikerStumpingBallHitArea = a_NonStrikingHitArea;
        }
        else if (m_StumpingPostion == CFieldingModuleHandler.EStumpingPosition.STRIKER_END)
        {
            CGameSettings.m_StrikerStumpingBallHitArea = a_NonStrikingHitArea;
        }
    }

    /// <summary>The ball's hit area stored for the end this fielder stumps at.</summary>
    private CGameSettings.ENonStrikerStumpingBallHitArea StumpingBallHitArea
    {
        // Any end other than STRIKER_END reads the non-striker setting.
        get { return (m_StumpingPostion == CFieldingModuleHandler.EStumpingPosition.STRIKER_END) ? CGameSettings.m_StrikerStumpingBallHitArea : CGameSettings.m_NonStrikerStumpingBallHitArea; }
    }

    /// <summary>
    /// If the batsmen have started running, a stumping clip plays. Otherwise the fielder takes a
    /// casual catch, queued continuous runs are dropped, running controls are unloaded and a reset
    /// follows after 1.3 s.
    /// </summary>
    public void StartStumping()
    {
        if (CGameSettings.m_bBatsmanRunningStarted)
        {
            // The area stored for the stumping end picks the back or front stumping clip.
            if (StumpingBallHitArea == CGameSettings.ENonStrikerStumpingBallHitArea.BackArea)
            {
                PlayAnimation(CAnimationEnums.FielderAnimation.fielder_stumping_back);
            }
            else
            {
                PlayAnimation(CAnimationEnums.FielderAnimation.fielder_stumping_front);
            }
        }
        else
        {
            CGameSettings.m_bQueueContinuousRun = false;
            PlayAnimation(CAnimationEnums.FielderAnimation.fielder_casual_catch);
            // 1.8 minus 0.5 gives a 1.3 s delay before the reset.
            Invoke("InvokeResetGameAfterFielderCasualCatch", (1.8f-0.5f));
            CGameFSM.Instance.UnLoadRunningControlPage();
        }
    }

    private void InvokeResetGameAfterFielderCasualCatch()
    {
        DebugUtils.Log("Resetting Game on CFielder.ResetGameAfterFielderCasualCatch()", 0, DebugCategory.ALL);
        DebugUtils.Log("----------------9", 8, DebugCategory.ALL);
        // Runs on the delayed Invoke from StartStumping and hands control to the game module's
        // reset.
        CGameModuleHandler.Instance.SetGameReadyForReset(false);
    }

    /// <summary>
    /// Animation event. The running control page is removed first. A back-area approach takes the
    /// ball in the left hand; all other areas use the right.
    /// </summary>
    public void AnimEventCatchBallForStumping()
    {
        CObjectBehaviourSingleton<CUIManager>.Instance.RemovePage(CUIPage.EUIPageId.RUNNING_CONTROL_PAGE);

        if (StumpingBallHitArea == CGameSettings.ENonStrikerStumpingBallHitArea.BackArea)
        {
            CBallModuleHandler.Instance.ChangeStateTo(CBallState.StateEvents.FielderInHand, m_FielderLeftHandTransform);
        }
        else
        {
            CBallModuleHandler.Instance.ChangeStateTo(CBallState.StateEvents.FielderInHand, m_FielderHandTransform);
        }
    }

    /// <summary>
    /// Animation event at hand contact. It sends the chosen end's stumps into their direct-hit
    /// state.
    /// </summary>
    public void AnimEventHandReachesToStumpsOnStumping()
    {
        if (m_StumpingPostion == CFieldingModuleHandler.EStumpingPosition.STRIKER_END)
        {
            CStumpsModuleHandler.Instance.ChangeStrikerStateTo(CStumpsStrikerState.StateEvents.StrikerDirectHitState);
        }
        else
        {
            CStumpsModuleHandler.Instance.ChangeNonStrikerStateTo(CStumpsNonStrikerState.StateEvents.NonStrikerDirectHitState);
        }
    }

    /// <summary>
    /// Turns toward the target's yaw over timeToRotate. While the game is paused it waits for a
    /// fixed update, and deltaTime is then 0, so the timer holds. The loop has no final assignment,
    /// so the last rotation applied is the lerp at the last timer below timeToRotate. Zero or
    /// negative time does nothing.
    /// </summary>
    IEnumerator RotateToNew(Vector3 target, float timeToRotate)
    {
        Quaternion fromQuat = this.transform.rotation;
        Vector3 posDifference = target - this.transform.position;

        Vector3 lookVector = Quaternion.LookRotation(posDifference).eulerAngles;
        lookVector.x = 0;
        lookVector.z = 0;
        Quaternion toQuat = Quaternion.Euler(lookVector);

        float timer = 0;
        while (timer < timeToRotate)
        {
            if (Time.timeScale == 0)
            {
                yield return new WaitForFixedUpdate();
            }
            this.transform.rotation = Quaternion.Lerp(fromQuat, toQuat, timer / timeToRotate);
            yield return 0;
            timer += Time.deltaTime;
        }
    }
    /// <summary>
    /// Resets the previous trigger so an unused one cannot fire later. Animator speed returns to 1
    /// in case PlayAnimationWithSpeed changed it. If the enum has no mapping, m_currentHash keeps
    /// its old value and that trigger is set again.
    /// </summary>
    public void PlayAnimation(CAnimationEnums.FielderAnimation a_anim)
    {
        if (Animator == null)
            return;

         if (m_currentHash != -1)
         {
             ResetTriggerInAnimator(m_currentHash);
         }

         SetAnimatorSpeed(1f);

        setCurrentAnimHash(a_anim);
        SetAnimatorTrigger(m_currentHash);
    }

    /// <summary>
    /// The given speed stays on the animator until the next PlayAnimation or
    /// AnimEventCatchBallInAir sets it back to 1.
    /// </summary>
    public void PlayAnimationWithSpeed(CAnimationEnums.FielderAnimation a_anim,float a_Speed)
    {
        if (Animator == null)
            return;

        if (m_currentHash != -1)
        {
            ResetTriggerInAnimator(m_currentHash);
        }

        SetAnimatorSpeed(a_Speed);

        setCurrentAnimHash(a_anim);
        SetAnimatorTrigger(m_currentHash);
    }

    /// <summary>
    /// Clears any pending trigger, then plays the state directly through the CIGPlayer version.
    /// m_currentHash is not updated, so the old trigger is reset again on the next play.
    /// </summary>
    public void PlayAnimationInAnimator(int aHashValue)
    {
		if (Animator == null)
			return;

		if(m_currentHash != -1)
		{
			ResetTriggerInAnimator(m_currentHash);
		}
		base.PlayAnimationInAnimator(aHashValue);
	}

	/// <summary>
	/// Table from clip enum to trigger hash. An enum with no case leaves m_currentHash unchanged.
	/// Some pairs have different names, such as fielder_catch_1 to catch_high and fielder_pick_3 to
	/// pick; keep them matched when adding clips.
	/// </summary>
	private void setCurrentAnimHash(CAnimationEnums.FielderAnimation a_anim)
	{
		switch (a_anim)
		{
		case CAnimationEnums.FielderAnimation.fielder_empty:
			m_currentHash = CGameFSM.Instance.AnimationHashIDs.FL_tEmpty_To_Idle;
			break;
		case CAnimationEnums.FielderAnimation.fielder_idle:
			m_currentHash = CGameFSM.Instance.AnimationHashIDs.FL_tfielder_idle;
			break;
        case CAnimationEnums.FielderAnimation.fielder_alert:
            m_currentHash = CGameFSM.Instance.AnimationHashIDs.FL_tfielder_alert;
            break;
		case CAnimationEnums.FielderAnimation.fielder_forward_walk:
			m_currentHash = CGameFSM.Instance.AnimationHashIDs.FL_tfielder_forward_walk;
			break;
        case CAnimationEnums.FielderAnimation.fielder_crouch_alert:
            m_currentHash = CGameFSM.Instance.AnimationHashIDs.FL_tfielder_crouch_alert;
            break;
        case CAnimationEnums.FielderAnimation.fielder_run:
			m_currentHash = CGameFSM.Instance.AnimationHashIDs.FL_tfielder_run;
			break;
		case CAnimationEnums.FielderAnimation.fielder_underarm_throw_pick_left:
			m_currentHash = CGameFSM.Instance.AnimationHashIDs.FL_tfielder_underarm_throw_pick_left;
			break;
        case CAnimationEnums.FielderAnimation.fielder_underarm_throw_pick_right:
			m_currentHash = CGameFSM.Instance.AnimationHashIDs.FL_tfielder_underarm_throw_pick_right;
			break;
		case CAnimationEnums.FielderAnimation.fielder_underarm_throw_left:
			m_currentHash = CGameFSM.Instance.AnimationHashIDs.FL_tfielder_underarm_throw_left;
			break;
		case CAnimationEnums.FielderAnimation.fielder_underarm_throw_right:
			m_currentHash = CGameFSM.Instance.AnimationHashIDs.FL_tfielder_underarm_throw_right;
			break;
		case CAnimationEnums.FielderAnimation.fielder_underarm_throw_pick_left_to_idle:
			m_currentHash = CGameFSM.Instance.AnimationHashIDs.FL_tfielder_underarm_throw_pick_left_to_idle;
			break;
		case CAnimationEnums.FielderAnimation.fielder_underarm_throw_pick_right_to_idle:
			m_currentHash = CGameFSM.Instance.AnimationHashIDs.FL_tfielder_underarm_throw_pick_right_to_idle;
			break;
		case CAnimationEnums.FielderAnimation.fielder_pick_3:
			m_currentHash = CGameFSM.Instance.AnimationHashIDs.FL_tfielder_pick;
			break;
		case CAnimationEnums.FielderAnimation.fielder_run_slow_down:
			m_currentHash = CGameFSM.Instance.AnimationHashIDs.FL_tFielder_slow_down;
			break;
		case CAnimationEnums.FielderAnimation.fielder_catch_1:
			m_currentHash = CGameFSM.Instance.AnimationHashIDs.FL_tfielder_catch_high;
			break;
		case CAnimationEnums.FielderAnimation.fielder_throw_back_2_pick:
			m_currentHash = CGameFSM.Instance.AnimationHashIDs.FL_tfielder_throw_back_2_pick;
			break;
		case CAnimationEnums.FielderAnimation.Fielder_turn_back_throw:
			m_currentHash = CGameFSM.Instance.AnimationHashIDs.FL_tFielder_turn_back_throw;
			break;
		case CAnimationEnums.FielderAnimation.Fielder_wait_for_catch:
			m_currentHash = CGameFSM.Instance.AnimationHashIDs.FL_tfielder_wait_for_catch;
			break;
		case CAnimationEnums.FielderAnimation.fielder_bounce_catch_middle:
			m_currentHash = CGameFSM.Instance.AnimationHashIDs.FL_tfielder_bounce_catch_middle;
			break;
        case CAnimationEnums.FielderAnimation.fielder_catch_celebration_1:
            m_currentHash = CGameFSM.Instance.AnimationHashIDs.FL_tfielder_catch_celebration_1;
            break;
		case CAnimationEnums.FielderAnimation.fielder_pick_front:
			m_currentHash = CGameFSM.Instance.AnimationHashIDs.FL_tfielder_pick_front;
			break;
		case CAnimationEnums.FielderAnimation.fielder_pick_front_throw:
			m_currentHash = CGameFSM.Instance.AnimationHashIDs.FL_tfielder_pick_front_throw;
			break;
		case CAnimationEnums.FielderAnimation.fielder_pick_front_throw_back:
			m_currentHash = CGameFSM.Instance.AnimationHashIDs.FL_tfielder_pick_front_throw_back;
			break;
		case CAnimationEnums.FielderAnimation.fielder_skidding_throw_back_pick_left:
			m_currentHash = CGameFSM.Instance.AnimationHashIDs.FL_tfielder_skidding_throw_back_pick_left;
			break;
		case CAnimationEnums.FielderAnimation.fielder_skidding_throw_back_pick_right:
			m_currentHash = CGameFSM.Instance.AnimationHashIDs.FL_tfielder_skidding_throw_back_pick_right;
			break;
		case CAnimationEnums.FielderAnimation.fielder_jump_catch:
			m_currentHash = CGameFSM.Instance.AnimationHashIDs.FL_tfielder_jump_catch;
			break;
		case CAnimationEnums.FielderAnimation.fielder_appeal_op_1:
			m_currentHash = CGameFSM.Instance.AnimationHashIDs.FL_tfielder_appeal_op_1;
			break;
		case CAnimationEnums.FielderAnimation.fielder_celebration:
			m_currentHash = CGameFSM.Instance.AnimationHashIDs.FL_tfielder_celebration;
			break;
		case CAnimationEnums.FielderAnimation.fielder_celebration_op_2:
			m_currentHash = CGameFSM.Instance.AnimationHashIDs.FL_tfielder_celebration_op_2;
			break;
		case CAnimationEnums.FielderAnimation.fielder_celebration_op_3:
			m_currentHash = CGameFSM.Instance.AnimationHashIDs.FL_tfielder_celebration_op_3;
			break;
		case CAnimationEnums.FielderAnimation.fielder_taking_position_for_back:
			m_currentHash = CGameFSM.Instance.AnimationHashIDs.FL_tfielder_taking_position_for_back;
			break;
		case CAnimationEnums.FielderAnimation.fielder_taking_position_for_front:
			m_currentHash = CGameFSM.Instance.AnimationHashIDs.FL_tfielder_taking_position_for_front;
			break;
		case CAnimationEnums.FielderAnimation.fielder_taking_position_for_left:
			m_currentHash = CGameFSM.Instance.AnimationHashIDs.FL_tfielder_taking_position_for_left;
			break;
		case CAnimationEnums.FielderAnimation.fielder_taking_position_for_right:
			m_currentHash = CGameFSM.Instance.AnimationHashIDs.FL_tfielder_taking_position_for_right;
			break;
		case CAnimationEnums.FielderAnimation.fielder_stumping_front:
			m_currentHash = CGameFSM.Instance.AnimationHashIDs.FL_tfielder_stumping_front;
			break;
		case CAnimationEnums.FielderAnimation.fielder_stumping_back:
			m_currentHash = CGameFSM.Instance.AnimationHashIDs.FL_tfielder_stumping_back;
			break;
        case CAnimationEnums.FielderAnimation.fielder_stumping_alert:
            m_currentHash = CGameFSM.Instance.AnimationHashIDs.FL_tfielder_stumping_alert;
            break;
        case CAnimationEnums.FielderAnimation.fielder_casual_catch:
            m_currentHash = CGameFSM.Instance.AnimationHashIDs.FL_tfielder_casual_catch;
            break;
        }
	}
  

    #endregion

    #region Animation Events

    /// <summary>
    /// Animation event at the catch frame. The outcome depends on the catch decision and the ball's
    /// ground distance against the boundary check. A catch inside the boundary either marks the
    /// striker out or defers the reset. Anything beyond the boundary goes to run scoring. A miss
    /// inside it switches fielding to the miss-catch state.
    /// </summary>
    public void AnimEventCatchBallInAir()
	{
		DebugUtils.Log(name + " CFielder : CatchBallInAir : m_amIFieldingTheBall = " + m_amIFieldingTheBall + 
		               " : m_IsGonnaCatchAfterProbability = " + m_IsGonnaCatchAfterProbability + " : m_Transform.position.magnitude = " + m_Transform.position.magnitude,1,DebugCategory.USER2);

        SetAnimatorSpeed(1f);

        if (m_amIFieldingTheBall)
        {
            // Cleared first so a repeated event for the same delivery does nothing.
            m_amIFieldingTheBall = false;

            if (m_IsGonnaCatchAfterProbability)
            {
                CBallModuleHandler.Instance.ChangeStateTo(CBallState.StateEvents.FielderInHand, m_FielderLeftHandTransform);
            }
            Vector3 a_BallPos = BallTransformRef.position;
            a_BallPos.y = 0.0f;

            // Ground distance of the ball from the world origin. Example: ball at (30,2,40) gives
            // 50.
            float a_TotalDistance = a_BallPos.magnitude;

            if (CFieldingFSM.Instance.CurrentState.TransitionEvent == CFieldingState.StateEvents.FielderCatchingState)
            {
                Vector3 a_CatchPos = CGameFSM.ModuleHandler.GetCatchFramePosition(CAnimationEnums.FielderAnimation.fielder_catch_1);

                // Adds the catch frame's forward reach plus 0.17. Example: 50 with frame z -0.8
                // gives 50.97, and that total is compared with m_BoundaryCheck.
                a_TotalDistance = a_TotalDistance + Mathf.Abs(a_CatchPos.z) + 0.17f;
            }
            else if (CFieldingFSM.Instance.CurrentState.TransitionEvent == CFieldingState.StateEvents.FielderJumpCatchState)
            {
                Vector3 a_CatchPos = CGameFSM.ModuleHandler.GetCatchFramePosition(CAnimationEnums.FielderAnimation.fielder_jump_catch);
                a_TotalDistance = a_TotalDistance + Mathf.Abs(a_CatchPos.z) + 0.17f;
            }
            
            DebugUtils.Log(name + " CFielder : CatchBallInAir : a_BallPos.magnitude = " + a_BallPos.magnitude + 
                " : a_TotalDistance = " + a_TotalDistance + " : CGameSettings.m_BoundaryCheck = " + CGameSettings.m_BoundaryCheck +
                " : m_IsGonnaCatchAfterProbability = " + m_IsGonnaCatchAfterProbability + " : CGameFSM.Instance.CheckNoBallOrFreeBall() = " + CGameFSM.Instance.CheckNoBallOrFreeBall() +
                " : CCFieldingFSM.Instance.CurrentState.TransitionEvent = " + CFieldingFSM.Instance.CurrentState.TransitionEvent, 2, DebugCategory.USER2);

            if (m_IsGonnaCatchAfterProbability)
            {
                if (a_TotalDistance < CGameSettings.m_BoundaryCheck)
                {
                    // When this check returns true, the striker is out caught, both batsmen change
                    // state, the keeper celebrates and the game is marked ready for reset at once.
                    if (CGameFSM.Instance.CheckNoBallOrFreeBall())
                    {
                        CGameFSM.Instance.GetStriker().m_IsBatsmanOut = true;
                        CGameSettings.WicketType = CGameSettings.EWicketType.CATCH;

                        CGameFSM.Instance.StrikerChangeStateTo(CStrikerState.StateEvents.Runout);
                        CGameFSM.Instance.NonStrikerChangeStateTo(CNonStrikerState.StateEvents.OtherGotRunOut);

                        CWicketKeeperModuleHandler.Instance.ChangeStateTo(CWicketKeeperState.EStateEvents.WicketKeeperCelebrationState);

                        DebugUtils.Log("----------------10", 8, DebugCategory.ALL);
                        CGameModuleHandler.Instance.SetGameReadyForReset(false);

                    }
                    else
                    {
						// Otherwise the catch is only recorded in TempWicketType. The reset is
						// delayed 0.3 s, and on a free hit the fielder returns to idle.
						CGameSettings.TempWicketType = CGameSettings.EWicketType.CATCH;
						Invoke ("InvokeDelayTheResetAfterCatchOnFreeHitOrNoBall", 0.3f);
						if(CGameSettings.m_bIsFreeHit)
						{
							PlayAnimation (CAnimationEnums.FielderAnimation.fielder_idle);
						}
                    }
                }
                else
                {
                    PlayAnimation(CAnimationEnums.FielderAnimation.fielder_idle);
                    // Runs are scored at once. The score HUD and umpire check follow 0.3 s later
                    // through InvokeCalculateRunScored.
                    CGameFSM.ModuleHandler.CalculateRunScored(true);
                    Invoke("InvokeCalculateRunScored", 0.3f);
                }
            }
            else
            {
           
					// On a miss the ball is released from the left hand into the miss-catch state,
					// whatever the distance.
					CBallModuleHandler.Instance.ChangeStateTo(CBallState.StateEvents.BallMissCatch, m_FielderLeftHandTransform);

                if (a_TotalDistance < CGameSettings.m_BoundaryCheck)
                {
                    CGameFSM.ModuleHandler.FieldingChangeStateTo(CFieldingState.StateEvents.FielderMissCatchState);
                }
                else
                {
                    PlayAnimation(CAnimationEnums.FielderAnimation.fielder_idle);
                
                    CGameFSM.ModuleHandler.CalculateRunScored(true);
                    Invoke("InvokeCalculateRunScored", 0.3f);
                }
            }
            // Head IK stops for every outcome, since the ball no longer needs watching.
            DeactivateHeadIK();
        }
    }

	/// <summary>
	/// Delayed end of a catch that did not dismiss the striker. It marks the game ready for reset.
	/// </summary>
	private void InvokeDelayTheResetAfterCatchOnFreeHitOrNoBall()
	{
		DebugUtils.Log ("InvokeDelayTheResetAfterCatchOnFreeHitOrNoBall",9,DebugCategory.USER2);

		DebugUtils.Log("----------------11", 8, DebugCategory.ALL);

		CGameModuleHandler.Instance.SetGameReadyForReset(false);
	}

	/// <summary>
	/// Second stage of scoring, run 0.3 s after CalculateRunScored.
	/// </summary>
	private void InvokeCalculateRunScored()
	{
		CGameFSM.ModuleHandler.CheckScoreHUDAndShowUmpire();
	}


    /// <summary>
    /// Animation event for a ground pick or catch. It leaves m_amIFieldingTheBall set, so the later
    /// throw event still acts. Then it points the "Direction" parameter at the throw target.
    /// </summary>
    public void AnimEventCatchBall()
	{
        if (m_amIFieldingTheBall)
        {

            if (m_IKForLeftHandOnly)
            {
                CBallModuleHandler.Instance.ChangeStateTo(CBallState.StateEvents.FielderInHand, m_FielderLeftHandTransform);
            }
            else
            {
                // Full weight holds the right hand on its IK goal while the ball is attached.
                rightHandWeightPosition = 1.0f;
                CBallModuleHandler.Instance.ChangeStateTo(CBallState.StateEvents.FielderInHand, m_FielderHandTransform);
            }
            LootAtTarget(CGameFSM.Instance.getThrowTargetTransform());
            DeactivateHeadIK();
        }
    }

    /// <summary>
    /// Same hand-over as AnimEventCatchBall, but first the ball position is frozen into the
    /// miss-catch point. The IK hands then reach for where the ball was, not where it moves.
    /// </summary>
    public void AnimEventCatchMissedBall()
    {
        if (m_amIFieldingTheBall)
        {
			m_CollisionPointInMissCatch = BallTransformRef.position;
			m_ChangeCollisionPoint = true;
            if (m_IKForLeftHandOnly)
            {
                CBallModuleHandler.Instance.ChangeStateTo(CBallState.StateEvents.FielderInHand, m_FielderLeftHandTransform);
            }
            else
            {
                CBallModuleHandler.Instance.ChangeStateTo(CBallState.StateEvents.FielderInHand, m_FielderHandTransform);
            }
            LootAtTarget(CGameFSM.Instance.getThrowTargetTransform());
            DeactivateHeadIK();
        }
    }

    /// <summary>
    /// Releases the ball into its throw state and clears the flag, so a repeated event cannot throw
    /// twice. The last bool parameter is also cleared.
    /// </summary>
    public void AnimEventThrowBall()
	{
        if (m_amIFieldingTheBall)
        {
            m_amIFieldingTheBall = false;
            CBallModuleHandler.Instance.ChangeStateTo(CBallState.StateEvents.Throw);
            ResetAnimBoolParameter();
        }
	}

    private void AnimEventCatchCelebration()
    {
    }

	private void DeActivakeIK()
	{
		ikActive = false;
	}

    private void DeactivateHeadIK()
    {
        isHeadIKActive = false;
    }

    #endregion

    #region Unity Default Functions

    /// <summary>
    /// In each fixed step, three things run in turn. The IK weight is ramped, the fielder turns
    /// smoothly toward the look target, and the stumping run moves forward. The ramp timers use
    /// Time.fixedDeltaTime, while turning and movement use the passed delta.
    /// </summary>
    protected override void OnFixGameUpdate(float a_fDeltaTime)
    {
		base.OnFixGameUpdate(a_fDeltaTime);

        if (ikActive)
        {
			// Example: lerp time 0.2 and fixed step 0.02 raise the weight 0, 0.1, … to 1 over 11
			// steps. The reverse ramp then brings it down, and IK switches off after that.
			if(m_TimerForLerp <= m_LerpTime)
			{
				rightHandWeightPosition = Mathf.Lerp(0, 1f, m_TimerForLerp / m_LerpTime);
				m_TimerForLerp = m_TimerForLerp + Time.fixedDeltaTime;
			}
			else if(m_TimerForReverseLerp <= m_ReverseLerpTime)
			{
				rightHandWeightPosition = Mathf.Lerp(1f, 0, m_TimerForReverseLerp / m_ReverseLerpTime);
				m_TimerForReverseLerp = m_TimerForReverseLerp + Time.fixedDeltaTime;
			}
			else
				DeActivakeIK();
		}

        if (m_SmoothLookAtTarget && m_TargetTransformToLookAt != null)
        {
            Vector3 a_LookVector = m_TargetTransformToLookAt.position - m_Transform.position;
            a_LookVector.y = 0;
            Quaternion a_RequiredRotation = Quaternion.LookRotation(a_LookVector);
            // Slerps 20 times delta of the remaining angle per step. At a 0.02 step that is 40
            // percent.
            m_Transform.rotation = Quaternion.Slerp(m_Transform.rotation, a_RequiredRotation, a_fDeltaTime * 20.0f);
        }

        if (m_MoveFielderToNonStrikerEndForStumping)
        {
              m_Transform.position += (m_FielderNonStrikerDirection * m_FielderMoveToNonStrikerEndSpeed* a_fDeltaTime);
        }
    }

    protected override void OnGameUpdate( float a_fDeltaTime)
    {
       
        base.OnGameUpdate(a_fDeltaTime);
        // The attempt check runs on the frame update only while enabled, and a detected side
        // disables it again.
        if (m_attemptEnabled)
        {
            CheckAttemptTrigger();
        }
    }//End of Function

    /// <summary>
    /// Unity's IK pass callback. It sets both hand weights from the ramp, then hand goals from the
    /// ball, the frozen miss point or m_CollisionPoint, depending on the flags. Head look-at toward
    /// the ball is added when head IK is on.
    /// </summary>
    void OnAnimatorIK(int layerIndex)
    {
        if (Animator)
        {
            if (ikActive)
            {
                if (rightHandWeightPosition <= 1.0f)
                {
                    SetIKPositionWeightInAnimator(AvatarIKGoal.RightHand, rightHandWeightPosition);
                    SetIKPositionWeightInAnimator(AvatarIKGoal.LeftHand, rightHandWeightPosition);
                }

                if (m_IsIKForBallTransform)
                {
                    // Set the target position and rotation. 
                    if (m_ChangeCollisionPoint)
                    {
                        SetIKPositionInAnimator(AvatarIKGoal.RightHand, m_CollisionPointInMissCatch);
                    }
                    else
                    {
                        SetIKPositionInAnimator(AvatarIKGoal.RightHand, BallTransformRef.transform.position);
                    }
                }
                else if(!m_IKForLeftHandOnly)
                {
                    SetIKPositionInAnimator(AvatarIKGoal.RightHand, m_CollisionPoint);
                }
                if (!m_IKForRightHandOnly)
                {
                    if (m_IsIKForBallTransform)
                    {
                        if (m_ChangeCollisionPoint)
                        {
                            SetIKPositionInAnimator(AvatarIKGoal.LeftHand, m_CollisionPointInMissCatch);
                        }
                        else
                        {
                            SetIKPositionInAnimator(AvatarIKGoal.LeftHand, BallTransformRef.transform.position);
                        }
                    }
                    else
                    {
                        SetIKPositionInAnimator(AvatarIKGoal.LeftHand, m_CollisionPoint);
                    }
                }
                if (!m_IKForLeftHandOnly)
                {
                    if (m_IsIKForBallTransform)
                    {
                        if (m_ChangeCollisionPoint)
                        {
                            SetIKPositionInAnimator(AvatarIKGoal.RightHand, m_CollisionPointInMissCatch);
                        }
                        else
                        {
                            SetIKPositionInAnimator(AvatarIKGoal.RightHand, BallTransformRef.transform.position);
                        }
                    }
                    else
                    {
                        SetIKPositionInAnimator(AvatarIKGoal.RightHand, m_CollisionPoint);
                    }
                }
                // Only the look-at position is set for hand IK. The look-at weight is set solely
                // in the head IK branch.
                SetLookAtPositionInAnimator(BallTransformRef.transform.position);
            }
            if (isHeadIKActive)
            {
                SetLookAtWeightInAnimator(1f, 0.1f, 0.6f, 1f, 0.5f);
                SetLookAtPositionInAnimator(BallTransformRef.transform.position);
            }
        }

    }

    #endregion

    #region Animation Parameters Related Functions

    public void ActivateHeadIK()
    {
         isHeadIKActive = true;
    }

    /// <summary>
    /// Both hands are enabled after WaitTime. m_IsIKForBallTransform is left as it was, so the goal
    /// source is whatever was last chosen.
    /// </summary>
    public void ActivateIKAfterThisTime(float WaitTime,float a_lerpTime,float a_ReverseLerpTime)
    {
        ResetIKParameters();
        m_IKForRightHandOnly = false;
        m_IKForLeftHandOnly = false;
        m_LerpTime = a_lerpTime;
		m_ReverseLerpTime = a_ReverseLerpTime;
        Invoke("InvokeActivateIKWithoutParameters", WaitTime);
    }

    /// <summary>
    /// Both hands reach for the given collision point, not the ball, after WaitTime.
    /// </summary>
    public void ActivateIKAfterThisTimeForCatch(float WaitTime,float a_lerpTime,float a_ReverseLerpTime, Vector3 a_CollisionPoint)
    {
        ResetIKParameters();
        m_IKForRightHandOnly = false;
        m_IKForLeftHandOnly = false;
        m_IsIKForBallTransform = false;
        m_LerpTime = a_lerpTime;
        m_ReverseLerpTime = a_ReverseLerpTime;
        m_CollisionPoint = a_CollisionPoint;

        Invoke("InvokeActivateIKWithoutParameters", WaitTime);
    }

    /// <summary>
    /// Right hand only, aimed at m_CollisionPoint, after WaitTime.
    /// </summary>
    public void ActivateIKAfterThisTimeForRightHand(float WaitTime,float a_lerpTime,float a_ReverseLerpTime)
    {
        ResetIKParameters();
        m_IKForLeftHandOnly = false;
        m_IsIKForBallTransform = false;
        m_IKForRightHandOnly = true;
        m_LerpTime = a_lerpTime;
        m_ReverseLerpTime = a_ReverseLerpTime;
        Invoke("InvokeActivateIKWithoutParameters", WaitTime);
    }

    /// <summary>
    /// Left hand only, aimed at m_CollisionPoint, after WaitTime.
    /// </summary>
    public void ActivateIKAfterThisTimeForLeftHand(float WaitTime,float a_lerpTime,float a_ReverseLerpTime)
    {
        ResetIKParameters();
        m_IKForRightHandOnly = false;
        m_IKForLeftHandOnly = true;
        m_IsIKForBallTransform = false;
        m_LerpTime = a_lerpTime;
        m_ReverseLerpTime = a_ReverseLerpTime;
        Invoke("InvokeActivateIKWithoutParameters", WaitTime);
    }

    /// <summary>
    /// Starts the ramp at once. The hand and ball-tracking flags keep their earlier values.
    /// </summary>
    public void ActivateIK(float a_lerpTime,float a_ReverseLerpTime)
    {
        ResetIKParameters();
		m_LerpTime = a_lerpTime;
		m_ReverseLerpTime = a_ReverseLerpTime;
        ikActive = true;
      
    }

    private void InvokeActivateIKWithoutParameters()
    {
        ikActive = true;
    }

    /// <summary>
    /// Restarts the ramp from weight 0 and drops the frozen miss point. It does not change
    /// ikActive, so an active ramp simply starts over.
    /// </summary>
    private void ResetIKParameters()
    {
        m_TimerForLerp = 0f;
        m_TimerForReverseLerp = 0f;
        rightHandWeightPosition = 0f;
        m_ChangeCollisionPoint = false;
    }

    #endregion

    #region override game functions

    /// <summary>
    /// The animator is fetched before the controller is created and assigned. Attributes come from
    /// the player profile, and attempt triggers start disabled.
    /// </summary>
    protected  override void OnStart()
    {
		base.OnStart();
		
        m_Transform = transform;

        #region Set Animator
        if (Animator == null)
        {
            Animator = base.GetComponent<Animator>();
            
        }
        #endregion

        m_currentHash = -1;

        CreateControllerAndAvatar();

        SetFielderAttributes();
        DisableAllAttemptTriggers();

    }

    void SetFielderAttributes()
    {
        // Running speed goes through the game module's normalisation. The other stats are stored
        // raw.
        SetFielderRunningSpeed(IGPlayer.PlayerFielding.RunningSpeed);
        m_Dexterity = IGPlayer.PlayerFielding.Dexterity;
        m_CatchProbability = IGPlayer.PlayerFielding.Catching;
        m_Throwing = IGPlayer.PlayerFielding.Throwing;
    }


    void SetFielderRunningSpeed(float speed)
    {
        m_RunningSpeed = CGameModuleHandler.Instance.GetNormalisedFielderRunningSpeed(speed);
    }
  
    /// <summary>
    /// Finds the avatar controller by tag. The "_AI" controller loads when the user is batting, the
    /// other one when not. Instantiating gives each fielder its own controller copy.
    /// </summary>
    void CreateControllerAndAvatar()
    {

        AvatarController = GameObject.FindGameObjectWithTag("AvatarController").GetComponent<CAvatarController>();


        if (CTossPage.instance.m_isUserBatting)
            m_FielderRunTimeAnimController = (RuntimeAnimatorController)Instantiate(Resources.Load("AnimationController/FielderAnimationController_AI"));
        else
            m_FielderRunTimeAnimController = (RuntimeAnimatorController)Instantiate(Resources.Load("AnimationController/FielderAnimationController"));

        SetRuntimeAnimator(m_FielderRunTimeAnimController);
    }

    #endregion  //end of override functions

    #region FIELDER POSITIONING

    /// <summary>
    /// Moves straight toward the collision point and stops short by the catch offset's ground
    /// length. Example: fielder at origin, point (10,0,0), offset length 1.5 gives (8.5,0,0). An
    /// offset longer than the distance moves the fielder away instead.
    /// </summary>
    public void SetFielderPositionAsPerAnimationForThrowBackNew(Vector3 collisionPoint, Vector3 catchPos)
    {
        Vector3 requiredPosition = collisionPoint - transform.position;
        requiredPosition.y = 0;
        catchPos.y = 0;
        float requiredCatchDistance = requiredPosition.magnitude - catchPos.magnitude;
        Vector3 newFielderPosition = transform.position + requiredPosition.normalized * requiredCatchDistance;
        StartCoroutine(TransformToNewPosition(transform.position, newFielderPosition));
        StartCoroutine(RotateToNew(collisionPoint, CFieldingSetting.m_UniformPickAnimationTime));
    }

    public void AnimEventStartCoroutine()
    {

    }

    /// <summary>
    /// x moves |catchPos.x| further from x = 0 on the collision point's side. Example: 5 with -0.4
    /// or 0.4 gives 5.4, and -5 gives -5.4. z becomes collision z minus catch z, and height is
    /// kept.
    /// </summary>
    public void SetFielderPositionAsPerAnimationForunderArmThrow(Vector3 collisionPoint, Vector3 catchPos)
    {
        m_CollisionPoint = collisionPoint;
        Vector3 newFielderPosition = Vector3.zero;
        Vector3 requiredPosition = collisionPoint - transform.position;
        requiredPosition.y = 0;

            if (collisionPoint.x > 0f)
            {
                if (catchPos.x < 0f)
                    newFielderPosition.x = collisionPoint.x - catchPos.x;
                else
                    newFielderPosition.x = collisionPoint.x + catchPos.x;
            }
            else
            {
                if (catchPos.x < 0f)
                    newFielderPosition.x = collisionPoint.x + catchPos.x;
                else
                    newFielderPosition.x = collisionPoint.x - catchPos.x;
            }

        newFielderPosition.z = collisionPoint.z - catchPos.z;
        newFielderPosition.y = m_Transform.position.y;
        StartCoroutine(TransformToNewPosition(transform.position, newFielderPosition));
        StartCoroutine(RotateToNew(collisionPoint, CFieldingSetting.m_UniformPickAnimationTime));
    }

    /// <summary>
    /// Only turns the fielder's yaw toward the live ball. The position is not changed.
    /// </summary>
    public void SetFielderPositionAsPerAnimationForIdleTime(Vector3 collisionPoint, Vector3 offset)
    {
        Vector3 collisionPointForRotation = collisionPoint;
        collisionPoint.y = 0;
        
        collisionPointForRotation.y = 0;

        Vector3 lookVector = Quaternion.LookRotation(BallTransformRef.position - transform.position).eulerAngles;
        lookVector.x = 0;
        lookVector.z = 0;
        transform.rotation = Quaternion.Euler(lookVector);

    }

    /// <summary>
    /// Places the fielder on the line from the striker's crease through the collision point, offset
    /// length beyond it at ground level. Example: crease at origin, point (0,0,30), offset length 1
    /// gives (0,0,31).
    /// </summary>
    public void SetFielderPositionAsPerAnimationForCatch(Vector3 collisionPoint, Vector3 offset)
    {
        Vector3 requiredPosition = collisionPoint - CGameSettings.m_StrikerEndCreasePosition;
        requiredPosition.y = 0;
        requiredPosition.Normalize();
        offset.y = 0;
        collisionPoint.y = 0;

        Vector3 newFielderPosition = collisionPoint + requiredPosition * offset.magnitude;
        StartCoroutine(TransformToNewPosition(transform.position, newFielderPosition));
        StartCoroutine(RotateToNew(collisionPoint, CFieldingSetting.m_UniformPickAnimationTime));
    }

    /// <summary>
    /// Same approach rule as SetFielderPositionAsPerAnimation: stop the offset's ground length
    /// short of the collision point.
    /// </summary>
    public void SetFielderPositionAsPerAnimationForBouncedBall(Vector3 collisionPoint, Vector3 offset)
    {
        Vector3 requiredPosition = collisionPoint - transform.position;
        requiredPosition.y = 0;
        offset.y = 0;
        float requiredCatchDistance = requiredPosition.magnitude - offset.magnitude;
        Vector3 newFielderPosition = transform.position + requiredPosition.normalized * requiredCatchDistance;
        StartCoroutine(TransformToNewPosition(transform.position, newFielderPosition));
        StartCoroutine(RotateToNew(collisionPoint, CFieldingSetting.m_UniformPickAnimationTime));
    }

    /// <summary>
    /// Moves toward the collision point and stops catchPos's ground length short of it, while
    /// turning to face it over the same time.
    /// </summary>
    public void SetFielderPositionAsPerAnimation(Vector3 collisionPoint, Vector3 catchPos)
    {
        Vector3 requiredPosition = collisionPoint - transform.position;
        requiredPosition.y = 0;
        catchPos.y = 0;
        float requiredCatchDistance = requiredPosition.magnitude - catchPos.magnitude;
        Vector3 newFielderPosition = transform.position + requiredPosition.normalized * requiredCatchDistance;
        StartCoroutine(TransformToNewPosition(transform.position, newFielderPosition));
        StartCoroutine(RotateToNew(collisionPoint, CFieldingSetting.m_UniformPickAnimationTime));
    }

    /// <summary>
    /// Starts one frame late. The timer then advances by Time.fixedDeltaTime once per rendered
    /// frame, and the loop ends with an exact snap to the target. Coroutines started by an earlier
    /// call are not stopped, so overlapping calls both write the position.
    /// </summary>
    IEnumerator TransformToNewPosition(Vector3 startPos, Vector3 targetPos)
    {
        yield return 0;
        float timer = 0.0f;
        while (timer <= CFieldingSetting.m_UniformPickAnimationTime)
        {
            if (Time.timeScale == 0)
            {
                yield return new WaitForFixedUpdate();
            }
            transform.position = Vector3.Lerp(startPos, targetPos, timer / CFieldingSetting.m_UniformPickAnimationTime);
            yield return 0;
            timer += Time.fixedDeltaTime;
        }
        transform.position = targetPos;
    }

    #endregion

	#region FIELDER BALL INTERACTION 

    /// <summary>
    /// Must run before any IK or catch event, which read the ball transform and catch decision
    /// stored here.
    /// </summary>
    public void SetFieldingAIDataAndBallTransform(CFieldingAIData a_FieldingAIData, Transform a_BallTransform)
    {
        m_FieldingAIData = a_FieldingAIData;
        BallTransformRef = a_BallTransform;
        m_CollisionPoint = m_FieldingAIData.CollisionPoint;
        m_IsGonnaCatchAfterProbability = a_FieldingAIData.IsGonnaCatchAfterProbability;
    }

    #endregion

    #region IK functions

    /// <summary>
    /// Starts the ramp at once with the goals following the ball. The hand flags are left as they
    /// were.
    /// </summary>
    internal void ActivateIKAfterThisTimeForRightHandAndBallTransform(float waitTime, float a_lerpTime, float a_ReverseLerpTime)
    {
        ResetIKParameters();
        m_IsIKForBallTransform = true;
        m_LerpTime = a_lerpTime;
        m_ReverseLerpTime = a_ReverseLerpTime;
        ikActive = true;
    }

    /// <summary>
    /// Animation event. Right hand only follows the ball, with a fast 0.18 s rise and 0.1 s fall.
    /// </summary>
    private void AnimEventActivateIKForballTransform()
    {
        ResetIKParameters();

        m_IsIKForBallTransform = true;
        m_IKForRightHandOnly = true;
        m_IKForLeftHandOnly = false;
        m_LerpTime = 0.18f;
        m_ReverseLerpTime = 0.1f;
        ikActive = true;
    }

    private void AnimEventPrintWeight()
    {
    }
    #endregion

    #region Fielder Animator parameters
    /// <summary>
    /// The name is kept so the throw event can later clear this exact parameter.
    /// </summary>
    public void SetAnimBoolParameter(string paraname, bool value)
    {
        m_CurrentBoolParameter = paraname;
        SetAnimatorParameter(m_CurrentBoolParameter, value);
    }

    public void ResetAnimBoolParameter()
    {
        // A null or empty name means nothing was set, so no parameter is cleared.
        if (m_CurrentBoolParameter != null && m_CurrentBoolParameter != string.Empty)
        {
            SetAnimatorParameter(m_CurrentBoolParameter, false);
        }
    }

    /// <summary>
    /// Plays the appeal state by hash after the delay, going through this class's trigger-clearing
    /// PlayAnimationInAnimator.
    /// </summary>
    public void PlayAppealAnimationAfterTime(float a_WaitTime)
    {
        Invoke("InvokePlayAppealAnimation", a_WaitTime);
    }

    private void InvokePlayAppealAnimation()
    {
        PlayAnimationInAnimator(CGameFSM.Instance.AnimationHashIDs.FL_fielder_appeal_op_1_StateHash);
	}

	#endregion

	#region Attempt Region


    /// <summary>
    /// Called by a trigger. The side is acted on at the next game update while attempts are
    /// enabled.
    /// </summary>
    internal void BallInAttemptRegion(CFielderTrigger.eSide m_Side)
    {
        m_attemptSide = m_Side;
    }

    /// <summary>
    /// Plays the attempt clip for the recorded side, then disables everything, so each enabling
    /// yields at most one attempt. None does nothing.
    /// </summary>
    void CheckAttemptTrigger()
    {
        switch (m_attemptSide)
            {
            case CFielderTrigger.eSide.Left:
                PlayAnimationInAnimator(CGameFSM.Instance.AnimationHashIDs.FL_scatch_attempt_left);
                DisableAllAttemptTriggers();
                break;
            case CFielderTrigger.eSide.Right:
                PlayAnimationInAnimator(CGameFSM.Instance.AnimationHashIDs.FL_scatch_attempt_right);
                DisableAllAttemptTriggers();
                break;
            }
    }

    /// <summary>
    /// Clears the pending side and the gate, and switches off whichever trigger colliders are
    /// assigned.
    /// </summary>
    public void DisableAllAttemptTriggers()
    {
        m_attemptEnabled = false;
        m_attemptSide = CFielderTrigger.eSide.None;

        if (m_RightTrigger != null)
            m_RightTrigger.DisableCollider();

        if (m_LeftTrigger != null)
            m_LeftTrigger.DisableCollider();
    }

    /// <summary>
    /// Only switches the colliders on. m_attemptEnabled is set separately by
    /// EnableTestingForAttempts.
    /// </summary>
    public void EnableAllAttemptTriggers()
    {
        if (m_RightTrigger != null)
            m_RightTrigger.EnableCollider();

        if (m_LeftTrigger != null)
            m_LeftTrigger.EnableCollider();
    }

    public void EnableTestingForAttempts()
    {
        m_attemptEnabled = true;
    }

    #endregion
	/// <summary>
	/// Animation event at the end of the entry clip. It waits for the end of the frame before
	/// acting.
	/// </summary>
	internal void AnimEventFielderGameEntry()
    {
		StartCoroutine(BatsmanEntryCompleted());
	}
	IEnumerator BatsmanEntryCompleted()
	{
		yield return new WaitForEndOfFrame ();
		int bowlingIndex = PlayerPrefs.GetInt ("rms_ftue_bowling", 0);
		// If the skip button was pressed, nothing further happens here.
		if (!CGameFSM.Instance.SkipButtonPress)
		{
			CGameFSM.Instance.RemoveSkipPage ();

			// On the first entry the bowling tutorial page is shown and the saved flag is set to
			// 1, so it is not shown again. A navigation event is posted that depends on the game
			// mode.
			if(bowlingIndex == 0)
			{
				CObjectBehaviourSingleton<CUIManager>.Instance.AddPage (CUIPage.EUIPageId.FTUE_BOWLING, null);
				PlayerPrefs.SetInt ("rms_ftue_bowling", 1);
				if (CGameFSM.Instance.CurrentGameMode == CGameFSM.EGameMode.WorldTour)
				{
					IXVANIAEventPost.Instance.PostNavigationAction ("FTUE", "UAE_bowling", "1_bowling_screen", string.Empty);
				}
				else
				{
					IXVANIAEventPost.Instance.PostNavigationAction ("FTUE", "quickmatch_bowling", "1_bowling_screen", string.Empty);
				}
				
				// Once both tutorial flags are saved as 1, the tutorial is marked complete in the
				// manager and the user profile, and the profile is pushed to storage.
				if(PlayerPrefs.GetInt ("rms_ftue_batting",0) == 1 && PlayerPrefs.GetInt ("rms_ftue_bowling",0) == 1)
				{
					CGameFSM.Instance.FTUEManager.SetStatus(CFTUEManager.eFTUEStatus.Complete);
					CGameFSM.Instance.FTUEManager.SetState(CFTUEManager.eFTUEState.Complete);
					CGameFSM.Instance.FTUEManager.SetStateStatus(CFTUEManager.eFTUEStateStatus.Complete);
					CUserProfileRC.Instance.RCProfileData.SetFTUEStatus(CFTUEManager.eFTUEStatus.Complete);
					StorageManager.Instance.UpdateGameCollection(LoadUpdateNetworkCall.UpdateUserProfileForRC,true);
					CUserProfileRC.Instance.SetFTUEStatus(CFTUEManager.eFTUEStatus.Complete,true);
				}
			}
			else
			{
				// After the tutorial has been seen, the game starts straight away.
				CGameFSM.Instance.GamePlayStartHandler ();
			}
			
		}
	}

	/// <summary>
	/// Animation event. It reports the end of the cup ceremony unless the skip button was pressed.
	/// </summary>
	internal void AnimEventFielderCupCeremonyCompleted()
	{
		DebugUtils.Log("Fielder Cup Ceremony Completed ",0,DebugCategory.ALL);
        if (!CGameFSM.Instance.SkipButtonPress)
        {
            CGameFSM.Instance.FielderCupCeremonyCompleted();
        }
    }
}
