/*
 * State machine for the striker stumps, reached by the module handler and by
 * CStumps.OnTriggerEnter through ChangeStrikerStateTo. States are collected in a static list
 * through AddState. Init clears the current state, replaces the static event-to-state dictionary
 * and calls each listed state's Init with this FSM and its TransitionEvent, which leads to
 * AddTransition filing it by event. TransitionTo by event exits the current state and enters the
 * new one, and game and late updates go only to the current state. Awake publishes the latest
 * instance as the static StumpsFSM.
 */
using System.Collections.Generic;

public class CStumpsStrikerFSM : CFSM
{
    //
    // Static data for states 
    //

    private static Dictionary<CStumpsStrikerState.StateEvents, CStumpsStrikerState> m_DictGameStates = null;
    /// <summary>
    /// Static, so the registered states and the dictionary are shared by every instance of this
    /// class.
    /// </summary>
    private static List<CStumpsStrikerState> m_lstGameStates;


    // Current state for GameFSM
    private CStumpsStrikerState m_currentStumpsState;

    // Static value

    public static CStumpsStrikerFSM s_StumpsFSM = null;

    #region Accessors

    /// <summary>
    /// Created on demand if read before Init; Init replaces it with a fresh dictionary either way.
    /// </summary>
    public static Dictionary<CStumpsStrikerState.StateEvents, CStumpsStrikerState> DictOfGameState
    {
        get
        {
            if (m_DictGameStates == null)
            {
                m_DictGameStates = new Dictionary<CStumpsStrikerState.StateEvents, CStumpsStrikerState>();
            }
            return m_DictGameStates;
        }
    }

    public static List<CStumpsStrikerState> ListOfGameState
    {
        get
        {
            if (m_lstGameStates == null)
            {
                m_lstGameStates = new List<CStumpsStrikerState>();
            }
            return m_lstGameStates;
        }
    }

    public CStumpsStrikerState CurrentState
    {
        get { return m_currentStumpsState; }
        // Setting CurrentState directly skips OnExit and OnEnter.
        set { m_currentStumpsState = value; }
    }

    public static CStumpsStrikerFSM StumpsFSM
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
        m_DictGameStates = new Dictionary<CStumpsStrikerState.StateEvents, CStumpsStrikerState>();
        setupStates();
    }

    #region State Management

    private void setupStates()
    {
        // Null entries are skipped; with nothing registered, every event transition reaches the
        // failing assertion.
        if (m_lstGameStates != null)
        {
            foreach (CStumpsStrikerState state in m_lstGameStates)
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
    private void InitialiseState(CStumpsStrikerState a_state, CStumpsStrikerState.StateEvents a_event)
    {
        a_state.Init(this, a_event);
    }

    /// <summary>
    /// Executes on starting the game FSM
    /// </summary>
    /// <param name="a_state">A_state.</param>
    /// <param name="a_stateEvent">A_state event.</param>
    public void AddTransition(CStumpsStrikerState a_state, CStumpsStrikerState.StateEvents a_stateEvent)
    {
		// Requires Init to have created the dictionary, and a null state throws
		// NullReferenceException here. A state added twice, or two states sharing one event, make
		// Dictionary.Add throw on the repeated key.
		a_state.m_stateEvent = a_stateEvent;
		m_DictGameStates.Add(a_stateEvent, a_state);
	}

	/// <summary>
	/// Changes the state the to provided state
	/// </summary>
	/// <param name="a_state">A state.</param>
	private void TransitionTo(CStumpsStrikerState a_state)
	{
		LORROTEC.CUtility.NullAssert(a_state, "Nul state provided to fsm: " + name);

		// OnExit runs on the outgoing state before the field changes and OnEnter after, so
		// CurrentState already returns the new state inside OnEnter; re-sending the current event
		// exits and re-enters that state.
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
    public virtual void TransitionTo(CStumpsStrikerState.StateEvents a_stateEvent)
    {
        // Linear scan that finds the same entry a key lookup would, falling through to the failing
        // assertion when the event has no state.
        foreach (KeyValuePair<CStumpsStrikerState.StateEvents, CStumpsStrikerState> kvp in m_DictGameStates)
        {
            if (kvp.Key == a_stateEvent)
            {
                CStumpsStrikerState state = kvp.Value;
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
    public CStumpsStrikerState GetCurrentState()
    {
        return m_currentStumpsState;
    }

    public STATE GetCurrentState<STATE>() where STATE : CStumpsStrikerState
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

    public STATE_TYPE GetStateByTransitionEvent<STATE_TYPE>(CStumpsStrikerState.StateEvents a_transitionEvent) where STATE_TYPE : CStumpsStrikerState
    {
        CStumpsStrikerState outState = null;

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

    public static void AddState(CStumpsStrikerState a_state)
    {
        // Null states are ignored; ListOfGameState creates the list on demand, so that half of the
        // check never fails.
        if (ListOfGameState != null && a_state != null)
            ListOfGameState.Add(a_state);
    }

    #endregion Static Methods
}
