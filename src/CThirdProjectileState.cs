/*
 * Moves the batted ball along a chain of analytic parabolas instead of physics. On entry it reads
 * the bat hit data, derives the first velocity from direction, force and elevation, and makes the
 * rigidbody kinematic; each fixed update then adds the delta time and places the ball at the point
 * of the current arc for that time. At the end of each arc the landing point becomes the next
 * start and the velocity is reflected and damped through two curves, until its speed falls below
 * the stopping magnitude. Near the boundary it hands over to the rope bounce state, and once past
 * 30 units it plays commentary or crowd sound a single time per entry.
 */
using UnityEngine;

public class CThirdProjectileState : CBallState {

    Transform m_BallTransformRef;

    /// <summary>
    /// Time since the flight began, advanced each fixed update and cleared in OnExit.
    /// </summary>
    float m_CumTime;
    Vector3 m_InitialVelocity;
    Vector3 m_Velocity = Vector3.zero;
    /// <summary>
    /// Launch velocity of the arc being drawn; replaced at every bounce.
    /// </summary>
    Vector3 m_IntialSavedVelocity;
    float m_FirstProjectileTime;
    /// <summary>
    /// Time since flight start at which the current arc ends.
    /// </summary>
    float m_CumulativeTrajectoriesTime;
    /// <summary>
    /// Time since flight start at which the current arc began.
    /// </summary>
    float m_previousTrajectoryTime;
    /// <summary>
    /// Duration of the current arc.
    /// </summary>
    float m_CurrentProjectileTime;
    Vector3 m_CurrentPos;
    Vector3 m_CurrentVelocity;

    public bool ResetAll = false;

    public static float m_MinHeightToRollBall;
    /// <summary>
    /// Static, so the apex height last computed is shared by all instances.
    /// </summary>
    static float m_MaxHeightOfBallDuringProjectile;
    public bool StartRollingTheBall = false;
    public bool startFixUpdate = false;

    Vector3 m_direction;
    float m_magnitude;
    float m_elevationAngle;
    
    Vector3 m_StartPos;
    AnimationCurve m_BounceFactor;
    AnimationCurve m_SpeedFactor;

    CBowlingSimulation BowlingSimulationRef;

    int bounceCount = 0;

    Vector3 finalPosition;

    private bool m_IsOutFieldSoundPlayed = false;
    
    public CThirdProjectileState()
    {

    }
    
    public override void Initialize()
    {
        base.Initialize();
        m_stateEvent = StateEvents.ThirdProjectile;
        
    }

    public override void OnEnter()
    {
        base.OnEnter();
        m_BallTransformRef = CObjectBehaviourSingleton<CBallModuleHandler>.Instance.Ball.m_transform;
        // Needs m_BallTransformRef, set on the line above, because the start position is read from
        // it.
        SetThirdProjectileParameters(GameFSM.GetBallBatHitData());
        m_IsOutFieldSoundPlayed = false;

        // Invoke finds the popup method by this name one second after entry.
        Invoke("InvokeTriggerTimingPopup", 1f);
    }

    void InvokeTriggerTimingPopup()
    {
        CGameModuleHandler.Instance.TriggerTimingPopup();
    }

