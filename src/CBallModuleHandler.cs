/*
 * Manages the ball during a match. It loads the ball and shadow prefabs asynchronously, reads
 * distance-banded throw settings from XML, starts the ball, its FSM and the shadow, and passes the
 * update, late and fixed ticks on to them. Other gameplay code calls it to switch ball states,
 * react to a bat hit or to the ball reaching the bat zone, and judge wides and LBW from the ball's
 * current position, the bounce point and the predicted trajectory. These calls read and write
 * shared CGameSettings flags such as BallCanBeHit and the ball type, so the order of
 * BallInBatZone, CheckIfWideBall and CheckForLBW changes the results.
 */
using System.IO;
using System.Collections.Generic;
using System.Xml.Serialization;
using UnityEngine;
using System.Collections;
using LORROTEC;
using System;

public class CBallModuleHandler : CObjectBehaviourSingleton<CBallModuleHandler>
{
    /// <summary>
    /// Results of CheckForLBW: ContinueAsItIs while the ball could still be hit, otherwise
    /// NotEvenClose, Close or Out.
    /// </summary>
    public enum eLBWStates
    {
        ContinueAsItIs,
        NotEvenClose,
        Close,
        Out
    }
    public CBallFSM BallFSM;
    public GameObject m_ballHolder;

    CBall m_ball;
    CBallShadow BallShadow;

    public TextAsset itemXMLFile;
    List<CProjectileXMLData> m_listOfProjectileData;

    public AnimationCurve m_BounceFactorThirdProjectile;
    public AnimationCurve m_SpeedFactorThirdProjectile;

    /// <summary>
    /// Limits in world x for CheckIfWideBall; the right-handed test negates m_wideX, which puts its
    /// wide line at 1.25.
    /// </summary>
    private float m_wideX = -1.25f;
    private float m_wicketOnLegX = 0.11f;
    private float m_wicketOnOffX = -0.11f;
    private float m_stumpZ = 10f;
    private float m_decentDistance = 1f;
    /// <summary>
    /// Tolerance for the Close verdict in CheckForLBW, compared with each x and height gap.
    /// </summary>
    public float m_LBWClose = 0.3f;

    public CBall Ball
    {
        get { return m_ball; }
        set { m_ball = value; }
    }

    public CBallTimingPositionHandler BallTimingPositionHandler;
    public CColorValueGiver ColorGiver;

    protected override void OnStart()
    {
        base.OnStart();
        //In the second inning, these shouldnt be initialised again.
        if (CGameSettings.ECurrentInning == CGameSettings.EMatchInnings.SecondInning)
            return;

        CGameSettings.LoadingText = "Initializing Ball";

        // BallFSM.Init must run before any state change is requested, because the FSM's dictionary
        // is created only there.
        LoadProjectileData();
        Ball.DoStart();
        BallFSM.Init();
        BallShadow.DoStart();
    }

    public override IEnumerator SetupAvatar()
    {
        if (CGameSettings.ECurrentInning == CGameSettings.EMatchInnings.SecondInning)
            yield break;

        base.SetupAvatar();
        CGameSettings.LoadingText = "Creating Ball";
        // Each load is awaited by yielding the ResourceRequest; Ball must exist before Reparent
        // and before the shadow is pointed at its transform.
        ResourceRequest aRequest = Resources.LoadAsync("MainCharacters/Ball");
        yield return aRequest;
        Ball = (UnityEngine.Object.Instantiate(aRequest.asset) as GameObject).GetComponent<CBall>();
        Reparent();
        
        BallTimingPositionHandler = new CBallTimingPositionHandler();

        aRequest = Resources.LoadAsync("MainCharacters/BallShadow");
        yield return aRequest;
        BallShadow = (UnityEngine.Object.Instantiate(aRequest.asset) as GameObject).GetComponent<CBallShadow>();
        BallShadow.SetBallReference(Ball.transform);

    }

