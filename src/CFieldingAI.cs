//-----------------------------------------------------------------
// Doc : Find and make the fielders to execute their idle, run, throw and catch algorithms on the ball.
//-----------------------------------------------------------------

using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LORROTEC;

public class CFieldingAI : CObjectBehaviour
{
	/// <summary>
	/// Snapshot of one fielder taken when a prediction starts. Its index in a_arrFielderAttributes
	/// is the fielder ID used by the candidate dictionary, the boundary search and CFieldingAIData.
	/// </summary>
	public class FielderAttributes
	{
		public Transform m_Transform;
		public float dexterity;
		public float runningspeed;
		public float catchProbability;
		public bool IsCatch;
		public float catchRandomNo;

		public FielderAttributes( Transform a_Transform, float a_dexterity, float a_runningspeed,float a_CatchProbability )
		{
			m_Transform = a_Transform;
			dexterity = a_dexterity;
			runningspeed = a_runningspeed;
			catchProbability = a_CatchProbability;
			// The catch outcome and the number it was tested with are drawn once here, so every
			// catch check in one prediction uses the same IsCatch for this fielder, and the HUD
			// shows the same pair.
			IsCatch = CUtilities.IsProbabilityOfNumberLiesInRange(catchProbability,30,150,out catchRandomNo);
		}
	}
	
	/// <summary>
	/// Entry point for each prediction. It resets state, rebuilds the fielder snapshots and starts
	/// the search only when a shot was hit or the keeper missed; otherwise the completion flag
	/// stays false. On a keeper miss, m_Shot keeps its old value and the search samples the bowling
	/// trajectory instead.
	/// </summary>
	public  void StartAICalculations( CProjectileDataWithDirectionElevation a_shot,float a_AIFIeldingDelay = 0f, bool a_WKMissedBall = false)
	{
		m_WKMissedBall = a_WKMissedBall;

		if (!a_WKMissedBall)
		{
			m_Shot = a_shot;
		}
		
		// Reset must come before the delay is stored and before the search starts, since it clears
		// the simulated clock, the candidates and all outcome flags from the previous run.
		ResetAIParameters();
		m_AIFieldingDelay = a_AIFIeldingDelay;
		CheckTrail();

		if (m_PredictProjectile == null)
		{
			m_PredictProjectile = new CPredictProjectile();
		}

		GetFielderAttributes();
		// Set true again only in FieldingChangeStateToAfterFilderFound, once a result has been
		// handed over.
		CFieldingSetting.m_IsFieldingAiCalculationDone = false;

		if( CGameSettings.m_bIsShotHit )
		{
			StartCoroutine(FindNearestFielder());
		}
		else if (a_WKMissedBall)
		{
			StartCoroutine(FindNearestFielder());
		}

		// Consumed here, so a later call with no fresh hit and no keeper miss runs no search.
		CGameSettings.m_bIsShotHit = false;
	}

	//This function will get all required data of all fielders... position, dexterity, running speed
	void GetFielderAttributes() 
	{
		a_arrFielderAttributes = new List<FielderAttributes>();
		foreach( CFielder fielder in CGameFSM.ModuleHandler.GetFieldersList())
		{
			FielderAttributes attributes = new FielderAttributes( fielder.transform, fielder.m_Dexterity, fielder.m_RunningSpeed, fielder.m_CatchProbability );								
			a_arrFielderAttributes.Add(attributes);
			attributes = null;
		}
	}
	

