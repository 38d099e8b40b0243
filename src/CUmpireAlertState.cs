/*
 * Umpire state keyed as Alert; when it is entered, the base class captures the umpire list and
 * then every listed umpire plays the alert animation.
 */
using UnityEngine;

using LORROTEC;
public class CUmpireAlertState : CUmpireState
{
    public CUmpireAlertState()
    {
    }

    public override void Initialize()
    {
        base.Initialize();
        m_stateEvent = CUmpireState.StateEvents.Alert;
    }

    public override void OnEnter()
    {
        base.OnEnter();
        CUmpireModuleHandler.Instance.PlayUmpireAnimation(CAnimationEnums.UmpireAnimation.UM_tumpire_alert, m_lstOfUmpire);
    }
}