    public override IEnumerator SetupAvatarForNets()
    {
        if (CGameSettings.ECurrentInning == CGameSettings.EMatchInnings.SecondInning)
            yield break;

        base.SetupAvatarForNets();
        CGameSettings.LoadingText = "Creating Ball";
        ResourceRequest aRequest = Resources.LoadAsync("MainCharacters/Ball");
        yield return aRequest;
        Ball = (UnityEngine.Object.Instantiate(aRequest.asset) as GameObject).GetComponent<CBall>();
        Reparent();

        BallTimingPositionHandler = new CBallTimingPositionHandler();

        aRequest = Resources.LoadAsync("MainCharacters/BallShadow");
        yield return aRequest;
        BallShadow = (UnityEngine.Object.Instantiate(aRequest.asset) as GameObject).GetComponent<CBallShadow>();
        BallShadow.SetBallReference(Ball.transform);
        
    }
    public override void DestroyAvatar()
    {
        base.DestroyAvatar();
    }

    void LoadProjectileData()
    {
        // A TextAsset assigned in the inspector is used first; only when none is set is the file
        // loaded from Resources.
        if (itemXMLFile == null)
            itemXMLFile = Resources.Load(CGameSettings.ProjectileFilePath, typeof(TextAsset)) as TextAsset;

        // The deserialized list is what GetProjectileSpeedAndGravity searches.
        XmlSerializer serializer = new XmlSerializer(typeof(List<CProjectileXMLData>));
        using (StringReader reader = new StringReader(itemXMLFile.text))
        {
            m_listOfProjectileData = serializer.Deserialize(reader) as List<CProjectileXMLData>;
        }
    }

    protected override void OnGameUpdate(float a_fDeltaTime)
    {
        base.OnGameUpdate(a_fDeltaTime);

        if (Ball != null)
            Ball.GameUpdate(a_fDeltaTime);

        if (BallFSM != null)
            BallFSM.GameUpdate(a_fDeltaTime);
    }
    protected override void OnLateGameUpdate(float a_fDeltaTime)
    {
        base.OnLateGameUpdate(a_fDeltaTime);

        if (BallFSM != null)
            BallFSM.LateGameUpdate(a_fDeltaTime);

        // The shadow's late update runs after the FSM's, so the current state's late-update work
        // comes first.
        if (BallShadow != null)
            BallShadow.LateGameUpdate(a_fDeltaTime);
    }
    protected override void OnFixGameUpdate(float a_fDeltaTime)
    {
        base.OnFixGameUpdate(a_fDeltaTime);

        if (BallFSM != null)
            BallFSM.FixGameUpdate(a_fDeltaTime);
    }
    protected override void OnStop()
    {
        // Both objects are destroyed and their references cleared before base.OnStop, so Ball and
        // BallShadow stay null until they are set up again.
        Ball.DoStop();
        Ball.m_bowlingSimulation.enabled = false;
        Destroy(Ball.gameObject);
        Ball = null;

        BallTimingPositionHandler = null;

        BallShadow.DoStop();
        Destroy(BallShadow.gameObject);
        BallShadow = null;

        base.OnStop();
    }

    internal void ChangeStateTo(CBallState.StateEvents a_StateEvents)
    {
        BallFSM.ChangeStateTo(a_StateEvents);
    }

    internal void SetBouncePosition(Vector3 a_BouncePosition)
    {
        m_ball.SetBouncePosition(a_BouncePosition);
    }

    internal void ChangeStateTo(CBallState.StateEvents a_StateEvents, Transform a_Transform)
    {
        BallFSM.ChangeStateTo(a_StateEvents, a_Transform);
    }

    internal void Reparent()
    {
        if (Ball == null)
        {
            DebugUtils.Log("Ball is null !!!");
            return;
        }
        if (m_ballHolder == null)
        {
            DebugUtils.Log("m_ballHolder is null !!!");
            return;
        }
        Ball.transform.parent = m_ballHolder.transform;
    }

