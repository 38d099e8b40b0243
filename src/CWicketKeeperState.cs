using UnityEngine;
using LORROTEC;

/// <summary>
/// Base for the wicket keeper states. Each one sets StateEvent in Initialize and then registers
/// itself with CWicketKeeperFSM; StateEvent is the key the FSM finds it by.
/// </summary>
public class CWicketKeeperState : CState
{
	public enum EStateEvents
	{
		None,
		WicketKeeperIdleState,
		WicketKeeperRelaxIdleState,
		WicketKeeperAlertState,
		WicketKeeperRunningState,
		WicketKeeperWaitForThrowState,
		WicketKeeperCollectFromFielderState,
		WicketKeeperCollectMissBallState,
		WicketKeeperAppealState,
		WicketKeeperCelebrationState,
	}

	private CWicketKeeperFSM m_fsm;

	public EStateEvents StateEvent
	{
		get;
		set;
	}

	private void Awake()
	{
		Initialize();
	}

	/// <summary>
	/// Subclasses set StateEvent first and then call this, which registers the state.
	/// </summary>
	public virtual void Initialize()
	{
		CWicketKeeperFSM.AddState(this);
	}

	public void SetFSM(CWicketKeeperFSM a_fsm)
	{
		CUtility.NullAssert(a_fsm, "Null FSM");
		m_fsm = a_fsm;
	}

	public CWicketKeeperFSM GetFSM()
	{
		return m_fsm;
	}

	public void Init(CWicketKeeperFSM a_fsm, EStateEvents a_event)
	{
		SetFSM(a_fsm);
		Init();
		a_fsm.AddTransition(this, a_event);
	}
}
