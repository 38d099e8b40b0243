/*
 * Keeps the main camera aimed at the ball on each fixed update. Once per entry, it cuts to the
 * nearest fielding preset when the fielding AI's collision point, read in OnEnter, lies more than
 * 30 units from the world origin. ISChangedToFieldingCamera, which OnEnter resets, stops that cut
 * from repeating.
 */
using UnityEngine;

public class CCameraAIBallBatHitState : CCameraState
{
    Transform m_BallRef;
    public bool ISChangedToFieldingCamera = false;
    CCamera m_CameraDetails;
    Camera m_CameraRef;

    public override void Initialize()
    {
        base.Initialize();
        m_stateEvent = StateEvents.CameraAIBallBatHitState;
    }

    Vector3 m_vecFieldingCollisionPoint;

    public override void OnEnter()
    {
        base.OnEnter();
        m_BallRef = CObjectBehaviourSingleton<CBallModuleHandler>.Instance.Ball.transform;
        ISChangedToFieldingCamera = false;
        m_CameraRef = CCameraFSM.Instance.m_CameraRef;
        m_vecFieldingCollisionPoint = CGameFSM.ModuleHandler.GetFieldingAIData().CollisionPoint;
    }

    public override void FixGameUpdate(float a_fDeltaTime)
    {
        base.FixGameUpdate(a_fDeltaTime);
        // This is a yaw-only heading, applied only when m_UseNewBowlingCam is false, so the camera
        // pans without tilting.
        Vector3 aDirection = Quaternion.LookRotation(m_BallRef.transform.position - GameFSM.MainCamera.transform.position).eulerAngles;
        aDirection.x = 0;
        aDirection.z = 0;
        if(CCameraSetting.m_UseNewBowlingCam)
        {
            GameFSM.MainCamera.transform.LookAt(m_BallRef.transform);
        }
        else
        {
            GameFSM.MainCamera.transform.rotation = Quaternion.Euler(aDirection);
        }
        
        if (m_vecFieldingCollisionPoint.magnitude > 30.0f)
        {
            if (!ISChangedToFieldingCamera)
            {
                ChangeToFieldingCamera();
            }
        }
    }

    private void ChangeToFieldingCamera()
    {
        ISChangedToFieldingCamera = true;
        m_CameraDetails = CObjectBehaviourSingleton<CCameraModuleHandler>.Instance.GetFieldingCameraAsPerBallPosition(m_vecFieldingCollisionPoint);
        if(m_vecFieldingCollisionPoint.magnitude>65.0f)
        {
            m_CameraRef.transform.position = m_CameraDetails.m_CameraPosition.Position;
        }
        else
        {
            // Nearer points keep the preset's direction from the origin but pull the camera to
            // m_InsideCameraDistance. For example, a preset at (30, 10, 40) normalizes to about
            // (0.59, 0.20, 0.78) and scales by 65 to (38.2, 12.7, 51.0). It then takes the preset
            // height, giving (38.2, 10, 51.0).
            Vector3 aTempTransform = m_CameraDetails.m_CameraPosition.Position - Vector3.zero;
            aTempTransform.Normalize();
            Vector3 aTempTransform2 = aTempTransform.normalized * CCameraSetting.m_InsideCameraDistance;
            aTempTransform2.y = m_CameraDetails.m_CameraPosition.Position.y;
            m_CameraRef.transform.position = aTempTransform2;
        }
        m_CameraRef.transform.eulerAngles = m_CameraDetails.m_CameraRotation.Rotation;
        // The preset stores the field of view as text, and float.Parse throws if that text is not
        // a number.
        m_CameraRef.fieldOfView = float.Parse(m_CameraDetails.m_CameraFOV.m_FOV);
    }
}
