/*
 * Runs the AI-chosen fielder to a catching spot just beyond the collision point and starts the
 * catch so it lines up with the ball's arrival. The spot, the run distance and the speed are
 * worked out on entry. If the fielder's own speed gets there early, it runs at that speed and then
 * holds a wait pose. Otherwise it runs faster and goes straight to the catching state. A second
 * fielder from the nearest-fielders list runs in support. Fixed updates move both transforms by
 * hand and score the runs once if the ball reaches the boundary.
 */
using UnityEngine;

public class CFielderRunCatchState : CFieldingState
{
    private float m_FielderRunningSpeed;
    private float distanceBetweenFielder;
    private float m_RunningTime;
    private float requiredTimeToReach;
    private float waitTime;
    private float m_LevelTime;
    private float m_TotalRunTimeInAnimation;
    private Vector3 m_vecDirection;
    private Vector3 m_vecSecondPlayerDirection;

    private LORROTEC.CFieldingAIData m_FieldingAIData;
    private CFielder newFielder;
    private CFielder secondNearestFielder;

    private Transform m_BallTransform;
    private bool m_IsRunsCalculated;
    private bool m_StartManualTransform;
    private bool startFixedupdate;
    private bool m_StartSecondPlayerManualTransform;

    public CFielderRunCatchState()
        : base()
    { }

    public override void Initialize()
    {
        base.Initialize();

        m_stateEvent = StateEvents.FielderRunCatchState;
    }

    public override void OnEnter()
    {
        base.OnEnter();

        // Reset sets the running speed to zero, so SelectAndSetFielderParameters must follow it.
        // That call restores the fielder's own speed, which the early-arrival branch keeps.
        ResetRunningParameters();
        SelectAndSetFielderParameters();
        m_BallTransform = CObjectBehaviourSingleton<CBallModuleHandler>.Instance.Ball.m_transform;

        newFielder.LootAtCollisionPoint(m_FieldingAIData.CollisionPoint);

        m_IsRunsCalculated = false;
        CFieldingSetting.m_ISSecondNearestFielderRunning = false;

        newFielder.LootAtCollisionPoint(m_FieldingAIData.CollisionPoint);

        CalculateRunningDirectionVector();
        CalculateWaitTimeAndStartRunning();
        // The support fielder starts after the main timing is set; the timing step does not read
        // any of its fields.
        StartSecondNearestFielderRunning();
    }

    private void CalculateWaitTimeAndStartRunning()
    {
        m_RunningTime = m_FieldingAIData.CollisionTime - CFieldingSetting.m_UniformPickAnimationTime;

        // A floor of 0.01 s, because the faster-run branch divides by this value.
        m_RunningTime = m_RunningTime < 0 ? 0.01f : m_RunningTime;

        // m_TransformInCatch is taken off the run distance, and the result is clamped at zero.
        distanceBetweenFielder = distanceBetweenFielder - CFieldingSetting.m_TransformInCatch;
        distanceBetweenFielder = distanceBetweenFielder < 0 ? 0 : distanceBetweenFielder;
        requiredTimeToReach = distanceBetweenFielder / newFielder.m_RunningSpeed;

        // Example: 12 units at speed 6 needs 2 s. With 3 s available, the fielder keeps speed 6
        // and waits 1 s.
        if (requiredTimeToReach < m_RunningTime)
        {
            waitTime = m_RunningTime - requiredTimeToReach;
            waitTime = waitTime < 0 ? 0 : waitTime;
        }
        else
        {
            // Example: 12 units with only 1.5 s available gives speed 8. The fielder arrives
            // exactly as m_RunningTime ends, with no wait.
            m_FielderRunningSpeed = distanceBetweenFielder / m_RunningTime;
            requiredTimeToReach = distanceBetweenFielder / m_FielderRunningSpeed;
            waitTime = 0.0f;
        }

        StartRunningAnimationForCatch();
    }

    private void CalculateRunningDirectionVector()
    {
        Vector3 l_catchFrameTransform = CGameFSM.ModuleHandler.GetCatchFramePosition(CAnimationEnums.FielderAnimation.fielder_catch_1);
         Vector3 collisionPoint = m_FieldingAIData.CollisionPoint;

         // The target is pushed out from the collision point along the ground-plane
         // striker-to-ball direction, by the horizontal length of the catch-frame offset. For
         // example, a collision point at (10, 2, 0), a striker crease at the origin and an offset
         // of (0.3, 1.5, 0.4) give a target of (10.5, 0, 0).
         Vector3 strickerToBall = collisionPoint - CGameSettings.m_StrikerEndCreasePosition;
        strickerToBall.y = 0;
        strickerToBall.Normalize();

        l_catchFrameTransform.y = 0;
        Vector3 position = collisionPoint + ( strickerToBall * l_catchFrameTransform.magnitude);

        position.y = 0;

        m_vecDirection = position - newFielder.transform.position;
        m_vecDirection.y = 0.0f;
        // This ground distance feeds the timing step, so this method must run before
        // CalculateWaitTimeAndStartRunning.
        distanceBetweenFielder = m_vecDirection.magnitude;
        m_vecDirection.Normalize();
    }

