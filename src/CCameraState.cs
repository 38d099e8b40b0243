using UnityEngine;
/// <summary>
/// Base class for State in CCAmeraFSM. All sub states will need to inherit from this class
/// to be part of the FSM.
/// </summary>
public class CCameraState : CState{

	[HideInInspector()]
	public StateEvents	m_stateEvent;
	protected CCameraFSM m_fsm;
	private CCameraState m_parentState;
	/// <summary>
	/// Defaults: entry states animate from start to target and do not jump to the end pose.
	/// </summary>
	public bool m_ShouldAnimate = true;
	public bool m_SetEndPosition = false;
	#region  METHODS
	
	/// <summary>
	/// a_ParentState is not stored; the parent has to be set through ParentState.
	/// </summary>
	public CCameraState(ref CCameraFSM a_fsm, CState a_ParentState)
	{
		SetFSM(a_fsm);
	}
	
	public CCameraState(ref CCameraFSM a_fsm)
	{
		SetFSM(a_fsm);
	}

	public CCameraState()
	{

	}

    /// <summary>
    /// Each state registers itself with the FSM on Awake, after Initialize has set its
    /// m_stateEvent, so it is registered under the correct event.
    /// </summary>
    private void Awake()
    {
        Initialize();
        CCameraFSM.AddState(this);
    }

	/// <summary>
	/// Sets the FSM for the current state.
	/// </summary>
	/// <param name="a_fsm">A_fsm.</param>
	public void SetFSM(CCameraFSM a_fsm)
	{
		LORROTEC.CUtility.NullAssert(a_fsm, "Null FSM");
		m_fsm = a_fsm;
	}

	/// <summary>
	/// Gets the fsm ref.
	/// </summary>
	/// <returns>The fsm ref.</returns>
	public CCameraFSM GetFSM()
	{
		return m_fsm;
	}

	/// <summary>
	/// Every substate should implement this function as this will be called by the CFSM.EnterCurrentState()
	/// </summary>
	public override void OnEnter()
	{
		base.OnEnter();
	}
	
	
	/// <summary>
	/// Every frame update, take care of state behaviour
	/// </summary>
	/// <param name="a_fDeltaTime"></param>
	public override void FixGameUpdate(float a_fDeltaTime)
	{
		base.FixGameUpdate(a_fDeltaTime);
	}
	
	
	/// <summary>
	/// Called when the state is exited.
	/// </summary>
	public override void OnExit()
	{
		base.OnExit();
	}
	
	/// <summary>
	/// Trigger an event and perform a fsm.state transition
	/// </summary>
	public void TransitionTo(StateEvents a_stateEvent)
	{
        LORROTEC.CUtility.NullAssert(m_fsm, "null base fsm");
		m_fsm.TransitionTo(a_stateEvent);
	}
	
	/// <summary>
	/// check if the current state has a parent. The root state may not have a parent.
	/// </summary>
	/// <returns></returns>
	public bool HasParent()
	{
		return m_parentState != null;
	}
	
	
	public virtual void Initialize()
	{
	}

	public void Init(CCameraFSM a_fsm)
	{
		//TRANSFER FIELDS
        SetFSM(a_fsm);

		Init();
	}
	
	public void Init(CCameraFSM a_fsm, StateEvents a_event)
	{
		//TRANSFER FIELDS
		Init(a_fsm);

		//REGISTER TRANSITION
        a_fsm.AddTransition(this, a_event);
	}

	public CCameraState RevertBackToParent()
	{
		LORROTEC.CUtility.NullAssert(m_parentState, "null parent to revert for state: "+this.name);
		// In builds where the assert does not stop execution, a null parent means no transition
		// and a null return.
		if(m_parentState != null)
		{
			m_fsm.TransitionTo(m_parentState.m_stateEvent);
		}
        return m_parentState;
	}
	#endregion

	#region PROPERTIES

	public CCameraState ParentState
	{
		get {return m_parentState;}
		set {m_parentState = value;}
	}

	public StateEvents TransitionEvent
	{
		get{return m_stateEvent;}
		protected set{m_stateEvent = value;}
	}

	#endregion
	
	#region ENUM
	//Enumerator containing all the states
	public enum StateEvents
	{
        CameraIdleState,
        CameraResetState,
        CameraBattingState,
        CameraBowlingState,
        CameraFieldingState,
        CameraBowlerFollowState,
        CameraUserBattingState,
        CameraBallBatHitState,
        CameraStaticBallBatHitState,
        CameraAIBallBatHitState,
        CameraUmpireState,
        CameraBatsmanEntryState,
        CameraBatsmanExitState,
        CameraFielderEntryState,
        CameraCupCeremonyState,
	}
	
	#endregion
}
