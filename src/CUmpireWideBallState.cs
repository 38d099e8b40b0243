/*
 * Umpire state keyed as WideBall; when it is entered, the base class captures the umpire list and
 * then every listed umpire plays the wide-ball animation.
 */
using UnityEngine;
using LORROTEC;
public class CUmpireWideBallState : CUmpireState 
{
    public CUmpireWideBallState()
    {
    }

    public override void Initialize()
    {
        base.Initialize();
        m_stateEvent = CUmpireState.StateEvents.WideBall;
    }

    public override void OnEnter()
    {
        base.OnEnter();
        CUmpireModuleHandler.Instance.PlayUmpireAnimation(CAnimationEnums.UmpireAnimation.UM_tumpire_wide_ball, m_lstOfUmpire);
    }
}
