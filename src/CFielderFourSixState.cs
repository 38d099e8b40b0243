/*
 * Moves a fielder toward a ball that is heading for the boundary, and scores the runs when the
 * ball gets there. On entry it takes the first entry of the AI's nearest-fielders list, turns that
 * fielder toward the collision point and starts its run animation. Each fixed update then moves
 * the fielder's transform toward that point by hand. Each fixed update also checks how far the
 * ball is from the world origin on the ground plane; the first time that distance reaches
 * m_BoundaryCheck, the runs are scored, the fielder slows down and the HUD and umpire are shown.
 * m_IsRunsCalculated keeps the scoring to one pass per entry.
 */
using LORROTEC;
using UnityEngine;

public class CFielderFourSixState : CFieldingState
{
    private CFielder newFielder;
    private CFieldingAIData m_FieldingAIData;
    private UnityEngine.Vector3 m_FielderRunningDirection;
    private Transform m_BallTransform;
    private bool m_StartManualTransform;
    private float m_FielderRunningSpeed;
    private bool m_IsRunsCalculated;
    private bool startFixedupdate;
    public CFielderFourSixState()
        : base()
    {

    }

    public override void Initialize()
    {
        base.Initialize();

        m_stateEvent = StateEvents.FielderFourSixState;
    }

    public override void OnEnter()
    {
        base.OnEnter();

        // Reset has to run before the ball transform is fetched, because it sets m_BallTransform
        // to null. It also leaves startFixedupdate true, so per-frame work starts right after
        // entry.
        ResetRunningParameters();
        m_BallTransform = CObjectBehaviourSingleton<CBallModuleHandler>.Instance.Ball.m_transform;
        m_IsRunsCalculated = false;

        SelectAndSetFielderParameters();
    }

    public override void FixGameUpdate(float a_fDeltaTime)
    {
        base.FixGameUpdate(a_fDeltaTime);

        if (startFixedupdate)
        {
            Vector3 l_ballPos = m_BallTransform.position;
            l_ballPos.y = 0.0f;
            // The distance is measured on the ground plane from the world origin. For example, a
            // ball at (60, 5, 40) gives sqrt(3600 + 1600), about 72.1, which is then compared with
            // m_BoundaryCheck.
            if (l_ballPos.magnitude >= CGameSettings.m_BoundaryCheck && !m_IsRunsCalculated)
            {
                m_IsRunsCalculated = true;
                newFielder.PlayAnimation(CAnimationEnums.FielderAnimation.fielder_run_slow_down);
                m_StartManualTransform = false;
                CGameFSM.ModuleHandler.CalculateRunScored(false);
                // Scoring and the HUD/umpire call happen in the same step here, with no delay.
                CalculateRunScored();
            }

            if (m_StartManualTransform)
            {
                // Each step moves by direction × speed × delta time; at speed 7 and a delta of
                // 0.02 that is 0.14 units per fixed step.
                newFielder.m_Transform.position = newFielder.m_Transform.position + (m_FielderRunningDirection * m_FielderRunningSpeed * a_fDeltaTime);

                // Unlike the ball check, this test uses the full position, height included.
                if (newFielder.m_Transform.position.magnitude > CGameSettings.m_BoundaryCheck)
                {
                    newFielder.PlayAnimation(CAnimationEnums.FielderAnimation.fielder_run_slow_down);
                    m_StartManualTransform = false;
                }
            }
        }
    }

    private void CalculateRunScored()
    {
        CGameFSM.ModuleHandler.CheckScoreHUDAndShowUmpire();
    }

    private void SelectAndSetFielderParameters()
    {
        m_FieldingAIData = CGameFSM.ModuleHandler.GetFieldingAIData();
        // The running fielder comes from the first nearest-fielders entry, converted through its
        // string form, not from FielderID.
        int l_PlayerID = int.Parse(m_FieldingAIData.NearestFieldersList.GetByIndex(0).ToString());
        newFielder = CFieldingFSM.Instance.ListOfFielder[l_PlayerID];

        m_FielderRunningSpeed = newFielder.m_RunningSpeed;
        newFielder.LootAtCollisionPoint(m_FieldingAIData.CollisionPoint);
        float l_FielderAnimSpeed = CGameModuleHandler.Instance.GetNormalisedFielderRunningAnimationSpeed(m_FielderRunningSpeed);
        newFielder.PlayAnimationWithSpeed(CAnimationEnums.FielderAnimation.fielder_run, l_FielderAnimSpeed);

        m_FielderRunningDirection = m_FieldingAIData.CollisionPoint - newFielder.transform.position;
        m_FielderRunningDirection.y = 0.0f;
        m_FielderRunningDirection.Normalize();

        m_StartManualTransform = true;
    }

    public void ResetRunningParameters()
    {
        startFixedupdate = false;
        m_BallTransform = null;
        newFielder = null;
        m_FielderRunningSpeed = 0.0f;
        m_StartManualTransform = false;

        startFixedupdate = true;
    }

    public override void OnExit()
    {
        base.OnExit();

        startFixedupdate = false;
        CancelInvoke();
    }

}
