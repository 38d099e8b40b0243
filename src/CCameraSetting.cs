/*
 * Tuning values shared by the camera states and CCameraModuleHandler. Apart from the two distance
 * constants, every value is a mutable static, so a change here applies to every reader from then
 * on.
 */
using UnityEngine;

public class CCameraSetting
{

    public const float m_DISTANCE_TO_ACTIVATE_FOLLOW_BALL_CAMERA = 30.0f;
    public const float m_DISTANCE_TO_ACTIVATE_STUMPING_CAMERA = 20.0f;

    public static Vector3 m_UserBowlingOffSet = new Vector3(-0.628f, 1.889f, 4.478f);

    public static Vector3 m_newBowlingCamPos = new Vector3(0, 18.0f, -100.9f);
    public static Vector3 m_newBowlingCamPosSpinner = new Vector3(0, 16.1f, -95.950f);
    public static Vector3 m_newBowlingCamRotation = new Vector3(10.0f, 0.0f, 0.0f);
    public static Vector3 m_newBowlingCamRotationSpinner = new Vector3(9.5f, 0.0f, 0.0f);

    public static Vector3 m_BowlingCamPosOnBallDetached = new Vector3(0, 13.94f, -72.27f);
    public static Vector3 m_BowlingCamRotOnBallDetached = new Vector3(10.23f, 0.0f, 0.0f);
    /// <summary>
    /// Camera.fieldOfView is in degrees, so 4.5 gives a very narrow view.
    /// </summary>
    public static float m_BowlingCamFOVOnBallDetached = 4.5f;

    public static Vector3 m_CameraUserBattingPositionRightHandBatsman = new Vector3(-0.7f, 1.7f, 12.6f);
    public static Vector3 m_CameraUserBattingPositionLeftHandBatsman = new Vector3(1, 1.7f, 12.6f);
    public static Vector3 m_CameraUserBattingRotation = new Vector3(16.5f, -180.0f, -0.4f);

    public static float m_ZToCompare = -24.68f;
    public static float m_newBowlingCamFOV = 4.5f;
    /// <summary>
    /// When true, CCameraAIBallBatHitState aims with a full LookAt at the ball; when false, it pans
    /// by yaw only.
    /// </summary>
    public static bool m_UseNewBowlingCam = true;
    /// <summary>
    /// Radius that CCameraAIBallBatHitState uses for collision points within 65 units of the
    /// origin.
    /// </summary>
    public static float m_InsideCameraDistance = 65;
    // Batting camera
    public static int m_CameraIDBehindBatsman = 16;

    /// <summary>
    /// Duration in seconds of the field of view, rotation and position blends in
    /// CCameraBallBatHitState.
    /// </summary>
    public static float m_TimeToSwitchToCameraBehindBatsman = 4.0f;

    //CAMERAS RELATED FOR FIELDING COMPLEX
    public static int m_StartIndexOfFieldingCameraOutSide = 4;
    /// <summary>
    /// Inclusive ID ranges. For points beyond 65 units, the direction-aware fielding query scans 4
    /// to 11, and otherwise 12 to 19.
    /// </summary>
    public static int m_EndIndexOfFieldingCameraOutSide = 11;

    public static int m_StartIndexOfFieldingCameraInsideSide = 12;
    public static int m_EndIndexOfFieldingCameraInSide = 19;
    /// <summary>
    /// A preset must be strictly farther than this from the ball to be chosen.
    /// </summary>
    public static float m_minDistanceBetweenCamAndBall= 35.0f;
    public static int m_CAMERA_BEHIND_UMPIRE_LEFT_SIDE = 29;
    public static int m_CAMERA_BEHIND_UMPIRE_RIGHT_SIDE = 28;
    public static int m_CAMERA_BEHIND_KEEPER_LEFT_SIDE = 30;
    public static int m_CAMERA_BEHIND_KEEPER_RIGHT_SIDE = 31;
    
    public static int m_CAMERA_FRONT_UMPIRE_LEFT_SIDE = 35;
    public static int m_CAMERA_FRONT_UMPIRE_RIGHT_SIDE = 34;
    public static int m_CAMERA_FRONT_KEEPER_LEFT_SIDE = 33;
    public static int m_CAMERA_FRONT_KEEPER_RIGHT_SIDE = 32;

    //Cameras FOR FOW SHOTS
    public static int m_CAMERA_FOR_BACK_SHOT_OFF = 30;
    /// <summary>
    /// These back-shot IDs reuse 30 to 33, the same values as the keeper cameras above.
    /// </summary>
    public static int m_CAMERA_FOR_BACK_SHOT_LEG = 31;
    public static int m_CAMERA_FOR_BALL_GOING_BACK_RIGHT = 32;
    public static int m_CAMERA_FOR_BALL_GOING_BACK_LEFT = 33;
    //CAMERA FOR SLIP
    public static int m_CAMERA_FOR_SLIP = 36;

    /// <summary>
    /// Inverts the side filter and the looping-camera set in CCameraModuleHandler, and sends a
    /// batting player to the idle state.
    /// </summary>
    public static bool m_SwitchInGameCamera = false;
}
