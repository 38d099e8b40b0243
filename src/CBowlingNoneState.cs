/*
 * Bowling state registered under BowlingNone; enter and exit only run the base behaviour.
 */
using UnityEngine;

public class CBowlingNoneState : CBowlingState
{
    public override void Initialize()
    {
        StateEvent = EStateEvents.BowlingNone;
        base.Initialize();
    }
    public override void OnEnter()
    {
        base.OnEnter();
    }
    public override void OnExit()
    {
        base.OnExit();
    }
}//class CBowlingNoneState ends here
