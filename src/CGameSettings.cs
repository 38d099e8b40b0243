/*
 * Holds the game's shared configuration and the live match and delivery state as static members of
 * a Unity MonoBehaviour partial class, so any script can read or write them without an instance.
 * It defines the enums that classify deliveries, shots, edges, wickets, timing feedback, fielding
 * areas and scenes, next to pitch geometry, physics tuning, resource paths, team name tables, key
 * and joystick bindings, and reward figures. Every mutable static is shared across the whole game,
 * so a value set during one delivery or screen stays until some code resets it. A few helpers do
 * real work: adding and removing a platform suffix, forcing the 16:9 UI asset path and a 720
 * reference height on the scene's UIRoot objects, building an aspect-ratio string from the screen
 * size, and turning a bowling speed into a label.
 */
using UnityEngine;
using System.Collections.Generic;

using System.IO;
using System;
using JsonFx.Json;


#region Enums

public partial class CGameSettings : MonoBehaviour {


    // INAPPVALIDATION
    public const string AndroidAppend = "_Android";
    /// <summary>
    /// Platform suffixes for names. AppendPlatform and RemovePlatform use only AndroidAppend,
    /// whatever platform the game runs on.
    /// </summary>
    public const string IOSAppend = "_IOS";
    public const string WindowsAppend = "_Android";
    public const string OSXAppend = "_Android";

    public static string startTimimg;
    public static string QuickstartTimimg;
    public static string WorldTourStartTimimg;
    public static string WorldCupStartTimimg;
    public static float timeAppPause;
    public static float timeDiff;
    public static float timeSpent;

    public static string playerinningTimimgBatting;
    public static string playerinningTimimgBowling;

    // ANALYTICS PUSH ID TO MATCH DASHBOARD
    public const string new_pro_incent     = "YOUR_PUSH_ID_INCENT";
    public const string new_pro_mainmenu = "YOUR_PUSH_ID_MAINMENU";
    public const string new_pro_qm_batting = "YOUR_PUSH_ID_QM_BATTING";
    public const string new_pro_qm_balling = "YOUR_PUSH_ID_QM_BOWLING";
    public const string new_pro_wt_batting = "YOUR_PUSH_ID_WT_BATTING";
    public const string new_pro_wt_balling = "YOUR_PUSH_ID_WT_BOWLING";
    public const string new_pro_exitgame = "YOUR_PUSH_ID_EXITGAME";


    public const int CURRENT_GAME_VERSION = 4;

    // INAPPVALIDATION
    public const string ADROID_PUBLIC_Key = "YOUR_GOOGLE_PLAY_PUBLIC_KEY";
	// INAPPVALIDATION

    // ELVOFEN ANALYTICS
    public const string ELVOFEN_ANALYTICS_KEY = "YOUR_ANALYTICS_KEY";
    public const string ELVOFEN_ANALYTICS_SECRET = "YOUR_ANALYTICS_SECRET";
    public const string APPLICATION_BUNDLE_IDENTIFIER = "com.example.procricket";
    public const string APPLICATION_VERSION = "1.0";

    public const int NOTIFY_FOR_NO_OF_DAYS = 1;

    /// <summary>
    /// Gold amounts per purchasable pack, rising from 200 for the bag to 16000 for the planet.
    /// </summary>
    public const int GOLD_BAG_QUANTITY = 200;
    public const int GOLD_KIT_QUANTITY = 550;
    public const int GOLD_BOX_QUANTITY = 3000;
    public const int GOLD_STADIUM_QUANTITY = 7000;
    public const int GOLD_PLANET_QUANTITY = 16000;

    public const int NoOfMatchesForWorldCupTry = 2;

    /// <summary>
    /// Copy slot for the edge classification. It starts at None, like m_eEdgeParam, and is kept
    /// separately so the live value can be overwritten and restored later.
    /// </summary>
    public static EdgeType m_eEdgeParamBackup = EdgeType.None;

    public static bool m_bNonStrikerARunCompleted;
    public static bool m_bStrikerARunCompleted;
    public static bool m_bShowTempSettingController = true;

    // STATIC VARIABLES
    private static bool m_IsPlayerBatting = false;
    /// <summary>
    /// With 6 balls per over, the default MaxBallToLoopAGame of 12 comes to two overs.
    /// </summary>
    public static int m_ballsPerOver = 6;
    /// <summary>
    /// Read and changed through the MaxBallToLoopAGame property further down. Other scripts see
    /// only that property.
    /// </summary>
    private static int m_maxBallToLoopAGame = 12;
    /// <summary>
    /// Exposed through PowerPlayOvers. The default is a single over.
    /// </summary>
    private static int m_powerPlayOvers = 1;

    public static bool m_bIsShotHit = false;
    public static string m_ShotInline;
    public static bool IsBallFielded = false;

    /// <summary>
    /// Navigation flags for leaving the result page. They stay set until some screen clears them,
    /// so a stale true value carries over into the next visit.
    /// </summary>
    public static bool ComingFromResultPage;
    public static bool ComingFromResultPageToRankTable;
    public static bool ComingFromResultPageToScoreCard;

