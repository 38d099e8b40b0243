/*
 * Base class for the non-striker states. On Awake, each state runs its Initialize override to set
 * its StateEvents value and registers itself with CNonStrikerFSM; transitions are then requested
 * by event through the FSM reference. The NonStriker property reads the batsman from the
 * CNonStrikerFSM singleton, not from the stored FSM reference. An optional parent state allows
 * returning to a previous state by its event.
 */
using UnityEngine;
using LORROTEC;

public class CNonStrikerState : CState
{
    /// <summary>
    /// Set by SetFSM or Init. Subclasses call TransitionTo on it directly, so it must be set before
    /// any transition.
    /// </summary>
    protected CNonStrikerFSM m_NonStrikerFSM;
    private CNonStrikerState m_parentState;

    [HideInInspector]
    public StateEvents m_stateEvent = StateEvents.None;
    public enum StateEvents
    {
        None = 0,
        Idle,
        RunAlert,
        Run,
        CompleteRun,
        ConsecutiveRun,
        CancelRun,
        Entry,
        Exit,
        GameEntry,
        ReadyToRun,
        ReturnToCrease,
        Runout,
        OtherGotRunOut,
    }

    public CNonStrikerState(ref CNonStrikerFSM a_fsm, CState a_ParentState)
    {
        SetFSM(a_fsm);
    }
    public CNonStrikerState(ref CNonStrikerFSM a_fsm)
    {
        SetFSM(a_fsm);
    }

    public CNonStrikerState()
    {
    }
    protected CBatsman NonStriker
    {
        get
        {
            return CNonStrikerFSM.Instance.NonStriker;
        }
    }

    /// <summary>
    /// Initialize runs first so m_stateEvent already holds the subclass's event when the state is
    /// passed to CNonStrikerFSM.AddState.
    /// </summary>
    private void Awake()
    {
        Initialize();
        CNonStrikerFSM.AddState(this);
    }
    public void SetFSM(CNonStrikerFSM a_fsm)
    {
        CUtility.NullAssert(a_fsm, "Null FSM");
        m_NonStrikerFSM = a_fsm;
    }
    public CNonStrikerFSM GetFSM()
    {
        return m_NonStrikerFSM;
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
    /// Asserts that the FSM is set, then forwards the event to it.
    /// </summary>
    public void TransitionTo(StateEvents a_stateEvent)
    {
        CUtility.NullAssert(m_NonStrikerFSM, "null base fsm");
        m_NonStrikerFSM.TransitionTo(a_stateEvent);
    }
    public bool HasParent()
    {
        return m_parentState != null;
    }

    public virtual void Initialize()
    {
    }

    public void Init(CNonStrikerFSM a_fsm)
    {
        SetFSM(a_fsm);
        Init();
    }
    /// <summary>
    /// Initialises against the FSM, then registers this state with it under a_event as a transition
    /// target.
    /// </summary>
    public void Init(CNonStrikerFSM a_fsm, CNonStrikerState.StateEvents a_event)
    {
        Init(a_fsm);
        a_fsm.AddTransition(this, a_event);
    }
    /// <summary>
    /// Asserts that a parent exists and, if so, transitions to the parent's event. Returns the
    /// parent, which is null when none is set.
    /// </summary>
    public CNonStrikerState RevertBackToParent()
    {
        CUtility.NullAssert(m_parentState, "null parent to revert for state: " + this.name);
        if (m_parentState != null)
        {
            m_NonStrikerFSM.TransitionTo(m_parentState.m_stateEvent);
        }
        return m_parentState;
    }

    public CNonStrikerState ParentState
    {
        get
        {
            return m_parentState;
        }
        set
        {
            m_parentState = value;
        }
    }
    /// <summary>
    /// Wraps the same field as m_stateEvent. The protected setter lets subclasses such as the exit
    /// state assign it.
    /// </summary>
    public StateEvents TransitionEvent
    {
        get
        {
            return m_stateEvent;
        }
        protected set
        {
            m_stateEvent = value;
        }
    }
}
