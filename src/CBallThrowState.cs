/*
 * Launches the ball from a fielder's hand toward the chosen throw target and schedules what
 * happens when it arrives. Entering the state runs five phases in order: detach the ball and pick
 * a fallback target, set the target for the configured throw end, fill the projectile data and
 * start the flight, schedule a relaunch at the bounce point for long throws, and simulate the
 * flight to report its arrival time and schedule a game reset. The phases share the projectile
 * data and target fields, so their order matters. An exception in any phase skips the rest and
 * only schedules the reset.
 */
using UnityEngine;
using System.Collections;
using LORROTEC;
// This code is used as a a state machine for specifying the wicket keeper hand transition when he takes a ball from the fielder/throwing
public class CBallThrowState : CBallState
{
    float m_Force = 6;
    float m_Distance;
    /// <summary>
    /// Flight time written into the projectile data for the throw, and written again for the second
    /// leg after a bounce.
    /// </summary>
    public float m_Time = 3.2f;
    private Transform m_WicketKeeperHandRef;
    public bool useBounceForThrowing=false;
    /// <summary>
    /// Shared by all phases and the bounce coroutine; a new instance is created on every entry in
    /// phase one, and the coroutine reads whatever instance the field holds when it wakes.
    /// </summary>
    private CProjectileDataWithDirectionForce m_ProjectileData;
    
    private CFielder newFielder;
    private Vector3 a_TargetPos = Vector3.zero;
    private Vector3 a_CatchPos = Vector3.zero;
    private Vector3 a_Dir = Vector3.zero;
    /// <summary>
    /// Holds the level time at which phase five ran.
    /// </summary>
    private float m_Time2=0f;
    private Vector3 endPosForbounce=Vector3.zero;
	/// <summary>
	/// Delay in seconds before the reset when entering the state throws an exception.
	/// </summary>
	float thresholdValueToResetGame=3f;
	int a_FielderId;    
    
    public CBallThrowState()
    {
    }

    public override void Initialize()
    {
        base.Initialize();
        // Registers the event under which the state machine finds this state.
        m_stateEvent = StateEvents.Throw;
    }

    public override void OnEnter()
    {
		// Each phase reads fields set by the one before it; any exception skips the remaining
		// phases and falls back to OnEnterPassed_Finally, which still schedules the reset.
		try{
        	OnEnterPassed_PhaseOne();
			OnEnterPassed_PhaseTwo();
			OnEnterPassed_PhaseThree();
			OnEnterPassed_PhaseFour();
			OnEnterPassed_PhaseFive();
		}catch(System.Exception){
			OnEnterPassed_Finally();
		}
    }
	
	private void OnEnterPassed_PhaseOne(){
		// Unparents the ball and makes its rigidbody non-kinematic before its world position is
		// read as the throw start.
		SetBallAttributes();//1
		// For bounce 
        useBounceForThrowing = false;
        // Clears the bounce state left by an earlier throw.
        m_Time2 = 0.0f;
        // end 
        int fielderId = CGameFSM.ModuleHandler.GetFieldingAIData().FielderID;
        // Without braces the null check guards only the next line; the projectile data and target
        // setup below run either way.
        if (CFieldingFSM.Instance != null)
            newFielder = CFieldingFSM.Instance.ListOfFielder[fielderId];
            m_ProjectileData = new CProjectileDataWithDirectionForce();
            m_ProjectileData.m_vecStartPos = GetBall.m_transform.position; // fielder throw frame position

            // Default target is the keeper's position at a fixed height; phase two replaces it for
            // each of the four throw ends it handles.
            a_TargetPos = CWicketKeeperModuleHandler.Instance.WicketKeeper.transform.position;
            a_TargetPos.y = 0.7468914f;
            a_CatchPos = Vector3.zero;
            a_Dir = Vector3.zero;
            // When the keeper is himself the fielder and nobody is heading to the striker's
            // stumps, phase two's in-hand branch would have no receiver transform to read, so the
            // throw becomes a direct hit at the striker's stumps. This writes the global setting,
            // so phase five and later code see the changed target too.
            if(CGameSettings.m_eThrowAt == CGameSettings.EFielderThrowAtEnd.WicketkeeperInHand && CGameModuleHandler.Instance.FieldingModuleHandler.IsWicketKeeperFielding()
                && CGameModuleHandler.Instance.FieldingModuleHandler.m_FielderGoingToStrikerStumpsForStumping==null)
            {
                CGameSettings.m_eThrowAt = CGameSettings.EFielderThrowAtEnd.StrikerEndDirectHit;
            }
	}
	