	/// <summary>
	/// Steps simulated time in Time.fixedDeltaTime increments along the predicted ball path. At
	/// each step it tests every fielder for catch, pick-up, skid or jump-catch reach, and it stops
	/// at the first step where the ball passes the boundary or any fielder qualifies. The loop has
	/// no yield return, so all steps run inside the StartCoroutine call.
	/// </summary>
	IEnumerator FindNearestFielder()
	{
		Vector3 vRelative;
		Vector3 vector3VelocityZero;
		int iFielderInRange = 0;
		isCatchLogicChecked = false;
		CFieldingAIData fieldingData;
		float fTimeAfterTransform = 0;
		float timetransform =0;

		// Seconds since the ball left the bowler's hand. On a keeper miss the bowling trajectory
		// is sampled at this offset plus m_Time, so time 0 of the search is now.
		float totaltime = (Time.timeSinceLevelLoad - CGameSettings.m_TimeBallDetachedFromBowlerHand);

		if (!m_WKMissedBall)
		{
			m_PredictProjectile.SetPredictionParameters(m_Shot);
		}
		while (!m_CanBallBeFielded)
		{ 
			m_vecBallPositionAtT = Vector3.zero;
			m_Time = m_Time + Time.fixedDeltaTime;
			timetransform = 0;

			

			if (m_WKMissedBall == true)
			{
				m_vecBallPositionAtT = CObjectBehaviourSingleton<CBowlingModuleHandler>.Instance.GetBallPointInTrajectoryForTime(totaltime + m_Time).m_position;
			}
			else
			{
				m_vecBallPositionAtT = m_PredictProjectile.GetBallPositionByTime(m_Time);
			}
		
			// Steps inside the fielding delay skip everything below, including the
			// m_PreviousPosition update.
			if (m_Time <= m_AIFieldingDelay )
			{
				continue;
			}
			
			//code to check if ball is resting
			if (Mathf.Abs(m_vecBallPositionAtT.magnitude - m_PreviousPosition.magnitude) < 0.01f)
			{
				// Compares distances from the origin, not positions, so a change under 0.01 m
				// between steps counts as resting. This flag and m_ISGroundShot stay true until
				// the next reset.
				isBallRested = true;
			}
			
			//bounce ball or half volley
			if (m_vecBallPositionAtT.y <= CFieldingSetting.m_bounceCutOff)
			{
				// Once the ball has been at or below the cut-off, every later step treats the shot
				// as grounded, which rules out the catch and jump-catch branches.
				m_ISGroundShot = true;
			}
			
			for (int i = 0; i < a_arrFielderAttributes.Count; i++)
			{
				iFielderInRange ++;
				
				if(m_Time >= CFieldingSetting.m_UniformPickAnimationTime)// for final smooth transform to run
				{
					fTimeAfterTransform = m_Time - CFieldingSetting.m_UniformPickAnimationTime;
					// Reach in metres: zero until the pick animation time, then running distance
					// plus the average animation distance. Example: speed 6, pick time 0.5, m_Time
					// 1.5 and average 1 give 6 × 1 + 1 = 7 m.
					timetransform = (a_arrFielderAttributes[i].runningspeed * fTimeAfterTransform) + CFieldingSetting.m_AvgTransformInAnimation;
				}
				else
				{
					fTimeAfterTransform = 0;
					timetransform = 0;
				}
				vRelative = a_arrFielderAttributes[i].m_Transform.position - m_vecBallPositionAtT;
				vRelative.y = 0.0f;
				m_BallFielderDistance = vRelative.magnitude;

				// Early reject when even the skid reach is short of the ball. Example: 7 − 1 + a
				// skid allowance of 2 = 8 m, against a ball 10 m away.
				if(timetransform - CFieldingSetting.m_AvgTransformInAnimation + CFieldingSetting.m_MaxTransformInSkid < m_BallFielderDistance)
				{
					continue;
				}
				
				if (m_vecBallPositionAtT.y <= CFieldingSetting.m_MaxHeightInCatch )
				{
					//--- Catch
					if (!m_ISGroundShot && !isCatchLogicChecked )
					{
						if(m_vecBallPositionAtT.y > CFieldingSetting.m_MinHeightInCatch)
						{
							vRelative = a_arrFielderAttributes[i].m_Transform.position - m_vecBallPositionAtT;
							vRelative.y = 0.0f;
							m_BallFielderDistance = vRelative.magnitude;
							
							// A catch uses the running reach without the animation allowance, so a
							// 7 m timetransform with an average of 1 needs the ball within 6 m.
							if(timetransform - CFieldingSetting.m_AvgTransformInAnimation >= m_BallFielderDistance)
							{
								// CODE for collections of all fielders who can catach. 
								m_dictFieldingFielders.Add(i,m_BallFielderDistance);
								vector3VelocityZero = m_vecBallPositionAtT;
								vector3VelocityZero.y = 0.0f;
								float distance = Vector3.Distance( vector3VelocityZero, a_arrFielderAttributes[i].m_Transform.position );
								m_IsBallCatched = true;
								m_IsCatchProbability = a_arrFielderAttributes[i].IsCatch;
								
								// Within 1 m horizontally, the ball counts as arriving straight
								// into the hands, which later selects FielderCatchingState rather
								// than FielderRunCatchState.
								if(distance <= 1)
								{
									m_IsBallComingInHand = true;
									m_FieldingType = FIELDING_TYPE.STRAIGHT_CATCH;
								}
								
								SetFielderCatchDataForDebug(a_arrFielderAttributes[i].catchProbability,a_arrFielderAttributes[i].catchRandomNo);
							}
						}
					}
					
					//Bounce ball
					else if( m_ISGroundShot && m_vecBallPositionAtT.y <= CFieldingSetting.m_MaxHeightInBounceBall)
					{
						vRelative = a_arrFielderAttributes[i].m_Transform.position - m_vecBallPositionAtT;
						vRelative.y = 0.0f;
						m_BallFielderDistance = vRelative.magnitude;
						
						if( timetransform >= m_BallFielderDistance )
						{
							// Dictionary.Add would throw on a repeated key. That cannot happen
							// here, because each fielder reaches at most one Add per step and any
							// step that adds an entry ends the search.
							m_dictFieldingFielders.Add(i,m_BallFielderDistance);
							m_FieldingType = FIELDING_TYPE.NORMA_FIELDING;
						}
						else if (m_Time > CFieldingSetting.m_TimeBufferForSkid && !isBallRested 
						         && IsBallAheadOfMe(m_vecBallPositionAtT,a_arrFielderAttributes[i].m_Transform.position) 
						         && IsBallInRangeForSlide(m_vecBallPositionAtT))
						{
							// Swaps the animation allowance for the skid allowance: 7 − 1 + 2 = 8
							// m, so a ball 7.5 m away is reached by skidding.
							timetransform = timetransform -CFieldingSetting.m_AvgTransformInAnimation + CFieldingSetting.m_MaxTransformInSkid;
							if (timetransform >= m_BallFielderDistance)
							{
								m_dictFieldingFielders.Add(i, m_BallFielderDistance);
								m_IsSkid = true;
								m_FieldingType = FIELDING_TYPE.SKID;
							}
							
							
						}
						
					}
				}
				//JumpCatch
				else if (!m_ISGroundShot && m_vecBallPositionAtT.y <= CFieldingSetting.m_maxHeightInJumpCatch && m_Time > CFieldingSetting.m_TimeForJumpcatch)
				{
					// Jump catch covers only balls above catch height that have not grounded,
					// after the jump-catch start time. It ignores running reach, so the fielder
					// must already be close and facing the ball.
					vector3VelocityZero = m_vecBallPositionAtT;
					vector3VelocityZero.y = 0.0f;
					float distance2 = Vector3.Distance( vector3VelocityZero, a_arrFielderAttributes[i].m_Transform.position );
					Vector3 up = vector3VelocityZero - a_arrFielderAttributes[i].m_Transform.position; 
					float between = Vector3.Angle(up ,a_arrFielderAttributes[i].m_Transform.forward);
					// The second if is the only statement of the first, so both the distance test
					// and the angle test between the fielder's forward and the direction to the
					// ball's ground point must pass.
					if (distance2 <= CFieldingSetting.m_JumpCatchDistanceFromRoot)
					if (between < CFieldingSetting.m_maxAngleToCompareInjumpCatch)
					{
						m_IsCatchProbability = a_arrFielderAttributes[i].IsCatch;

							m_dictFieldingFielders.Add(i,distance2);
							m_IsJumpcatch = true;
							m_FieldingType = FIELDING_TYPE.JUMP_CATCH;

							SetFielderCatchDataForDebug(a_arrFielderAttributes[i].catchProbability,a_arrFielderAttributes[i].catchRandomNo);

					}
				}
				
			}
			
			// if ball boundry
			
			vector3VelocityZero = m_vecBallPositionAtT;
			vector3VelocityZero.y = 0;
			// Uses the ball's horizontal distance from the origin. This test runs before the
			// candidate check, so a step where the ball crosses the boundary takes this path even
			// if a fielder also qualified.
			if (vector3VelocityZero.magnitude >= CGameSettings.m_BoundaryCheck)
			{
				//fielder id
				m_FielderIDNearerNotCatchingTheBall = GetClosestFielder();	
				// With no candidates, GetClosestFielder returned 0, and m_BallFielderDistance
				// keeps its last computed value.
				if (m_dictFieldingFielders.Count > 0)
				{
					m_BallFielderDistance = m_dictFieldingFielders[m_FielderIDNearerNotCatchingTheBall];
				}
				
				BOUNDARY_RUN_TYPE typeBoundryRun = BOUNDARY_RUN_TYPE.NONE;	

				// A grounded ball is reported as a four and an aerial one as a six. In both cases,
				// the single running entry under key 0 is the eligible fielder nearest the
				// boundary point.
				if (m_ISGroundShot)
				{
					int fielderID = FindNearestBoundaryFielder(m_vecBallPositionAtT);
					m_slNearestRunningFielders.Clear();
					m_slNearestRunningFielders.Add(0.0f, fielderID);
					typeBoundryRun = BOUNDARY_RUN_TYPE.FOUR;
				}
				else
				{

					int fielderID = FindNearestBoundaryFielder(m_vecBallPositionAtT);
					m_slNearestRunningFielders.Clear();
					m_slNearestRunningFielders.Add(0.0f, fielderID);
					typeBoundryRun = BOUNDARY_RUN_TYPE.SIX;
				}
				// With CanBallBeFielded passed as false, the state falls to FielderFourSixState
				// unless a jump-catch or catch flag was raised in this step.
				fieldingData = new CFieldingAIData(m_vecBallPositionAtT, m_Time, m_FielderIDNearerNotCatchingTheBall, false, m_slNearestRunningFielders, typeBoundryRun, m_IsBallCatched, m_IsBallComingInHand,m_BallFielderDistance,m_IsCatchProbability,m_IsSkid,m_IsJumpcatch,isBallRested);

				if(fieldingData.IsJumpCatch)
				{
					FieldingChangeStateToAfterFilderFound(CFieldingState.StateEvents.FielderJumpCatchState, fieldingData);
				}
				else if (fieldingData.ISBallCatched)
				{
					if (m_IsBallComingInHand)
					{
						FieldingChangeStateToAfterFilderFound(CFieldingState.StateEvents.FielderCatchingState, fieldingData);
					}
					else
					{
						FieldingChangeStateToAfterFilderFound(CFieldingState.StateEvents.FielderRunCatchState, fieldingData);
					}
				}
				else if (fieldingData.CanBallBeFielded)
				{
					FieldingChangeStateToAfterFilderFound(CFieldingState.StateEvents.FielderRunningState, fieldingData);
				}
				else
				{
					FieldingChangeStateToAfterFilderFound(CFieldingState.StateEvents.FielderFourSixState, fieldingData);
				}
				
				m_CanBallBeFielded = true;
				yield break;
			}
			
			
			if (m_dictFieldingFielders.Count > 0)
			{
				// The closest candidate fields the ball. The nearest other eligible fielder,
				// excluding the bowler and keeper, is handed over as the supporting runner.
				int fielderID = GetClosestFielder();
				m_BallFielderDistance = m_dictFieldingFielders[fielderID];
				int fielderID2 = FindSecondNearestFielder(m_vecBallPositionAtT,fielderID);
				m_slNearestRunningFielders.Clear();
				m_slNearestRunningFielders.Add(0.0f, fielderID2);
				fieldingData = new CFieldingAIData(m_vecBallPositionAtT, m_Time, fielderID,true,m_slNearestRunningFielders, BOUNDARY_RUN_TYPE.NONE, m_IsBallCatched, m_IsBallComingInHand,m_BallFielderDistance,m_IsCatchProbability,m_IsSkid,m_IsJumpcatch,isBallRested);
				// The priority order is jump catch, then catch (in hand or running), then skid,
				// then normal fielding. m_IsCatchProbability holds the value of whichever
				// qualifying catcher was checked last in the loop.
				if(fieldingData.IsJumpCatch)
				{
					FieldingChangeStateToAfterFilderFound(CFieldingState.StateEvents.FielderJumpCatchState, fieldingData);
				}
				else if (fieldingData.ISBallCatched)
				{
					if (m_IsBallComingInHand)
					{
						FieldingChangeStateToAfterFilderFound(CFieldingState.StateEvents.FielderCatchingState, fieldingData);
					}
					else
					{
						FieldingChangeStateToAfterFilderFound(CFieldingState.StateEvents.FielderRunCatchState, fieldingData);
					}
				}
				else if (fieldingData.IsSkidField)
				{
					FieldingChangeStateToAfterFilderFound(CFieldingState.StateEvents.FielderSkidRunState, fieldingData);
				}
				else
				{
					FieldingChangeStateToAfterFilderFound(CFieldingState.StateEvents.FielderNormalFieldingState, fieldingData);
				}
				
				m_CanBallBeFielded = true;
				
				yield break;
			}
			
			m_PreviousPosition = m_vecBallPositionAtT;
		}
	}
	
