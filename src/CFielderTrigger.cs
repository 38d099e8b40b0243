/*
 * When any collider enters, tells m_Target which side region the ball reached, but only while the
 * ball state machine's current state carries the ThirdProjectile event.
 */
using UnityEngine;
using LORROTEC;

public class CFielderTrigger : MonoBehaviour
{
	public enum eSide
	{
		None,
		Left,
		Right
	}

	public CFielder m_Target;
	public eSide m_Side;

	public void DisableCollider()
	{
		// Deactivating the whole GameObject also stops trigger callbacks until EnableCollider
		// runs.
		gameObject.SetActive(false);
	}

	public void EnableCollider()
	{
		gameObject.SetActive(true);
	}
	
	void OnTriggerEnter( Collider aCollider )
	{
		if( CBallModuleHandler.Instance.BallFSM == null || CBallModuleHandler.Instance.BallFSM.CurrentState == null )
		{
			return;
		}

		if( CBallModuleHandler.Instance.BallFSM.CurrentState.TransitionEvent == CBallState.StateEvents.ThirdProjectile )
		{
			m_Target.BallInAttemptRegion(m_Side);
		}
	}
}