    public override void FixGameUpdate(float a_fDeltaTime)
    {
        base.FixGameUpdate(a_fDeltaTime);

        if (startFixedupdate)
        {
            Vector3 l_ballPos = m_BallTransform.position;
            l_ballPos.y = 0.0f;
            // The ball's ground-plane distance from the world origin is compared with
            // m_BoundaryCheck, and the check fires only once per entry.
            if (l_ballPos.magnitude >= CGameSettings.m_BoundaryCheck && !m_IsRunsCalculated)
            {
                m_IsRunsCalculated = true;
                CGameFSM.ModuleHandler.CalculateRunScored(false);
                Invoke("InvokeCalculateRunScored", 1.0f);
            }

            if (m_StartManualTransform)
            {
                newFielder.m_Transform.position = newFielder.m_Transform.position + (m_vecDirection * m_FielderRunningSpeed * a_fDeltaTime);
            }

            if (m_StartSecondPlayerManualTransform)
            {
                // The support fielder moves at its own speed scaled by
                // m_SpeedPercentageForSecondFielder until CheckDistance stops it.
                secondNearestFielder.m_Transform.position = secondNearestFielder.m_Transform.position + (m_vecSecondPlayerDirection * (secondNearestFielder.m_RunningSpeed * CFieldingSetting.m_SpeedPercentageForSecondFielder) * a_fDeltaTime);
                CheckDistance();
            }

        }
    }
    private void CheckDistance()
    {
        Vector3 l_secondFielderPos = m_FieldingAIData.CollisionPoint - secondNearestFielder.transform.position;
        l_secondFielderPos.y = 0.0f;

        // Once the support fielder is within m_TransformInSlowDown of the collision point on the
        // ground plane, it stops being moved and plays the slow-down animation.
        if (l_secondFielderPos.magnitude < CFieldingSetting.m_TransformInSlowDown)
        {
            m_StartSecondPlayerManualTransform = false;
            CFieldingSetting.m_ISSecondNearestFielderRunning = false;
            secondNearestFielder.PlayAnimation(CAnimationEnums.FielderAnimation.fielder_run_slow_down);
        }
    }

    private void SelectAndSetFielderParameters()
    {
        m_FieldingAIData = CGameFSM.ModuleHandler.GetFieldingAIData();
        newFielder = CFieldingFSM.Instance.ListOfFielder[m_FieldingAIData.FielderID];
        newFielder.m_amIFieldingTheBall = true;
        newFielder.m_StartPos = newFielder.transform.position;
        m_FielderRunningSpeed = newFielder.m_RunningSpeed;
    }

    private void StartRunningAnimationForCatch()
    {
        m_LevelTime = Time.timeSinceLevelLoad;
        float l_FielderAnimSpeed = CGameModuleHandler.Instance.GetNormalisedFielderRunningAnimationSpeed(m_FielderRunningSpeed);
        newFielder.PlayAnimationWithSpeed(CAnimationEnums.FielderAnimation.fielder_run, l_FielderAnimSpeed);

        if (m_FieldingAIData.CanBallBeFielded)
        {
            // The catch timer is set only when the ball can be fielded. Otherwise the fielder
            // keeps running until the boundary callback or a state change.
            Invoke("InvokePlayAnimationAfterCatchRunningTimeOver", requiredTimeToReach);
        }

        ActivateHeadIK();
        m_StartManualTransform = true;
    }

    private void ActivateHeadIK()
    {
        newFielder.ActivateHeadIK();
    }

    private void StartSecondNearestFielderRunning()
    {
        CFieldingSetting.m_ISSecondNearestFielderRunning = true;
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

    public void ResetRunningParameters()
    {
        m_RunningTime = 0.0f;
        startFixedupdate = false;
        m_BallTransform = null;
        newFielder = null;
        m_FielderRunningSpeed = 0.0f;
        m_StartManualTransform = false;
        waitTime = 0.0f;
        requiredTimeToReach = 0.0f;
        startFixedupdate = true;
    }

    #region INVOKE_FUNCTIONS
    private void InvokePlayAnimationAfterCatchRunningTimeOver()
    {
        m_LevelTime = Time.timeSinceLevelLoad - m_LevelTime;
        m_StartManualTransform = false;
        m_TotalRunTimeInAnimation = Time.timeSinceLevelLoad - m_TotalRunTimeInAnimation;
        // A waitTime of 0 means the fielder arrived on time and catches at once. Otherwise it
        // holds the wait pose, is repositioned to the catch frame and catches after waitTime
        // seconds.
        if (waitTime <= 0)
        {
            GameFSM.FieldingChangeStateTo(StateEvents.FielderCatchingState);
        }
        else
        {
            newFielder.PlayAnimation(CAnimationEnums.FielderAnimation.Fielder_wait_for_catch);
            CalculateAngle();
            Invoke("InvokePlayCatchAnimation", waitTime);
        }
        m_LevelTime = Time.timeSinceLevelLoad;
    }

    private void CalculateAngle()
    {
        Vector3 l_catchFrameTransform = CGameFSM.ModuleHandler.GetCatchFramePosition(CAnimationEnums.FielderAnimation.fielder_catch_1);
        // The catch-frame offset of fielder_catch_1, the same one used to place the run target,
        // positions the fielder relative to the collision point.
        newFielder.SetFielderPositionAsPerAnimationForCatch(m_FieldingAIData.CollisionPoint, l_catchFrameTransform);
    }

    private void InvokePlayCatchAnimation()
    {
        m_LevelTime = Time.timeSinceLevelLoad - m_LevelTime;
        GameFSM.FieldingChangeStateTo(StateEvents.FielderCatchingState);
    }

    private void InvokeCalculateRunScored()
    {
        CGameFSM.ModuleHandler.CheckScoreHUDAndShowUmpire();
        // Runs were scored a second earlier in FixGameUpdate; this step shows the HUD and umpire
        // and then moves the FSM to slow-down.
        GameFSM.FieldingChangeStateTo(StateEvents.FielderSlowDownState);
        m_StartManualTransform = false;
    }
    #endregion

    public override void OnExit()
    {
        base.OnExit();
        startFixedupdate = false;
        // CancelInvoke drops any pending catch, wait or scoring callback once the state is left.
        CancelInvoke();
    }
}
