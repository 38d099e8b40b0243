/*
 * Finite state machine for the wicketkeeper. States register themselves in a static list through
 * AddState, and Init builds a fresh event-to-state map and then calls Init on each listed state
 * with this FSM. Transitions are looked up by event, the old state is exited and the new one
 * entered, and the game update calls are passed on to the current state. Instance is set in Awake.
 */
using System.Collections.Generic;
using LORROTEC;
using UnityEngine;

public class CWicketKeeperFSM : CFSM
{
    #region member Variables

    /// <summary>
    /// Set in Awake, so the most recent FSM to wake is the one returned.
    /// </summary>
    private static CWicketKeeperFSM s_WicketKeeperFSM;

    /// <summary>
    /// Filled only by AddTransition and replaced by Init, so entries added before Init are lost.
    /// </summary>
    private Dictionary<CWicketKeeperState.EStateEvents, CWicketKeeperState> m_DictWicketKeeperStates;

    private CWicketKeeperState m_currentState;

    /// <summary>
    /// Static, so registered states stay in it across FSM instances.
    /// </summary>
    private static List<CWicketKeeperState> m_listOfWicketKeeperStates;
    /// <summary>
    /// Set to the outgoing state on each real transition and cleared by Init.
    /// </summary>
    public CWicketKeeperState m_previousState;

    #endregion

    #region properties

    #region public

    public static CWicketKeeperFSM Instance
    {
        get { return s_WicketKeeperFSM; }
        set { s_WicketKeeperFSM = value; }
    }

    public CWicketKeeperState CurrentState
    {
        get { return m_currentState; }
        set { m_currentState = value; }
    }

    /// <summary>
    /// Created on first use, so this getter never returns null.
    /// </summary>
    public static List<CWicketKeeperState> WicketKeeperStatesList
    {
        get
        {
            if (m_listOfWicketKeeperStates == null)
            {
                m_listOfWicketKeeperStates = new List<CWicketKeeperState>();
            }
            return m_listOfWicketKeeperStates;
        }
    }

    #endregion

    #endregion

    /// <summary>
    /// Null states and states already in the list are ignored.
    /// </summary>
    public static void AddState(CWicketKeeperState a_state)
    {
        if (WicketKeeperStatesList != null && a_state != null)
        {
            if (WicketKeeperStatesList.Contains(a_state) == false)
            {
                WicketKeeperStatesList.Add(a_state);
            }
        }
    }

    /// <summary>
    /// Passes each non-null registered state this FSM and its StateEvent, which AddTransition
    /// assigns.
    /// </summary>
    private void SetupStates()
    {
        if (WicketKeeperStatesList != null)
        {
            foreach (var m_WicketKeeperState in WicketKeeperStatesList)
            {
                if (m_WicketKeeperState != null)
                {
                    InitialiseState(m_WicketKeeperState, m_WicketKeeperState.StateEvent);
                }
            }
        }
        else
        {
            DebugUtils.Log("CWicketKeeper FSM :: SetupStates()m_lstFieldingStates == null");
        }
    }

    private void InitialiseState(CWicketKeeperState a_state, CWicketKeeperState.EStateEvents a_event)
    {
        a_state.Init(this, a_event);
    }

    /// <summary>
    /// Ignored while the module handler has no keeper.
    /// </summary>
    internal void ChangeStateTo(CWicketKeeperState.EStateEvents a_stateEvent)
    {
        if (CObjectBehaviourSingleton<CWicketKeeperModuleHandler>.Instance.WicketKeeper != null)
        {
            TransitionTo(a_stateEvent);
        }
    }

    #region methods

    #region public

    /// <summary>
    ///     Transitions to a new state from one of the possible events.
    /// </summary>
    /// <param name='a_stateEvent'>
    ///     State event for the condition which has a possible state to go
    ///     to next.
    /// </param>
    public virtual void TransitionTo(CWicketKeeperState.EStateEvents a_stateEvent)
    {
        CWicketKeeperState m_state;

        // An unknown event only logs, and the current state stays as it was.
        if (m_DictWicketKeeperStates.TryGetValue(a_stateEvent, out m_state))
        {
            TransitionTo(m_state);
        }
        else
        {
            DebugUtils.Log("No such state found: '" + a_stateEvent + "' in FSM: '" + ToString() + "'");
        }
    }

    #endregion

    #region private

    /// <summary>
    /// Requesting the state already current is a no-op, so OnExit and OnEnter do not run again. The
    /// old state is stored and exited before the new one is assigned and entered.
    /// </summary>
    private void TransitionTo(CWicketKeeperState a_state)
    {
        CUtility.NullAssert(a_state, "Nul state provided to fsm: " + name);

        if (m_currentState != null && m_currentState == a_state)
        {
            return;
        }

        if (m_currentState != null)
        {
            m_previousState = m_currentState;
            m_currentState.OnExit();
        }

        m_currentState = a_state;

        m_currentState.OnEnter();
    }

    #endregion

    #endregion

    /// <summary>
    /// Tags the state with its event and then maps it. Dictionary.Add throws on a duplicate event,
    /// so each event can have only one state.
    /// </summary>
    public void AddTransition(CWicketKeeperState a_state,
                              CWicketKeeperState.EStateEvents a_stateEvent)
    {
        CUtility.NullAssert(m_DictWicketKeeperStates, "List of states is uninitialised for adding transition '" +
                                                      a_stateEvent + "' for FSM: '" + name + "'");
        CUtility.NullAssert(a_state, "Provided state for adding transition is null for FSM: '" + name + "'");

        a_state.StateEvent = a_stateEvent;

        m_DictWicketKeeperStates.Add(a_stateEvent, a_state);
    }

    #region Unity Methods

    private void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// The base update runs first, then the current state's update; nothing runs for the state
    /// while none is current.
    /// </summary>
    public override void FixGameUpdate(float a_fDeltaTime)
    {
        base.FixGameUpdate(a_fDeltaTime);

        if (m_currentState != null)
        {
            m_currentState.FixGameUpdate(a_fDeltaTime);
        }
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

    #endregion

    /// <summary>
    /// Clears both state references and creates the dictionary before SetupStates, because
    /// AddTransition asserts that the dictionary exists.
    /// </summary>
    public override void Init()
    {
        base.Init();

        m_currentState = null;

        m_previousState = null;

        m_DictWicketKeeperStates = new Dictionary<CWicketKeeperState.EStateEvents, CWicketKeeperState>();

        SetupStates();
    }
}
