/*
 * Runs the chosen fielder into a skid toward the ball's collision point and then hands over to the
 * skid throw state. The run speed is scaled so that the fielder covers the distance in exactly the
 * time window. OnEnter resets the state, reads the AI data, aims the fielder, sets the timing and
 * then starts the second nearest fielder. FixGameUpdate moves both fielders by hand each tick,
 * stops the second one once it is close enough and watches for the ball crossing the boundary;
 * OnExit cancels pending invoke callbacks.
 */
using System;
using LORROTEC;
using UnityEngine;
using Random = UnityEngine.Random;

public class CFielderSkidRunState : CFieldingState 
{
    float m_FielderRunningSpeed;
    float m_RunningTime;
    float requiredTimeToReach;
    float distanceBetweenFielder;
    Vector3 m_vecDirection;
    Vector3 m_vecSecondPlayerDirection;

    CFielder newFielder;
    CFielder secondNearestFielder;
    CFieldingAIData m_FieldingAIData;
    Transform m_BallTransform;
    /// <summary>
    /// Turned on by StartRunningAnimation and off by the timed callbacks; it gates newFielder's
    /// per-tick movement.
    /// </summary>
    bool m_StartManualTransform;
    bool m_StartSecondPlayerManualTransform;
    bool startFixedupdate;
    bool m_IsRunsCalculated;
    #region FSMFunctions
    public CFielderSkidRunState()
    {

    }

    public override void Initialize()
    {
        base.Initialize();
        m_stateEvent = CFieldingState.StateEvents.FielderSkidRunState;
    }

    public override void OnEnter()
    {
        base.OnEnter();
        // The reset runs first because it nulls newFielder, which SelectAndSetFielderParameters
        // then fills.
        ResetRunningParameters();
        SelectAndSetFielderParameters();
        m_BallTransform = CObjectBehaviourSingleton<CBallModuleHandler>.Instance.Ball.m_transform;
        newFielder.LootAtCollisionPoint(m_FieldingAIData.CollisionPoint);
        CalculateRunningDirectionVector();
        CalculateWaitTimeAndStartRunning();
        StartSecondNearestFielderRunning();
    }

    public override void FixGameUpdate(float a_fDeltaTime)
    {
        base.FixGameUpdate(a_fDeltaTime);

        if (startFixedupdate)
        {
            Vector3 ballPos = m_BallTransform.position;
            ballPos.y = 0;

            // Uses the ball's ground distance from the origin, and the guard flag limits the run
            // calculation to one call per entry.
            if ((ballPos.magnitude >= CGameSettings.m_BoundaryCheck) && (!m_IsRunsCalculated))
            {
                m_IsRunsCalculated = true;
                CGameFSM.ModuleHandler.CalculateRunScored(false);
                Invoke("InvokeCalculateRunScored", 1.0f);
            }
            
            if (m_StartManualTransform == true)
            {
                newFielder.m_Transform.position = newFielder.m_Transform.position + m_vecDirection * m_FielderRunningSpeed * a_fDeltaTime;
            }

            if (m_StartSecondPlayerManualTransform == true)
            {
                // The second fielder moves at the configured fraction of its own speed, and
                // CheckDistance then may stop it.
                secondNearestFielder.m_Transform.position = secondNearestFielder.m_Transform.position + m_vecSecondPlayerDirection * (secondNearestFielder.m_RunningSpeed * CFieldingSetting.m_SpeedPercentageForSecondFielder) * a_fDeltaTime;
                CheckDistance();
            }
        }

    }
    #endregion
    void CalculateRunningDirectionVector()
    {
        m_vecDirection = m_FieldingAIData.CollisionPoint - newFielder.transform.position;
        m_vecDirection.y = 0;
        // The distance is stored before normalizing, and CalculateWaitTimeAndStartRunning reduces
        // it next.
        distanceBetweenFielder = m_vecDirection.magnitude;
        m_vecDirection.Normalize();
    }

