using UnityEngine;
/// <summary>
/// Works out how long a fielder's throw takes to reach its target, split into two legs when the
/// throw is bounced.
/// </summary>
public class CFielderThrowProjectileSimulation 
{
	#region PRIVATE_MEMBERS

	private CProjectileDataWithDirectionForce m_ProjectileData;
	private float m_forceMagnitude;

	#endregion

	public CFielderThrowProjectileSimulation()
    {
	}

	public void InitProjectileValues(CProjectileDataWithDirectionForce a_ProjectileData)
    {
		m_ProjectileData = a_ProjectileData;
	}

	/* Calculate the time the thrown ball takes to reach its end position,
	 * including the bounce when the throw is bounced
	 *
	 * Return value
	 * Returns the total travel time
	 */
	public float CalculateTimeAndEndPosition()
    {
        if(m_ProjectileData.useBounceForThrowing)
        {
            Vector3 vecVelocity = CalculateVelocityBySpeedAndGravity(m_ProjectileData.m_vecStartPos, m_ProjectileData.m_vecBouncePos, m_ProjectileData.m_forceMagnitude, m_ProjectileData.m_Gravity);
            float time = CalculateTimeToReachPosition(m_ProjectileData.m_vecStartPos, m_ProjectileData.m_vecBouncePos, vecVelocity, m_ProjectileData.m_Gravity);

			// Moving the start to the bounce point changes the shared projectile data, so calling
			// this again on the same data measures from the bounce, not from the fielder.
			m_ProjectileData.m_vecStartPos = m_ProjectileData.m_vecBouncePos;
			// The second leg after the bounce travels at a reduced speed; for example 100 with a
			// factor of 0.8 gives 80.
			m_forceMagnitude = m_ProjectileData.m_forceMagnitude * CGameSettings.m_FrictionFactor;

            vecVelocity = CalculateVelocityBySpeedAndGravity(m_ProjectileData.m_vecBouncePos, m_ProjectileData.m_vecEndPos, m_forceMagnitude, m_ProjectileData.m_Gravity);
            float timeLater = CalculateTimeToReachPosition(m_ProjectileData.m_vecBouncePos, m_ProjectileData.m_vecEndPos, vecVelocity, m_ProjectileData.m_Gravity);

            time += timeLater;

            return time;
        }
        else
        {
            Vector3 vecVelocity = CalculateVelocityBySpeedAndGravity(m_ProjectileData.m_vecStartPos, m_ProjectileData.m_vecEndPos, m_ProjectileData.m_forceMagnitude, m_ProjectileData.m_Gravity);
            return CalculateTimeToReachPosition(m_ProjectileData.m_vecStartPos, m_ProjectileData.m_vecEndPos, vecVelocity, m_ProjectileData.m_Gravity);
        }
	}

    /// <summary>
    /// Time taken is the x distance divided by x velocity. If start and target share the same x,
    /// both are zero and the result is NaN.
    /// </summary>
    float CalculateTimeToReachPosition(Vector3 origin, Vector3 expectedPos, Vector3 velocity, float gravity)
    {
        float distanceLeft = expectedPos.x - origin.x;
        return distanceLeft / velocity.x;
    }
   
    public Vector3 GetBallPositionByVelocity(Vector3 a_StartPos, Vector3 a_vecVelocity, float a_gravity, float time)
    {
        Vector3 gravity = new Vector3(0f, a_gravity, 0.0f);
        // Standard projectile position: p = p0 + v*t + g*t*t/2, with gravity acting only along y.
        Vector3 newPos = a_StartPos + a_vecVelocity * time + (gravity * time * time) * 0.5f;
        return newPos;
    }


    private Vector3 CalculateVelocityBySpeedAndGravity(Vector3 origin, Vector3 target, float speed, float gravity)
    {
        // Speed arrives in km/h and becomes m/s here: 90 km/h * 5/18 = 25 m/s.
        float totalSpeed = speed * 5.0f / 18.0f;
		Vector3 targetFlattened = target - origin;
		targetFlattened.y = 0f;
		
		// Flight time comes from the ground distance only, so the height difference does not
		// change it; 50 m at 25 m/s takes 2 s.
		float timeToTarget = targetFlattened.magnitude / totalSpeed;
        return calculateBestThrowSpeedByGravity(origin, target, timeToTarget, gravity);
    }

	/* Calculate the best throw speed to hit a target, based on travel time and gravity
	 * 
	 * Parameters
	 * - origin 	start position of the projectile
	 * - target 	end position of the projectile
	 * - timeToTarget the travel time
	 * 
	 * Return value
	 * Returns the start velocity of the throw
	 */
	private Vector3 calculateBestThrowSpeedByGravity(Vector3 origin, Vector3 target, float timeToTarget, float gravity)
    {
		Vector3 toTarget = target - origin;
		Vector3 toTargetXZ = toTarget;
		toTargetXZ.y = 0f;
		
		float y = toTarget.y;
		float xz = toTargetXZ.magnitude;
		
		float t = timeToTarget;
		Vector3 gravity2 = new Vector3(0f, gravity, 0f);
		// Gravity goes in through its magnitude, so its sign does not matter. For example, y = 0,
		// t = 2 and g = 9.8 give v0y = 9.8.
		float v0y = y / t + 0.5f * gravity2.magnitude * t;
		float v0xz = xz / t;
		
		Vector3 result = toTargetXZ.normalized;        // get direction of xz but with magnitude 1
		result *= v0xz;                                // set magnitude of xz to v0xz (start speed in xz plane)
		result.y = v0y;                                // set y to v0y (start speed of y plane)
		
		return result;
	}
}
