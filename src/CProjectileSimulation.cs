/*
 * Simulates a ball's path from this object's position as a chain of parabolic arcs, with the same
 * timing scheme as the prediction class but different velocity and bounce rules.
 * SetPredictionParameters takes the start from the transform, resets counters and computes the
 * first arc; GetBallPositionByHeight then maps a time to an arc, calling
 * UpdateVelocityAndStartPosAfterBounce when the time passes the current arc's end.
 * GetProjectileTimeToReachGround is static and writes the static apex height and rolling flag, so
 * those are shared by all instances. UpdateVelocityAndStartPosAfterBounceNew is an alternative
 * bounce step that picks the bounce factor from the impact angle.
 */
using UnityEngine;
public class CProjectileSimulation : MonoBehaviour {
  #region Private Variables
  private Transform m_transform;
  private Vector3 m_DirectionOfShot;
  private Vector3 m_directionShot = Vector3.zero;
  private float m_elevationAngle;
  private float m_magnitude;
  private float m_time;
  private Vector3 m_startPos;
  private Vector3 m_vecVelocity;
  private Vector3 m_vecVelocityX;
  private Vector3 m_PrevPosition;
  private float m_timeToTest;
  private float m_intrimTime;
  private Vector3 OriginalCalculatedVelocity;
  private GameObject dummyBall;
  private Rigidbody dummyBallRigidbody;
  private CProjectileDataWithDirectionElevation m_shot;
  private float m_CumTime;
  private bool isProjectileStarted;
  private int VelocityChangeCount;
  private Vector3 finalPosition;
  #endregion
  #region Public Variables
  public static float m_MinHeightToRollBall;
  /// <summary>
  /// Static apex height of the most recently timed arc, written by the static
  /// GetProjectileTimeToReachGround.
  /// </summary>
  static float m_MaxHeightOfBallDuringProjectile;
  public static bool StartRollingTheBall;
  public Vector3 m_InitialVelocity;
  public Vector3 m_IntialSavedVelocity;
  public Vector3 m_CurrentVelocity;
  public Vector3 m_CurrentPos;
  public float m_FirstProjectileTime;
  /// <summary>
  /// End time of the current arc from shot start; m_previousTrajectoryTime is its start, used to
  /// offset times that fall inside it.
  /// </summary>
  public float m_CumulativeTrajectoriesTime;
  public float m_previousTrajectoryTime;
  public float m_CurrentProjectileTime;
  #endregion

  

#region MONO_BEHAVIOUR
  void Awake() {
    m_transform = transform;
    // The component starts disabled, so Unity does not call its per-frame methods until something
    // enables it.
    enabled = false;    
  }
  #endregion

  #region PRIVATE_METHODS
  private void ResetPredictionparameters() {    
    m_CumulativeTrajectoriesTime = 0;
    VelocityChangeCount = 0;
    StartRollingTheBall = false;
  }
  #endregion

  #region PUBLIC_METHODS
  internal void SetPredictionParameters(CProjectileDataWithDirectionElevation a_shot) {
    // The start point comes from this object's transform, not from the shot data, so the object
    // must be placed before this call.
    m_startPos = m_transform.position;
    m_DirectionOfShot = a_shot.m_vecDirection;
    m_magnitude = a_shot.m_forceMagnitude;
    m_elevationAngle = a_shot.m_elevationAngle;
    ResetPredictionparameters();
    CalculateInitialVelocity();
  }

  public Vector3 GetBallPositionByHeight(float aTime) {

    // Three cases: inside the first arc, past the current arc's end (advance one bounce), or
    // inside a later arc (offset from its start).
    if (aTime <= m_FirstProjectileTime) {
      return GetBallPositionByVelocity(m_startPos, m_InitialVelocity, aTime);
    }
    else if (aTime > m_CumulativeTrajectoriesTime) {
      if (ShouldStopBall()) {//has the ball stopped?
        return finalPosition;
      }
      m_previousTrajectoryTime = m_CumulativeTrajectoriesTime;
      // The offset is taken against the old cumulative time, which becomes the new arc's start,
      // and only one bounce is advanced per call, so times should be sampled in small increasing
      // steps.
      aTime = aTime - m_CumulativeTrajectoriesTime;
      UpdateVelocityAndStartPosAfterBounce();
      return GetBallPositionByVelocity(m_startPos, m_IntialSavedVelocity, aTime);
    }
    else {
      if (ShouldStopBall()) {//has the ball stopped?
        // finalPosition is the last point GetBallPositionByVelocity wrote, so a stopped ball stays
        // where it was last sampled.
        return finalPosition;
      }
      aTime = aTime - m_previousTrajectoryTime;
      return GetBallPositionByVelocity(m_startPos, m_IntialSavedVelocity, aTime);
    }
  }

