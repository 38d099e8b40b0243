/*
 * Striker-end idle state; on entry it plays the idle animation on the striker stumps, which also
 * switches their glow off.
 */
using UnityEngine;

public class CStumpsStrikerIdleState : CStumpsStrikerState
{

    public override void Initialize()
    {
        base.Initialize();

        m_stateEvent = StateEvents.StrikerIdle;
    }

    #region State Events

    public override void OnEnter()
    {
        base.OnEnter();

		CObjectBehaviourSingleton<CStumpsModuleHandler>.Instance.StrikerStumps.PlayAnimation( CAnimationEnums.StumpsAnimation.Idle , true );
    }

    #endregion
}