	/// <summary>
	/// Linear scan for the smallest distance. On a tie the entry enumerated first is kept, and an
	/// empty dictionary yields 0.
	/// </summary>
	int GetClosestFielder()
	{
		int fielderID = 0;
		float distance = 0.0f;
		int count = 0;
		
		foreach (KeyValuePair<int, float> kvp in m_dictFieldingFielders)
		{
			if (count == 0)
			{
				//fielder index with min distance to the fielder
				fielderID = kvp.Key;
				distance = kvp.Value;
			}
			else
			{
				if (kvp.Value < distance)
				{
					distance = kvp.Value;
					fielderID = kvp.Key;
				}
			}
			
			count  ++;
		}
		
		return fielderID;
	}
	
	/// <summary>
	/// If the chosen fielder is not the keeper, the keeper is removed from the fielder list.
	/// Otherwise the keeper's own state is cleared, it is set to the idle fielding animation, and
	/// it is flagged as fielding.
	/// </summary>
	void FieldingChangeStateToAfterFilderFound(CFieldingState.StateEvents a_FieldState, CFieldingAIData a_FieldingAIData)
	{
		CFielder fielder = a_arrFielderAttributes[a_FieldingAIData.FielderID].m_Transform.GetComponent<CFielder>();
		if (fielder.IGPlayer.m_iID != CObjectBehaviourSingleton<CWicketKeeperModuleHandler>.Instance.WicketKeeper.IGPlayer.m_iID)
		{
			CGameModuleHandler.Instance.RemoveWicketKeeperFromFielderList();
		}
		else // if WK is selected as the fielder
		{
			CObjectBehaviourSingleton<CWicketKeeperModuleHandler>.Instance.ChangeStateTo(CWicketKeeperState.EStateEvents.None);
			CObjectBehaviourSingleton<CWicketKeeperModuleHandler>.Instance.WicketKeeper.PlayAnimationInAnimator(CGameFSM.Instance.AnimationHashIDs.FL_sfielder_idle);
			CObjectBehaviourSingleton<CWicketKeeperModuleHandler>.Instance.m_bWicketKeeperFielding = true;
			
			
		}
		
		CFieldingSetting.m_IsFieldingAiCalculationDone = true;
		// Replaces m_AICalculationTime with the current level time minus its previous value, then
		// shortens the collision time by that amount, clamped at 0. Example: a 2.0 s collision
		// with 0.3 s gives 1.7 s; with 2.5 s it gives 0.
		CFieldingSetting.m_AICalculationTime = Time.timeSinceLevelLoad  - CFieldingSetting.m_AICalculationTime;
		float fieldertime = a_FieldingAIData.CollisionTime - CFieldingSetting.m_AICalculationTime;
		if (fieldertime < 0)
		{
			fieldertime = 0;
		}
		a_FieldingAIData.CollisionTime = fieldertime;
		CGameFSM.ModuleHandler.FieldingChangeStateTo(a_FieldState,a_FieldingAIData);
	}


