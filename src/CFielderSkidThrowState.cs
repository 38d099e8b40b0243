/*
 * Starts the fielder's pick-up at the end of a skid. OnEnter finds which side of the fielder the
 * ball lies on and plays the matching skidding pick animation with IK on the hand of the same
 * name. It then hands the ball back to physics, slows the second nearest fielder if a run state
 * left it running, and plays a slide sound.
 */
using System;
using LORROTEC;
using UnityEngine;
using Random = UnityEngine.Random;

public class CFielderSkidThrowState : CFieldingState
{

    CFieldingAIData m_FieldingAIData;
    CFielder newFielder;
    CFielder secondNearestFielder;
    public Transform m_KeeperTransform;
    bool m_ISBallOnRightSide;
    float m_ReverseLerpTime = 0.1f;
    #region FSMFunction
    public CFielderSkidThrowState()
    {

    }

    public override void Initialize()
    {
        m_stateEvent = CFieldingState.StateEvents.FielderSkidThrowState;
        base.Initialize();
    }

    public override void OnEnter()
    {
        base.OnEnter();
        m_KeeperTransform = CObjectBehaviourSingleton<CWicketKeeperModuleHandler>.Instance.WicketKeeper.transform;
        m_ISBallOnRightSide = false;
        SelectAndSetFielderParameters();
        m_ISBallOnRightSide = ISBallOnRightSide();
        // Stores the fielder's position at the end of the skid in a shared setting.
        CFieldingSetting.m_StartPosVector = newFielder.transform.position;
        Vector3 m_vecDirectionWhenExit = m_FieldingAIData.CollisionPoint - newFielder.transform.position;
        m_vecDirectionWhenExit.y = 0;

        // When the ball is on the fielder's right, the left-pick animation and left-hand IK are
        // used; otherwise the right ones are.
        if (m_ISBallOnRightSide)
        {
            newFielder.PlayAnimationInAnimator(GameFSM.AnimationHashIDs.FL_sfielder_skidding_throw_back_pick_left);
            ActivateIKForleftHand();
        }
        else
        {
            newFielder.PlayAnimationInAnimator(GameFSM.AnimationHashIDs.FL_sfielder_skidding_throw_back_pick_right);
            ActivateIKForRightHand();
        }

        CBall ball = CObjectBehaviourSingleton<CBallModuleHandler>.Instance.Ball;
        // With the body non-kinematic and the collider enabled, the ball is moved by physics
        // again.
        ball.m_rigidBody.isKinematic = false;
        ball.m_collider.enabled = true;

        // The run states set this flag and CheckDistance clears it, so the fielder is slowed only
        // if it is still running.
        if (CFieldingSetting.m_ISSecondNearestFielderRunning)
        {
            CFieldingSetting.m_ISSecondNearestFielderRunning = false;
            StopSecondNearestFielder();
        }

        CGameFSM.Instance.PlayIngameEventSounds(SoundType.sfx_cricket_inGame_player_slide_grass_01, newFielder.transform.position);
    }

    bool ISBallOnRightSide()
    {
        // InverseTransformPoint gives the ball in the fielder's local space; a negative x means
        // left, and an x of exactly 0 counts as right.
        if (newFielder.transform.InverseTransformPoint(CObjectBehaviourSingleton<CBallModuleHandler>.Instance.Ball.m_transform.position).x < 0)
        {
            return false;
        }
        return true;
    }

    void ActivateIKForleftHand()
    {
        // Both hands get the same timing values, and only the hand differs.
        newFielder.ActivateIKAfterThisTimeForLeftHand(0.3f, 0.2f, m_ReverseLerpTime);
    }

    void ActivateIKForRightHand()
    {
        newFielder.ActivateIKAfterThisTimeForRightHand(0.3f, 0.2f, m_ReverseLerpTime);
    }






    void SelectAndSetFielderParameters()
    {
        m_FieldingAIData = CGameFSM.ModuleHandler.GetFieldingAIData();
        newFielder = CFieldingFSM.Instance.ListOfFielder[m_FieldingAIData.FielderID];
    }

    void StopSecondNearestFielder()
    {
        // This is the same first entry of NearestFieldersList that the run states used, so the
        // same fielder is slowed.
        int fielderId = int.Parse(m_FieldingAIData.NearestFieldersList.GetByIndex(0).ToString());
        secondNearestFielder = CFieldingFSM.Instance.ListOfFielder[fielderId];
        secondNearestFielder.LootAtCollisionPoint(m_FieldingAIData.CollisionPoint);
        secondNearestFielder.PlayAnimation(CAnimationEnums.FielderAnimation.fielder_run_slow_down);
    }
    #endregion

    public override void OnExit()
    {
        base.OnExit();
    }
}
