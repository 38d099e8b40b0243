/*
 * Non-striker state used when the other batsman has been run out. On entry it plays the
 * other-got-run-out animation.
 */
using UnityEngine;

public class CNonStrikerOtherGotRunout : CNonStrikerState
{
    public CNonStrikerOtherGotRunout() : base()
    {
    }
    public override void Initialize()
    {
        base.Initialize();
        m_stateEvent = CNonStrikerState.StateEvents.OtherGotRunOut;
    }

    public override void OnEnter()
    {
        base.OnEnter();
        // Guarded so that entering this state with no non-striker assigned does nothing beyond the
        // base entry.
        if (NonStriker != null)
        {
            NonStriker.PlayAnimation(CAnimationEnums.BatsmanAnimation.OtherGotRunout, 0);
        }
    }

    public override void OnExit()
    {
        base.OnExit();
    }
}
