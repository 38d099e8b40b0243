/*
 * State of the wicket keeper's state machine that plays the relaxed idle animation on entry.
 * Initialize sets its state event and then runs the base setup.
 */
using UnityEngine;

/// <summary>
/// C wicket keeper relax idle state.
/// </summary>
public class CWicketKeeperRelaxIdleState : CWicketKeeperState
{
    #region Public_Methods

    public CWicketKeeperRelaxIdleState()
    {
    }

    public override void Initialize()
    {
        StateEvent = EStateEvents.WicketKeeperRelaxIdleState;
        base.Initialize();
    }

    public override void OnEnter()
    {
        base.OnEnter();
        CObjectBehaviourSingleton<CWicketKeeperModuleHandler>.Instance.WicketKeeper.PlayAnimation(CAnimationEnums.WicketKeeperAnimation.wicket_keeper_relax_idle);
    }

    public override void OnExit()
    {
        base.OnExit();
    }
    #endregion
}
