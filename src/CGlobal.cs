/*
 * Shared definitions used across the game: debug log categories, entitlement and game-result
 * enums, and the static flags of CGameSettings. It also holds small data holders for input
 * thresholds, batting analytics, top spin, leaderboard display, maiden overs and achievement
 * counts. Most classes here are plain public fields with initial values; only a few add a reset or
 * a calculation.
 */
using UnityEngine;


/// <summary>
/// Values run consecutively from 1131 to 1160 in declaration order, so USER1 comes after User10
/// rather than beside USER2; the logging calls pass these as their category argument.
/// </summary>
public enum DebugCategory
{
	ANIMATION	= 1131,
	AVATAR		= 1132,
	CAMERA		= 1133,
	CHAT		= 1134,
	EDITOR		= 1135,
	FILE		= 1136,
	INPUT		= 1137,
	LEVEL		= 1138,
	SAVEGAME	= 1139,
	WALLET		= 1140,
	ALL			= 1141,
	REST		= 1142,
	USER		= 1143,
	Motionmatch	= 1144,
	USER2		= 1145,
	USER3		= 1146,
	USER4		= 1147,
	USER5		= 1148,
	USER6		= 1149,
	USER7		= 1150,
	User8		= 1151,
	User9		= 1152,
	User10		= 1153,
	USER1		= 1154,
	CRITICAL	= 1155,
	EVENTS		= 1156,
	SCENE		= 1157,
	MASTER_LOAD	= 1158,
	ASSET_BUNDLE_LOADER	= 1159,
	OTHER_ASSET_BUNDLE_LOADER	= 1160,
}


/// <summary>
/// Version 1.0.14 Beginning
/// Changes made to add slide thing
/// </summary>
public class CInputThreshold
{
	public bool m_IsInputMinThresholdPassed = false;
	public bool m_IsInputMaxThresholdPassed = false;
	
	public bool m_IsInputMinThresholdPassedUsed = false;
	// Version 1.0.14 Beginning
	
	public void ResetInputThreshold()
	{
		// Clears all three flags, returning the thresholds to their initial state.
		m_IsInputMinThresholdPassed = false;
		m_IsInputMaxThresholdPassed = false;
		
		m_IsInputMinThresholdPassedUsed = false;
	}
}

/// <summary>
/// Version 1.0.14 End
/// </summary>


// Version 1.0.3 Released 

public class CGamePerformanceAnalytics
{
	public int m_InitialRunsForOneWicket;
	
	public int m_TotalScoreWhenLastWicketFalls;
	public int m_RunsFromBatsman;
	
	public int m_TotalBallsPlayed;
	public int m_TotalBallsFaced;
	
	public int m_TotalFoursHit;
	public int m_TotalSixesHit;
	
	public float m_PercentageBallsFaced;
	
	/// <summary>
	/// Zeroes every counter and the ratio so that one object can be reused.
	/// </summary>
	public void Reset()
	{
		m_InitialRunsForOneWicket = 0;
		
		m_TotalScoreWhenLastWicketFalls = 0;
		m_RunsFromBatsman = 0;
		
		m_TotalBallsPlayed = 0;
		m_TotalBallsFaced = 0;
		
		m_TotalFoursHit = 0;
		m_TotalSixesHit = 0;
		
		m_PercentageBallsFaced = 0.0f;
	}
	
	/// <summary>
	/// Stores a ratio from 0 to 1, not a percentage: 12 balls faced out of 30 played gives 0.4.
	/// With no balls played, the float division yields NaN or infinity instead of throwing.
	/// </summary>
	public void CalculatePercentageTotalBallsFaced()
	{
		m_PercentageBallsFaced = (float)m_TotalBallsFaced / (float)m_TotalBallsPlayed;
	}
}

// Version 1.0.3 Released 


public class CTopSpin
{
	public bool m_IsAlreadyChecked = false;
	public bool m_IsTopSpinBall = false;
	public float m_BallGoingSpeed = 0;
	
	public float m_AngleRotationMultiplier = 1.1f;
	public float m_RotationAnglePitch = 5.0f;
	public float m_RotationAngle = 0.25f;
	public float m_RotationAngleBNDMax = 10.0f;
	public float m_RotationAngleBNDMin = 5.0f;
}

public class COnlineLeaderboard
{
	public struct  SMyLeaderBoardProfile
	{
		public int m_iMyRank;
		public int m_iMyRunOuts;
		public int m_iMyDots;
		public int m_iMyFours;
		public int m_iMySixes;
		public float m_fMyScore;
		public float m_fMyAvg;
		public float m_fMySR;
	}
	
	/// <summary>
	/// A struct, so the profile is held by value inside each leaderboard object.
	/// </summary>
	public SMyLeaderBoardProfile m_sMyProfile = new SMyLeaderBoardProfile();
	
	public int m_iDefaultLeaderboard = 2;
	
	/// <summary>
	/// The index fields start at -1, which is distinct from any valid list position.
	/// </summary>
	public int m_iTopRunsIndex = -1;
	public int m_iTopDotsIndex = -1;
	public int m_iTopFoursIndex = -1;
	public int m_iTopSixesIndex = -1;
	public int m_iTopAvgIndex = -1;
	public int m_iTopStrikeRateIndex = -1;
	
	public int m_iMyTopRunsIndex = -1;
	public int m_iMyTopDotsIndex = -1;
	public int m_iMyTopFoursIndex = -1;
	public int m_iMyTopSixesIndex = -1;
	public int m_iMyTopAvgIndex = -1;
	public int m_iMyTopSRIndex = -1;
	
