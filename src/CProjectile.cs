/*
 * Physics driver for the ball, built on its Rigidbody and ConstantForce. Awake switches the
 * component off, and each StartProjectile overload turns it on and launches the ball with an
 * instant velocity change. The ball then flies either under a solved constant acceleration that
 * lands it at an end point after a set time, under Unity gravity along a raised direction, or
 * toward a target at a given speed. Disabling snapshots velocity and gravity state and halts the
 * body, and StartDueToBounceForFinalPosition relaunches from that snapshot.
 */
using UnityEngine;


[RequireComponent (typeof(Rigidbody))]
[RequireComponent (typeof(ConstantForce))]
[RequireComponent (typeof(SphereCollider))]
public class CProjectile : MonoBehaviour
{
    #region Variables
    private Rigidbody m_rigidBody;
    private ConstantForce m_constantForce;
    private Transform m_transform;
    private Vector3 m_lastVelocity = Vector3.zero;
    private Vector3 m_lastConstantForce = Vector3.zero;
    
    private Vector3 m_directionShot = Vector3.zero;

    /// <summary>
    /// Snapshot flags from OnDisable; m_lastGravityOn decides whether gravity is switched back on
    /// when the ball relaunches after a bounce.
    /// </summary>
    private bool m_lastGravityOn;
    private bool m_lastConstantForceOn;

    public float m_Speed;

    private bool useBounceForThrowing;

    private static float m_lastSpeed;
    
    #endregion
    
    #region Configurable
    
    public float m_coEfficientOfRestitution;
    
    public float m_coEfficientofFriction;
    
    public float m_bounceCoEfficient;
    
    public float m_groundDragCoEfficient;
    
    public float m_bounceCutOff;
    
    public float m_slideCutOff;
    
    public float lob = 1.2f;
    
    #endregion
    
    #region MonoBehaviour
    void Awake()
    {
        m_rigidBody = GetComponent<Rigidbody>();
        if (m_rigidBody == null)
        {
            DebugUtils.Error(" Rigid Body not present ");
        }

        m_constantForce = GetComponent<ConstantForce>();
        if (m_constantForce == null)
        {
            DebugUtils.Error(" Constant Force not present ");
        }

        m_transform = transform;
        enabled = false;
    }

    /// <summary>
    /// Each value is read before it is cleared, so the snapshot holds the motion at the moment of
    /// disabling. isKinematic is turned off so later VelocityChange forces still take effect, and
    /// rotation returns to identity.
    /// </summary>
    void OnDisable()
    {
        m_lastVelocity = m_rigidBody.velocity;

        if(m_rigidBody.useGravity)
        {
            m_lastGravityOn = true;
        }
        else
        {
            m_lastGravityOn = false;
        }

        m_lastConstantForce = m_constantForce.force;

        if(m_constantForce.enabled)
        {
            m_lastConstantForceOn = true;
        }
        else
        {
            m_lastConstantForceOn = false;
        }

        m_constantForce.force = Vector3.zero;
        m_constantForce.enabled = false;
        
        m_rigidBody.isKinematic = false;
        m_rigidBody.velocity = Vector3.zero;
        m_rigidBody.angularVelocity = Vector3.zero;
        m_rigidBody.useGravity = false;
        m_transform.rotation = Quaternion.identity;
    }
    
