/*
 * Bowling state registered under BowlingThrowCatchState; enter, update and exit only forward to
 * the base behaviour.
 */
using UnityEngine;

public class CBowlingThrowCatchState : CBowlingState
{
    public override void Initialize()
    {
        StateEvent = EStateEvents.BowlingThrowCatchState;
        base.Initialize();
    }

    public override void OnEnter()
    {
        base.OnEnter();
    }

    public override void GameUpdate(float a_fDeltaTime)
    {
        base.GameUpdate(a_fDeltaTime);
    }

    public override void OnExit()
    {
        base.OnExit();
    }
}//class CBowlingThrowCatchState ends here
