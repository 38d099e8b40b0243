/*
 * Predicts where a ball is at a given time by chaining parabolic arcs: the first arc comes from
 * the shot's direction, elevation and force, and each later arc starts where the previous one
 * lands, with vertical speed reversed and scaled by a bounce curve and x/z speed scaled by a speed
 * curve. SetPredictionParameters must run first, since it resets the counters and computes the
 * first arc. GetBallPositionByTime then picks the arc for a time, advancing one bounce when the
 * time passes the current arc's end, and returns the last computed position once the stored
 * velocity falls below the stopping magnitude.
 */
using UnityEngine;
using LORROTEC;

public class CPredictProjectile {

  #region Private Variables
  Vector3 m_startPos;
  Vector3 m_DirectionOfShot;
  Vector3 m_CurrentPos;
  Vector3 m_InitialVelocity;
  Vector3 m_IntialSavedVelocity;
  Vector3 finalPosition;
  int bounceCount;
  float m_FirstProjectileTime;
  /// <summary>
  /// Time from shot start to the end of the current arc; m_previousTrajectoryTime holds that arc's
  /// start, so a time inside the arc is offset by it.
  /// </summary>
  float m_CumulativeTrajectoriesTime;
  float m_previousTrajectoryTime;
  float m_CurrentProjectileTime;
  float m_magnitude;
  float m_elevationAngle;
  float m_MinHeightToRollBall;
  float m_MaxHeightOfBallDuringProjectile;
  int VelocityChangeCount;
  /// <summary>
  /// Static, so it is shared by every instance; once set, every later position is held at
  /// ball-radius height.
  /// </summary>
  public static bool StartRollingTheBall;
  #endregion


  private void ResetPredictionparameters(){    
    m_CumulativeTrajectoriesTime = 0;
    VelocityChangeCount = 0;
    bounceCount = 0;
    StartRollingTheBall = false;
  }
  internal void SetPredictionParameters( CProjectileDataWithDirectionElevation a_shot ){
    m_startPos = a_shot.m_vecStartPos;
    m_DirectionOfShot = a_shot.m_vecDirection;
    m_magnitude = a_shot.m_forceMagnitude;
    m_elevationAngle = a_shot.m_elevationAngle;
    ResetPredictionparameters();
    CalculateInitialVelocity();
  }
    public void CalculateInitialVelocity() {    
    // Example: direction (1,0,0), elevation 30, magnitude 20 gives y = sin(30°) = 0.5, so the
    // velocity is (20,10,0); x and z are not scaled by the cosine.
    Vector3 tempVelocity = m_DirectionOfShot.normalized;           
    tempVelocity.y = Mathf.Sin(m_elevationAngle*0.017453292f);
    tempVelocity.y = tempVelocity.y < 0 ? -1 * tempVelocity.y : tempVelocity.y;
    tempVelocity *= m_magnitude;
    m_InitialVelocity = tempVelocity;
    m_IntialSavedVelocity = m_InitialVelocity;
    // All timing fields start at the first arc's duration, so the first bounce is computed once a
    // time passes that point.
    m_FirstProjectileTime = GetProjectileTimeToReachGround(m_InitialVelocity, m_startPos);
    m_CumulativeTrajectoriesTime = m_FirstProjectileTime;
    m_previousTrajectoryTime = m_FirstProjectileTime;
    m_CurrentProjectileTime = m_FirstProjectileTime;
  }
  public Vector3 GetBallPositionByTime(float aTime) {
    
    if (aTime <= m_FirstProjectileTime) {
      return GetBallPositionByVelocity(m_startPos, m_InitialVelocity, aTime);
    }
    else if (aTime > m_CumulativeTrajectoriesTime) {
      if(CheckForBallStop()){//has the ball stopped?
        return finalPosition;
      }
      // Only one bounce is advanced per call; the offset is taken against the old cumulative time,
      // which is the new arc's start, so times should be sampled in small increasing steps.
      m_previousTrajectoryTime = m_CumulativeTrajectoriesTime;
      aTime = aTime - m_CumulativeTrajectoriesTime;
      UpdateVelocityAndStartPosAfterBounceNew();
      return GetBallPositionByVelocity(m_startPos, m_IntialSavedVelocity, aTime);
    }
    else {
      // finalPosition is whatever GetBallPositionByVelocity last wrote, so a stopped ball stays at
      // its last sampled point.
      if(CheckForBallStop()){//has the ball stopped?
        return finalPosition;
      }
      aTime = aTime - m_previousTrajectoryTime;
      return GetBallPositionByVelocity(m_startPos, m_IntialSavedVelocity, aTime);
    }
  }


