/*
 * Turns animator state and parameter name strings into integer ids with Animator.StringToHash,
 * once, in the constructor, and keeps them in public int fields grouped under the BT, WK, FL, BL,
 * UM and ST prefixes. Each assignment stands alone, so their order does not matter, and two
 * instances hold the same values because the hash depends only on the string. Callers read these
 * fields to compare against state hashes or to address animator parameters and states by id, so no
 * string is hashed on each call. The fields are public and writable, so a caller that assigns one
 * changes what every later reader of that instance sees.
 */
using UnityEngine;

/// <summary>
/// Holds no reference to any Animator. One instance serves any animator whose controller uses these
/// exact names, because the ids come only from the strings.
/// </summary>
public class CHashId
{


	/// <summary>
	/// All hashing happens here, so each new instance repeats one StringToHash call per assignment
	/// below. Creating one instance and sharing it avoids repeating that work.
	/// </summary>
	public CHashId()
	{
		BT_StateStart = Animator.StringToHash("Base Layer.Start");
		BT_StateAlert = Animator.StringToHash("Base Layer.Alert");
		BT_StateEntry = Animator.StringToHash("Entry");
		BT_StateExit = Animator.StringToHash("Exit");
		BT_StateGameEntry = Animator.StringToHash("GameEntry");

		BT_NSStateStart = Animator.StringToHash("NS Base Layer.Start");


		// Each id is built from the exact string, case included. A name that differs by one
		// character from the controller's name gives an unrelated id. That id never matches
		// anything, and nothing here reports an error.
		BT_bIdle = Animator.StringToHash("BT_bIdle");
		BT_bTransitionFromIdleToAlert = Animator.StringToHash("BT_bTransitionFromIdleToAlert");

		BT_BlendTreeWeight = Animator.StringToHash("BT_BlendTreeWeight");
		BT_bGround_H3_CoverDriveBlending = Animator.StringToHash("BT_bGround_H3_CoverDriveBlending");
		BT_bGround_H3_StraightDriveBlending = Animator.StringToHash("BT_bGround_H3_StraightDriveBlending");
		BT_bGround_H3_OnDriveBlending = Animator.StringToHash("BT_bGround_H3_OnDriveBlending");
		BT_bGround_H3_FrontfootFlickBlending = Animator.StringToHash("BT_bGround_H3_FrontfootFlickBlending");
		BT_bGround_H3_OnKneeSquareCutBlending = Animator.StringToHash("BT_bGround_H3_OnKneeSquareCutBlending");
		BT_bGround_H3_ThirdManBlending = Animator.StringToHash("BT_bGround_H3_ThirdManBlending");
		BT_bGround_H3_LegGlanceBlending = Animator.StringToHash("BT_bGround_H3_LegGlanceBlending");
		BT_bGround_H3_SweepShotBlending = Animator.StringToHash("BT_bGround_H3_SweepShotBlending");

		// Within the H2 Ground set, some strings end in "Blending" and others in "_Ground". Each
		// id still matches only the exact spelling used here.
		BT_bGround_H2_BackFoot_CoverDrive_Ground = Animator.StringToHash("BT_bGround_H2_BackFoot_CoverDrive_Ground");
		BT_bGround_H2_BackfootStraightDriveBlending = Animator.StringToHash("BT_bGround_H2_BackfootStraightDriveBlending");
		BT_bGround_H2_LateCutBlending = Animator.StringToHash("BT_bGround_H2_LateCutBlending");
		BT_bGround_H2_BackfootLegGlanceBlending = Animator.StringToHash("BT_bGround_H2_BackfootLegGlanceBlending");
		BT_bGround_H2_Vintage_SquareDrive_Ground = Animator.StringToHash("BT_bGround_H2_Vintage_SquareDrive_Ground");
		BT_bGround_H2_BackFoot_Pull_Ground = Animator.StringToHash("BT_bGround_H2_BackFoot_Pull_Ground");
		BT_bGround_H2_BackFoot_OnDrive_Ground = Animator.StringToHash("BT_bGround_H2_BackFoot_OnDrive_Ground");
		BT_bGround_H1_FrontfootStraightDriveBlending = Animator.StringToHash("BT_bGround_H1_FrontfootStraightDriveBlending");
		BT_bGround_H1_BackfootStraightCoverDriveBlending = Animator.StringToHash("BT_bGround_H1_BackfootStraightCoverDriveBlending");
		BT_bGround_H1_FrontfootStraightSquareCutBlending = Animator.StringToHash("BT_bGround_H1_FrontfootStraightSquareCutBlending");
		BT_bGround_H1_UpperCutBlending = Animator.StringToHash("BT_bGround_H1_UpperCutBlending");
		BT_bGround_H1_FrontfootPullBlending = Animator.StringToHash("BT_bGround_H1_FrontfootPullBlending");
		BT_bGround_H1_BackfootPullBlending = Animator.StringToHash("BT_bGround_H1_BackfootPullBlending");

		// The Loft ids use the same H3, H2 and H1 grouping as the Ground ids above, but with
		// different strings. A Ground field and a Loft field with the same shot word hold
		// different ids.
		BT_bLoft_H3_ThirdMan = Animator.StringToHash("BT_bLoft_H3_ThirdMan");
		BT_bLoft_H3_LegGlance = Animator.StringToHash("BT_bLoft_H3_LegGlance");
		BT_bLoft_H3_Sweep_Loft = Animator.StringToHash("BT_bLoft_H3_Sweep_Loft");
		BT_bLoft_H3_CoverShot_Loft = Animator.StringToHash("BT_bLoft_H3_CoverShot_Loft");
		BT_bLoft_H3_StraightShot_Loft = Animator.StringToHash("BT_bLoft_H3_StraightShot_Loft");
		BT_bLoft_H3_SquareCut = Animator.StringToHash("BT_bLoft_H3_SquareCut");
		BT_bLoft_H3_FrontfootFlick = Animator.StringToHash("BT_bLoft_H3_FrontfootFlick");
		BT_bLoft_H3_Slog_Onside_Loft = Animator.StringToHash("BT_bLoft_H3_Slog_Onside_Loft");
		BT_bLoft_H2_FrontFoot_StraightShot_Loft = Animator.StringToHash("BT_bLoft_H2_FrontFoot_StraightShot_Loft");
		BT_bLoft_H2_Backfoot_CoverShot = Animator.StringToHash("BT_bLoft_H2_Backfoot_CoverShot");
		BT_bLoft_H2_FrontfootSquareCutBlending = Animator.StringToHash("BT_bLoft_H2_FrontfootSquareCutBlending");
		BT_bLoft_H2_LateCut = Animator.StringToHash("BT_bLoft_H2_LateCut");
		BT_bLoft_H2_BackfootLegGlance = Animator.StringToHash("BT_bLoft_H2_BackfootLegGlance");
		BT_bLoft_H2_FrontfootPullBlending = Animator.StringToHash("BT_bLoft_H2_FrontfootPullBlending");
		BT_bLoft_H2_SlogShotOnDriveBlending = Animator.StringToHash("BT_bLoft_H2_SlogShotOnDriveBlending");
		BT_bLoft_H1_FrontfootStraightSquareCut = Animator.StringToHash("BT_bLoft_H1_FrontfootStraightSquareCut");
		BT_bLoft_H1_FrontfootStraightDrive = Animator.StringToHash("BT_bLoft_H1_FrontfootStraightDrive");
		BT_bLoft_H1_FrontfootPull = Animator.StringToHash("BT_bLoft_H1_FrontfootPull");
		BT_bLoft_H1_FrontFoot_CoverShot_Loft = Animator.StringToHash("BT_bLoft_H1_FrontFoot_CoverShot_Loft");
		BT_bLoft_H1_BackfootPull = Animator.StringToHash("BT_bLoft_H1_BackfootPull");
		BT_bLoft_H1_UpperCut = Animator.StringToHash("BT_bLoft_H1_UpperCut");


		// These run ids and their NS counterparts below are separate strings. Setting
		// BT_bCancelRun does not touch BT_bNSCancelRun, for example.
		BT_bShotToRun = Animator.StringToHash("BT_bShotToRun");
		BT_bCompleteRun = Animator.StringToHash("BT_bCompleteRun");
		BT_bCancelRun = Animator.StringToHash("BT_bCancelRun");
		BT_bConsecutiveRun = Animator.StringToHash("BT_bConsecutiveRun");
		BT_StateNSStart = Animator.StringToHash("NS Base Layer.Start");

		BT_bNSAlert = Animator.StringToHash("BT_bNSAlert");
		BT_bNSReadyToRun = Animator.StringToHash("BT_bNSReadyToRun");
		BT_bNSReturnBack = Animator.StringToHash("BT_bNSReturnBack");
		BT_bNSRun = Animator.StringToHash("BT_bNSRun");
		BT_bNSCompleteRun = Animator.StringToHash("BT_bNSCompleteRun");
		BT_bNSCancelRun = Animator.StringToHash("BT_bNSCancelRun");
		BT_bNSConsecutiveRun = Animator.StringToHash("BT_bNSConsecutiveRun");
		BT_bNSRunout = Animator.StringToHash("BT_bNSRunout");
		BT_bRunout = Animator.StringToHash("BT_bRunout");
		BT_bNSOtherGotRunout = Animator.StringToHash("BT_bNSOtherGotRunout");
		BT_bOtherGotRunout = Animator.StringToHash("BT_bOtherGotRunout");
		BT_bMissedBall = Animator.StringToHash("BT_bMissedBall");


		//WK
		WK_BlendTreeWeight = Animator.StringToHash("WK_BlendTreeWeight");
		WK_WaitingForThrowWeight = Animator.StringToHash("WK_WaitingForThrowWeight");
		WK_BlendTreeMovementWeight = Animator.StringToHash("WK_BlendTreeMovementWeight");
		WK_StateStart = Animator.StringToHash("WK_Idle");

		WK_bIdle = Animator.StringToHash("WK_bIdle");
		WK_bStandAlert = Animator.StringToHash("WK_bStandAlert");
		WK_bCatchRightAndStump = Animator.StringToHash("WK_bCatchRightAndStump");
		// The string is "WK_Run", without the "b" that the other WK_b strings here carry. This id
		// therefore matches only a controller entry named exactly WK_Run, not WK_bRun.
		WK_bRun = Animator.StringToHash("WK_Run");
		WK_bRunExit = Animator.StringToHash("WK_bRunExit");

		WK_H11_Wicketkeeper_Spinner_Catch = Animator.StringToHash("WK_H11_Wicketkeeper_Spinner_Catch");
		WK_H12_Wicketkeeper_Spinner_Catch = Animator.StringToHash("WK_H12_Wicketkeeper_Spinner_Catch");
		WK_H21_Wicketkeeper_Spinner_Catch = Animator.StringToHash("WK_H21_Wicketkeeper_Spinner_Catch");
		WK_H22_Wicketkeeper_Spinner_Catch = Animator.StringToHash("WK_H22_Wicketkeeper_Spinner_Catch");
		WK_H31_Wicketkeeper_Spinner_Catch = Animator.StringToHash("WK_H31_Wicketkeeper_Spinner_Catch");
		WK_H32_Wicketkeeper_Spinner_Catch = Animator.StringToHash("WK_H32_Wicketkeeper_Spinner_Catch");

		WK_H11_Wicketkeeper_Pacer_Catch = Animator.StringToHash("WK_H11_Wicketkeeper_Pacer_Catch");
		WK_H12_Wicketkeeper_Pacer_Catch = Animator.StringToHash("WK_H12_Wicketkeeper_Pacer_Catch");
		WK_H21_Wicketkeeper_Pacer_Catch = Animator.StringToHash("WK_H21_Wicketkeeper_Pacer_Catch");
		WK_H22_Wicketkeeper_Pacer_Catch = Animator.StringToHash("WK_H22_Wicketkeeper_Pacer_Catch");
		WK_H31_Wicketkeeper_Pacer_Catch = Animator.StringToHash("WK_H31_Wicketkeeper_Pacer_Catch");
		WK_H32_Wicketkeeper_Pacer_Catch = Animator.StringToHash("WK_H32_Wicketkeeper_Pacer_Catch");

		WK_a2_spinner_stump = Animator.StringToHash("WK_a2_spinner_stump");
		WK_b2_spinner_stump = Animator.StringToHash("WK_b2_spinner_stump");
		WK_c2_spinner_stump = Animator.StringToHash("WK_c2_spinner_stump");

		WK_a2_pacer_stump = Animator.StringToHash("WK_a2_pacer_stump");
		WK_b2_pacer_stump = Animator.StringToHash("WK_b2_pacer_stump");
		WK_c2_pacer_stump = Animator.StringToHash("WK_c2_pacer_stump");

		WK_Appeal = Animator.StringToHash("WK_Appeal");

		// Only two runout alert ids exist. The first string covers front, back-left and right in
		// one name, and the second covers back-right and left.
		WK_Runout_alert_front_backleft_right = Animator.StringToHash("WK_Runout_alert_front_backleft_right");
		WK_Runout_alert_backright_left = Animator.StringToHash("WK_Runout_alert_backright_left");

		// The four stumping ids have directional suffixes that differ from the runout alert ones
		// above. For example, "back_left" appears here as its own name.
		WK_Stumping_back_left = Animator.StringToHash("WK_Stumping_back_left");
		WK_Stumping_front_right = Animator.StringToHash("WK_Stumping_front_right");
		WK_Stumping_back_right = Animator.StringToHash("WK_Stumping_back_right");
		WK_Stumping_left = Animator.StringToHash("WK_Stumping_left");
		WK_RelaxIdle = Animator.StringToHash("WK_RelaxIdle");
		WK_Celebration = Animator.StringToHash("WK_Celebration");
		WK_Moving = Animator.StringToHash("WK_Moving");

		WK_sIdleHash = Animator.StringToHash("WK_Idle");
        vip_ceremony_00 = Animator.StringToHash("ceremony");
        worldCup_00 = Animator.StringToHash("WorldCupCeremony");

		//FL
		FL_sfielder_Entry_00 = Animator.StringToHash("Entry_00");
		FL_sfielder_Entry_01 = Animator.StringToHash("Entry_01");
		FL_sfielder_Entry_02 = Animator.StringToHash("Entry_02");
		FL_sfielder_Entry_03 = Animator.StringToHash("Entry_03");
		FL_sfielder_Entry_04 = Animator.StringToHash("Entry_04");
		FL_sfielder_Entry_05 = Animator.StringToHash("Entry_05");
		FL_sfielder_Entry_06 = Animator.StringToHash("Entry_06");

		// Eight ceremony ids, 00 to 07, one more than the Entry set above. Suffix 07 exists only
		// here.
		FL_sfielder_ceremony_00 = Animator.StringToHash("ceremony_00");
		FL_sfielder_ceremony_01 = Animator.StringToHash("ceremony_01");
		FL_sfielder_ceremony_02 = Animator.StringToHash("ceremony_02");
		FL_sfielder_ceremony_03 = Animator.StringToHash("ceremony_03");
		FL_sfielder_ceremony_04 = Animator.StringToHash("ceremony_04");
		FL_sfielder_ceremony_05 = Animator.StringToHash("ceremony_05");
		FL_sfielder_ceremony_06 = Animator.StringToHash("ceremony_06");
		FL_sfielder_ceremony_07 = Animator.StringToHash("ceremony_07");


		// This is the only FL string with a "Base Layer." prefix, so it matches a full path hash.
		// The FL names that follow are bare, so they match short name hashes or parameter names
		// instead.
		FL_sfielder_idle = Animator.StringToHash("Base Layer.fielder_idle");
		FL_sfielder_forward_walk = Animator.StringToHash("fielder_forward_walk");
		FL_sfielder_crouch_alert = Animator.StringToHash("fielder_crouch_alert");
        FL_sfielder_alert = Animator.StringToHash("fielder_alert");
		FL_sfielder_run = Animator.StringToHash("fielder_run");
		// These two strings are written as "CatchAttemptRight" and "CatchAttemptLeft" rather than
		// in the field's own style. The controller must use exactly these spellings.
		FL_scatch_attempt_right = Animator.StringToHash("CatchAttemptRight");
		FL_scatch_attempt_left = Animator.StringToHash("CatchAttemptLeft");
		FL_sfielder_catch_1 = Animator.StringToHash("fielder_catch_1");
		FL_sfielder_pick_3 = Animator.StringToHash("fielder_pick_3");
		FL_sfielder_bounce_catch_middle = Animator.StringToHash("fielder_bounce_catch_middle");
		FL_sfielder_underarm_throw_pick_left = Animator.StringToHash("fielder_underarm_throw_pick_left");
		FL_sfielder_underarm_throw_pick_right = Animator.StringToHash("fielder_underarm_throw_pick_right");
		FL_sfielder_underarm_throw_back_pick_left = Animator.StringToHash("fielder_underarm_throw_back_pick_left");
		FL_sfielder_underarm_throw_back_pick_right = Animator.StringToHash("fielder_underarm_throw_back_pick_right");
		FL_sfielder_skidding_throw_back_pick_left = Animator.StringToHash("fielder_skidding_throw_back_pick_left");
		FL_sfielder_skidding_throw_back_pick_right = Animator.StringToHash("fielder_skidding_throw_back_pick_right");
		FL_sfielder_jump_catch = Animator.StringToHash("fielder_jump_catch");
		FL_sfielder_throw_back_2_pick = Animator.StringToHash("fielder_throw_back_2_pick");
		FL_tfielder_forward_walk = Animator.StringToHash("FL_tfielder_forward_walk");
		FL_tfielder_crouch_alert = Animator.StringToHash("FL_tfielder_crouch_alert");
		// Hashes "FL_tIdle" rather than "FL_tfielder_idle", so this id matches only the shorter
		// name.
		FL_tfielder_idle = Animator.StringToHash("FL_tIdle");
		FL_tEmpty_To_Idle = Animator.StringToHash("FL_tEmpty_To_Idle");
		FL_tfielder_underarm_throw_pick_left = Animator.StringToHash("FL_tfielder_underarm_throw_pick_left");
		FL_tfielder_underarm_throw_pick_right = Animator.StringToHash("FL_tfielder_underarm_throw_pick_right");
        FL_tfielder_underarm_throw_left = Animator.StringToHash("FL_tfielder_underarm_throw_left");
        FL_tfielder_underarm_throw_right = Animator.StringToHash("FL_tfielder_underarm_throw_right");

        // The "_to_idle" variants are their own names. Setting one does not affect the throw_pick
        // id it is named after.
        FL_tfielder_underarm_throw_pick_left_to_idle = Animator.StringToHash("FL_tfielder_underarm_throw_pick_left_to_idle");
		FL_tfielder_underarm_throw_pick_right_to_idle = Animator.StringToHash("FL_tfielder_underarm_throw_pick_right_to_idle");
		FL_tfielder_run = Animator.StringToHash("FL_tfielder_run");
		FL_tfielder_alert = Animator.StringToHash("FL_tfielder_alert");
		FL_tfielder_pick = Animator.StringToHash("FL_tfielder_pick");
		// Hashes "FL_tSlow_Down_Run", a name that differs from the field name. Any search for the
		// controller entry must use this string.
		FL_tFielder_slow_down = Animator.StringToHash("FL_tSlow_Down_Run");
		FL_tfielder_catch_high = Animator.StringToHash("FL_tfielder_catch_high");
		FL_tfielder_throw_back_2_pick = Animator.StringToHash("FL_tfielder_throw_back_2_pick");
		FL_tFielder_turn_back_throw = Animator.StringToHash("FL_tFielder_turn_back_throw");
		FL_tfielder_catch_1 = Animator.StringToHash("FL_tfielder_catch_1");
		FL_tfielder_wait_for_catch = Animator.StringToHash("FL_tfielder_wait_for_catch");
		FL_tfielder_bounce_catch_middle = Animator.StringToHash("FL_tfielder_bounce_catch_middle");
		FL_tfielder_pick_front = Animator.StringToHash("FL_tfielder_pick_front");
		FL_tfielder_catch_celebration_1 = Animator.StringToHash("FL_tfielder_catch_celebration_1");
		FL_tfielder_celebration = Animator.StringToHash("FL_tfielder_celebration");
		FL_tfielder_celebration_op_2 = Animator.StringToHash("FL_tfielder_celebration_op_2");
		FL_tfielder_celebration_op_3 = Animator.StringToHash("FL_tfielder_celebration_op_3");
		FL_tfielder_pick_front_throw = Animator.StringToHash("FL_tfielder_pick_front_throw");
		FL_tfielder_pick_front_throw_back = Animator.StringToHash("FL_tfielder_pick_front_throw_back");
		FL_tfielder_skidding_throw_back_pick_left = Animator.StringToHash("FL_tfielder_skidding_throw_back_pick_left");
		FL_tfielder_skidding_throw_back_pick_right = Animator.StringToHash("FL_tfielder_skidding_throw_back_pick_right");
		FL_tfielder_underarm_throw_back_pick_left = Animator.StringToHash("FL_tfielder_underarm_throw_back_pick_left");
		FL_tfielder_underarm_throw_back_pick_right = Animator.StringToHash("FL_tfielder_underarm_throw_back_pick_right");
		FL_tfielder_jump_catch = Animator.StringToHash("FL_tfielder_jump_catch");
		FL_tfielder_appeal_op_1 = Animator.StringToHash("FL_tfielder_appeal_op_1");
		FL_fielder_appeal_op_1_StateHash = Animator.StringToHash ("fielder_appeal_op_1");

		// Assigned in the order back, front, left, right, while the fields are declared left,
		// right, front, back. This has no effect because each field is set by name.
		FL_tfielder_taking_position_for_back = Animator.StringToHash("FL_tfielder_taking_position_for_back");
		FL_tfielder_taking_position_for_front = Animator.StringToHash("FL_tfielder_taking_position_for_front");
		FL_tfielder_taking_position_for_left = Animator.StringToHash("FL_tfielder_taking_position_for_left");
		FL_tfielder_taking_position_for_right = Animator.StringToHash("FL_tfielder_taking_position_for_right");

		FL_tfielder_stumping_alert = Animator.StringToHash("FL_tfielder_stumping_alert");
		FL_tfielder_stumping_front = Animator.StringToHash("FL_tfielder_stumping_front");
		FL_tfielder_stumping_back = Animator.StringToHash("FL_tfielder_stumping_back");

		FL_tfielder_casual_catch = Animator.StringToHash("FL_tfielder_casual_catch");

		//BL
		BL_IdleStateHash = Animator.StringToHash("BL_Alert");
		BL_fielder_appeal_op_1_StateHash = Animator.StringToHash ("fielder_appeal_op_1");
		BL_Appeal = Animator.StringToHash("BL_Appeal");

		// Eight ids, made from four kinds of bowler each with a Left and a Right name. A caller
		// choosing one needs both the kind and the side, for example BL_tOffSpinBowler_Right.
		BL_tFastBowlerHash_Left 		= Animator.StringToHash("BL_tFastBowler_Left");
		BL_tFastBowlerHash_Right 		= Animator.StringToHash("BL_tFastBowler_Right");
		BL_tMediumBowlerHash_Left		= Animator.StringToHash("BL_tMediumBowler_Left");
		BL_tMediumBowlerHash_Right 		= Animator.StringToHash("BL_tMediumBowler_Right");
		BL_tOffSpinBowlerHash_Left 		= Animator.StringToHash("BL_tOffSpinBowler_Left");
		BL_tOffSpinBowlerHash_Right 	= Animator.StringToHash("BL_tOffSpinBowler_Right");
		BL_tLegSpinBowlerHash_Left 		= Animator.StringToHash("BL_tLegSpinBowler_Left");
		BL_tLegSpinBowlerHash_Right 	= Animator.StringToHash("BL_tLegSpinBowler_Right");

		// These three BL strings match their field names exactly.
		BL_bRun 						= Animator.StringToHash("BL_bRun");
		BL_bStandAlert					= Animator.StringToHash("BL_bStandAlert");
		BL_bCatchingAndStumping 		= Animator.StringToHash("BL_bCatchingAndStumping");

		BL_tBowlerIdle					= Animator.StringToHash("BL_tBowlerIdle");
		BL_tSwitchToFielder				= Animator.StringToHash("BL_tSwitchToFielder");
		BL_tTriggerDeadBall				= Animator.StringToHash("BL_tTriggerDeadBall");
		BL_tCancelComplete				= Animator.StringToHash("BL_tCancelComplete");

		// Hashes "Lefty" with no BL prefix. The controller entry must be named exactly Lefty.
		BL_fLefty							= Animator.StringToHash("Lefty");


		//UM
		UM_Umpire_State_Alert 			= Animator.StringToHash("umpire_alert");
		// Hashes "UM_tumpire_alert". UM_Umpire_State_Alert on the line above hashes
		// "umpire_alert". The two are different strings with different ids, so they cannot be used
		// in place of each other.
		UM_Umpire_alert					= Animator.StringToHash("UM_tumpire_alert");
		UM_tumpire_wide_ball 			= Animator.StringToHash("UM_tumpire_wide_ball");
		UM_tumpire_no_ball 				= Animator.StringToHash("UM_tumpire_no_ball");
		UM_tumpire_four 				= Animator.StringToHash("UM_tumpire_four");
		UM_tumpire_six 					= Animator.StringToHash("UM_tumpire_six");
		UM_tumpire_out 					= Animator.StringToHash("UM_tumpire_out");
		UM_tumpire_not_out 				= Animator.StringToHash("UM_tumpire_not_out");
		UM_tumpire_dead_ball 			= Animator.StringToHash("UM_tumpire_dead_ball");
		UM_tumpire_free_hit 			= Animator.StringToHash("UM_tumpire_free_hit");
		UM_tumpire_bye 					= Animator.StringToHash("UM_tumpire_bye");


		//ST
		ST_StateStrikerIdle 			= Animator.StringToHash("Base Layer.StrikerIdle");

		// The striker ids start right after ST_StateStrikerIdle, a full-path name that matches a
		// full path hash rather than a short name.
		ST_bStrikerBowled 				= Animator.StringToHash("ST_bStrikerBowled");
		ST_bStrikerDirectHit 			= Animator.StringToHash("ST_bStrikerDirectHit");
		ST_bStrikerStumping 			= Animator.StringToHash("ST_bStrikerStumping");

		// Like ST_StateStrikerIdle, this uses the "Base Layer." prefix, so it should be compared
		// with a full path hash.
		ST_StateNonStrikerIdle			= Animator.StringToHash("Base Layer.NonStrikerIdle");

		ST_bNonStrikerDirectHit 		= Animator.StringToHash("ST_bNonStrikerDirectHit");
		ST_bNonStrikerStumping 			= Animator.StringToHash("ST_bNonStrikerStumping");

	}

