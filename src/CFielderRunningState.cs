/*
 * Moves the chosen fielder toward the ball's predicted collision point and times the hand-off to
 * the next fielding state. OnEnter loads the AI data and picks a timing plan: a clean catch, a
 * bounced ball that can be reached early, or a run that cannot arrive early, optionally ending in
 * a skid. It then sends the second nearest fielder running as well. Delayed invoke callbacks chain
 * the animation phases and end in a state change, while FixGameUpdate moves both fielders by hand
 * each tick and watches for the ball crossing the boundary. The m_Start... flags link the
 * callbacks to the per-tick movement, and OnExit cancels any callback still pending.
 */
using System.Collections.Generic;
using LORROTEC;
using UnityEngine;

public class CFielderRunningState:CFieldingState
{
	/// <summary>
	/// The fielder who plays the ball, looked up again from the AI data's FielderID on each entry.
	/// </summary>
	private CFielder					newFielder;
	private CFielder					secondNearestFielder;
	private Vector3 					m_vecDirection;
	private Vector3						m_vecSecondPlayerDirection;
	private CFieldingAIData				m_FieldingAIData;
	private Transform					m_BallTransform;
	/// <summary>
	/// Single-entry list holding newFielder's ID, in the form the GameFSM animation calls take.
	/// </summary>
	private List<int> 					FielderIDs;
	private bool startFixedupdate;
	private float                       m_RunningTime;		
	private float                       m_FielderRunningSpeed;
	private float                       m_AnimatorSpeed;
	private float                       m_TotalRunTimeInAnimation;
	/// <summary>
	/// While true, FixGameUpdate moves newFielder along m_vecDirection each tick; the start methods
	/// turn it on and the timed callbacks turn it off.
	/// </summary>
	private bool						m_StartManualTransform;
	private bool						m_StartSecondPlayerManualTransform;
	/// <summary>
	/// Seconds the fielder idles before a catch, or delays before running for a bounced ball, so
	/// that run plus wait fills m_RunningTime.
	/// </summary>
	private float						waitTime;
	private float						requiredTimeToReach;
	private float 						distanceBetweenFielder;
	/// <summary>
	/// Holds a Time.timeSinceLevelLoad stamp when a phase starts and is overwritten with that
	/// phase's elapsed seconds when it ends.
	/// </summary>
	private float 						m_LevelTime;
	/// <summary>
	/// Guards the boundary check so that runs are calculated only once per entry.
	/// </summary>
	private bool						m_IsRunsCalculated;

	public CFielderRunningState()
	{}

