using UnityEngine;

/// <summary>
/// Striker's alert stance. Each entry restarts the internal state at TransitionAlert. This class
/// does not move it on.
/// </summary>
public class CStrikerAlert : CStrikerState
{
    public enum eInternalState
    {
        None = 0,
        TransitionAlert,
        Alert
    }

    //......................................................................................

    [HideInInspector]
    public eInternalState m_state = eInternalState.None;

    //......................................................................................

    public CStrikerAlert() : base() {}

    //......................................................................................

    public override void Initialize()
    {
        base.Initialize();
        m_stateEvent = CStrikerState.StateEvents.Alert;
    }

    //......................................................................................

    public override void OnEnter()
    {
        base.OnEnter();

        m_state = eInternalState.TransitionAlert;

        // Setting speed to one as it have been set to zero 
        // during last shot execution as we need to wait for 
        // ball to hit the bat or leave the wicket.
        Striker.SetAnimatorSpeed(1f);

        Striker.PlayAnimation(CAnimationEnums.BatsmanAnimation.batsman_alert_transition_1_to_2, 0, true);
        // Called after the transition animation has been started.
        Striker.SetBasicValues();
    }

    //......................................................................................

    public override void OnExit()
    {
        base.OnExit();
    }
}
