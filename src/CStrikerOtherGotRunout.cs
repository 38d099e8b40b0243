/*
 * Striker state used when the other batsman is run out: entering plays the OtherGotRunout
 * animation and nothing more.
 */
using UnityEngine;

public class CStrikerOtherGotRunout : CStrikerState
{
    public CStrikerOtherGotRunout() { }

    public override void Initialize()
    {
        base.Initialize();
        m_stateEvent = StateEvents.OtherGotRunOut;
    }

    public override void OnEnter()
    {
        base.OnEnter();
        Striker.PlayAnimation(CAnimationEnums.BatsmanAnimation.OtherGotRunout, 0.0f, true);
    }

    public override void OnExit()
    {
        base.OnExit();
    }
}