    public static bool ComingToResultPageFromStoreOrManageTeam = false;
    public static bool ComingToResultPageFromRankTable = false;
    public static bool ComingToResultPageFromScoreCard = false;
    public static bool ComingToResultPageFromProfilePage = false;
    public static bool NextPressedAfterCompletingFTUE = false;
    public static bool InMainMenuAfterCompletingFTUE = false;
    public static bool SkipFTUEClicked = true;


    /// <summary>
    /// Game modes remembered before the result page hands off to another screen, so the mode can be
    /// restored on return. Each defaults to WorldTour until written.
    /// </summary>
    public static CGameFSM.EGameMode GameModeBeforeGoingToStoreOrManageTeamFromResultPage = CGameFSM.EGameMode.WorldTour;
    public static CGameFSM.EGameMode GameModeBeforeGoingToRankTableFromResultPage = CGameFSM.EGameMode.WorldTour;
    public static CGameFSM.EGameMode GameModeBeforeGoingToScoreCardFromResultPage = CGameFSM.EGameMode.WorldTour;
    public static CGameFSM.EGameMode GameModeBeforeGoingToProfilePageFromResultPage = CGameFSM.EGameMode.WorldTour;

    //ball size
    public static float m_ballRadius = 0.04f;
    public static float m_CameraRadius = 5.0f;
    public const float m_FielderFootDistanceFromFielderCenterPos = 0.17f;
    public static bool m_bBallBodyHit = false;
    public static float m_fShotTiming = 0;
    public static bool someOtherResolution = false;

    public static Vector3 SecondTrajectoryEndPostion = new Vector3(-0.55f , 0.9f , 10.5f);

    private static bool m_BallCanBeHit = false;

    /// <summary>
    /// NORMAL_BALL is 0 and the other ball types use explicit values from 21, so code must compare
    /// against the named members and not depend on a contiguous range.
    /// </summary>
    public enum EBallType
    {
        NORMAL_BALL = 0,
        WIDE_BALL = 21,
        NO_BALL = 22,
        DEAD_BALL = 23,
    }

    #region enums
    /// <summary>
    /// Four innings in order. Because the backing field m_eMatchInning has no initializer,
    /// ECurrentInning reads FirstInning (value 0) until it is set.
    /// </summary>
    public enum EMatchInnings
    {
        FirstInning,
        SecondInning,
        ThirdInning,
        FourthInning,
    }

    /// <summary>
    /// Thin wrappers over the two private wicket fields below. TempWicketType is a second,
    /// independent slot, so setting one does not change the other.
    /// </summary>
    public static EWicketType WicketType { get { return m_EWicketType; } set { m_EWicketType = value; } }
    public static EWicketType TempWicketType { get { return m_ETempWicketType; } set { m_ETempWicketType = value; } }

    // NOT_OUT has value 0 explictelt since not_out does not work in sequence
    public enum EWicketType
    {
        /// <summary>
        /// The dismissal kinds after NOT_OUT run from 21 (CATCH) to 27 (UMPIRE_NOT_OUT).
        /// </summary>
        NOT_OUT = 0,
        CATCH = 21,
        BOWLED = 22,
        STUMPING = 23,
        HIT_WICKET = 24,
        LBW = 25,
        RUNOUT = 26,
        UMPIRE_NOT_OUT = 27,
    }

    /// <summary>
    /// Both wicket slots start at NOT_OUT and keep whatever was last assigned, because nothing in
    /// this class resets them.
    /// </summary>
    private static EWicketType m_EWicketType = EWicketType.NOT_OUT;
    private static EWicketType m_ETempWicketType = EWicketType.NOT_OUT;

    // Quantity in DrsConst may have to be changed if any major shot is added further
    public enum EMajorShot
    {
        None,
        FourHit,
        SixHit,
    }

    /// <summary>
    /// None is the default of m_eEdgeParam and its backup. It is a separate member from NoEdge, so
    /// "not yet classified" and "no edge" can be told apart.
    /// </summary>
    public enum EdgeType
    {
        None,
        NoEdge,
        UpperOrInsideEdge,
        InsideEdge,
        OutsideEdge,
        UpperEdge,
        ElevatedMistimedShot,
    }

    public enum OutTypeForAchievement
    {
        None,
        NoWicket,
        CatchWicket,
        BowledWicket,
        RunoutWicket,
        LBWWicket,
    }

    public static EMajorShot m_EMajorShot = EMajorShot.None;

    public static EBallType m_EBallType = EBallType.NORMAL_BALL;

    public static EdgeType m_eEdgeParam = EdgeType.None;
    public static OutTypeForAchievement m_eOutTypeForAchievement = OutTypeForAchievement.None;
    #endregion

    /// <summary>
    /// Scene values are assigned by hand with gaps (9 and 11 to 14 are unused) and None is -1.
    /// Don't loop over them as a range or assume that value + 1 is the next scene.
    /// </summary>
    public enum EGameScenes
    {
        None = -1,

        SplashScene = 0,
        BaseScene = 1,
        EmptyScene = 2,

        LoadingScene = 3,

