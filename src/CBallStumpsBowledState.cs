/*
 * After the ball is bowled onto the stumps, hands it back to physics and sends it as a projectile
 * toward the wicketkeeper. The projectile starts from the ball's current position and uses the
 * stored elevation angle and swipe direction, with a fixed force magnitude of 5.
 */
using UnityEngine;

/// <summary>
/// Ball stumps bowled state.
/// </summary>
[System.Serializable]
public class CBallStumpsBowledState : CBallState
{
    public CBallStumpsBowledState () 
		: base()
	{
		
	}

	public override void Initialize ()
	{
		base.Initialize();
		m_stateEvent = CBallState.StateEvents.BallStumpsBowledState;
	}

	public override void OnEnter ()
	{
        base.OnEnter();

		GetBall.m_rigidBody.isKinematic = false;

        CProjectileDataWithDirectionElevation l_ProjectileData = new CProjectileDataWithDirectionElevation();
        l_ProjectileData.m_vecStartPos = GetBall.transform.position;
        l_ProjectileData.m_elevationAngle = GetBall.m_ElevationAngle;
        l_ProjectileData.m_vecDirection = GetBall.m_SwipeDirection;
        l_ProjectileData.m_forceMagnitude = 5f;

        GetBall.StartProjectileToReachWicketKeeper(l_ProjectileData);
	}

	public override void OnExit ()
	{
        base.OnExit();
	}
}
