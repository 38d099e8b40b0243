using UnityEngine;
using System.Collections.Generic;
using LORROTEC;

public class CInGameFSM : CFSM {
    #region Data Members
    /// <summary>
    /// These collections are static, so states register through AddState in Awake before any FSM
    /// instance exists. Init then rebuilds the dictionary from this list.
    /// </summary>
    private static Dictionary<CInGameState.StateEvents, CInGameState> m_DictGameStates = null;
    private static List<CInGameState> m_lstGameStates = null;
    public CInGameState m_previousInGameState = null;
	public CInGameState m_currentInGameState = null;
	public static CInGameFSM s_InGameFSM;
	#endregion

	#region Get Set
	public static Dictionary<CInGameState.StateEvents, CInGameState> DictOfGameState {
		get {
			if(m_DictGameStates == null) {
				m_DictGameStates = new Dictionary<CInGameState.StateEvents, CInGameState>();
			}
			return m_DictGameStates;
		}
	}
	public static List<CInGameState> ListOfGameState {
		get {
			if(m_lstGameStates == null) {
				m_lstGameStates = new List<CInGameState>();
			}
			return m_lstGameStates;
		}
	}
	
	public static CInGameFSM InGameFSM {
        get {
            return s_InGameFSM;
        }
    }
	#endregion

	
    #region Functions

    #region Init
    public override void Init() {
        base.Init();
        DebugUtils.Log("InGameFSM Base Inited", 0, DebugCategory.ALL);
        m_currentInGameState = null;
        // The dictionary is replaced on every Init, because AddTransition throws on a duplicate
        // key. The static state list is kept.
        m_DictGameStates = new Dictionary<CInGameState.StateEvents, CInGameState>();
        setupStates();
    }
    private void setupStates() {
        if (m_lstGameStates != null) {
            foreach (CInGameState item in m_lstGameStates) {
                if (item != null) {
                    InitialiseState(item, item.TransitionEvent);
                }
            }
        }
    }
    private void InitialiseState(CInGameState a_state, CInGameState.StateEvents a_event) {
        a_state.Init(this, a_event);
    }
	#endregion

	#region Transitions to and from state
	/// <summary>
	/// adds the state and event rule for transition triggering.
	/// </summary>
	public void AddTransition(CInGameState a_state, CInGameState.StateEvents a_stateEvent) {
		CUtility.NullAssert(m_DictGameStates, "List of states is uninitialised for adding transition '"+a_stateEvent+"' for FSM: '"+name+"'");
		CUtility.NullAssert(a_state, "Provided state for adding transition is null for FSM: '"+name+"'");
		
		//set the identification "event-type" on the state for referance
		a_state.m_stateEvent = a_stateEvent;
		
		//register a state with it's respective event.
		m_DictGameStates.Add(a_stateEvent, a_state);
	}
	
	//By default TranstitionTo append name in front to make it like TransitionToIdleState 
	//but this creates allocation on heap.
	//Perpendicular the same thing can be acheived by Enums, as enums are the better options
	//that to type int for states identification.
	//Try to use this method directly with the state as parameter... as this direct TransitionTo(State) method
	//doesn't do much work as TransitionTo(StateEvents) do.
	private void TransitionTo(CInGameState a_state) {
		CUtility.NullAssert(a_state, "Nul state provided to fsm: "+name);
		
		if(m_currentInGameState != null) {
            // Re-entering BeforeResetForNextBall from itself is dropped. The current state is not
            // exited, and the previous state stays as it was.
            if(m_currentInGameState.TransitionEvent == CInGameState.StateEvents.BeforeResetForNextBall 
                && a_state.TransitionEvent == CInGameState.StateEvents.BeforeResetForNextBall) {
                DebugUtils.Log("This is not allowed specifically, i.e. reentering reset state from reset state is errornous",(int)LogLevel.ERROR,DebugCategory.USER5);
                return;
            }
			
			// The previous state is recorded before OnExit, so the exiting state can already see
			// it.
			m_previousInGameState = m_currentInGameState;
			m_currentInGameState.OnExit();
		}
		
		m_currentInGameState = a_state;
		m_currentInGameState.OnEnter();
	}

	/// <summary>
	/// Transitions to a new state
	/// </summary>
	public virtual void TransitionTo(CInGameState.StateEvents a_stateEvent) {
		// This is a linear search over the dictionary, not a key lookup. If no state is found, it
		// asserts and the current state stays unchanged.
		foreach (KeyValuePair<CInGameState.StateEvents, CInGameState> kvp in m_DictGameStates)
		{
			if(kvp.Key == a_stateEvent) {
				CInGameState next = kvp.Value;
				TransitionTo(next);
				return;
			}
		}
		
		CUtility.Assert(false, "No such state found: '"+a_stateEvent+"' in FSM: '"+this.ToString()+"'");
	}
	#endregion
	
	public CInGameState GetCurrentState() {
		return m_currentInGameState;
	}

	/// <summary>
	/// This is a direct cast, so it throws if the current state is of another type. It returns null
	/// when there is no current state.
	/// </summary>
	public STATE GetCurrentState<STATE>() where STATE: CInGameState
	{
		return (STATE)m_currentInGameState;
	}

	#region Update and state propogation
	public override void GameUpdate(float a_fDeltaTime) {
		base.GameUpdate(a_fDeltaTime);

		//if the current state exists then update it.
		if(m_currentInGameState != null) {
            m_currentInGameState.GameUpdate(a_fDeltaTime);
		}
	}

	public override void LateGameUpdate(float a_fDeltaTime) {
		base.LateGameUpdate(a_fDeltaTime);
		
		//if the current state exists then update it.
		if(m_currentInGameState != null) {
            m_currentInGameState.LateGameUpdate(a_fDeltaTime);
		}
	}
	
	#endregion
	
    #region Utilities
    /// <summary>
    /// Provides the state from the dictionary of states.
    /// </summary>
    public STATE_TYPE GetStateByTransitionEvent<STATE_TYPE>(CInGameState.StateEvents a_transitionEvent)
        where STATE_TYPE : CInGameState {
        CInGameState model = null;
        if (m_DictGameStates.TryGetValue(a_transitionEvent, out model)) {
            return (STATE_TYPE)model;
        }
        return null;
    }
    #endregion
    #endregion

    #region Implemented Monobehaviors
    private void Start() {
		// s_InGameFSM is null until Start runs, so callers using InGameFSM before then get null.
		s_InGameFSM = this;
	}
    #endregion

    #region Static Methods
    /// <summary>
    /// Adds the state.
    /// </summary>
    public static void AddState(CInGameState a_state) {
        if (ListOfGameState != null && a_state != null) {
            ListOfGameState.Add(a_state);
        }
    }
    #endregion
}