    internal void BallHit()
    {
        // In nets the trail is switched on at once. In other modes the trail is switched off after
        // 0.1 seconds through Invoke, which finds InvokeSetTrailRenderer by its name string, so
        // renaming that method breaks the call.
        if (CGameFSM.Instance.CurrentGameMode == CGameFSM.EGameMode.Nets)
        {
            Ball.SetTrailRenderer(true);
        }
        else
        {
            Invoke("InvokeSetTrailRenderer", 0.1f);
        }
        // The simulation is already off when the BatHit state's OnEnter runs.
        this.m_ball.m_bowlingSimulation.enabled = false;
        BallFSM.ChangeStateTo(CBallState.StateEvents.BatHit);
    }

    void InvokeSetTrailRenderer()
    {
        Ball.SetTrailRenderer(false);
    }

    public bool IsBallInBowlingState()
    {
        // Reads CurrentState directly, so this throws NullReferenceException if the FSM has not
        // entered any state yet.
        if (BallFSM.CurrentState.m_stateEvent == CBallState.StateEvents.BowlingProjectile)
            return true;
        return false;
    }

    public bool CheckIfBallInBowlersHand()
    {
        if (BallFSM.CurrentState.m_stateEvent == CBallState.StateEvents.InHand ||
            BallFSM.CurrentState.m_stateEvent == CBallState.StateEvents.Idle)
        {
            return true;
        }
        return false;
    }

    internal void BallTrailWhileBowling(bool a_value)
    {
        Ball.BallTrailWhileBowling(a_value);
    }

    internal void BallInBatZone()
    {
        // The debug setting only ever clears BallCanBeHit; finished batting tutorial steps below
        // can set it back to true.
        if (CDebugSettings.Instance.dontPlayShotWhileUserBowling)
        {
            CGameSettings.BallCanBeHit = false;
        }
        
        // Only a ball in the BowlingProjectile state can be hit here; in any other state the
        // running control page is removed instead.
        if (CObjectBehaviourSingleton<CBallModuleHandler>.Instance.IsBallInBowlingState())
        {
            if (CGameFSM.Instance.FTUEManager.TestConditions(CFTUEManager.eFTUEStatus.Batting, CFTUEManager.eFTUEState.BattingGround, CFTUEManager.eFTUEStateStatus.Complete) ||
            CGameFSM.Instance.FTUEManager.TestConditions(CFTUEManager.eFTUEStatus.Batting, CFTUEManager.eFTUEState.BattingLoft, CFTUEManager.eFTUEStateStatus.Complete) ||
            CGameFSM.Instance.FTUEManager.TestConditions(CFTUEManager.eFTUEStatus.Batting, CFTUEManager.eFTUEState.BattingGeneralShot, CFTUEManager.eFTUEStateStatus.Complete))
            {
                CGameSettings.BallCanBeHit = true;
            }
            if (CGameSettings.BallCanBeHit)
            {
                Ball.BallHit(0);
                CGameSettings.m_bBallHit = true;
            }
        }
        else
        {
            CObjectBehaviourSingleton<CUIManager>.Instance.RemovePage(CUIPage.EUIPageId.RUNNING_CONTROL_PAGE);
        }
    }

