/*
 * Builds and launches the ball's flight once the bat connects. On entry it fills one reused shot
 * record (start position, direction, force and elevation) from the striker's values. Tutorial
 * steps, the trajectory category and the shot animation type then adjust that record, in that
 * order, and debug fielding flags can override it last. The finished record goes to GameFSM and
 * the ball moves on to its ThirdProjectile state. The same record then drives the camera, the
 * fielding AI simulation and the hit sound. Force and elevation are kept in step across m_shot,
 * the ball's own fields and, in some paths, the striker.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// this is the implementation of the ball bat hit state
/// </summary>
public class CBallBatHit : CBallState
{
  public bool useCheat = false;
  /// <summary>
  /// Direction components, force and elevation supplied from outside for the RunCatch and Skidding
  /// debug branches of OnEnter; only the Skidding branch uses the Y and Z values.
  /// </summary>
  public float X_DirectionVal;
  public float Y_DirectionVal;
  public float Z_DirectionVal;
  public float m_ForceMagnitude;
  public float m_ElevationAngle;
  private Vector3 m_vecDirection;
  private int m_index;
  public float m_TimeToWait = 2.0f;
  private float m_time = 0;

  private enum eState
  {
    /// <summary>
    /// Initial state
    /// </summary>
    Start = 0,
    FirstBounce,
    Stop,
  }

  private eState m_state;
  /// <summary>
  /// Hand-entered shot whose direction, force and elevation are copied into m_shot when the manual
  /// shot data debug flag is set.
  /// </summary>
  public CProjectileDataWithDirectionElevation m_shot2;
  /// <summary>
  /// Created on the first entry if still null and reused afterwards, so each OnEnter rewrites its
  /// start position and direction while force and elevation come from the steps that follow.
  /// </summary>
  [HideInInspector]
  public CProjectileDataWithDirectionElevation m_shot;

  public CBallBatHit()
    : base()
  { }
  public override void Initialize()
  {
    base.Initialize();
    m_stateEvent = StateEvents.BatHit;
  }

  public override void OnEnter()
  {
    base.OnEnter();

	  if( m_shot == null )
		  m_shot = new CProjectileDataWithDirectionElevation();

    // Start position is the ball's position at the moment of contact. Direction starts as the
    // player's swipe, and later steps may replace it.
    m_shot.m_vecStartPos = CObjectBehaviourSingleton<CBallModuleHandler>.Instance.Ball.m_transform.position;
    m_shot.m_vecDirection = GetBall.m_SwipeDirection;
   


	    // The no-ball waist-height check runs on the contact position before any shot values
	    // change.
	    CObjectBehaviourSingleton<CBowlingModuleHandler>.Instance.CheckNoBallWaistLineFullToss(CObjectBehaviourSingleton<CBallModuleHandler>.Instance.Ball.m_transform.position);
		m_shot.m_forceMagnitude = GetBall.m_Magnitude = GameFSM.GetStrikerStrength();
		m_shot.m_elevationAngle = GetBall.m_ElevationAngle = GameFSM.GetStrikerElevationAngle();

    // Tutorial force overrides: one fixed force for the ground-shot step and another for the loft
    // step. ChangeShotParamsAccordToBatsmanProb can overwrite them again, because for most
    // trajectory categories it reloads force from the striker.
    if (GameFSM.FTUEManager.TestConditions(CFTUEManager.eFTUEStatus.Batting, CFTUEManager.eFTUEState.BattingGround, CFTUEManager.eFTUEStateStatus.Complete))
    { 
      m_shot.m_forceMagnitude = GetBall.m_Magnitude = 44;
    }
    else if( GameFSM.FTUEManager.TestConditions(CFTUEManager.eFTUEStatus.Batting, CFTUEManager.eFTUEState.BattingLoft, CFTUEManager.eFTUEStateStatus.Complete))
    {
      m_shot.m_forceMagnitude = GetBall.m_Magnitude = 45;
    }

    // Feedback is forced for tutorial steps before PlayBallBatHitSound reads it. For example, the
    // ground step sets Perfect_Shot_Selection with Well_Timed_XLateQ, which gives the perfect-shot
    // sound at 0.75 volume unless the category is an edge.
    if (CGameFSM.Instance.FTUEManager.TestConditions(CFTUEManager.eFTUEStatus.Batting, CFTUEManager.eFTUEState.BattingGround, CFTUEManager.eFTUEStateStatus.Complete))
    {
      CGameSettings.TimingFeedback = CGameSettings.ETimingFeedback.Well_Timed_XLateQ;//Well-timed
      CGameSettings.InlineFeedback = CGameSettings.EInlineFeedback.Perfect_Shot_Selection;//Perfect
      CGameSettings.LuckyFeedback = CGameSettings.EIsLuckyFeedback.None;//None
    }
    else if (CGameFSM.Instance.FTUEManager.TestConditions(CFTUEManager.eFTUEStatus.Batting, CFTUEManager.eFTUEState.BattingLoft, CFTUEManager.eFTUEStateStatus.Complete) ||
      CGameFSM.Instance.FTUEManager.TestConditions(CFTUEManager.eFTUEStatus.Batting, CFTUEManager.eFTUEState.BattingGeneralShot, CFTUEManager.eFTUEStateStatus.Complete))
    {
      CGameSettings.TimingFeedback = CGameSettings.ETimingFeedback.Perfectly_Timed;//Perfectly timed
      CGameSettings.InlineFeedback = CGameSettings.EInlineFeedback.Perfect_Shot_Selection;//Perfect
      CGameSettings.LuckyFeedback = CGameSettings.EIsLuckyFeedback.None;//None
    }

    CGameSettings.m_bIsShotHit = true;
    // Order matters: category adjustments run first and the animation-type cap runs second, so the
    // cap applies to the category's values. The debug overrides that follow are not capped.
    ChangeShotParamsAccordToBatsmanProb();
    SetShotVelocityAccordingToShotAnimationType();
    useCheat = false;
    // With the fielding debug flag set, the first CFieldingSetting flag found true picks a preset.
    // Each preset writes only the components it lists, so other direction components keep their
    // earlier values. When no flag is set, only direction z is set to -1.
    if (CDebugSettings.Instance.UseOnceForFieldingCheat == true)
    {
      CGameSettings.BallCanBeHit = true;
      if (CFieldingSetting.useGroundShotOutsideCircleLegSide == true)
      {
        m_shot.m_vecDirection.x = 0.7f;
        m_shot.m_elevationAngle = 18f;
        m_shot.m_forceMagnitude = 28f;
      }
      else if (CFieldingSetting.useGroundShotOutsideCircleOffSide == true)
      {
        m_shot.m_vecDirection.x = -0.7f;
        m_shot.m_elevationAngle = 18f;
        m_shot.m_forceMagnitude = 28f;
      }
      else if (CFieldingSetting.useGroundShotFollowBall == true)
      {
        m_shot.m_vecDirection.x = -0.7f;
        m_shot.m_elevationAngle = 10f;
        m_shot.m_forceMagnitude = 30f;
      }
      else if (CFieldingSetting.useUnderArmThrowBall == true)
      {
        m_shot.m_vecDirection.x = -0.3f;
        m_shot.m_elevationAngle = 70f;
        m_shot.m_forceMagnitude = 12f;

      }
      else if (CFieldingSetting.UseOnceForRunCatch == true)
      {
        m_shot.m_vecDirection.x = X_DirectionVal;
        m_shot.m_elevationAngle = m_ElevationAngle;
        m_shot.m_forceMagnitude = m_ForceMagnitude;
      }
      else if (CFieldingSetting.UseOnceForSleepCatch == true)
      {
      	m_shot.m_vecDirection.x = 2.5f;
        m_shot.m_elevationAngle = 90f;
        m_shot.m_forceMagnitude = 15f; 
      }
      else if (CFieldingSetting.UseOnceForjumpcatch == true)
      {
        m_shot.m_vecDirection.x = 2.2f;
        m_shot.m_elevationAngle = 20f;
        m_shot.m_forceMagnitude = 20f;
      }
      else if (CFieldingSetting.useBouncedBall == true)
      {
        m_shot.m_vecDirection.x = 1.2f;
        m_shot.m_elevationAngle = 25f;
        m_shot.m_forceMagnitude = 19f;
      }
      else if (CFieldingSetting.UseOnceForBowlerFielding == true)
      {
        m_shot.m_vecDirection.x = 0f;
        m_shot.m_elevationAngle = 22.7f;
        m_shot.m_forceMagnitude = 15f;
      }
      else if (CFieldingSetting.UseOnceForFourSix == true)
      {
        m_shot.m_vecDirection.x = -4f;
        m_shot.m_elevationAngle = 22f;
        m_shot.m_forceMagnitude = 40f;
      }
      else if (CFieldingSetting.UseOnceForCatchbug == true)
      {
        m_shot.m_vecDirection.x = 1f;
        m_shot.m_elevationAngle = 30f;
        m_shot.m_forceMagnitude = 20;
      }
      else if (CFieldingSetting.UseOnceForSkidding == true)
      {
        m_shot.m_vecDirection.x = X_DirectionVal;
        m_shot.m_elevationAngle = m_ElevationAngle;
        m_shot.m_vecDirection.z = Z_DirectionVal;
        m_shot.m_vecDirection.y = Y_DirectionVal;
        m_shot.m_forceMagnitude = m_ForceMagnitude;
      }
      else if (CFieldingSetting.UseOnceForjumpcatchBug == true)
      {
        m_shot.m_vecDirection.x = -0.2167f;
        m_shot.m_vecDirection.z = 0.9762f;
        m_shot.m_elevationAngle = 10.1f;
        m_shot.m_forceMagnitude = 27.02f;
      }
      else if (CFieldingSetting.UseOnceForRunSpeedTest == true)
      {
        m_shot.m_vecDirection.x = 0.5f;
        m_shot.m_vecDirection.z = -1f;
        m_shot.m_elevationAngle = 5f;
        m_shot.m_forceMagnitude = 40f;
      }
      else if (CFieldingSetting.UseOnceForMenualShotDataEnterTest == true)
      {
        
        m_shot.m_vecDirection = m_shot2.m_vecDirection;
        m_shot.m_forceMagnitude = m_shot2.m_forceMagnitude ;
        m_shot.m_elevationAngle = m_shot2.m_elevationAngle;
      }
      else
      {
        m_shot.m_vecDirection.z = -1;
      }
    }

    // The finished shot is handed to GameFSM before the ball switches to ThirdProjectile.
    GameFSM.SetBallBatHitData( m_shot );

    CObjectBehaviourSingleton<CBallModuleHandler>.Instance.ChangeStateTo(CBallState.StateEvents.ThirdProjectile);
		
    // The batsman-power tutorial card is shown only while its shown flag is still false.
    if (MBSingleton<FTUECardManager>.Instance.m_FTUE_Batsman_Power_Shown == false)
    {
      MBSingleton<FTUECardManager>.Instance.FTUEBatsmanPower();
    }

    m_time = 0;
    m_state = eState.Start;
    // Camera data takes the final direction and force, with the middle argument passed as 0.
    CCameraBallHitData data = new CCameraBallHitData( m_shot.m_vecDirection, 0.0f, m_shot.m_forceMagnitude);
    GameFSM.CameraBallBatHit( data );

    // Timestamp taken just before the fielding AI simulates this shot.
    CFieldingSetting.m_AICalculationTime =Time.timeSinceLevelLoad;
     GameFSM.GetBallValuesInSimulationForFieldingAI(m_shot);

     // In Nets mode a delayed reset is scheduled, and the running page, the wicketkeeper run and
     // the other match calculations are skipped.
     CheckForResetForNets();
     if(CGameFSM.Instance.CurrentGameMode != CGameFSM.EGameMode.Nets)
     {
         GameFSM.LoadRunningControlPage();
          GameFSM.OnWicketkeeperRunState();
          GameFSM.HandleOtherMiscCalculations();
     }

    PlayBallBatHitSound();

    // After a hit, any ball type except NO_BALL is set back to NORMAL_BALL, so a no-ball call made
    // earlier survives the hit.
    if (CGameSettings.m_EBallType != CGameSettings.EBallType.NO_BALL)
    {
      CGameSettings.m_EBallType = CGameSettings.EBallType.NORMAL_BALL;
    }
  }

  /// <summary>
  /// Caps timed and guided shots by the bowler's speed when the debug guard is off and the category
  /// qualifies: player batting with category value 0, or AI batting with an imperfect category.
  /// Force and elevation are each compared with the same speed value. For example, speed 30 with
  /// force 40 and elevation 20 gives force 30 and elevation 20. Capped values are also written to
  /// the ball and the striker. Power shots, other animation types and a striker with no current
  /// shot data pass unchanged.
  /// </summary>
  private void SetShotVelocityAccordingToShotAnimationType()
  {
    float fielderStrength = CGameModuleHandler.Instance.BowlingData.BowlingAttributes.Speed;
    float shotStrength = m_shot.m_forceMagnitude;
    float shotElevation = m_shot.m_elevationAngle;
    if (CDebugSettings.Instance.m_bGuruShotModificationCheat == false)
    {
      if (((int)CGameSettings.ShotTrajectoryCategory == 0 && CGameSettings.IsPlayerBatting)
        || (CGameSettings.IsPlayerBatting == false && (CGameSettings.ShotTrajectoryCategory == CGameSettings.EBattingShotTrajectoryCategory.ImperfectGrounded
        || CGameSettings.ShotTrajectoryCategory == CGameSettings.EBattingShotTrajectoryCategory.ImperfectLofted)))
      {
        
        if (GameFSM.GetStriker().m_currentShotData != null)
        {
          switch (GameFSM.GetStriker().m_currentShotData.m_eShotAnimationType)
          {
            
            case CBatsmanShotAnimationType.BatsmanShotAnimationType.PowerShot:
              break;
            case CBatsmanShotAnimationType.BatsmanShotAnimationType.TimedShot:
            case CBatsmanShotAnimationType.BatsmanShotAnimationType.GuidedShot:
              if (fielderStrength < shotStrength)
              {
                m_shot.m_forceMagnitude 
                   = GetBall.m_Magnitude 
                    = CGameModuleHandler.Instance.BatsmanModuleHandler.Striker.Strength 
                      = fielderStrength;
              }
              if (fielderStrength < shotElevation)
              {
                m_shot.m_elevationAngle
                   = GetBall.m_ElevationAngle 
                    = CGameModuleHandler.Instance.BatsmanModuleHandler.Striker.Elevation 
                      = fielderStrength;
              }
              break;
            default:
              break;
          }
        }
      }
    }
    // A second debug flag replaces force and elevation, after any cap, with values held on the
    // batsman module handler, writing them to the shot, the ball and the striker.
    if (CDebugSettings.Instance.m_bParagShotModificationCheat == true)
    {
      m_shot.m_forceMagnitude 
        = GetBall.m_Magnitude 
          = CGameModuleHandler.Instance.BatsmanModuleHandler.Striker.Strength
            = CGameModuleHandler.Instance.BatsmanModuleHandler.m_CalvevexPower;
      m_shot.m_elevationAngle 
        = GetBall.m_ElevationAngle 
           = CGameModuleHandler.Instance.BatsmanModuleHandler.Striker.Elevation
             = CGameModuleHandler.Instance.BatsmanModuleHandler.m_CalvevexElevation;
    }
  }

  /// <summary>
  /// Edge categories play the edge sound and return at once, so feedback settings don't affect
  /// them. Otherwise inline feedback picks the sound and timing feedback picks the volume:
  /// Good_Shot_Selection with Early gives the good-shot sound at 0.5. Unlisted timing values keep
  /// full volume, and unlisted inline values use the perfect-shot sound.
  /// </summary>
  private void PlayBallBatHitSound()
  {
    SoundType shotSoundType = SoundType.None;
    float shotSoundVolumePercentage = 1.0f;
    switch (CGameSettings.ShotTrajectoryCategory)
    {
      case CGameSettings.EBattingShotTrajectoryCategory.OutOutsideEdge:
      case CGameSettings.EBattingShotTrajectoryCategory.OutInsideEdge:
      case CGameSettings.EBattingShotTrajectoryCategory.OutUpperEdge:
      case CGameSettings.EBattingShotTrajectoryCategory.OutMistimedEdge:
        {
          GameFSM.PlayIngameEventSounds(SoundType.sfx_cricket_inGame_edgeshot_01);
          return;
        }

    }
      switch (CGameSettings.InlineFeedback)
      {
        case CGameSettings.EInlineFeedback.Perfect_Shot_Selection:
          {
            shotSoundType = SoundType.sfx_cricket_inGame_bat_hit_ball_03_PerfectShot;
            break;
          }
        case CGameSettings.EInlineFeedback.Good_Shot_Selection:
          {
            shotSoundType = SoundType.sfx_cricket_inGame_bat_hit_ball_GoodShot;
            break;
          }
        case CGameSettings.EInlineFeedback.Fair_Shot_Selection:
          {
            shotSoundType = SoundType.sfx_cricket_inGame_bat_hit_ball_02_FairShot;
            break;
          }
        case CGameSettings.EInlineFeedback.Poor_Shot_Selection:
        case CGameSettings.EInlineFeedback.Bad_Shot_Selection:
          {
            shotSoundType = SoundType.sfx_cricket_inGame_driveshot_01_1_BadShot;
            break;
          }
        default:
          {
            shotSoundType = SoundType.sfx_cricket_inGame_bat_hit_ball_03_PerfectShot;
            break;
          }
      }
      switch (CGameSettings.TimingFeedback)
      {
        case CGameSettings.ETimingFeedback.Perfectly_Timed:
          {
            shotSoundVolumePercentage = 1.0f;
            break;
          }
        case CGameSettings.ETimingFeedback.Well_Timed_XEarlyQ:
        case CGameSettings.ETimingFeedback.Well_Timed_XLateQ:
          {
            shotSoundVolumePercentage = 0.75f;
            break;
          }
        case CGameSettings.ETimingFeedback.Early:
        case CGameSettings.ETimingFeedback.Late:
          {
            shotSoundVolumePercentage = 0.5f;
            break;
          }
      }
      GameFSM.p_SoundManagerInstance.PlaySound(shotSoundType, shotSoundVolumePercentage, 1.0f);
      return;
  }

  private void CheckForResetForNets()
  {
    if (GameFSM.CurrentGameMode == CGameFSM.EGameMode.Nets)
      StartCoroutine(ResetBall(0.5f));
  }

  /// <summary>
  /// Waits aTime seconds, then calls SetGameReadyForReset with false.
  /// </summary>
  private IEnumerator ResetBall(float aTime)
  {
    yield return new WaitForSeconds( aTime );
    GameModuleHandler.SetGameReadyForReset(false);
  }

  /// <summary>
  /// Adjusts the shot for each trajectory category. Every listed case except MissedShot first
  /// passes a strength and elevation to SetBatsmanAIShotAttribute. It then copies whatever
  /// GetStrikerStrength and GetStrikerElevationAngle now return into the shot and the ball.
  /// MissedShot and any unlisted category leave everything unchanged.
  /// </summary>
  private void ChangeShotParamsAccordToBatsmanProb()
  {
    switch (CGameSettings.ShotTrajectoryCategory)
    {
      case CGameSettings.EBattingShotTrajectoryCategory.PerfectLofted:
        {
          GameFSM.SetBatsmanAIShotAttribute(GameFSM.GetStrikerStrength(), 
                                            GameFSM.GetStrikerElevationAngle());

          m_shot.m_forceMagnitude = GetBall.m_Magnitude = GameFSM.GetStrikerStrength();
          m_shot.m_elevationAngle = GetBall.m_ElevationAngle = GameFSM.GetStrikerElevationAngle();
          GetBall.m_SwipeDirection = m_shot.m_vecDirection;
          break;
        }
      case CGameSettings.EBattingShotTrajectoryCategory.PerfectGrounded:
        {
          // Keeps the current strength but passes a fixed elevation of 7.
          GameFSM.SetBatsmanAIShotAttribute(GameFSM.GetStrikerStrength(), 7);
          m_shot.m_forceMagnitude = GetBall.m_Magnitude = GameFSM.GetStrikerStrength();
          m_shot.m_elevationAngle = GetBall.m_ElevationAngle = GameFSM.GetStrikerElevationAngle();
          GetBall.m_SwipeDirection = m_shot.m_vecDirection;
          break;
        }
      case CGameSettings.EBattingShotTrajectoryCategory.ImperfectLofted:
        {
          // Draws strength between 10 and the current strength, and elevation between 3 and the
          // current elevation. For example, strength 30 gives a value in [10, 30]. The shot is
          // also marked as not grounded.
          float shotStrength = Calculate150To100Perc( 10, GameFSM.GetStrikerStrength());
          float shotElevation = Calculate150To100Perc( 3, GameFSM.GetStrikerElevationAngle());
          GameFSM.SetBatsmanAIShotAttribute(shotStrength, shotElevation );
          GameFSM.SetGroundShot(false);
          m_shot.m_forceMagnitude = GetBall.m_Magnitude = GameFSM.GetStrikerStrength();
          m_shot.m_elevationAngle = GetBall.m_ElevationAngle = GameFSM.GetStrikerElevationAngle();
          GetBall.m_SwipeDirection = m_shot.m_vecDirection;
          break;
        }
      case CGameSettings.EBattingShotTrajectoryCategory.ImperfectGrounded:
        {
          // Passes a value drawn between 10 and the current strength as the strength, fixes
          // elevation at 3 and marks the shot grounded.
          float shotStrength = GameFSM.GetStrikerStrength();
          float shotElevation = Calculate150To100Perc(10, shotStrength);
          GameFSM.SetBatsmanAIShotAttribute(shotElevation, 3);
          GameFSM.SetGroundShot(true);
          m_shot.m_forceMagnitude = GetBall.m_Magnitude = GameFSM.GetStrikerStrength();
          m_shot.m_elevationAngle = GetBall.m_ElevationAngle = GameFSM.GetStrikerElevationAngle();
          GetBall.m_SwipeDirection = m_shot.m_vecDirection;
          break;
        }
      case CGameSettings.EBattingShotTrajectoryCategory.OutMistimedEdge:
        {
          // Integer overloads of Random.Range exclude the upper bound, so force here is 10 to 15.
          // Direction is any point on the unit sphere, including ones pointing downward.
          float magnitude = Random.Range(10, 16);
          GameFSM.SetBatsmanAIShotAttribute(magnitude, 70);
          m_shot.m_forceMagnitude = GetBall.m_Magnitude = GameFSM.GetStrikerStrength();
          m_shot.m_elevationAngle = GetBall.m_ElevationAngle = GameFSM.GetStrikerElevationAngle();
          GetBall.m_SwipeDirection = m_shot.m_vecDirection = GameFSM.GetStriker().m_ShotDirection = Random.onUnitSphere;
          break;
        }
      case CGameSettings.EBattingShotTrajectoryCategory.OutOutsideEdge:
        {
          // The integer range gives force 10 to 14, with elevation 10 and a fixed direction.
          float magnitude = Random.Range(10, 15);
          GameFSM.SetBatsmanAIShotAttribute(magnitude, 10);
          m_shot.m_forceMagnitude = GetBall.m_Magnitude = GameFSM.GetStrikerStrength();
          m_shot.m_elevationAngle = GetBall.m_ElevationAngle = GameFSM.GetStrikerElevationAngle();
          Vector3 dir = new Vector3(-0.1717222f, 0, 0.9851454f);
          m_shot.m_vecDirection = GetBall.m_SwipeDirection = GameFSM.GetStriker().m_ShotDirection = dir;
          break;
        }
      case CGameSettings.EBattingShotTrajectoryCategory.OutUpperEdge:
        {
          // Force is 10 or 11 with elevation 60. The float ranges below include both ends, so x
          // lies in [-1, 0] and z in [-1, 1]. The flat direction is not rescaled, so its length
          // goes up to about 1.41.
          float magnitude = Random.Range(10, 12);
          GameFSM.SetBatsmanAIShotAttribute(magnitude, 60);
          m_shot.m_forceMagnitude = GetBall.m_Magnitude = GameFSM.GetStrikerStrength();
          m_shot.m_elevationAngle = GetBall.m_ElevationAngle = GameFSM.GetStrikerElevationAngle();
          const float minRangeValX = -1;
          const float maxRangeValX = 0;
          const float minRangeValZ = -1;
          const float maxRangeValZ = 1;
          float offX = Random.Range(minRangeValX, maxRangeValX);
          float offZ = Random.Range(minRangeValZ, maxRangeValZ);
          Vector3 dir = new Vector3(offX, 0, offZ);
                    
          m_shot.m_vecDirection = GetBall.m_SwipeDirection = GameFSM.GetStriker().m_ShotDirection = dir;

          break;
        }
      case CGameSettings.EBattingShotTrajectoryCategory.OutInsideEdge:
        {
          // Force 10 to 39 with elevation 2. Direction points from the contact position toward a
          // fixed point and is normalized.
          float magnitude = Random.Range(10, 40);
          GameFSM.SetBatsmanAIShotAttribute(magnitude, 2);
          m_shot.m_forceMagnitude = GetBall.m_Magnitude = GameFSM.GetStrikerStrength();
          m_shot.m_elevationAngle = GetBall.m_ElevationAngle = GameFSM.GetStrikerElevationAngle();
          Vector3 toPos = new Vector3(0, -0.04697311f, 10.00559f);
          Vector3 dir = toPos - m_shot.m_vecStartPos;
          dir.Normalize();
          m_shot.m_vecDirection = GetBall.m_SwipeDirection = GameFSM.GetStriker().m_ShotDirection = dir;

          break;
        }
      case CGameSettings.EBattingShotTrajectoryCategory.MissedShot:
        {
          break;
        }
    }
  }

  #region Helper Functions
  /// <summary>
  /// Returns a uniform random float between aMinValue and aValue, both ends included, without any
  /// percentage scaling.
  /// </summary>
  private float Calculate150To100Perc(float aMinValue, float aValue)
  {
    float newValue = Random.Range(aMinValue, aValue);
    return newValue;
  }
  #endregion
}