	//BT
	public int BT_StateStart;
	/// <summary>
	/// Equal to BT_StateNSStart further down, because both are computed from "NS Base Layer.Start".
	/// </summary>
	public int BT_NSStateStart;
	public int BT_StateAlert;
	public int BT_StateEntry;
	/// <summary>
	/// BT_StateEntry and BT_StateExit hash the bare names "Entry" and "Exit", not layer-prefixed
	/// paths.
	/// </summary>
	public int BT_StateExit;

	public int BT_StateGameEntry;

	public int BT_bIdle;
	public int BT_bTransitionFromIdleToAlert;


	public int BT_BlendTreeWeight;

	//Ground

	public int BT_bGround_H3_CoverDriveBlending;
	public int BT_bGround_H3_StraightDriveBlending;
	public int BT_bGround_H3_OnDriveBlending;
	public int BT_bGround_H3_FrontfootFlickBlending;
	public int BT_bGround_H3_OnKneeSquareCutBlending;
	public int BT_bGround_H3_ThirdManBlending;
	public int BT_bGround_H3_LegGlanceBlending;
	public int BT_bGround_H3_SweepShotBlending;

	/// <summary>
	/// Declared in a different order from the assignments in the constructor. This has no effect
	/// because each field is set by name.
	/// </summary>
	public int BT_bGround_H2_BackfootStraightDriveBlending;
	public int BT_bGround_H2_BackFoot_CoverDrive_Ground;
	public int BT_bGround_H2_LateCutBlending;
	public int BT_bGround_H2_BackfootLegGlanceBlending;
	public int BT_bGround_H2_Vintage_SquareDrive_Ground;
	public int BT_bGround_H2_BackFoot_Pull_Ground;
	public int BT_bGround_H2_BackFoot_OnDrive_Ground;
	public int BT_bGround_H1_FrontfootStraightDriveBlending;
	public int BT_bGround_H1_BackfootStraightCoverDriveBlending;
	public int BT_bGround_H1_FrontfootStraightSquareCutBlending;
	public int BT_bGround_H1_UpperCutBlending;