        MenuSceneUI = 4,
        GameSceneUI = 5,

        MenuSceneUI_4x3 = 6,
        GameSceneUI_4x3 = 7,

        LoadingScene_4x3 = 8,

        GameScene_00_PartOfGame = 10,

        GameScene_00 = 15,
        GameScene_01 = 16,
        GameScene_02 = 17,
        GameScene_03 = 18,
        GameScene_04 = 19,
    };

    /// <summary>
    /// Timing verdicts ordered from earliest to latest, with Missed last and None as the unset
    /// default.
    /// </summary>
    public enum ETimingFeedback
    {
        None,
        Too_Early,
        Well_Timed_XEarlyQ,
        Early,
        Perfectly_Timed,
        Late,
        Well_Timed_XLateQ,
        Too_Late,
        Missed,
    }

    public enum EInlineFeedback
    {
        None,
        Perfect_Shot_Selection,
        Fair_Shot_Selection,
        Poor_Shot_Selection,
        Bad_Shot_Selection,
        Good_Shot_Selection,
    }

    public enum EIsLuckyFeedback
    {
        None,
        Lucky,
        Unlucky,
    }

    /// <summary>
    /// Hit regions ordered along the ball's path from an early miss to a late miss. None is the
    /// unset default.
    /// </summary>
    public enum EBallHitRegion
    {
        None,
        EarlyMiss,
        TooEarly,
        Early,
        Perfect,
        Late,
        TooLate,
        LateMiss,
    }

    /// <summary>
    /// Backing fields for the four feedback properties below. All of them start at None and keep
    /// their last value until reassigned.
    /// </summary>
    private static ETimingFeedback m_TimingFeedback = ETimingFeedback.None;
    private static EInlineFeedback m_InlineFeedback = EInlineFeedback.None;
    private static EIsLuckyFeedback m_LuckyFeedback = EIsLuckyFeedback.None;
    private static EBallHitRegion m_BallHitRegion = EBallHitRegion.None;

    public static ETimingFeedback TimingFeedback { get { return m_TimingFeedback; } set { m_TimingFeedback = value; } }
    public static EInlineFeedback InlineFeedback { get { return m_InlineFeedback; } set { m_InlineFeedback = value; } }
    public static EIsLuckyFeedback LuckyFeedback { get { return m_LuckyFeedback; } set { m_LuckyFeedback = value; } }
    public static EBallHitRegion BallHitRegion { get { return m_BallHitRegion; } set { m_BallHitRegion = value; } }

    /// <summary>
    /// Always concatenates AndroidAppend, so "Coins" becomes "Coins_Android". A null argument
    /// concatenates as empty and gives "_Android".
    /// </summary>
    public static string AppendPlatform(string a_strObj)
    {
        return a_strObj + CGameSettings.AndroidAppend;
    }

    /// <summary>
    /// Wraps the private m_strUserTeamName, which is null until something assigns it.
    /// </summary>
    public static string UserTeamName { get { return m_strUserTeamName; } set { m_strUserTeamName = value; } }

    public const string ProCricketStoreLink = "http://store.example/game1";
    public const string CricketCardBattleStoreLink = "http://store.example/game2";

    /// <summary>
    /// string.Replace strips every occurrence, not only a trailing one, so "A_Android_Android"
    /// becomes "A". A null argument throws NullReferenceException.
    /// </summary>
    public static string RemovePlatform(string a_strObj)
    {
        return a_strObj.Replace(CGameSettings.AndroidAppend, string.Empty);
    }

    // Static Variables
    public static float m_RotatingCameraFOV = 37.34887f;
    public static float m_StaticCameraBehindBatsmanFOV = 50.0f;
    public static float m_MinBounceRoll = 0.08f;
    public static float m_BounceAt = 88.0f;
    public static float m_FrictionFactor = 0.7f;
    public static float m_StoppingMagnitude = 0.1f;
    public static float m_MaxSpeedParameterForThirdProjectile = 60.0f;
    public static float m_MaxSpeedUPDirectionParameterForThirdProjectile = 50.0f;
    public static float m_FrictionForGroundedShot = 1.2f;
    /// <summary>
    /// Wicket limit for an innings, paired with the ball and over settings above.
    /// </summary>
    public static int m_MaxWickets = 10;
    /// <summary>
    /// The over-the-wicket and round-the-wicket start points share height 1.706487 and depth
    /// -9.292947. They differ only in x: -0.325 against 1.044.
    /// </summary>
    public static Vector3 m_vecOverWicketStart = new Vector3(-0.3250672f, 1.706487f, -9.292947f);
    public static Vector3 m_vecRoundTheWicket = new Vector3(1.043814f, 1.706487f, -9.292947f);

    public static float m_fDistaceToTestForEndPoint = 12.0f;

    /// <summary>
    /// None is the last member, so the default m_eThrowAt is WicketkeeperInHand (value 0), not
    /// None.
    /// </summary>
    public enum EFielderThrowAtEnd
    {
        WicketkeeperInHand,
        StrikerEndDirectHit,
        BowlerEndInHand,
        NonStrikerEndDirectHit,
        None
    }
    public static EFielderThrowAtEnd m_eThrowAt = EFielderThrowAtEnd.WicketkeeperInHand;

