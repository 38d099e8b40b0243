/*
 * Runs the tutorial's state machine, where each CFTUEState is keyed by a StateEvents value. States
 * first collect in a static list through AddState, which CFTUEState.Awake calls. Init then clears
 * the current and previous state, creates a new dictionary, and asks each listed state to Init
 * itself. Each state's Init calls AddTransition, which puts the state into the dictionary under
 * its event. TransitionTo(event) finds the state for that event, exits the current state, records
 * it as the previous one, and enters the new state. The per-frame updates run the base update
 * first and then pass it to the current state.
 */
using UnityEngine;
using System.Collections.Generic;
using LORROTEC;

public class CFTUEFSM : CFSM
{
	/// <summary>
	/// This list is static, so every CFTUEFSM instance shares it, and nothing shown here ever
	/// removes entries from it.
	/// </summary>
	private static List<CFTUEState> m_lstFTUEStates = null;
	private static Dictionary<CFTUEState.StateEvents, CFTUEState> m_DictFTUEStates = null;

    public CFTUEState m_currentState;
    public CFTUEState m_previousState;	
	
	public CFTUEFSM()
		: base()
	{
	}
	
	public CFTUEState CurrentState
	{
		get { return m_currentState; }
		set { m_currentState = value; }
	}

	/// <summary>
	/// The getter creates the dictionary on first use. Init replaces it, so any transitions added
	/// before Init are dropped.
	/// </summary>
	public static Dictionary<CFTUEState.StateEvents, CFTUEState> DictOfBallState
	{
		get
		{
			if (m_DictFTUEStates == null)
			{
				m_DictFTUEStates = new Dictionary<CFTUEState.StateEvents, CFTUEState>();
			}
			return m_DictFTUEStates;
		}
	}

	public static List<CFTUEState> ListOfFTUEState
	{
		get
		{
			if (m_lstFTUEStates == null)
			{
				m_lstFTUEStates = new List<CFTUEState>();
			}
			return m_lstFTUEStates;
		}
	}
	
	 /// <summary>
	 /// Init must run after the states have called AddState; a state that registers later is never
	 /// set up by SetupStates.
	 /// </summary>
	 public override void Init()
    {
        base.Init();
        DebugUtils.Log("FSM Base Inited FTUE FSM", (int)DebugUtils.DebugLevel.VERBOSE, DebugCategory.ALL);
        m_currentState = null;
        m_previousState = null;
        m_DictFTUEStates = new Dictionary<CFTUEState.StateEvents, CFTUEState>();
        SetupStates();
    }

	private void SetupStates()
	{
		if (m_lstFTUEStates != null)
		{
			foreach(CFTUEState state in m_lstFTUEStates)
			{
				if(state != null)
				{
					// Each state registers under its own TransitionEvent. That field defaults to
					// None unless it was set earlier, so two states that are still None would
					// clash in AddTransition.
					InitialiseState(state, state.TransitionEvent);
				}
			}
			
		}
	}
	
	private void InitialiseState(CFTUEState a_state, CFTUEState.StateEvents a_event)
	{
		a_state.Init(this, a_event);
	}
	
	public void AddTransition(CFTUEState a_state, CFTUEState.StateEvents a_stateEvent)
	{
		DebugUtils.Log("FSM '" + ToString() + "' is adding state: " + a_stateEvent,
		               (int)DebugUtils.DebugLevel.VERBOSE, DebugCategory.ALL);
		CUtility.NullAssert(m_DictFTUEStates, "List of states is uninitialised for adding transition '" + a_stateEvent + "' for FSM: '" + name + "'");
		CUtility.NullAssert(a_state, "Provided state for adding transition is null for FSM: '" + name + "'");

        a_state.m_stateEvent = a_stateEvent;
		// Dictionary.Add throws ArgumentException if the event is already a key, so each
		// StateEvents value can map to only one state.
		m_DictFTUEStates.Add(a_stateEvent, a_state);
	}
	
	private void TransitionTo(CFTUEState a_state)
	{
		CUtility.NullAssert(a_state, "Nul state provided to fsm: " + name);

		// Moving to the state that is already current does nothing, so OnExit and OnEnter are not
		// called again and the previous state stays as it was.
		if (m_currentState != null && m_currentState == a_state)
		{
			DebugUtils.Log("CCamera FSM :: **** TransitionTo() both states are same.", 
				            (int)DebugUtils.DebugLevel.VERBOSE, DebugCategory.ALL);
			return;
		}

		// On the first transition there is no current state, so nothing is exited and the previous
		// state stays null.
		if (m_currentState != null)
		{
			m_previousState = m_currentState;
			m_currentState.OnExit();
		}
		m_currentState = a_state;
		m_currentState.OnEnter();
	}	
	
	public virtual void TransitionTo(CFTUEState.StateEvents a_stateEvent)
	{
		// This is a linear scan for a matching key. If no key matches, the assert reports the
		// event and no transition happens.
		foreach (var state in m_DictFTUEStates)
		{
			if (state.Key == a_stateEvent)
			{
				CFTUEState next = state.Value;
				TransitionTo(next);
				return;
			}
		}
		CUtility.Assert(false, "No such state found: '" + a_stateEvent + "' in FSM: '" + ToString() + "'");
	}
	
	public STATE GetCurrentState<STATE>() where STATE : CFTUEState
	{ 
		// This is a direct cast: it returns null when there is no current state and throws
		// InvalidCastException when the current state is not a STATE.
		return (STATE)m_currentState;
	}

	public STATE_TYPE GetStateByTransitionEvent<STATE_TYPE>(CFTUEState.StateEvents a_transitionEvent) where STATE_TYPE : CFTUEState
	{
		CFTUEState state = null;
		// It returns null for an event that has no state, but a wrong STATE_TYPE for a state that
		// is found makes the cast throw.
		if (m_DictFTUEStates.TryGetValue(a_transitionEvent, out state))
		{
			return (STATE_TYPE)state;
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
	
	public override void FixGameUpdate(float a_fDeltaTime)
	{
		base.FixGameUpdate(a_fDeltaTime);
		if (m_currentState != null)
		{
			m_currentState.FixGameUpdate(a_fDeltaTime);
		}
	}
	
	public static void AddState(CFTUEState a_state)
	{
		// ListOfFTUEState is never null because its getter creates the list, so only a null state
		// is ignored here.
		if(ListOfFTUEState != null && a_state != null)
		{
			ListOfFTUEState.Add (a_state);
		}
	}

    internal void ChangeStateTo(CFTUEState.StateEvents a_FTUEStateEvents)
    {
        TransitionTo(a_FTUEStateEvents);
    }
}
