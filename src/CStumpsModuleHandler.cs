/*
 * Singleton that creates, starts, updates and tears down both sets of stumps and their two state
 * machines. SetupAvatar or SetupAvatarForNets loads one prefab asynchronously and instantiates it
 * twice, at the striker and non-striker positions under the holder. OnStart then starts both
 * stumps, gives each its end's animator controller, initialises both FSMs and samples the striker
 * stumps' marker objects into the x and height values. Game updates reach the FSMs and the stumps,
 * while fixed and late updates reach only the FSMs. In the second innings, SetupAvatar and OnStart
 * return at once.
 */
using System.Collections;
using UnityEngine;

public class CStumpsModuleHandler : CObjectBehaviourSingleton<CStumpsModuleHandler>
{
	public CStumpsStrikerFSM m_StumpsStrikerFSM;
	public CStumpsNonStrikerFSM m_StumpsNonStrikerFSM;

	public string ResourceFileName = "MainCharacters/stumps_glow";
	public Vector3 StrikerStumpVector3 = new Vector3 (0.0f, 0.0f, 10.0f);
	public Vector3 NonStrikerStumpVector3 = new Vector3 (0.0f, 0.0f, -10.0f);
	public float m_fPositiveXValue;
	public float m_fNegativeXValue;
	public float m_fHeightYValue;

	public GameObject m_StumpsHolder;
	
	private CStumps m_NonStriker;
	private CStumps m_Striker;

	public CStumps NonStrikerStumps
	{
		get{ return m_NonStriker; }
	}

	public CStumps StrikerStumps
	{
		get{ return m_Striker; }
	}


	#region OVERRIDES

	protected override void OnStart ()
	{
		base.OnStart ();

		// m_Striker and m_NonStriker are only assigned by the setup coroutines, so one of them
		// must complete before this runs.
		if( CGameSettings.ECurrentInning == CGameSettings.EMatchInnings.SecondInning )
			return;

		CGameSettings.LoadingText = "Placing stumps bails";
		m_Striker.DoStart ();
		m_NonStriker.DoStart ();
		m_Striker.AssignControllerAndAvatar (true);
		m_NonStriker.AssignControllerAndAvatar (false);

		// Init builds each FSM's event-to-state table and leaves no current state, so a transition
		// such as ResetStumps is needed before any state runs.
		m_StumpsStrikerFSM.Init ();
		m_StumpsNonStrikerFSM.Init ();

		// These are world positions read once from the striker stumps' marker objects; they are
		// not refreshed if the stumps move later.
		m_fPositiveXValue = StrikerStumps.m_PositiveGameObject.transform.position.x;
		m_fNegativeXValue = StrikerStumps.m_NegativeGameObject.transform.position.x;
		m_fHeightYValue = StrikerStumps.m_HeightGameObject.transform.position.y;
	}

	public override IEnumerator SetupAvatar ()
	{
		if( CGameSettings.ECurrentInning == CGameSettings.EMatchInnings.SecondInning )
			yield break;

		base.SetupAvatar ();

		CGameSettings.LoadingText = "Rooting Stumps";

		ResourceRequest aRequest = Resources.LoadAsync(ResourceFileName);
		// Yielding the request suspends the coroutine until the asynchronous load finishes, so
		// aRequest.asset is ready below.
		yield return aRequest;

		m_Striker = ((GameObject)Instantiate( aRequest.asset )).GetComponent<CStumps>();
		m_Striker.name = "Striker Stumps";
		m_Striker.transform.parent = m_StumpsHolder.transform;
		m_Striker.transform.position = StrikerStumpVector3;
		// The two stumps instances are created one frame apart.
		yield return null;

		m_NonStriker = ((GameObject)Instantiate( aRequest.asset )).GetComponent<CStumps>();
		m_NonStriker.name = "NonStriker Stumps";
		m_NonStriker.transform.parent = m_StumpsHolder.transform;
		m_NonStriker.transform.position = NonStrikerStumpVector3;
	}
	
