/*
 * State machine for the non-striker stumps. States register themselves into a static list through
 * AddState when they awaken. Init clears the current state, replaces the static event-to-state
 * dictionary and calls each listed state's Init; that stores this FSM in the state and files it
 * back here through AddTransition under its transition event. TransitionTo by event finds the
 * state, calls OnExit on the current one and OnEnter on the new one. Game and late updates go only
 * to the current state, and Awake publishes the latest instance as the static StumpsFSM.
 */
using System.Collections.Generic;

public class CStumpsNonStrikerFSM : CFSM
{
    //
    // Static data for states 
    //

    private static Dictionary<CStumpsNonStrikerState.StateEvents, CStumpsNonStrikerState> m_DictGameStates = null;
    /// <summary>
    /// Static, so the registered states and the dictionary are shared by every instance of this
    /// class.
    /// </summary>
    private static List<CStumpsNonStrikerState> m_lstGameStates;


    // Current state for GameFSM
    private CStumpsNonStrikerState m_currentStumpsState;

    // Static value

    public static CStumpsNonStrikerFSM s_StumpsFSM = null;

    #region Accessors

    /// <summary>
    /// Created on demand if read before Init; Init replaces it with a fresh dictionary either way.
    /// </summary>
    public static Dictionary<CStumpsNonStrikerState.StateEvents, CStumpsNonStrikerState> DictOfGameState
    {
        get
        {
            if (m_DictGameStates == null)
            {
                m_DictGameStates = new Dictionary<CStumpsNonStrikerState.StateEvents, CStumpsNonStrikerState>();
            }
            return m_DictGameStates;
        }
    }

    public static List<CStumpsNonStrikerState> ListOfGameState
    {
        get
        {
            if (m_lstGameStates == null)
            {
                m_lstGameStates = new List<CStumpsNonStrikerState>();
            }
            return m_lstGameStates;
        }
    }

    public CStumpsNonStrikerState CurrentState
    {
        get { return m_currentStumpsState; }
        // Setting CurrentState directly skips OnExit and OnEnter.
        set { m_currentStumpsState = value; }
    }

    public static CStumpsNonStrikerFSM StumpsFSM
    {
        get { return s_StumpsFSM; }
    }


    #endregion Accessors

    public override void Init()
    {
        base.Init();
        m_currentStumpsState = null;
        // Rebuilding the dictionary on every Init lets setupStates add each state again without a
        // duplicate-key error from Dictionary.Add.
        m_DictGameStates = new Dictionary<CStumpsNonStrikerState.StateEvents, CStumpsNonStrikerState>();
        setupStates();
    }

    #region State Management

    private void setupStates()
    {
        // Null entries are skipped; if nothing was ever registered, the dictionary stays empty and
        // every event transition reaches the failing assertion.
        if (m_lstGameStates != null)
        {
            foreach (CStumpsNonStrikerState state in m_lstGameStates)
            {
                if (state != null)
                {
                    InitialiseState(state, state.TransitionEvent);
                }
            }
        }
    }

    /// <summary>
    /// Initialises a state and adds a transition event with the state.
    /// </summary>
    /// <param name="a_state">A_state.</param>
    /// <param name="a_event">A_event.</param>
    private void InitialiseState(CStumpsNonStrikerState a_state, CStumpsNonStrikerState.StateEvents a_event)
    {
        a_state.Init(this, a_event);
    }

    /// <summary>
    /// Executes on starting the game FSM
    /// </summary>
    /// <param name="a_state">A_state.</param>
    /// <param name="a_stateEvent">A_state event.</param>
    public void AddTransition(CStumpsNonStrikerState a_state, CStumpsNonStrikerState.StateEvents a_stateEvent)
    {
        LORROTEC.CUtility.NullAssert(m_DictGameStates, "List of states is uninitialised for adding transition '" + a_stateEvent + "' for FSM: '" + name + "'");
        LORROTEC.CUtility.NullAssert(a_state, "Provided state for adding transition is null for FSM: '" + name + "'");

		// The state's own event is overwritten with the key it is filed under. A state listed
		// twice, or two states sharing one event, make Dictionary.Add throw on the repeated key.
		a_state.m_stateEvent = a_stateEvent;
		m_DictGameStates.Add(a_stateEvent, a_state);
	}

