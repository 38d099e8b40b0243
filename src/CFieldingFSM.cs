using UnityEngine;
using System.Collections.Generic;
using LORROTEC;
using System.Collections;

public class CFieldingFSM : CFSM
{
	////////////////////////////////////
	//Static members
	////////////////////////////////////
	private static CFieldingFSM S_FSM = null; //static Instance of this FSM
	//List of available states
	private static Dictionary<CFieldingState.StateEvents, CFieldingState> m_DictFieldingStates;
	private static List<CFieldingState> m_lstFieldingStates;

	public CFieldingState	m_currentState;	//Current state
	public CFieldingState	m_previousState;	//Previous state

	//----------------------------------------------
	// Constructor
	//----------------------------------------------
	public CFieldingFSM()
	{
	}
		
	//----------------------------------------------
	// Public mehods and callback handlers
	//----------------------------------------------

	public static CFieldingFSM Instance
	{
		get
		{
			return S_FSM;
		}
	}

	public CFieldingState CurrentState { get { return m_currentState; } set { m_currentState = value; } }

	public CFieldingState PreviousState { get { return m_previousState; } }

	public List<CFielder> ListOfFielder
	{
		get
		{
			return CGameFSM.ModuleHandler.GetFieldersList();
		}
	}

	public override void Init ()
	{
		base.Init();
		m_currentState = null;
		m_previousState = null;
		// Init replaces the dictionary with an empty one, so transitions registered earlier are
		// dropped. SetupStates then re-initialises every state in the static list.
		m_DictFieldingStates = new Dictionary<CFieldingState.StateEvents, CFieldingState>();
		SetupStates ();
	}

	public static Dictionary<CFieldingState.StateEvents, CFieldingState> DictOfFieldingState
	{
		get
		{
			if(m_DictFieldingStates == null)
			{
				m_DictFieldingStates = new Dictionary<CFieldingState.StateEvents, CFieldingState> ();
			}
			return m_DictFieldingStates;
		}
	}

	public static List<CFieldingState> ListOfFieldingState
	{
		get
		{
			if(m_lstFieldingStates == null)
			{
				m_lstFieldingStates = new List<CFieldingState> ();
			}
			return m_lstFieldingStates;
		}
	}

	//----------------------------------------------
	// Private methods
	//----------------------------------------------
	void SetupStates()
	{
		if(m_lstFieldingStates != null)
		{
			foreach(CFieldingState state in m_lstFieldingStates)
			{
				if(state != null)
				{
					InitialiseState(state, state.TransitionEvent);
				}
			}
		}
	}

	void InitialiseState(CFieldingState a_state, CFieldingState.StateEvents a_event)
	{
		a_state.Init(this, a_event);
	}

	public void AddTransition(CFieldingState a_state, CFieldingState.StateEvents a_stateEvent)
	{
		CUtility.NullAssert(m_DictFieldingStates, "List of states is uninitialised for adding transition '" + a_stateEvent + "' for FSM: '" + name + "'");
		CUtility.NullAssert(a_state, "Provided state for adding transition is null for FSM: '" + name + "'");

		//Set the State Event for this state
		a_state.m_stateEvent = a_stateEvent;

		// Dictionary.Add throws if the event is already registered, so each event can map to only
		// one state.
		m_DictFieldingStates.Add(a_stateEvent, a_state);
	}

	//transition to next state
	void TransitionTo(CFieldingState a_state)
	{
		CUtility.NullAssert(a_state, "Nul state provided to fsm: "+name);

		if(m_currentState != null && m_currentState != a_state)
		{
			m_currentState.OnExit();
		}

		//Cross check
		if((m_currentState != null) && (m_currentState == a_state))
		{
			DebugUtils.Log("CFielding FSM :: **** TransitionTo() both states are same.");
			return;
		}

		m_previousState = m_currentState;
		m_currentState = a_state;
		m_currentState.OnEnter();
	}

	public virtual void TransitionTo(CFieldingState.StateEvents a_stateEvent)
	{
		//Try to get the state
		CFieldingState state;
		// An event with no registered state is ignored silently, so the current state stays as it
		// was.
		if(m_DictFieldingStates != null && m_DictFieldingStates.TryGetValue(a_stateEvent, out state))
		{
			TransitionTo(state);
		}
	}

	[System.Obsolete("Use the get property 'CurrentState' instead")]
	public CFieldingState GetCurrentState()
	{
		return m_currentState;
	}

	/// <summary>
	/// Gets the current state.
	/// </summary>
	/// <returns>The current state.</returns>
	public STATE GetCurrentState<STATE>() where STATE : CFieldingState
	{
		// Throws InvalidCastException if the current state is not a STATE.
		return (STATE)m_currentState;
	}

