/*
 * Camera state machine. States register in a static list through AddState. Init clears the current
 * state, builds a new event-to-state dictionary and calls each listed state's Init with this FSM
 * and its TransitionEvent. ChangeStateTo finds the state for an event, exits the current one and
 * enters the new one; the update calls forward to the current state. State, list and dictionary
 * are static and shared by all instances.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using LORROTEC;

public class CCameraFSM : CFSM
{
    /// <summary>
    /// Rebuilt by every Init; Add throws if two states register the same event.
    /// </summary>
    private static Dictionary<CCameraState.StateEvents, CCameraState> m_DictCameraStates=null;
    /// <summary>
    /// Filled by AddState and never cleared by Init.
    /// </summary>
    private static List<CCameraState> m_lstCameraStates;
    public static CCameraFSM S_FSM;
    private static CCameraState m_currentState;
    public Camera m_CameraRef;
    public CCameraBallHitData m_BatBallHitData;

    public string m_CurrentCameraState;
    //Member Functions

    public static CCameraFSM Instance
    {
        get { return S_FSM; }
    }

    public static CCameraState CurrentState
    {
        get { return m_currentState; }
        set { m_currentState = value; }
    }

    public static Dictionary<CCameraState.StateEvents, CCameraState> DictOfFieldingState
    {
        get 
        {
            if (m_DictCameraStates == null)
            {
                m_DictCameraStates = new Dictionary<CCameraState.StateEvents, CCameraState>();
            }
            return m_DictCameraStates; 
        }
    }
    public static List<CCameraState> ListOfCameraState
    {
        get 
        {
            if(m_lstCameraStates == null)
            {
                m_lstCameraStates = new List<CCameraState>();
            }
            return m_lstCameraStates;
        }
    }

    override public void Init()
    {
        base.Init();
        // With no current state, the first transition after Init calls no OnExit.
        m_currentState = null;
        m_DictCameraStates = new Dictionary<CCameraState.StateEvents, CCameraState>();

        SetupStates();
    }
    /// <summary>
    /// Null entries are skipped; if no state has called AddState yet, the list is null and nothing
    /// is set up.
    /// </summary>
    void SetupStates()
    {
        if (m_lstCameraStates != null)
        {
            foreach (CCameraState L_state in m_lstCameraStates)
            {
                if (L_state != null)
                {
                    //Inintially adde the state to the FSM
                    InitialiseState(L_state, L_state.TransitionEvent);
                }
            }
        }
    }
    private void InitialiseState(CCameraState a_state, CCameraState.StateEvents a_event)
    {
        a_state.Init(this, a_event);       
    }
    public void AddTransition(CCameraState a_state, CCameraState.StateEvents a_stateEvent)
    {
        CUtility.NullAssert(m_DictCameraStates, "List of states is uninitialised for adding transition '" + a_stateEvent + "' for FSM: '" + name + "'");
        CUtility.NullAssert(a_state, "Provided state for adding transition is null for FSM: '" + name + "'");

        // Stored on the state so TransitionTo can record it in m_CurrentCameraState.
        a_state.m_stateEvent = a_stateEvent;
        m_DictCameraStates.Add(a_stateEvent, a_state);
    }
    void TransitionTo(CCameraState a_state)
    {
        CUtility.NullAssert(a_state, "Nul state provided to fsm: " + name);

        m_CurrentCameraState = a_state.m_stateEvent.ToString();

        //Exit from the previous state
        if (m_currentState != null)
        {
            m_currentState.OnExit();
        }
       
        //NOTE: SHIFT THE STATE CHANGES BEFORE ONENTER OR ELSE MULTIPLE 
        //ONENTER CALLS MAY LEAD TO UNINTENTIONAL BEHAVIOUR
        m_currentState = a_state;

        m_currentState.OnEnter();
    }

    public virtual void TransitionTo(CCameraState.StateEvents a_stateEvent)
    {
        // With no matching key, the assert runs and the current state stays as it was.
        foreach (KeyValuePair<CCameraState.StateEvents, CCameraState> pair in m_DictCameraStates)
        {
            if (pair.Key == a_stateEvent)
            {
                CCameraState state = pair.Value;
                TransitionTo(state);
                return;
            }
        }
        CUtility.Assert(false, "No such state found: '" + a_stateEvent + "' in FSM: '" + ToString() + "'");
    }

    // DEPRECATED
    [Obsolete("Use the get property 'CurrentState' instead")]
    public CCameraState GetCurrentState()
    {
        return m_currentState;
    }

    /// <summary>
    /// A null current state returns null; a current state of another type throws
    /// InvalidCastException.
    /// </summary>
    public STATE GetCurrentState<STATE>() where STATE : CCameraState
    {
        return (STATE)m_currentState;
    }
    /// <summary>
    /// Returns null for an unknown event; a known event whose state is not STATE_TYPE throws on the
    /// cast.
    /// </summary>
    public STATE_TYPE GetStateByTransitionEvent<STATE_TYPE>(CCameraState.StateEvents a_transitionEvent) where STATE_TYPE : CCameraState
    {
        CCameraState l_state = null;
        if (m_DictCameraStates.TryGetValue(a_transitionEvent, out l_state))
        {
            return (STATE_TYPE)l_state;
        }
        return null;
    }

    public override void GameUpdate(float a_fDeltaTime)
    {
        base.GameUpdate(a_fDeltaTime);
        if (m_currentState != null)
        {
            m_currentState.GameUpdate(a_fDeltaTime);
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
    public override void LateGameUpdate(float a_fDeltaTime)
    {
        base.LateGameUpdate(a_fDeltaTime);
        if (m_currentState != null)
        {
            m_currentState.LateGameUpdate(a_fDeltaTime);
        }
    }

    void Start()
    {
        // Instance returns null until this Start has run.
        S_FSM = this;
    }

    /// <summary>
    /// Static, so states can register before any FSM exists; null states are ignored.
    /// </summary>
    public static void AddState(CCameraState a_state)
    {
        if (ListOfCameraState != null && a_state != null)
        {
            ListOfCameraState.Add(a_state);
        }
    }

    internal void ChangeStateTo(CCameraState.StateEvents a_CameraStateEvents)
    {
  
        TransitionTo( a_CameraStateEvents);
    }

    /// <summary>
    /// Hit data is stored before the transition, so the entered state's OnEnter already sees the
    /// new m_BatBallHitData.
    /// </summary>
    internal void CameraBallBatHit(CCameraBallHitData a_oBallHitData , CCameraState.StateEvents a_CameraStateEvents)
    {
        m_BatBallHitData = a_oBallHitData;
        ChangeStateTo(a_CameraStateEvents);

    }

}//class CCameraFSM ends here
