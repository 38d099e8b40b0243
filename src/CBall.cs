/*
 * Ball component that ties the projectile physics, the hit-timing rules and the ball's visual
 * helpers together. Awake caches the CProjectile, CBowlingSimulation, transform and trail, and
 * hides the trail and the indicator circle. Each OnGameUpdate then keeps the ball at or above one
 * radius and stores that position for ResetToPreviousPosition. PlayShot turns the ball's z depth
 * into a timing value through CHitRegionInUse, records it in CGameSettings and hands it to
 * CGameFSM. Trigger contacts go straight to CBallFSM.
 */
using UnityEngine;

using System.Collections.Generic;

[RequireComponent (typeof (CProjectile))]
public class CBall : CObjectBehaviour
{
    #region Variables

    public List<CBallData> m_lstBallData;

    [HideInInspector]
    public CProjectile m_projectile;

    [HideInInspector]
    public CBowlingSimulation m_bowlingSimulation;

    /// <summary>
    /// Set at the end of each OnGameUpdate after the ground clamp, so ResetToPreviousPosition never
    /// restores a spot below one radius.
    /// </summary>
    private Vector3 m_vecPreviousPosition;
    public Transform m_transform;

    [HideInInspector]
    public bool m_bBallHitAI;

    public Rigidbody m_rigidBody;
    public SphereCollider m_collider;
	public GameObject m_circle;

	public bool AllowColorChange;

    private float m_BallTimeStart;
    private Vector3 m_vBallStartPosition;
    private TrailRenderer m_trailRender;


    public float m_speed;
    public float m_swingAngle;
    private CProjectileDataWithVariableTrajectoryNTime m_TrialData;

    [HideInInspector]
    public Vector3 m_SwipeDirection;

    [HideInInspector]
    public float m_Magnitude;

    [HideInInspector]
    public float m_ElevationAngle;


    public bool m_bBallHitAIDirection;
    public Renderer Renderer = null;
    private Material aMat = null;
    /// <summary>
    /// Normal trail length in seconds; Awake, BallTrailWhileBowling(false) and
    /// SetTrailRenderer(true) restore it, while a bowled ball gets a 2 second trail.
    /// </summary>
    private float m_TrailTime = 0.15f;

    public float m_FielderThrowSpeed = 5;

    public float m_perfectRegionLocation = 50;
    #endregion
    #region Properties

    public float BallTimeStart
    {
        get
        {
            return m_BallTimeStart;
        }
        set 
        {
            m_BallTimeStart = value;
        }
    }

    public Vector3 BallStartPosition
    {
        get
        {
            return m_vBallStartPosition;
        }
        set
        {
            m_vBallStartPosition = value;
        }
    }

    public TrailRenderer TrailRenderer
    {
        get
        {
            return m_trailRender;
        }
        set 
        {
            m_trailRender = value;
        }
    }

    #endregion

    #region Class Overrides
    // Use this for initialization
    protected override void OnStart()
    {
        base.OnStart();
    }

    /// <summary>
    /// DisableCircle at the end needs m_circle assigned in the inspector, otherwise SetActive
    /// throws a NullReferenceException.
    /// </summary>
    void Awake()
    {
        m_projectile = GetComponent<CProjectile>();
        m_bowlingSimulation = GetComponent<CBowlingSimulation>();
        m_transform = transform;
        TrailRenderer = GetComponent<TrailRenderer>();
        if(TrailRenderer != null)
        {
            TrailRenderer.time = m_TrailTime;
            TrailRenderer.enabled = false;
        }
       DisableCircle();
    }

    protected override void OnGameUpdate(float a_fDeltaTime)
    {
        base.OnGameUpdate(a_fDeltaTime);
        // ball position in the ground
        if(m_transform.position.y < CGameSettings.m_ballRadius)
        {
            Vector3 pos = m_transform.position;
            pos.y = CGameSettings.m_ballRadius;
            m_transform.position = pos;
        }

        m_vecPreviousPosition = m_transform.position;

    }

    public void PlayShotInitiated()
    {
        // call back from animation
        m_bBallHitAI = true;
        
        CGameFSM.Instance.OnShotTappedForBatting(Vector3.zero);
    }
    #endregion

