/*
 * Puts the ball in a fielder's hand. On entry the trail and projectile are switched off,
 * IsBallFielded is set, and the ball is parented at zero offset to the FSM's m_ParentTransform,
 * with a kinematic body and a disabled collider so that it simply follows that transform.
 */
using UnityEngine;

/// <summary>
/// Ball field in hand.
/// </summary>
[System.Serializable]
public class CBallFielderInHandState : CBallState
{
    public CBallFielderInHandState ()
        : base ()
    {

    }

	public override void Initialize ()
	{
		base.Initialize();
		m_stateEvent = CBallState.StateEvents.FielderInHand;
	}

	public override void OnEnter ()
	{
		base.OnEnter ();
		GetBall.SetTrailRenderer(false);
        CGameSettings.IsBallFielded = true;
		GetBall.m_projectile.enabled=false;
		GetBall.m_transform.parent=CBallFSM.Instance.m_ParentTransform;
		GetBall.m_transform.localPosition=Vector3.zero;
		GetBall.m_transform.localRotation=Quaternion.identity;
        GetBall.m_rigidBody.isKinematic = true;
        GetBall.m_collider.enabled = false;
	}

	public override void OnExit ()
	{
		base.OnExit ();

	}
}
