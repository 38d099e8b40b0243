using UnityEngine;
using System.Collections.Generic;
using LORROTEC;

/// <summary>
/// Finite state machine for the non-striking batsman. States queue in a static list and are
/// registered by their events at Init.
/// </summary>
public class CNonStrikerFSM : CFSM {
	#region DATA_MEMBERS

	/// <summary>
	/// Static, so all instances share the registered states; Init replaces the dictionary.
	/// </summary>
	private static Dictionary<CNonStrikerState.StateEvents, CNonStrikerState> m_DictNonStrikerStates = null;

	private static List<CNonStrikerState> m_lstNonStrikerStates;

	public static CNonStrikerFSM S_FSM;

	/// <summary>
	/// Reference to current state of the FSM
	/// </summary>
	public CNonStrikerState m_currentState;

	#endregion

	#region GETTER_SETTER

	public CBatsman NonStriker {
		get {
			return CGameFSM.Instance.GetNonStriker();
		}
	}

	public static CNonStrikerFSM Instance {
		get { return S_FSM; }
	}

	public CNonStrikerState CurrentState {
		get {
			return m_currentState;
		}
		set {
			m_currentState = value;
		}
	}

	public static Dictionary<CNonStrikerState.StateEvents, CNonStrikerState> DictOfNonStrikerState {
		get {
			if (m_DictNonStrikerStates == null) {
				m_DictNonStrikerStates = new Dictionary<CNonStrikerState.StateEvents, CNonStrikerState>();
			}
			return m_DictNonStrikerStates;
		}
	}

	public static List<CNonStrikerState> ListOfNonStrikerState {
		get {
			if (m_lstNonStrikerStates == null) {
				m_lstNonStrikerStates = new List<CNonStrikerState>();
			}
			return m_lstNonStrikerStates;
		}
	}



	#endregion

	#region MAIN

	/// <summary>
	/// Initializes the FSM. Usually called once by the FSM owner
	/// </summary>
	public override void Init() {
		base.Init();
		m_currentState = null;
		// Recreated before SetupStates so that re-initialising does not hit duplicate keys when
		// the states register again.
		m_DictNonStrikerStates = new Dictionary<CNonStrikerState.StateEvents, CNonStrikerState>();
		SetupStates();
	}

	private void SetupStates() {
		if (m_lstNonStrikerStates != null) {
			foreach (CNonStrikerState lstTempState in m_lstNonStrikerStates) {
				if (lstTempState != null) {
					InitialiseState(lstTempState, lstTempState.TransitionEvent);
				}
			}
		}
	}

	private void InitialiseState(CNonStrikerState a_state, CNonStrikerState.StateEvents a_event) {
		a_state.Init(this, a_event);
	}

	/// <summary>
	/// Defines a transition for the provided state and assigns a transition event. Transition events are
	/// used to transition between states.
	/// </summary>
	/// <param name="a_state">A state.</param>
	/// <param name="a_stateEvent">State event that is linked to the provided state.</param>
	public void AddTransition(CNonStrikerState a_state, CNonStrikerState.StateEvents a_stateEvent) {
		CUtility.NullAssert(m_DictNonStrikerStates, "List of states is uninitialised for adding transition '" + a_stateEvent + "' for FSM: '" + name + "'");
		CUtility.NullAssert(a_state, "Provided state for adding transition is null for FSM: '" + name + "'");
		a_state.m_stateEvent = a_stateEvent;
		// Dictionary.Add throws if the same event is registered twice.
		m_DictNonStrikerStates.Add(a_stateEvent, a_state);
	}

	/// <summary>
	/// Transitions to the given state. Not used by FSM users.
	/// </summary>
	/// <param name="a_state">A state.</param>
	private void TransitionTo(CNonStrikerState a_state) {
		CUtility.NullAssert(a_state, "Nul state provided to fsm: " + name);
		// Re-entering the current state is ignored, so OnExit and OnEnter do not run again.
		if (m_currentState != null && m_currentState == a_state) {
			return;
		}
		if (m_currentState != null) {
			m_currentState.OnExit();
		}
		m_currentState = a_state;
		m_currentState.OnEnter();
	}

	/// <summary>
	/// Transitions to the state indicated by the event. If there
	/// is no transition defined for the given event, an assertion is raised.
	/// </summary>
	/// <param name="a_stateEvent">An event.</param>
	public virtual void TransitionTo(CNonStrikerState.StateEvents a_stateEvent) {
		// Linear scan over the dictionary; an event that is not registered raises an assertion
		// instead of throwing.
		foreach (var tempPair in m_DictNonStrikerStates) {
			if (tempPair.Key == a_stateEvent) {
				CNonStrikerState tempState = tempPair.Value;
				TransitionTo(tempState);
				return;
			}
		}
		CUtility.Assert(false, "No such state found: '" + a_stateEvent + "' in FSM: '" + ToString() + "'");
	}

	/// <summary>
	/// Returns the current state. This state may be null!
	/// </summary>
	/// <returns>The current state or null.</returns>
	[System.Obsolete("Use the get property 'CurrentState' instead")]
	public CNonStrikerState GetCurrentState() {
		return m_currentState;
	}

	/// <summary>
	/// Returns the current state. This state may be null!
	/// </summary>
	/// <returns>The current state or null.</returns>
	public STATE GetCurrentState<STATE>() where STATE : CNonStrikerState {
		// The direct cast throws if the current state is of a different type.
		return (STATE)m_currentState;
	}

	public STATE_TYPE GetStateByTransitionEvent<STATE_TYPE>(CNonStrikerState.StateEvents a_transitionEvent) where STATE_TYPE : CNonStrikerState {
		CNonStrikerState tempState = null;
		if (m_DictNonStrikerStates.TryGetValue(a_transitionEvent, out tempState)) {
			return (STATE_TYPE)tempState;
		}
		return null;
	}

	/// <summary>
	/// Update is called every frame, if the MonoBehaviour is enabled.
	/// </summary>
	public override void GameUpdate(float a_fDeltaTime) {
		base.GameUpdate(a_fDeltaTime);
		if (m_currentState != null) {
			m_currentState.GameUpdate(a_fDeltaTime);
		}
	}

	/// <summary>
	/// LateGameUpdate is called every frame, if the MonoBehaviour is enabled.
	/// </summary>
	public override void LateGameUpdate(float a_fDeltaTime) {
		base.LateGameUpdate(a_fDeltaTime);
		if (m_currentState != null) {
			m_currentState.LateGameUpdate(a_fDeltaTime);
		}
	}

	private void Awake() {
		// The last Awake wins as the static instance.
		S_FSM = this;
	}

	public static void AddState(CNonStrikerState a_state) {
		// The list is kept between Inits, so a state added twice is initialised twice and its
		// second AddTransition throws.
		if (ListOfNonStrikerState != null && a_state != null) {
			ListOfNonStrikerState.Add(a_state);
		}
	}

	internal void ChangeStateTo(CNonStrikerState.StateEvents a_NonStrikerStateEvents) {
		TransitionTo(a_NonStrikerStateEvents);
	}

	public override void FixGameUpdate(float a_fDeltaTime) {
		base.FixGameUpdate(a_fDeltaTime);
		if (m_currentState != null) {
			m_currentState.FixGameUpdate(a_fDeltaTime);
		}
	}

	#endregion
}