	public string m_strYourScoreMessage = "You have not played any match";
	public string m_strNextMessage = "Next";
	
	/// <summary>
	/// Restores only the two display messages to their initial text; the ranks, the indices and the
	/// profile are left as they are.
	/// </summary>
	public void PrepForLeaderboard()
	{
		m_strYourScoreMessage = "You have not played any match";
		m_strNextMessage = "Next";
	}
}





public class CMaidenOver
{
	/// <summary>
	/// A six-ball over with a run count and a ball counter, both starting at 0.
	/// </summary>
	public int m_iTotalBalls = 6;
	public int m_iTotalRuns  = 0;
	
	public int m_iBallCount = 0;
	
	public string m_strOverMessage = "Maiden Over!";
}

// ANDROID CHANGED CODE BEGINS
// User Entitlement
    public enum USER_ENTITLEMENT_TYPE
    {
        /// <summary>
        /// NA is the first member and so has value 0, the default for an unset field of this type.
        /// </summary>
        USER_ENTITLEMENT_TYPE_NA
        ,USER_ENTITLEMENT_TYPE_ADFREE
        ,USER_ENTITLEMENT_TYPE_ADPROTION
        ,USER_ENTITLEMENT_TYPE_MINIUPGRADE
        ,USER_ENTITLEMENT_TYPE_FULLUPGRADE
        ,USER_ENTITLEMENT_TYPE_PRESTIGE
    }
// ANDROID CHANGED CODE ENDS
public partial class CGameSettings
{
	/// <summary>
	/// WON is 0 and the others follow as 1, 2 and 3, so NONE is the largest value.
	/// </summary>
	public enum EGameResult
	{
		WON	= 0,
		DRAW,
		LOST,
		
		NONE,
	}
	
    public enum EInningsType
    {
        ODD     = 1,		//First, Third, Fifth , Up to 99 odd
		EVEN	= 2,
		
		/// <summary>
		/// TOTAL takes the next value after EVEN, which is 3.
		/// </summary>
		TOTAL,
    }
	
	public enum ELightType
	{
		/// <summary>
		/// The lighting values are 0, 300 and 600, with noon as 0, so noon is also the enum's
		/// default.
		/// </summary>
		COOL_EVENING_SCENE_LIGHT	= 300,
		NOON_SUNNY_DAY_LIGHT		= 0,
		EARLY_MORNING_SCENE_LIGHT	= 600,
	}
	
	public static ELightType g_eSceneLightingType = ELightType.NOON_SUNNY_DAY_LIGHT;

    public static bool NO_BALL = false;
    public static bool WIDE_BALL_OR_LED = false;
    
    public static int g_InningsToPlay = 1;

	
	// Version 1.0.26 Released
	public static bool UnityAdsIsRunning = false;
	public static bool ForceUpdate = false;
	// Version 1.0.26 Released
	
	
	public static bool ComingFromSoftwareUpdate = false;
	public static bool SoftwareUpdated = false;
	public static bool ApplicationStarted = false;
	
	// Version 1.0.15 Beginning
	public static bool RemoveAdsPurchased = false;
	
	public static int m_RemoveAdsPopUpLocation = 0;
	// Remove Ads pop up location
	// 1 : From Shop
	// 2 : From Menus	
	
	public static bool m_CalledFromMainMenu = false;
	
	public static bool ShowBackOption = false;
	// Version 1.0.15 End
	
	public static bool ComingFromMomentumScreenToWorldTourScreen = false;
	
	public static bool wonMatchSoWorldCup = false;


	public static bool m_bShowMatchXDisplay = false;
	public static bool m_bShowMatchXDisplayDelay = false;
	
	public static bool m_bShowCricketFieldRectros = false;
	
	public static bool m_bInGame = true;
	
	public static bool IsQuickMatch = false;
	public static bool NeedShowLeaderboardFromQuickMatch = false;

	public static bool m_CanShowTutorial = false;
	static public bool IsGameInTutorial = false;

	public static int m_MomentumBarTransitionScore = 0;
	
	
	public static bool pushNotificationReceived = false;
	public static bool EarlyMorning = false;

	/// Fast Bowling Variables
	public static bool m_bIsFastBowlingModeAvailable = false;
	public static bool m_bIsFastBowlingMode = false;
	public static int m_iMaxStarsUnlocked = 0;
	
	public static bool m_UseNoThresholdScreenMode = false;
	
	
	// ANDROID CHANGED CODE BEGINS
    // User Entitlement
    public static USER_ENTITLEMENT_TYPE m_eUserEntitlement = USER_ENTITLEMENT_TYPE.USER_ENTITLEMENT_TYPE_NA;

    public static bool IsUserEntitlementResult = false;

// ANDROID CHANGED CODE ENDS
}



/// <summary>
/// Per-player running counters, all starting at 0.
/// </summary>
public class CPlayerAchievementStats
{
	public int m_iTotalSixForPlayer 		= 0;
	public int m_iTotalFourForPlayer 		= 0;
	public int m_iTotalWicketsForPlayer 	= 0;
	public int m_iTotalMatchesOfPlayer 		= 0;
	public int m_iTotalWinningOfPlayer 		= 0;
	public int m_iTotalDotsForPlayer		= 0;
	public int m_iSpellBoundCount 			= 0;
	public int m_ishotPlayed				= 0;
	public int m_isBallFaced				= 0;
}



public class CCompanyLogoSplashPage
{
	public bool CompanyLogoSplashPageLoaded;
}
