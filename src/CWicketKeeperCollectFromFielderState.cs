/*
 * Keeper's collect-from-fielder state: on entry it plays whichever animation is held in the
 * keeper's m_RunoutCatchAnimation, which the module handler's SetBallThrowTime chooses from the
 * ball hit area just before switching here.
 */
using UnityEngine;

/// <summary>
/// C wicket keeper collect from fielder state.
/// </summary>
public class CWicketKeeperCollectFromFielderState : CWicketKeeperState
{
    #region Public_Methods

    public CWicketKeeperCollectFromFielderState()
    {
    }

    public override void Initialize()
    {
        StateEvent = EStateEvents.WicketKeeperCollectFromFielderState;
        base.Initialize();
    }

    public override void OnEnter()
    {
        base.OnEnter();
        CObjectBehaviourSingleton<CWicketKeeperModuleHandler>.Instance.WicketKeeper.PlayAnimation(CObjectBehaviourSingleton<CWicketKeeperModuleHandler>.Instance.WicketKeeper.m_RunoutCatchAnimation.m_Animation);
    }

    public override void OnExit()
    {
        base.OnExit();
    }
    #endregion
}
