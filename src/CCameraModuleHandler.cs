/*
 * Owns the camera state machine and the camera presets loaded from the settings file, and answers
 * which preset to use for a ball position. OnStart initializes the FSM and loads the presets. The
 * setup coroutines load and instantiate the camera prefab exposed as CameraAnimHolder, and every
 * game and fixed update is forwarded to the FSM. In the second innings, OnStart and both setup
 * coroutines return early, so none of this happens there. The nearest-preset queries compare
 * distances on the ground plane only and read presets by numeric ID.
 */
using System.Collections.Generic;
using UnityEngine;

public class CCameraModuleHandler : CObjectBehaviourSingleton<CCameraModuleHandler>
{

    public CCameraFSM m_CameraFSM;

    public GameObject m_CameraHolder;
    GameObject m_CameraPrefab;
    CCameraPositionsData m_cameraData;

    /// <summary>
    /// Returns the instantiated camera prefab, or null before setup completes and after
    /// DestroyAvatar.
    /// </summary>
    public GameObject CameraAnimHolder
    {
        get
        {
            return m_CameraPrefab;
        }
    }
    public string m_fileName = "camera";
    protected override void OnStart()
    {
        base.OnStart();
        if (CGameSettings.ECurrentInning == CGameSettings.EMatchInnings.SecondInning)
        {
            return;
        }
        m_CameraFSM.Init();
        LoadCameraDataFromXML();
    }

    public override System.Collections.IEnumerator SetupAvatar()
    {
        if (CGameSettings.ECurrentInning == CGameSettings.EMatchInnings.SecondInning)
        {
            yield break;
        }
        base.SetupAvatar();
        // Loads Prefabs/camera from Resources with the default file name, and the coroutine waits
        // until the asynchronous load completes.
        ResourceRequest aRequest = Resources.LoadAsync("Prefabs/" + m_fileName);
        yield return aRequest;
        m_CameraPrefab = (GameObject)Instantiate(aRequest.asset);
    }

    public override System.Collections.IEnumerator SetupAvatarForNets()
    {
        if (CGameSettings.ECurrentInning == CGameSettings.EMatchInnings.SecondInning)
        {
            yield break;
        }
        base.SetupAvatarForNets();
        ResourceRequest aRequest = Resources.LoadAsync("Prefabs/" + m_fileName);
        yield return aRequest;
        m_CameraPrefab = (GameObject)Instantiate(aRequest.asset);
    }

    public override void DestroyAvatar()
    {
        base.DestroyAvatar();
        // Clearing the reference makes CameraAnimHolder return null instead of a destroyed object.
        Destroy(m_CameraPrefab);
        m_CameraPrefab = null;
    }

    protected override void OnGameUpdate(float a_fDeltaTime)
    {
        base.OnGameUpdate(a_fDeltaTime);
        m_CameraFSM.GameUpdate(a_fDeltaTime);
    }

    protected override void OnFixGameUpdate(float a_fDeltaTime)
    {
        base.OnFixGameUpdate(a_fDeltaTime);
        m_CameraFSM.FixGameUpdate(a_fDeltaTime);
    }

    protected override void OnStop()
    {
        base.OnStop();
    }

    /// <summary>
    /// Batting with m_SwitchInGameCamera on and not batting both go to the idle state. Only batting
    /// with the switch off uses the user-batting state.
    /// </summary>
    public void SetCamera()
    {
        if (CGameSettings.IsPlayerBatting)
        {
            if (CCameraSetting.m_SwitchInGameCamera)
            {
                CObjectBehaviourSingleton<CCameraModuleHandler>.Instance.ChangeStateTo(CCameraState.StateEvents.CameraIdleState);
            }
            else
            {
                CObjectBehaviourSingleton<CCameraModuleHandler>.Instance.ChangeStateTo(CCameraState.StateEvents.CameraUserBattingState);
            }
        }
        else
        {
            CObjectBehaviourSingleton<CCameraModuleHandler>.Instance.ChangeStateTo(CCameraState.StateEvents.CameraIdleState);
        }
    }

