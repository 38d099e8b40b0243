using UnityEngine;
using System.Collections.Generic;
using LORROTEC;

/// <summary>
/// Finite state machine for the striking batsman, laid out the same way as the non-striker's.
/// </summary>
public class CStrikerFSM : CFSM
{
    #region DATA_MEMBERS
    /// <summary>
    /// Static and shared across instances; Init replaces it with a fresh dictionary.
    /// </summary>
    private static Dictionary<CStrikerState.StateEvents, CStrikerState> m_DictStrikerStates = null;

    private static List<CStrikerState> m_lstStrikerStates;

    public static CStrikerFSM S_FSM;

    /// <summary>
    /// Reference to current state of the FSM
    /// </summary>
    public CStrikerState m_currentState;

    #endregion

    #region GETTER_SETTER
    public CBatsman Striker {
        get {
            return CGameFSM.Instance.GetStriker();
        }
    }

    public static CStrikerFSM Instance {
        get { return S_FSM; }
    }

    public CStrikerState CurrentState {
        get {
            return m_currentState;
        }
        set {
            m_currentState = value;
        }
    }

    public static Dictionary<CStrikerState.StateEvents, CStrikerState> DictOfStrikerState {
        get {
            if (m_DictStrikerStates == null) {
                m_DictStrikerStates = new Dictionary<CStrikerState.StateEvents, CStrikerState>();
            }
            return m_DictStrikerStates;
        }
    }

    public static List<CStrikerState> ListOfStrikerState {
        get {
            if (m_lstStrikerStates == null) {
                m_lstStrikerStates = new List<CStrikerState>();
            }
            return m_lstStrikerStates;
        }
    }

    #endregion

    #region MAIN
    /// <summary>
    /// Forwards the fixed-step update to the current state, if any.
    /// </summary>
    public override void FixGameUpdate(float a_fDeltaTime) {
        base.FixGameUpdate(a_fDeltaTime);
        if (m_currentState != null) {
            m_currentState.FixGameUpdate(a_fDeltaTime);
        }
    }

    /// <summary>
    /// Initializes the FSM. Usually called once by the FSM owner
    /// </summary>
    public override void Init() {
        base.Init();
        m_currentState = null;
        // A fresh dictionary before registration avoids duplicate-key exceptions on
        // re-initialising.
        m_DictStrikerStates = new Dictionary<CStrikerState.StateEvents, CStrikerState>();
        SetupStates();
    }

    private void SetupStates() {
        if (m_lstStrikerStates != null) {
            foreach (CStrikerState lstTempState in m_lstStrikerStates) {
                if (lstTempState != null) {
                    InitialiseState(lstTempState, lstTempState.TransitionEvent);
                }
            }
        }
    }

    private void InitialiseState(CStrikerState a_state, CStrikerState.StateEvents a_event)
    {
        a_state.Init(this, a_event);
    }

    /// <summary>
    /// Defines a transition for the provided state and assigns a transition event. Transition events are
    /// used to transition between states.
    /// </summary>
    /// <param name="a_state">A state.</param>
    /// <param name="a_stateEvent">State event that is linked to the provided state.</param>
    public void AddTransition(CStrikerState a_state, CStrikerState.StateEvents a_stateEvent) {
        CUtility.NullAssert(m_DictStrikerStates, "List of states is uninitialised for adding transition '" + a_stateEvent + "' for FSM: '" + name + "'");
        CUtility.NullAssert(a_state, "Provided state for adding transition is null for FSM: '" + name + "'");
        a_state.m_stateEvent = a_stateEvent;
        // Throws on a duplicate event.
        m_DictStrikerStates.Add(a_stateEvent, a_state);
    }

    /// <summary>
    /// Transitions to the given state. Not used by FSM users.
    /// </summary>
    /// <param name="a_state">A state.</param>
    private void TransitionTo(CStrikerState a_state) {
        CUtility.NullAssert(a_state, "Nul state provided to fsm: " + name);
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
    public virtual void TransitionTo(CStrikerState.StateEvents a_stateEvent) {
        // An unknown event only asserts; the current state is left unchanged.
        foreach (var tempPair in m_DictStrikerStates) {
            if (tempPair.Key == a_stateEvent) {
                CStrikerState tempState = tempPair.Value;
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
    public CStrikerState GetCurrentState() {
        return m_currentState;
    }

    /// <summary>
    /// Returns the current state. This state may be null!
    /// </summary>
    /// <returns>The current state or null.</returns>
    public STATE GetCurrentState<STATE>() where STATE : CStrikerState {
        // Throws an invalid cast if the current state is not of that type.
        return (STATE)m_currentState;
    }

    /// <summary>
    /// Returns null when the event is not registered.
    /// </summary>
    public STATE_TYPE GetStateByTransitionEvent<STATE_TYPE>(CStrikerState.StateEvents a_transitionEvent) where STATE_TYPE : CStrikerState {
        CStrikerState tempState = null;
        if (m_DictStrikerStates.TryGetValue(a_transitionEvent, out tempState)){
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

    public static void AddState(CStrikerState a_state) {
        // The list persists across Inits; a duplicate entry makes its registration throw.
        if (ListOfStrikerState != null && a_state != null) {
            ListOfStrikerState.Add(a_state);
        }
    }

    internal void ChangeStateTo(CStrikerState.StateEvents a_StrikerStateEvents) {
        TransitionTo(a_StrikerStateEvents);
    }

    #endregion
}
