using System.Collections.Generic;
using UnityEngine;
using LORROTEC;

/// <summary>
/// Bowler FSM. The bowling states register themselves with the instance in Start; Init binds every
/// registered state to its event, and ChangeStateTo leaves the current state before entering the
/// next one.
/// </summary>
public class CBowlingFSM : CFSM
{
	private static CBowlingFSM s_Instance = null;

	public static CBowlingFSM Instance
	{
		get { return s_Instance; }
	}

	private List<CBowlingState> m_lstBowlingStates = new List<CBowlingState>();
	private Dictionary<CBowlingState.EStateEvents, CBowlingState> m_DictBowlingStates = new Dictionary<CBowlingState.EStateEvents, CBowlingState>();

	[HideInInspector]
	public CBowlingState m_currentState = null;
	[HideInInspector]
	public CBowlingState m_previousState = null;

	void Awake()
	{
		s_Instance = this;
	}

	/// <summary>
	/// Null and repeated states are ignored.
	/// </summary>
	public void AddState(CBowlingState a_state)
	{
		if (a_state != null && !m_lstBowlingStates.Contains(a_state))
		{
			m_lstBowlingStates.Add(a_state);
		}
	}

	/// <summary>
	/// Rebuilds the event-to-state map from the registered states.
	/// </summary>
	public override void Init()
	{
		base.Init();
		m_currentState = null;
		m_previousState = null;
		m_DictBowlingStates = new Dictionary<CBowlingState.EStateEvents, CBowlingState>();
		foreach (CBowlingState l_state in m_lstBowlingStates)
		{
			if (l_state != null)
			{
				l_state.Init(this, l_state.StateEvent);
			}
		}
	}

	public void AddTransition(CBowlingState a_state, CBowlingState.EStateEvents a_stateEvent)
	{
		CUtility.NullAssert(a_state, "Provided state for adding transition is null for FSM: '" + name + "'");
		a_state.StateEvent = a_stateEvent;
		m_DictBowlingStates[a_stateEvent] = a_state;
	}

	/// <summary>
	/// An unknown event only fails the assert and keeps the current state.
	/// </summary>
	public void ChangeStateTo(CBowlingState.EStateEvents a_stateEvent)
	{
		CBowlingState l_state;
		if (!m_DictBowlingStates.TryGetValue(a_stateEvent, out l_state))
		{
			CUtility.Assert(false, string.Concat("No such state found: '", a_stateEvent, "' in FSM: '", name, "'"));
			return;
		}
		if (m_currentState != null)
		{
			m_previousState = m_currentState;
			m_currentState.OnExit();
		}
		m_currentState = l_state;
		m_currentState.OnEnter();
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
}
