/*
 * Runs the AI-chosen fielder to the collision point, arriving when CollisionTime minus
 * m_UniformPickAnimationTime has passed. Meanwhile, the first nearest-fielders entry runs toward
 * the same point at a reduced speed in support. OnEnter resets state, picks both fielders, works
 * out the direction and ground distance, and derives the speed needed to cover that distance in
 * the available time. Fixed updates move both transforms by hand. When the main run time is up the
 * FSM goes to throwing; if the ball reaches the boundary, runs are scored and the FSM goes to
 * slow-down. The global m_ISSecondNearestFielderRunning flag tracks whether the support fielder is
 * still moving.
 */
using UnityEngine;

public class CFielderNormalFieldingState : CFieldingState
{
    private float m_FielderRunningSpeed;
    private float m_RunningTime;
    private float requiredTimeToReach;
    private float distanceBetweenFielder;
    private Vector3 m_vecDirection;
    private Vector3 m_vecSecondPlayerDirection;
    private CFielder newFielder;
    private CFielder secondNearestFielder;
    private LORROTEC.CFieldingAIData m_FieldingAIData;
    private Transform m_BallTransform;

    private bool m_StartManualTransform;
    private bool m_StartSecondPlayerManualTransform;
    private bool startFixedupdate;
    private bool m_IsRunsCalculated;

    public CFielderNormalFieldingState()
        : base()
    { }

    public override void Initialize()
    {
        base.Initialize();

        m_stateEvent = StateEvents.FielderNormalFieldingState;
    }

    public override void OnEnter()
    {
        base.OnEnter();

        // Reset must come first because it sets newFielder to null and clears the second-fielder
        // flag, and both are set again by the calls that follow.
        ResetRunningParameters();
        SelectAndSetFielderParameters();
        m_BallTransform = CObjectBehaviourSingleton<CBallModuleHandler>.Instance.Ball.m_transform;

        newFielder.LootAtCollisionPoint(m_FieldingAIData.CollisionPoint);

        StartSecondNearestFielderRunning();

        // The direction must be computed before the timing step, which reads
        // distanceBetweenFielder from it.
        CalculateRunningDirectionVector();
        CalculateWaitTimeAndStartRunning();
    }

    private void CalculateWaitTimeAndStartRunning()
    {
        // This is the time available for running; for example, a CollisionTime of 2.5 and a
        // m_UniformPickAnimationTime of 0.5 leave 2.0 s.
        m_RunningTime = m_FieldingAIData.CollisionTime - CFieldingSetting.m_UniformPickAnimationTime;

        if (m_RunningTime < 0.0f)
        {
            // A floor of 0.01 s keeps the speed division below finite when the ball arrives before
            // the pick time has run.
            m_RunningTime = 0.0100f;
        }

        // The distance is shortened by m_AvgTransformInAnimation and clamped at zero.
        distanceBetweenFielder = distanceBetweenFielder - CFieldingSetting.m_AvgTransformInAnimation;
        distanceBetweenFielder = distanceBetweenFielder < 0 ? 0 : distanceBetweenFielder;
        requiredTimeToReach = distanceBetweenFielder / newFielder.m_RunningSpeed;

        // Both branches set the speed to distance over running time, so the fielder arrives
        // exactly as m_RunningTime ends. For example, 8 units over 2.0 s gives speed 4 and a
        // requiredTimeToReach of 2.0.
        if (requiredTimeToReach < m_RunningTime)
        {
            m_FielderRunningSpeed = distanceBetweenFielder / m_RunningTime;
            requiredTimeToReach = distanceBetweenFielder / m_FielderRunningSpeed;
            StartRunningAnimation();
        }
        else
        {
            m_FielderRunningSpeed = distanceBetweenFielder / m_RunningTime;
            requiredTimeToReach = distanceBetweenFielder / m_FielderRunningSpeed;
            StartRunningAnimation();
        }
    }

    public override void FixGameUpdate(float a_fDeltaTime)
    {
        base.FixGameUpdate(a_fDeltaTime);

        if (startFixedupdate)
        {
            Vector3 l_ballPos = m_BallTransform.position;
            l_ballPos.y = 0.0f;
            if (l_ballPos.magnitude >= CGameSettings.m_BoundaryCheck && !m_IsRunsCalculated)
            {
                m_IsRunsCalculated = true;
                CGameFSM.ModuleHandler.CalculateRunScored(false);
                // Runs are scored at once; one second later the HUD and umpire appear and the FSM
                // moves to slow-down.
                Invoke("InvokeCalculateRunScored", 1.0f);
            }

            if (m_StartManualTransform)
            {
                newFielder.m_Transform.position = newFielder.m_Transform.position + (m_vecDirection * m_FielderRunningSpeed * a_fDeltaTime);
            }

            if (m_StartSecondPlayerManualTransform)
            {
                // The support fielder runs at its own speed scaled by
                // m_SpeedPercentageForSecondFielder, and is checked every step to see whether it
                // is close enough to stop.
                secondNearestFielder.m_Transform.position = secondNearestFielder.m_Transform.position + (m_vecSecondPlayerDirection * (secondNearestFielder.m_RunningSpeed * CFieldingSetting.m_SpeedPercentageForSecondFielder) * a_fDeltaTime);
                CheckDistance();
            }

        }
    }