    /// <summary>
    /// The keeper's side movement defaults to DoNotMove until a delivery sets it.
    /// </summary>
    public enum EWicketkeeperMovement
    {
        LeftSideMovement,
        RightSideMovement,
        DoNotMove,
    }
    public static EWicketkeeperMovement m_eWKSideMovement = EWicketkeeperMovement.DoNotMove;

    public enum EWKBallHitArea
    {
        FrontRightArea,
        FrontLeftArea,
        BackLeftArea,
        LeftSideArea,
        RightSideArea,
        BackRightArea
    };
    public static EWKBallHitArea m_eWKBallHitArea = EWKBallHitArea.FrontRightArea;

    /// <summary>
    /// Standard Earth gravity pointing down the world y axis. The physics fields around it assume y
    /// is up.
    /// </summary>
    public static Vector3 m_GravityVector = new Vector3(0.0f, -9.81f, 0.0f);

    /// <summary>
    /// The same area enum is used for both ends: m_NonStrikerStumpingBallHitArea and
    /// m_StrikerStumpingBallHitArea both start at FrontArea.
    /// </summary>
    public enum ENonStrikerStumpingBallHitArea
    {
        FrontArea,
        BackArea,
        LeftArea,
        RightArea
    };
    public static ENonStrikerStumpingBallHitArea m_NonStrikerStumpingBallHitArea = ENonStrikerStumpingBallHitArea.FrontArea;
    public static ENonStrikerStumpingBallHitArea m_StrikerStumpingBallHitArea = ENonStrikerStumpingBallHitArea.FrontArea;
    public static bool m_IsFielderAvailableAtNonStrikerEndForStumping = false;
    public static bool m_IsFielderAvailableAtStrikerEndForStumping = false;

    /// <summary>
    /// Records where the batting or bowling order screen was opened from. NONE is the default for
    /// both fields.
    /// </summary>
    public enum EOrderSelectionLocation
    {
        NONE,
        INNING_START,
        FALL_OF_WICKET
    }
    public static EOrderSelectionLocation m_BattingOrderSelection = EOrderSelectionLocation.NONE;
    public static EOrderSelectionLocation m_BowlingOrderSelection = EOrderSelectionLocation.NONE;

    public static float m_BoundaryCheck = 99.0f;
    public static bool m_bStrikerConsecutiveRun;
    public static bool m_bNonStrikerConsecutiveRun;

    public static bool m_bOnWKStumped;
    public static bool m_bBatsmanRunningStarted;
    public static bool m_bCancelTheRunNow;
    public static bool m_bQueueContinuousRun;

    public static bool m_bBallHit;

    /// <summary>
    /// The crease planes sit symmetrically at z = ±8.95, while the crease position vectors below
    /// use ±9.0 and the animation shift uses ±4.120678.
    /// </summary>
    public static float m_NonStrikerCreaseZPos = -8.95f;
    public static float m_StrikerCreaseZPos = 8.95f;

    public static Vector3 m_BStrikerEndAnimationShiftPosition = new Vector3(0.0f, 0.0f, 4.120678f);
    public static Vector3 m_CNonStrikerEndAnimationShiftPosition = new Vector3(0.0f, 0.0f, -4.120678f);

    public static Vector3 m_NonStrikerEndCreasePosition = new Vector3(0.0f, 0.0f, -9.0f);
    public static Vector3 m_StrikerEndCreasePosition = new Vector3(0.0f, 0.0f, 9.0f);

    /// <summary>
    /// Frame rate used to convert animation lengths. At 30 fps, the 0.68549 s run-complete time is
    /// about 20.6 frames and the 2.533 s consecutive-run time about 76 frames.
    /// </summary>
    public const int ANIMATION_FRAME_PER_SECOND = 30;

    public static float m_RunCompleteAnimationTime = 0.68549f;
    public static float m_ConsecutiveRunAnimationTime = 2.533f;

    public static bool m_bIsFreeHit = false;
    public static bool m_IsBallDetached = false;

    public enum EShotType
    {
        Grounded,
        Lofted
    }

    /// <summary>
    /// Shot kind of the current shot, Grounded by default. It is a plain public field, so any
    /// script may overwrite it mid-delivery.
    /// </summary>
    public static EShotType ShotType = EShotType.Grounded;

    // File PAth
    public static string FielderAnimFilePath = "FielderAnimData/XML/FielderAnimData";

    // Batsman
    public static string BatsmanAnimFilePath = "BatsmanData/BatsmanAnimData";
    /// <summary>
    /// Batsman data locations are given without file extensions, relative to the same BatsmanData
    /// folder.
    /// </summary>
    public static string BatsmanRegionFilePath = "BatsmanData/BatsmanRegionData";
    public static string BatsmanPerfectRegionFilePath = "BatsmanData/PerfectRegionData";
    public static string BatsmanDifficultyValueFilePath = "BatsmanData/BatsmanDifficultyValue";
    public static string BatsmanHitRegionFilePath = "BatsmanData/BatsmanHitRegion";
    public static string BatsmanHitAIRegionFilePath = "BatsmanData/BatsmanAIHitRegion";
    public static string BattingAIFilePath = "BatsmanData/BattingAIData";

