using UnityEngine;

/// <summary>
/// C wicket keeper collect miss ball state.
/// </summary>
public class CWicketKeeperCollectMissBallState : CWicketKeeperState
{
    #region Public_Methods

    public CWicketKeeperCollectMissBallState()
    {
    }

    public override void Initialize()
    {
        StateEvent = EStateEvents.WicketKeeperCollectMissBallState;
        base.Initialize();
    }

    public override void OnEnter()
    {
        base.OnEnter();
        // Plays the catch chosen by SetAnimationForWicketkeeper, timed so its catch frame meets the
        // ball the batsman missed.
        CObjectBehaviourSingleton<CWicketKeeperModuleHandler>.Instance.WicketKeeper.PlayAnimation(CObjectBehaviourSingleton<CWicketKeeperModuleHandler>.Instance.m_CatchAnimation.m_Animation);
    }

    public override void OnExit()
    {
        base.OnExit();
    }
    #endregion
}
