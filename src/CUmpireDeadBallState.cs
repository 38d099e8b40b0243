/*
 * Umpire state keyed as DeadBall; when it is entered, the base class captures the umpire list and
 * then every listed umpire plays the dead-ball animation.
 */
using UnityEngine;
using LORROTEC;

public class CUmpireDeadBallState : CUmpireState {

    public CUmpireDeadBallState()
    {
    }

    public override void Initialize()
    {
        base.Initialize();
        m_stateEvent = CUmpireState.StateEvents.DeadBall;
    }

    public override void OnEnter()
    {
        base.OnEnter();
        CUmpireModuleHandler.Instance.PlayUmpireAnimation(CAnimationEnums.UmpireAnimation.UM_tumpire_dead_ball, m_lstOfUmpire);
    }

}
