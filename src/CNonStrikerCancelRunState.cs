/*
 * Non-striker state for a cancelled run. On entry it plays the cancel-run animation and schedules
 * a return to the Run state half a second later. Exiting first cancels that pending call, so it
 * cannot fire after another state has taken over.
 */
using UnityEngine;

public class CNonStrikerCancelRunState : CNonStrikerState
{
    public CNonStrikerCancelRunState() : base()
    {
    }
    public override void Initialize()
    {
        base.Initialize();
        m_stateEvent = CNonStrikerState.StateEvents.CancelRun;
    }

    public override void OnEnter()
    {
        base.OnEnter();
        NonStriker.PlayAnimation(CAnimationEnums.BatsmanAnimation.CancelRun, 0);
        Invoke("InvokeRunAgain", 0.5f);
    }
    void InvokeRunAgain()
    {
        m_NonStrikerFSM.TransitionTo(StateEvents.Run);
    }
    public override void OnExit()
    {
        CancelInvoke("InvokeRunAgain");
        base.OnExit();
    }
}
