/*
 * Non-striker idle state. Its only work is to notify GameFSM through
 * OnNonStrikerIdleStateInitialization each time the state is entered.
 */
using UnityEngine;

public class CNonStrikerIdle : CNonStrikerState
{
    public CNonStrikerIdle() : base()
    {
    }
    public override void Initialize()
    {
        base.Initialize();
        m_stateEvent = CNonStrikerState.StateEvents.Idle;
    }

    public override void OnEnter()
    {
        base.OnEnter();
        GameFSM.OnNonStrikerIdleStateInitialization();
    }

    public override void OnExit()
    {
        base.OnExit();
    }
}