    #region Testing Method

    private float GetPerfectRegionValueFromBall()
    {
        return m_perfectRegionLocation;
    }

    #endregion

    #region Class Methods

    /// <summary>
    /// Only fills the reused m_TrialData record with this ball's speed, its current position and
    /// the keeper's position; the other two overloads hand their data straight to
    /// CProjectile.StartProjectile.
    /// </summary>
    internal void StartProjectileToReachWicketKeeper(Transform a_KeeperTransform)
    {
        if (m_TrialData == null)
        {
            m_TrialData = new CProjectileDataWithVariableTrajectoryNTime();
        }
        m_TrialData.m_speed = m_speed;
        m_TrialData.m_vecStartPos = m_transform.position;
        m_TrialData.m_vecEndPos = a_KeeperTransform.position;
    }
    internal void StartProjectileToReachWicketKeeper(CProjectileDataWithDirectionElevation a_ProjectileData)
    {
        m_projectile.StartProjectile(a_ProjectileData);
    }
    internal void StartProjectileToReachWicketKeeper(CProjectileDataWithDirectionForce a_ProjectileData)
    {
        m_projectile.StartProjectile(a_ProjectileData);
    }

    /// <summary>
    /// Looks the component up again on each call rather than relying on the Awake cache; when it is
    /// absent only a log entry is written.
    /// </summary>
    internal void StartSimulation()
    {
        m_bowlingSimulation = GetComponent<CBowlingSimulation>();
        if (m_bowlingSimulation != null)
        {
            m_bowlingSimulation.PredictProjectileMotionPath(CGameModuleHandler.Instance.BowlingData);
        }
        else
        {
            DebugUtils.Log("Bowling Simulation Component is mission !!!", 0, DebugCategory.ALL);
        }
    }
    
    /// <summary>
    /// Disabling the projectile first runs CProjectile.OnDisable, which saves velocity and gravity
    /// state and halts the body before CGameFSM handles the hit; StartDueToBounceForFinalPosition
    /// can later relaunch from that saved velocity.
    /// </summary>
    internal void BallHit(int aInt)
    {
        m_projectile.enabled = false;
        CGameFSM.Instance.BallHit();
    }

    public void ResetToPreviousPosition()
    {
        m_transform.position = m_vecPreviousPosition;
    }

    /// <summary>
    /// Turns the ball's z depth at the moment of the shot into a timing value; only the player path
    /// passes the batsman's timing tweaks. The player result also picks the edge type. For example,
    /// a player result of -2 sets OutsideEdge and is then clamped, so m_fShotTiming becomes 0 and
    /// CGameFSM receives 0.
    /// </summary>
    public void PlayShot()
    {
        float aValue = 0f;
        if(CGameSettings.IsPlayerBatting) 
		{
		    aValue = CHitRegionInUse.Instance.GetHitRegionOutput(m_transform.position.z, CGameModuleHandler.Instance.BatsmanModuleHandler.TweakValuesForTiming);
		}
		else
		{
		    aValue = CHitRegionInUse.Instance.GetAIHitRegionOutput(m_transform.position.z);
		}



      
        CMatchScoreManager.GetMatchScoreManagerInstance().dmo_shotPlacement = aValue.ToString();
        if (CGameSettings.IsPlayerBatting)
        {
            SetHitRegionOutputValueForEdgesMissedShotsAndShots(aValue);

            // When any of these three FTUE checks passes, the shot is forced to be hittable, with
            // no edge and a timing of 100, whatever value was measured.
            if (CGameFSM.Instance.FTUEManager.TestConditions(CFTUEManager.eFTUEStatus.Batting, CFTUEManager.eFTUEState.BattingGround, CFTUEManager.eFTUEStateStatus.Complete) ||
                CGameFSM.Instance.FTUEManager.TestConditions(CFTUEManager.eFTUEStatus.Batting, CFTUEManager.eFTUEState.BattingLoft, CFTUEManager.eFTUEStateStatus.Complete) ||
                CGameFSM.Instance.FTUEManager.TestConditions(CFTUEManager.eFTUEStatus.Batting, CFTUEManager.eFTUEState.BattingGeneralShot, CFTUEManager.eFTUEStateStatus.Complete))
            {
                CGameSettings.BallCanBeHit = true;
                CGameSettings.m_eEdgeParam = CGameSettings.EdgeType.NoEdge;
                aValue = 100.0f;
            }

        }
        else
        {
            aValue = 100.0f;
        }

        if (aValue < 0.0f)
        {
            aValue = 0.0f;
        }
        CGameSettings.m_fShotTiming = aValue;
        CGameFSM.Instance.ChangeBatsmanAttributesOnTiming(aValue);
    }

