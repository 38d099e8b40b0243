/*
 * Runs the ball's finite state machine. States register into a static list through AddState, and
 * Init resets the machine, replaces the event-to-state dictionary and calls each registered
 * state's Init with this FSM and the state's transition event. A state can be reached by event
 * only once AddTransition has mapped it into the dictionary, which must happen after Init creates
 * that dictionary. ChangeStateTo and TransitionTo find a state by its event, exit the current
 * state and enter the new one. The per-frame, late and fixed updates and the trigger callbacks go
 * only to the current state.
 */
using System.Collections.Generic;
using UnityEngine;
using LORROTEC;

/// <summary>
/// Ball FSM.
/// </summary>
public class CBallFSM : CFSM
{
    /// <summary>
    /// Static, so states added before any FSM exists are kept and set up again on every Init;
    /// SetupStates skips null entries.
    /// </summary>
    private static List<CBallState> m_lstBallStates = null;
    /// <summary>
    /// To hold Dictionary of states along with their event type (type: Key)
    /// </summary>
    private static Dictionary<CBallState.StateEvents, CBallState> m_DictBallStates = null;

    /// <summary>
    /// Static reference to Ball FSM.
    /// </summary>
    public static CBallFSM S_FSM = null;
    /// <summary>
    /// Public static getter of Ball FSM.
    /// </summary>
    public static CBallFSM Instance
    {
        get { return S_FSM; }
    }

    /// <summary>
    /// Reference to current state.
    /// </summary>
    private CBallState m_currentState = null;
    /// <summary>
    /// Gets the current state.
    /// </summary>
    public CBallState CurrentState
    {
        get { return m_currentState; }
        set { m_currentState = value; }
    }
    /// <summary>
    /// Reference to previous state.
    /// </summary>
    private CBallState m_previousState = null;

    /// <summary>
    /// Dictionary of states to with relevant animation states
    /// </summary>
    public static Dictionary<CBallState.StateEvents, CBallState> DictOfBallState
    {
        get
        {
            // Created on first access so callers never get null, but Init later swaps in a fresh
            // dictionary and drops anything added here.
            if (m_DictBallStates == null)
            {
                m_DictBallStates = new Dictionary<CBallState.StateEvents, CBallState>();
            }
            return m_DictBallStates;
        }
    }
    /// <summary>
    /// List of states registered with the FSM.
    /// </summary>
    public static List<CBallState> ListOfBallState
    {
        get
        {
            if (m_lstBallStates == null)
            {
                m_lstBallStates = new List<CBallState>();
            }
            return m_lstBallStates;
        }
    }

    public Transform m_WicketKeeperTransform;
    public Transform m_ParentTransform;

    public override void Init()
    {
        base.Init();

        m_currentState = null;
        m_previousState = null;
        // A new dictionary on each Init discards every mapping from an earlier run, so only
        // mappings added after this point can be reached.
        m_DictBallStates = new Dictionary<CBallState.StateEvents, CBallState>();

        SetupStates();
    }

    void SetupStates()
    {
        if (m_lstBallStates != null)
            foreach (CBallState state in m_lstBallStates)
            {
                if (state != null)
                    InitialiseState(state, state.TransitionEvent);
            }
    }

    private void InitialiseState(CBallState a_state, CBallState.StateEvents a_event)
    {
        a_state.Init(this, a_event);
    }

    public void AddTransition(CBallState a_state, CBallState.StateEvents a_stateEvent)
    {
        // Asserts that Init has run, because the dictionary stays null until then.
        CUtility.NullAssert(m_DictBallStates, string.Concat("List of states is uninitialised for adding transition '", a_stateEvent, "' for FSM: '", name, "'"));
        CUtility.NullAssert(a_state, "Provided state for adding transition is null for FSM: '" + name + "'");
        // The state is stamped with its event, which lets IsBallInBowlingState and
        // CheckIfBallInBowlersHand tell which state is current.
        a_state.m_stateEvent = a_stateEvent;
        // Dictionary.Add throws ArgumentException if the same event is mapped twice.
        m_DictBallStates.Add(a_stateEvent, a_state);
    }

