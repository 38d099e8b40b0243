/*
 * Handles a called-off delivery. On entry the non-striker goes idle, the bowler gets the dead-ball
 * trigger and the striker enters the missed-or-dead-ball state. After m_waitTime seconds of
 * GameUpdate time, the ball type is set to a dead ball and the game module is asked to reset.
 */
using UnityEngine;

public class CBowlingCancelState : CBowlingState
{
    public float m_waitTime = 3f;
    /// <summary>
    /// Makes the timeout fire at most once per entry; OnEnter clears it together with the timer.
    /// </summary>
    bool m_doOnce = false;
    float m_currentTime = 0f;
    int bowlerAnimHash;

    public override void Initialize()
    {
        StateEvent = EStateEvents.BowlingCancelState;
        base.Initialize();
    }
    public override void OnEnter()
    {
        base.OnEnter();
        GameFSM.NonStrikerChangeStateTo(CNonStrikerState.StateEvents.Idle);
        StartCancel();
        m_currentTime = 0f;
        m_doOnce = false;
        GameFSM.StrikerChangeStateTo(CStrikerState.StateEvents.MissedOrDeadBallState);
    }
    void StartCancel()
    {
        CBowler l_oBowler = CObjectBehaviourSingleton<CBowlingModuleHandler>.Instance.Bowler;
        l_oBowler.SetAnimatorTrigger(GameFSM.AnimationHashIDs.BL_tTriggerDeadBall);
    }
    void CancelComplete()
    {
        CBowler l_oBowler = CObjectBehaviourSingleton<CBowlingModuleHandler>.Instance.Bowler;
        l_oBowler.SetAnimatorTrigger(GameFSM.AnimationHashIDs.BL_tCancelComplete);
    }

    public override void GameUpdate(float a_fDeltaTime)
    {
        base.GameUpdate(a_fDeltaTime);
        if (!m_doOnce)
        {
            m_currentTime += a_fDeltaTime;
            // The comparison is strict: with the default 3 s and 0.5 s steps, the reset fires on
            // the seventh update, when the total is 3.5.
            if (m_currentTime > m_waitTime)
            {
                m_doOnce = true;
                CGameSettings.m_EBallType = CGameSettings.EBallType.DEAD_BALL;
                DebugUtils.Log("Resetting Game on CBowlingCancelState.GameUpdate(float a_fDeltaTime)", 0, DebugCategory.ALL);
                DebugUtils.Log("----------------9", 8, DebugCategory.ALL);
                CGameModuleHandler.Instance.SetGameReadyForReset(false);
            }
        }
    }
}//class CBowlingCancelState ends here
