/*
 * Non-striker ready-to-run state. Entering it hands control to
 * GameFSM.OnNonStrikerRunReadyToRunStateInitialization, and exiting does only the base work.
 */
using UnityEngine;

public class CNonStrikerReadyToRunState : CNonStrikerState
{
    public CNonStrikerReadyToRunState() : base()
    {
    }
    public override void Initialize()
    {
        base.Initialize();
        m_stateEvent = CNonStrikerState.StateEvents.ReadyToRun;
    }
    public override void OnEnter()
    {
        base.OnEnter();
        GameFSM.OnNonStrikerRunReadyToRunStateInitialization();
    }

    public override void OnExit()
    {
        base.OnExit();
    }
}
