/*
 * Base for the in-game states. When Unity calls Awake, Initialize runs first so a subclass can set
 * m_stateEvent, and the state then registers itself with CInGameFSM.AddState. Transitions go
 * through the FSM held in m_fsm, which is set only by SetFSM, the constructors or Init.
 * RevertBackToParent returns control to the parent state's event.
 */
using UnityEngine;

public class CInGameState : CState
{
	public enum StateEvents
	{
		None = 0 ,

		StadiumViewState ,
		WeatherReportState ,
		TossState ,
		LineUpState ,
		ResultState ,
		ScoreState ,
		Idle ,
		InGameHud ,
		BattingEntryState ,
		BowlingEntryState ,
		BowlingSideSelectionControlState ,
		BowlingMarkerSelectionControlState ,
		BowlingGestureSelectionControlState ,

		BattingControlState ,

		PauseState ,
		BowlingControlState ,
		BowlingNoBallControlState ,
		BowlingSelectionState , 
		BattingSelectionState ,
		OpponentSelectionAndLocationState ,
		BeforeResetForNextBall ,

		BatsmanEntry ,
		BatsmanExit ,
		
		GameEntry ,

		OverCompleteIndicator,
		CupceremonyState
	}

	/// <summary>
	/// TransitionTo and RevertBackToParent use this, so it must be set before either is called.
	/// </summary>
	private CInGameFSM m_fsm ;

	[HideInInspector]
	public CInGameState	m_parentState ;
	[HideInInspector]
	public StateEvents	m_stateEvent ;

	public CInGameState ( ref CInGameFSM a_fsm , CState a_ParentState)
	{
		SetFSM( a_fsm ) ;			
	}

	public CInGameState ( ref CInGameFSM a_fsm )
	{
		SetFSM (a_fsm) ;
	}

	public CInGameState(){
	}

	/// <summary>
	/// Initialize must run before AddState so the state is registered with its event already set.
	/// </summary>
	private void Awake(){

		Initialize ();
		CInGameFSM.AddState (this);
	}
	public void SetFSM( CInGameFSM a_fsm )
	{
		LORROTEC.CUtility.NullAssert( a_fsm , "Null FSM" ) ;
		m_fsm = a_fsm ;
	}

	public CInGameFSM GetFSM()
	{ return m_fsm ; }

	public override void OnEnter()
	{
		base.OnEnter();
	}

	public override void OnExit()
	{
		base.OnExit();
	}

	public void TransitionTo( CInGameState.StateEvents a_stateEvent )
	{
		m_fsm.TransitionTo(a_stateEvent);
	}

	public bool HasParent()
	{
		return m_parentState != null ;
	}

	public virtual void Initialize()
	{

	}

	public void Init( CInGameFSM a_fsm )
	{
		SetFSM( a_fsm ) ;
		Init () ;
	}

	public void Init( CInGameFSM a_fsm , StateEvents a_event )
	{
		Init ( a_fsm ) ;
		// Besides setting the FSM, this registers a transition to this state under the given
		// event.
		a_fsm.AddTransition ( this , a_event ) ;
	}

	public CInGameState RevertBackToParent()
	{
		// The assert reports a missing parent; then no transition happens and null is returned.
		LORROTEC.CUtility.NullAssert ( m_parentState , "null parent to revert for state: "+ gameObject.name );
		if ( m_parentState != null )
		{
			m_fsm.TransitionTo ( m_parentState.m_stateEvent ) ;
		}
		return m_parentState ;
	}

	public CInGameState ParentState
	{
		set
		{
			m_parentState = value ;
		}
		get
		{
			return m_parentState ;
		}
	}

	public StateEvents TransitionEvent
	{
		get
		{
			return m_stateEvent ;
		}
		protected set
		{
			m_stateEvent = value ;
		}
	}
}