  public void UpdateVelocityAndStartPosAfterBounceNew(){    
    // Position and velocity at the end of the current arc become the start of the next arc.
    m_CurrentPos = GetBallPositionByVelocity(m_startPos, m_IntialSavedVelocity, m_CurrentProjectileTime);
    m_startPos = m_CurrentPos;    
    m_IntialSavedVelocity = m_IntialSavedVelocity + (CGameSettings.m_GravityVector * m_CurrentProjectileTime);
    float _magnitudeOfVelocity = m_IntialSavedVelocity.magnitude;
    Vector3 _directionOfVelocity = (m_IntialSavedVelocity/_magnitudeOfVelocity);
    float _ySpeed = m_IntialSavedVelocity.y ;
    float _factorForBounce = 0; 
    // The landing vy is negative, so its absolute value is normalized against the range; the
    // curve sees the impact speed.
    _factorForBounce = CObjectBehaviourSingleton<CBallModuleHandler>.Instance.m_BounceFactorThirdProjectile.Evaluate(CUtilities.NormaliseInRange(Mathf.Abs(_ySpeed), 0, CGameSettings.m_MaxSpeedUPDirectionParameterForThirdProjectile, 0, 1));
    // Only grounded shots, and only for bounce counts 0 to 6, get the extra friction on the bounce
    // factor.
    if((CGameSettings.ShotType == CGameSettings.EShotType.Grounded)&&(bounceCount < 7)){
        _factorForBounce *= CGameSettings.m_FrictionForGroundedShot;
    }
    _ySpeed = _ySpeed * -1* _factorForBounce;
    m_IntialSavedVelocity.y = _ySpeed;

    // Because speed times unit direction is the landing velocity, this scales the landing x and z
    // by the curve value, e.g. curve 0.8 turns x = 10 into 8.
    Vector3 _vecDecelerateFactor = CObjectBehaviourSingleton<CBallModuleHandler>.Instance.m_SpeedFactorThirdProjectile.Evaluate(CUtilities.NormaliseInRange(_magnitudeOfVelocity, 0, CGameSettings.m_MaxSpeedParameterForThirdProjectile, 0, 1)) * _magnitudeOfVelocity * _directionOfVelocity;
    m_IntialSavedVelocity.x = _vecDecelerateFactor.x;
    m_IntialSavedVelocity.z = _vecDecelerateFactor.z;
    m_CurrentProjectileTime = GetProjectileTimeToReachGround(m_IntialSavedVelocity, m_startPos);
    m_CumulativeTrajectoriesTime = m_CumulativeTrajectoriesTime + m_CurrentProjectileTime;
    bounceCount ++;
    
  }

/* 
   *  Find the angle of impact give the mag & converted normalvectors
   *  Find the angle of incidence
  **/
  float CalculateAngleOfImpact( Vector3 velocity ) {   
    float _angleOfImpact = Mathf.Atan( velocity.y / velocity.x );
    _angleOfImpact = 180/Mathf.PI * _angleOfImpact;
    return _angleOfImpact;
  }
  public Vector3 GetBallPositionByVelocity(Vector3 a_StartPos, Vector3 a_vecVelocity, float time) {
    // Standard constant-acceleration position; y is clamped to the ball radius when below it or
    // once rolling has started.
    finalPosition = a_StartPos + (a_vecVelocity * time) + (CGameSettings.m_GravityVector * time * time * 0.5f);    
    if (finalPosition.y <= CGameSettings.m_ballRadius || StartRollingTheBall) {
      finalPosition.y = CGameSettings.m_ballRadius;
    }
    return finalPosition;
  }
  public bool CheckForBallStop(){
    if( m_IntialSavedVelocity.magnitude < CGameSettings.m_StoppingMagnitude ){
      return true;
    }
    return false;
  }
  public float GetProjectileTimeToReachGround(Vector3 a_Velocity, Vector3 a_InitialPosition) {    
    float _yVelocity = a_Velocity.y;    
    // Example with gravity y = -10, start y = 0, vy = 10: apex time 1, rise 10 - 5 = 5, fall time
    // sqrt(2*5/10) = 1, total 2. An apex below zero makes Mathf.Sqrt return NaN.
    float _timeToAttainMaxHeight = _yVelocity / Mathf.Abs(CGameSettings.m_GravityVector.y);
    float _displacement = _yVelocity * _timeToAttainMaxHeight + (0.5f * CGameSettings.m_GravityVector.y * _timeToAttainMaxHeight * _timeToAttainMaxHeight);    
    float _newYLocation = a_InitialPosition.y + _displacement;//the maximum of the projectile
    m_MaxHeightOfBallDuringProjectile = _newYLocation;
    // Sets the shared rolling flag when the arc's apex is at or below the roll threshold.
    if ( m_MaxHeightOfBallDuringProjectile <= CGameSettings.m_MinBounceRoll ){
      StartRollingTheBall = true;
    }
    float _newTimeToHitGround = Mathf.Sqrt(2 * _newYLocation /Mathf.Abs(CGameSettings.m_GravityVector.y));
    _newTimeToHitGround = _timeToAttainMaxHeight + _newTimeToHitGround;
    return _newTimeToHitGround;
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
      // With no real roots, aAns1 holds the real part -b/2a and aAns2 the imaginary part
      // sqrt(-d)/2a.
      aAns1 = (-b / (2 * a));
      aAns2 = Mathf.Sqrt(d) / (2 * a);
    } else {
      aAns1 = aAns2 = (-b + Mathf.Sqrt(d)) / (2 * a);
    }
    return RealRoots;
  }
}