  /// <summary>
  /// Solves the quadratic.
  /// </summary>
  /// <returns><c>true</c>, if x has real solutions<c>false</c> otherwise.</returns>
  /// <param name="a">coeff of x raised to power 2</param>
  /// <param name="b">coeff of x</param>
  /// <param name="c">constant</param>
  /// <param name="aAns1">root 1</param>
  /// <param name="aAns2">root 2</param>
  public static bool SolveQuadratic(float a, float b, float c, out float aAns1, out float aAns2) {
    bool RealRoots = true;
    aAns1 = 0.0f;
    aAns2 = 0.0f;
    float d = b * b - 4 * a * c;
    if (d > 0) {
      aAns1 = (-b + Mathf.Sqrt(d)) / (2 * a);
      aAns2 = (-b - Mathf.Sqrt(d)) / (2 * a);
    } else if (d < 0) {
      RealRoots = false;
      d = -d;
      aAns1 = (-b / (2 * a));
      // With no real roots, aAns1 is the real part -b/2a and aAns2 the imaginary part sqrt(-d)/2a.
      aAns2 = Mathf.Sqrt(d) / (2 * a);
    } else {
      aAns1 = aAns2 = (-b + Mathf.Sqrt(d)) / (2 * a);
    }
    return RealRoots;
  }

  public void CalculateInitialVelocity() {    
    // Rotates the unit direction about the world x axis; in Unity, Euler(30,0,0) turns (0,0,1)
    // into (0,-0.5,0.866), and the next line flips y upward. With magnitude 20 that gives
    // (0,10,17.32).
    Vector3 tempVelocity = Quaternion.Euler(new Vector3(m_elevationAngle, 0.0f, 0.0f)) * m_DirectionOfShot.normalized;
    tempVelocity.y = tempVelocity.y < 0 ? -1 * tempVelocity.y : tempVelocity.y;
    tempVelocity *= m_magnitude;
    m_InitialVelocity = tempVelocity;
    m_IntialSavedVelocity = m_InitialVelocity;    
    // All timing fields start at the first arc's duration, so the first bounce happens once a time
    // passes that point.
    m_FirstProjectileTime = GetProjectileTimeToReachGround(m_InitialVelocity, m_startPos);
    m_CumulativeTrajectoriesTime = m_FirstProjectileTime;
    m_previousTrajectoryTime = m_FirstProjectileTime;
    m_CurrentProjectileTime = m_FirstProjectileTime;
  }