	private void OnEnterPassed_PhaseTwo(){
		switch(CGameSettings.m_eThrowAt)
        {
            case CGameSettings.EFielderThrowAtEnd.WicketkeeperInHand:
            // The receiver is the fielder going to the striker's stumps; the target lies along the
            // flat direction from him toward the ball's collision point, as far out as the
            // stumping catch-frame offset is long, at height 1.
            if(CGameModuleHandler.Instance.FieldingModuleHandler.IsWicketKeeperFielding())
            {
                a_CatchPos = CGameFSM.ModuleHandler.GetCatchFramePosition(CAnimationEnums.FielderAnimation.fielder_stumping_front);
                Transform wicketKeeperTrasform = CGameModuleHandler.Instance.FieldingModuleHandler.m_FielderGoingToStrikerStumpsForStumping.transform;
                a_Dir = CGameFSM.ModuleHandler.GetFieldingAIData().CollisionPoint - wicketKeeperTrasform.transform.position;
                a_Dir.y = 0;
                a_Dir.Normalize();
                a_TargetPos = wicketKeeperTrasform.transform.position + a_Dir * (a_CatchPos.magnitude);
                a_TargetPos.y = 1f;
            }
            else
                a_TargetPos = CWicketKeeperModuleHandler.Instance.GetWicketKeeperThrowCatchPosition();
                break;
                
            case CGameSettings.EFielderThrowAtEnd.StrikerEndDirectHit:
                // Direct hits aim at the stumps' base position raised to 0.2 units.
                a_TargetPos = CStumpsModuleHandler.Instance.StrikerStumps.transform.position;
                a_TargetPos.y = 0.2f;
                break;
                
            case CGameSettings.EFielderThrowAtEnd.BowlerEndInHand:
                // Same construction with the bowler as receiver: bowler at (0,0,10), collision
                // point at (0,0,30) and a catch offset of length 1 give a target of (0,1,11).
                a_CatchPos = CGameFSM.ModuleHandler.GetCatchFramePosition(CAnimationEnums.FielderAnimation.fielder_stumping_front);
                Transform bowlerTrasform = CBowlingModuleHandler.Instance.Bowler.m_Transform;
                a_Dir = CGameFSM.ModuleHandler.GetFieldingAIData().CollisionPoint - bowlerTrasform.transform.position;
                a_Dir.y = 0;
                a_Dir.Normalize();
                a_TargetPos = bowlerTrasform.transform.position + a_Dir * (a_CatchPos.magnitude);
                a_TargetPos.y = 1f;
                break;
                
            case CGameSettings.EFielderThrowAtEnd.NonStrikerEndDirectHit:
                a_TargetPos = CStumpsModuleHandler.Instance.NonStrikerStumps.transform.position;
                a_TargetPos.y = 0.2f;
                break;
        }
	}
	
	private void OnEnterPassed_PhaseThree(){
		m_ProjectileData.m_vecEndPos = a_TargetPos; // fielder throw ball end position
        // The distance used for the bounce decision and the speed lookup is the start point's
        // distance from the world origin, not the length of the throw.
        m_ProjectileData.m_DistanceOfBall = m_ProjectileData.m_vecStartPos.magnitude;
        m_ProjectileData.m_Time = m_Time;

        // Start points farther out than the configured magnitude make the throw bounce once on the
        // way.
        if(m_ProjectileData.m_DistanceOfBall > CFieldingSetting.m_BallMagnitudeForBounce)
        {
            useBounceForThrowing = true;
        }
           
        if(useBounceForThrowing)
        {
            Vector3 OverallVector=m_ProjectileData.m_vecEndPos - m_ProjectileData.m_vecStartPos;
            Vector3 vecToChop=OverallVector;
            vecToChop.y=0;
            float mgToChop=vecToChop.magnitude;
            // Scales the flat throw length by m_BounceAt/100 to place the bounce point along the
            // flat direction from the start, at ball-radius height.
            mgToChop*= CGameSettings.m_BounceAt/100;
            endPosForbounce=m_ProjectileData.m_vecStartPos+ mgToChop*(vecToChop.normalized);
            endPosForbounce.y=CGameSettings.m_ballRadius;
            m_ProjectileData.useBounceForThrowing = true;
            m_ProjectileData.m_vecBouncePos=endPosForbounce;
        }
        // Speed and gravity are filled into the projectile data before it is handed to the ball
        // below.
        CGameFSM.ModuleHandler.GetProjectileSpeedAndGravity(m_ProjectileData.m_DistanceOfBall,false, out m_ProjectileData.m_forceMagnitude , out m_ProjectileData.m_Gravity);
        if (GetBall != null) // throw animation
        {
            GetBall.StartProjectileToReachWicketKeeper(m_ProjectileData); // Throw Anime
        }
	}
	
