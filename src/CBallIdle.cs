/*
 * Returns the ball to rest in the bowler's hand: physics and collisions are switched off, the ball
 * is parented to the hand when one exists, and its local pose, elevation angle and magnitude are
 * zeroed.
 */
using UnityEngine;

/// <summary>
/// Keeps ball in its initial state.
/// </summary>
[System.Serializable]
public class CBallIdle : CBallState
{
    public Vector3 m_vecIdlePosition;
	
	public CBallIdle ()
		: base ()
	{

	}

	public override void Initialize ()
	{
		base.Initialize();
		m_stateEvent = CBallState.StateEvents.Idle;
	}

	public override void OnEnter ()
	{
		base.OnEnter ();

        GetBall.m_rigidBody.isKinematic = true;
		GetBall.m_rigidBody.useGravity = false;
		GetBall.m_collider.enabled = false;
        // With no hand transform the parent is left unchanged, so the zeroed local position then
        // applies to the previous parent.
        if(CObjectBehaviourSingleton<CBowlingModuleHandler>.Instance.Bowler.GetBowlersHandTransform())
        {
            GetBall.m_transform.parent = CObjectBehaviourSingleton<CBowlingModuleHandler>.Instance.Bowler.GetBowlersHandTransform();
        }
		GetBall.m_transform.localPosition = Vector3.zero;
		GetBall.m_transform.localRotation = Quaternion.identity;
        GetBall.m_ElevationAngle = 0.0f;
        GetBall.m_Magnitude = 0.0f;
	}

	public override void OnExit ()
	{
		base.OnExit ();
	}

    /// <summary>
    /// Moves the ball FSM to the InHand state.
    /// </summary>
    private void OnBowlClick()
    {
        GetFSM().ChangeStateTo(CBallState.StateEvents.InHand);
    }
}