    // Bowling AI
    public static string BowlingAIFilePath = "BowlingAIData/XML/BowlingAIData";
    public static string BowlingAIPitchFilePath = "BowlingAIData/XML/BowlingAIBallPitchingData";

    public static string ProjectileFilePath = "ProjectileData/XML/ProjectileData";
    public static string BowlingAnimationDataFilePath = "BowlingAnimData/XML/BowlingAnimData";
    public static string BowlingAnimationDataFilePathAI = "BowlingAnimData/XML/BowlingAnimData_AI";

    public static string WicketkeeperAnimDataFilePath = "WicketkeeperAnimData/WicketkeeperAnimData";

    public static string CameraDetailsFileName = "CameraPositions";

    public static bool m_UseBowlerAnimationData = true;

    public static int CurrentFielderId = -1;

    public static int CurrentStadiumID = 1;

    public enum EBattingShotTrajectoryCategory
    {
        None,
        PerfectLofted,
        PerfectGrounded,
        ImperfectLofted,
        ImperfectGrounded,
        OutOutsideEdge,
        OutInsideEdge,
        OutBowled,
        OutUpperEdge,
        OutMistimedEdge,
        MissedShot
    }

    private static EBattingShotTrajectoryCategory m_ShotCategory = EBattingShotTrajectoryCategory.None;

    public static EBattingShotTrajectoryCategory ShotTrajectoryCategory { get { return m_ShotCategory; } set { m_ShotCategory = value; } }

    // Enum Values Assigned for bat and bowl. Dont Change
    public enum eBallPitchingRegion
    {
        /// <summary>
        /// These numeric values are fixed because batting and bowling both depend on them. None
        /// takes the next implicit value, 6.
        /// </summary>
        Full_Toss = 0,
        Yorker = 1,
        Full = 2,
        Good = 3,
        Short = 4,
        Very_Short = 5,
        None
    }

    #endregion
    // 4x3 vs 16x9
    public enum EResolution
    {
        /// <summary>
        /// setUIAssetPath always sets CurrentResolution to Res_16_9, which is also the starting
        /// value.
        /// </summary>
        Res_4_3,
        Res_16_9,
    }
    public static EResolution CurrentResolution = EResolution.Res_16_9;

    public static bool IsMusicToggleOn = false;

    /// <summary>
    /// World cup stage indices run 0 to 3, from group stage to final. The tour and cup indices also
    /// start at 0.
    /// </summary>
    public static int WORLD_TOUR_INDEX = 0;
    public static int WORLD_CUP_INDEX = 0;
    public static int WORLD_CUP_GROUPSTAGE_INDEX = 0;
    public static int WORLD_CUP_QUALIFIER_INDEX = 1;
    public static int WORLD_CUP_SEMIFINAL_INDEX = 2;
    public static int WORLD_CUP_FINAL_INDEX = 3;

    public static int m_MyTeamStrength = 0;
    public static int m_MyTeamStrengthBeforeBoost = 0;
    public static int totalTeamStrength = 0;
    public static int OpptotalTeamStrength = 0;

    public static eBallPitchingRegion CurrentBallPitchingRegion = eBallPitchingRegion.None;
    public static CIGModelPlayer.EBowlerType CurrentBowlerType = CIGModelPlayer.EBowlerType.None;

    public static bool OverComplete = false;

    /// <summary>
    /// Matches the row count of TeamName (14 rows). Changing one without the other puts lookups out
    /// of step.
    /// </summary>
    public static int TOTAL_TEAMS = 14;

    // Columns of TeamName.
    public enum TeamInfoSet
    {
        /// <summary>
        /// Name is 0, the only column of the team tables, so a name is read as TeamName[row,
        /// (int)TeamInfoSet.Name].
        /// </summary>
        Name,
    }

    /// <summary>
    /// The row index is the team index. For example, TeamName[4, 0] is "AUSTRALIA" and TeamName[13,
    /// 0] is "SCOTLAND".
    /// </summary>
    public static readonly string[,] TeamName = new string[,] 
    { 
        { "INDIA" }, 
        { "PAKISTAN" }, 
        { "NEW ZEALAND" }, 
        { "ENGLAND" }, 
        { "AUSTRALIA" }, 
        { "SRI LANKA" }, 
        { "BANGLADESH" }, 
        { "ZIMBABWE" }, 
        { "IRELAND" }, 
        { "SOUTH AFRICA" }, 
        { "WEST INDIES" }, 
        { "AFGHANISTAN" }, 
        { "UAE" }, 
        { "SCOTLAND" }
    };