	public int BT_bGround_H1_FrontfootPullBlending;
	public int BT_bGround_H1_BackfootPullBlending;


	public int BT_bLoft_H3_ThirdMan;
	public int BT_bLoft_H3_LegGlance;
	public int BT_bLoft_H3_Sweep_Loft;
	public int BT_bLoft_H3_CoverShot_Loft;
	public int BT_bLoft_H3_StraightShot_Loft;
	public int BT_bLoft_H3_SquareCut;
	public int BT_bLoft_H3_FrontfootFlick;
	public int BT_bLoft_H3_Slog_Onside_Loft;

	public int BT_bLoft_H2_FrontFoot_StraightShot_Loft;
	public int BT_bLoft_H2_Backfoot_CoverShot;
	public int BT_bLoft_H2_FrontfootSquareCutBlending;
	public int BT_bLoft_H2_LateCut;
	public int BT_bLoft_H2_BackfootLegGlance;
	public int BT_bLoft_H2_FrontfootPullBlending;
	public int BT_bLoft_H2_SlogShotOnDriveBlending;

	public int BT_bLoft_H1_FrontfootStraightSquareCut;
	public int BT_bLoft_H1_FrontfootStraightDrive; 
	public int BT_bLoft_H1_FrontfootPull;
	public int BT_bLoft_H1_FrontFoot_CoverShot_Loft;
	public int BT_bLoft_H1_BackfootPull;
	public int BT_bLoft_H1_UpperCut;




