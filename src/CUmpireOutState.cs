/*
 * Umpire state keyed as Out; when it is entered, the base class captures the umpire list and then
 * every listed umpire plays the out animation.
 */
using UnityEngine;
using LORROTEC;
public class CUmpireOutState : CUmpireState {

    public CUmpireOutState()
    {
    }

    public override void Initialize()
    {
        base.Initialize();
        m_stateEvent = CUmpireState.StateEvents.Out;
    }

    public override void OnEnter()
    {
        base.OnEnter();
        CUmpireModuleHandler.Instance.PlayUmpireAnimation(CAnimationEnums.UmpireAnimation.UM_tumpire_out, m_lstOfUmpire);
    }
}