    /// <summary>
    /// Compares exact values, so only 0, -1 and -2 act as markers. 0 clears BallCanBeHit and leaves
    /// the edge type as it was. Any other value, such as 0.5 or -1.5, sets NoEdge. BallCanBeHit is
    /// never set true here.
    /// </summary>
    private void SetHitRegionOutputValueForEdgesMissedShotsAndShots(float aValue)
    {
        if (aValue == 0.0f)
        {
            CGameSettings.BallCanBeHit = false;
        }
        else if (aValue == -1.0f)
        {
            CGameSettings.m_eEdgeParam = CGameSettings.EdgeType.ElevatedMistimedShot;
        }
        else if (aValue == -2.0f)
        {
            CGameSettings.m_eEdgeParam = CGameSettings.EdgeType.OutsideEdge;
        }
        else
        {
            CGameSettings.m_eEdgeParam = CGameSettings.EdgeType.NoEdge;
        }
    }
    public void SetShotDirection(Vector3 aDirection)
    {
        m_SwipeDirection = aDirection;
    }
    void OnTriggerEnter(Collider aCollider)
    {
        CBallFSM.Instance.TriggerEnter(aCollider);
    }

    void OnTriggerExit(Collider aCollider)
    {
        CBallFSM.Instance.TriggerExit(aCollider);
    }

    public void SetBouncePosition(Vector3 a_BouncePosition)
    {
    }

    internal void BallTrailWhileBowling(bool a_value)
    {
        if (TrailRenderer == null)
        {
            return;
        }
        if (a_value)
        {
            TrailRenderer.time = 2;
        }
        else
        {
            TrailRenderer.time = m_TrailTime;
        }
        TrailRenderer.enabled = a_value;
    }

    /// <summary>
    /// Unlike BallTrailWhileBowling, turning the trail off here drops its time to 0 before hiding
    /// it. Called with no argument, it turns the trail off.
    /// </summary>
    internal void SetTrailRenderer(bool a_IsActive = false)
    {
        if (TrailRenderer == null)
        {
            return;
        }
        if (a_IsActive)
        {
            TrailRenderer.time = m_TrailTime;
        }
        else
        {
            TrailRenderer.time = 0.0f;
        }
        TrailRenderer.enabled = a_IsActive;
    }
#endregion

    public void DisableCircle()
    {
        AllowColorChange = false;
        m_circle.SetActive(false);
    }

    public void EnableCircle()
    {
        m_circle.SetActive(true);
        AllowColorChange = true;
        RotateCircleToFaceCamera();
    }

    /// <summary>
    /// Recentres the circle on the ball and points it at the main camera. m_circle needs a
    /// Rigidbody; its rotation freeze is lifted for the LookAt and set again afterwards, so physics
    /// does not turn the circle.
    /// </summary>
    private void RotateCircleToFaceCamera()
    {
        m_circle.GetComponent<Rigidbody>().freezeRotation = false;
        m_circle.transform.localPosition = Vector3.zero;
        m_circle.transform.LookAt(CGameFSM.Instance.MainCamera.transform.position);
        m_circle.GetComponent<Rigidbody>().freezeRotation = true;
    }

    public void SetCircleColor(Color aColor )
    {
        // Renderer.material gives this renderer its own material instance; caching it in aMat
        // makes later calls tint that same instance through the shader's _TintColor property.
        if(aMat == null )
        aMat = Renderer.material;
        aMat.SetColor("_TintColor", aColor);
    }

    // this will be called when ball collides with the bat and then we don;t want to change the color of circle
	public void DisableColorChange()
	{
		AllowColorChange = false;
	}
}