	//-----------------------------------------------------------------------------------
	public override void Initialize()
	{
		base.Initialize ();
		m_stateEvent = StateEvents.FielderRunningState;
	}
	//-----------------------------------------------------------------------------------
	//Init necessary veriables
	public override void OnEnter()
	{
		base.OnEnter ();

		//set empty variables.
		ResetRunningParameters ();

		//get fielder and AI data
		SelectAndSetFielderParameters ();

		//get ball transform.
		m_BallTransform = CObjectBehaviourSingleton<CBallModuleHandler>.Instance.Ball.m_transform;

		m_IsRunsCalculated = false;
		// Cleared here and set again by StartSecondNearestFielderRunning at the end of OnEnter.
		CFieldingSetting.m_ISSecondNearestFielderRunning = false;

		newFielder.LootAtCollisionPoint ( m_FieldingAIData.CollisionPoint );

		if( m_FieldingAIData.ISBallCatched == true )											
		{
			//Calculating catch frame position from animation.
			Vector3  fielderPosAtCatchInAnimation = CGameFSM.ModuleHandler.GetCatchFramePosition (CAnimationEnums.FielderAnimation.fielder_catch_1);
			
			//Calculating collision direction
			Vector3 collisionDirection = m_FieldingAIData.CollisionPoint;
			// The target is pushed outward from the world origin: the collision point's flat
			// direction from the origin, times the length of the catch-frame offset, is added to
			// it. Example: collision (10,1,0) with an offset length of 1.5 gives a target of
			// (11.5,1,0).
			Vector3 collisionDirectionNormalize = collisionDirection;
			collisionDirectionNormalize.y = 0;
			collisionDirectionNormalize.Normalize ();

			Vector3 collisionPosAtFolowing = collisionDirection + collisionDirectionNormalize * fielderPosAtCatchInAnimation.magnitude;

			m_vecDirection = collisionPosAtFolowing - newFielder.transform.position;
			m_vecDirection.y = 0 ;		
			// The distance is taken on the ground plane before normalizing, because m_vecDirection
			// then becomes the unit vector used for movement.
			distanceBetweenFielder = m_vecDirection.magnitude;
			m_vecDirection.Normalize();
		}
		else
		{
			m_vecDirection = m_FieldingAIData.CollisionPoint - newFielder.transform.position;
			m_vecDirection.y = 0 ;		
			distanceBetweenFielder = m_vecDirection.magnitude;
			m_vecDirection.Normalize();
		}
	

		// Abs keeps the run window positive even when the collision comes sooner than the pick
		// animation time. Example: CollisionTime 2.0 and a pick time of 0.5 give 1.5 seconds.
		m_RunningTime = Mathf.Abs(m_FieldingAIData.CollisionTime - CFieldingSetting.m_UniformPickAnimationTime) ;

		if( m_FieldingAIData.ISBallCatched == true )											
		{
			// The catch animation covers m_TransformInCatch itself, so only the rest has to be
			// run. Example: 14 m minus 2 m leaves 12 m; at 6 m/s requiredTimeToReach is 2 s, and
			// in a 3 s window the fielder waits 1 s.
			distanceBetweenFielder = distanceBetweenFielder - CFieldingSetting.m_TransformInCatch;
			requiredTimeToReach = distanceBetweenFielder / newFielder.m_RunningSpeed ;
			
			if(requiredTimeToReach < m_RunningTime)
			{
				waitTime = m_RunningTime - requiredTimeToReach;
				StartRunningAnimationForCatch();
			}
			else
			{
				// The fielder cannot arrive early, so there is no wait and the catch follows
				// straight after the run.
				waitTime = 0;
				StartRunningAnimationForCatch();
			}
		}
		else
		{
			distanceBetweenFielder = distanceBetweenFielder - CFieldingSetting.m_AvgTransformInAnimation;
			requiredTimeToReach = distanceBetweenFielder / newFielder.m_RunningSpeed ;
			
			if(requiredTimeToReach < m_RunningTime)
			{

				// For a bounced ball that can be reached early, the spare time becomes a distance,
				// which is capped, added to the run and reduced by the pick animation's own
				// travel. Example: 10 m at 5 m/s takes 2 s in a 3 s window, so 1 s spare gives 5
				// m; if that is not below m_AvgTransformInAnimation it becomes 1.4. With a 1 m
				// catch offset the run is 10.4 m, taking 2.08 s, and the wait is 0.92 s.
				float exactWaitTime = m_RunningTime - requiredTimeToReach;		
				float exactDistanceCovered = exactWaitTime * newFielder.m_RunningSpeed;
				Vector3 catchPosInAnimation = CGameFSM.ModuleHandler.GetCatchFramePosition (CAnimationEnums.FielderAnimation.fielder_bounce_catch_middle);

				if (exactDistanceCovered >= CFieldingSetting.m_AvgTransformInAnimation)
				{
					exactDistanceCovered = 1.4f;
				}
				distanceBetweenFielder = distanceBetweenFielder + exactDistanceCovered - catchPosInAnimation.magnitude;
				requiredTimeToReach = distanceBetweenFielder / newFielder.m_RunningSpeed ;
				waitTime = m_RunningTime - requiredTimeToReach;
				StartRunningAnimationForbouncedBall();
			}
			else
			{
				// The ball cannot be reached before the window ends. For a skid field, the
				// distance is measured again to the raw collision point and reduced by the skid's
				// travel instead of the average animation travel.
				if(m_FieldingAIData.IsSkidField == true)
				{
					m_vecDirection = m_FieldingAIData.CollisionPoint - newFielder.transform.position;	
					m_vecDirection.y = 0 ;		
					distanceBetweenFielder = m_vecDirection.magnitude;
					m_vecDirection.Normalize();

					distanceBetweenFielder = distanceBetweenFielder - CFieldingSetting.m_MaxTransformInSkid;
					requiredTimeToReach = distanceBetweenFielder / newFielder.m_RunningSpeed ;

					if(requiredTimeToReach <= m_RunningTime)
					{
						waitTime = m_RunningTime - requiredTimeToReach;
						// This leaves m_RunningTime equal to requiredTimeToReach, so the skid
						// callback's transition fires when the shorter run is done.
						m_RunningTime = m_RunningTime - waitTime;
						// A zero delay hands the start to the invoke scheduler rather than calling
						// it directly.
						Invoke( "InvokeStartRunningAnimationForSkidding", 0);
					}
				}
				else
				{
					// The fielder runs for the full window and then hands over to a throw state,
					// whether or not the point has been reached.
					StartRunningAnimation();
				}
			}
		}

		// This runs after every branch, so the second nearest fielder starts moving in all cases.
		StartSecondNearestFielderRunning();				

	}
	/// <summary>
	/// Starts the run at once and, if the ball can be fielded, schedules the stop after
	/// requiredTimeToReach. The catching state follows waitTime later, so the two delays add up to
	/// m_RunningTime when the fielder can arrive early.
	/// </summary>
	void StartRunningAnimationForCatch()
	{	
		
		m_LevelTime = Time.timeSinceLevelLoad;

		// The animator speed set in SelectAndSetFielderParameters keeps the run cycle in step with
		// the manual movement.
		GameFSM.PlayFielderAnimationWithSpeed( CAnimationEnums.FielderAnimation.fielder_run , FielderIDs , m_AnimatorSpeed ) ;

		if(m_FieldingAIData.CanBallBeFielded == true)
			Invoke( "InvokePlayAnimationAfterCatchRunningTimeOver" , requiredTimeToReach );

		ActivateHeadIK ();
		
		m_StartManualTransform = true;		
	}
	/// <summary>
	/// Ends the catch run: it stops manual movement, plays the wait-for-catch pose, places the
	/// fielder for the catch and schedules the catching state after waitTime.
	/// </summary>
	void InvokePlayAnimationAfterCatchRunningTimeOver()
	{
		// Turns the stamp from StartRunningAnimationForCatch into the run's elapsed seconds before
		// restamping it for the wait phase.
		m_LevelTime = Time.timeSinceLevelLoad - m_LevelTime;
		m_StartManualTransform = false;

		m_TotalRunTimeInAnimation = Time.timeSinceLevelLoad - m_TotalRunTimeInAnimation;

		GameFSM.PlayFielderAnimation( CAnimationEnums.FielderAnimation.Fielder_wait_for_catch, FielderIDs );
		m_LevelTime = Time.timeSinceLevelLoad;
		CalculateAngle();

		Invoke ( "InvokePlayCatchAnimation" , waitTime);	
	}
	