    public void CameraBallBatHit(CCameraBallHitData a_oBallHitData)
    {
        // Only in the batting case does the FSM receive the hit data; otherwise the state changes
        // without it.
        if (CGameSettings.IsPlayerBatting)
        {
            m_CameraFSM.CameraBallBatHit(a_oBallHitData, CCameraState.StateEvents.CameraStaticBallBatHitState);
        }
        else
        {
            m_CameraFSM.ChangeStateTo(CCameraState.StateEvents.CameraStaticBallBatHitState);
        }
    }

    internal void ChangeStateTo(CCameraState.StateEvents a_StateEvents)
    {
        m_CameraFSM.ChangeStateTo(a_StateEvents);
    }

    internal void ReParent()
    {
        // Does nothing unless the game FSM, its main camera and m_CameraHolder all exist.
        if (CGameFSM.Instance != null && CGameFSM.Instance.MainCamera != null && m_CameraHolder != null)
        {
            CGameFSM.Instance.MainCamera.transform.parent = m_CameraHolder.transform;
        }
    }

    public void SetCameraForUmpire()
    {
        ReParent();
        ChangeStateTo(CCameraState.StateEvents.CameraUmpireState);
    }

    internal void LoadCameraDataFromXML()
    {
        // The preset queries below dereference m_cameraData, so this load must have run before any
        // of them.
        m_cameraData = CCameraPositionsData.Load(CGameSettings.CameraDetailsFileName);
    }

    /// <summary>
    /// Scans preset IDs 4 to 11 inclusive. The first ID sets the starting best distance, and a
    /// later preset replaces it only when strictly closer, so ties keep the lower ID. For example,
    /// a ball at (0, 5, 50) against presets at (0, 9, 80) and (60, 9, 0) gives distances of 30 and
    /// about 78.1, so the first preset wins.
    /// </summary>
    internal CCamera GetFieldingCameraAsPerBallPosition(Vector3 a_BallPos)
    {
        float aClosestDistance= 0;
        CCamera aCloseCamera = null;
        //iterate and find out the closest camera
        for (int i = 4; i <= 11; i++)
        {
            CCamera m_CameraDetails = m_cameraData.GetCameraPositionByID(i);
            Vector3 aCameraPos = m_CameraDetails.m_CameraPosition.Position;
            aCameraPos.y = 0.0f;
            // Heights are zeroed on both points; a_BallPos is a struct passed by value, so the
            // caller's vector is unchanged.
            a_BallPos.y = 0.0f;
            Vector3 aDistance = aCameraPos - a_BallPos;
            float aMagnitude = aDistance.magnitude;
            if (i == 4)
            {
                aClosestDistance = aMagnitude;
                aCloseCamera = m_CameraDetails;
            }
            else if (aMagnitude < aClosestDistance)
            {
                aClosestDistance = aMagnitude;
                aCloseCamera = m_CameraDetails;
            }

        }
        return aCloseCamera;
    }

    internal CCamera GetBattingCameraAsPerBallPosition(Vector3 a_BallPos)
    {
        float aClosestDistance= 0;
        CCamera aCloseCamera = null;
        //iterate and find out the closest camera
        float calY = a_BallPos.y;
        // Reflects the ball through the origin in x and z, so the chosen preset sits on the
        // opposite side of the ground from the ball. For example, a ball at (20, 3, -40) is
        // compared as (-20, 3, 40).
        a_BallPos *= -1;
        a_BallPos.y = calY;
        // Covers IDs 12 to 19 inclusive, with the same rule as the fielding query: the first ID
        // sets the starting best, and only strictly closer presets replace it.
        for (int i = 12; i <=19; i++)
        {
            CCamera m_CameraDetails = m_cameraData.GetCameraPositionByID(i);
            Vector3 aCameraPos = m_CameraDetails.m_CameraPosition.Position;
            aCameraPos.y = 0.0f;
            a_BallPos.y = 0.0f;
            Vector3 aDistance = aCameraPos - a_BallPos;
            float aMagnitude = aDistance.magnitude;
            if (i == 12)
            {
                aClosestDistance = aMagnitude;
                aCloseCamera = m_CameraDetails;
            }
            else if (aMagnitude < aClosestDistance)
            {
                aClosestDistance = aMagnitude;
                aCloseCamera = m_CameraDetails;
            }

        }
        return aCloseCamera;
    }