    private void OnEnterPassed_PhaseFour()
    {
        // For bounced throws, estimates when the ball reaches the bounce point from the same speed
        // and gravity and schedules the second leg at that time.
        if(m_ProjectileData.useBounceForThrowing)
        {
            Vector3 initialFinalVelocity=CalculateVelocityBySpeedAndGravity(m_ProjectileData.m_vecStartPos,
                                m_ProjectileData.m_vecBouncePos,
                                m_ProjectileData.m_forceMagnitude,
                                m_ProjectileData.m_Gravity);

            float timeToReachBounce=CalculateTimeToReachPosition(m_ProjectileData.m_vecStartPos,
                m_ProjectileData.m_vecBouncePos,
                initialFinalVelocity,
                m_ProjectileData.m_Gravity);
            StartCoroutine(InvokeChangeVelocityAfterBounce(timeToReachBounce));
        }
    }

    private void OnEnterPassed_PhaseFive()
    {
        // -------------------------------
        // For displaying dialog to player 
        // -------------------------------
        m_Time2 = Time.timeSinceLevelLoad;
        // Runs a separate simulation of the same projectile data to get the flight time, which is
        // then reported under the receiving end.
        CFielderThrowProjectileSimulation simulation = new CFielderThrowProjectileSimulation();
        simulation.InitProjectileValues(m_ProjectileData); // Pass value of velocity 
        float timeTo = simulation.CalculateTimeAndEndPosition();
        switch (CGameSettings.m_eThrowAt)
        {
            case CGameSettings.EFielderThrowAtEnd.StrikerEndDirectHit:
                if (CGameFSM.ModuleHandler != null)
                {
                    CGameFSM.ModuleHandler.SetBallStrikerEndStumpsReachTime(timeTo);
                }
                break;
            case CGameSettings.EFielderThrowAtEnd.NonStrikerEndDirectHit:
                if (CGameFSM.ModuleHandler != null)
                {
                    CGameFSM.ModuleHandler.SetBallNonStrikerEndStumpsReachTime(timeTo);
                }
                break;
            case CGameSettings.EFielderThrowAtEnd.BowlerEndInHand:
                if (CGameFSM.ModuleHandler != null)
                {
                    CGameFSM.ModuleHandler.SetBallNonStrikerEndFielderReachTime(timeTo);
                }
                break;
            case CGameSettings.EFielderThrowAtEnd.WicketkeeperInHand:
            default:
                // For the in-hand end or any unlisted end: if the keeper is the fielder, the time
                // is reported as the striker-end fielder reach time; otherwise the keeper receives
                // it.
                if (GameModuleHandler.FieldingModuleHandler.IsWicketKeeperFielding())
                {
                    if (CGameFSM.ModuleHandler != null)
                    {
                        CGameFSM.ModuleHandler.SetBallStrikerEndFielderReachTime(timeTo);
                    }
                }
                else
                {
                    CWicketKeeperModuleHandler.Instance.SetBallThrowTime(timeTo);
                }
                break;
        }
        m_Distance = 0;
        // The reset fires one second after the computed arrival unless OnExit cancels it first;
        // Invoke finds the method by this exact name.
        Invoke("InvokeResetGameAfterBallReachesToStumpsOnOverThrow", timeTo + 1f);
    }
	
    private void OnEnterPassed_Finally()
	{
		m_Distance = 0;
		// No arrival time was computed on this path, so the reset waits a fixed delay.
		Invoke("InvokeResetGameAfterBallReachesToStumpsOnOverThrow", thresholdValueToResetGame);
	}
	
	
    public override void GameUpdate(float a_fDeltaTime)
    {
        base.GameUpdate(a_fDeltaTime);
    }