    public static readonly string[,] TeamFlagName = new string[,]
		{   
        { "india" },
        { "pakistan" },
        { "new-zealand" },
        { "england" },
        { "australia" },
        { "srilanka" },
        { "bangladesh" },
        { "Zimbabwe" },
        { "airland" },
        { "kenia" },
        { "South-Africa" },
        { "West-Indies" }
		};
    /// <summary>
    /// Icon names in the same row order as TeamName. Casing differs between rows ("india" against
    /// "Zimbabwe"), so use the strings exactly as written.
    /// </summary>
    public static readonly string[,] TeamFlagIconName = new string[,]
		{   
        { "india" },
        { "pakistan" },
        { "new-zealand" },
        { "england" },
        { "australia" },
        { "sri_lanka" },
        { "bangladesh" },
        { "Zimbabwe" },
        { "ireland" },
        { "South-Africa" },
        { "West-Indies" },
        { "afghanistan" },
        { "uae" },
        { "scotland" }
		};




    /// <summary>
    /// Another 14-row table in TeamName's row order, with its own casing per entry ("ENGLAND",
    /// "BanglaDesh").
    /// </summary>
    public static readonly string[,] NewTeamFlagName = new string[,]
        {   
        { "India" },
        { "Pakistan" },
        { "NewZealand" },
        { "ENGLAND" },
        { "Australia" },
        { "SriLanka" },
        { "BanglaDesh" },
        { "ZIMBABWE" },
        { "Ireland" },
        { "SouthAfrica" },
        { "WestIndies" },
        { "Afghanistan" },
        { "UAE" },
        { "Scotland" }
		};


    /// <summary>
    /// The four light positions sit at the corners of a square at ±150 on x and z, at height 0.
    /// They pair with the EShadowDirection members below.
    /// </summary>
    public static Vector3 FRONT_LIGHT_POSITION = new Vector3(-150, 0, -150);
    public static Vector3 BACK_LIGHT_POSITION = new Vector3(150, 0, 150);
    public static Vector3 LEFT_LIGHT_POSITION = new Vector3(150, 0, -150);
    public static Vector3 RIGHT_LIGHT_POSITION = new Vector3(-150, 0, 150);

    public static int m_EasyObjective = 13;
    public static int m_MediumObjective = 15;
    public static int m_HardObjective = 16;

    /// <summary>
    /// Member order FRONT, BACK, LEFT, RIGHT follows the order of the four light position fields
    /// above.
    /// </summary>
    public enum EShadowDirection
    {
        FRONT,
        BACK,
        LEFT,
        RIGHT
    }

    public static bool m_bGameForceQuit = false;

    /// <summary>
    /// Wraps a field that is itself public, so writes through either the property or
    /// m_bGameForceQuit change the same value.
    /// </summary>
    public static bool GameForceQuit { get { return m_bGameForceQuit; } set { m_bGameForceQuit = value; } }

    public static bool m_bBoundaryHit = false;

    /// <summary>
    /// ETeams is numbered from None = 0 in its own order, which differs from TeamName rows: AUS is
    /// 2 while AUSTRALIA is row 4. Don't cast between the two.
    /// </summary>
    public enum ETeams
    {
        None,
        IND,
        AUS,
        ENG,
        SL,
        PAK,
        NZ,
        SA,
        KEN,
        ZW
    }

    private static string m_strUserTeamName;

    /// <summary>
    /// Stays empty until setUIAssetPath runs. UIAssetPath below only reads it.
    /// </summary>
    public static string m_UIAssetPath = string.Empty;
    public static string UIAssetPath { get { return m_UIAssetPath; } }

    public static int m_PlayerAllTimeRank = -1;
    public static int m_PlayerWeeklyRank = -1;

    public static bool m_TourCupResultsPanelCheckGenericCondtion = false;

    #region KeyMapping
    /// <summary>
    /// LengthSelect and BowlConfirm are both Space, so one press matches both. Telling them apart
    /// depends on the bowling step the game is in, not on the key.
    /// </summary>
    public static KeyCode GroundShot = KeyCode.Z;
    public static KeyCode LoftShot = KeyCode.X;
    public static KeyCode RunUp = KeyCode.W;
    public static KeyCode RunDown = KeyCode.S;
    public static KeyCode LengthSelect = KeyCode.Space;
    public static KeyCode BowlConfirm = KeyCode.Space;
    public static KeyCode LeftSelection = KeyCode.Q;
    public static KeyCode RightSelection = KeyCode.E;
    public static KeyCode Skip = KeyCode.Escape;


    /// <summary>
    /// JoystickButton0 serves the ground shot, taking a run, length select and bowl confirm, so the
    /// same button means different actions in different phases.
    /// </summary>
    public static KeyCode JoyGroundShot = KeyCode.JoystickButton0;
    public static KeyCode JoyLoftShot = KeyCode.JoystickButton2;


    public static KeyCode JoyTakeRun = KeyCode.JoystickButton0;
    public static KeyCode JoyCancelRun = KeyCode.JoystickButton1;

    public static KeyCode JoyLengthSelect = KeyCode.JoystickButton0;
    public static KeyCode JoyBowlConfirm = KeyCode.JoystickButton0;
    public static KeyCode JoyOverWicketSelection = KeyCode.JoystickButton4;
    public static KeyCode JoyAroundWicketSelection = KeyCode.JoystickButton5;
    public static KeyCode JoySkip = KeyCode.JoystickButton1;
    public static KeyCode JoyEscape = KeyCode.JoystickButton7;