    public override void FixGameUpdate(float a_fDeltaTime) {

        base.FixGameUpdate(a_fDeltaTime);

        if (startFixUpdate) {
            m_CumTime = m_CumTime + a_fDeltaTime;
            // Position is set directly each step; the rigidbody is kinematic, so physics does not
            // move the ball.
            m_BallTransformRef.position = GetBallPositionByHeight (m_CumTime);
            // In nets mode the ball is only moved; boundary and sound checks are skipped.
            if(GameFSM.CurrentGameMode == CGameFSM.EGameMode.Nets)
            {
                return;
            }
            // The boundary test uses distance from the world origin.
            if (m_BallTransformRef.position.magnitude > CGameSettings.m_BoundaryCheck) {
                GetBall.SetTrailRenderer (false);
            }
            // Hands over to the rope bounce when the ball is past the boundary while rolling, or
            // within half a unit of the boundary distance and below the roll height: a boundary of
            // 65 gives a band of 64.5 to 65.5. The last computed velocity becomes the rope kick.
            if (m_BallTransformRef.position.magnitude > CGameSettings.m_BoundaryCheck && StartRollingTheBall
                || m_BallTransformRef.position.magnitude > (CGameSettings.m_BoundaryCheck - 0.5f) 
                && m_BallTransformRef.position.magnitude < (CGameSettings.m_BoundaryCheck + 0.5f) 
                && m_BallTransformRef.position.y < CGameSettings.m_MinBounceRoll) {
                 CRopeBounceState state = GetFSM().GetStateByTransitionEvent<CRopeBounceState>(StateEvents.RopeBounceState);
                state.SetValues(m_CurrentVelocity);
                TransitionTo(StateEvents.RopeBounceState);
            }

            if (!m_IsOutFieldSoundPlayed)
            {
                // Fires once per entry, only after the fielding AI has finished; six takes
                // priority over four, and the crowd cheer plays only when the ball was not caught.
                if(m_BallTransformRef.position.magnitude > 30f && CFieldingSetting.m_IsFieldingAiCalculationDone)
                {
                    LORROTEC.CFieldingAIData data = CGameFSM.ModuleHandler.FieldingModuleHandler.FieldingAIData;

                    if(data.IsSix)
                    {
                        GameFSM.PlayCommentary(CGameSoundManager.CommentaryType.six);
                    }
                    else if(data.IsFour)
                    {
                        GameFSM.PlayCommentary(CGameSoundManager.CommentaryType.four);
                    }
                    else if(!data.ISBallCatched)
                    {
                        GameFSM.PlayIngameEventSounds(SoundType.sfx_cricket_inGame_crowd_cheer_outfield_01);
                    }
                    m_IsOutFieldSoundPlayed = true;
                }
            }        
        }
    }

    /// <summary>
    /// Helper Method
    /// directly calls method which calculates possition by height and distance by using velocity and gravity
    /// Sets the ball according to the reached position.
    /// </summary>
    /// <param name="aTime"></param>
    public Vector3 GetBallPositionByHeight(float aTime)
    {
        // The first arc starts from the hit position with the initial velocity; later arcs use the
        // saved velocity and a time relative to the arc's start.
        if (aTime <= m_FirstProjectileTime)
        {
            return GetBallPositionByVelocity(m_StartPos, m_InitialVelocity, aTime);
        }
        CGameSettings.IsFirstBounce = true;
        // At most one bounce is processed per call; a larger jump is caught up on following calls,
        // with the height held at ball radius meanwhile.
        if (aTime > m_CumulativeTrajectoriesTime)
        {
            if (ShouldStopBall())
            {
                // A stopped ball stays at the last computed position.
                return finalPosition;
            }
                 
            m_previousTrajectoryTime =  m_CumulativeTrajectoriesTime;
            // Rebases time onto the new arc before the update below extends the cumulative end
            // time.
            aTime = aTime - m_CumulativeTrajectoriesTime;
            UpdateVelocityAndStartPosAfterBounceNew();
            return GetBallPositionByVelocity(m_StartPos, m_IntialSavedVelocity, aTime);
        }
        else
        {
            if (ShouldStopBall())
            {
                return finalPosition;
            }
            aTime = aTime - m_previousTrajectoryTime;
            return GetBallPositionByVelocity(m_StartPos, m_IntialSavedVelocity, aTime);
        }
    }