	public int BT_bShotToRun;
	public int BT_bCompleteRun;
	public int BT_bCancelRun;
	public int BT_bConsecutiveRun;

	public int BT_bRunout;
	public int BT_bOtherGotRunout;
	public int BT_bMissedBall;

	/// <summary>
	/// Same value as BT_NSStateStart above.
	/// </summary>
	public int BT_StateNSStart;

	public int BT_bNSAlert;
	public int BT_bNSReadyToRun;
	public int BT_bNSReturnBack;
	public int BT_bNSRun;
	public int BT_bNSCompleteRun;
	public int BT_bNSCancelRun;
	public int BT_bNSConsecutiveRun;
	public int BT_bNSRunout;
	public int BT_bNSOtherGotRunout;

	//WK


	public int WK_BlendTreeWeight;
	public int WK_WaitingForThrowWeight;
	public int WK_BlendTreeMovementWeight;
	/// <summary>
	/// Same value as WK_sIdleHash, because both come from "WK_Idle".
	/// </summary>
	public int WK_StateStart;

	public int WK_bIdle;
	public int WK_bStandAlert;
	public int WK_bCatchRightAndStump;
	/// <summary>
	/// Holds the hash of "WK_Run", not "WK_bRun".
	/// </summary>
	public int WK_bRun;
	public int WK_bRunExit;