    public static bool m_IsPlayerLoggedOut = false;
    #endregion


    /// <summary>
    /// Lazily creates the list on first access, so it never returns null. Every caller then gets
    /// the same list instance and sees the others' changes.
    /// </summary>
    public static List<CPlayer> PlayersList
    {
        get
        {
            if (m_listOfPlayers == null)
            {
                m_listOfPlayers = new List<CPlayer>();
            }
            return m_listOfPlayers;
        }
    }

    public static CPlayer SelectedPlayer { get { return m_selectedPlayer; } set { m_selectedPlayer = value; } }
    public static int SelectedPlayerIndex { get { return m_selectedPlayerIndex; } set { m_selectedPlayerIndex = value; } }
    public static bool IsPlayerBatting { get { return m_IsPlayerBatting; } set { m_IsPlayerBatting = value; } }
    /// <summary>
    /// Reads FirstInning until set, since the backing field is the enum's zero value.
    /// </summary>
    public static EMatchInnings ECurrentInning { get { return m_eMatchInning; } set { m_eMatchInning = value; } }
    public static int MaxBallToLoopAGame { get { return m_maxBallToLoopAGame; } set { m_maxBallToLoopAGame = value; } }
    public static int PowerPlayOvers { get { return m_powerPlayOvers; } set { m_powerPlayOvers = value; } }
    public static CPlayersData PlayersData { get { return m_playersData; } set { m_playersData = value; } }
    public static int ScoreScored { get { return m_scoreScored; } set { m_scoreScored = value; } }
    public static bool IsFirstBounce { get { return m_bIsFirstBounce; } set { m_bIsFirstBounce = value; } }
    public static bool BallCanBeHit { get { return m_BallCanBeHit; } set { m_BallCanBeHit = value; } }

    // show game pad or key mappings.
    public static bool m_ShowGamePadControls = false;

    private static List<CPlayer> m_listOfPlayers;
    private static CPlayer m_selectedPlayer;
    private static int m_selectedPlayerIndex;
    private static EMatchInnings m_eMatchInning;
    public static bool m_CurrentButtonInUse = false;
    private static CPlayersData m_playersData;
    private static int m_scoreScored;

    public static bool BallAndShotInSameRegion = false;

    #region AI_BATTING
    /// <summary>
    /// With m_TotalFieldSettings at 2, valid values for m_CurrentFieldSettings are 0 and 1.
    /// </summary>
    public static int m_CurrentFieldSettings = 0;//0 = US 1 = UM 
    public static int m_TotalFieldSettings = 2;

    public static bool shouldProfileMask = false;

    public static bool trainCardtimer = false;

    #endregion

    /// <summary>
    /// Backing field for IsFirstBounce, false until a bounce sets it.
    /// </summary>
    private static bool m_bIsFirstBounce = false;

    #region Shot
    public static float DistanceTravelled;

    public static string m_ShotTiming;
    public static float m_ShotAngle;
    public static Vector3 m_vBallStartPos;
    public static Vector3 m_ShotLocalContactPoint;
    public static Vector3 m_ShotWorldContactPoint;
    public static float m_BatsmanAnimationTargetSpeed;
    public static float m_WicketkeeperAnimationTargetSpeed;
    public static float m_TimeForDelivery;
    public static float m_TimeBallDetachedFromBowlerHand;

    public static bool m_bEdgeHitProbability;
    public static bool m_eMissedProbability;

    public static bool m_bWicketkeeperMissTheBall;
    public static int m_iStrikerScoreForRunning;
    public static int m_iNonStrikerScoreForRunning;
    public static int m_iBothBatsmanRunCompletedCounter;
    public static int m_BattingAIRuns;
    public static bool m_bBatsmanCrossOverDone;

    public static bool m_GoingToBeWideBall;

    public static bool m_GotHatRick;

    public static bool m_bShotAnimationPlayed;

    public static int m_CancelRunCounter;
    public static bool IsBowlerSpinner;
    public static bool IsUserInGame;
    #endregion

    public static string LoadingText;
    public static string GenericPopupText;

    /// <summary>
    /// Builds the 16:9 prefab path, forces CurrentResolution to 16:9 and sets manualHeight to 720
    /// on each UIRoot found at call time. UIRoots loaded after the call keep their own height, and
    /// m_UIAssetPath stays empty until this runs.
    /// </summary>
    public static string setUIAssetPath()
    {
        string strUI = "UIPrefabs/Prefabs_16_9/";

        UIRoot[] allobjects = GameObject.FindObjectsOfType<UIRoot>();
        CurrentResolution = EResolution.Res_16_9;
        foreach (UIRoot ui in allobjects)
            ui.manualHeight = 720;

        someOtherResolution = false;
        m_UIAssetPath = strUI;
        return strUI;
    }

