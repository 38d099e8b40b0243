using UnityEngine;

/// <summary>
/// C wicket keeper idle state.
/// </summary>
public class CWicketKeeperIdleState : CWicketKeeperState
{
    #region Public_Methods

    public CWicketKeeperIdleState()
    {
    }

    public override void Initialize()
    {
        StateEvent = EStateEvents.WicketKeeperIdleState;
        base.Initialize();
    }

    public override void OnEnter()
    {
        base.OnEnter();
        // The idle pose also puts the keeper back on his spot for the bowler's type.
        CObjectBehaviourSingleton<CWicketKeeperModuleHandler>.Instance.WicketKeeper.PlayAnimation(CAnimationEnums.WicketKeeperAnimation.wicket_keeper_idle);
    }

    public override void OnExit()
    {
        base.OnExit();
    }
    #endregion
}