	public override IEnumerator SetupAvatarForNets ()
	{
		base.SetupAvatarForNets ();
		
		CGameSettings.LoadingText = "Rooting Stumps";
		
		ResourceRequest aRequest = Resources.LoadAsync(ResourceFileName);
		yield return aRequest;
		
		// Unlike SetupAvatar there is no innings check here, and one extra frame passes before the
		// first instance is created.
		yield return null;

		m_Striker = ((GameObject)Instantiate( aRequest.asset )).GetComponent<CStumps>();
		m_Striker.name = "Striker Stumps";
		m_Striker.transform.parent = m_StumpsHolder.transform;
		m_Striker.transform.position = StrikerStumpVector3;
		yield return null;
		
		m_NonStriker = ((GameObject)Instantiate( aRequest.asset )).GetComponent<CStumps>();
		m_NonStriker.name = "NonStriker Stumps";
		m_NonStriker.transform.parent = m_StumpsHolder.transform;
		m_NonStriker.transform.position = NonStrikerStumpVector3;
	}

	#endregion OVERRIDES

    #region UPDATE

	protected override void OnGameUpdate( float a_fDeltaTime )
	{
		base.OnGameUpdate (a_fDeltaTime);

		// Each target is null-checked, so updates that run before setup skip whatever has not been
		// created.
		if (m_StumpsStrikerFSM != null)
			m_StumpsStrikerFSM.GameUpdate( a_fDeltaTime );

		if (m_StumpsNonStrikerFSM != null)
			m_StumpsNonStrikerFSM.GameUpdate (a_fDeltaTime);

		if (m_Striker != null)
			m_Striker.GameUpdate (a_fDeltaTime);

		if (m_NonStriker != null)
			m_NonStriker.GameUpdate (a_fDeltaTime);
	}
	

	protected override void OnFixGameUpdate( float a_fDeltaTime )
	{
		base.OnFixGameUpdate (a_fDeltaTime);

		if (m_StumpsStrikerFSM != null)
			m_StumpsStrikerFSM.FixGameUpdate( a_fDeltaTime );

		if (m_StumpsNonStrikerFSM != null)
			m_StumpsNonStrikerFSM.FixGameUpdate (a_fDeltaTime);

	}
	
	protected override void OnLateGameUpdate( float a_fDeltaTime )
	{
		base.OnLateGameUpdate (a_fDeltaTime);

		if (m_StumpsStrikerFSM != null)
			m_StumpsStrikerFSM.LateGameUpdate( a_fDeltaTime );

		if (m_StumpsNonStrikerFSM != null)
			m_StumpsNonStrikerFSM.LateGameUpdate (a_fDeltaTime);
	}
	
	protected override void OnStop()
	{
		// Stumps are stopped and destroyed before the base stop runs.
		CleanupStumpsModule ();
		base.OnStop ();
	}

	/// <summary>
	/// Each stumps is stopped before its controller clone and game object are destroyed; stumps
	/// that were never created are skipped.
	/// </summary>
	public void CleanupStumpsModule()
	{
		if( m_Striker != null)
		{
			m_Striker.DoStop ();
			m_Striker.DetroyAnimationControllers( true );
			GameObject.Destroy( m_Striker.gameObject );
		}

		if( m_NonStriker != null)
		{
			m_NonStriker.DoStop ();
			m_NonStriker.DetroyAnimationControllers( false );
			GameObject.Destroy( m_NonStriker.gameObject );
		}
	}

    #endregion UPDATE

	#region: Module Utilities

	internal void ChangeStrikerStateTo( CStumpsStrikerState.StateEvents a_stateEvents )
	{
		// Called from CStumps.OnTriggerEnter; an event with no registered state reaches the FSM's
		// not-found assertion.
		m_StumpsStrikerFSM.TransitionTo(a_stateEvents);
	}

	internal void ChangeNonStrikerStateTo( CStumpsNonStrikerState.StateEvents a_stateEvents )
	{
		m_StumpsNonStrikerFSM.TransitionTo(a_stateEvents);
	}
	
	/// <summary>
	/// Sends both ends to idle, whose states play the idle animation and switch the glow off;
	/// sending idle while already idle exits and re-enters that state.
	/// </summary>
	public void ResetStumps()
	{
		ChangeStrikerStateTo( CStumpsStrikerState.StateEvents.StrikerIdle );
		ChangeNonStrikerStateTo( CStumpsNonStrikerState.StateEvents.NonStrikerIdle );
	}
	#endregion
}
