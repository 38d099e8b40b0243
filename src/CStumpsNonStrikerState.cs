using UnityEngine;

/// <summary>
/// Any state that will encapsulate general game state should 
/// derive from this class.
/// </summary>
public class CStumpsNonStrikerState : CState
{
	/// <summary>
	/// The numeric values are the dictionary keys; each state must use a different one.
	/// </summary>
	public enum StateEvents
	{
		None = 0,
		NonStrikerIdle = 1,
		NonStrikerDirectHitState = 2
	}

    #region Data

    private CStumpsNonStrikerFSM m_fsm;

    #endregion Data

    #region References

    //The parent state for this state
    //
    [HideInInspector]
    public CStumpsNonStrikerState m_parentState;

    [HideInInspector]
    public StateEvents m_stateEvent;

    #endregion References

    #region Initializers

    /// <summary>
    /// The default constructor
    /// </summary>
    /// <param name="a_fsm">A_fsm.</param>
    /// <param name="a_ParentState">A_parent state for this state/parent>
    public CStumpsNonStrikerState(ref CStumpsNonStrikerFSM a_fsm, CState a_ParentState)
    {
        SetFSM(a_fsm);
    }

    public CStumpsNonStrikerState( ref CStumpsNonStrikerFSM a_fsm )
    {
        SetFSM(a_fsm);
    }
	
	public CStumpsNonStrikerState(){}

	/// <summary>
	/// Initialize sets m_stateEvent before AddState, because the machine later registers the state
	/// under that value.
	/// </summary>
	private void Awake()
	{
        Initialize();
        CStumpsNonStrikerFSM.AddState( this );
	}

    /// <summary>
    /// Inject FSM directly using dependency injection
    /// </summary>
    /// <param name="a_fsm">A_fsm.</param>
    public void SetFSM(CStumpsNonStrikerFSM a_fsm)
    {
        LORROTEC.CUtility.NullAssert(a_fsm, "Null FSM");
        m_fsm = a_fsm;
    }

    /// <summary>
    /// Gets the FSM reference for this state.
    /// </summary>
    /// <returns>The FSM.</returns>
    public CStumpsNonStrikerFSM GetFSM()
    {
        return m_fsm;
    }

    #endregion Initializers

    #region Override Methods

    public override void OnEnter()
    {
        base.OnEnter();
    }

    public override void OnExit()
    {
        base.OnExit();
    }

    #endregion Override Methods

    #region Utility functions

    /// <summary>
    /// Transitions the state to the provided state
    /// </summary>
    /// <param name="a_stateEvent">A_state.</param>
    public void TransitionTo(StateEvents a_stateEvent)
    {
        m_fsm.TransitionTo( a_stateEvent );
    }

    /// <summary>
    /// Determines whether this state has a parent
    /// </summary>
    /// <returns><c>true</c> if this instance has parent; otherwise, <c>false</c>.</returns>
    public bool HasParent()
    {
        return m_parentState != null;
    }

	/// <summary>
	/// Subclasses set m_stateEvent here; if it is left as None, several states clash under the same
	/// key.
	/// </summary>
	public virtual void Initialize()
	{
		
	}


	#endregion Utility functions

	#region Initialise
	
	/// <summary>
	/// Initialize the specified a_fsm.
	/// </summary>
	/// <param name="a_fsm">A_fsm.</param>
	public void Init(CStumpsNonStrikerFSM a_fsm)
	{
		SetFSM(a_fsm);
		Init ();
	}
	
	/// <summary>
	/// Initialize the specified GameFSM and state event. 
	/// </summary>
	/// <param name="a_fsm">A fsm.</param>
	/// <param name="a_state">A state.</param>
	public void Init(CStumpsNonStrikerFSM a_fsm, StateEvents a_event)
	{
		Init(a_fsm);
		// Sets the FSM before registering, so a state is never in the dictionary without its
		// machine.
		a_fsm.AddTransition (this, a_event);
	}
	
	#endregion Initialise

	#region UTILITY FUNCTIONS
	
	/// <summary>
	/// Reverts back to the parent state.
	/// </summary>
	public CStumpsNonStrikerState RevertBackToParent()
	{
		// A missing parent triggers the assert and then returns null without a transition.
		LORROTEC.CUtility.NullAssert(m_parentState, "null parent to revert for state: " + name);
		
		if (m_parentState != null)
		{
			m_fsm.TransitionTo(m_parentState.m_stateEvent);
		}
		
		return m_parentState;
	}
	
	public CStumpsNonStrikerState ParentState
	{
		set { m_parentState = value; }
		get { return m_parentState; }
	}
	
	public StateEvents TransitionEvent
	{
		protected set { m_stateEvent = value; }
		get { return m_stateEvent; }
	}
	
	#endregion UTILITY FUNCTIONS
}
