/*
 * Non-striker run-out state. Entering it plays the run-out animation. It has no per-tick logic, so
 * it stays until another transition is requested.
 */
using UnityEngine;

public class CNonStrikerRunout : CNonStrikerState
{
    public CNonStrikerRunout() : base()
    {
    }
    public override void Initialize()
    {
        base.Initialize();
        m_stateEvent = CNonStrikerState.StateEvents.Runout;
    }

    public override void OnEnter()
    {
        base.OnEnter();
        NonStriker.PlayAnimation(CAnimationEnums.BatsmanAnimation.Runout, 0);
    }

    public override void OnExit()
    {
        base.OnExit();
    }
}