	public int WK_H11_Wicketkeeper_Spinner_Catch;
	public int WK_H12_Wicketkeeper_Spinner_Catch;
	public int WK_H21_Wicketkeeper_Spinner_Catch;
	public int WK_H22_Wicketkeeper_Spinner_Catch;
	public int WK_H31_Wicketkeeper_Spinner_Catch;
	public int WK_H32_Wicketkeeper_Spinner_Catch;

	public int WK_H11_Wicketkeeper_Pacer_Catch;
	public int WK_H12_Wicketkeeper_Pacer_Catch;
	public int WK_H21_Wicketkeeper_Pacer_Catch;
	public int WK_H22_Wicketkeeper_Pacer_Catch;
	public int WK_H31_Wicketkeeper_Pacer_Catch;
	public int WK_H32_Wicketkeeper_Pacer_Catch;

	public int WK_a2_spinner_stump;
	public int WK_b2_spinner_stump;
	public int WK_c2_spinner_stump;

	public int WK_a2_pacer_stump;
	public int WK_b2_pacer_stump;
	public int WK_c2_pacer_stump;

	public int WK_Appeal;

	public int WK_Runout_alert_front_backleft_right;
	public int WK_Runout_alert_backright_left;

	public int WK_Stumping_back_left;
	public int WK_Stumping_front_right;
	public int WK_Stumping_back_right;
	public int WK_Stumping_left;
	public int WK_RelaxIdle;
	public int WK_Celebration;
	public int WK_Moving;

