/*
 * Moves the camera while the bowler runs in and delivers. OnEnter snaps it to a preset pose chosen
 * by who is batting and whether the bowler spins, then picks a run-up time from the bowler type
 * and starts a delayed coroutine. Once that coroutine opens m_StartCameraFollow, FixGameUpdate
 * blends position, rotation and field of view towards the ball-detached pose over the run-up time,
 * storing the pose each frame. After the ball detaches it zooms the position towards a fixed
 * bat-hit point, and it stops following once the camera's z reaches CCameraSetting.m_ZToCompare.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Sub class of CCameraState.
/// This state will be called when the method CCAmeraFSM.BowlerFollowCamera() is called.
/// </summary>
public class CCameraBowlerFollowState : CCameraState
{
    //Private Vars
    private Vector3 offset;
    private Transform m_BowlerTransform;
    private Transform m_CameraRef;
    private bool m_StopFollowingCamera;
    private float m_Timer;
    /// <summary>
    /// This pose is rewritten on every frame before the ball detaches; its last position is where
    /// the zoom after detachment starts.
    /// </summary>
    private Vector3 m_PosOnBallDetech;
    private Quaternion m_RotOnBallDetech;
    private float m_FovOnBallDetech;
    private float smooth = 15.0f;
    /// <summary>
    /// This is the end point of the zoom after detachment; that zoom changes position only.
    /// </summary>
    private Vector3 m_ExpectedPosOnBallBatHit = new Vector3(0.0f, 13.94f, -68.0f);
    private Quaternion m_ExpectedRotOnBallBatHit = Quaternion.Euler(8.5f, 0.0f, 0.0f);
    /// <summary>
    /// Holds the zoom length in seconds; it is replaced on the first detached frame with 0.8 of the
    /// ball's trajectory time at the striker's z.
    /// </summary>
    public float m_ZoomTime = 0.3f;
    private bool m_ISBallTravellingTimeCalculated;
    /// <summary>
    /// The length of the pre-detach blend: a distance chosen by bowler type divided by 30, minus
    /// the coroutine delay.
    /// </summary>
    private float m_BowlerRunUpTime;

    //Added For Locking camera and animating it ONBallDetach
    private Vector3 m_CameraStartPos = Vector3.zero;
    private Vector3 m_CameraTargetPosOnBallDetech;

    private Quaternion m_CameraStartRot;
    private Quaternion m_CameraTargetRotOnBallDetech;
    private float m_CameraStartFOV;
    private float m_CameraTargetFovOnBallDetech = 4.5f;
    private float m_FollowTimer;
    /// <summary>
    /// StartCameraFollowAfterWait sets this; until it does, the pre-detach blend does not run.
    /// </summary>
    private bool m_StartCameraFollow; 

    //Overriden Defined Methods


    public override void Initialize()
    {
        base.Initialize();
        this.m_stateEvent = StateEvents.CameraBowlerFollowState;
    }

    /// <summary>
    /// Every substate should implement this function as this will be called by the CFSM.EnterCurrentState()
    /// </summary>
    public override void OnEnter()
    {
        base.OnEnter();
        m_StopFollowingCamera = false;
        m_ISBallTravellingTimeCalculated = false;

        m_BowlerTransform = CObjectBehaviourSingleton<CBowlingModuleHandler>.Instance.Bowler.GetBowlersBodyTransform();
        CObjectBehaviourSingleton<CCameraModuleHandler>.Instance.ReParent();
        m_CameraRef = CCameraFSM.Instance.m_CameraRef.transform;
        // This needs m_CameraRef from the line above, and it must run before the offset is taken
        // so that the offset measures from the preset pose.
        SetCameraToFollowBowler();

        offset = m_BowlerTransform.position - m_CameraRef.transform.position;
        m_Timer = 0.0f;

        m_CameraStartPos = m_CameraRef.position;
        // The start values are read again when the delay coroutine ends, so the blend starts from
        // wherever the camera is at that moment.
        m_CameraTargetPosOnBallDetech = CCameraSetting.m_BowlingCamPosOnBallDetached;        
        m_CameraStartRot = m_CameraRef.rotation;
        m_CameraTargetRotOnBallDetech = Quaternion.Euler(CCameraSetting.m_BowlingCamRotOnBallDetached);
        m_CameraStartFOV = CCameraFSM.Instance.m_CameraRef.fieldOfView;
        m_FollowTimer = 0;

        float bowlingSpeed = 30f;
        // This default stays when the bowler type matches no case: 130 / 30 ≈ 4.33 s.
        m_BowlerRunUpTime = 130.0f/bowlingSpeed;

        // When the user is batting, run-up times are longer and the wait is 1.5 s. For example, a
        // medium bowler gets 209 / 30 ≈ 6.97 s, which the coroutine cuts to about 5.47 s.
        if(CTossPage.instance.m_isUserBatting)
        {
            switch(CObjectBehaviourSingleton<CBowlingModuleHandler>.Instance.Bowler.IGPlayer.m_PlayerBowlerType)
            {
            case CIGModelPlayer.EBowlerType.Fast_RH:
            case CIGModelPlayer.EBowlerType.Fast_LH:
            case CIGModelPlayer.EBowlerType.Fast:
                    m_BowlerRunUpTime = 137.0f/bowlingSpeed;
                break;
            case CIGModelPlayer.EBowlerType.Medium_RH:
            case CIGModelPlayer.EBowlerType.Medium_LH:
            case CIGModelPlayer.EBowlerType.Medium:
                    m_BowlerRunUpTime = 209.0f/bowlingSpeed;
                break;
            case CIGModelPlayer.EBowlerType.LegSpin_RH:
            case CIGModelPlayer.EBowlerType.LegSpin_LH:
            case CIGModelPlayer.EBowlerType.LegSpin:
                    m_BowlerRunUpTime = 159.0f/bowlingSpeed;
                break;
            case CIGModelPlayer.EBowlerType.OffSpin_RH:
            case CIGModelPlayer.EBowlerType.OffSpin_LH:
            case CIGModelPlayer.EBowlerType.OffSpin:
                    m_BowlerRunUpTime = 130.0f/bowlingSpeed;
                break;
            }
            DebugUtils.Log("CBowlingModuleHandler.Instance.Bowler.IGPlayer.m_PlayerBowlerType = " + CObjectBehaviourSingleton<CBowlingModuleHandler>.Instance.Bowler.IGPlayer.m_PlayerBowlerType + " : m_BowlerRunUpTime = " + m_BowlerRunUpTime);

            m_StartCameraFollow = false;
            StartCoroutine(StartCameraFollowAfterWait(1.5f));

        }else
        {
            switch(CObjectBehaviourSingleton<CBowlingModuleHandler>.Instance.Bowler.IGPlayer.m_PlayerBowlerType)
            {
            case CIGModelPlayer.EBowlerType.Fast_RH:
            case CIGModelPlayer.EBowlerType.Fast_LH:
            case CIGModelPlayer.EBowlerType.Fast:
                m_BowlerRunUpTime = 90.0f/bowlingSpeed;
                break;
            case CIGModelPlayer.EBowlerType.Medium_RH:
            case CIGModelPlayer.EBowlerType.Medium_LH:
            case CIGModelPlayer.EBowlerType.Medium:
                m_BowlerRunUpTime = 120.0f/bowlingSpeed;
                break;
            case CIGModelPlayer.EBowlerType.LegSpin_RH:
            case CIGModelPlayer.EBowlerType.LegSpin_LH:
            case CIGModelPlayer.EBowlerType.LegSpin:
                m_BowlerRunUpTime = 110.0f/bowlingSpeed;
                break;
            case CIGModelPlayer.EBowlerType.OffSpin_RH:
            case CIGModelPlayer.EBowlerType.OffSpin_LH:
            case CIGModelPlayer.EBowlerType.OffSpin:
                m_BowlerRunUpTime = 100.0f/bowlingSpeed;
                break;
            }
            DebugUtils.Log("CBowlingModuleHandler.Instance.Bowler.IGPlayer.m_PlayerBowlerType = " + CObjectBehaviourSingleton<CBowlingModuleHandler>.Instance.Bowler.IGPlayer.m_PlayerBowlerType + " : m_BowlerRunUpTime = " + m_BowlerRunUpTime);

            m_StartCameraFollow = false;
            StartCoroutine(StartCameraFollowAfterWait(0.5f));

        }
    }
    /// <summary>
    /// Writes the preset positions for the current side into the shared CCameraSetting fields, then
    /// applies the pace pose and field of view. The six spin types replace the position and
    /// rotation with the spinner pose but keep that field of view.
    /// </summary>
    void SetCameraToFollowBowler()
    {  
        if(CTossPage.instance.m_isUserBatting)
        {
            CCameraSetting.m_newBowlingCamPos = new Vector3 (0.0f, 21.6f, -125.7f);	
			CCameraSetting.m_newBowlingCamPosSpinner = new Vector3 (0.0f, 17.5f, -101.95f);

        }else
        {
            CCameraSetting.m_newBowlingCamPos  = new Vector3 (0.0f, 18f, -100.9f);		
			CCameraSetting.m_newBowlingCamPosSpinner = new Vector3 (0.0f, 16.1f, -95.95f);
        }
        m_CameraRef.transform.position = CCameraSetting.m_newBowlingCamPos;
		m_CameraRef.transform.rotation = Quaternion.Euler (CCameraSetting.m_newBowlingCamRotation);
        m_fsm.m_CameraRef.fieldOfView = CCameraSetting.m_newBowlingCamFOV;
        switch(CObjectBehaviourSingleton<CBowlingModuleHandler>.Instance.Bowler.IGPlayer.m_PlayerBowlerType)
        {
        case CIGModelPlayer.EBowlerType.LegSpin_RH:
        case CIGModelPlayer.EBowlerType.LegSpin_LH:
        case CIGModelPlayer.EBowlerType.OffSpin_RH:
        case CIGModelPlayer.EBowlerType.OffSpin_LH:
        case CIGModelPlayer.EBowlerType.LegSpin:
        case CIGModelPlayer.EBowlerType.OffSpin:
            m_CameraRef.transform.position = CCameraSetting.m_newBowlingCamPosSpinner;
            m_CameraRef.transform.rotation = Quaternion.Euler (CCameraSetting.m_newBowlingCamRotationSpinner);
            break;
        }
    }
    /// <summary>
    /// Taking a_Delay off the run-up time, with a floor of 0, and restarting the timer from the
    /// current pose makes the blend end at the same moment the full run-up would.
    /// </summary>
    IEnumerator StartCameraFollowAfterWait(float a_Delay)
    {
        yield return new WaitForSeconds(a_Delay);
        m_BowlerRunUpTime -= a_Delay;
        if(m_BowlerRunUpTime<0)
        {
            m_BowlerRunUpTime = 0;
        }

        m_CameraStartPos = m_CameraRef.position;        
        m_CameraStartRot = m_CameraRef.rotation;
        m_CameraStartFOV = CCameraFSM.Instance.m_CameraRef.fieldOfView;
        m_FollowTimer = 0;

        m_StartCameraFollow = true;

    }

    /// <summary>
    /// Every frame update, take care of state behaviour
    /// </summary>
    /// <param name="a_fDeltaTime"></param>
    public override void FixGameUpdate(float a_fDeltaTime)
    {
        base.FixGameUpdate(a_fDeltaTime);
        if (CCameraSetting.m_UseNewBowlingCam)
        {
            if (!m_StopFollowingCamera)
            {
                if (!CGameSettings.m_IsBallDetached)
                {
                    Vector3 temp = m_CameraRef.transform.position;
                    if (m_BowlerTransform != null)
                        temp.z = m_BowlerTransform.position.z - offset.z;

                    //Added For Locking camera and animating it ONBallDetach
                    if (m_FollowTimer <= m_BowlerRunUpTime && m_StartCameraFollow == true)
                    {
                        // The fraction is m_FollowTimer / m_BowlerRunUpTime; with 5.47 s of
                        // run-up, 2 s in puts the camera about 0.37 of the way to the
                        // ball-detached pose.
                        m_CameraRef.transform.position = Vector3.Lerp(m_CameraStartPos, m_CameraTargetPosOnBallDetech, m_FollowTimer / m_BowlerRunUpTime);
                        m_CameraRef.transform.rotation = Quaternion.Lerp(m_CameraStartRot, m_CameraTargetRotOnBallDetech, m_FollowTimer / m_BowlerRunUpTime);
                        CCameraFSM.Instance.m_CameraRef.fieldOfView = Mathf.Lerp(m_CameraStartFOV, m_CameraTargetFovOnBallDetech, m_FollowTimer / m_BowlerRunUpTime);
                        m_FollowTimer += a_fDeltaTime;
                        // The fractions stay below 1, so the pose is set to the target once the
                        // timer passes the run-up time.
                        if (m_FollowTimer >= m_BowlerRunUpTime)
                        {
                            m_CameraRef.transform.position = m_CameraTargetPosOnBallDetech;
                            m_CameraRef.transform.rotation = m_CameraTargetRotOnBallDetech;
                            CCameraFSM.Instance.m_CameraRef.fieldOfView = m_CameraTargetFovOnBallDetech;
                        }
                    }

                    // This is stored on every pre-detach frame, whether or not the blend ran, so
                    // the zoom starts from the last pose before release.
                    m_PosOnBallDetech = m_CameraRef.transform.position;//store this
                    m_RotOnBallDetech = m_CameraRef.transform.rotation;//store this
                    m_FovOnBallDetech = CCameraFSM.Instance.m_CameraRef.fieldOfView;//store this

                }
                else
                {
                    // This runs once per entry; a trajectory time of 0.6 s at the striker's z
                    // gives a zoom of 0.48 s.
                    if (!m_ISBallTravellingTimeCalculated)
                    {
                        float zThreshold = GameFSM.GetStriker().transform.position.z;
                        m_ZoomTime = CObjectBehaviourSingleton<CBowlingModuleHandler>.Instance.GetBallPointInTrajectoryForZ(zThreshold).m_time;
                        m_ZoomTime = m_ZoomTime * 0.8f;
                        m_ISBallTravellingTimeCalculated = true;
                    }

                    // m_Timer only advances here, so it counts from the first detached frame; the
                    // last step can stop short of the bat-hit position.
                    if (m_Timer <= m_ZoomTime)
                    {

                        m_CameraRef.transform.position = Vector3.Lerp(m_PosOnBallDetech, m_ExpectedPosOnBallBatHit, m_Timer / m_ZoomTime);
                        m_Timer += a_fDeltaTime;
                    }
                }
            }
            // This check runs every frame in this mode; once the camera reaches this z, the follow
            // and zoom steps stop for the rest of the state.
            if (m_CameraRef.transform.position.z >= CCameraSetting.m_ZToCompare)
            {
                m_StopFollowingCamera = true;
            }
        }
        else
        {
            Vector3 expectedPos = new Vector3(CCameraSetting.m_UserBowlingOffSet.x, CCameraSetting.m_UserBowlingOffSet.y, m_BowlerTransform.position.z - CCameraSetting.m_UserBowlingOffSet.z);
            // Each frame moves 15 × Time.deltaTime of the remaining distance, about 0.25 at 60
            // fps, so the camera eases towards the point behind the bowler.
            m_CameraRef.transform.position = Vector3.Lerp(m_CameraRef.transform.position, expectedPos, smooth * Time.deltaTime);
        }
    }

    public override void OnExit()
    {
        // The follow and zoom steps run only while this flag is false.
        m_StopFollowingCamera = true;
        base.OnExit();
    }
}
