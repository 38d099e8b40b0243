/*
 * Game state for the fielding team's stadium entry. It only sets its state event, and entering or
 * exiting does nothing beyond the base class calls.
 */
using UnityEngine;




public class CStadiumEntryBowlingTeamState : CGameState
{
    public CStadiumEntryBowlingTeamState()
    {

    }


    public override void Initialize()
    {
        base.Initialize();
        m_stateEvent = CGameState.StateEvents.FIELDINGTEAMSTADIUMENTRY_STATE;
    }


    public override void OnEnter()
    {
        base.OnEnter();
    }

    public override void OnExit()
    {
        base.OnExit();
    }

}