	/// <summary>
	/// Same value as WK_StateStart.
	/// </summary>
	public int WK_sIdleHash;

	//FL

	//fielder_StateIndex

	public int vip_ceremony_00;
	/// <summary>
	/// Declared under the FL heading but assigned among the WK ids in the constructor. Like
	/// vip_ceremony_00, it hashes a name with no prefix.
	/// </summary>
	public int worldCup_00;


	public int FL_sfielder_Entry_00;
	public int FL_sfielder_Entry_01;
	public int FL_sfielder_Entry_02;
	public int FL_sfielder_Entry_03;
	public int FL_sfielder_Entry_04;
	public int FL_sfielder_Entry_05;
	public int FL_sfielder_Entry_06;

	public int FL_sfielder_ceremony_00;
	public int FL_sfielder_ceremony_01;
	public int FL_sfielder_ceremony_02;
	public int FL_sfielder_ceremony_03;
	public int FL_sfielder_ceremony_04;
	public int FL_sfielder_ceremony_05;
	public int FL_sfielder_ceremony_06;
	public int FL_sfielder_ceremony_07;



	/// <summary>
	/// Holds a full-path hash, unlike the other FL_s fields.
	/// </summary>
	public int FL_sfielder_idle;
    public int FL_sfielder_forward_walk;
	public int FL_sfielder_crouch_alert;
		public int FL_sfielder_alert;
	public int FL_sfielder_run;
	public int FL_scatch_attempt_right;
	public int FL_scatch_attempt_left;
	public int FL_sfielder_catch_1;
	public int FL_sfielder_pick_3;
	public int FL_sfielder_bounce_catch_middle;
	public int FL_sfielder_underarm_throw_pick_left;
	public int FL_sfielder_underarm_throw_pick_right;
	public int FL_sfielder_underarm_throw_back_pick_left;
	public int FL_sfielder_underarm_throw_back_pick_right;
	public int FL_sfielder_skidding_throw_back_pick_left;
	public int FL_sfielder_skidding_throw_back_pick_right;
	public int FL_sfielder_jump_catch;
	public int FL_sfielder_throw_back_2_pick;

