/*
 * Turns the animator state names and parameter names used for the batsmen, fielders, bowler,
 * umpire, striker and wicketkeeper into integer ids once, through Animator.StringToHash, and keeps
 * each id in a public int field. Awake assigns every declared field, and until it has run each
 * field holds the int default of zero, so a read made before this component's Awake sees zero
 * rather than an id. The ids can be passed to the int overloads of Animator methods or compared
 * with AnimatorStateInfo hashes, which avoids hashing a string on every call. Update does not
 * touch the ids; it asks the global illumination system to refresh environment lighting each
 * frame.
 */
using UnityEngine;

public class CHashIds : CObjectBehaviour
{
    // Battick States
    public int BT_StateStart;
    /// <summary>
    /// This group mixes full path names, such as "Base Layer.Alert", with bare names, such as
    /// "Entry". A full path hash only equals AnimatorStateInfo.fullPathHash and a bare name hash
    /// only equals shortNameHash, so comparing against the wrong property never matches.
    /// </summary>
    public int BT_StateAlert;
    public int BT_StateEntry;
    public int BT_StateExit;
    public int BT_StateGameEntry;

    // Battick paramneters
    public int BT_bIdle;
	/// <summary>
	/// Most ids in this class hash a string identical to the field name, so renaming a field is
	/// harmless, but changing a string in Awake must be matched by the same name in the animator
	/// controller or the id points at nothing.
	/// </summary>
	public int BT_bTransitionFromIdleToAlert;
    /// <summary>
    /// An id carries no parameter type, so the caller must use the Animator setter that matches how
    /// the parameter is declared in the controller, for example SetFloat for a blend weight.
    /// </summary>
    public int BT_BlendTreeWeight;

    /// <summary>
    /// Eight ids for this group, then ten for the H2 group and six for the H1 group. Each hashes
    /// exactly its own field name, so each count must match the parameters defined in the
    /// controller.
    /// </summary>
    public int BT_bH3_CoverDriveBlending;
    public int BT_bH3_StraightShotBlending;
    public int BT_bH3_OnDriveBlending;
    public int BT_bH3_FrontfootFlickBlending;
    public int BT_bH3_OnKneeSquareCutBlending;
    public int BT_bH3_ThirdManBlending;
    public int BT_bH3_LegGlanceBlending;
    public int BT_bH3_SweepShotBlending;
	
	public int BT_bH2_CoverDriveBlending;
    public int BT_bH2_StraightShotBlending;
    public int BT_bH2_FrontfootSquareCutBlending;
    public int BT_bH2_LateCutBlending;
    public int BT_bH2_BackfootLegGlanceBlending;
    public int BT_bH2_FrontfootPullBlending;
    public int BT_bH2_FrontfootOnDriveBlending;
    public int BT_bH2_FrontfootStraightDriveBlending;
    public int BT_bH2_FrontfootStraightCoverDriveBlending;
    public int BT_bH2_FrontfootStraightSquareCutBlending;
	
	public int BT_bH1_FrontfootStraightDriveBlending;
    public int BT_bH1_BackfootStraightCoverDriveBlending;
    public int BT_bH1_FrontfootStraightSquareCutBlending;
    public int BT_bH1_LateCutBlending;
    public int BT_bH1_FrontfootPullBlending;
    public int BT_bH1_BackfootPullBlending;
	
	
    /// <summary>
    /// The runout and other-got-runout ids declared here are assigned later in Awake, interleaved
    /// with their NS counterparts. Because each assignment is independent, the order of assignment
    /// has no effect on the values.
    /// </summary>
    public int BT_bShotToRun;
    public int BT_bCompleteRun;
    public int BT_bCancelRun;
    public int BT_bConsecutiveRun;
    public int BT_bRunout;
    public int BT_bOtherGotRunout;

    public int BT_bMissedBall;
    /// <summary>
    /// The string hashed for this field, "NS Base Layer.Start", is a full path whose layer part is
    /// "NS Base Layer". It can only match a Start state in a layer with exactly that name, not the
    /// "Base Layer" used by BT_StateStart.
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