    /// <summary>
    /// Picks a fielding preset in three steps. It uses the outside ID range when the collision
    /// point is more than 65 units from the origin and the inside range otherwise. It keeps only
    /// presets on the wanted side, then takes the nearest one farther than
    /// m_minDistanceBetweenCamAndBall. It returns null when no preset passes both filters.
    /// </summary>
    internal CCamera GetFieldingCameraAsPerBallPositionAndDirectionNew(Vector3 a_CollisionPoint, bool a_ISCameraRotatedRight)
    {
        float aClosestDistance = 0;
        CCamera aCloseCamera = null;
        // Serves as a scratch object, posed as each preset in turn so IsCameraOnRightSide can work
        // in that preset's local space. Destroy removes it at the end of the frame.
        GameObject aTestTransform = new GameObject();
        List<CCamera> aFinalCameraList = new List<CCamera>();
        //iterate and find out the closest camera
        bool aIsInitial = true;
        int aStartIndex = 0, aEndIndex = 0;
        if(a_CollisionPoint.magnitude>65.0f)
        {
            aStartIndex = CCameraSetting.m_StartIndexOfFieldingCameraOutSide;
            aEndIndex = CCameraSetting.m_EndIndexOfFieldingCameraOutSide;
        }
        else
        {
            aStartIndex = CCameraSetting.m_StartIndexOfFieldingCameraInsideSide;
            aEndIndex = CCameraSetting.m_EndIndexOfFieldingCameraInSide;
        }
        for (int i = aStartIndex; i <= aEndIndex; i++)
        {
            CCamera m_CameraDetails = m_cameraData.GetCameraPositionByID(i);
            Vector3 aCameraPos = m_CameraDetails.m_CameraPosition.Position;
            aTestTransform.transform.position = aCameraPos;
            aTestTransform.transform.eulerAngles = m_CameraDetails.m_CameraRotation.Rotation;

            // The four branches reduce to one rule: a preset is kept when IsCameraOnRightSide
            // returns true exactly when a_ISCameraRotatedRight and m_SwitchInGameCamera differ.
            // For example, rotated right with the switch off keeps presets that see the ball on
            // their right.
            if(a_ISCameraRotatedRight)
            {
                if(CCameraSetting.m_SwitchInGameCamera)
                {
                    if(!IsCameraOnRightSide(aTestTransform.transform, a_CollisionPoint))
                    {
                        aFinalCameraList.Add(m_CameraDetails);
                    }
                }
                else
                {
                    if(IsCameraOnRightSide(aTestTransform.transform, a_CollisionPoint))
                    {
                        aFinalCameraList.Add(m_CameraDetails);
                    }
                }
            }
            else
            {
                if(CCameraSetting.m_SwitchInGameCamera)
                {
                    if(IsCameraOnRightSide(aTestTransform.transform, a_CollisionPoint))
                    {
                        aFinalCameraList.Add(m_CameraDetails);
                    }
                }
                else
                {
                    if(!IsCameraOnRightSide(aTestTransform.transform, a_CollisionPoint))
                    {
                        aFinalCameraList.Add(m_CameraDetails);
                    }
                }
            }
        }
        foreach(CCamera a_CamDetails in aFinalCameraList)
        {
            Vector3 aCameraPos = a_CamDetails.m_CameraPosition.Position;
            aCameraPos.y = 0.0f;
            a_CollisionPoint.y = 0.0f;
            Vector3 aDistance = aCameraPos - a_CollisionPoint;
            float aMagnitude = aDistance.magnitude;
            // Presets at or within the minimum distance (35 by default) are skipped. aIsInitial
            // lets the first preset that passes set the starting best, so a null result means no
            // preset passed.
            if(aMagnitude>CCameraSetting.m_minDistanceBetweenCamAndBall)
            {
                if (aIsInitial)
                {
                    aClosestDistance = aMagnitude;
                    aCloseCamera = a_CamDetails;
                    aIsInitial= false;
                }
                else if (aMagnitude < aClosestDistance)
                {
                    aClosestDistance = aMagnitude;
                    aCloseCamera = a_CamDetails;
                }
            }

        }
        Destroy(aTestTransform);
        return aCloseCamera;
    }