	/// <summary>
	/// True when the ball's horizontal distance from the striker-end crease exceeds the fielder's,
	/// e.g. 40 m against 35 m; equal distances return false.
	/// </summary>
	bool IsBallAheadOfMe(Vector3 ballPos, Vector3 fielderPos)
	{
		Vector3 a = ballPos - CGameSettings.m_StrikerEndCreasePosition;
		a.y = 0;
		float ballDist = a.magnitude;
		Vector3 b = fielderPos - CGameSettings.m_StrikerEndCreasePosition;
        b.y = 0;
		float FielderDist = b.magnitude;
		
		if( ballDist > FielderDist)
		{
			return true;
		}
		return false;
	}

	//ball should be in the range of 27m and 90m for skid...
	bool IsBallInRangeForSlide(Vector3 a_BallPosition)
	{
		// Measured horizontally from the world origin with strict bounds, so exactly 27 m or 90 m
		// is out of range.
		a_BallPosition.y =0;
		if (a_BallPosition.magnitude >27 && a_BallPosition.magnitude <90)
		{
			return true;
		}

		return false;
	}
	
	
	/// <summary>
	/// Needs at least one snapshot. Index 0 seeds the search without the bowler and keeper test,
	/// which applies only from index 1; ties keep the lower index.
	/// </summary>
	public int FindNearestBoundaryFielder(Vector3 a_vecBallPos)
	{
		Vector3 vector3Distance = a_vecBallPos - a_arrFielderAttributes[0].m_Transform.position;
		vector3Distance.y = 0;
		float currentDistance = vector3Distance.magnitude;
		
		int currentIndex = 0;
		for (int i = 1; i < a_arrFielderAttributes.Count; i++)
		{
			CFielder fielder = a_arrFielderAttributes[i].m_Transform.GetComponent<CFielder>();
			if (fielder == CObjectBehaviourSingleton<CBowlingModuleHandler>.Instance.Bowler || fielder == CObjectBehaviourSingleton<CWicketKeeperModuleHandler>.Instance.WicketKeeper)
			{
				continue;
			} 
			
			vector3Distance = a_vecBallPos - a_arrFielderAttributes[i].m_Transform.position;
			vector3Distance.y = 0;
			float nextDistance = vector3Distance.magnitude;
			
			if (nextDistance < currentDistance)
			{
				currentIndex = i;
				currentDistance = nextDistance;
			}
		}
		
		return currentIndex;
	}
	
