/*
 * Plays a jump catch for the AI-chosen fielder, timed so that the animation's catch frame meets
 * the ball at the collision time. If the ball arrives later than the jump lasts, the animation is
 * delayed by the difference and plays at normal speed. If the ball arrives sooner, the fielder is
 * moved to match the catch frame and the animator is sped up to fit. On either path, the ball's
 * rigidbody stops being kinematic, its collider is enabled and the caught commentary plays as the
 * animation starts. Fixed updates then score the runs once if the ball reaches the boundary.
 */
using System.Collections.Generic;
using UnityEngine;

public class CFielderJumpCatchState : CFieldingState
{
    private List<int> FielderIDs;
    private LORROTEC.CFieldingAIData m_FieldingAIData;
    private float waitTime;
    private float m_AnimatorSpeed;

    private bool startFixedupdate;
    private bool m_IsRunsCalculated;
    private Transform m_BallTransform;
    private CFielder newFielder;
    public CFielderJumpCatchState()
        : base()
    {
    }

    public override void Initialize()
    {
        base.Initialize();

        m_stateEvent = StateEvents.FielderJumpCatchState;
    }

    public override void OnEnter()
    {
        base.OnEnter();

        m_FieldingAIData = CGameFSM.ModuleHandler.GetFieldingAIData();

        FielderIDs = new List<int>();

        FielderIDs.Add(m_FieldingAIData.FielderID);

        // Example: with m_TimeForJumpcatch at 0.8 and CollisionTime at 1.1, the animation starts
        // after a 0.3 s wait.
        if (m_FieldingAIData.CollisionTime >= CFieldingSetting.m_TimeForJumpcatch)
        {
            waitTime = m_FieldingAIData.CollisionTime - CFieldingSetting.m_TimeForJumpcatch;
            Invoke("InvokePlayAnimationAfterWaitTimeOver", waitTime);

            newFielder = CFieldingFSM.Instance.ListOfFielder[m_FieldingAIData.FielderID];
            newFielder.m_amIFieldingTheBall = true;

            newFielder.ActivateHeadIK();
            // The height of the collision point drives the animator's Jump_Height parameter on
            // both paths.
            newFielder.SetAnimatorParameter("Jump_Height", m_FieldingAIData.CollisionPoint.y);
        }
        else
        {
            float l_actualTime = m_FieldingAIData.CollisionTime;
            // This is the ratio of animation length to the time left; for example, 0.8 / 0.4 gives
            // speed 2, so the jump completes in 0.4 s.
            m_AnimatorSpeed = (CFieldingSetting.m_TimeForJumpcatch / l_actualTime);

            waitTime = 0.0f;
            newFielder = CFieldingFSM.Instance.ListOfFielder[m_FieldingAIData.FielderID];
            newFielder.m_amIFieldingTheBall = true;
            Vector3 l_catchFrameTransform = CGameFSM.ModuleHandler.GetCatchFramePosition(CAnimationEnums.FielderAnimation.fielder_jump_catch);
            // Only this path moves the fielder so its catch frame lines up with the collision
            // point.
            newFielder.SetFielderPositionAsPerAnimationForThrowBackNew(m_FieldingAIData.CollisionPoint, l_catchFrameTransform);
            newFielder.SetAnimatorParameter("Jump_Height", m_FieldingAIData.CollisionPoint.y);
            PlayAnimationFast();
        }

        m_BallTransform = CObjectBehaviourSingleton<CBallModuleHandler>.Instance.Ball.m_transform;

        startFixedupdate = true;
        m_IsRunsCalculated = false;
    }

    public override void FixGameUpdate(float a_fDeltaTime)
    {
        base.FixGameUpdate(a_fDeltaTime);

        if (startFixedupdate)
        {
            Vector3 l_ballPos = m_BallTransform.position;
            l_ballPos.y = 0.0f;

            float l_distance = l_ballPos.magnitude;
            if (l_distance >= CGameSettings.m_BoundaryCheck && !m_IsRunsCalculated)
            {
                m_IsRunsCalculated = true;
                CGameFSM.ModuleHandler.CalculateRunScored(false);
                // Runs are scored at once; the HUD and umpire follow 0.2 s later.
                Invoke("InvokeCalculateRunScored", 0.2f);
            }
        }
    }

    private void PlayAnimationFast()
    {
        GameFSM.PlayCommentary(CGameSoundManager.CommentaryType.caught);

        CBall l_ball = CObjectBehaviourSingleton<CBallModuleHandler>.Instance.Ball;
        // These are the same ball steps as the delayed callback below; this path also applies the
        // animator speed worked out in OnEnter.
        l_ball.m_rigidBody.isKinematic = false;
        l_ball.m_collider.enabled = true;

        newFielder.SetAnimatorSpeed(m_AnimatorSpeed);

        GameFSM.PlayFielderAnimationInAnimator(GameFSM.AnimationHashIDs.FL_sfielder_jump_catch, FielderIDs);
    }
    #region INVOKE_FUNCTIONS
    private void InvokePlayAnimationAfterWaitTimeOver()
    {

        GameFSM.PlayCommentary(CGameSoundManager.CommentaryType.caught);

        CBall l_ball = CObjectBehaviourSingleton<CBallModuleHandler>.Instance.Ball;
        l_ball.m_rigidBody.isKinematic = false;
        l_ball.m_collider.enabled = true;

        GameFSM.PlayFielderAnimationInAnimator(GameFSM.AnimationHashIDs.FL_sfielder_jump_catch, FielderIDs);
    }

    private void InvokeCalculateRunScored()
    {
        CGameFSM.ModuleHandler.CheckScoreHUDAndShowUmpire();
    }

    #endregion

    public override void OnExit()
    {
        startFixedupdate = false;
        base.OnExit();
    }
}