    /// <summary>
    /// Second leg of a bounced throw: after the estimated time, restarts the flight from the bounce
    /// point with the force scaled by the friction factor and the rigidbody velocity at the bounce
    /// recorded. Clearing the bounce flag makes this leg run straight to the target, and the check
    /// after the wait skips the relaunch if the flag was cleared meanwhile. Gravity is off while
    /// the ball is relaunched from zero velocity and back on afterwards.
    /// </summary>
    private IEnumerator InvokeChangeVelocityAfterBounce(float a_Time)
    {
        yield return new WaitForSeconds(a_Time);

        if(m_ProjectileData.useBounceForThrowing)
        {
            m_ProjectileData.m_vecStartPos = m_ProjectileData.m_vecBouncePos;
            m_ProjectileData.m_forceMagnitude=m_ProjectileData.m_forceMagnitude * CGameSettings.m_FrictionFactor;
            m_ProjectileData.m_RigidBodyVelocityAtBouce = GetBall.GetComponent<Rigidbody>().velocity;

            m_ProjectileData.m_Time = m_Time;
            m_ProjectileData.useBounceForThrowing=false; 
            m_ProjectileData.isBounced=true;
            GetBall.GetComponent<Rigidbody>().isKinematic=false;
            GetBall.GetComponent<Rigidbody>().velocity=Vector3.zero;
            GetBall.GetComponent<Rigidbody>().useGravity = false;
            GetBall.StartProjectileToReachWicketKeeper(m_ProjectileData);
            GetBall.GetComponent<Rigidbody>().useGravity = true;
        }
    }
   //initial velocity according to speed (km/h) g- gravity, distance is magnitude at x or z
    Vector3 CalculateVelocityBySpeedAndGravity(Vector3 origin,Vector3 target ,float speed ,float gravity)
    {
        
        // Converts km/h to m/s by multiplying by 5/18: 72 km/h becomes 20 m/s.
        float SpeedMeterpersec = (speed*5)/18;

        Vector3 offsetXZ=target-origin;
        offsetXZ.y=0;
        // Assumes the horizontal speed holds over the whole flat distance: 20 units at 20 m/s
        // gives 1 second.
        float estimatedtimeToTarget=offsetXZ.magnitude/SpeedMeterpersec;
        return calculateBestThrowSpeedByGravity(origin,target,estimatedtimeToTarget,gravity);
    }
    //Get Intial calculated velocity to make the ball reach the target depending on gravity
    Vector3 calculateBestThrowSpeedByGravity(Vector3 origin, Vector3 target, float timeToTarget,float gravity)
    {
        Vector3 toTarget = target - origin;
        Vector3 toTargetXZ = toTarget;
        toTargetXZ.y = 0;
 
        // calculate xz and y
        float y = toTarget.y;
        float xz = toTargetXZ.magnitude;
 
        // calculate starting speeds for xz and y. Physics forumulase deltaX = v0 * t + 1/2 * a * t * t
        // where a is "-gravity" but only on the y plane, and a is 0 in xz plane.
        // so xz = v0xz * t + 1/2 * 0 * t * t
        // and y = v0y * t + 1/2 * gravity * t * t
        float t = timeToTarget;
        Vector3 GravityVec=new Vector3(0,gravity,0);
        // Solves y = v0y*t - g*t*t/2 for v0y using gravity's magnitude, so its sign doesn't
        // matter: y = -1, t = 1 and g = 9.81 give v0y = -1 + 4.905 = 3.905.
        float v0y = y / t + 0.5f * GravityVec.magnitude * t;
        float v0xz = xz / t;
 
        // create result vector for calculated starting speeds
        Vector3 result = toTargetXZ.normalized;        // get direction of xz but with magnitude 1
        result *= v0xz;                                // set magnitude of xz to v0xz (starting speed in xz plane)
        result.y = v0y;                                // set y to v0y (starting speed of y plane)
 
        return result;
    }
    
    //Calcualting reach time of the projectile in x direction
    float CalculateTimeToReachPosition(Vector3 origin, Vector3 expectedPos,Vector3 velocity,float gravity)
    {
        // Time comes from the x axis alone, distance along x divided by x velocity: 12 units at 6
        // units per second gives 2 seconds.
        float resultantX = (expectedPos.x - origin.x);
        float timeToReach = resultantX / velocity.x;
        return timeToReach;
    }
    
    void SetBallAttributes()
    {
        GetBall.SetTrailRenderer(false);
        
        // Detached from the hand so the ball no longer follows the fielder's transform once
        // thrown.
        GetBall.transform.parent = null;
        GetBall.GetComponent<Rigidbody>().isKinematic = false;
    }
    
    void InvokeResetGameAfterBallReachesToStumpsOnOverThrow()
    {
        DebugUtils.Log("----------------8", 8, DebugCategory.ALL);
        CGameModuleHandler.Instance.SetGameReadyForReset(false);
    }

    public override void OnExit()
    {
        // Cancels every pending Invoke timer on this component, including the reset; the bounce
        // coroutine started with StartCoroutine is not stopped by this.
        CancelInvoke();
    }

    public override void TriggerEnter(Collider aCollider)
    {
        base.TriggerEnter(aCollider);
    }
}