    /// <summary>
    /// Ignores the x and y arguments and always reads the current screen size. It then searches for
    /// the smallest whole multiplier that makes the width-to-height ratio a whole number.
    /// </summary>
    public static string GetAspectRatio(int x = 0, int y = 0)
    {
        x = UnityEngine.Screen.width;
        y = UnityEngine.Screen.height;

        var r = (float)x / y;
        int i = 0;

        while (true)
        {
            i++;
            // Stops at the first i where r*i, rounded to two decimals, equals the nearest integer.
            // For 1920x1080, r is about 1.7778 and the loop stops at i = 9 with 16.0. For
            // 1280x800, r is 1.6 and it stops at i = 5 with 8.0.
            if (Math.Round(r * i, 2) == Mathf.RoundToInt(r * i))
                break;
        }

        // The numerator is r*i rounded to two decimals and the denominator is i, so 1920x1080
        // gives "16:9", 1024x768 gives "4:3" and 2340x1080 gives "13:6".
        Vector2 AR = new Vector2((float)Math.Round(r * i, 2), i);

        string Ratio = string.Format("{0}:{1}", AR.x, AR.y);

        return Ratio;
    }

    #region BattingBowlingMultiplayer

    public const float MINI_MAP_RADIUS_16_9 = 115.0f;
    public const float MINI_MAP_RADIUS_4_3 = 170.0f;
    #endregion
    /// <summary>
    /// A cheat speed of 110 falls in GetSpeedText's (100, 110] band and reads as "Fast-Medium".
    /// </summary>
    public static float m_CheatBallSpeed = 110.0f;
    public static float m_CheatBallSpin = 2.0f;

    public static CInventoryItem m_GenericCondtionInventoryCard;
    public static string m_GenericCondtionInfoText;
    public static string m_CondtionHeadingText;
    public static string m_CondtionSubHeadingText;

    public const string LOCALIZATION_APPEND_KEY_FOR_PC = "_PC";
    public static string m_ExpectedGridPosition;


    #region Bowling
    /// <summary>
    /// The speed bands are inclusive at the top: 80 or less is "Slow", 110 is "Fast-Medium" but
    /// 110.1 is "Fast", and anything above 150 is "Super Express". NaN fails every comparison and
    /// also lands on "Super Express".
    /// </summary>
    public static string GetSpeedText(float a_Speed)
    {
        string strSpeedText = string.Empty;
        if (a_Speed <= 80)
        {
            strSpeedText = "Slow";
        }
        else if (a_Speed <= 90 && a_Speed > 80)
        {
            strSpeedText = "Medium Pace";
        }
        else if (a_Speed <= 100 && a_Speed > 90)
        {
            strSpeedText = "Medium-Fast";
        }
        else if (a_Speed <= 110 && a_Speed > 100)
        {
            strSpeedText = "Fast-Medium";
        }
        else if (a_Speed <= 130 && a_Speed > 110)
        {
            strSpeedText = "Fast";
        }
        else if (a_Speed <= 140 && a_Speed > 130)
        {
            strSpeedText = "Super-Fast";
        }
        else if (a_Speed <= 150 && a_Speed > 140)
        {
            strSpeedText = "Express";
        }
        else
        {
            strSpeedText = "Super Express";
        }

        return strSpeedText;
    }

    public const string SUPPORT_EMAIL_ID = "support@game-help.example";
    #endregion

    public static Vector3 m_CheatBouncePosition = new Vector3(0.0f, 0.0f, 10.0f);

    public static bool m_SetCheatForBowlingToBowlSpecificPosition = false;

    public static bool isBowlingProjectileUpdating = false;

    //Fightgin Gerneric Card Service Implemenation
    public static bool m_bIsBattingCoachBuffOn = false;
    public static bool m_bIsBowlingCoachBuffOn = false;

    public static bool bMatchEnded = false;

    public static bool isDailyBonusFromMainMenu = false;
    public static bool isSuperStarOfTheDayValues = false;
    public static bool isSuperStarOfTheDay = false;
    public static bool isDailyBonusGridLoaded = false;
    public static bool DailyBonusGridOnce = false;

    public static bool isSalePopupLoaded = false;
    public static bool salesPopUpOnce = false;

    public static bool isAnyLeagueRunning = false;
    public static bool isAnyLeagueRewardPending = false;

    /// <summary>
    /// Multiplayer matches use 3 overs, and leaderboard screens show up to 20 records, or 5 for
    /// challengers.
    /// </summary>
    public static int MultiplayerMaxOvers = 3;
    public static int MultiplayerInitialScore = 500;
    public static int LeaderboardMaxRecordToShow = 20;
    public static int LeaderboardChallangersMaxRecordToShow = 5;

    /// <summary>
    /// Reward amounts fall from 10000 for the winner through 7500 and 5000 to 2000 and 750 for the
    /// percentage tiers.
    /// </summary>
    public static int REWARD_PRICE_WINNER = 10000;
    public static int REWARD_PRICE_RUNNER_UP = 7500;
    public static int REWARD_PRICE_3_TO_10 = 5000;
    public static int REWARD_PRICE_TOP_20_PERCENT = 2000;
    public static int REWARD_PRICE_TOP_50_PERCENT = 750;

    public static int TIME_TO_NOT_ACCESS_LEAGUE = 30;

    public static bool IS_SHOW_MULTIPLAYER_CARD = true;



}
