/*
 * Non-striker run-alert state. Entering it calls GameFSM.OnNonStrikerRunAlertStateInitialization.
 * The public m_state field starts at None and is not changed by this class.
 */
using UnityEngine;

public class CNonStrikerRunAlert : CNonStrikerState
{
    public enum eInternalState
    {
        None = 0,
        W8ing,
        Playing,
        Shot,
        AfterShot
    }
    [HideInInspector]
    public eInternalState m_state = eInternalState.None;

    float m_time;
    float m_timeToWait;

    public CNonStrikerRunAlert() : base()
    {
    }
    public override void Initialize()
    {
        base.Initialize();
        m_stateEvent = CNonStrikerState.StateEvents.RunAlert;
    }

    public override void OnEnter()
    {
        base.OnEnter();
        GameFSM.OnNonStrikerRunAlertStateInitialization();
    }

    public override void OnExit()
    {
        base.OnExit();
    }
}
