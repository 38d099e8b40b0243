/*
 * Bowling state registered under BowlingAgonyState; enter and exit only run the base behaviour.
 */
using UnityEngine;

public class CBowlingAgonyState : CBowlingState
{
    public override void Initialize()
    {
        StateEvent = EStateEvents.BowlingAgonyState;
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
}//class CBowlingAgonyState ends here
