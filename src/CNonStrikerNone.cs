/*
 * Default non-striker state with event None. On entry it calls
 * GameFSM.OnNonStrikerNoneStateInitialization, and it has no exit logic of its own.
 */
using UnityEngine;

public class CNonStrikerNone : CNonStrikerState
{
    public CNonStrikerNone() : base()
    {
    }
    public override void Initialize()
    {
        base.Initialize();
        m_stateEvent = CNonStrikerState.StateEvents.None;
    }

    public override void OnEnter()
    {
        base.OnEnter();
        GameFSM.OnNonStrikerNoneStateInitialization();
    }
}
