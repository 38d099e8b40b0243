using UnityEngine;

/// <summary>
/// C wicket keeper wait for throw state.
/// </summary>
public class CWicketKeeperWaitForThrowState : CWicketKeeperState
{
    #region Public_Methods

    public CWicketKeeperWaitForThrowState()
    {
    }

    public override void Initialize()
    {
        StateEvent = EStateEvents.WicketKeeperWaitForThrowState;
        base.Initialize();
    }

    public override void OnEnter()
    {
        base.OnEnter();
        // The stumping-alert pose is chosen from the area the ball went to.
        CObjectBehaviourSingleton<CWicketKeeperModuleHandler>.Instance.OnWicketKeeperWaitForThrowState();
    }

    public override void OnExit()
    {
        base.OnExit();
    }
    #endregion
}