    void OnDestroy()
    {
        m_rigidBody = null;
        m_constantForce = null;
    }
    #endregion
    #region Physical Simulation
    /// <summary>
    /// Solves a constant acceleration per axis from end = start + v·t + a·t²/2, so the ball lands
    /// at m_vecEndPos after m_time seconds (m_time must not be 0). The vertical start speed is the
    /// ground speed times tan(m_angle). The sideways start speed adds the y-z speed times
    /// tan(m_swingAngle), and the x acceleration pulls the ball back to the end x. initVelZ holds
    /// the vertical speed and initVelY the depth speed; the AddForce vector puts them in x, y, z
    /// order.
    /// </summary>
    public void StartProjectile(CProjectileDataWithVariableGravity aData)
    {
        enabled = true;
        m_rigidBody.useGravity = false;
        m_transform.position = aData.m_vecStartPos;

        Vector3 dist = aData.m_vecEndPos - aData.m_vecStartPos;
        Vector3 vel = dist/aData.m_time;

        float initVelZ = vel.y;
        float initVelX = vel.x;
        float initVelY = vel.z;

        Vector3 gravity = Vector3.zero;

        vel = aData.m_vecEndPos - aData.m_vecStartPos;
        vel.y = 0;
        vel = vel/aData.m_time;

        initVelZ = vel.magnitude * Mathf.Tan(Mathf.Deg2Rad * aData.m_angle);
        // Example: start (0, 2, 0), end (0, 0, 20), time 1, angle 0 gives ground speed 20 and
        // vertical start speed 0, so gravity.y = 2·(0 − 2 − 0)/1 = −4.
        gravity.y = 2 * (aData.m_vecEndPos.y - aData.m_vecStartPos.y - initVelZ * aData.m_time) / (aData.m_time * aData.m_time);

        vel = aData.m_vecEndPos - aData.m_vecStartPos;
        vel.x = 0;
        vel = vel/aData.m_time;
        
        initVelX += vel.magnitude * Mathf.Tan(Mathf.Deg2Rad * aData.m_swingAngle);

        gravity.x = 2 * (aData.m_vecEndPos.x - aData.m_vecStartPos.x - initVelX * aData.m_time) / (aData.m_time * aData.m_time);

        // vel.z is exactly the depth distance over time, so the z acceleration comes out 0 up to
        // rounding and the depth speed stays constant; with swing 0 the x acceleration is 0 as
        // well.
        gravity.z = 2 * (aData.m_vecEndPos.z - aData.m_vecStartPos.z - vel.z * aData.m_time) / (aData.m_time * aData.m_time);

        // ConstantForce applies a force, so the solved value acts as this acceleration only for a
        // body of mass 1; the launch speed uses VelocityChange, which ignores mass.
        m_constantForce.force = gravity;
        m_constantForce.enabled = true;
        
        m_rigidBody.AddForce(new Vector3(initVelX, initVelZ, initVelY), ForceMode.VelocityChange);
    }
    
    /// <summary>
    /// Rotates the direction about the world x axis by m_elevationAngle degrees and mirrors any
    /// downward y upward. For direction (0, 0, 1), elevation 30 and magnitude 10, the rotation
    /// gives (0, −0.5, 0.87), mirrored to (0, 0.5, 0.87). The ball then gets velocity (0, 5, 8.7)
    /// under Unity gravity.
    /// </summary>
    public void StartProjectile(CProjectileDataWithDirectionElevation aData)
    {
        enabled = true;
        
        m_rigidBody.useGravity = true;
        
        m_transform.position = aData.m_vecStartPos;

        m_directionShot = aData.m_vecDirection.normalized;

        Vector3 force = Quaternion.Euler(new Vector3(aData.m_elevationAngle, 0 , 0)) * aData.m_vecDirection.normalized;
        force.y = force.y < 0 ? -1 * force.y : force.y;
        force *= aData.m_forceMagnitude;
        m_rigidBody.AddForce(force, ForceMode.VelocityChange);
    }

