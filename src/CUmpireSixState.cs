/*
 * Umpire state keyed as Six; when it is entered, the base class captures the umpire list and then
 * every listed umpire plays the six animation.
 */
using UnityEngine;
using LORROTEC;
public class CUmpireSixState : CUmpireState
{
    public CUmpireSixState()
    {
    }

    public override void Initialize()
    {
        base.Initialize();
        m_stateEvent = CUmpireState.StateEvents.Six;
    }

    public override void OnEnter()
    {
        base.OnEnter();
        CUmpireModuleHandler.Instance.PlayUmpireAnimation(CAnimationEnums.UmpireAnimation.UM_tumpire_six, m_lstOfUmpire);
    }
}
