/*
 * Puts the camera at the start pose and field of view held in the public fields when the state is
 * entered. It can then snap the camera to the target pose, or blend it there, using two coroutines
 * that move position and rotation separately over m_LerpTime. OnExit stops those coroutines and
 * removes the skip page through GameFSM.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Sub class of CCameraState.
/// </summary>
public class CCameraBatsmanExit : CCameraState
{
    /// <summary>
    /// These are applied at once in OnEnter; the rotations are Euler angles in degrees and are
    /// converted with Quaternion.Euler.
    /// </summary>
    public Vector3 m_StartPosition;
    public Vector3 m_StartRotation;
    public float m_StartFOV;
    /// <summary>
    /// This is the pose reached when the blend finishes, or set at once when m_SetEndPosition is
    /// true.
    /// </summary>
    public Vector3 m_TargetPosition;
    public Vector3 m_TargetRotation;
    /// <summary>
    /// This is the blend length in seconds; zero or less makes each coroutine skip its loop and
    /// place the target straight away.
    /// </summary>
    public float m_LerpTime;

    //Overriden Defined Methods

    public override void Initialize()
    {
        base.Initialize();
        this.m_stateEvent = StateEvents.CameraBatsmanExitState;
    }

    /// <summary>
    /// Every substate should implement this function as this will be called by the CFSM.EnterCurrentState()
    /// </summary>
    public override void OnEnter()
    {
        base.OnEnter();
        m_fsm.m_CameraRef.transform.position = m_StartPosition;
        m_fsm.m_CameraRef.transform.rotation = Quaternion.Euler(m_StartRotation);
        m_fsm.m_CameraRef.fieldOfView = m_StartFOV;

        if(m_SetEndPosition)
        {
            m_fsm.m_CameraRef.transform.position = m_TargetPosition;
            m_fsm.m_CameraRef.transform.rotation = Quaternion.Euler(m_TargetRotation);
        }
        // StartCoroutine runs each coroutine up to its first yield immediately, which sets the
        // start pose at fraction 0, so animating undoes the snap above.
        if (m_ShouldAnimate)
        {
            StartCoroutine(LerpTransformPositionInTime(m_fsm.m_CameraRef.transform, m_StartPosition, m_TargetPosition, m_LerpTime));
            StartCoroutine(LerpTransformRotationInTime(m_fsm.m_CameraRef.transform, Quaternion.Euler(m_StartRotation), Quaternion.Euler(m_TargetRotation), m_LerpTime)); 
        }
    }

    /// <summary>
    /// //Every frame update, take care of state behaviour
    /// </summary>
    /// <param name="a_fDeltaTime"></param>
    public override void FixGameUpdate(float a_fDeltaTime)
    {
        base.FixGameUpdate(a_fDeltaTime);
    }

    public override void OnExit()
    {
        base.OnExit();
        GameFSM.RemoveSkipPage();
        // Stopping the blends keeps them from moving the camera after the next state has placed
        // it.
        StopAllCoroutines();
    }

    /// <summary>
    /// The timer grows by Time.deltaTime after each end-of-frame wait, so a_Time 1 with steady 0.25
    /// s frames gives fractions 0, 0.25, 0.5 and 0.75. The pose is then set exactly to the target
    /// after the loop.
    /// </summary>
    private IEnumerator LerpTransformPositionInTime(Transform a_Transform, Vector3 a_StartPos, Vector3 a_TargetPos, float a_Time)
    {
        float a_Timer = 0.0f;
        while (a_Timer < a_Time)
        {
            a_Transform.position = Vector3.Lerp(a_StartPos, a_TargetPos, a_Timer / a_Time);
            yield return new WaitForEndOfFrame();
            a_Timer += Time.deltaTime;
        }
        a_Transform.position = a_TargetPos;
    }

    private IEnumerator LerpTransformRotationInTime(Transform a_Transform, Quaternion a_StartRot, Quaternion a_TargetRot, float a_Time)
    {
        float a_Timer = 0.0f;
        while (a_Timer < a_Time)
        {
            a_Transform.rotation = Quaternion.Lerp(a_StartRot, a_TargetRot, a_Timer / a_Time);
            yield return new WaitForEndOfFrame();
            a_Timer += Time.deltaTime;
        }
        a_Transform.rotation = a_TargetRot;
    }

}