    void CalculateWaitTimeAndStartRunning()
    {
        m_RunningTime = m_FieldingAIData.CollisionTime - CFieldingSetting.m_UniformPickAnimationTime;
        // A negative window is replaced by 0.01 so that the speed division has a positive divisor.
        // Example: CollisionTime 0.3 and a pick time of 0.5 give -0.2, which becomes 0.01.
        m_RunningTime = m_RunningTime < 0 ? 0.01f : m_RunningTime;
        // The skid's own travel is removed, 0.4 is added back, and the result is floored at zero.
        // Example: 8 m with an m_MaxTransformInSkid of 2 becomes 6.4 m.
        distanceBetweenFielder = distanceBetweenFielder - CFieldingSetting.m_MaxTransformInSkid + 0.4f;
        distanceBetweenFielder = distanceBetweenFielder < 0 ? 0 : distanceBetweenFielder;

        requiredTimeToReach = distanceBetweenFielder / newFielder.m_RunningSpeed;

        if (requiredTimeToReach < m_RunningTime)
        {
            // A speed of distance divided by time makes requiredTimeToReach equal m_RunningTime.
            // With a distance of 0, the speed is 0 and the time is still m_RunningTime.
            m_FielderRunningSpeed = distanceBetweenFielder / m_RunningTime;
            requiredTimeToReach = m_RunningTime;

            StartRunningAnimation();
        }

        else
        {
            // This sets the same values as the branch above. Example: 6.4 m over a 1 s window
            // gives 6.4 m/s, and requiredTimeToReach becomes 1 s.
            m_FielderRunningSpeed = distanceBetweenFielder / m_RunningTime;
            requiredTimeToReach = m_RunningTime;
            StartRunningAnimation();
        }
    }
    void StartRunningAnimation()
    {
        // The animation speed uses the recomputed speed, not the fielder's base speed.
        float animSpeed = CGameModuleHandler.Instance.GetNormalisedFielderRunningAnimationSpeed (m_FielderRunningSpeed);
        newFielder.PlayAnimationWithSpeed ( CAnimationEnums.FielderAnimation.fielder_run , animSpeed );
        
        if(m_FieldingAIData.CanBallBeFielded == true)
            Invoke( "InvokePlayAnimationAfterRunningTimeOver" , requiredTimeToReach );

        m_StartManualTransform = true;
    }
    /// <summary>
    /// Fires after requiredTimeToReach, which equals the window, and hands over to the skid throw.
    /// </summary>
    void InvokePlayAnimationAfterRunningTimeOver()
    {
        m_StartManualTransform = false;
        GameFSM.FieldingChangeStateTo(CFieldingState.StateEvents.FielderSkidThrowState);
    }
    //-----------------------------------------------------------------------------------
    void SelectAndSetFielderParameters()
    {
        m_FieldingAIData = CGameFSM.ModuleHandler.GetFieldingAIData();

        newFielder = CFieldingFSM.Instance.ListOfFielder[m_FieldingAIData.FielderID];
        newFielder.m_amIFieldingTheBall = true;
        newFielder.m_StartPos = newFielder.transform.position;

        // This base speed is overwritten by CalculateWaitTimeAndStartRunning in the same OnEnter.
        m_FielderRunningSpeed = newFielder.m_RunningSpeed;
    }
    //-----------------------------------------------------------------------------------
    void StartSecondNearestFielderRunning()
    {
        CFieldingSetting.m_ISSecondNearestFielderRunning = true;
        // The first entry of NearestFieldersList is parsed as the second fielder's ID; int.Parse
        // throws if it is not an integer.
        int fielderId = int.Parse(m_FieldingAIData.NearestFieldersList.GetByIndex(0).ToString());

        secondNearestFielder = CFieldingFSM.Instance.ListOfFielder[fielderId];
        secondNearestFielder.LootAtCollisionPoint(m_FieldingAIData.CollisionPoint);
        float animRunSpeed = CGameModuleHandler.Instance.GetNormalisedFielderRunningAnimationSpeed(secondNearestFielder.m_RunningSpeed);
        secondNearestFielder.PlayAnimationWithSpeed(CAnimationEnums.FielderAnimation.fielder_run, animRunSpeed);

        m_vecSecondPlayerDirection = m_FieldingAIData.CollisionPoint - secondNearestFielder.transform.position;
        m_vecSecondPlayerDirection.y = 0;
        m_vecSecondPlayerDirection.Normalize();

        m_StartSecondPlayerManualTransform = true;
    }

    void InvokeCalculateRunScored()
    {
        CGameFSM.ModuleHandler.CheckScoreHUDAndShowUmpire();
        GameFSM.FieldingChangeStateTo(CFieldingState.StateEvents.FielderSlowDownState);
        m_StartManualTransform = false;
    }

    void CheckDistance()
    {
        Vector3 ballPositions = m_FieldingAIData.CollisionPoint - secondNearestFielder.transform.position;
        ballPositions.y = 0;

        // Once the second fielder is within m_TransformInSlowDown of the collision point on the
        // ground plane, it stops moving, the shared flag is cleared and it plays the slow-down
        // animation.
        if (ballPositions.magnitude < CFieldingSetting.m_TransformInSlowDown)
        {
            m_StartSecondPlayerManualTransform = false;
            CFieldingSetting.m_ISSecondNearestFielderRunning = false;
            secondNearestFielder.PlayAnimation(CAnimationEnums.FielderAnimation.fielder_run_slow_down);
        }
    }

    //-----------------------------------------------------------------------------------
    public void ResetRunningParameters()
    {
        m_RunningTime = 0f;
        startFixedupdate = false;
        m_BallTransform = null;
        newFielder = null;
        m_FielderRunningSpeed = 0f;
        m_StartManualTransform = false;
        m_StartSecondPlayerManualTransform = false;

        requiredTimeToReach = 0.0f;
        startFixedupdate = true;
        m_IsRunsCalculated = false;
        // Clearing the shared flag here, and setting it again when the second fielder starts, lets
        // the skid throw state tell whether that fielder is still running.
        CFieldingSetting.m_ISSecondNearestFielderRunning = false;
    }

    public override void OnExit()
    {
        base.OnExit();
        startFixedupdate = false;
        // Cancels pending callbacks, so a throw or boundary transition scheduled here cannot fire
        // after this state has been left.
        CancelInvoke();
    }
}