    public void SetThirdProjectileParameters(CProjectileDataWithDirectionElevation a_shot)
    {
        m_direction = a_shot.m_vecDirection;
        m_magnitude = a_shot.m_forceMagnitude;
        m_elevationAngle = a_shot.m_elevationAngle;
        m_CumulativeTrajectoriesTime = 0;
        m_StartPos = m_BallTransformRef.position;
        StartRollingTheBall = false;

        CalculateInitialVelocity();

        GetBall.m_rigidBody.isKinematic = true;
        GetBall.m_collider.enabled = true;

        bounceCount = 0;
        ResetAll = false;
        startFixUpdate = true;
    }

    private void ResetProjectileParameters()
    {
        m_CumTime = 0f;
        m_Velocity = Vector3.zero;
    }

    public void CalculateInitialVelocity()
    {
        // The horizontal direction keeps unit length and y is set to the absolute sine of the
        // elevation before scaling, so direction (1,0,0), 30 degrees and magnitude 20 give (20,
        // 10, 0).
        Vector3 vel = m_direction.normalized;
        vel.y = Mathf.Sin(m_elevationAngle * Mathf.Deg2Rad);
        vel.y = vel.y < 0? -1*vel.y:vel.y;
        vel *= m_magnitude;
        m_InitialVelocity = vel;
        m_IntialSavedVelocity = m_InitialVelocity;
        m_FirstProjectileTime = GetProjectileTimeToReachGround(m_InitialVelocity, m_StartPos);
        // All three timings start at the first arc's length, so the second arc's local time is
        // measured from the first landing.
        m_CumulativeTrajectoriesTime = m_FirstProjectileTime;
        m_previousTrajectoryTime = m_FirstProjectileTime;
        m_CurrentProjectileTime = m_FirstProjectileTime;
    }

    public void UpdateVelocityAndStartPosAfterBounceNew()
    {
        m_CurrentPos = GetBallPositionByVelocity(m_StartPos, m_IntialSavedVelocity, m_CurrentProjectileTime);
        m_StartPos = m_CurrentPos;
        // Velocity at landing is v + g*t for the arc that just ended.
        m_IntialSavedVelocity = m_IntialSavedVelocity + CGameSettings.m_GravityVector * m_CurrentProjectileTime;
        float magnitude = m_IntialSavedVelocity.magnitude;
        Vector3 dir = m_IntialSavedVelocity / magnitude;
        float yVelocity = m_IntialSavedVelocity.y;
        float change = 0;

        // The bounce curve is sampled at the vertical speed normalized to 0..1 over the configured
        // maximum; the result scales the reflected vertical speed.
        change = CObjectBehaviourSingleton<CBallModuleHandler>.Instance.m_BounceFactorThirdProjectile.Evaluate(CUtilities.NormaliseInRange(Mathf.Abs(yVelocity), 0, CGameSettings.m_MaxSpeedUPDirectionParameterForThirdProjectile, 0, 1.0f));
        // Grounded shots lose extra vertical speed on their first seven bounces.
        if (CGameSettings.ShotType == CGameSettings.EShotType.Grounded && bounceCount < 7)
        {
            change *= CGameSettings.m_FrictionForGroundedShot;
        }
        yVelocity = yVelocity * -1 * change;
        m_IntialSavedVelocity.y = yVelocity;

        // Horizontal speed is rescaled by the speed curve, sampled at total speed normalized the
        // same way, along the pre-bounce direction.
        Vector3 force = CObjectBehaviourSingleton<CBallModuleHandler>.Instance.m_SpeedFactorThirdProjectile.Evaluate(CUtilities.NormaliseInRange(magnitude, 0, CGameSettings.m_MaxSpeedParameterForThirdProjectile, 0, 1.0f))  * magnitude * dir;

        m_IntialSavedVelocity.x = force.x;
        m_IntialSavedVelocity.z = force.z;

        m_CurrentProjectileTime = GetProjectileTimeToReachGround(m_IntialSavedVelocity, m_StartPos);

        m_CumulativeTrajectoriesTime = m_CumulativeTrajectoriesTime + m_CurrentProjectileTime;
        bounceCount++;

        // On the first bounce, while the elevation card hasn't been shown, the landing distance
        // from the striker's stumps is passed to the tutorial before it is shown.
        if (bounceCount == 1 && !MBSingleton<FTUECardManager>.Instance.m_FTUE_Batsman_Elevation_Shown)
        {
            MBSingleton<FTUECardManager>.Instance.m_Distance_Travelled = (int)Vector3.Distance(m_CurrentPos, CObjectBehaviourSingleton<CStumpsModuleHandler>.Instance.StrikerStumps.transform.position);
            MBSingleton<FTUECardManager>.Instance.FTUEBatsmanElevation();               
        }  
    }

