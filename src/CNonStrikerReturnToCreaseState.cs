/*
 * Non-striker return-to-crease state. Entry calls
 * GameFSM.OnNonStrikerRunReturnToCreaseStateInitialization, and the state adds no per-tick logic
 * of its own.
 */
using UnityEngine;

public class CNonStrikerReturnToCreaseState : CNonStrikerState
{
    public CNonStrikerReturnToCreaseState() : base()
    {
    }
    public override void Initialize()
    {
        base.Initialize();
        m_stateEvent = CNonStrikerState.StateEvents.ReturnToCrease;
    }
    public override void OnEnter()
    {
        base.OnEnter();
        GameFSM.OnNonStrikerRunReturnToCreaseStateInitialization();
    }

    public override void OnExit()
    {
        base.OnExit();
    }

}