    /// <summary>
    /// Converts the point into the camera's local space, where a negative x means the point is left
    /// of the camera's view. An x of exactly zero counts as right.
    /// </summary>
    bool IsCameraOnRightSide(Transform a_CameraTransform, Vector3 a_ObjectToCompare)
    {
        Vector3 aInitialCollisionPos = a_ObjectToCompare;
        if(a_CameraTransform.InverseTransformPoint(aInitialCollisionPos).x<0)
        {
            return false;
        }
        return true;
    }

    internal CCamera GetCameraExactBehindBatsmanPosition()
    {
        // Returns ID 16 by default, which lies inside the 12 to 19 batting range.
        return m_cameraData.GetCameraPositionByID(CCameraSetting.m_CameraIDBehindBatsman);
    }

    /// <summary>
    /// Chooses one of eight fixed presets. The switch flag picks the set and the rotation side
    /// picks left or right. A direct hit at the striker end, or no throw, picks the keeper camera,
    /// and any other throw target picks the umpire camera. For example, switch off, rotated right
    /// and no throw give ID 31.
    /// </summary>
    internal CCamera GetLoopingCamera(bool a_ISCameraRotatedRight)
    {
        if(!CCameraSetting.m_SwitchInGameCamera)
        {
            if(a_ISCameraRotatedRight)
            {
                if (CGameSettings.m_eThrowAt == CGameSettings.EFielderThrowAtEnd.StrikerEndDirectHit||CGameSettings.m_eThrowAt == CGameSettings.EFielderThrowAtEnd.None)
                {
                    return m_cameraData.GetCameraPositionByID(CCameraSetting.m_CAMERA_BEHIND_KEEPER_RIGHT_SIDE);
                }
                else
                {
                    return m_cameraData.GetCameraPositionByID(CCameraSetting.m_CAMERA_FRONT_UMPIRE_RIGHT_SIDE);
                }
            }
            else
            {
                if(CGameSettings.m_eThrowAt == CGameSettings.EFielderThrowAtEnd.StrikerEndDirectHit||CGameSettings.m_eThrowAt == CGameSettings.EFielderThrowAtEnd.None)
                {
                    return m_cameraData.GetCameraPositionByID(CCameraSetting.m_CAMERA_BEHIND_KEEPER_LEFT_SIDE);
                }
                else
                {
                    return m_cameraData.GetCameraPositionByID(CCameraSetting.m_CAMERA_FRONT_UMPIRE_LEFT_SIDE);
                }
            }
        }
        else
        {
            if(a_ISCameraRotatedRight)
            {
                if (CGameSettings.m_eThrowAt == CGameSettings.EFielderThrowAtEnd.StrikerEndDirectHit||CGameSettings.m_eThrowAt == CGameSettings.EFielderThrowAtEnd.None)
                {
                    return m_cameraData.GetCameraPositionByID(CCameraSetting.m_CAMERA_FRONT_KEEPER_RIGHT_SIDE);
                }
                else
                {
                    return m_cameraData.GetCameraPositionByID(CCameraSetting.m_CAMERA_BEHIND_UMPIRE_RIGHT_SIDE);
                }
            }
            else
            {
                if(CGameSettings.m_eThrowAt == CGameSettings.EFielderThrowAtEnd.StrikerEndDirectHit||CGameSettings.m_eThrowAt == CGameSettings.EFielderThrowAtEnd.None)
                {
                    return m_cameraData.GetCameraPositionByID(CCameraSetting.m_CAMERA_FRONT_KEEPER_LEFT_SIDE);
                }
                else
                {
                    return m_cameraData.GetCameraPositionByID(CCameraSetting.m_CAMERA_BEHIND_UMPIRE_LEFT_SIDE);
                }
            }
        }
    }

    internal CCamera GetSlipCamera()
    {
        // Returns ID 36 by default.
        return m_cameraData.GetCameraPositionByID(CCameraSetting.m_CAMERA_FOR_SLIP);
    }
}
