/*
 * Striker-end state for the stumps being bowled; entering it, as CStumps.OnTriggerEnter can
 * trigger, notifies the game FSM through OnStumpsBowledState.
 */
using UnityEngine;

public class CStumpsBowledState : CStumpsStrikerState
{

    public override void Initialize()
    {
        base.Initialize();

        m_stateEvent = StateEvents.StrikerBowledState;
    }

    #region State Events

    public override void OnEnter()
    {
        base.OnEnter();

       CGameFSM.Instance.OnStumpsBowledState();

    }

    public override void OnExit()
    {
        base.OnExit();
    }

    #endregion
}