	/// <summary>
	/// Changes the state the to provided state
	/// </summary>
	/// <param name="a_state">A state.</param>
	private void TransitionTo(CStumpsNonStrikerState a_state)
	{
		LORROTEC.CUtility.NullAssert(a_state, "Nul state provided to fsm: " + name);

		// OnExit runs on the outgoing state before the field changes and OnEnter after, so
		// CurrentState already returns the new state inside OnEnter; transitioning to the current
		// state exits and re-enters it.
		if (m_currentStumpsState != null)
					m_currentStumpsState.OnExit();

		// transition to new state
		m_currentStumpsState = a_state;
		m_currentStumpsState.OnEnter ();
	}

    /// <summary>
    /// Performs transition to another with the provided state name
    /// </summary>
    /// <param name="a_stateEvent">A_state.</param>
    public virtual void TransitionTo(CStumpsNonStrikerState.StateEvents a_stateEvent)
    {
        // Linear scan over the dictionary that finds the same entry a key lookup would, falling
        // through to the failing assertion when the event has no state.
        foreach (KeyValuePair<CStumpsNonStrikerState.StateEvents, CStumpsNonStrikerState> kvp in m_DictGameStates)
        {
            if (kvp.Key == a_stateEvent)
            {
                CStumpsNonStrikerState state = kvp.Value;
                TransitionTo(state);
                return;
            }
        }
        LORROTEC.CUtility.Assert(false, "No such state found: '" + a_stateEvent + "' in FSM: '" + ToString() + "'");
    }

    /// <summary>
    /// Gets the current state.
    /// </summary>
    /// <returns>The current state.</returns>
    [System.Obsolete("Use the get property 'CurrentState' instead", false)]
    public CStumpsNonStrikerState GetCurrentState()
    {
        return m_currentStumpsState;
    }

    public STATE GetCurrentState<STATE>() where STATE : CStumpsNonStrikerState
    {
        // Returns null when there is no current state or when it is not of type STATE.
        return m_currentStumpsState as STATE;
    }

    #endregion State Management

    #region Overrides

    public override void GameUpdate(float a_fDeltaTime)
    {
        base.GameUpdate(a_fDeltaTime);
        if (m_currentStumpsState != null)
        {
			m_currentStumpsState.GameUpdate(a_fDeltaTime);
            return;
        }
    }

    public override void LateGameUpdate(float a_fDeltaTime)
    {
        base.LateGameUpdate(a_fDeltaTime);
        if (m_currentStumpsState != null)
        {
            m_currentStumpsState.LateGameUpdate(a_fDeltaTime);
            return;
        }
    }

    #endregion Overrides

    #region State Accessors

    public STATE_TYPE GetStateByTransitionEvent<STATE_TYPE>(CStumpsNonStrikerState.StateEvents a_transitionEvent) where STATE_TYPE : CStumpsNonStrikerState
    {
        CStumpsNonStrikerState outState = null;

        // Null is returned both when the event is unregistered and when its state is not a
        // STATE_TYPE.
        if (m_DictGameStates.TryGetValue(a_transitionEvent, out outState))
        {
            return outState as STATE_TYPE;
        }

        return null;
    }

    #endregion State Accessors

    #region Framework Overrides

    void Awake()
    {
        // If several instances awaken, the static reference points to the last one.
        s_StumpsFSM = this;
    }

    #endregion Framework Overrides

    #region Static Methods

    public static void AddState(CStumpsNonStrikerState a_state)
    {
        // Null states are ignored; ListOfGameState creates the list on demand, so that half of the
        // check never fails.
        if (ListOfGameState != null && a_state != null)
            ListOfGameState.Add(a_state);
    }

    #endregion Static Methods
}
