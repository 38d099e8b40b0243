/*
 * Umpire state keyed as FreeHit; when it is entered, the base class captures the umpire list and
 * then every listed umpire plays the free-hit animation.
 */
using UnityEngine;
using LORROTEC;

public class CUmpireFreeHitState : CUmpireState {

    public CUmpireFreeHitState()
    {
    }

    public override void Initialize()
    {
        base.Initialize();
        m_stateEvent = CUmpireState.StateEvents.FreeHit;
    }

    public override void OnEnter()
    {
        base.OnEnter();
        CUmpireModuleHandler.Instance.PlayUmpireAnimation(CAnimationEnums.UmpireAnimation.UM_tumpire_free_hit, m_lstOfUmpire);
    }
}
