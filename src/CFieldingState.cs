using System;
using UnityEngine;
using LORROTEC;

/// <summary>
/// Base for all fielding states. Each one registers itself with CFieldingFSM in Awake, and
/// m_stateEvent is the key the FSM uses to find it.
/// </summary>
public class CFieldingState : CState  {
	//Enum for each state for referance
	public enum StateEvents {
		None,
		
		//acceptable_to fire_event
		FielderIdleState,
		FielderReadyState,
		FielderAlertState,
		FielderRunningState,
		FielderFieldingState,
		FielderCatchingState,
		FielderThrowingState,
		FielderResetState,
		FielderSlowDownState,
		FielderMissCatchState,
		FielderSkidThrowState,
		FielderJumpCatchState,
		FielderFourSixState,
		FielderNormalFieldingState,
		FielderBouceBallFieldingState,
		FielderRunCatchState,
		FielderAppealState,
		FielderSkidRunState,
		FielderCelebrationState,
		FielderEntryState,
		FielderCupCeremonyState,
	};
	
	//Hide the variables on the inspector, this is done to keep FSM clean
	//else we may end up with just a messy looking inpector view.
	
	private CFieldingFSM m_fsm;
	
	[HideInInspector]
	public CFieldingState m_parentState;
	
	[HideInInspector]
	public StateEvents m_stateEvent;
	
	//------------------------------------------------------------
	// constructors
	//------------------------------------------------------------
	public CFieldingState (ref CFieldingFSM a_fsm, CState a_ParentState) {
		SetFSM(a_fsm);
	}
	
	public CFieldingState (ref CFieldingFSM a_fsm) 
	{
		SetFSM (a_fsm);
	}
	
	public CFieldingState(){}
	/// <summary>
	/// Initialize runs before AddState, so subclasses set m_stateEvent before the state is
	/// registered.
	/// </summary>
	private void Awake() {
		Initialize();
		CFieldingFSM.AddState(this);
	}
	public void SetFSM(CFieldingFSM a_fsm) {
		CUtility.NullAssert(a_fsm, "Null FSM");
		
		m_fsm = a_fsm;
	}
	
	public CFieldingFSM GetFSM() {
		return m_fsm;
	}
	
	//------------------------------------------------------------
	// overrides of CState
	//------------------------------------------------------------
	public override void OnEnter() {base.OnEnter();}
	public override void OnExit() {base.OnExit();}
	
	//------------------------------------------------------------
	//tools to create/init/manage states
	//------------------------------------------------------------
	public void TransitionTo(CFieldingState.StateEvents a_stateEvent) {
		m_fsm.TransitionTo(a_stateEvent);
	}
	
	public bool HasParent() {
		return m_parentState != null;
	}
	
	public virtual void Initialize () {
	}
	
	public void Init(CFieldingFSM a_fsm) 
	{
		SetFSM(a_fsm);
		Init();
	}
	
	/// <summary>
	/// This registers the state with the FSM under a_event.
	/// </summary>
	public void Init(CFieldingFSM a_fsm, CFieldingState.StateEvents a_event) 
	{
		Init(a_fsm);
		a_fsm.AddTransition(this, a_event);
	}
	
	/// <summary>
	/// Resets to go back parent state, should be called when we okscritically know that we are done with current state and we can be put back to it's parent.
	/// </summary>
	public CFieldingState RevertBackToParent() 
	{
		CUtility.NullAssert(m_parentState,"null parent to revert for state: "+name);
		
		if(m_parentState != null) {
			m_fsm.TransitionTo(m_parentState.m_stateEvent);
		}
		
		return m_parentState;
	}
	
	//
	//properties
	//
	public CFieldingState ParentState {
		get { return m_parentState; }
		set { m_parentState = value; }
	}
	
	public CFieldingState.StateEvents TransitionEvent {
		get { return m_stateEvent; }
		protected set { m_stateEvent = value; }
	}
}