    /// <summary>
    /// Aims at m_vecBouncePos when useBounceForThrowing is set, otherwise at m_vecEndPos;
    /// m_forceMagnitude is read as km/h. Unity gravity is off when isBounced is set and on
    /// otherwise.
    /// </summary>
    public void StartProjectile(CProjectileDataWithDirectionForce aData)
    {

        enabled = true;

        m_transform.position = aData.m_vecStartPos;
        Vector3 forceVector;

        if (aData.useBounceForThrowing)
            forceVector = CalculateVelocityBySpeedAndGravity(aData.m_vecStartPos, aData.m_vecBouncePos, aData.m_forceMagnitude, aData.m_Gravity);
        else
            forceVector = CalculateVelocityBySpeedAndGravity(aData.m_vecStartPos, aData.m_vecEndPos, aData.m_forceMagnitude, aData.m_Gravity);

        m_rigidBody.AddForce(forceVector, ForceMode.VelocityChange);

        if (aData.isBounced)
        {
            m_rigidBody.useGravity = false;
        }
        else
        {
            m_rigidBody.useGravity = true;
        }
    }
    /// <summary>
    /// Gives the velocity's slope in the x-y plane in degrees (57.29578 is 180/π), within −90 to
    /// 90.
    /// </summary>
    private float CalculateAngleOfImpact(Vector3 velocity)
    {
        float angle = Mathf.Atan(velocity.y / velocity.x);
        angle = 57.29578f * angle;
        return angle;
    }
    /// <summary>
    /// Converts km/h to m/s (×5/18) and derives the flight time from ground distance: 90 km/h over
    /// 50 m gives 25 m/s and 2 s.
    /// </summary>
    private Vector3 CalculateVelocityBySpeedAndGravity (Vector3 origin, Vector3 target, float speed, float gravity)
    {
        float meterPerSeconSpeed = speed * 5 / 18;

        Vector3 distance = target - origin;
        distance.y = 0;
        float timeToTarget = distance.magnitude / meterPerSeconSpeed;
        return calculateBestThrowSpeedByGravity(origin, target, timeToTarget, gravity);
    }

    private Vector3 calculateBestThrowSpeedByGravity(Vector3 origin, Vector3 target, float timeToTarget, float gravity)
    {
        Vector3 distance = target - origin;
        Vector3 distanceXZ = distance;
        distanceXZ.y = 0;

        float distanceY = distance.y;

        float xzDist = distanceXZ.magnitude;


        float t = timeToTarget;

        // From dy = vy·t − g·t²/2, with g taken from CGameSettings.m_GravityVector: dy 0, t 2 and
        // g 9.81 give vy 9.81. The ground speed is distance over time.
        float velY = distanceY / t + 0.5f * CGameSettings.m_GravityVector.magnitude * t;
        float velXZ = xzDist / t;

        Vector3 result = distanceXZ.normalized;
        result *= velXZ;
        result.y = velY;
        return result;
    }
    
    /// <summary>
    /// Solves tan θ = (v² ∓ √(v⁴ − g(g·x² + 2y·v²)))/(g·x) and returns the smaller of the two
    /// angles in degrees, or 0 when the target is out of reach. For v 10, g 10, x 10 and y 0 the
    /// root is 0, and both angles are 45°.
    /// </summary>
    private float CalculateMinimumangleToThrow(Vector3 origin, Vector3 target, float speed)
    {
        float y = target.y - origin.y;
        
        Vector3 distance = target - origin;
        distance.y = 0;
        float x = distance.magnitude;
        
        float v = speed;
        float g = Mathf.Abs(CGameSettings.m_GravityVector.y);
        
        float det = v * v * v * v - g * (g * (x * x) + 2 * y * (v * v));
        
        if (det < 0)
            return 0;
        
        det = Mathf.Sqrt(det);
        
        float angle1 = Mathf.Atan((v * v - det) / (g * x));
        
        float angle2 = Mathf.Atan((v * v + det) / (g * x));
        
        angle1 = Mathf.Abs(57.29578f * angle1);
        angle2 = Mathf.Abs(57.29578f * angle2);
        
        if (angle1 < angle2)
            return angle1;
        
        return angle2;
    }
    
    private Vector3 CalculateThrowSpeedWithAngle(Vector3 origin, Vector3 target, float angle, float speed)
    {
        Vector3 distance = target - origin;
        Vector3 distanceXZ = distance;
        distanceXZ.y = 0;
        
        angle *= Mathf.Deg2Rad;
        
        float velocity = speed * Mathf.Cos(angle);
        float xzVelocity = speed * Mathf.Sin(angle);
        Vector3 result = distanceXZ.normalized;
        result *= velocity;
        result.y = xzVelocity;
        
        return result;
    }

