/*
 * Plugs the in-game state machine into the module handler lifecycle. OnStart runs its Init, which
 * registers the states added through CInGameFSM.AddState. Per-frame, late and fixed updates are
 * forwarded only while the FSM reference is set. It also keeps an optional stadium reference that
 * is turned 180 degrees each time an over completes.
 */
using UnityEngine;
using LORROTEC;

[System.Serializable]
public class CInGameModuleHandler : CBaseModuleHandler {
    
    public CInGameFSM                       m_InGameFSM;
    private CBeforeResetForNextBall         m_BeforeResetForNextBallstate;
    private CStadiumControl                 m_stadium                               =   null;

    public CBeforeResetForNextBall BeforeResetForNextBallstate
    {
        get
        {
            return m_BeforeResetForNextBallstate;
        }

        set
        {
            m_BeforeResetForNextBallstate = value;
        }
    }

    public override void Initialize () {
        ModuleHandlerType = EModuleHandler.InGameModule;
        base.Initialize ();
    }
	protected override void OnStart ()
	{
		base.OnStart ();
		m_InGameFSM.Init();
	}
	protected override void OnGameUpdate (float a_fDeltaTime)
	{
		base.OnGameUpdate (a_fDeltaTime);
		if(m_InGameFSM != null) {
			m_InGameFSM.GameUpdate(a_fDeltaTime);
		}
	}
	protected override void OnLateGameUpdate (float a_fDeltaTime)
	{
		base.OnLateGameUpdate (a_fDeltaTime);
		if(m_InGameFSM != null){
			m_InGameFSM.LateGameUpdate (a_fDeltaTime);
		}
	}
	protected override void OnFixGameUpdate (float a_fDeltaTime)
	{
		base.OnFixGameUpdate (a_fDeltaTime);
		if(m_InGameFSM != null){
			m_InGameFSM.FixGameUpdate(a_fDeltaTime);
		}
	}
	protected override void OnStop ()
	{
		base.OnStop ();
	}
    /// <summary>
    /// Forwards to CInGameFSM.TransitionTo, so an event with no registered state hits an assertion,
    /// and entering BeforeResetForNextBall again from itself is ignored; Init must have run first.
    /// </summary>
    internal  void ChangeStateTo(CInGameState.StateEvents a_stateEvents)
    {
        m_InGameFSM.TransitionTo(a_stateEvents);
    }

    internal void SetStadium(CStadiumControl cStadiumControl)
    {
        m_stadium = cStadiumControl;
    }
    internal void RemoveStadium()
    {
        m_stadium = null;
    }
    /// <summary>
    /// Without a stadium set, only a log entry is written.
    /// </summary>
    internal void RotateStadium()
    {
        if(m_stadium!=null)
        m_stadium.RotateStadium(180f);
        else
        {
            DebugUtils.Log("Execution order is wrong, rotate stadium is called but stadium does not exist. Check the flow --> jordan", 0, DebugCategory.ALL);
        }

    }

    internal void OverComplete()
    {
        RotateStadium();
    }
}
