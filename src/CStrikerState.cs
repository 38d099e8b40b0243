/*
 * Base for the striker FSM states. Awake runs the subclass Initialize, which sets m_stateEvent,
 * and then registers the state with CStrikerFSM, so each state is known to the FSM by its event.
 * Striker is read from the FSM singleton on every access. A state can hold a parent state, and
 * RevertBackToParent transitions to it by that parent's event.
 */
using UnityEngine;

public class CStrikerState : CState
{
    protected CStrikerFSM m_StrikerFSM = null;                  //The finite state machine attached to the state

    /// <summary>
    /// Set only through ParentState; HasParent and RevertBackToParent read it.
    /// </summary>
    CStrikerState m_parentState;

    public enum StateEvents
    {
        None,
        Alert,
        ShotHit,
        Run,
        CompleteRun,
        ConsecutiveRun,
        CancelRun,
        Entry,
        Exit,
        GameEntry,
        Runout,
        OtherGotRunOut,
        MissedOrDeadBallState,
    }

    [HideInInspector]
    public StateEvents m_stateEvent;

    public CStrikerState(ref CStrikerFSM a_fsm, CState a_ParentState)
    {
        SetFSM(a_fsm);
    }

    public CStrikerState(ref CStrikerFSM a_fsm)
    {
        SetFSM(a_fsm);
    }

    public CStrikerState() { }

    void Awake()
    {
        // Initialize runs first so the event is already set when the FSM registers this state.
        Initialize();
        CStrikerFSM.AddState(this);
    }

	protected CBatsman Striker
	{
		get
		{
            // Uses the static FSM instance rather than m_StrikerFSM, so it does not depend on
            // SetFSM having been called.
            return CStrikerFSM.Instance.Striker;
        }
    }

    public void SetFSM( CStrikerFSM a_fsm )
    {
        LORROTEC.CUtility.NullAssert(a_fsm, "Null FSM");
        m_StrikerFSM = a_fsm;
    }

    public CStrikerFSM GetFSM()
    {
        return m_StrikerFSM;
    }

    public override void OnEnter(){ base.OnEnter();}
    public override void OnExit(){ base.OnExit();}


    /// <summary>
    /// Asserts that SetFSM or Init attached an FSM before forwarding the event.
    /// </summary>
    public void TransitionTo(StateEvents a_stateEvent)
    {
        LORROTEC.CUtility.NullAssert(m_StrikerFSM, "null base fsm");
        m_StrikerFSM.TransitionTo(a_stateEvent);
    }

    public bool HasParent()
    {
        return m_parentState != null;
    }

    public virtual void Initialize() { }

    /// <summary>
    /// Init state with FSM
    /// </summary>
    /// <param name="a_fsm"></param>		

    public void Init(CStrikerFSM a_fsm)
    {
        // The FSM is attached before the parameterless Init runs.
        SetFSM(a_fsm);
        Init();
    }

    /// <summary>
    /// Init complete state with FSM as well as event Transition 
    /// <param name="a_fsm"></param>		
    /// <param name="a_event"></param>
    /// </summary>

    public void Init(CStrikerFSM a_fsm, StateEvents a_event)
    {
        Init(a_fsm);
        // Registers this state as the target of a_event after the FSM is attached.
        a_fsm.AddTransition(this, a_event);
    }

    public CStrikerState RevertBackToParent()
    {
        // Asserts a parent exists, but with none set it still returns null without transitioning.
        LORROTEC.CUtility.NullAssert(m_parentState, "null parent to revert for state: " + this.name);
        if (m_parentState != null)
        {            
            // Moves the FSM to whichever state answers the parent's event.
            m_StrikerFSM.TransitionTo(m_parentState.m_stateEvent);
        }
        return m_parentState;
    }

    public CStrikerState ParentState
    {
        get { return m_parentState; }
        set { m_parentState = value; }
    }

    public StateEvents TransitionEvent
    {
        get { return m_stateEvent; }
        protected set { m_stateEvent = value; }
    }
}