	/// <summary>
	/// Passes the collision point and the catch-frame offset of fielder_catch_1 to the fielder,
	/// which sets its position for the idle wait before the catch.
	/// </summary>
	void CalculateAngle()
	{
		Vector3  fielderPosAtCatchInAnimation = CGameFSM.ModuleHandler.GetCatchFramePosition (CAnimationEnums.FielderAnimation.fielder_catch_1);
		newFielder.SetFielderPositionAsPerAnimationForIdleTime (m_FieldingAIData.CollisionPoint, fielderPosAtCatchInAnimation);
	}

	void InvokePlayCatchAnimation()
	{	
		// Turns the wait phase's stamp into its elapsed seconds just before handing over to the
		// catching state.
		m_LevelTime = Time.timeSinceLevelLoad - m_LevelTime;
		GameFSM.FieldingChangeStateTo ( CFieldingState.StateEvents.FielderCatchingState );
	}
	/// <summary>
	/// The skid run lasts m_RunningTime, which OnEnter has already cut to the required time, before
	/// the skid throw state is chosen.
	/// </summary>
	void InvokeStartRunningAnimationForSkidding()
	{
		m_TotalRunTimeInAnimation = Time.timeSinceLevelLoad;

		GameFSM.PlayFielderAnimationWithSpeed( CAnimationEnums.FielderAnimation.fielder_run , FielderIDs , m_AnimatorSpeed ) ;

		if(m_FieldingAIData.CanBallBeFielded == true)
			Invoke( "InvokePlayAnimationAfterRunningTimeOver" , m_RunningTime );
		
		m_StartManualTransform = true;
	}
	/// <summary>
	/// The fallback run lasts the full m_RunningTime window before the throw state.
	/// </summary>
	void StartRunningAnimation()
	{
		m_TotalRunTimeInAnimation = Time.timeSinceLevelLoad;

		GameFSM.PlayFielderAnimationWithSpeed( CAnimationEnums.FielderAnimation.fielder_run , FielderIDs , m_AnimatorSpeed ) ;
		
		if(m_FieldingAIData.CanBallBeFielded == true)
			Invoke( "InvokePlayAnimationAfterRunningTimeOver" , m_RunningTime );

		m_StartManualTransform = true;
	}
	/// <summary>
	/// This only stamps the start; the run itself begins in InvokeStartRun after waitTime.
	/// </summary>
	void StartRunningAnimationForbouncedBall()
	{
		m_TotalRunTimeInAnimation = Time.timeSinceLevelLoad;
		Invoke( "InvokeStartRun" , waitTime );
	}
	void InvokeStartRun()
	{		
		if(m_FieldingAIData.CanBallBeFielded == true)
			Invoke( "InvokePlayAnimationAfterRunningTimeOver" , m_RunningTime - waitTime);

		GameFSM.PlayFielderAnimationWithSpeed( CAnimationEnums.FielderAnimation.fielder_run , FielderIDs , m_AnimatorSpeed ) ;
		
		m_StartManualTransform = true;
	}
	/// <summary>
	/// Shared end of the non-catch runs: it stops movement, turns the start stamp into elapsed run
	/// time, and picks the skid throw or normal throw state from IsSkidField.
	/// </summary>
	void InvokePlayAnimationAfterRunningTimeOver()
	{
		m_StartManualTransform = false;

		m_TotalRunTimeInAnimation = Time.timeSinceLevelLoad - m_TotalRunTimeInAnimation;

		if(m_FieldingAIData.IsSkidField == true)
			GameFSM.FieldingChangeStateTo( CFieldingState.StateEvents.FielderSkidThrowState );
		else
			GameFSM.FieldingChangeStateTo( CFieldingState.StateEvents.FielderThrowingState );
	}