    /// <summary>
    /// These two hash "ceremony" and "WorldCupCeremony", strings that differ from the field names.
    /// Searching the controller by field name will not find them.
    /// </summary>
    public int vip_ceremony_00;
    public int worldCup_00;

    //Fielder Animator Hash IDs
    // Entry Animator
    public int FL_sfielder_Entry_00;
    /// <summary>
    /// With FL_sfielder_Entry_00 these form seven ids hashing the bare names "Entry_00" through
    /// "Entry_06". The suffix is part of the string, so each id is distinct.
    /// </summary>
    public int FL_sfielder_Entry_01;
    public int FL_sfielder_Entry_02;
    public int FL_sfielder_Entry_03;
    public int FL_sfielder_Entry_04;
    public int FL_sfielder_Entry_05;
    public int FL_sfielder_Entry_06;

    // Ceremony Animator
    public int FL_sfielder_ceremony_00;
    /// <summary>
    /// Eight ids hashing "ceremony_00" through "ceremony_07". They are distinct from
    /// vip_ceremony_00, which hashes "ceremony" with no suffix.
    /// </summary>
    public int FL_sfielder_ceremony_01;
    public int FL_sfielder_ceremony_02;
    public int FL_sfielder_ceremony_03;
    public int FL_sfielder_ceremony_04;
    public int FL_sfielder_ceremony_05;
    public int FL_sfielder_ceremony_06;
    public int FL_sfielder_ceremony_07;


    // Normal Animator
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

    // Entry Animator
    public int FL_tfielder_forward_walk;
    public int FL_tfielder_crouch_alert;
    public int FL_tEmpty_To_Idle;
   

    // Normal Animator
    public int FL_tfielder_idle;
    public int FL_tfielder_underarm_throw_pick_left;
    public int FL_tfielder_underarm_throw_pick_right;
    public int FL_tfielder_underarm_throw_left;
    public int FL_tfielder_underarm_throw_right;
    public int FL_tfielder_underarm_throw_pick_left_to_idle;
    public int FL_tfielder_underarm_throw_pick_right_to_idle;
    public int FL_tfielder_run;
    public int FL_tfielder_alert;
    public int FL_tfielder_pick;
    public int FL_tFielder_slow_down;
    public int FL_tfielder_catch_high;
    public int FL_tfielder_throw_back_2_pick;
    public int FL_tFielder_turn_back_throw;
    public int FL_tfielder_catch_1;
    public int FL_tfielder_wait_for_catch;
    public int FL_tfielder_bounce_catch_middle;
    public int FL_tfielder_pick_front;
    public int FL_tfielder_catch_celebration_1;
    public int FL_tfielder_pick_front_throw;
    public int FL_tfielder_pick_front_throw_back;
    public int FL_tfielder_celebration;
    public int FL_tfielder_celebration_op_2;
    public int FL_tfielder_celebration_op_3;
    public int FL_tfielder_jump_catch;
    public int FL_tfielder_skidding_throw_back_pick_left;
    public int FL_tfielder_skidding_throw_back_pick_right;
    public int FL_tfielder_underarm_throw_back_pick_left;
    public int FL_tfielder_underarm_throw_back_pick_right;
    public int FL_tfielder_appeal_op_1;
    /// <summary>
    /// This field and BL_fielder_appeal_op_1_StateHash hash the same string, "fielder_appeal_op_1",
    /// so they always hold equal values, and either one matches the same state.
    /// </summary>
    public int FL_fielder_appeal_op_1_StateHash;
    public int FL_tfielder_taking_position_for_left;
    public int FL_tfielder_taking_position_for_right;
    public int FL_tfielder_taking_position_for_front;
    public int FL_tfielder_taking_position_for_back;

    /// <summary>
    /// Four ids hashing their own names. The last field assigned in the fielder block of Awake is
    /// FL_tfielder_casual_catch.
    /// </summary>
    public int FL_tfielder_stumping_alert;
    public int FL_tfielder_stumping_front;
    public int FL_tfielder_stumping_back;
    public int FL_tfielder_casual_catch;
    // Bowler Animator Hash IDs
    public int BL_IdleStateHash;
    public int BL_fielder_appeal_op_1_StateHash;

    public int BL_Appeal;