    /// <summary>
    /// angle is in degrees, the ground is taken at y = 0 so origin.y is the launch height, and the
    /// sign of gravity is dropped through Abs.
    /// </summary>
    private float FindRangeOfPrjectile(float angle, float speed, Vector3 origin)
    {
        float gravity = Mathf.Abs(CGameSettings.m_GravityVector.y);

        float trajectoryHeight = (speed * speed * Mathf.Pow(Mathf.Sin(angle * Mathf.Deg2Rad),2) + 2*gravity*origin.y);
        float timeToLand = (speed * Mathf.Sin(angle * Mathf.Deg2Rad) + Mathf.Sqrt(trajectoryHeight)) / gravity;
        float rangeOfBall = (speed*Mathf.Cos(angle*Mathf.Deg2Rad)/gravity)* timeToLand;
        //= v0*cos(angle)/g(v0*sin(angle)+sqrt(v0^2*sin^2(angle)+2*g*h))
        return rangeOfBall;
    }

    /// <summary>
    /// Keeps the incoming ground speed less a_friction and turns it along the ground line from
    /// a_startPos to a_endPos. The upward speed is the saved m_lastVelocity.y, negated and times
    /// m_coEfficientOfRestitution. Example: saved and incoming velocity (0, −6, 20), friction 0.2,
    /// restitution 0.5, end straight ahead along z: the result is (0, 3, 16).
    /// </summary>
    internal Vector3 GetVelocityAfterBounce(Vector3 a_startPos, Vector3 a_endPos, Vector3 a_initialVeclocity, float a_friction = 0.2f, float a_restitution = 0.7f)
    {
        
        Vector3 finalVelocity = Vector3.zero;
        
        Vector3 initVelocity = a_initialVeclocity;
        initVelocity.y = 0;
        initVelocity.x = initVelocity.x * (1 - a_friction);
        initVelocity.z = initVelocity.z * (1 - a_friction);
        float initMag = initVelocity.magnitude;
        Vector3 distanceOrtho = a_endPos - a_startPos;
        distanceOrtho.y = 0;
        float distOrtho = distanceOrtho.magnitude;
        distanceOrtho.Normalize();
        
        Vector3 initVelocityInDistOrtho = distanceOrtho * initMag;
        float distmag = initVelocityInDistOrtho.magnitude;
        
        float timeToOrthoDist = distOrtho / distmag;
        
        finalVelocity = initVelocityInDistOrtho;
        finalVelocity.y = -m_lastVelocity.y * m_coEfficientOfRestitution;
        float endX = a_endPos.x - a_startPos.x;
        float endY = a_endPos.y - a_startPos.y;
        
        Vector3 newGravity = Vector3.zero;
        Vector3 gravityDir = a_endPos - a_startPos;
        gravityDir.x = 0;
        gravityDir = gravityDir / timeToOrthoDist;
        newGravity.x = 2 * (endX - finalVelocity.x * timeToOrthoDist) / (timeToOrthoDist * timeToOrthoDist);
        
        gravityDir = a_endPos - a_startPos;
        gravityDir.y = 0;
        gravityDir = gravityDir / timeToOrthoDist;
        newGravity.y = 2 * (endY - finalVelocity.y * timeToOrthoDist) / (timeToOrthoDist * timeToOrthoDist);
        
        newGravity.z = 0;
        
        return finalVelocity;
    }

    /// <summary>
    /// Must follow a disable of this component, which fills m_lastVelocity and m_lastGravityOn.
    /// Velocity is zeroed first, so the VelocityChange sets the bounce velocity rather than adding
    /// to leftover motion. Gravity comes back only if it was on when the ball was disabled.
    /// </summary>
    internal void StartDueToBounceForFinalPosition(Vector3 aFinalPos, Vector3 aBounceObjectPos)
    {
        gameObject.GetComponent<Rigidbody>().velocity = Vector3.zero;
        enabled = true;
        if(m_lastGravityOn)
            m_rigidBody.useGravity = true;

        Vector3 vel = GetVelocityAfterBounce(aBounceObjectPos, aFinalPos, m_lastVelocity);
        m_rigidBody.AddForce(vel, ForceMode.VelocityChange);
    }

