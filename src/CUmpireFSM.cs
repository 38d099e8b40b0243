/*
 * State machine for the umpire. State components add themselves to a static list from their own
 * Awake. Init then rebuilds the event-to-state dictionary and calls each state's Init with the
 * event that state set for itself, which routes back into AddTransition. TransitionTo looks up the
 * state for an event, exits the current state, records it as the previous one and enters the new
 * state. The per-frame update calls are forwarded to the current state only. The required order
 * is: states awake, then Init, then the first transition, because before Init the dictionary is
 * empty.
 */
using System;
using System.Collections.Generic;
using LORROTEC;


using UnityEngine;

public class CUmpireFSM : CFSM
{
    //--------------------------------------------
    //Public Variables
    //--------------------------------------------
    static Dictionary<CUmpireState.StateEvents, CUmpireState> m_DictUmpireStates = null;

    /// <summary>
    /// Static, so states can register in their Awake before or after this component's own Awake.
    /// </summary>
    private static List<CUmpireState> m_lstUmpireStates;

    /// <summary>
    /// Assigned in Awake; if several FSMs exist, the one that awoke last is the one returned.
    /// </summary>
    public static CUmpireFSM S_FSM;
    public CUmpireState m_currentState;// current umpire state
    public CUmpireState m_previousState;//previous state of umpire

    public Transform m_ParentTransform;

    public static CUmpireFSM Instance
    {
        get
        {
            return S_FSM;
        }
    }

    /// <summary>
    /// Forwards to the module handler singleton, so every state reads the same umpire list.
    /// </summary>
    public List<CUmpire> ListOfUmpire
    {
        get
        {
            return CUmpireModuleHandler.Instance.ListOfUmpire;
        }
    }

    /// <summary>
    /// Gets or sets the state of the current.
    /// </summary>
    /// <value>
    /// The state of the current.
    /// </value>
    public CUmpireState CurrentState
    {
        get { return m_currentState; }
        set { m_currentState = value; }
    }

    public static Dictionary<CUmpireState.StateEvents, CUmpireState> DictOfUmpireState
    {
        get
        {
            if (m_DictUmpireStates == null)
                m_DictUmpireStates = new Dictionary<CUmpireState.StateEvents, CUmpireState>();
            return m_DictUmpireStates;
        }
    }

    public static List<CUmpireState> ListOfUmpireState
    {
        get
        {
            if (m_lstUmpireStates == null)
            {
                m_lstUmpireStates = new List<CUmpireState>();
            }
            return m_lstUmpireStates;
        }
    }

    //--------------------------------------------
    // Public Function
    //--------------------------------------------
    public override void Init()
    {
        base.Init();
        m_currentState = null;
        m_previousState = null;
        // A fresh dictionary on every Init lets Init run again without Add throwing on keys that
        // are already present.
        m_DictUmpireStates = new Dictionary<CUmpireState.StateEvents, CUmpireState>();
        SetupStates();
    }

    #region Functions

    private void SetupStates()
    {
        // The list stays null until some state registers; in that case no transitions are wired.
        if (m_lstUmpireStates != null)
        {
            foreach (var state in m_lstUmpireStates)
            {
                if (state != null)
                {
                    // Uses the event each state set in its Initialize during Awake.
                    InitialiseState(state, state.TransitionEvent);
                }
            }
        }
    }

    /// <summary>
    /// Initialises the state.
    /// </summary>
    /// <param name="a_state">The a_state.</param>
    /// <param name="a_event">The a_event.</param>
    private void InitialiseState(CUmpireState a_state, CUmpireState.StateEvents a_event)
    {
        a_state.Init(this, a_event);
    }