    private void CheckDistance()
    {
        Vector3 l_secondFielderPos = m_FieldingAIData.CollisionPoint - secondNearestFielder.transform.position;
        l_secondFielderPos.y = 0.0f;

        // Only the ground-plane distance counts, so height differences are ignored.
        if (l_secondFielderPos.magnitude < CFieldingSetting.m_TransformInSlowDown)
        {
            m_StartSecondPlayerManualTransform = false;
            CFieldingSetting.m_ISSecondNearestFielderRunning = false;
            secondNearestFielder.PlayAnimation(CAnimationEnums.FielderAnimation.fielder_run_slow_down);
        }
    }

    private void CalculateRunningDirectionVector()
    {
        m_vecDirection = m_FieldingAIData.CollisionPoint - newFielder.transform.position;
        m_vecDirection.y = 0.0f;
        distanceBetweenFielder = m_vecDirection.magnitude;
        m_vecDirection.Normalize();
    }

    private void StartRunningAnimation()
    {
        // With zero distance the speed is 0, and 0/0 in float gives NaN. NaN fails this test, so
        // the fielder skips running and goes straight to throwing.
        if (requiredTimeToReach > 0)
        {
            float l_FielderAnimSpeed = CGameModuleHandler.Instance.GetNormalisedFielderRunningAnimationSpeed(m_FielderRunningSpeed);
            newFielder.PlayAnimationWithSpeed(CAnimationEnums.FielderAnimation.fielder_run, l_FielderAnimSpeed);

            // If the ball can't be fielded, no timer is set. The fielder then keeps running until
            // the boundary callback or a state change stops it.
            if (m_FieldingAIData.CanBallBeFielded)
            {
                Invoke("InvokePlayAnimationAfterRunningTimeOver", requiredTimeToReach);
            }

            m_StartManualTransform = true;
        }
        else
        {
            InvokePlayAnimationAfterRunningTimeOver();
        }
    }

    private void InvokePlayAnimationAfterRunningTimeOver()
    {
        m_StartManualTransform = false;
        GameFSM.FieldingChangeStateTo(StateEvents.FielderThrowingState);
    }

    private void SelectAndSetFielderParameters()
    {
        m_FieldingAIData = CGameFSM.ModuleHandler.GetFieldingAIData();
        newFielder = CFieldingFSM.Instance.ListOfFielder[m_FieldingAIData.FielderID];
        newFielder.m_amIFieldingTheBall = true;
        newFielder.m_StartPos = newFielder.transform.position;
        m_FielderRunningSpeed = newFielder.m_RunningSpeed;
    }

    private void StartSecondNearestFielderRunning()
    {
        CFieldingSetting.m_ISSecondNearestFielderRunning = true;
        // The support fielder is the first nearest-fielders entry, parsed from its string form.
        int l_secondFielderID = int.Parse(m_FieldingAIData.NearestFieldersList.GetByIndex(0).ToString());
        secondNearestFielder = CFieldingFSM.Instance.ListOfFielder[l_secondFielderID];
        secondNearestFielder.LootAtCollisionPoint(m_FieldingAIData.CollisionPoint);
        float l_FielderAnimSpeed = CGameModuleHandler.Instance.GetNormalisedFielderRunningAnimationSpeed(secondNearestFielder.m_RunningSpeed);
        secondNearestFielder.PlayAnimationWithSpeed(CAnimationEnums.FielderAnimation.fielder_run, l_FielderAnimSpeed);

        m_vecSecondPlayerDirection = m_FieldingAIData.CollisionPoint - secondNearestFielder.transform.position;
        m_vecSecondPlayerDirection.y = 0.0f;
        m_vecSecondPlayerDirection.Normalize();

        m_StartSecondPlayerManualTransform = true;
    }

    #region INVOKE_FUNCTIONS

    private void InvokeCalculateRunScored()
    {
        CGameFSM.ModuleHandler.CheckScoreHUDAndShowUmpire();
        GameFSM.FieldingChangeStateTo(StateEvents.FielderSlowDownState);
        m_StartManualTransform = false;
    }
    #endregion

    public void ResetRunningParameters()
    {
        m_RunningTime = 0.0f;
        startFixedupdate = false;
        m_BallTransform = null;
        newFielder = null;
        m_FielderRunningSpeed = 0.0f;
        m_StartManualTransform = false;
        m_StartSecondPlayerManualTransform = false;
        requiredTimeToReach = 0.0f;
        startFixedupdate = true;
        m_IsRunsCalculated = false;
        CFieldingSetting.m_ISSecondNearestFielderRunning = false;
    }

    public override void OnExit()
    {
        base.OnExit();
        startFixedupdate = false;
        // CancelInvoke drops any pending throwing or scoring callback, so none of them fires after
        // the state is left.
        CancelInvoke();
    }
}
