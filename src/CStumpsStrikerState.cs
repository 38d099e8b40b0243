/*
 * Base class for the states of a CStumpsStrikerFSM. Each state registers itself with the FSM's
 * static registry in Awake, gets bound to an FSM instance through SetFSM or Init, and requests
 * transitions by passing a StateEvents value to that FSM rather than by holding references to
 * other states. An optional parent state lets a state return to the state that holds the parent's
 * event.
 */
using UnityEngine;
using LORROTEC;

public class CStumpsStrikerState : CState
{
    private CStumpsStrikerFSM m_fsm;

    [HideInInspector]
    public CStumpsStrikerState m_parentState;

    [HideInInspector]
    public StateEvents m_stateEvent;

    //Transition Events for States
    public enum StateEvents
    {
        None,
        StrikerIdle,
        StrikerBowledState,
        StrikerDirectHitState
    }

    #region Constructors

    public CStumpsStrikerState(ref CStumpsStrikerFSM a_fsm, CState a_ParentState)
    {
        SetFSM(a_fsm);
    }

    public CStumpsStrikerState(ref CStumpsStrikerFSM a_fsm)
    {
        SetFSM(a_fsm);
    }

    public CStumpsStrikerState()
    {
    }

    #endregion

    #region Unity callbacks
    /// <summary>
    /// Initialize runs before registration, so a subclass can set its event before the FSM ever
    /// sees the state.
    /// </summary>
    private void Awake()
    {
        Initialize();
        CStumpsStrikerFSM.AddState(this);
    }
    #endregion

    public void SetFSM(CStumpsStrikerFSM a_fsm)
    {
        CUtility.NullAssert(a_fsm, "Null FSM");
        m_fsm = a_fsm;
    }

    public CStumpsStrikerFSM GetFSM()
    {
        return m_fsm;
    }

    public override void OnEnter()
    {
        base.OnEnter();

    }

    public override void OnExit()
    {
        base.OnExit();
    }

    /// <summary>
    /// Needs m_fsm to be set first through SetFSM or Init, otherwise this throws a null reference.
    /// </summary>
    public void TransitionTo(StateEvents a_stateEvent)
    {
        m_fsm.TransitionTo(a_stateEvent);
    }

    public bool HasParent()
    {
        return (m_parentState != null);
    }

    public virtual void Initialize()
    {
    }

    public void Init(CStumpsStrikerFSM a_fsm)
    {
        SetFSM(a_fsm);
        Init();
    }

    /// <summary>
    /// Binds the FSM and runs the base Init first, then registers this state with the FSM under the
    /// given event.
    /// </summary>
    public void Init(CStumpsStrikerFSM a_fsm, StateEvents a_event)
    {
        Init(a_fsm);
        a_fsm.AddTransition(this, a_event);
    }

    /// <summary>
    /// Asserts that a parent exists, then transitions to whichever state holds the parent's event
    /// and returns the parent. With no parent it makes no transition and returns null.
    /// </summary>
    public CStumpsStrikerState RevertBackToParent()
    {
        CUtility.NullAssert(m_parentState, "null parent to revert for state: " + name);
        if (m_parentState != null)
        {
            m_fsm.TransitionTo(m_parentState.m_stateEvent);
        }

        return m_parentState;
    }

    #region Accessors
    public CStumpsStrikerState ParentState
    {
        get { return m_parentState; }
        set { m_parentState = value; }
    }

    public StateEvents TransitionEvent
    {
        get { return m_stateEvent; }
        protected set { m_stateEvent = value; }
    }
    #endregion
};