    /// <summary>
    /// Adds the transition.
    /// </summary>
    /// <param name="a_state">The a_state.</param>
    /// <param name="a_stateEvent">The a_state event.</param>
    public void AddTransition(CUmpireState a_state, CUmpireState.StateEvents a_stateEvent)
    {
        CUtility.NullAssert(m_DictUmpireStates, "List of states is uninitialised for adding transition '" + a_stateEvent + "' for FSM: '" + name + "'");
        CUtility.NullAssert(a_state, "Provided state for adding transition is null for FSM: '" + name + "'");

        // Makes the state's own event agree with the key it is stored under.
        a_state.m_stateEvent = a_stateEvent;

        // Dictionary.Add throws ArgumentException if two states register the same event.
        m_DictUmpireStates.Add(a_stateEvent, a_state);
    }

    /// <summary>
    /// TransitionTo
    /// </summary>
    /// <param name="a_state"></param>
    private void TransitionTo(CUmpireState a_state)
    {
        CUtility.NullAssert(a_state, "Nul state provided to fsm: " + name);

        // The first transition has no exit call, and previous state is only recorded when a
        // current state exists.
        if (m_currentState != null)
        {
            m_previousState = m_currentState;
            m_currentState.OnExit();
        }

        m_currentState = a_state;
        m_currentState.OnEnter();
    }

    /// <summary>
    /// TransitionTo a state by using its event
    /// </summary>
    /// <param name="a_stateEvent"></param>
    public virtual void TransitionTo(CUmpireState.StateEvents a_stateEvent)
    {
        // A linear scan that yields the same state as a key lookup. An unknown event asserts and
        // leaves the current state unchanged. Passing the current state's own event exits and
        // re-enters that state.
        foreach (var transition in m_DictUmpireStates)
        {
            if (transition.Key == a_stateEvent)
            {
                CUmpireState toState = transition.Value;
                TransitionTo(toState);
                return;
            }
        }

        CUtility.Assert(false, "No such state found: '" + a_stateEvent + "' in FSM: '" + ToString() + "'");
    }

    [System.Obsolete("Use the get property 'CurrentState' instead")]
    public CUmpireState GetCurrentState()
    {
        return m_currentState;
    }

    public STATE GetCurrentState<STATE>() where STATE : CUmpireState
    {
        // The direct cast throws InvalidCastException if the current state is not of type STATE; a
        // null current state returns null.
        return (STATE)m_currentState;
    }

    /// <summary>
    /// GetStateByTransitionEvent
    /// </summary>
    /// <param name="a_transitionEvent"></param>
    /// <returns></returns>
    public STATE_TYPE GetStateByTransitionEvent<STATE_TYPE>(CUmpireState.StateEvents a_transitionEvent) where STATE_TYPE : CUmpireState
    {
        CUmpireState toRet = null;
        // Returns null when no state has this event; if the state found is of another type, the
        // cast throws.
        if (m_DictUmpireStates.TryGetValue(a_transitionEvent, out toRet))
        {
            return (STATE_TYPE)toRet;
        }
        return null;
    }

    #endregion

    #region Updates

    public override void GameUpdate(float a_fDeltaTime)
    {
        base.GameUpdate(a_fDeltaTime);

        // Before the first transition there is no current state, so the update is skipped.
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

    public override void FixGameUpdate(float a_fDeltaTime)
    {
        base.FixGameUpdate(a_fDeltaTime);

        if (m_currentState != null)
        {
            m_currentState.FixGameUpdate(a_fDeltaTime);
        }
    }
    #endregion

    #region Unity callbacks

    private void Awake()
    {
        S_FSM = this;
    }


    #endregion

    #region Static Functions
    public static void AddState(CUmpireState a_state)
    {
        // The getter never returns null, so this check only filters out null states.
        if (ListOfUmpireState != null && a_state != null)
        {
            ListOfUmpireState.Add(a_state);
        }
    }
    #endregion

    internal void ChangeStateTo(CUmpireState.StateEvents a_BallStateEvents)
    {
        TransitionTo(a_BallStateEvents);
    }

    /// <summary>
    /// The transform is stored before the transition, so it is already set when the new state's
    /// OnEnter runs.
    /// </summary>
    internal void ChangeStateTo(CUmpireState.StateEvents a_BallStateEvents, Transform a_Transform)
    {
        m_ParentTransform = a_Transform;
        TransitionTo(a_BallStateEvents);
    }
}