	//-----------------------------------------------------------------------------------
	void ActivateHeadIK()
	{
		newFielder.ActivateHeadIK ();	
	}
	//-----------------------------------------------------------------------------------
	public override void FixGameUpdate( float a_fDeltaTime)
	{
		base.FixGameUpdate( a_fDeltaTime );
		//Manual transformation of the fielder

		if (startFixedupdate)
		{
			Vector3 ballPos = m_BallTransform.position;
			// Dropping the height makes the boundary test use the ground distance from the origin.
			ballPos.y = 0;

			if ((ballPos.magnitude >= CGameSettings.m_BoundaryCheck)&&(!m_IsRunsCalculated))
			{
				// Runs are calculated once; the score HUD, the umpire and the slow-down state
				// follow one second later through InvokeCalculateRunScored.
				m_IsRunsCalculated = true;
				CGameFSM.ModuleHandler.CalculateRunScored (false);
				Invoke( "InvokeCalculateRunScored", 1.0f);
			}

			if( m_StartManualTransform == true )
				newFielder.m_Transform.position = newFielder.m_Transform.position + m_vecDirection * m_FielderRunningSpeed * a_fDeltaTime;

			if( m_StartSecondPlayerManualTransform == true )
			{
				// The second fielder closes in at 60% of its speed when the ball is not caught,
				// and at 40% for a catch.
				if(m_FieldingAIData.ISBallCatched == false)							
					secondNearestFielder.m_Transform.position = secondNearestFielder.m_Transform.position + m_vecSecondPlayerDirection * (secondNearestFielder.m_RunningSpeed * 0.6f)* a_fDeltaTime;
				else if(m_FieldingAIData.ISBallCatched == true)
					secondNearestFielder.m_Transform.position = secondNearestFielder.m_Transform.position + m_vecSecondPlayerDirection * (secondNearestFielder.m_RunningSpeed * 0.4f)* a_fDeltaTime;
			}
		}
	}

