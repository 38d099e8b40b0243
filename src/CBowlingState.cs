/*
 * Base class for bowler states. On Start, each state runs its Initialize override, which sets
 * StateEvent, then registers itself with the CBowlingFSM singleton. The Init overloads link the
 * state to an FSM and optionally register its transition event.
 */
using UnityEngine;
public class CBowlingState : CState
{
    public enum EStateEvents
    {
        BowlingNone,
        BowlingIdleState,
        BowlingAgonyState,
        BowlingAppealState,
        BowlingRunupState,
        BowlingRunningState,
        BowlingWaitForThrowState,
        BowlingThrowCatchState,
        BowlingCancelState
    }
    /// <summary>
    /// Set through SetFSM; BowlerFSM logs an error but still returns null while this is unset.
    /// </summary>
    private CBowlingFSM m_fsm;
    private EStateEvents m_stateEvent;

    public CBowlingState.EStateEvents StateEvent
    {
        get;
        set;
    }

    void Start()
    {
        Initialize();
        if (CBowlingFSM.Instance != null)
            CBowlingFSM.Instance.AddState(this);
        else
            DebugUtils.Log("CBowlerFSM.Instance is NULL", 0, DebugCategory.ALL);
    }

    public virtual void Initialize()
    {
    }
    public void SetFSM(CBowlingFSM a_fsm)
    {
        LORROTEC.CUtility.NullAssert(a_fsm, "Null FSM");
        m_fsm = a_fsm;
    }
    public CBowlingFSM BowlerFSM
    {
        get
        {
            if (m_fsm == null)
            {
                DebugUtils.Error("States have not been set yet");
            }
            return m_fsm;
        }
    }
    public void Init(CBowlingFSM a_fsm)
    {
        SetFSM(a_fsm);
        Init();
    }
    /// <summary>
    /// The FSM is linked and base Init run before the FSM maps the event to this state.
    /// </summary>
    public void Init(CBowlingFSM a_fsm, EStateEvents a_event)
    {
        Init(a_fsm);
        a_fsm.AddTransition(this, a_event);
    }
}
