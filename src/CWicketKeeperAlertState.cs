/*
 * Keeper's alert state: on entry it runs the base entry logic, then plays the standing-alert
 * animation on the singleton handler's keeper; other hooks only defer to the base.
 */
using UnityEngine;

/// <summary>
/// C wicket keeper alert state.
/// </summary>
public class CWicketKeeperAlertState : CWicketKeeperState
{
    #region Public_Methods

    public CWicketKeeperAlertState()
    {
    }

    public override void Initialize()
    {
        // Set before base.Initialize, so base setup that reads StateEvent sees this state's value.
        StateEvent = EStateEvents.WicketKeeperAlertState;
        base.Initialize();
    }

    public override void OnEnter()
    {
        base.OnEnter();
        CObjectBehaviourSingleton<CWicketKeeperModuleHandler>.Instance.WicketKeeper.PlayAnimation(CAnimationEnums.WicketKeeperAnimation.wicket_keeper_stand_alert);
    }

    public override void OnExit()
    {
        base.OnExit();
    }

    public override void FixGameUpdate(float a_fDeltaTime)
    {
        base.FixGameUpdate(a_fDeltaTime);
    }
    #endregion
}
