/*
 * Umpire state keyed as NoBall; when it is entered, the base class captures the umpire list and
 * then every listed umpire plays the no-ball animation.
 */
using UnityEngine;
using LORROTEC;
public class CUmpireNoBallState : CUmpireState 
{
    public CUmpireNoBallState()
    {
    }

    public override void Initialize()
    {
        base.Initialize();
        m_stateEvent = CUmpireState.StateEvents.NoBall;
    }

    public override void OnEnter()
    {
        base.OnEnter();
        CUmpireModuleHandler.Instance.PlayUmpireAnimation(CAnimationEnums.UmpireAnimation.UM_tumpire_no_ball, m_lstOfUmpire);
    }
}