    /// <summary>
    /// Eight ids, one for each bowling style and side. Their strings drop the word Hash; for
    /// example, BL_tFastBowlerHash_Left hashes "BL_tFastBowler_Left".
    /// </summary>
    public int BL_tFastBowlerHash_Left;
    public int BL_tFastBowlerHash_Right;
    public int BL_tMediumBowlerHash_Left;
    public int BL_tMediumBowlerHash_Right;
    public int BL_tOffSpinBowlerHash_Left;
    public int BL_tOffSpinBowlerHash_Right;
    public int BL_tLegSpinBowlerHash_Left;
    public int BL_tLegSpinBowlerHash_Right;


    public int BL_bRun;
    public int BL_bStandAlert;
    public int BL_bCatchingAndStumping;

    public int BL_tBowlerIdle;
    public int BL_tSwitchToFielder;
    public int BL_tTriggerDeadBall;
    public int BL_tCancelComplete;

    /// <summary>
    /// This field hashes "Lefty", with no BL_ prefix, so the controller parameter must be named
    /// exactly Lefty.
    /// </summary>
    public int BL_fLefty;
    // Umpire
    public int UM_Umpire_State_Alert;
    public int UM_Umpire_alert;
    public int UM_tumpire_wide_ball;
    public int UM_tumpire_no_ball;
    public int UM_tumpire_out;
    public int UM_tumpire_not_out;
    public int UM_tumpire_six;
    public int UM_tumpire_four;
    public int UM_tumpire_free_hit;
    public int UM_tumpire_dead_ball;

    // Stiker
    // State
    public int ST_StateNonStrikerIdle;
    public int ST_bNonStrikerStumping;
    public int ST_bNonStrikerDirectHit;

    public int ST_StateStrikerIdle;
    public int ST_bStrikerBowled;
    public int ST_bStrikerStumping;
    public int ST_bStrikerDirectHit;

    // WK
    public int WK_BlendTreeWeight;
    public int WK_BlendTreeMovementWeight;
    /// <summary>
    /// This field hashes "WK_Idle", not a name containing Start. A state check built on it
    /// therefore looks for a state or parameter called WK_Idle.
    /// </summary>
    public int WK_StateStart;

    public int WK_bIdle;
    public int WK_bStandAlert;
    public int WK_bCatchRightAndStump;
    /// <summary>
    /// This field hashes "WK_Run", without the b seen in the field name, while WK_bRunExit keeps it
    /// in its string. A controller parameter named WK_bRun would not match this id.
    /// </summary>
    public int WK_bRun;
    public int WK_bRunExit;

    /// <summary>
    /// Twelve catch ids, H11 to H32 for spinner and pacer, each hashing its own field name. The
    /// spinner and pacer sets never share a value because their strings differ.
    /// </summary>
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

    /// <summary>
    /// Three spinner and three pacer stump ids, a2, b2 and c2, each hashing its own field name.
    /// </summary>
    public int WK_a2_spinner_stump;
    public int WK_b2_spinner_stump;
    public int WK_c2_spinner_stump;

    public int WK_a2_pacer_stump;
    public int WK_b2_pacer_stump;
    public int WK_c2_pacer_stump;

    public int WK_Appeal;
    public int WK_Runout_alert_front_backleft_right;
    public int WK_Runout_alert_backright_left;

    /// <summary>
    /// Four stumping direction ids, followed by relax, celebration and moving ids. All hash their
    /// own field names.
    /// </summary>
    public int WK_Stumping_back_left;
    public int WK_Stumping_front_right;
    public int WK_Stumping_back_right;
    public int WK_Stumping_left;

    public int WK_RelaxIdle;
    public int WK_Celebration;
    public int WK_Moving;

