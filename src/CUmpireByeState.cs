/*
 * Umpire state keyed as Bye; when it is entered, the base class captures the umpire list and then
 * every listed umpire plays the bye animation.
 */
using UnityEngine;
using LORROTEC;

public class CUmpireByeState : CUmpireState {

    public CUmpireByeState()
    {
    }

    public override void Initialize()
    {
        base.Initialize();
        m_stateEvent = CUmpireState.StateEvents.Bye;
    }

    public override void OnEnter()
    {
        base.OnEnter();
        CUmpireModuleHandler.Instance.PlayUmpireAnimation(CAnimationEnums.UmpireAnimation.UM_tumpire_bye, m_lstOfUmpire);
    }
}
