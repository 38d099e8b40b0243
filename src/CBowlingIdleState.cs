/*
 * Readies the bowler between deliveries. On entry it clears ball detachment, resets attempt and
 * animator triggers, and sets the left-hand blend from the bowling hand. It then plays idle,
 * positions the bowler and puts the ball in hand.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CBowlingIdleState : CBowlingState
{
    public override void Initialize()
    {
        StateEvent = EStateEvents.BowlingIdleState;
        base.Initialize();
    }

    public override void OnEnter()
    {
        base.OnEnter();
        CBowler l_oBowler = CObjectBehaviourSingleton<CBowlingModuleHandler>.Instance.Bowler;
        CGameSettings.m_IsBallDetached = false;
        l_oBowler.DisableAllAttemptTriggers();
        // BL_fLefty is 1 for a left bowling hand and 0 for any other hand value.
        if (l_oBowler.IGPlayer.m_PlayerModelDetail.BowlingHand == CPlayerModel.EPlayerHandness.Left)
        {
            l_oBowler.Animator.SetFloat(CGameFSM.Instance.AnimationHashIDs.BL_fLefty, 1);
        }
        else
        {
            l_oBowler.Animator.SetFloat(CGameFSM.Instance.AnimationHashIDs.BL_fLefty, 0);
        }
        // Run, alert, catching and celebration triggers still set from the previous ball are
        // cleared before idle plays, so they cannot fire afterwards.
        l_oBowler.ReSetAnimatorTrigger(GameFSM.AnimationHashIDs.BL_bRun);
        l_oBowler.ReSetAnimatorTrigger(GameFSM.AnimationHashIDs.BL_bStandAlert);
        l_oBowler.ReSetAnimatorTrigger(GameFSM.AnimationHashIDs.BL_bCatchingAndStumping);
        l_oBowler.ReSetAnimatorTrigger(GameFSM.AnimationHashIDs.FL_tfielder_celebration);
        l_oBowler.ReSetAnimatorTrigger(GameFSM.AnimationHashIDs.FL_tfielder_catch_celebration_1);
        l_oBowler.PlayAnimationInAnimator(GameFSM.AnimationHashIDs.BL_IdleStateHash);
        CObjectBehaviourSingleton<CBowlingModuleHandler>.Instance.SetBowlerPosition();
        // The bowler is positioned now and again one frame later by the SetPosition coroutine.
        StartCoroutine(SetPosition());
        CObjectBehaviourSingleton<CBallModuleHandler>.Instance.ChangeStateTo(CBallState.StateEvents.InHand);
    }
    /// <summary>
    /// Yields a single frame, then repeats the bowler positioning.
    /// </summary>
    IEnumerator SetPosition()
    {
        yield return null;
        CObjectBehaviourSingleton<CBowlingModuleHandler>.Instance.SetBowlerPosition();
    }
    public override void OnExit()
    {
        base.OnExit();
    }
}//class CBowlingIdleState ends here