    /// <summary>
    /// Called by the states to tell the fsm to change state.
    /// </summary>
    /// <param name="a_state">New state needed.</param>
    private void TransitionTo(CBallState a_state)
    {
        CUtility.NullAssert(a_state, "Nul state provided to fsm: " + name);
        // A request for the state that is already current is ignored, so its OnExit and OnEnter do
        // not run again.
        if (m_currentState != null && m_currentState == a_state)
        {
            DebugUtils.Log("CCamera FSM :: **** TransitionTo() both states are same.");
            return;
        }

        // The old state exits before the new one is stored and entered; on the first transition
        // there is nothing to exit.
        if (m_currentState != null)
        {
            m_previousState = m_currentState;
            m_currentState.OnExit();
        }

        m_currentState = a_state;
        m_currentState.OnEnter();
    }
    public virtual void TransitionTo(CBallState.StateEvents a_stateEvent)
    {
        // Linear search; if nothing matches, the assert fires and the current state stays as it
        // was.
        foreach (KeyValuePair<CBallState.StateEvents, CBallState> kvp in m_DictBallStates)
        {
            if (kvp.Key == a_stateEvent)
            {
                CBallState state = kvp.Value;
                TransitionTo(state);
                return;
            }
        }
        CUtility.Assert(false, string.Concat("No such state found: '", a_stateEvent, "' in FSM: '", ToString(), "'"));
    }
    public STATE_TYPE GetStateByTransitionEvent<STATE_TYPE>(CBallState.StateEvents a_transitionEvent) where STATE_TYPE : CBallState
    {
        CBallState isFoundState = null;
        // Returns null for an unmapped event; a mapped state of another type makes the cast throw
        // InvalidCastException.
        if (m_DictBallStates.TryGetValue(a_transitionEvent, out isFoundState))
        {
            return (STATE_TYPE)isFoundState;
        }
        return null;
    }
    public override void GameUpdate(float a_fDeltaTime)
    {
        base.GameUpdate(a_fDeltaTime);
        if (m_currentState != null)
        {
            m_currentState.GameUpdate(a_fDeltaTime);
        }
    }

    public override void LateGameUpdate(float a_fDeltaTime)
    {
        base.LateGameUpdate(a_fDeltaTime);
        if (m_currentState != null)
        {
            m_currentState.LateGameUpdate(a_fDeltaTime);
        }
    }
    /// <summary>
	/// Physics update overridden methyod 
	/// </summary>
	/// <param name="a_fDeltaTime"></param>
	public override void FixGameUpdate(float a_fDeltaTime)
	{
		base.FixGameUpdate(a_fDeltaTime);
		if (m_currentState != null)
		{
			m_currentState.FixGameUpdate(a_fDeltaTime);
		}
	}

    public static void AddState(CBallState a_state)
    {
        if (ListOfBallState != null)
            if (a_state != null)
                ListOfBallState.Add(a_state);
    }
    void Awake()
    {
        // The static instance points to the FSM that woke most recently.
        S_FSM = this;
    }

    internal void ChangeStateTo(CBallState.StateEvents a_BallStateEvents)
    {
        TransitionTo(a_BallStateEvents);
    }

    internal void TriggerEnter(Collider aCollider)
    {
        if (m_currentState != null)
        {
            m_currentState.TriggerEnter(aCollider);
        }
    }
    internal void TriggerExit(Collider aCollider)
    {
        if (m_currentState != null)
        {
            m_currentState.TriggerExit(aCollider);
        }
    }
    internal void ChangeStateTo(CBallState.StateEvents a_BallStateEvents, Transform a_Transform)
    {
        // The transform is stored before the transition, so the entered state's OnEnter already
        // sees the new value.
        m_ParentTransform = a_Transform;
        TransitionTo(a_BallStateEvents);
    }
}
