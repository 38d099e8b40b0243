/*
 * Drives a fielder from the moment the ball reaches him until he either throws it or stands idle.
 * OnEnter takes the fielder from the shared fielding AI data. It chooses an underarm, throw-back,
 * bounced-catch or ground-pick animation from the ground distance and signed angle to the throw
 * target. It then places the fielder so the animation's catch frame meets the ball, and arms hand
 * IK. Underarm picks continue in a coroutine that either throws or goes idle and starts a 1.5
 * second countdown. GameUpdate then hands over to the game reset when the countdown ends, or
 * throws if the batsman starts running first.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LORROTEC;
public class CFielderThrowingState : CFieldingState {
	private CFieldingAIData m_FieldingAIData 						=	null;
	private CFielder newFielder 									= 	null;
	private CFielder secondNearestFielder 							= 	null;
	/// <summary>
	/// Position reported for the catch frame of the chosen animation; the positioning calls combine
	/// it with the collision point to place the fielder.
	/// </summary>
	private Vector3 m_CatchPositionInAnimation						=	Vector3.zero;
	private bool m_IsPreviousMissCatchState 						=	false;
	/// <summary>
	/// Passed to every IK activation in this state; ResetThrowingParameters sets it to 0.2 on both
	/// enter and exit.
	/// </summary>
	private float	m_ReverseLerpTime								=	0f;
	private List<int> FielderIDs 									= 	null;
	/// <summary>
	/// Signed angle from the fielder to the throw target; the branches read 0 to 90 as front right,
	/// 90 to 180 as back right, -90 to 0 as front left and anything else as back left.
	/// </summary>
	private float m_AngleBetweenThrowTarget							=	0f;
	/// <summary>
	/// Set by StartResetGameTimer after an underarm pick-to-idle, cleared by StopResetGameTimer;
	/// GameUpdate counts m_ResetGameTimer down only while this is true.
	/// </summary>
	private bool m_StartResetGameTimer								=	false;
	private float m_ResetGameTimer									=	0f;
	public CFielderThrowingState(){}
	public override void Initialize () {
		m_stateEvent 	= 	StateEvents.FielderThrowingState;
		base.Initialize ();
	}
	public override void OnEnter () {
		base.OnEnter ();
		m_FieldingAIData								=	CGameFSM.ModuleHandler.GetFieldingAIData();
		ResetThrowingParameters ();
		// A one-element list, because the animation helpers take a list of fielder IDs.
		FielderIDs 										= 	new List<int>();
		FielderIDs.Add(m_FieldingAIData.FielderID);
		newFielder										=	CFieldingFSM.Instance.ListOfFielder[m_FieldingAIData.FielderID];
		CGameFSM.Instance.setThrowPosition(newFielder);
		// Clears any countdown left from an earlier entry, so GameUpdate cannot reset the game or
		// force a throw during this pick.
		StopResetGameTimer();
		// CHECKING IF BALL IS MISSCAUGHT.
		if(CGameFSM.ModuleHandler.GetPreviousFieldingState().m_stateEvent == CFieldingState.StateEvents.FielderMissCatchState) {
			// After a miss catch the ball is treated as lying at height 0.2, so the pick is
			// planned at ground level.
			m_FieldingAIData.CollisionPoint 				= 	new Vector3(m_FieldingAIData.CollisionPoint.x, 0.2f, m_FieldingAIData.CollisionPoint.z);
			m_IsPreviousMissCatchState 						= 	true;
		}
		else {
			m_IsPreviousMissCatchState 						= 	false;
		}
		// NOW WE WILL CHECK WHETHER BALL IS IN REACH OF FIELDER OR NOT.
		// IF NO THEN ONLY PLAY PICK ANIMATION ON THE GROUND ELSE PLAY THROW ANIMATION NEAR THE GROUND
		// FIRST DETERMINING THE ANGLE
		Vector3 _ThrowObjectPosition									=	GameFSM.getThrowTargetTransform().position;
		m_AngleBetweenThrowTarget										=	newFielder.GiveMeAngleWithDirection(_ThrowObjectPosition);
		Vector3 _ThrowObjectDirection 									=	_ThrowObjectPosition - m_FieldingAIData.CollisionPoint;
		// Height is dropped so only ground distance decides the throw type; e.g. target (10,0,10)
		// and collision point (0,0.5,0) give about 14.1, which is within 15 and selects the
		// underarm throw.
		_ThrowObjectDirection.y 										= 	0f;
		float _ThrowObjectDistance										= 	_ThrowObjectDirection.magnitude;
		// UNDER ARM TYPE THROW
		if(_ThrowObjectDistance <= 15.0f && !m_IsPreviousMissCatchState) {
			m_CatchPositionInAnimation 									= 	CGameFSM.ModuleHandler.GetCatchFramePosition(CAnimationEnums.FielderAnimation.fielder_underarm_throw_pick);
			if((m_AngleBetweenThrowTarget >= 0f) && (m_AngleBetweenThrowTarget <= 90f)) {
				GameFSM.PlayFielderAnimationInAnimator(GameFSM.AnimationHashIDs.FL_sfielder_underarm_throw_pick_right, FielderIDs);
				newFielder.SetFielderPositionAsPerAnimationForunderArmThrow(m_FieldingAIData.CollisionPoint, m_CatchPositionInAnimation);
				// Right-side picks arm left-hand IK and left-side picks arm right-hand IK.
				ActivateIKForleftHand();
			}
			else if((m_AngleBetweenThrowTarget > 90f) && (m_AngleBetweenThrowTarget <= 180f)) {
				GameFSM.PlayFielderAnimationInAnimator(GameFSM.AnimationHashIDs.FL_sfielder_underarm_throw_back_pick_right, FielderIDs);
				newFielder.SetFielderPositionAsPerAnimationForunderArmThrow(m_FieldingAIData.CollisionPoint, m_CatchPositionInAnimation);
				ActivateIKForleftHand();
			}
			else if((m_AngleBetweenThrowTarget >= -90f) && (m_AngleBetweenThrowTarget < 0f)) {
				GameFSM.PlayFielderAnimationInAnimator(GameFSM.AnimationHashIDs.FL_sfielder_underarm_throw_pick_left, FielderIDs);
				newFielder.SetFielderPositionAsPerAnimationForunderArmThrow(m_FieldingAIData.CollisionPoint, m_CatchPositionInAnimation);
				ActivateIKForRightHand();
			}
			else {
				// Covers angles below -90 and any value outside the three ranges above.
				GameFSM.PlayFielderAnimationInAnimator(GameFSM.AnimationHashIDs.FL_sfielder_underarm_throw_back_pick_left, FielderIDs);
				newFielder.SetFielderPositionAsPerAnimationForunderArmThrow(m_FieldingAIData.CollisionPoint, m_CatchPositionInAnimation);
				ActivateIKForRightHand();
			}
			float _CatchWaitFrame										=	CGameFSM.ModuleHandler.GetCatchFrame(CAnimationEnums.FielderAnimation.fielder_underarm_throw_pick);
			// Converts the catch frame to seconds; e.g. frame 12 at 30 frames per second waits 0.4
			// seconds before the follow-up animation starts.
			float _CatchFrame 											=	_CatchWaitFrame / CGameSettings.ANIMATION_FRAME_PER_SECOND;
			StartCoroutine(PlayAnimationAfterUnderarmPick(_CatchFrame));
		}
		// IF ANGLE IS BACK THEN PLAY THROW BACK ANIMATION 
		else if((m_AngleBetweenThrowTarget > 90f && m_AngleBetweenThrowTarget <= 180f) || (m_AngleBetweenThrowTarget < -90f && m_AngleBetweenThrowTarget >= -180f)) {
			// Reached when the target is farther than 15 or the ball was miss-caught, with the
			// target behind the fielder; a miss catch uses the pick-front-throw-back clip plus its
			// animator bool instead of a positioned pick.
			if(m_IsPreviousMissCatchState) {
				GameFSM.PlayFielderAnimation(CAnimationEnums.FielderAnimation.fielder_pick_front_throw_back, FielderIDs);
				newFielder.SetAnimBoolParameter("pick_front_throw_back",true);
				ActivateIKForRightHand();
			}
			else {
				m_CatchPositionInAnimation 									= 	CGameFSM.ModuleHandler.GetCatchFramePosition(CAnimationEnums.FielderAnimation.fielder_throw_back_2_pick);
				GameFSM.PlayFielderAnimationInAnimator(GameFSM.AnimationHashIDs.FL_sfielder_throw_back_2_pick, FielderIDs);
				newFielder.SetFielderPositionAsPerAnimationForThrowBackNew(m_FieldingAIData.CollisionPoint, m_CatchPositionInAnimation);
				ActivateIKForRightHand();
			}
		}
		// IF ANGLE IS FRONT THEN PLAY REGULAR THROW ANIMATION
		else {
			if(m_IsPreviousMissCatchState) {
				GameFSM.PlayFielderAnimation(CAnimationEnums.FielderAnimation.fielder_pick_front_throw, FielderIDs);
				newFielder.SetAnimBoolParameter("pick_front_throw",true);
				// The miss-catch front pick arms right-hand and ball IK with its own 0.4 and 0.3
				// timings rather than the shared helpers.
				newFielder.ActivateIKAfterThisTimeForRightHandAndBallTransform(0.4f, 0.3f, m_ReverseLerpTime);
			}
			else {
				// HANDLING CATCH INT HE AIR
				if(m_FieldingAIData.CollisionPoint.y > CFieldingSetting.m_HeightCutOffForBall) {
					m_CatchPositionInAnimation 						= 	CGameFSM.ModuleHandler.GetCatchFramePosition(CAnimationEnums.FielderAnimation.fielder_bounce_catch_middle);
					DebugUtils.Log("Collision Point ********** Towards the ball bounced catch***"+m_FieldingAIData.CollisionPoint,0,DebugCategory.ALL);
					GameFSM.PlayFielderAnimationInAnimator(GameFSM.AnimationHashIDs.FL_sfielder_bounce_catch_middle, FielderIDs);
					newFielder.SetFielderPositionAsPerAnimationForBouncedBall(m_FieldingAIData.CollisionPoint, m_CatchPositionInAnimation);
					ActivateIKForBouncedBall();
				}
				// HANLDING NORMAL PICK AT GROUND
				else {
					m_CatchPositionInAnimation 										= 	CGameFSM.ModuleHandler.GetCatchFramePosition(CAnimationEnums.FielderAnimation.fielder_pick_3);
					GameFSM.PlayFielderAnimationInAnimator(GameFSM.AnimationHashIDs.FL_sfielder_pick_3, FielderIDs);
					newFielder.SetFielderPositionAsPerAnimation(m_FieldingAIData.CollisionPoint, m_CatchPositionInAnimation);
					ActivateIK();
				}
			}
		}
		// Clearing the flag first means the second nearest fielder is stopped only once; he is
		// turned toward the collision point and given a slow-down run.
		if(CFieldingSetting.m_ISSecondNearestFielderRunning) {
			CFieldingSetting.m_ISSecondNearestFielderRunning			=	false;
			StopSecondNearestFielder ();
		}
	}
	public override void GameUpdate (float a_fDeltaTime) {
		base.GameUpdate (a_fDeltaTime);
		if(m_StartResetGameTimer) {
			// Counts down with Time.deltaTime, not with the passed a_fDeltaTime.
			m_ResetGameTimer 											-= Time.deltaTime;
			// Expiry is checked before the running test, so when both hold on the same tick the
			// reset wins.
			if(m_ResetGameTimer <= 0f) {
				ResetGameAfterWaitTimeOver();
				StopResetGameTimer();
			}
			else if(CGameSettings.m_bBatsmanRunningStarted) {
				ThrowBallIfPlayerStartsRunningInWaitTime();
				StopResetGameTimer();
			}
		}
	}
	private void ActivateIKForBouncedBall() {
		newFielder.ActivateIKAfterThisTimeForCatch(0.4f, 0.1f, m_ReverseLerpTime,m_FieldingAIData.CollisionPoint);
	}
	private void ActivateIK() {
		newFielder.ActivateIKAfterThisTime(0.4f, 0.1f, m_ReverseLerpTime);
	}
	private void ActivateIKForRightHand() {
		newFielder.ActivateIKAfterThisTimeForRightHand(0.2f, 0.3f, m_ReverseLerpTime);
	}
	private void ActivateIKForleftHand() {
		newFielder.ActivateIKAfterThisTimeForLeftHand(0.3f, 0.1f, m_ReverseLerpTime);
	}
	private void ResetThrowingParameters() {
		m_ReverseLerpTime												=	0.2f;
		m_AngleBetweenThrowTarget										=	0f;
		m_ResetGameTimer												=	0f;
	}
	private void StopSecondNearestFielder() {
		// Uses the entry at position 0 of NearestFieldersList, parsed from its text as a fielder
		// index; int.Parse throws if that text is not a number.
		int _fielderIndex												= 	int.Parse(m_FieldingAIData.NearestFieldersList.GetByIndex(0).ToString());
		secondNearestFielder 											= 	CFieldingFSM.Instance.ListOfFielder[_fielderIndex];
		secondNearestFielder.LootAtCollisionPoint(m_FieldingAIData.CollisionPoint);
		secondNearestFielder.PlayAnimation(CAnimationEnums.FielderAnimation.fielder_run_slow_down);
	}
	public override void OnExit () {
		if(FielderIDs != null) {
			FielderIDs.Clear();
		}
		FielderIDs														=	null;
		ResetThrowingParameters ();
		base.OnExit ();
	}
	IEnumerator PlayAnimationAfterUnderarmPick(float a_WaitTime) {
		yield return new WaitForSeconds (a_WaitTime);
		// After the catch-frame wait, an angle of 0 to 180 uses the right-side clips and
		// everything else the left. A running batsman gets an immediate underarm throw; otherwise
		// the fielder returns to idle and the 1.5 second countdown starts.
		if((m_AngleBetweenThrowTarget >= 0f) && (m_AngleBetweenThrowTarget <= 180f)) {
			if(CGameSettings.m_bBatsmanRunningStarted) {
				newFielder.PlayAnimation(CAnimationEnums.FielderAnimation.fielder_underarm_throw_right);
			}
			else {
				newFielder.PlayAnimation(CAnimationEnums.FielderAnimation.fielder_underarm_throw_pick_right_to_idle);
				StartResetGameTimer();
			}
		}
		else {
			if(CGameSettings.m_bBatsmanRunningStarted) {
				newFielder.PlayAnimation(CAnimationEnums.FielderAnimation.fielder_underarm_throw_left);
			}
			else {
				newFielder.PlayAnimation(CAnimationEnums.FielderAnimation.fielder_underarm_throw_pick_left_to_idle);
				StartResetGameTimer();
			}
		}
	}
	private void ResetGameAfterWaitTimeOver() {
		DebugUtils.Log("----------------12",(int)LogLevel.ERROR,DebugCategory.ALL);
		CGameModuleHandler.Instance.SetGameReadyForReset(false);
	}
	private void StartResetGameTimer() {
		m_StartResetGameTimer											=	true;
		// 1.5 seconds in which a batsman starting to run still triggers a throw before the reset.
		m_ResetGameTimer												=	1.5f;
	}
	private void StopResetGameTimer() {
		m_StartResetGameTimer											=	false;
		m_ResetGameTimer												=	0f;
	}
	private void ThrowBallIfPlayerStartsRunningInWaitTime() {
		// The ball is put into the fielder's hand transform before the throw animation; the
		// back-or-front choice repeats the angle test OnEnter uses.
		CObjectBehaviourSingleton<CBallModuleHandler>.Instance.ChangeStateTo (CBallState.StateEvents.FielderInHand, newFielder.m_FielderHandTransform);
		if((m_AngleBetweenThrowTarget > 90f && m_AngleBetweenThrowTarget <= 180f) || (m_AngleBetweenThrowTarget < -90f && m_AngleBetweenThrowTarget >= -180f)) {
			GameFSM.PlayFielderAnimation(CAnimationEnums.FielderAnimation.fielder_pick_front_throw_back, FielderIDs);
		}
		else {
			GameFSM.PlayFielderAnimation(CAnimationEnums.FielderAnimation.fielder_pick_front_throw, FielderIDs);
		}
	}
}
