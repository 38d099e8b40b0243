/*
 * Non-striker-end idle state; on entry it plays the idle animation on the non-striker stumps,
 * which also switches their glow off.
 */
using UnityEngine;

public class CStumpsNonStrikerIdleState : CStumpsNonStrikerState
{

    public override void Initialize()
    {
        base.Initialize();
        m_stateEvent = StateEvents.NonStrikerIdle;
    }

    #region State Events

    public override void OnEnter()
    {
        base.OnEnter();

		CObjectBehaviourSingleton<CStumpsModuleHandler>.Instance.NonStrikerStumps.PlayAnimation( CAnimationEnums.StumpsAnimation.Idle , false );
    }
    #endregion
}
