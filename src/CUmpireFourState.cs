/*
 * Umpire state keyed as Four; when it is entered, the base class captures the umpire list and then
 * every listed umpire plays the four animation.
 */
using UnityEngine;
using LORROTEC;

public class CUmpireFourState : CUmpireState 
{
    public CUmpireFourState()
    {
    }

    public override void Initialize()
    {
        base.Initialize();
        m_stateEvent = CUmpireState.StateEvents.Four;
    }

    public override void OnEnter()
    {
        base.OnEnter();
        CUmpireModuleHandler.Instance.PlayUmpireAnimation(CAnimationEnums.UmpireAnimation.UM_tumpire_four, m_lstOfUmpire);
    }
}