	/// <summary>
	/// The first eligible index, not a_FieldingPlayerID, the bowler or the keeper, replaces the
	/// index-0 seed; if no fielder is eligible, 0 is returned.
	/// </summary>
	public int FindSecondNearestFielder(Vector3 a_vecBallPos,int a_FieldingPlayerID)
	{
		Vector3 vector3Distance = a_vecBallPos - a_arrFielderAttributes[0].m_Transform.position;
		vector3Distance.y = 0;
		float currentDistance = vector3Distance.magnitude;
		
		int currentIndex = 0;
		bool isDistanceMaxAssigned = true;
		
		CFielder bowler = CObjectBehaviourSingleton<CBowlingModuleHandler>.Instance.Bowler;
		
		for (int i = 0; i < a_arrFielderAttributes.Count; i++)
		{
			CFielder fielder = a_arrFielderAttributes[i].m_Transform.GetComponent<CFielder>();
			if (i == a_FieldingPlayerID || fielder == bowler || fielder == CObjectBehaviourSingleton<CWicketKeeperModuleHandler>.Instance.WicketKeeper)
			{
				continue;
			} 
			
			vector3Distance = a_vecBallPos - a_arrFielderAttributes[i].m_Transform.position;
			vector3Distance.y = 0;
			float nextDistance = vector3Distance.magnitude;
			
			if (isDistanceMaxAssigned)
			{
				
				isDistanceMaxAssigned = false;
				currentDistance = vector3Distance.magnitude;
				currentIndex = i;
			}
			
			if (nextDistance < currentDistance)
			{
				currentIndex = i;
				currentDistance = nextDistance; 
			}
		}
		
		
		return currentIndex;
	}

	
	public void ResetAIParameters()
	{
		m_Time = 0;
		m_FielderIDNearerNotCatchingTheBall = 0;
		m_vecBallPositionAtT=Vector3.zero;
		m_CanBallBeFielded= false;
		m_ISGroundShot=false;
		isBallRested = false;
		m_IsBallCatched=false;
		isCatchLogicChecked= false;
		m_IsSkid = false;
		m_IsJumpcatch = false;
		m_IsBallComingInHand=false;
		m_IsCatchProbability=false;
		// A seed of length about 1.73 for the first rest comparison.
		m_PreviousPosition = new Vector3(1,1,1);
		m_dictFieldingFielders.Clear();
		// A new list rather than Clear, so a CFieldingAIData from an earlier run keeps its own
		// list when this run clears this one.
		m_slNearestRunningFielders = new SortedList();
		m_FieldingType = FIELDING_TYPE.NONE;
	}
	/// <summary>
	/// Adds the debug trail renderer at most once, and only when the debug flag is on.
	/// </summary>
	public void CheckTrail()
	{
		if (CDebugSettings.Instance.isFieldingAITrailOn 
            && lineRenderer == null)
		{
			lineRenderer = gameObject.AddComponent<LineRenderer>();
			lineRenderer.material = new Material( Shader.Find( "Particles/Additive" ) );
			lineRenderer.SetColors(Color.red,Color.yellow);
			lineRenderer.SetWidth(0.2f, 0.2f);
		}
	}

