/*
 * Drives the camera after the batter hits the ball. OnEnter caches the ball, the camera and the
 * fielding AI's collision point, turns on ball tracking, and schedules InvokeStartCameraTransform
 * 0.3 seconds later. GameUpdate applies the tracking with LookAt on each frame.
 * InvokeStartCameraTransform reparents the camera, picks the batting preset nearest the mirrored
 * collision point and turns tracking off. It then starts coroutines that blend field of view,
 * rotation and position toward that preset. Tracking must be off before these start, or LookAt
 * would overwrite the rotation coroutine on every frame.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CCameraBallBatHitState : CCameraState
{
    Transform m_BallRef;
    bool m_StartLookAtBall = false;
    Vector3 m_BallBatHitDirection;
    Vector3 m_ExpectedCameraPositon;

    Vector3 m_vecFieldingCollisionPoint;

    List<Vector3> m_drawingPoints;
    Animation camAnim;

    CCameraAnimation CameraAnimHolder;

    GameObject m_CameraToRotateAround;
    CCamera m_CameraDetails;
    CCamera m_CameraDetailsBehindBatsman;
    Camera m_CameraRef;

    public override void Initialize()
    {
        base.Initialize();
        m_stateEvent = StateEvents.CameraBallBatHitState;
    }
   

    public override void OnEnter()
    {
        base.OnEnter();
        m_StartLookAtBall = false;
        m_BallRef = CObjectBehaviourSingleton<CBallModuleHandler>.Instance.Ball.transform;
        m_BallBatHitDirection = CCameraFSM.Instance.m_BatBallHitData.m_vDirection;
        m_BallBatHitDirection = m_BallBatHitDirection * -1;
        m_ExpectedCameraPositon = m_BallBatHitDirection * CGameSettings.m_CameraRadius;
        m_ExpectedCameraPositon.y = GameFSM.MainCamera.transform.position.y;
        m_vecFieldingCollisionPoint = CGameFSM.ModuleHandler.GetFieldingAIData().CollisionPoint;
        m_CameraRef = CCameraFSM.Instance.m_CameraRef;

        m_CameraDetailsBehindBatsman = CObjectBehaviourSingleton<CCameraModuleHandler>.Instance.GetCameraExactBehindBatsmanPosition();
        // SetLinePoints draws through this renderer, which stays null if the camera has no
        // LineRenderer component.
        lineRenderer = m_CameraRef.GetComponent<LineRenderer>();
        m_StartLookAtBall = true;
        // Invoke finds the method by its name string, so renaming InvokeStartCameraTransform
        // without changing this string stops the transition.
        Invoke("InvokeStartCameraTransform",0.3f);
    }

    void InvokeStartCameraTransform()
    {
        Vector3 aTargetPos = m_CameraDetailsBehindBatsman.m_CameraPosition.Position;
        Vector3 aFirstPosReletiveToSecond = aTargetPos - GameFSM.MainCamera.transform.position;
        float aCurrentY = aTargetPos.y;
        aFirstPosReletiveToSecond.y = 0;
        float aLength = aFirstPosReletiveToSecond.magnitude;
        aLength = aLength * 0.4f;
        aFirstPosReletiveToSecond.Normalize();
        aTargetPos = GameFSM.MainCamera.transform.position + aFirstPosReletiveToSecond * aLength;
        aTargetPos.y = aCurrentY;

        // Setting the parent replaces any earlier parent, such as the holder created in
        // StartCameraRotationAroundObject. ReParent does nothing if the holder or the main camera
        // is missing.
        CObjectBehaviourSingleton<CCameraModuleHandler>.Instance.ReParent();
        m_CameraDetails = CObjectBehaviourSingleton<CCameraModuleHandler>.Instance.GetBattingCameraAsPerBallPosition(m_vecFieldingCollisionPoint);
        float aCurrFOV = GameFSM.MainCamera.fieldOfView;
        float aTargetFOV = float.Parse(m_CameraDetails.m_CameraFOV.m_FOV);
        m_StartLookAtBall = false;
        // All three blends use m_TimeToSwitchToCameraBehindBatsman as their duration (4 seconds by
        // default), so they run side by side and end together.
        StartCoroutine(ChangeFOVToNewFOV(aCurrFOV, aTargetFOV, CCameraSetting.m_TimeToSwitchToCameraBehindBatsman));
        StartCoroutine(RotateToRotation(GameFSM.MainCamera.transform, m_CameraDetails.m_CameraRotation.Rotation, CCameraSetting.m_TimeToSwitchToCameraBehindBatsman));
        StartCoroutine(TransformToNewPosition(GameFSM.MainCamera.transform.position, m_CameraDetails.m_CameraPosition.Position));
    }

    void StartRecursiveCameraTransform()
    {
        int i = 1;
        Vector3 aCurrentPostion = GameFSM.MainCamera.transform.position;
        while(i < m_drawingPoints.Count)
        {
            TransformToNewPosition(aCurrentPostion, m_drawingPoints[i]);
        }
    }

    void SetInitialPositionAndTransform()
    {
    }

    /// <summary>
    /// Vector3.Slerp treats both positions as vectors from the world origin. The camera therefore
    /// swings along an arc around the field centre while its distance from the origin changes
    /// linearly, instead of moving in a straight line. The assignment after the loop snaps it
    /// exactly onto the target.
    /// </summary>
    IEnumerator TransformToNewPosition(Vector3 startPos, Vector3 targetPos)
    {
        float timer = 0;
        while (timer <= CCameraSetting.m_TimeToSwitchToCameraBehindBatsman)
        {
            GameFSM.MainCamera.transform.position = Vector3.Slerp(startPos, targetPos, timer/ CCameraSetting.m_TimeToSwitchToCameraBehindBatsman);
            yield return 0;
            timer = timer + Time.fixedDeltaTime;
        }
        GameFSM.MainCamera.transform.position = targetPos;
    }

    /// <summary>
    /// Blends from the rotation captured before the first step toward the Euler target, then
    /// assigns the target exactly once the timer passes timeToRotate.
    /// </summary>
    IEnumerator RotateToRotation(Transform a_CurrentTransform, Vector3 expectedRotation, float timeToRotate)
    {
        Quaternion fromQuat = a_CurrentTransform.rotation;
        Quaternion toQuat = Quaternion.Euler(expectedRotation);
        float timer = 0;
        while (timer <= timeToRotate)
        {
            a_CurrentTransform.rotation = Quaternion.Slerp(fromQuat, toQuat, timer / timeToRotate);
            yield return 0;
            timer = timer + Time.fixedDeltaTime;
        }
        a_CurrentTransform.rotation = toQuat;
    }

    /// <summary>
    /// Mathf.Lerp clamps its fraction to the range 0 to 1, so each value written stays between the
    /// two fields of view.
    /// </summary>
    IEnumerator ChangeFOVToNewFOV(float a_CurrFOV, float a_ExpectedFOV, float a_Time)
    {
        float timer = 0;
        while (timer <= a_Time)
        {
            GameFSM.MainCamera.fieldOfView = Mathf.Lerp(a_CurrFOV, a_ExpectedFOV, timer / a_Time);
            yield return 0;
            timer = timer + Time.fixedDeltaTime;
        }
    }

    public override void GameUpdate(float a_fDeltaTime)
    {
        base.GameUpdate(a_fDeltaTime);
        // The flag is true from OnEnter until InvokeStartCameraTransform clears it, and OnExit
        // clears it as well.
        if (m_StartLookAtBall)
        {
            GameFSM.MainCamera.transform.LookAt(m_BallRef.position);
        }
    }

    /// <summary>
    /// Target heading faces expectedPos horizontally: pitch and roll of the look rotation are
    /// zeroed, so only yaw is blended, over timeToRotate seconds with Quaternion.Lerp.
    /// </summary>
    IEnumerator RotateToPosition(Transform m_CurrentPosition, Vector3 expectedPos, float timeToRotate)
    {
        Quaternion fromQuat = transform.rotation;
        Vector3 posDifference = expectedPos - m_CurrentPosition.position;
        Vector3 lookVector = Quaternion.LookRotation(posDifference).eulerAngles;
        lookVector.x = 0;
        lookVector.z = 0;
        Quaternion toQuat = Quaternion.Euler(lookVector);
        float timer = 0;
        while (timer < timeToRotate)
        {
            m_CurrentPosition.rotation = Quaternion.Lerp(fromQuat, toQuat, timer / timeToRotate);
            yield return 0;
            timer = timer + Time.deltaTime;
        }
    }

    /// <summary>
    /// Sets up an orbit. The holder is created once and reused, placed at the origin at the
    /// camera's height with no rotation, and becomes the camera's parent. Turning the holder with
    /// RotateToPosition then swings the camera around the field centre toward the batting preset,
    /// while the field of view blends over the same 0.7 seconds.
    /// </summary>
    void StartCameraRotationAroundObject()
    {
        if (m_CameraToRotateAround == null)
        {
            m_CameraToRotateAround = new GameObject("CameraRotationHolder");
        }
        m_CameraToRotateAround.transform.position = new Vector3(0, GameFSM.MainCamera.transform.position.y, 0);
        m_CameraToRotateAround.transform.rotation = Quaternion.identity;
        GameFSM.MainCamera.transform.parent = m_CameraToRotateAround.transform;

        m_CameraDetails = CObjectBehaviourSingleton<CCameraModuleHandler>.Instance.GetBattingCameraAsPerBallPosition(m_vecFieldingCollisionPoint);

        StartCoroutine(RotateToPosition(m_CameraToRotateAround.transform, m_CameraDetails.m_CameraPosition.Position, 0.7f));

        float aCurrFOV = GameFSM.MainCamera.fieldOfView;
        float aTargetFOV = float.Parse(m_CameraDetails.m_CameraFOV.m_FOV);

        StartCoroutine(ChangeFOVToNewFOV(aCurrFOV, aTargetFOV, 0.7f));
    }

    /// <summary>
    /// Cuts straight to the nearest batting preset with no blending.
    /// </summary>
    void SetBattingCamAsPerBallPos()
    {
        m_CameraDetails = CObjectBehaviourSingleton<CCameraModuleHandler>.Instance.GetBattingCameraAsPerBallPosition(m_vecFieldingCollisionPoint);
        m_CameraRef.transform.position = m_CameraDetails.m_CameraPosition.Position;
        m_CameraRef.transform.eulerAngles = m_CameraDetails.m_CameraRotation.Rotation;
        m_CameraRef.fieldOfView = float.Parse(m_CameraDetails.m_CameraFOV.m_FOV);
    }

    LineRenderer lineRenderer;
    /// <summary>
    /// Sets the vertex count to the number of points before writing positions, because SetPosition
    /// indexes must stay below that count.
    /// </summary>
    void SetLinePoints(List<Vector3> drawingPoints)
    {
        lineRenderer.SetVertexCount(drawingPoints.Count);
        for(int i =0;i<drawingPoints.Count;i++)
        {
            lineRenderer.SetPosition(i, drawingPoints[i]);
        }
    }

    /// <summary>
    /// A direction with x exactly zero selects the mirrored animation.
    /// </summary>
    string GetAnimNameBasedOnDirection(Vector3 direction)
    {
        string aReturnString = null;
        if (direction.x >= 0)
        {
            aReturnString = "camera_batsman_wicketkeeper_view_afterhit_mirror";
        }
        else
        {
            aReturnString = "camera_batsman_wicketkeeper_view_afterhit";
        }
        return aReturnString;
    }

    /// <summary>
    /// Clears ball tracking so that GameUpdate on this state does not re-aim the camera until
    /// OnEnter sets the flag again.
    /// </summary>
    public override void OnExit()
    {
        m_StartLookAtBall = false;
        base.OnExit();
    }
}