	public STATE_TYPE GetStateByTransitionEvent<STATE_TYPE>(CFieldingState.StateEvents a_transitionEvent) where STATE_TYPE : CFieldingState
	{
		CFieldingState toReturn = null;
		if(m_DictFieldingStates.TryGetValue(a_transitionEvent, out toReturn))
		{
			return (STATE_TYPE)toReturn;
		}
		// Returns null when the event is unknown. A registered state of another type makes the
		// cast throw.
		return null;
	}

	// Update is called once per frame
	public override void GameUpdate(float a_fDeltaTime) 
	{
		base.GameUpdate(a_fDeltaTime);
		if(m_currentState != null)
		{
			m_currentState.GameUpdate(a_fDeltaTime);
		}
	}
	
	// LateUpdate is called once per frame
	public override void LateGameUpdate (float a_fDeltaTime) 
	{
		base.LateGameUpdate(a_fDeltaTime);
		if(m_currentState != null)
		{
			m_currentState.LateGameUpdate(a_fDeltaTime);
		}
	}
	
	// FixUpdate is called a fixed number of times per second
	public override void FixGameUpdate (float a_fDeltaTime)
	{
		base.FixGameUpdate(a_fDeltaTime);
		if( m_currentState != null ) 
		{
			m_currentState.FixGameUpdate(a_fDeltaTime);
		}
	}

	void Start()
	{
		// Instance stays null until Start runs, so callers must not read it before that.
		S_FSM = this;
	}

	public static void AddState(CFieldingState a_state)
	{
		if(ListOfFieldingState != null && a_state != null)
		{
			ListOfFieldingState.Add (a_state);
		}
	}


	#region Funtions added only for FSM Handling for the ProtoType Phase
	
	internal void ChangeStateTo(CFieldingState.StateEvents a_FieldingStateEvents)
	{
		TransitionTo(a_FieldingStateEvents);
	}

	internal void ChangeStateTo(CFieldingState.StateEvents a_FieldingStateEvents, CFieldingAIData a_AIData)
	{
		if(a_FieldingStateEvents == CFieldingState.StateEvents.FielderCatchingState
                || a_FieldingStateEvents == CFieldingState.StateEvents.FielderRunningState || a_FieldingStateEvents == CFieldingState.StateEvents.FielderMissCatchState
                || a_FieldingStateEvents == CFieldingState.StateEvents.FielderRunCatchState || a_FieldingStateEvents == CFieldingState.StateEvents.FielderNormalFieldingState
                || a_FieldingStateEvents == CFieldingState.StateEvents.FielderSkidRunState || a_FieldingStateEvents == CFieldingState.StateEvents.FielderJumpCatchState)
		{
			// The current fielder id is updated only when the ball can be fielded. FielderID
			// indexes the fielder list, so it must be in range.
			if(a_AIData.CanBallBeFielded)
			{
				CGameSettings.CurrentFielderId = CGameModuleHandler.Instance.FieldingModuleHandler.ListOfFielder[a_AIData.FielderID].IGPlayer.m_iID;
			}

			if(!CGameSettings.IsPlayerBatting)
			{
				//If the ball reaches this fielder quickly then the batsman may be fielded, so we have to make the batsman to stop the running or not to do that, we hv to reduce the runs he can make in that limited a_TotalTimeForFieldAndThrow
				//We are going to reduce the AI Runs according to the time he will get to run, based on the fielders arrival.
				
				//Also keep in mind : Since we will be taking redundant time for the fielder to field and throw at the batsman, we have to take that into account as well, to decide acurately how many runs the batsman can make.
				
				//Compare the time for the batsman to run 1 2 3 4 runs with the time it takes for the fielder to field and throw it to wicket.
				CGameModuleHandler.Instance.BatsmanModuleHandler.CalculateRunningBetweenWicketsTime();
				// The 2.3 s added to the ball's arrival time at the fielder covers fielding and
				// throwing back to the stumps. This total is the budget the batsmen must beat for
				// each run.
				float a_TotalTimeForFieldAndThrow = a_AIData.CollisionTime + 2.3f;	// The time for the fielder to field and throw it back to stumps.
				DebugUtils.Log("+++++++++++++++++++++++++++++ a_TotalTimeForFieldAndThrow : " + a_TotalTimeForFieldAndThrow);
				// Balls that reach the fielder in 1.4 s or less never start the running coroutine,
				// so no runs are attempted on those deliveries.
				if(a_AIData.CollisionTime > 1.4f)
				{	//If Ball is reaching fielder within 1.4 secs, then don't let the Batsmen enter running
					StartCoroutine(StartBattingAIRuns(a_TotalTimeForFieldAndThrow));	
					DebugUtils.Log ("+++++++++++++++++++++++++++++ Couroutine Started"); 
				}
			} 
		}
		// The transition always happens, whether or not the running coroutine was started.
		TransitionTo(a_FieldingStateEvents);
	}

