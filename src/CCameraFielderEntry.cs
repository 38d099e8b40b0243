/*
 * Registers a skip page with GameFSM, then puts the camera at the start pose and field of view
 * taken from the public fields. It can then snap the camera to the target pose or blend it there
 * with separate position and rotation coroutines over m_LerpTime. OnExit removes the skip page and
 * stops the coroutines.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Sub class of CCameraState.
/// </summary>
public class CCameraFielderEntry : CCameraState
{
    /// <summary>
    /// The start rotation is in Euler degrees; the field of view is set once and is not blended.
    /// </summary>
    public Vector3 m_StartPosition;
    public Vector3 m_StartRotation;
    public float m_StartFOV;
    public Vector3 m_TargetPosition;
    public Vector3 m_TargetRotation;
    /// <summary>
    /// Zero or less makes both coroutines place the target pose at once, because their loops never
    /// run.
    /// </summary>
    public float m_LerpTime;

    //Overriden Defined Methods

    public override void Initialize()
    {
        base.Initialize();
        this.m_stateEvent = StateEvents.CameraFielderEntryState;
    }

    /// <summary>
    /// Every substate should implement this function as this will be called by the CFSM.EnterCurrentState()
    /// </summary>
    public override void OnEnter()
    {
        base.OnEnter();
        GameFSM.AddSkippage();
        m_fsm.m_CameraRef.transform.position = m_StartPosition;
        m_fsm.m_CameraRef.transform.rotation = Quaternion.Euler(m_StartRotation);
        m_fsm.m_CameraRef.fieldOfView = m_StartFOV;

        if(m_SetEndPosition)
        {
            m_fsm.m_CameraRef.transform.position = m_TargetPosition;
            m_fsm.m_CameraRef.transform.rotation = Quaternion.Euler(m_TargetRotation);
        }
        // Each coroutine runs to its first yield inside StartCoroutine and sets the start pose at
        // fraction 0, so animating undoes the m_SetEndPosition snap.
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
        // This keeps an unfinished blend from moving the camera under the next state.
        StopAllCoroutines();
    }

    /// <summary>
    /// With a_Time 0.5 and steady 0.125 s frames, the fractions are 0, 0.25, 0.5 and 0.75; the
    /// assignment after the loop lands exactly on the target.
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
