/*
 * Drives one set of stumps. At start it clones a striker-end and a non-striker-end animator
 * controller, and attaches one of them according to which end the stumps stand at. It turns a
 * requested outcome (idle, bowled, direct hit, stumping) into an animator state play or bool flag,
 * and switches the glow on or off to match. At the striker end, a trigger contact from a bowled
 * ball moves the stumps module's striker FSM into its bowled state. Per-frame updates and stop are
 * passed on to the glow controller.
 */
using UnityEngine;

public class CStumps : CObjectBehaviour {

	public GameObject m_PositiveGameObject;
	public GameObject m_NegativeGameObject;
	public GameObject m_HeightGameObject;
	public CStumpsGlow m_GlowController;

	private Animator m_Animator;
	private CAvatarController m_AvatarController;
	private RuntimeAnimatorController m_StrikerRunTimeAnimController;
	private RuntimeAnimatorController m_NonStrikerRunTimeAnimController;
	
	private CHashId m_Hash;
	/// <summary>
	/// Set by AssignControllerAndAvatar; only stumps marked as the striker end react to trigger
	/// contacts in OnTriggerEnter.
	/// </summary>
	private bool m_IsAtStrikerEnd;

	public Animator Animator
	{
		get{ return m_Animator; }
	}
	protected override void OnStart()
	{
		base.OnStart ();
		if(m_Animator == null)
			m_Animator = GetComponent<Animator> ();

		// Must run before AssignControllerAndAvatar, which reads the two controller clones created
		// here.
		CreateControllerAndAvatar ();

		m_GlowController.DoStart ();
	}

	private void CreateControllerAndAvatar()
	{
		m_AvatarController = GameObject.FindGameObjectWithTag( "AvatarController" ).GetComponent<CAvatarController>();
		// Instantiate clones the loaded controller, so this stumps object owns its own copy, later
		// released by DetroyAnimationControllers; the as cast yields null if the resource is not a
		// RuntimeAnimatorController.
		m_StrikerRunTimeAnimController = Instantiate(  Resources.Load ("AnimationController/StumpsStrikerAnimController") ) as RuntimeAnimatorController;
		m_NonStrikerRunTimeAnimController = Instantiate(  Resources.Load ("AnimationController/StumpsNonStrikerAnimController") ) as RuntimeAnimatorController;;
		m_Hash = CGameFSM.Instance.AnimationHashIDs;
	}

	public void AssignControllerAndAvatar(bool a_IsStriker)
	{
		m_IsAtStrikerEnd = a_IsStriker;
		m_Animator.runtimeAnimatorController = (a_IsStriker) ? m_StrikerRunTimeAnimController : m_NonStrikerRunTimeAnimController;
	}

	public void PlayAnimation( CAnimationEnums.StumpsAnimation a_Anim, bool a_IsStriker )
	{
		// Clears the outcome flags for the chosen end first, so an earlier bowled, direct-hit or
		// stumping flag does not stay set alongside the new one.
		ResetAllAnimations (a_IsStriker);
		switch( a_Anim )
		{
			// Idle is the only case that plays an animator state directly by hash and switches the
			// glow off; the other cases set a bool flag and start the glow.
			case CAnimationEnums.StumpsAnimation.Idle:
				if(a_IsStriker)
				{
					m_Animator.Play( m_Hash.ST_StateStrikerIdle ); 
				}
				else
				{
					m_Animator.Play( m_Hash.ST_StateNonStrikerIdle ); 
				}
				m_GlowController.StopGlowing();
				break;
			// This case ignores a_IsStriker: it sets the striker bowled flag for either end and
			// asks the game FSM to send the non-striker back to the crease.
			case CAnimationEnums.StumpsAnimation.Bowled:
				CGameFSM.Instance.NonStrikerChangeStateTo( CNonStrikerState.StateEvents.ReturnToCrease );
				m_Animator.SetBool( m_Hash.ST_bStrikerBowled , true );
				m_GlowController.StartGlowing();
				break;
			case CAnimationEnums.StumpsAnimation.DirectHit:
				if(a_IsStriker)
				{
					m_Animator.SetBool( m_Hash.ST_bStrikerDirectHit , true );
				}
				else
				{
					m_Animator.SetBool( m_Hash.ST_bNonStrikerDirectHit , true );
				}
				m_GlowController.StartGlowing();
				break;
			case CAnimationEnums.StumpsAnimation.Stumping:
				if(a_IsStriker)
				{
					m_Animator.SetBool( m_Hash.ST_bStrikerStumping , true );
				}
				else
				{
					m_Animator.SetBool( m_Hash.ST_bNonStrikerStumping , true );
				}
				m_GlowController.StartGlowing();
				break;
		}
	}

	/// <summary>
	/// The striker branch clears three flags and the non-striker branch two, since no non-striker
	/// bowled flag is used in this class.
	/// </summary>
	void ResetAllAnimations( bool a_IsStriker = true )
	{
		if (a_IsStriker)
		{
			m_Animator.SetBool( m_Hash.ST_bStrikerBowled , false );
			m_Animator.SetBool( m_Hash.ST_bStrikerDirectHit , false );
			m_Animator.SetBool( m_Hash.ST_bStrikerStumping , false );
		}
		else
		{
			m_Animator.SetBool( m_Hash.ST_bNonStrikerDirectHit , false );
			m_Animator.SetBool( m_Hash.ST_bNonStrikerStumping , false );
		}
	}

	/// <summary>
	/// Destroys one cloned controller per call, the striker clone for true and the non-striker
	/// clone for false; the module handler passes true for the striker stumps and false for the
	/// non-striker stumps.
	/// </summary>
	public void DetroyAnimationControllers( bool a_Bool = true )
	{
		if (a_Bool)
		{
			Destroy( m_StrikerRunTimeAnimController );
		}
		else
		{
			Destroy( m_NonStrikerRunTimeAnimController );
		}

	}

	public void OnTriggerEnter( Collider other )
	{
		if (m_IsAtStrikerEnd)
		{
			// No bowled dismissal is registered while the tutorial manager reports batting status.
			if( CGameFSM.Instance.FTUEManager.GetStatus() == CFTUEManager.eFTUEStatus.Batting ) return;

			CBallState.StateEvents ballState = CObjectBehaviourSingleton<CBallModuleHandler>.Instance.BallFSM.CurrentState.m_stateEvent;
			// With the shot-modification cheat flag set, contacts are ignored entirely.
			if (!CDebugSettings.Instance.m_bGuruShotModificationCheat)
			{
				// Only a ball in its BowlingProjectile or ThirdProjectile state counts; the
				// transition leads to the striker bowled state, whose entry notifies the game FSM.
				if( ballState == CBallState.StateEvents.BowlingProjectile || ballState == CBallState.StateEvents.ThirdProjectile )
					CObjectBehaviourSingleton<CStumpsModuleHandler>.Instance.ChangeStrikerStateTo( CStumpsStrikerState.StateEvents.StrikerBowledState );
			}
		}	
	}

	protected override void OnGameUpdate( float a_fDeltaTime )
	{
		base.OnGameUpdate( a_fDeltaTime );

		// The glow only advances through this call, which the stumps module handler makes on each
		// game update.
		m_GlowController.GameUpdate (a_fDeltaTime);
	}

	protected override void OnStop()
	{
		base.OnStop ();

		m_GlowController.DoStop ();
	}
}
