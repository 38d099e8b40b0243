/*
 * Idle striker state: entering tells the game FSM that the striker's none state has started;
 * leaving, when the player bats, stops the idle-state coroutine on the player stats card singleton
 * and hides its animation.
 */
using UnityEngine;

public class CStrikerNone : CStrikerState
{
    public CStrikerNone() { }

    public override void Initialize()
    {
        base.Initialize();
        m_stateEvent = StateEvents.None;
    }

    public override void OnEnter()
    {
        base.OnEnter();
        GameFSM.OnStrikerNoneStateInitialization();
    }

    public override void OnExit()
    {
        base.OnExit();
        // Only the player's own batsman drives the stats card, so nothing is stopped when the
        // player is bowling.
        if( CGameSettings.IsPlayerBatting ) { 
            MBSingleton<CPlayerStatsOnCardAtActionOrIdle>.Instance.StopCouroutineForIdleState(true);
            MBSingleton<CPlayerStatsOnCardAtActionOrIdle>.Instance.HideAnimation();
        }

    }
}