	private void SetFielderCatchDataForDebug(float a_catching,float a_value)
	{
		// The as cast yields null when the page is absent or of another type, and then nothing is
		// shown.
		CInGameScoreHudPage page = CObjectBehaviourSingleton<CUIManager>.Instance.GetPageByEnum( CUIPage.EUIPageId.INGAME_SCORE_HUD_PAGE ) as CInGameScoreHudPage;
		if (page != null)
		{
			page.SetFielderCatchData (a_catching, a_value);
		}
	}
    
	Vector3 m_vecBallPositionAtT = Vector3.zero; 
	float m_Time = 0;
	int m_FielderIDNearerNotCatchingTheBall = 0;
	/// <summary>
	/// Candidates for the current step: the key is the index into a_arrFielderAttributes, and the
	/// value is the horizontal ball distance.
	/// </summary>
	Dictionary<int, float> m_dictFieldingFielders = new Dictionary<int, float>();
	float m_BallFielderDistance = 0.0f;
	Vector3 m_PreviousPosition;
	List<FielderAttributes> a_arrFielderAttributes;
	/// <summary>
	/// Holds one entry per result under key 0.0f, whose value is the supporting or boundary fielder
	/// index.
	/// </summary>
	SortedList m_slNearestRunningFielders;
	LineRenderer lineRenderer;
	CProjectileDataWithDirectionElevation m_Shot;
	CPredictProjectile m_PredictProjectile;
	bool m_CanBallBeFielded; //natural ball
	bool isBallRested = false;
	bool isCatchLogicChecked; 
	bool m_IsBallCatched;
	bool m_IsBallComingInHand;
	bool m_IsSkid;
	bool m_IsJumpcatch;
	bool m_IsCatchProbability;
	bool m_ISGroundShot; // to check by distance from which shots ball will bounce
	LORROTEC.FIELDING_TYPE m_FieldingType;
	
	/// <summary>
	/// Simulated seconds at the start of the search during which no fielder is tested.
	/// </summary>
	float m_AIFieldingDelay = 0;
	bool m_WKMissedBall;
}
