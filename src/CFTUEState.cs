/*
 * Base class for tutorial states that belong to a CFTUEFSM. Awake runs Initialize and adds the
 * state to the FSM's static list. When the FSM is set up, Init(fsm, event) stores the FSM, runs
 * the base Init, and registers the state in the FSM's dictionary under that event. TransitionTo
 * passes the request to the stored FSM, so it needs SetFSM or Init to have run first.
 */
using UnityEngine;
using LORROTEC;

public class CFTUEState : CState
{
    public enum StateEvents
	{
		None,
		Trailer,
		FavTeam,
		Batting,
    }

    protected CFTUEFSM		m_fsm;

    [HideInInspector]
    public StateEvents m_stateEvent;

    public CFTUEState(ref CFTUEFSM a_fsm) 
	{	
		SetFSM(a_fsm);
    }

    public CFTUEState() { }

    void Awake()
    {
        Initialize();
        // Adding the state here is what lets a later CFTUEFSM.Init find it and set it up.
        CFTUEFSM.AddState(this);
    }

    public void SetFSM(CFTUEFSM a_fsm)
	{
        CUtility.NullAssert(a_fsm, "Null FSM");
        m_fsm = a_fsm;
	}

    public CFTUEFSM GetFSM()
    {
        return m_fsm;
    }
	
	public override void OnEnter()
	{
        base.OnEnter();
	}
	
	public override void OnExit()
	{
		base.OnExit();
	}

    public override void FixGameUpdate(float a_fDeltaTime)
    {
        base.FixGameUpdate(a_fDeltaTime);
    }
	
	public void TransitionTo(CFTUEState.StateEvents a_stateEvent)
	{ 
        CUtility.NullAssert(m_fsm, "null base fsm");
		m_fsm.TransitionTo(a_stateEvent);
	}

    public virtual void Initialize()
	{
	}

    public void Init(CFTUEFSM a_fsm)
	{
        SetFSM(a_fsm);
		Init();
	}

	public void Init(CFTUEFSM a_fsm, StateEvents a_event)
	{
		Init(a_fsm);
		// AddTransition overwrites m_stateEvent with the given event, then adds the state to the
		// dictionary.
		a_fsm.AddTransition(this, a_event);
	}

    public StateEvents TransitionEvent
	{
        get { return m_stateEvent; }
        protected set { m_stateEvent = value; }
    }
}
