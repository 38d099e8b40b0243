/*
 * Holds shared fielding tuning values and flags as static members that the fielding states read
 * and write directly. For example, the catching state subtracts m_UniformPickAnimationTime from
 * the collision time, and m_ISSecondNearestFielderRunning is set by the bounce-ball state and
 * cleared by the catching state. The class derives from MonoBehaviour but declares no instance
 * members.
 */
using UnityEngine;
public class CFieldingSetting : MonoBehaviour
{
	/// <summary>
	/// These flags are static, so a value set at runtime stays until code resets it, including
	/// across scene loads.
	/// </summary>
	public static bool useGroundShotOutsideCircleLegSide = false; 
	public static bool useGroundShotOutsideCircleOffSide = false;
	public static bool useGroundShotFollowBall = false;
	public static bool useUnderArmThrowBall = false;
	public static bool useBouncedBall = false;
	public static bool UseOnceForRunCatch = false;
	public static bool UseOnceForSleepCatch = false;
	public static bool UseOnceForSkidding = false;
	public static bool UseOnceForjumpcatch = false;
	public static bool UseOnceForFieldingCheat= false;
	public static bool UseOnceForMenualShotDataEnterTest = false;
	public static bool UseOnceForFourSix = false;
	public static bool UseOnceForRunSpeedTest = false;
	public static bool UseOnceForBowlerFielding = false;
	public static bool UseOnceForCatchbug = false;
	public static bool UseOnceForjumpcatchBug = false;

    public static float m_AvgTransformInAnimation = 1.5f;
    public static float m_MaxTransformInSkid = 3.358f;
    public static float m_TransformInCatch = 0.00f;
    /// <summary>
    /// The catching state delays a straight-in-hand catch by collision time minus this value,
    /// clamped at zero.
    /// </summary>
    public static float m_UniformPickAnimationTime = 0.5f;
    public static float m_MaxHeightInBounceBall = 0.8f;
    public static float m_HeightCutOffForBall = 0.3f;
    public static float m_MinHeightInCatch = 0.888f;
    public static float m_MaxHeightInCatch = 1.6f;
	public static float m_maxHeightInJumpCatch = 2.638f;
    public static float m_bounceCutOff = 0.1f;
    public static float m_BallMagnitudeForBounce = 70.0f;
    public static float m_TimeForJumpcatch = 0.46666667f;
    public static float m_JumpCatchDistanceFromRoot = 0.5f;
    public static float m_maxAngleToCompareInjumpCatch = 137;
    public static float m_PickFrontAnimTime = 0.5f;
    public static float m_AICalculationTime = 0.0f;
    /// <summary>
    /// Set when a second fielder is sent running after a bounced ball. The catching state clears it
    /// and slows that fielder down.
    /// </summary>
    public static bool m_ISSecondNearestFielderRunning = false;
	public static bool m_ISMisCatchBallFielded = false;
	public static Vector3 m_StartPosVector = Vector3.zero;
	public static float m_TransformInSlowDown = 6.0f;
	/// <summary>
	/// The const values are fixed when compiled, whereas the static floats here can be changed
	/// while the game runs.
	/// </summary>
	public const  float m_InnerCircleRadius = 27f;
	public const  float m_UnderarmThrowMaxDistance = 15f;
	public const float m_FIELDER_RUN_ANIMATION_MIN_SPEED = 1.0f;
	public const float m_FIELDER_RUN_ANIMATION_MAX_SPEED = 1.3f;
    public const float m_FielderCasualCatchAnimationTime = 1.3f;
	public const float m_ResetTimeForFielderUnderarmToIdleState = 1.5f;
	public const float m_MinimumHeightToStartBallTrail = 5.0f;
	public const float m_MaximumDistanceForSkid = 90f;
	public static float m_SpeedPercentageForSecondFielder = 0.9f;
	public static float m_TimeBufferForSkid = 0.8f;
	/// <summary>
	/// Static initializers run once, when the class is first used, and read the stump positions at
	/// that moment. The stumps singleton must exist by then, and later stump moves are not picked
	/// up.
	/// </summary>
	public static Vector3 m_FielderNonStrikerEndStumpingPosition = CObjectBehaviourSingleton<CStumpsModuleHandler>.Instance.NonStrikerStumps.transform.position;
	/// <summary>
	/// Each stumping position starts at its own end's stumps.
	/// </summary>
	public static Vector3 m_FielderStrikerEndStumpingPosition = CObjectBehaviourSingleton<CStumpsModuleHandler>.Instance.StrikerStumps.transform.position;
	public static bool m_IsFieldingAiCalculationDone = false;
}