    /// <summary>
    /// Sums two legs along z: to the bounce depth at the current z speed, then to aZDepth at that
    /// speed reduced by m_coEfficientofFriction. From z 0 with bounce 10, target 20, z speed 20 and
    /// friction 0.2, this gives 0.5 s + 10/16 s = 1.125 s. A z speed of 0 divides by zero.
    /// </summary>
    public float GetTimeToReachZDepth(float aZDepth, float aZDepthBounce)
    {
        float aTime = 0;
        float zStart = m_transform.position.z;

        float zBounce = aZDepthBounce;

        float velZ = m_rigidBody.velocity.z;

        float velZAfterBounce = velZ * (1 - m_coEfficientofFriction);

        aTime += (zBounce - zStart) / Mathf.Abs(velZ);

        aTime += (aZDepth - zBounce) / Mathf.Abs(velZAfterBounce);
        return aTime;
    }

    internal void BounceOffTheGround()
    {
        m_rigidBody.useGravity = true;
        m_constantForce.force = Vector3.zero;
        m_constantForce.enabled = false;
    }

    /// <summary>
    /// Once the speed is at or below m_slideCutOff, the ball is halted, its constant force is
    /// cleared and true is returned; otherwise nothing changes.
    /// </summary>
    internal bool CheckIfBallCloseToStoping()
    {
        if (m_rigidBody.velocity.magnitude <= m_slideCutOff)
        {
            m_constantForce.force = Vector3.zero;
            m_constantForce.enabled = false;
            m_rigidBody.velocity = Vector3.zero;
            return true;
        }
        return false;
    }

    /// <summary>
    /// Finds the launch velocity that reaches targetPosition after exactly n fixed steps, with n =
    /// ceil(lob / fixedDeltaTime). It assumes stepping that adds gravity·dt to velocity before
    /// moving: target = start + n·dt·v + dt²·g·n(n+1)/2. With lob 1.25 and a step of 0.02, n = 63,
    /// so arrival is at 1.26 s.
    /// </summary>
    public static Vector3 GetTrajectoryVelocity(Vector3 startingPosition, Vector3 targetPosition, float lob, Vector3 gravity)
    {
        float tickTime = Time.fixedDeltaTime;
        float numTicks = Mathf.Ceil(lob / tickTime);

        float tickTimeLob = numTicks;
        Vector3 tickTimeTickTimeGravity = (tickTime * tickTime) * gravity;

        Vector3 newVelocity = (startingPosition + (tickTimeLob + (tickTimeLob * tickTimeLob)) * tickTimeTickTimeGravity / 2 - targetPosition) * (-1) / tickTimeLob;
        newVelocity /= tickTime;

        return newVelocity;
    }

    private float calculateLaunchAngle(Vector3 position, Vector3 target, float velocity)
    {
        float distance = target.x - position.x;

        Vector3 diff = target - position;
        diff.y = 0;
        distance = diff.x;

        float gravity = CGameSettings.m_GravityVector.y;

        float moreSqrt = Mathf.Sqrt(Mathf.Pow(velocity, 4) - gravity * ( gravity * Mathf.Pow(target.x, 2) + 2 * target.z * Mathf.Pow(velocity, 2)));


        if (!float.IsNaN(moreSqrt))
        {
            float firstLanding = (Mathf.Pow(velocity, 2) + moreSqrt) / (gravity * target.x);
            float secondLanding = (Mathf.Pow(velocity, 2) - moreSqrt) / (gravity * target.z);
            firstLanding = -Mathf.Atan(firstLanding);
            secondLanding = -Mathf.Atan(secondLanding);
            if (distance < 0)
            {
                firstLanding -= Mathf.PI;
                secondLanding -= Mathf.PI;
            }
            return firstLanding;
        }

        return 0f;
    }