    public void CheckIfWideBall()
    {
        // The wide check is skipped while any of the three batting tutorial steps is Complete.
        if (CGameFSM.Instance.FTUEManager.TestConditions(CFTUEManager.eFTUEStatus.Batting, CFTUEManager.eFTUEState.BattingGround, CFTUEManager.eFTUEStateStatus.Complete) ||
            CGameFSM.Instance.FTUEManager.TestConditions(CFTUEManager.eFTUEStatus.Batting, CFTUEManager.eFTUEState.BattingLoft, CFTUEManager.eFTUEStateStatus.Complete) ||
            CGameFSM.Instance.FTUEManager.TestConditions(CFTUEManager.eFTUEStatus.Batting, CFTUEManager.eFTUEState.BattingGeneralShot, CFTUEManager.eFTUEStateStatus.Complete))
        {
            return;
        }

        bool isWide = false;
        // Any handedness other than Left counts as right-handed.
        bool isRightHand = CGameModuleHandler.Instance.BatsmanModuleHandler.Striker.IGPlayer.PlayerModelDetail.BattingHand != CPlayerModel.EPlayerHandness.Left;
        Vector3 aBatsmanPos = CGameModuleHandler.Instance.GetBatsmanPosition();

        // aWicketPos is the predicted ball point at the batsman's z; aBallPos is where the ball is
        // now.
        Vector3 aWicketPos = CGameModuleHandler.Instance.GetBallPointInTrajectoryForZ(aBatsmanPos.z).m_position;
        Vector3 aBallPos = CObjectBehaviourSingleton<CBallModuleHandler>.Instance.Ball.m_transform.position;

        if (isRightHand)
        {
            // For a right-hander the ball is wide if it is past x 1.25 and more than
            // m_decentDistance from the batsman, or below x -0.11 while the predicted point lies
            // at lower x than the batsman, or higher than the wide height. Example: batsman at x 0
            // and ball at x 1.4 gives 1.4 > 1.25 and a gap of 1.4 > 1, so the ball is wide.
            if ((aBallPos.x > -m_wideX && Math.Abs(aBallPos.x - aBatsmanPos.x) > m_decentDistance) ||
                (aBallPos.x < m_wicketOnOffX && aWicketPos.x < aBatsmanPos.x) ||
                (aBallPos.y > CObjectBehaviourSingleton<CBowlingModuleHandler>.Instance. m_BallHeightForWideBall))
            {
                isWide = true;
            }
        }
        else
        {
            // Mirror of the right-handed test: x < -1.25 for the wide line, and x > 0.11 with the
            // predicted point at higher x than the batsman.
            if ((aBallPos.x < m_wideX && Math.Abs(aBallPos.x - aBatsmanPos.x) > m_decentDistance) ||
                (aBallPos.x > m_wicketOnLegX && aWicketPos.x > aBatsmanPos.x) ||
                (aBallPos.y > CObjectBehaviourSingleton<CBowlingModuleHandler>.Instance.m_BallHeightForWideBall))
            {
                isWide = true;
            }
        }

        // A wide never overwrites a no-ball, and a wide also makes the ball unhittable.
        if (isWide && CGameSettings.m_EBallType != CGameSettings.EBallType.NO_BALL)
        {
            CGameSettings.m_EBallType = CGameSettings.EBallType.WIDE_BALL;
            CGameSettings.BallCanBeHit = false;
        }
    }

    internal Vector3 GetVelocityAfterBounce(Vector3 a_startPos, Vector3 a_endPos, Vector3 a_initialVeclocity, float a_friction, float a_restitution)
    {
        return Ball.m_projectile.GetVelocityAfterBounce(a_startPos, a_endPos, a_initialVeclocity, a_friction, a_restitution);
    }

    internal void GetProjectileSpeedAndGravity(float distance, bool isRunOutThrow, out float throwSpeed, out float gravity)
    {
        throwSpeed = 0;
        gravity = 0;
        // The first band in list order whose inclusive From–To range holds the distance wins, so
        // with bands 0–10 and 10–20 a distance of 10 takes the first. If no band matches, both
        // outputs stay 0.
        for (int i = 0; i < m_listOfProjectileData.Count; i++)
        {
            if (distance >= m_listOfProjectileData[i].m_From &&
                distance <= m_listOfProjectileData[i].m_To)
            {
                if (isRunOutThrow)
                {
                    throwSpeed = m_listOfProjectileData[i].m_RunOutThrowSpeed;
                    gravity = m_listOfProjectileData[i].m_RunOutGravity;
                }
                else
                {
                    throwSpeed = m_listOfProjectileData[i].m_NormalThrowSpeed;
                    gravity = m_listOfProjectileData[i].m_NormalGravity;
                }
                break;
            }
        }
    }