    /// <summary>
    /// Unity calls Awake once per instance when the object is loaded, before any Start.
    /// StringToHash gives the same id for the same string every time, so every instance ends up
    /// with identical values, and one set of ids serves any number of animators.
    /// </summary>
    void Awake()
    {
        // The first two strings are full paths in "Base Layer". "Entry", "Exit" and "GameEntry"
        // are bare names, so checks on them must use shortNameHash.
        BT_StateStart = Animator.StringToHash("Base Layer.Start");
        BT_StateAlert = Animator.StringToHash("Base Layer.Alert");
        BT_StateEntry = Animator.StringToHash("Entry");
        BT_StateExit = Animator.StringToHash("Exit");
        BT_StateGameEntry = Animator.StringToHash("GameEntry");

        // From here the parameter ids hash strings identical to the field names. This lets a
        // controller parameter be found by searching for the field name.
        BT_bIdle = Animator.StringToHash("BT_bIdle");
		BT_bTransitionFromIdleToAlert = Animator.StringToHash("BT_bTransitionFromIdleToAlert");
		
        BT_BlendTreeWeight = Animator.StringToHash("BT_BlendTreeWeight");
		
        // Head 3 - Length
        BT_bH3_CoverDriveBlending = Animator.StringToHash("BT_bH3_CoverDriveBlending");
        BT_bH3_StraightShotBlending = Animator.StringToHash("BT_bH3_StraightShotBlending");
        BT_bH3_OnDriveBlending = Animator.StringToHash("BT_bH3_OnDriveBlending");
        BT_bH3_FrontfootFlickBlending = Animator.StringToHash("BT_bH3_FrontfootFlickBlending");
        BT_bH3_OnKneeSquareCutBlending = Animator.StringToHash("BT_bH3_OnKneeSquareCutBlending");
        BT_bH3_ThirdManBlending = Animator.StringToHash("BT_bH3_ThirdManBlending");
        BT_bH3_LegGlanceBlending = Animator.StringToHash("BT_bH3_LegGlanceBlending");
        BT_bH3_SweepShotBlending = Animator.StringToHash("BT_bH3_SweepShotBlending");
		
		// Head 2 - Length
		BT_bH2_CoverDriveBlending = Animator.StringToHash("BT_bH2_CoverDriveBlending");
        BT_bH2_StraightShotBlending = Animator.StringToHash("BT_bH2_StraightShotBlending");
        BT_bH2_FrontfootSquareCutBlending = Animator.StringToHash("BT_bH2_FrontfootSquareCutBlending");
        BT_bH2_LateCutBlending = Animator.StringToHash("BT_bH2_LateCutBlending");
        BT_bH2_BackfootLegGlanceBlending = Animator.StringToHash("BT_bH2_BackfootLegGlanceBlending");
        BT_bH2_FrontfootPullBlending = Animator.StringToHash("BT_bH2_FrontfootPullBlending");
		// BT_bH2_FrontfootStraightDriveBlending, BT_bH2_FrontfootStraightCoverDriveBlending and
		// BT_bH2_FrontfootStraightSquareCutBlending are assigned after the on-drive id.
		BT_bH2_FrontfootOnDriveBlending = Animator.StringToHash("BT_bH2_FrontfootOnDriveBlending");
        BT_bH2_FrontfootStraightDriveBlending = Animator.StringToHash("BT_bH2_FrontfootStraightDriveBlending");
        BT_bH2_FrontfootStraightCoverDriveBlending = Animator.StringToHash("BT_bH2_FrontfootStraightCoverDriveBlending");
        BT_bH2_FrontfootStraightSquareCutBlending = Animator.StringToHash("BT_bH2_FrontfootStraightSquareCutBlending");
        
		// Head 1 - Length
		BT_bH1_FrontfootStraightDriveBlending = Animator.StringToHash("BT_bH1_FrontfootStraightDriveBlending");
        BT_bH1_BackfootStraightCoverDriveBlending = Animator.StringToHash("BT_bH1_BackfootStraightCoverDriveBlending");
        BT_bH1_FrontfootStraightSquareCutBlending = Animator.StringToHash("BT_bH1_FrontfootStraightSquareCutBlending");
        BT_bH1_LateCutBlending = Animator.StringToHash("BT_bH1_LateCutBlending");
        BT_bH1_FrontfootPullBlending = Animator.StringToHash("BT_bH1_FrontfootPullBlending");
        BT_bH1_BackfootPullBlending = Animator.StringToHash("BT_bH1_BackfootPullBlending");
		

        BT_bShotToRun = Animator.StringToHash("BT_bShotToRun");
        BT_bCompleteRun = Animator.StringToHash("BT_bCompleteRun");
        BT_bCancelRun = Animator.StringToHash("BT_bCancelRun");
        BT_bConsecutiveRun = Animator.StringToHash("BT_bConsecutiveRun");
        // This is the single full-path state id among the run parameters. Its layer prefix "NS
        // Base Layer" differs from the "Base Layer" prefix used above.
        BT_StateNSStart = Animator.StringToHash("NS Base Layer.Start");

        BT_bNSAlert = Animator.StringToHash("BT_bNSAlert");
        BT_bNSReadyToRun = Animator.StringToHash("BT_bNSReadyToRun");
        BT_bNSReturnBack = Animator.StringToHash("BT_bNSReturnBack");
        BT_bNSRun = Animator.StringToHash("BT_bNSRun");
        BT_bNSCompleteRun = Animator.StringToHash("BT_bNSCompleteRun");
        BT_bNSCancelRun = Animator.StringToHash("BT_bNSCancelRun");
        BT_bNSConsecutiveRun = Animator.StringToHash("BT_bNSConsecutiveRun");
        BT_bNSRunout = Animator.StringToHash("BT_bNSRunout");
        // BT_bRunout and BT_bOtherGotRunout are set between their NS counterparts. Each line
        // stands alone, so moving any of them keeps every value the same.
        BT_bRunout = Animator.StringToHash("BT_bRunout");
        BT_bNSOtherGotRunout = Animator.StringToHash("BT_bNSOtherGotRunout");
        BT_bOtherGotRunout = Animator.StringToHash("BT_bOtherGotRunout");
        BT_bMissedBall = Animator.StringToHash("BT_bMissedBall");

        // Wicketkeeper
        WK_BlendTreeWeight = Animator.StringToHash("WK_BlendTreeWeight");
        WK_BlendTreeMovementWeight = Animator.StringToHash("WK_BlendTreeMovementWeight");
        WK_StateStart = Animator.StringToHash("WK_Idle");

        WK_bIdle = Animator.StringToHash("WK_bIdle");
        WK_bStandAlert = Animator.StringToHash("WK_bStandAlert");
        WK_bCatchRightAndStump = Animator.StringToHash("WK_bCatchRightAndStump");
        // The string is "WK_Run", so this id equals what a controller lookup of WK_Run gives, not
        // WK_bRun.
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
        WK_Runout_alert_front_backleft_right = Animator.StringToHash("WK_Runout_alert_front_backleft_right");
        WK_Runout_alert_backright_left = Animator.StringToHash("WK_Runout_alert_backright_left");

        WK_Stumping_back_left = Animator.StringToHash("WK_Stumping_back_left");
        WK_Stumping_front_right = Animator.StringToHash("WK_Stumping_front_right");
        WK_Stumping_back_right = Animator.StringToHash("WK_Stumping_back_right");
        WK_Stumping_left = Animator.StringToHash("WK_Stumping_left");

        WK_RelaxIdle = Animator.StringToHash("WK_RelaxIdle");
        WK_Celebration = Animator.StringToHash("WK_Celebration");
        WK_Moving = Animator.StringToHash("WK_Moving");

        // Entry Animator
        vip_ceremony_00        = Animator.StringToHash("ceremony");
        worldCup_00            = Animator.StringToHash("WorldCupCeremony");

        FL_sfielder_Entry_00   = Animator.StringToHash("Entry_00");
        FL_sfielder_Entry_01   = Animator.StringToHash("Entry_01");
        FL_sfielder_Entry_02   = Animator.StringToHash("Entry_02");
        FL_sfielder_Entry_03   = Animator.StringToHash("Entry_03");
        FL_sfielder_Entry_04   = Animator.StringToHash("Entry_04");
        FL_sfielder_Entry_05   = Animator.StringToHash("Entry_05");
        FL_sfielder_Entry_06   = Animator.StringToHash("Entry_06");
        

        // Ceremony Animator
        FL_sfielder_ceremony_00= Animator.StringToHash("ceremony_00");
        FL_sfielder_ceremony_01= Animator.StringToHash("ceremony_01");
        FL_sfielder_ceremony_02= Animator.StringToHash("ceremony_02");
        FL_sfielder_ceremony_03= Animator.StringToHash("ceremony_03");
        FL_sfielder_ceremony_04= Animator.StringToHash("ceremony_04");
        FL_sfielder_ceremony_05= Animator.StringToHash("ceremony_05");
        FL_sfielder_ceremony_06= Animator.StringToHash("ceremony_06");
        FL_sfielder_ceremony_07= Animator.StringToHash("ceremony_07");
        // Straight Fielder Animator
        FL_sfielder_idle      = Animator.StringToHash("Base Layer.fielder_idle");
        FL_sfielder_forward_walk = Animator.StringToHash("fielder_forward_walk");
        FL_sfielder_crouch_alert = Animator.StringToHash("fielder_crouch_alert");
        FL_sfielder_alert     = Animator.StringToHash("fielder_alert");
        FL_sfielder_run       = Animator.StringToHash("fielder_run");
        // The catch attempt strings are "CatchAttemptRight" and "CatchAttemptLeft", which share no
        // text with the field names.
        FL_scatch_attempt_right = Animator.StringToHash("CatchAttemptRight");
        FL_scatch_attempt_left = Animator.StringToHash("CatchAttemptLeft");
        FL_sfielder_catch_1   = Animator.StringToHash("fielder_catch_1");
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

        // Transform Fielder Animator Parameters

        FL_tfielder_forward_walk = Animator.StringToHash("FL_tfielder_forward_walk");
        FL_tfielder_crouch_alert = Animator.StringToHash("FL_tfielder_crouch_alert");
        // FL_tfielder_idle hashes "FL_tIdle", a shorter name than the field, so the controller
        // parameter is FL_tIdle.
        FL_tfielder_idle = Animator.StringToHash("FL_tIdle");
        FL_tEmpty_To_Idle = Animator.StringToHash("FL_tEmpty_To_Idle");
        FL_tfielder_underarm_throw_pick_left = Animator.StringToHash("FL_tfielder_underarm_throw_pick_left");
        FL_tfielder_underarm_throw_pick_right = Animator.StringToHash("FL_tfielder_underarm_throw_pick_right");      
        FL_tfielder_underarm_throw_left = Animator.StringToHash("FL_tfielder_underarm_throw_left");
        FL_tfielder_underarm_throw_right = Animator.StringToHash("FL_tfielder_underarm_throw_right");
        FL_tfielder_underarm_throw_pick_left_to_idle = Animator.StringToHash("FL_tfielder_underarm_throw_pick_left_to_idle");
        FL_tfielder_underarm_throw_pick_right_to_idle = Animator.StringToHash("FL_tfielder_underarm_throw_pick_right_to_idle");

        FL_tfielder_run = Animator.StringToHash("FL_tfielder_run");
        FL_tfielder_alert = Animator.StringToHash("FL_tfielder_alert");
        FL_tfielder_pick = Animator.StringToHash("FL_tfielder_pick");
        // FL_tFielder_slow_down hashes "FL_tSlow_Down_Run". Renaming either the parameter or the
        // string breaks the match.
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
        // The appeal parameter id hashes "FL_tfielder_appeal_op_1", while the state id hashes the
        // bare state name "fielder_appeal_op_1". The two values differ and serve different
        // Animator calls.
        FL_fielder_appeal_op_1_StateHash = Animator.StringToHash("fielder_appeal_op_1");

        // The four taking-position ids are assigned back, front, left, right, the reverse of their
        // declaration order. Only the strings matter, so the order has no effect.
        FL_tfielder_taking_position_for_back = Animator.StringToHash("FL_tfielder_taking_position_for_back");
        FL_tfielder_taking_position_for_front = Animator.StringToHash("FL_tfielder_taking_position_for_front");
        FL_tfielder_taking_position_for_left = Animator.StringToHash("FL_tfielder_taking_position_for_left");
        FL_tfielder_taking_position_for_right = Animator.StringToHash("FL_tfielder_taking_position_for_right");

        

        FL_tfielder_stumping_alert = Animator.StringToHash("FL_tfielder_stumping_alert");
        FL_tfielder_stumping_front = Animator.StringToHash("FL_tfielder_stumping_front");
        FL_tfielder_stumping_back = Animator.StringToHash("FL_tfielder_stumping_back");
        FL_tfielder_casual_catch = Animator.StringToHash("FL_tfielder_casual_catch");
        // Bowler
        BL_IdleStateHash = Animator.StringToHash("BL_Alert");
        BL_Appeal = Animator.StringToHash("BL_Appeal");
        // Each string omits Hash from the field name, for example "BL_tOffSpinBowler_Right" for
        // BL_tOffSpinBowlerHash_Right.
        BL_tFastBowlerHash_Left = Animator.StringToHash("BL_tFastBowler_Left");
        BL_tFastBowlerHash_Right = Animator.StringToHash("BL_tFastBowler_Right");
        BL_tMediumBowlerHash_Left = Animator.StringToHash("BL_tMediumBowler_Left");
        BL_tMediumBowlerHash_Right = Animator.StringToHash("BL_tMediumBowler_Right");
        BL_tOffSpinBowlerHash_Left = Animator.StringToHash("BL_tOffSpinBowler_Left");
        BL_tOffSpinBowlerHash_Right = Animator.StringToHash("BL_tOffSpinBowler_Right");
        BL_tLegSpinBowlerHash_Left = Animator.StringToHash("BL_tLegSpinBowler_Left");
        BL_tLegSpinBowlerHash_Right = Animator.StringToHash("BL_tLegSpinBowler_Right");

        BL_bRun = Animator.StringToHash("BL_bRun");
        BL_bStandAlert = Animator.StringToHash("BL_bStandAlert");
        BL_bCatchingAndStumping = Animator.StringToHash("BL_bCatchingAndStumping");

        BL_tBowlerIdle = Animator.StringToHash("BL_tBowlerIdle");
        BL_tSwitchToFielder = Animator.StringToHash("BL_tSwitchToFielder");
        BL_tTriggerDeadBall = Animator.StringToHash("BL_tTriggerDeadBall");
        BL_tCancelComplete = Animator.StringToHash("BL_tCancelComplete");

        // This is the same string as FL_fielder_appeal_op_1_StateHash, so the two fields receive
        // an identical id.
        BL_fielder_appeal_op_1_StateHash = Animator.StringToHash("fielder_appeal_op_1");

        // The parameter name is "Lefty", with no BL_ prefix.
        BL_fLefty = Animator.StringToHash("Lefty");
        // Umpire
        UM_Umpire_State_Alert = Animator.StringToHash("umpire_alert");
        UM_Umpire_alert = Animator.StringToHash("UM_tumpire_alert");
        UM_tumpire_wide_ball = Animator.StringToHash("UM_tumpire_wide_ball");
        UM_tumpire_no_ball = Animator.StringToHash("UM_tumpire_no_ball");
        UM_tumpire_four = Animator.StringToHash("UM_tumpire_four");
        UM_tumpire_six = Animator.StringToHash("UM_tumpire_six");
        UM_tumpire_out = Animator.StringToHash("UM_tumpire_out");
        UM_tumpire_not_out = Animator.StringToHash("UM_tumpire_not_out");
        UM_tumpire_dead_ball = Animator.StringToHash("UM_tumpire_dead_ball");
        UM_tumpire_free_hit = Animator.StringToHash("UM_tumpire_free_hit");

        // Stiker
        ST_StateStrikerIdle = Animator.StringToHash("Base Layer.StrikerIdle");
        ST_bStrikerBowled = Animator.StringToHash("ST_bStrikerBowled");
        ST_bStrikerDirectHit = Animator.StringToHash("ST_bStrikerDirectHit");
        ST_bStrikerStumping = Animator.StringToHash("ST_bStrikerStumping");

        ST_StateNonStrikerIdle = Animator.StringToHash("Base Layer.NonStrikerIdle");
        ST_bNonStrikerDirectHit = Animator.StringToHash("ST_bNonStrikerDirectHit");
        ST_bNonStrikerStumping = Animator.StringToHash("ST_bNonStrikerStumping");
    }
	
	// Update is called once per frame
	void Update () {
        // DynamicGI.UpdateEnvironment schedules an update of the environment lighting used by
        // realtime global illumination. Calling it here makes that cost recur every frame, whether
        // or not the lighting changed.
        DynamicGI.UpdateEnvironment();
	}
}
