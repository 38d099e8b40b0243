/*
 * Striker state for a missed or dead ball: on enter it plays the MissedBall animation with 0 and
 * true as its extra arguments, and does nothing more.
 */
using UnityEngine;

public class CStrikerMissedOrDeadBallState : CStrikerState
{
    public CStrikerMissedOrDeadBallState() { }
    public override void Initialize()
    {
        base.Initialize();
        m_stateEvent = StateEvents.MissedOrDeadBallState;
    }

    public override void OnEnter()
    {
        base.OnEnter();
        Striker.PlayAnimation(CAnimationEnums.BatsmanAnimation.MissedBall, 0.0f, true);
    }

    public override void OnExit()
    {
        base.OnExit();
    }
}