    public int                      FL_tfielder_forward_walk;
	public int						FL_tfielder_crouch_alert;

	/// <summary>
	/// Holds the hash of "FL_tIdle".
	/// </summary>
	public int						FL_tfielder_idle;
	public int						FL_tfielder_underarm_throw_pick_left;
	public int						FL_tfielder_underarm_throw_pick_right;
	public int						FL_tfielder_underarm_throw_left;
	public int						FL_tfielder_underarm_throw_right;
	public int						FL_tfielder_underarm_throw_pick_left_to_idle;
	public int						FL_tfielder_underarm_throw_pick_right_to_idle;
	public int						FL_tfielder_run;
	public int						FL_tfielder_alert;
	public int						FL_tfielder_pick;

	/// <summary>
	/// Holds the hash of "FL_tSlow_Down_Run".
	/// </summary>
	public int						FL_tFielder_slow_down;
	public int						FL_tfielder_catch_high;
	public int						FL_tfielder_throw_back_2_pick;

	public int						FL_tFielder_turn_back_throw;

	public int						FL_tfielder_catch_1;
	public int						FL_tfielder_wait_for_catch;
	public int						FL_tfielder_bounce_catch_middle;
	public int						FL_tfielder_pick_front;

	public int						FL_tfielder_catch_celebration_1;