  public void UpdateVelocityAndStartPosAfterBounce() {
    // The current arc's end position and velocity become the start of the next arc.
    m_CurrentPos = GetBallPositionByVelocity(m_startPos, m_IntialSavedVelocity, m_CurrentProjectileTime);
    m_startPos = m_CurrentPos;
    Vector3 tempGravity = CGameSettings.m_GravityVector;
    m_IntialSavedVelocity = m_IntialSavedVelocity + (tempGravity * m_CurrentProjectileTime);
    float _factor = 0; 
    // The landing vy is usually negative, so its absolute value is normalised to 0..1 before the
    // bounce curve is evaluated.
    _factor = CObjectBehaviourSingleton<CBallModuleHandler>.Instance.m_BounceFactorThirdProjectile.Evaluate(CUtilities.NormaliseInRange(Mathf.Abs(m_IntialSavedVelocity.y), 0, CGameSettings.m_MaxSpeedUPDirectionParameterForThirdProjectile, 0, 1));
    m_IntialSavedVelocity.y = m_IntialSavedVelocity.y * -1 * _factor;
    // The x/z direction is rebuilt from the original shot direction and elevation, not from the
    // landing velocity.
    Vector3 direction = Quaternion.Euler(new Vector3(m_elevationAngle, 0.0f, 0.0f)) * m_DirectionOfShot.normalized;
    direction.y = direction.y < 0 ? -1 * direction.y : direction.y;        
    // m_magnitude is overwritten, so horizontal speed decays multiplicatively with every bounce,
    // e.g. 20, then 16, then 12.8 for a constant curve value of 0.8, until SetPredictionParameters
    // resets it.
    m_magnitude = CObjectBehaviourSingleton<CBallModuleHandler>.Instance.m_SpeedFactorThirdProjectile.Evaluate(CUtilities.NormaliseInRange(m_magnitude, 0, CGameSettings.m_MaxSpeedParameterForThirdProjectile, 0, 1)) * m_magnitude;
    direction *= m_magnitude;
    m_IntialSavedVelocity.x = direction.x;
    m_IntialSavedVelocity.z = direction.z;
    m_CurrentProjectileTime = GetProjectileTimeToReachGround(m_IntialSavedVelocity, m_startPos);
    m_CumulativeTrajectoriesTime = m_CumulativeTrajectoriesTime + m_CurrentProjectileTime; 
  }
  public void UpdateVelocityAndStartPosAfterBounceNew() {    

    m_CurrentPos = GetBallPositionByVelocity(m_startPos, m_IntialSavedVelocity, m_CurrentProjectileTime);
    m_startPos = m_CurrentPos;    
    m_IntialSavedVelocity = m_IntialSavedVelocity + (CGameSettings.m_GravityVector * m_CurrentProjectileTime);
    float _magnitudeOfVelocity = m_IntialSavedVelocity.magnitude;
    Vector3 _directionOfVelocity = (m_IntialSavedVelocity/_magnitudeOfVelocity);
    //Bounce based on the impact angle of the ball on the ground
    float _magAngleOfImpact = CalculateAngleOfImpact(m_IntialSavedVelocity);
    float _ySpeed = m_IntialSavedVelocity.y ;
    float _factorForBounce = 0; 
    // Example: landing velocity (-5,-5,0) gives atan(1) = 45°, so the factor is 0.4; a 70° result
    // gives 0.2.
    if( _magAngleOfImpact <= 30f ){
      _factorForBounce = 0.6f;
    }
    else if ( _magAngleOfImpact > 30f && _magAngleOfImpact <= 60  ) {
      _factorForBounce = 0.4f;
    }
    else {
      _factorForBounce = 0.2f;
    }
    _ySpeed = _ySpeed * -1* _factorForBounce;
    m_IntialSavedVelocity.y = _ySpeed;

    // Speed times unit direction is the landing velocity, so this scales the landing x and z by
    // the speed curve value.
    Vector3 _vecDecelerateFactor = CObjectBehaviourSingleton<CBallModuleHandler>.Instance.m_SpeedFactorThirdProjectile.Evaluate(CUtilities.NormaliseInRange(_magnitudeOfVelocity, 0, CGameSettings.m_MaxSpeedParameterForThirdProjectile, 0, 1)) * _magnitudeOfVelocity * _directionOfVelocity;
    m_IntialSavedVelocity.x = _vecDecelerateFactor.x;
    m_IntialSavedVelocity.z = _vecDecelerateFactor.z;
    m_CurrentProjectileTime = GetProjectileTimeToReachGround(m_IntialSavedVelocity, m_startPos);
    m_CumulativeTrajectoriesTime = m_CumulativeTrajectoriesTime + m_CurrentProjectileTime;
    
  }
  /* 
   *  Find the angle of impact give the mag & converted normalvectors
   *  Find the angle of incidence
  **/
  float CalculateAngleOfImpact( Vector3 velocity ) {   
    // Angle in degrees from atan of vy/vx; its sign follows the signs of both components, and z is
    // ignored.
    float _angleOfImpact = Mathf.Atan( velocity.y / velocity.x );
    _angleOfImpact = 180/Mathf.PI * _angleOfImpact;
    return _angleOfImpact;
  }
  public static float GetProjectileTimeToReachGround(Vector3 a_Velocity, Vector3 a_InitialPosition) {
        
    float _yVelocity = a_Velocity.y;    
    float _timeToAttainMaxHeight = _yVelocity / Mathf.Abs(CGameSettings.m_GravityVector.y);
    float _displacement = _yVelocity * _timeToAttainMaxHeight + (0.5f * CGameSettings.m_GravityVector.y * _timeToAttainMaxHeight * _timeToAttainMaxHeight);    
    float _newYLocation = a_InitialPosition.y + _displacement;//the maximum of the projectile
    m_MaxHeightOfBallDuringProjectile = _newYLocation;
    if ( m_MaxHeightOfBallDuringProjectile <= CGameSettings.m_MinBounceRoll ){
      StartRollingTheBall = true;
    }
    // The fall time from the apex is sqrt(2h/|g|), added to the rise time; an apex below zero
    // makes Mathf.Sqrt return NaN.
    float _newTimeToHitGround = Mathf.Sqrt(2 * _newYLocation /Mathf.Abs(CGameSettings.m_GravityVector.y));
    _newTimeToHitGround = _timeToAttainMaxHeight + _newTimeToHitGround;
    return _newTimeToHitGround;
  }

  public Vector3 GetBallPositionByVelocity(Vector3 a_StartPos, Vector3 a_vecVelocity, float time) {
    finalPosition = a_StartPos + (a_vecVelocity * time) + (CGameSettings.m_GravityVector * time * time * 0.5f);
    Vector3 tempGravity = CGameSettings.m_GravityVector;        
    // Stores the velocity at the sampled time as a side effect, so m_CurrentVelocity reflects the
    // last position query.
    m_CurrentVelocity = a_vecVelocity + (tempGravity * time);
    // Unlike the prediction class, this clamps y to 0 rather than to the ball radius.
    if (finalPosition.y <= 0 || StartRollingTheBall) {
      finalPosition.y = 0f;
    }
    return finalPosition;
  }


  private bool ShouldStopBall(){
    // Tests the velocity at the start of the current arc, not the sampled velocity, so a stop is
    // detected only at arc boundaries.
    if( m_IntialSavedVelocity.magnitude < CGameSettings.m_StoppingMagnitude ){
      return true;
    }
    return false;
  }
  #endregion


}
