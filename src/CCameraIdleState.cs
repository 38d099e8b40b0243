using UnityEngine;
using LORROTEC;

/// <summary>
/// Sub class of CCameraState.
/// This state will be called when the method CCAmeraFSM.IdleCamera() is called.
/// </summary>
public class CCameraIdleState : CCameraState
{
    private Animation camAnim;
    //Overriden Defined Methods

    public override void Initialize()
    {
        base.Initialize();
        this.m_stateEvent = StateEvents.CameraIdleState;
    }

    /// <summary>
    /// Every substate should implement this function as this will be called by the CFSM.EnterCurrentState()
    /// </summary>
    public override void OnEnter()
    {
        base.OnEnter();
        // Guarded because entry can happen before an FSM or camera has been assigned.
        if(m_fsm != null && m_fsm.m_CameraRef != null)
        {
            // The idle pose is the same pose the bowler-follow state ends its run-up at.
            m_fsm.m_CameraRef.transform.position = CCameraSetting.m_BowlingCamPosOnBallDetached;
            m_fsm.m_CameraRef.transform.rotation = Quaternion.Euler(CCameraSetting.m_BowlingCamRotOnBallDetached);
            m_fsm.m_CameraRef.fieldOfView = CCameraSetting.m_BowlingCamFOVOnBallDetached;
        }
    }

    /// <summary>
    /// Not called in this class. camAnim is never assigned here, so it would have to be set before
    /// any call.
    /// </summary>
    private void SetCameraAnimation()
	{
        camAnim["gameplay_camera_bowler_run_up_third_person_position"].time = 0;
        camAnim["gameplay_camera_bowler_run_up_third_person_position"].wrapMode = WrapMode.Loop;
        camAnim.Play("gameplay_camera_bowler_run_up_third_person_position");
	}
    public override void OnExit()
    {
        base.OnExit();
    }
}
