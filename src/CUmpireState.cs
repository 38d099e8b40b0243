/*
 * Base class for the umpire states. In Awake each state runs Initialize, where subclasses set
 * their event, and then registers with CUmpireFSM. The FSM's Init later binds it and stores it
 * under that event. On entry it captures the shared umpire list into m_lstOfUmpire, which
 * subclasses then pass to the handler to play their animation. Every exit calls
 * GameFSM.RemoveSkipPage.
 */
using System.Collections.Generic;
using LORROTEC;

using UnityEngine;

public class CUmpireState: CState
{
    protected CUmpireFSM m_fsm;
    private CUmpireState m_parentState;

    [HideInInspector]
    public StateEvents m_stateEvent;

    //Transition Events for States
    public enum StateEvents
    {
        /// <summary>
        /// Alert is the first member, so it is also the default value of m_stateEvent before
        /// Initialize sets it.
        /// </summary>
        Alert,
        Idle,
        WideBall,
        NoBall,
        Four,
        Six,
        FreeHit,
        Out,
        NotOut,
        DeadBall,
        Bye
    }

    public List<CUmpire> m_lstOfUmpire;
    #region Constructors

    public CUmpireState(ref CUmpireFSM a_fsm, CState a_ParentState)
    {
        SetFSM(a_fsm);
    }

    public CUmpireState(ref CUmpireFSM a_fsm)
    {
        SetFSM(a_fsm);
    }

    public CUmpireState()
    {
    }

    #endregion

    #region Unity callbacks
    private void Awake()
    {
        // Initialize must come first, because SetupStates later reads TransitionEvent to register
        // this state.
        Initialize();
        CUmpireFSM.AddState(this);
    }
    #endregion

    public void SetFSM(CUmpireFSM a_fsm)
    {
        CUtility.NullAssert(a_fsm, "Null FSM");
        m_fsm = a_fsm;
    }

    public CUmpireFSM GetFSM()
    {
        return m_fsm;
    }

    public override void OnEnter()
    {
        base.OnEnter();
        // Taken again on every entry, so subclasses must call base.OnEnter before they use the
        // list.
        m_lstOfUmpire = CUmpireFSM.Instance.ListOfUmpire;
    }
    public override void OnExit()
    {
        base.OnExit();
        GameFSM.RemoveSkipPage();
    }

    public override void FixGameUpdate(float a_fDeltaTime)
    {
        base.FixGameUpdate(a_fDeltaTime);
    }

    public void TransitionTo(StateEvents a_stateEvent)
    {
        CUtility.NullAssert(m_fsm, "null base fsm");
        m_fsm.TransitionTo(a_stateEvent);
    }

    public bool HasParent()
    {
        return (m_parentState != null);
    }

    public virtual void Initialize()
    {
    }

    public void Init(CUmpireFSM a_fsm)
    {
        SetFSM(a_fsm);
        Init();
    }

    public void Init(CUmpireFSM a_fsm, StateEvents a_event)
    {
        Init(a_fsm);
        // When SetupStates makes this call, a_event equals the state's own event, so
        // AddTransition's overwrite leaves it unchanged.
        a_fsm.AddTransition(this, a_event);
    }

    public CUmpireState RevertBackToParent()
    {
        CUtility.NullAssert(m_parentState, "null parent to revert for state: " + name);
        if (m_parentState != null)
        {
            // Moves the FSM to whichever state is stored under the parent's event; with no parent
            // it makes no transition and returns null.
            m_fsm.TransitionTo(m_parentState.m_stateEvent);
        }

        return m_parentState;
    }

    #region Accessors
    public CUmpireState ParentState
    {
        get { return m_parentState; }
        set { m_parentState = value; }
    }

    public StateEvents TransitionEvent
    {
        get { return m_stateEvent; }
        protected set { m_stateEvent = value; }
    }
    #endregion
};
