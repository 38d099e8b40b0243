/*
 * Holds the ball in the bowler's hand. Entering turns off the trail, and SnapBallToBowlerHand
 * disables the projectile and parents the ball at zero local offset and rotation to the bowler's
 * hand transform.
 */
using UnityEngine;

/// <summary>
/// Ball in hand.
/// </summary>
[System.Serializable]
public class CBallInHand : CBallState
{
    public Vector3 m_handPos;

    public float m_timeInHand;

    float m_time = 0;

    public CBallInHand () 
		: base()
	{
		
	}

	public override void Initialize ()
	{
		base.Initialize();
		m_stateEvent = CBallState.StateEvents.InHand;
	}

	public override void OnEnter ()
	{
        base.OnEnter();

        GetBall.SetTrailRenderer(false);
        SnapBallToBowlerHand();
    }

    /// <summary>
    /// Public, so it can be called outside OnEnter to re-attach the ball to the hand.
    /// </summary>
    public void SnapBallToBowlerHand()
    {
        GetBall.m_projectile.enabled = false;
        GetBall.m_transform.parent = CObjectBehaviourSingleton<CBowlingModuleHandler>.Instance.Bowler.GetBowlersHandTransform();
        GetBall.m_transform.localPosition = Vector3.zero;
        GetBall.m_transform.localRotation = Quaternion.identity;
    }

    public override void GameUpdate(float a_fDeltaTime)
    {
        base.GameUpdate(a_fDeltaTime);
    }

}
