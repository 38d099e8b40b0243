/*
 * Base class for the ball's states. It holds the link to the ball FSM, an optional parent state,
 * and the StateEvents value each subclass assigns in Initialize. Awake initializes the state and
 * registers it with CBallFSM, and transitions go through the FSM using those event values. GetBall
 * resolves the ball from the ball module singleton on every access, and the virtual trigger and
 * collision hooks do nothing by default.
 */
using UnityEngine;
using LORROTEC;

public class CBallState : CState 
{
	//link to base finite state machine
	protected CBallFSM m_fsm;
	
	//link to parent state
	private CBallState m_parentState; 
	
	[System.NonSerialized, HideInInspector]
	public StateEvents m_stateEvent; //specifies the state event name
	
	/// <summary>
	/// One value per ball state. Subclasses set theirs in Initialize, and TransitionTo and
	/// RevertBackToParent pass these values to the FSM.
	/// </summary>
	public enum StateEvents
	{
		Idle,
		InHand,
		BatHit,
		FielderInHand,
		Throw,
		WicketKeeperInHandState,
		BowlingProjectile,
		ThirdProjectile,
		BallMissCatch,
        BallBodyHit,
        BallStumpsDirectHitState,
        BallStumpsBowledState,
        RopeBounceState
	}
	
	public CBallState (ref CBallFSM a_fsm, CState a_ParentState)
	{
		SetFSM(a_fsm);
	}
	
	public CBallState (ref CBallFSM a_fsm) 
	{
		SetFSM(a_fsm); //assign to private member
	}

	public CBallState()
	{
	}

	public CBall GetBall
	{
		get
		{
			return CObjectBehaviourSingleton<CBallModuleHandler>.Instance.Ball;
		}
	}
	
    /// <summary>
    /// Initialize runs before AddState, so the state's event is already set when the FSM registers
    /// it.
    /// </summary>
    private void Awake()
    {
        Initialize();
        CBallFSM.AddState(this);
    }

	public void SetFSM(CBallFSM a_fsm)
	{
		CUtility.NullAssert (a_fsm, "Null FSM");
		m_fsm = a_fsm;
	}
	
	public CBallFSM GetFSM()
	{
		return m_fsm;
	}

	public override void OnEnter ()
	{
		base.OnEnter();
	}
	
	public override void OnExit ()
	{
		base.OnExit();
	}

	public override void FixGameUpdate(float a_fDeltaTime)
	{
		base.FixGameUpdate(a_fDeltaTime);
	}
	
	public void TransitionTo (StateEvents a_stateEvent)
	{
		CUtility.NullAssert (m_fsm, "null base fsm");
		m_fsm.TransitionTo (a_stateEvent);
	}
	
	public bool HasParent ()
	{ 
		return m_parentState != null;
	}

    public virtual void Initialize()
    {
    }

    /// <summary>
    /// Hides the base Init, attaching the FSM before running the base initialisation.
    /// </summary>
    public new void Init(CBallFSM a_fsm)
    {
        SetFSM(a_fsm);
        Init();
    }

	public void Init (CBallFSM a_fsm, StateEvents a_event)
	{
		Init(a_fsm);

		a_fsm.AddTransition (this, a_event);
	}
	
	/// <summary>
	/// Transitions to the parent's event and returns the parent. With no parent it asserts, makes
	/// no transition and returns null.
	/// </summary>
	public CBallState RevertBackToParent ()
	{
		CUtility.NullAssert (m_parentState, "null parent to revert for state: " + this.name);
		
		if (m_parentState != null)
		{
			m_fsm.TransitionTo (m_parentState.m_stateEvent);
		}
		
		return m_parentState;
	}
	
	public CBallState ParentState
	{
		get
		{
			return m_parentState;
		}
		set
		{
			m_parentState = value;
		}
	}
	
	// Transition Event
	public StateEvents TransitionEvent
	{
		get
		{
			return m_stateEvent;
		}
		protected set
		{
			m_stateEvent = value;
		}
	}
	
	// Custom Implementation
	public virtual void TriggerEnter(Collider aCollider)
	{
		
	}
	
	public virtual void TriggerExit(Collider aCollider)
	{
		
	}

    public virtual void CollisionEnter(Collision a_Collision)
    {
    }

    public virtual void CollisionExit(Collision a_collision)
    {
    }
}
