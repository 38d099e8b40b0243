/*
 * Plays a batsman-entry shot. OnEnter snaps the camera to the start position, rotation and field
 * of view, then runs two coroutines that blend position and rotation to the targets over
 * m_LerpTime seconds. OnExit removes the skip page and stops both coroutines, so leaving early
 * halts the move wherever it has reached.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class CCameraBatsmanEntry : CCameraState
{
    public Vector3 m_StartPosition;
    public Vector3 m_StartRotation;
    public float m_StartFOV;

    public Vector3 m_TargetPosition;
    public Vector3 m_TargetRotation;

    public float m_LerpTime;

    public override void Initialize()
    {
        base.Initialize();
        m_stateEvent = StateEvents.CameraBatsmanEntryState;
    }
    public override void OnEnter()
    {
        base.OnEnter();
        m_fsm.m_CameraRef.transform.position = m_StartPosition;
        m_fsm.m_CameraRef.transform.rotation = Quaternion.Euler(m_StartRotation);
        // The field of view is set once here and is not blended.
        m_fsm.m_CameraRef.fieldOfView = m_StartFOV;
        StartCoroutine(LerpTransformPositionInTime(m_fsm.m_CameraRef.transform, m_StartPosition, m_TargetPosition, m_LerpTime));
        StartCoroutine(LerpTransformRotationInTime(m_fsm.m_CameraRef.transform,Quaternion.Euler(m_StartRotation), Quaternion.Euler(m_TargetRotation), m_LerpTime));
    }

    public override void FixGameUpdate(float a_fDeltaTime)
    {
        base.FixGameUpdate(a_fDeltaTime);
    }

    public override void OnExit()
    {
        base.OnExit();
        GameFSM.RemoveSkipPage();
        StopAllCoroutines();
    }

    /// <summary>
    /// Resumes at the end of each frame. An m_LerpTime of zero or less skips the loop and snaps
    /// straight to the target, and the rotation coroutine below does the same.
    /// </summary>
    IEnumerator LerpTransformPositionInTime(Transform a_Transform, Vector3 a_StartPos, Vector3 a_TargetPos, float a_Time)
    {
        float a_Timer = 0;
        while (a_Timer < a_Time)
        {
            a_Transform.position = Vector3.Lerp(a_StartPos, a_TargetPos, a_Timer / a_Time);
            yield return new WaitForEndOfFrame();
            a_Timer += Time.deltaTime;
        }
        a_Transform.position = a_TargetPos;
    }
    IEnumerator LerpTransformRotationInTime(Transform a_Transform, Quaternion a_StartRot, Quaternion a_TargetRot, float a_Time)
    {
        float a_Timer = 0;
        while (a_Timer < a_Time)
        {
            a_Transform.rotation = Quaternion.Lerp(a_StartRot, a_TargetRot, a_Timer / a_Time);
            yield return new WaitForEndOfFrame();
            a_Timer += Time.deltaTime;
        }
        a_Transform.rotation = a_TargetRot;
    }
}
