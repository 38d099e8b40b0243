/*
 * Shot state: on enter it asks the game FSM's striker to play its shot animation and keeps no
 * state of its own.
 */
using UnityEngine;

public class CStrikerHit : CStrikerState
{
    public CStrikerHit() { }
    public override void Initialize()
    {
        base.Initialize();
        m_stateEvent = StateEvents.ShotHit;
    }

    public override void OnEnter()
    {
        base.OnEnter();
        GameFSM.GetStriker().PlayShotAnimation();
    }

    public override void OnExit()
    {
        base.OnExit();
    }
}