	void InvokeCalculateRunScored()
	{
		CGameFSM.ModuleHandler.CheckScoreHUDAndShowUmpire ();
		GameFSM.FieldingChangeStateTo(CFieldingState.StateEvents.FielderSlowDownState);
		// Movement stops here as well, because this callback can fire while the fielder is still
		// running.
		m_StartManualTransform = false;
	}
	//-----------------------------------------------------------------------------------

	public void ResetRunningParameters()
	{
		m_RunningTime = 0f;
		startFixedupdate = false;
		m_BallTransform = null;
		newFielder = null;
		FielderIDs = null;
		m_FielderRunningSpeed = 0f;
		m_StartManualTransform = false;
		waitTime = 0.0f;
		requiredTimeToReach = 0.0f;
		// Ends with startFixedupdate true, so FixGameUpdate does its work from entry on.
		startFixedupdate = true;
	}
	//-----------------------------------------------------------------------------------
	void SelectAndSetFielderParameters()
	{
		// The AI data for the current ball decides who fields, where and when.
		m_FieldingAIData = CGameFSM.ModuleHandler.GetFieldingAIData();
		
		FielderIDs = new List<int>();
		FielderIDs.Add( m_FieldingAIData.FielderID );

		newFielder = CFieldingFSM.Instance.ListOfFielder[ m_FieldingAIData.FielderID ];
		// Marks this fielder as the one playing the ball and records where the run starts.
		newFielder.m_amIFieldingTheBall = true;
		newFielder.m_StartPos = newFielder.transform.position;

		m_FielderRunningSpeed = newFielder.m_RunningSpeed;
		// The animator speed is derived from the ground speed so that the run cycle fits the
		// distance covered.
		m_AnimatorSpeed = CGameModuleHandler.Instance.GetNormalisedFielderRunningAnimationSpeed(m_FielderRunningSpeed);
	}
	//-----------------------------------------------------------------------------------
	void StartSecondNearestFielderRunning()
	{
		CFieldingSetting.m_ISSecondNearestFielderRunning = true;
		// The first entry of NearestFieldersList is parsed as an int ID; a value that is not an
		// integer makes int.Parse throw.
		int fielderId = int.Parse( m_FieldingAIData.NearestFieldersList.GetByIndex(0).ToString() );
		
		secondNearestFielder = CFieldingFSM.Instance.ListOfFielder[fielderId];
		secondNearestFielder.LootAtCollisionPoint( m_FieldingAIData.CollisionPoint );
		float animRunSpeed = CGameModuleHandler.Instance.GetNormalisedFielderRunningAnimationSpeed(secondNearestFielder.m_RunningSpeed);
		secondNearestFielder.PlayAnimationWithSpeed(CAnimationEnums.FielderAnimation.fielder_run,animRunSpeed);
		
		m_vecSecondPlayerDirection = m_FieldingAIData.CollisionPoint - secondNearestFielder.transform.position;
		m_vecSecondPlayerDirection.y = 0;
		m_vecSecondPlayerDirection.Normalize();

		// From here on, FixGameUpdate moves the second fielder toward the collision point each
		// tick.
		m_StartSecondPlayerManualTransform = true;
	}

	public override void OnExit()
	{
		base.OnExit ();
		startFixedupdate = false;
		// Cancels every pending callback, so a run, catch or boundary callback scheduled in this
		// state cannot change state after it has been left.
		CancelInvoke();
	}
}