	/// <summary>
	/// Waits 0.5 s before starting the run, then takes the same 0.5 s off the field-and-throw
	/// budget, so the run checks compare against the time still left. Example: CollisionTime 2.0
	/// gives a budget of 4.3, which becomes 3.8 here.
	/// </summary>
	IEnumerator StartBattingAIRuns(float a_TotalTimeForFieldAndThrow)
	{
		yield return new WaitForSeconds(0.5f);	// ball takes time to reach batsman and we have intentionally taken less time to reach so , compensation time
		a_TotalTimeForFieldAndThrow -= 0.5f;	
		CBatsmanModuleHandler bMod = CGameFSM.ModuleHandler.BatsmanModuleHandler;
		DebugUtils.Log(a_TotalTimeForFieldAndThrow + "+++++++++++++++++++++++++++++ m_SingleRunTime : " + bMod.m_SingleRunTime);
		DebugUtils.Log(a_TotalTimeForFieldAndThrow + "+++++++++++++++++++++++++++++ m_SecondRunTime : " + bMod.m_SecondRunTime);
		DebugUtils.Log(a_TotalTimeForFieldAndThrow + "+++++++++++++++++++++++++++++ m_ThirdRunTime : " + bMod.m_ThirdRunTime);
		DebugUtils.Log(a_TotalTimeForFieldAndThrow + "+++++++++++++++++++++++++++++ m_FourthRunTime : " + bMod.m_FourthRunTime);
		
		DebugUtils.Log("+1 ++++++++++++++++++++++++++++ m_BattingAIRuns : " + CGameSettings.m_BattingAIRuns);
		
		// The checks run in ascending order and each later pass overwrites the earlier one, so the
		// result is the highest run count whose cumulative time beats the budget. If no check
		// passes, m_BattingAIRuns keeps whatever value it held before.
		if(bMod.m_SingleRunTime < a_TotalTimeForFieldAndThrow)
		{
			CGameSettings.m_BattingAIRuns = 1;
		}
		if(bMod.m_SecondRunTime < a_TotalTimeForFieldAndThrow)
		{
			CGameSettings.m_BattingAIRuns = 2;
		}
		if(bMod.m_ThirdRunTime < a_TotalTimeForFieldAndThrow)
		{
			CGameSettings.m_BattingAIRuns = 3;
		}
		if(bMod.m_FourthRunTime < a_TotalTimeForFieldAndThrow)
		{
			CGameSettings.m_BattingAIRuns = 4;
		}

		// Capping happens after the run count is chosen, so a chase never takes more runs than it
		// needs to win.
		CheckIfAIIsWinningTheMatchWithinTheseRuns();
		
		DebugUtils.Log("+2 ++++++++++++++++++++++++++++ m_BattingAIRuns : " + CGameSettings.m_BattingAIRuns);

		// Batsmen start running only when the delivery is not out, or when the umpire called not
		// out and the shot animation has already played.
		if(CGameSettings.WicketType == CGameSettings.EWicketType.NOT_OUT 
			|| ( CGameSettings.WicketType == CGameSettings.EWicketType.UMPIRE_NOT_OUT && CGameSettings.m_bShotAnimationPlayed) )
		{
			CGameSettings.m_bBatsmanRunningStarted = true;
			CGameFSM.Instance.StrikerChangeStateTo(CStrikerState.StateEvents.Run);	//Change to Run !!!
			CGameFSM.Instance.NonStrikerChangeStateTo(CNonStrikerState.StateEvents.Run); 
		}
	}

	void CheckIfAIIsWinningTheMatchWithinTheseRuns()
	{
		// With zero runs there is nothing to cap. The cap applies only in the second innings,
		// since a target exists only there.
		if(CGameSettings.m_BattingAIRuns > 0)
		{
			var remainingScoreForAI = 0;
			if(CGameSettings.ECurrentInning == CGameSettings.EMatchInnings.SecondInning)
			{
				// Runs needed to win are the user's total plus one, minus the AI's total. Example:
				// user 120 and AI 115 give 6, so 4 possible runs stay at 4, while a 118 total
				// gives 3 and caps 4 runs down to 3.
				remainingScoreForAI = CGameModuleHandler.Instance.MatchScoreManager.m_UserMatchData.m_TotalScore + 1 - CGameModuleHandler.Instance.MatchScoreManager.m_OpponentMatchData.m_TotalScore;
			
				if(CGameSettings.m_BattingAIRuns > remainingScoreForAI)
				{
					CGameSettings.m_BattingAIRuns = remainingScoreForAI;
				}
			}
		}
	}

	#endregion
}
