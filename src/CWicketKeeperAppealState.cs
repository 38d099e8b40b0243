/*
 * Keeper's appeal state: after the base entry logic it plays the appeal animation on the keeper
 * owned by the module handler singleton; Initialize tags the state with its event and exit only
 * defers to the base class.
 */
using UnityEngine;

/// <summary>
/// C wicket keeper appeal state.
/// </summary>
public class CWicketKeeperAppealState : CWicketKeeperState
{
    #region Public_Methods

    public CWicketKeeperAppealState()
    {
    }

    public override void Initialize()
    {
        StateEvent = EStateEvents.WicketKeeperAppealState;
        base.Initialize();
    }

    public override void OnEnter()
    {
        base.OnEnter();
        CObjectBehaviourSingleton<CWicketKeeperModuleHandler>.Instance.WicketKeeper.PlayAnimation(CAnimationEnums.WicketKeeperAnimation.wicketkeeper_appeal);
    }

    public override void OnExit()
    {
        base.OnExit();
    }
    #endregion
}
