/*
 * Entered when the running state's timer ends; on entry it sets the bowler's stand-alert trigger,
 * and update and exit only run the base behaviour.
 */
using UnityEngine;

public class CBowlingWaitForThrowState : CBowlingState
{
    public override void Initialize()
    {
        StateEvent = EStateEvents.BowlingWaitForThrowState;
        base.Initialize();
    }

    public override void OnEnter()
    {
        base.OnEnter();
        CObjectBehaviourSingleton<CBowlingModuleHandler>.Instance.Bowler.SetAnimatorTrigger(GameFSM.AnimationHashIDs.BL_bStandAlert);
    }

    public override void GameUpdate(float a_fDeltaTime)
    {
        base.GameUpdate(a_fDeltaTime);
    }

    public override void OnExit()
    {
        base.OnExit();
    }
}//class CBowlingWaitForThrowState ends here
