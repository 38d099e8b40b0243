/*
 * Keeper's celebration state: on entry it plays the celebration animation and, for an LBW
 * dismissal, first also moves both batsmen into their out states.
 */
using UnityEngine;

/// <summary>
/// C wicket keeper celebration state.
/// </summary>
public class CWicketKeeperCelebrationState : CWicketKeeperState
{
    #region Public_Methods

    public CWicketKeeperCelebrationState()
    {
    }

    public override void Initialize()
    {
        StateEvent = EStateEvents.WicketKeeperCelebrationState;
        base.Initialize();
    }

    public override void OnEnter()
    {
        base.OnEnter();
        // Only for LBW: the striker goes to the Runout state and the non-striker to OtherGotRunOut
        // before the celebration animation starts.
        if (CGameSettings.WicketType == CGameSettings.EWicketType.LBW)
        {
            GameModuleHandler.BatsmanModuleHandler.StrikerChangeStateTo(CStrikerState.StateEvents.Runout);
            GameModuleHandler.BatsmanModuleHandler.NonStrikerChangeStateTo(CNonStrikerState.StateEvents.OtherGotRunOut);
        }

        CObjectBehaviourSingleton<CWicketKeeperModuleHandler>.Instance.WicketKeeper.PlayAnimation(CAnimationEnums.WicketKeeperAnimation.wicket_keeper_celebration);
    }

    public override void OnExit()
    {
        base.OnExit();
    }
    #endregion    
}