	public int						FL_tfielder_pick_front_throw;

	public int						FL_tfielder_pick_front_throw_back;

	public int						FL_tEmpty_To_Idle;

	public int						FL_tfielder_celebration;
	public int						FL_tfielder_celebration_op_2;
	public int						FL_tfielder_celebration_op_3;

	public int						FL_tfielder_jump_catch;

	public int						FL_tfielder_skidding_throw_back_pick_left;
	public int						FL_tfielder_skidding_throw_back_pick_right;

	public int						FL_tfielder_underarm_throw_back_pick_left;
	public int						FL_tfielder_underarm_throw_back_pick_right;

	public int						FL_tfielder_appeal_op_1;

	/// <summary>
	/// Same value as BL_fielder_appeal_op_1_StateHash.
	/// </summary>
	public int						FL_fielder_appeal_op_1_StateHash;

	public int						FL_tfielder_taking_position_for_left;
	public int						FL_tfielder_taking_position_for_right;
	public int						FL_tfielder_taking_position_for_front;
	public int						FL_tfielder_taking_position_for_back;

	public int						FL_tfielder_stumping_alert;
	public int						FL_tfielder_stumping_front;
	public int						FL_tfielder_stumping_back;

	public int						FL_tfielder_casual_catch;

	//BL

	//bowler_StateIndex

	public int                      BL_IdleStateHash;

	/// <summary>
	/// Same value as FL_fielder_appeal_op_1_StateHash.
	/// </summary>
	public int						BL_fielder_appeal_op_1_StateHash;

	public int                      BL_Appeal;
	public int						BL_tFastBowlerHash_Left;
	public int						BL_tFastBowlerHash_Right;
	public int						BL_tMediumBowlerHash_Left;
	public int						BL_tMediumBowlerHash_Right;
	public int						BL_tOffSpinBowlerHash_Left;
	public int						BL_tOffSpinBowlerHash_Right;
	public int						BL_tLegSpinBowlerHash_Left;
	public int						BL_tLegSpinBowlerHash_Right;

	public int						BL_bRun;
	public int						BL_bStandAlert;
	public int						BL_bCatchingAndStumping;

	public int						BL_tBowlerIdle;
	public int						BL_tSwitchToFielder;
	public int						BL_tTriggerDeadBall;
    public int						BL_tCancelComplete;

	/// <summary>
	/// Holds the hash of "Lefty".
	/// </summary>
	public int						BL_fLefty;

	//UM

	//umpire_StateIndex

	public int						UM_Umpire_State_Alert;

	/// <summary>
	/// Holds the hash of "UM_tumpire_alert", which differs from UM_Umpire_State_Alert above.
	/// </summary>
	public int						UM_Umpire_alert;
	public int						UM_tumpire_wide_ball;
	public int						UM_tumpire_no_ball;
	
	public int						UM_tumpire_out;
	public int						UM_tumpire_not_out;
	public int						UM_tumpire_six;
	public int						UM_tumpire_four;
	public int						UM_tumpire_free_hit;
	public int						UM_tumpire_dead_ball;
	public int						UM_tumpire_bye;

	//ST
	//NonStriker_StateIndex

	public int						ST_StateNonStrikerIdle;

	/// <summary>
	/// The non-striker ids cover stumping and direct hit only. Unlike the striker set, there is no
	/// bowled id here.
	/// </summary>
	public int						ST_bNonStrikerStumping;
	public int						ST_bNonStrikerDirectHit;

	//Striker_StateIndex

	public int						ST_StateStrikerIdle;

	/// <summary>
	/// Three striker ids: bowled, stumping and direct hit. Each string matches its field name.
	/// </summary>
	public int						ST_bStrikerBowled;
	public int						ST_bStrikerStumping;
	public int						ST_bStrikerDirectHit;


};
