/*
 * Umpire state keyed as NotOut; when it is entered, the base class captures the umpire list and
 * then every listed umpire plays the not-out animation.
 */
using UnityEngine;
using LORROTEC;
public class CUmpireNotOutState : CUmpireState
{
    public CUmpireNotOutState()
    {
    }

    public override void Initialize()
    {
        base.Initialize();
        m_stateEvent = CUmpireState.StateEvents.NotOut;
    }

    public override void OnEnter()
    {
        base.OnEnter();
        CUmpireModuleHandler.Instance.PlayUmpireAnimation(CAnimationEnums.UmpireAnimation.UM_tumpire_not_out, m_lstOfUmpire);
    }
}