    float CalculateAngleOfImpact(Vector3 velocity)
    {
        // Angle in degrees from the y and x components only.
        float angle = Mathf.Atan(velocity.y / velocity.x);
        angle = Mathf.Rad2Deg * angle;
        return angle;
    }
    /// <summary>
    /// Using initial velocity and Position returns the reach time when velocity is 0, using gravity.
    /// </summary>
    /// <param name="a_Velocity"></param>
    /// <param name="a_InitialPosition"></param>
    /// <returns></returns>
    public float GetProjectileTimeToReachGround(Vector3 a_Velocity, Vector3 a_InitialPosition)
    {
        float vel = a_Velocity.y;
        // Time to the apex is v/|g|; the rise is v*t + g*t*t/2, which assumes gravity points down.
        float timeForVelocityZero = vel/Mathf.Abs(CGameSettings.m_GravityVector.y);
        float posWhenFinalVelocityZero =vel*timeForVelocityZero + 0.5f*CGameSettings.m_GravityVector.y * timeForVelocityZero* timeForVelocityZero;
        float maxPos = a_InitialPosition.y  + posWhenFinalVelocityZero;
        m_MaxHeightOfBallDuringProjectile = maxPos;
        // An apex no higher than the roll height switches the ball to rolling for the rest of the
        // flight.
        if (m_MaxHeightOfBallDuringProjectile <= CGameSettings.m_MinBounceRoll)
        {
            StartRollingTheBall = true;
        }
        // Fall time from the apex to height zero: v = 9.81, g = -9.81 and start height 1 give a
        // rise of 4.905, an apex of 5.905, a fall of about 1.097 and a total of about 2.097
        // seconds.
        float time = Mathf.Sqrt(2 * maxPos / Mathf.Abs(CGameSettings.m_GravityVector.y));

        time = timeForVelocityZero + time;

        return time;
    }
	
    /// <summary>
    /// Process depending on simple physics equation
    /// </summary>
    /// <param name="a_StartPos"></param>
    /// <param name="a_vecVelocity"></param>
    /// <param name="time"></param>
    /// <returns></returns>
    public Vector3 GetBallPositionByVelocity(Vector3 a_StartPos, Vector3 a_vecVelocity, float time)
    {
         // Stores the position for ShouldStopBall and the velocity for the rope handover as side
         // effects.
         finalPosition = a_StartPos + a_vecVelocity * time + CGameSettings.m_GravityVector * time * time * 0.5f;
        Vector3 gV = CGameSettings.m_GravityVector;
        m_CurrentVelocity = a_vecVelocity + gV*time;
        // The ball never draws below its radius and is pinned there once rolling.
        if (finalPosition.y <= CGameSettings.m_ballRadius || StartRollingTheBall)
        {
            finalPosition.y = CGameSettings.m_ballRadius;
        }
        return finalPosition;
    }

    private bool ShouldStopBall()
    {
        // Tested on the current arc's launch velocity, not the instantaneous one; ResetAll tells
        // outside code the ball has stopped.
        if (m_IntialSavedVelocity.magnitude < CGameSettings.m_StoppingMagnitude)
        {
            ResetAll = true;
            return true;            
        }
        return false;
    }

    public override void OnExit()
    {
        base.OnExit();
        ResetProjectileParameters();
    }
}
