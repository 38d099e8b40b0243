/*
 * Runs a catch. On entry it reads the AI data, picks the named fielder, re-enables ball physics
 * and starts the catch animation. For a straight-in-hand catch the animation is delayed so the
 * pick ends at the collision time; otherwise it plays at once. If the bounce-ball state left a
 * second fielder running, he is slowed down. After entry, each fixed update checks the ball's
 * ground distance against the boundary and, the first time it is reached, scores runs and shows
 * the score HUD 0.2 s later. OnExit stops that check and clears the id list.
 */
using System.Collections.Generic;
using UnityEngine;

	public class CFielderCatchingState : CFieldingState
	{
		#region VARIABLE_DECLARATIONS
		private LORROTEC.CFieldingAIData m_FieldingAIData = null;
        private	CFielder newFielder = null;
        private	List<int> FielderIDs;
        private float m_LerpTime;
        /// <summary>
        /// The same reverse lerp time feeds both the catch IK call and ActivateIK.
        /// </summary>
        private float m_ReverseLerpTime = 0.1f;
		private Transform m_BallTransform = null;
        private float timeToWait = 0;
        private Vector3 m_CatchPos = Vector3.zero;
	    private CFielder secondNearestFielder = null;
	    private bool startFixedupdate = false;
	    private bool m_IsRunsCalculated = false;

        #endregion
        public override void Initialize()
        {
            base.Initialize();
			m_stateEvent =  CFieldingState.StateEvents.FielderCatchingState;
        }
		
		public override void OnEnter()
        {
		   DebugUtils.Log("CFielderCatchingState OnEnter");
            base.OnEnter();
            m_FieldingAIData = CGameFSM.ModuleHandler.GetFieldingAIData();
			m_BallTransform = CObjectBehaviourSingleton<CBallModuleHandler>.Instance.Ball.m_transform;
            SelectAndSetFielderParameters();
			CBall l_Ball = CObjectBehaviourSingleton<CBallModuleHandler>.Instance.Ball;
			// The ball is made non-kinematic with its collider on, so physics drives it again from
			// here on.
			l_Ball.m_rigidBody.isKinematic = false;
			l_Ball.m_collider.enabled = true;
            if (m_FieldingAIData.StraightInHand)
            {
                // This relies on m_CatchPos, which SelectAndSetFielderParameters must already have
                // filled in from the catch animation's frame.
                newFielder.SetFielderPositionAsPerAnimationForCatch(m_FieldingAIData.CollisionPoint, m_CatchPos);
                // Example: a collision at 1.2 s with a 0.5 s pick time waits 0.7 s. A collision at
                // 0.3 s gives −0.2, which is clamped to 0, so the animation starts immediately.
                timeToWait = m_FieldingAIData.CollisionTime - CFieldingSetting.m_UniformPickAnimationTime;
                if(timeToWait < 0)
                {
                    timeToWait = 0f;
                }
                // Invoke looks the method up by its name string, so renaming
                // InvokeStartCatchAnimation breaks this call with no compile error.
                Invoke("InvokeStartCatchAnimation", timeToWait);
            }
            else
            {
				InvokeStartCatchAnimation();
			}
            if (CFieldingSetting.m_ISSecondNearestFielderRunning)
            {
                // The flag is static and shared, so it is cleared here to stop a later catching
                // state from acting on the same run again.
                CFieldingSetting.m_ISSecondNearestFielderRunning = false;
                StopSecondNearestFielder();
            }
            startFixedupdate = true;
            m_IsRunsCalculated = false;
        }
		public override void FixGameUpdate(float a_fDeltaTime)
        {
            base.FixGameUpdate(a_fDeltaTime);
			// The check stays off until OnEnter has set m_BallTransform, and it is switched off
			// again in OnExit.
			if (startFixedupdate)
            {
				Vector3 l_pos = m_BallTransform.position;
				// Zeroing y measures only horizontal distance from the world origin. A ball at
				// (30, 5, 40) gives 50.
				l_pos.y = 0f;
				float position = l_pos.magnitude;
				// m_IsRunsCalculated limits run scoring to once per entry. The HUD follows 0.2 s
				// after the runs are calculated.
				if (position >=  (CGameSettings.m_BoundaryCheck) && !m_IsRunsCalculated)
				{
					 m_IsRunsCalculated = true;
					 CGameFSM.ModuleHandler.CalculateRunScored(false);
					 Invoke("InvokeCalculateRunScored", 0.2f);
                }
            }
        }

        void ActivateHeadIK()
        {
            newFielder.ActivateHeadIK();
        }
        void InvokeStartCatchAnimation()
        {
            GameFSM.PlayCommentary(CGameSoundManager.CommentaryType.caught);
            newFielder.SetAnimatorSpeed(1.0f);
            GameFSM.PlayFielderAnimationInAnimator(GameFSM.AnimationHashIDs.FL_sfielder_catch_1, FielderIDs);
            // The IK uses the collision point as its target, with 0 and 0.4 as the timing
            // arguments and m_ReverseLerpTime as the reverse lerp.
            newFielder.ActivateIKAfterThisTimeForCatch(0.0f, 0.4f, m_ReverseLerpTime, m_FieldingAIData.CollisionPoint);
        }

        private void ActivateIK()
        {
			// With m_LerpTime at 0.1, the IK lerp runs for 0.05 s.
			newFielder.ActivateIK(m_LerpTime - 0.05f, m_ReverseLerpTime);
        }

       

        void SelectAndSetFielderParameters()
		{
            //Get the fielder data of the selected fielder
            newFielder = CFieldingFSM.Instance.ListOfFielder[m_FieldingAIData.FielderID];
			newFielder.m_amIFieldingTheBall = true;
			newFielder.m_StartPos = newFielder.transform.position;
			//Set all the required Animations
			FielderIDs = new List<int>();
			FielderIDs.Add(m_FieldingAIData.FielderID);

			m_LerpTime = 0.1f;
            //Get what frame IK should be lerped & Lerp to what position. It depends on which catch animation plays
            m_CatchPos = CGameFSM.ModuleHandler.GetCatchFramePosition(CAnimationEnums.FielderAnimation.fielder_catch_1);
            //Manage Head IK
            ActivateHeadIK();
        }

	    void StopSecondNearestFielder()
	    {
	        int secondNearestFieldersFielderId = int.Parse(m_FieldingAIData.NearestFieldersList.GetByIndex(0).ToString());
	        secondNearestFielder = CFieldingFSM.Instance.ListOfFielder[secondNearestFieldersFielderId];
	        secondNearestFielder.LootAtCollisionPoint(m_FieldingAIData.CollisionPoint);
	        secondNearestFielder.PlayAnimation(CAnimationEnums.FielderAnimation.fielder_run_slow_down);
	    }

        void InvokeCalculateRunScored()
        {
                CGameFSM.ModuleHandler.CheckScoreHUDAndShowUmpire();
        }

        public override void OnExit()
        {
            FielderIDs.Clear();
            FielderIDs = null;
            m_BallTransform = null;
            startFixedupdate = false;
            base.OnExit();
        }
    }