    internal eLBWStates CheckForLBW()
    {
        if (CGameSettings.BallCanBeHit)
        {
            DebugUtils.Log("Ball can be hit");
            return eLBWStates.ContinueAsItIs;
        }

        Vector3 aBounce = CGameModuleHandler.Instance.BowlingData.BouncePosition;

        float x1 = CObjectBehaviourSingleton<CStumpsModuleHandler>.Instance.m_fNegativeXValue;
        float x2 = CObjectBehaviourSingleton<CStumpsModuleHandler>.Instance.m_fPositiveXValue;

        // If the bounce x lies outside the stumps' x range, the result is NotEvenClose with no
        // closeness check.
        if (aBounce.x < x1 || aBounce.x > x2)
        {
            DebugUtils.Log("Not Pitched In Line");
            return eLBWStates.NotEvenClose;
        }

        float aYPosHeightOfStumps = CObjectBehaviourSingleton<CStumpsModuleHandler>.Instance.m_fHeightYValue;

        // The ball's current position is treated as the impact point; it must lie within the stump
        // x range and no higher than the stump top.
        Vector3 aBallThatHitTheBat = Ball.m_transform.position;
        if (aBallThatHitTheBat.x < x1 || aBallThatHitTheBat.x > x2 || aBallThatHitTheBat.y > aYPosHeightOfStumps)
        {
            DebugUtils.Log("Not Hit infront of the wicket");
            // Close needs all three gaps below m_LBWClose at once. Example with x1 -0.1, x2 0.1,
            // top 0.7 and m_LBWClose 0.3: a ball at x 0.15, y 0.8 gives gaps of 0.25, 0.05 and
            // 0.1, so Close; at x 0.25 the gap to x1 is 0.35, so NotEvenClose.
            if (Mathf.Abs(x1 - aBallThatHitTheBat.x) < m_LBWClose &&
                Mathf.Abs(aBallThatHitTheBat.x - x2) < m_LBWClose &&
                Mathf.Abs(aBallThatHitTheBat.y - aYPosHeightOfStumps) < m_LBWClose)
                return eLBWStates.Close;
            else
                return eLBWStates.NotEvenClose;
        }

        float aZValueOfStrikersStumps = CObjectBehaviourSingleton<CStumpsModuleHandler>.Instance.StrikerStumps.transform.position.z;

        // The path is projected to the striker's stumps z, and the same line, height and Close
        // rules apply; only a point inside all limits gives Out.
        Vector3 aWCHit = CGameModuleHandler.Instance.GetBallPointInTrajectoryForZ(aZValueOfStrikersStumps).m_position;
        if (aWCHit.x < x1 || aWCHit.x > x2 || aWCHit.y > aYPosHeightOfStumps)
        {
            DebugUtils.Log("Ball does not hit the wickets");
            if (Mathf.Abs(x1 - aWCHit.x) < m_LBWClose &&
                Mathf.Abs(aWCHit.x - x2) < m_LBWClose &&
                Mathf.Abs(aWCHit.y - aYPosHeightOfStumps) < m_LBWClose)
                return eLBWStates.Close;
            return eLBWStates.NotEvenClose;
        }

        return eLBWStates.Out;
    }

    internal void SetBallVisibilityData()
    {
    }

    internal Color GetColorFor(float aDepthZ)
    {
        return ColorGiver.GetColorFor(aDepthZ);
    }
    public void EnableShadow()
    {
        // Unity's own shadow casting is switched off while the separate shadow object is on, and
        // switched back on when the shadow object is off, so only one of the two is used at a
        // time.
        Ball.GetComponent<Renderer>().castShadows = false;
        BallShadow.EnableShadow();
    }
    public void DisableShadow()
    {
        Ball.GetComponent<Renderer>().castShadows = true;
        BallShadow.DisableShadow();
    }

    internal void ShotSelected()
    {
        Ball.DisableColorChange();
    }
}

/// <summary>
/// One distance band of throw settings; XmlSerializer fills the public fields by name, and m_From
/// and m_To bound the band inclusively.
/// </summary>
public class CProjectileXMLData
{
    public float m_RunOutGravity;
    public float m_NormalGravity;
    public float m_RunOutThrowSpeed;
    public float m_NormalThrowSpeed;
    public float m_From;
    public float m_To;
}