    /// <summary>
    /// Vector3.Angle returns 0 to 180 degrees without a sign, so the result is negated when the
    /// target lies below the start.
    /// </summary>
    private float CalculateNewLaunchAngle(Vector3 position, Vector3 target)
    {
        Vector3 diff = target - position;

        Vector3 diffOnXZ = new Vector3(diff.x, 0, diff.y);

        float angle = Vector3.Angle(diff, diffOnXZ);

        if (diff.y < 0)
        {
            angle = -angle;
        }
        return angle;
    }

    /// <summary>
    /// Raises the ground direction to the launch slope. The speed comes from the range formula R =
    /// v²·sin(2θ)/g after the distance is shifted by yOffset / tan θ. A launch angle of 0 divides
    /// by zero.
    /// </summary>
    private Vector3 CalculateBallisticVelocity(Vector3 start, Vector3 end)
    {
        float launchAngle = CalculateNewLaunchAngle(start, end);

        Vector3 direction = end - start;

        float yOffset = direction.y;
        direction.y = 0;
        float distance = direction.magnitude;
        float angleInRadians = launchAngle * Mathf.Deg2Rad;

        direction.y = distance * Mathf.Tan(angleInRadians);

        distance += yOffset/Mathf.Tan(angleInRadians);
        float velocity = Mathf.Sqrt(distance * CGameSettings.m_GravityVector.magnitude/ Mathf.Sin(2 * angleInRadians));

        return velocity * direction.normalized;
    }

    private Vector3 CalculateVelocityByAngleAndSpeed(Vector3 start, Vector3 end, float speed)
    {
        
        float distance = Vector3.Distance(start,end);
        
        float angle = Mathf.Asin(CGameSettings.m_GravityVector.magnitude * distance / speed * speed * Mathf.PI / 180.0f) / 2;
        angle = 60;
        
        Vector3 direction = end - start;
        direction.y = 0;
        direction.Normalize();

        float velocity = speed * Mathf.Cos(angle * Mathf.PI / 180.0f);
        float yVelocity = speed * Mathf.Sin(angle * Mathf.PI / 180.0f);

        Vector3 result = new Vector3(velocity, yVelocity, velocity);

        return result;
    }
#endregion
}
#region Data Set 
[System.Serializable]
public class CBallData
{
    public CProjectileDataWithVariableGravity m_beforeBounce;
    public CProjectileDataWithVariableGravity m_afterBounce;
}

[System.Serializable]
public class CProjectileDataWithVariableGravity
{
    public Vector3 m_vecStartPos;
    public Vector3 m_vecEndPos;
    public float m_time;
    public float m_angle;
    public float m_swingAngle;
}

[System.Serializable]
public class CProjectileDataWithVariableTrajectory
{
    public Vector3 m_vecStartPos;
    public Vector3 m_vecEndPos;
    public float m_time;
    public float m_swingAngle;
}
[System.Serializable]
public class CProjectileDataWithVariableGravityNTime
{
    public Vector3 m_vecStartPos;
    public Vector3 m_vecEndPos;
    public float m_angle;
    public float m_speed;
    public float m_swingAngle;
}
[System.Serializable]
public class CProjectileDataWithVariableTrajectoryNTime
{
    public Vector3 m_vecStartPos;
    public Vector3 m_vecEndPos;
    public float m_speed;
    public float m_swingAngle;
}
[System.Serializable]
public class CProjectileDataWithDirectionElevation
{
    public Vector3 m_vecStartPos;
    public Vector3 m_vecDirection;
    public float m_elevationAngle;
    public float m_forceMagnitude;
}
/// <summary>
/// m_forceMagnitude is read as km/h. m_vecBouncePos replaces m_vecEndPos as the aim point when
/// useBounceForThrowing is set, and isBounced turns Unity gravity off.
/// </summary>
[System.Serializable]
public class CProjectileDataWithDirectionForce
{
    public Vector3 m_vecStartPos;
    public Vector3 m_vecEndPos;
    public Vector3 m_vecBouncePos;
    public float m_forceMagnitude;
    public float m_DistanceOfBall;
    public float m_Gravity;
    public float m_Time;
    public bool isBounced;
    public bool useBounceForThrowing;

    public Vector3 m_RigidBodyVelocityAtBouce;
}


#endregion
