using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A batting player, striker or non-striker. It holds the batting figures the shot uses (0 to 100
/// after normalising), works out where the ball reaches it (GridToHit: A off side, B on the stumps,
/// C leg side; 1 chest high, 2 waist high, 3 full), picks the shot for that grid and the chosen
/// direction, and plays its animations. The crease moves that the run animations carried are made
/// here, and a run is counted when both batsmen have made their ground.
/// </summary>
public class CBatsman : CIGPlayer
{
	#region public component variables
	public Transform m_RightHandBone;
	public Transform m_LeftHandBone;
	public Transform m_FootSteps;
	[HideInInspector]
	public Transform m_BatBoneTip;
	#endregion

	[HideInInspector]
	public bool m_IsBatsmanOut;
	[HideInInspector]
	public CBatsmanAnimationData m_currentShotData;
	[HideInInspector]
	public Vector3 m_ShotDirection;
	[HideInInspector]
	public float m_ShotAnimationWeight = 0.5f;

	private float m_fStrength;
	private float m_fElevation;
	private float m_fAbility;
	private float m_fAccuracy;
	private float m_fTimingDropAngle = 30.0f;
	private float m_fSpeed = 7.5f;
	private string m_strGridToHit = string.Empty;
	private CBatsmanRunningState.ERunningStatus m_eRunningStatus = CBatsmanRunningState.ERunningStatus.NOT_RUNNING;

	private bool m_bIsStriker = true;
	private RuntimeAnimatorController m_RunTimeAnimController;
	private int m_CurrentBoolHash = 0;
	private Vector3 m_BallTargetPosition;
	private bool m_bMovingToCrease = false;
	private float m_fSlideSpeed = 0.0f;
	private float m_fSlideTime = 0.0f;
	// The striker stands facing the bowler, down the pitch.
	private Quaternion m_StrikerRotation = Quaternion.Euler(0.0f, 180.0f, 0.0f);

	#region Properties
	public float Strength { get { return m_fStrength; } set { m_fStrength = value; } }
	public float Elevation { get { return m_fElevation; } set { m_fElevation = value; } }
	public float Ability { get { return m_fAbility; } set { m_fAbility = value; } }
	public float Accuracy { get { return m_fAccuracy; } set { m_fAccuracy = value; } }
	public float TimingDropAngle { get { return m_fTimingDropAngle; } set { m_fTimingDropAngle = value; } }
	/// <summary>
	/// Running speed between the wickets, in metres per second.
	/// </summary>
	public float Speed { get { return m_fSpeed; } set { m_fSpeed = value; } }
	public string GridToHit { get { return m_strGridToHit; } }

	public CBatsmanRunningState.ERunningStatus ERunningStatus
	{
		get { return m_eRunningStatus; }
		set { m_eRunningStatus = value; }
	}

	public CBatsmanModuleHandler BatsmanModuleHandler
	{
		get { return CGameModuleHandler.Instance.BatsmanModuleHandler; }
	}

	private bool IsLeftHanded
	{
		get { return IGPlayer.PlayerModelDetail.BattingHand == CPlayerModel.EPlayerHandness.Left; }
	}
	#endregion

	#region Setup
	protected override void OnStart()
	{
		base.OnStart();
		if (Animator == null)
		{
			Animator = GetComponent<Animator>();
		}
		SetBasicValues();
	}

	/// <summary>
	/// Gives the batsman the animation controller of his role; the striker and the non-striker
	/// run different state machines.
	/// </summary>
	public void AssignControllerAndAvatar(bool a_bStriker)
	{
		m_bIsStriker = a_bStriker;
		if (Animator == null)
		{
			Animator = GetComponent<Animator>();
		}
		GameObject l_AvatarObject = GameObject.FindGameObjectWithTag("AvatarController");
		if (l_AvatarObject != null)
		{
			AvatarController = l_AvatarObject.GetComponent<CAvatarController>();
		}
		if (m_RunTimeAnimController != null)
		{
			Destroy(m_RunTimeAnimController);
			m_RunTimeAnimController = null;
		}
		Object l_Controller = Resources.Load(a_bStriker ? "AnimationController/BatsmanAnimationController" : "AnimationController/NonStrikerAnimationController");
		if (l_Controller != null && Animator != null)
		{
			m_RunTimeAnimController = (RuntimeAnimatorController)Instantiate(l_Controller);
			SetRuntimeAnimator(m_RunTimeAnimController);
		}
		m_CurrentBoolHash = 0;
	}

	public void DetroyAnimationControllers(bool a_bStriker)
	{
		if (m_RunTimeAnimController != null)
		{
			Destroy(m_RunTimeAnimController);
			m_RunTimeAnimController = null;
		}
	}

	/// <summary>
	/// Clears what one ball left on the batsman.
	/// </summary>
	public void SetBasicValues()
	{
		m_ShotAnimationWeight = 0.5f;
		m_ShotDirection = Vector3.zero;
		m_bMovingToCrease = false;
		m_fSlideTime = 0.0f;
		m_eRunningStatus = CBatsmanRunningState.ERunningStatus.NOT_RUNNING;
		if (IGPlayer != null && CGameModuleHandler.Instance != null && CGameModuleHandler.Instance.FieldingModuleHandler != null)
		{
			m_fSpeed = CGameModuleHandler.Instance.GetNormalisedFielderRunningSpeed(IGPlayer.PlayerFielding.RunningSpeed);
		}
		if (Animator != null)
		{
			SetAnimatorSpeed(1.0f);
		}
	}

	/// <summary>
	/// Back to the stance at the striker's crease, on the side of his batting hand.
	/// </summary>
	public void ResetStriker()
	{
		transform.position = IsLeftHanded ? BatsmanModuleHandler.m_StrikerLeftHandedPosition : BatsmanModuleHandler.m_StrikerRightHandedPosition;
		transform.rotation = m_StrikerRotation;
		ResetAnimatorBool();
	}

	/// <summary>
	/// Back to the non-striker's end, opposite the bowler's side.
	/// </summary>
	public void ResetNonStriker()
	{
		transform.position = BatsmanModuleHandler.m_NonStrikerONSidePosition;
		transform.rotation = Quaternion.identity;
		BatsmanModuleHandler.SetNonStrikerPositionOppositeToBowlerBowlingSide();
		ResetAnimatorBool();
	}

	public void EnableAllColliders()
	{
		SetCollidersEnabled(true);
	}

	public void DisableAllColliders()
	{
		SetCollidersEnabled(false);
	}

	private void SetCollidersEnabled(bool a_bEnabled)
	{
		foreach (Collider l_Collider in GetComponentsInChildren<Collider>(true))
		{
			l_Collider.enabled = a_bEnabled;
		}
	}
	#endregion

	#region Shot
	public void SetBallTargetPosition(Vector3 a_Vec)
	{
		m_BallTargetPosition = a_Vec;
	}

	/// <summary>
	/// Works out the grid cell where the ball reaches the batsman. The ball counts as playable
	/// (m_ExpectedGridPosition set) only inside the wide lines; with a_bSetRegions a first shot
	/// for the cell is taken and its timing regions are set.
	/// </summary>
	public void SetGridAndRegionCalculations(bool a_bSetRegions)
	{
		Vector3 l_Ball = m_BallTargetPosition;
		// Mirrored for a left-hander, so positive x is always the off side.
		float l_X = IsLeftHanded ? -l_Ball.x : l_Ball.x;
		string l_strLine = (l_X > 0.25f) ? "A" : ((l_X < -0.05f) ? "C" : "B");
		string l_strHeight = (l_Ball.y <= 0.45f) ? "3" : ((l_Ball.y <= 0.9f) ? "2" : "1");
		m_strGridToHit = l_strLine + l_strHeight;

		bool l_bPlayable = l_X >= -0.11f && l_X <= 1.25f && l_Ball.y <= BowlingHeightLimit();
		CGameSettings.m_ExpectedGridPosition = l_bPlayable ? m_strGridToHit : string.Empty;

		if (a_bSetRegions)
		{
			SelectShot(-1);
			PerfectRegionAnimationElement l_Perfect = GetPerfectRegionElement();
			if (l_Perfect != null)
			{
				CHitRegionInUse.Instance.SetAllRegions(m_currentShotData, l_Perfect, Ability);
			}
		}
	}

	private float BowlingHeightLimit()
	{
		CBowlingModuleHandler l_Bowling = CObjectBehaviourSingleton<CBowlingModuleHandler>.Instance;
		return (l_Bowling != null && l_Bowling.m_BallHeightForWideBall > 0.0f) ? l_Bowling.m_BallHeightForWideBall : 2.0f;
	}

	/// <summary>
	/// The player's chosen direction: the region it falls in (by CGameSettings.m_ShotAngle) picks
	/// the shot; how well that region suits the ball's grid gives the shot selection feedback.
	/// </summary>
	public void ReceiveShotDirection(Vector3 a_vDirection)
	{
		m_ShotDirection = a_vDirection;
		float l_fAngle = IsLeftHanded ? Mathf.Repeat(180.0f - CGameSettings.m_ShotAngle, 360.0f) : CGameSettings.m_ShotAngle;
		int l_Region = GetRegionIndex(l_fAngle);
		SelectShot(l_Region);
		CGameSettings.InlineFeedback = GetShotSelectionFeedback(l_Region);
	}

	/// <summary>
	/// The computer batsman's shot: a region his tier may play for this grid cell, at random.
	/// </summary>
	public void InitiateBattingAIShots()
	{
		List<int> l_lstRegions = new List<int>();
		CHitRegionTypes.GridType l_Grid;
		if (BatsmanModuleHandler.m_BattingAIHitRegionData != null && System.Enum.TryParse(m_strGridToHit, out l_Grid))
		{
			foreach (CBatsmanBattingAIHitRegionData l_Data in BatsmanModuleHandler.m_BattingAIHitRegionData)
			{
				if (l_Data.m_GridType != l_Grid || l_Data.m_BatsmanTypeRegions == null)
					continue;
				foreach (CBatsmanAITypeRegions l_Type in l_Data.m_BatsmanTypeRegions)
				{
					if (l_Type.m_eBatsmanType != IGPlayer.m_eBattingTier)
						continue;
					for (int i = 0; i < l_Type.m_RegionType.Count; i++)
					{
						if (l_Type.m_RegionType[i])
							l_lstRegions.Add(i);
					}
				}
			}
		}
		int l_Region = (l_lstRegions.Count > 0) ? l_lstRegions[Random.Range(0, l_lstRegions.Count)] : -1;
		SelectShot(l_Region);

		// The direction is the middle of the region's angle range, turned into the swipe plane.
		float l_fAngle = 90.0f;
		List<CBatsmanRegionData> l_lstRegionData = BatsmanModuleHandler.m_BattingRegionData;
		if (l_lstRegionData != null && l_Region >= 0 && l_Region < l_lstRegionData.Count)
		{
			l_fAngle = (l_lstRegionData[l_Region].m_MinAngle + l_lstRegionData[l_Region].m_MaxAngle) * 0.5f;
		}
		if (IsLeftHanded)
		{
			l_fAngle = Mathf.Repeat(180.0f - l_fAngle, 360.0f);
		}
		CGameSettings.m_ShotAngle = l_fAngle;
		m_ShotDirection = new Vector3(Mathf.Cos(l_fAngle * Mathf.Deg2Rad), 0.0f, Mathf.Sin(l_fAngle * Mathf.Deg2Rad));
		CGameSettings.InlineFeedback = GetShotSelectionFeedback(l_Region);
		// As on the user's path, the ball can be hit unless it is going to be a wide.
		CGameSettings.BallCanBeHit = !CGameSettings.m_GoingToBeWideBall;
	}

	private int GetRegionIndex(float a_fAngle)
	{
		List<CBatsmanRegionData> l_lstRegionData = BatsmanModuleHandler.m_BattingRegionData;
		if (l_lstRegionData == null)
			return -1;
		for (int i = 0; i < l_lstRegionData.Count; i++)
		{
			CBatsmanRegionData l_Data = l_lstRegionData[i];
			if (a_fAngle >= l_Data.m_MinAngle && a_fAngle < l_Data.m_MaxAngle)
			{
				// How far into the region the angle lies sets the blend between its shot variants.
				float l_fRange = l_Data.m_MaxAngle - l_Data.m_MinAngle;
				m_ShotAnimationWeight = (l_fRange > 0.0f) ? (a_fAngle - l_Data.m_MinAngle) / l_fRange : 0.5f;
				return i;
			}
		}
		return -1;
	}

	/// <summary>
	/// Takes the shot made for this grid cell and region (and shot type, if one fits), else one
	/// for the region from another cell, else the first shot of the cell. BallAndShotInSameRegion
	/// says whether the shot was made for this cell. The contact point follows the shot.
	/// </summary>
	private void SelectShot(int a_Region)
	{
		List<CBatsmanAnimationData> l_lstShots = BatsmanModuleHandler.m_LstOfAnimations;
		if (l_lstShots == null || l_lstShots.Count == 0)
		{
			return;
		}
		CBatsmanAnimationData l_Shot = null;
		CBatsmanAnimationData l_SameCell = null;
		CBatsmanAnimationData l_SameRegion = null;
		foreach (CBatsmanAnimationData l_Data in l_lstShots)
		{
			bool l_bCell = l_Data.m_GridRegion.ToString() == m_strGridToHit;
			bool l_bRegion = a_Region >= 0 && l_Data.m_LstRegion != null && a_Region < l_Data.m_LstRegion.Count && l_Data.m_LstRegion[a_Region];
			bool l_bType = l_Data.m_LstShotType != null && (int)CGameSettings.ShotType < l_Data.m_LstShotType.Count && l_Data.m_LstShotType[(int)CGameSettings.ShotType];
			if (l_bCell && l_bRegion && (l_bType || l_Shot == null))
			{
				l_Shot = l_Data;
			}
			if (l_bCell && l_SameCell == null)
			{
				l_SameCell = l_Data;
			}
			if (l_bRegion && l_SameRegion == null)
			{
				l_SameRegion = l_Data;
			}
		}
		CGameSettings.BallAndShotInSameRegion = (l_Shot != null) || (a_Region < 0 && l_SameCell != null);
		m_currentShotData = l_Shot ?? l_SameRegion ?? l_SameCell ?? l_lstShots[0];
		Vector3 l_Contact = transform.position + transform.rotation * m_currentShotData.m_HitPosition;
		CGameSettings.m_ShotWorldContactPoint = CGameModuleHandler.Instance.GetBallPositionAsPerBatingGrid(l_Contact.z);
	}

	/// <summary>
	/// Difficulty of the region for this grid cell: L0 perfect, L1 good, L2 fair, L3 poor, L4 bad.
	/// </summary>
	private CGameSettings.EInlineFeedback GetShotSelectionFeedback(int a_Region)
	{
		CHitRegionTypes.GridType l_Grid;
		if (a_Region < 0 || BatsmanModuleHandler.m_BatsmanHitRegionData == null || !System.Enum.TryParse(m_strGridToHit, out l_Grid))
		{
			return CGameSettings.BallAndShotInSameRegion ? CGameSettings.EInlineFeedback.Fair_Shot_Selection : CGameSettings.EInlineFeedback.Bad_Shot_Selection;
		}
		foreach (CBatsmanBattingHitRegionData l_Data in BatsmanModuleHandler.m_BatsmanHitRegionData)
		{
			if (l_Data.m_GridType != l_Grid || l_Data.m_RegionType == null)
				continue;
			int l_Index = l_Data.m_RegionType.IndexOf((CHitRegionTypes.RegionType)a_Region);
			if (l_Index < 0 || l_Data.m_DifficultyLevel == null || l_Index >= l_Data.m_DifficultyLevel.Count)
				break;
			switch (l_Data.m_DifficultyLevel[l_Index])
			{
			case CHitRegionTypes.DifficultyLevel.L0: return CGameSettings.EInlineFeedback.Perfect_Shot_Selection;
			case CHitRegionTypes.DifficultyLevel.L1: return CGameSettings.EInlineFeedback.Good_Shot_Selection;
			case CHitRegionTypes.DifficultyLevel.L2: return CGameSettings.EInlineFeedback.Fair_Shot_Selection;
			case CHitRegionTypes.DifficultyLevel.L3: return CGameSettings.EInlineFeedback.Poor_Shot_Selection;
			default: return CGameSettings.EInlineFeedback.Bad_Shot_Selection;
			}
		}
		return CGameSettings.EInlineFeedback.Bad_Shot_Selection;
	}

	private PerfectRegionAnimationElement GetPerfectRegionElement()
	{
		int l_Index = GetAnimationIndexForCurrentShotForVisibility();
		CPerfectRegionAnimationValues l_Data = BatsmanModuleHandler.m_PerfectRegionData;
		if (l_Index >= 0)
			return l_Data.m_lstAnimations[l_Index];
		return (l_Data != null && l_Data.m_lstAnimations.Count > 0) ? l_Data.m_lstAnimations[0] : null;
	}

	/// <summary>
	/// Index of the current shot in the timing region list, or -1 when it has none.
	/// </summary>
	public int GetAnimationIndexForCurrentShotForVisibility()
	{
		CPerfectRegionAnimationValues l_Data = BatsmanModuleHandler.m_PerfectRegionData;
		if (m_currentShotData == null || l_Data == null)
			return -1;
		return l_Data.m_lstAnimations.FindIndex(aElement => aElement.m_BatsmanAnimations == m_currentShotData.m_Animation);
	}

	/// <summary>
	/// Moves the batsman across, over the time the ball needs to arrive, so the bat meets the ball.
	/// </summary>
	public void SlideBatsmanTillXContactPosition(float a_BallTravelTime)
	{
		float l_HitX = (m_currentShotData != null) ? m_currentShotData.m_HitPosition.x : 0.0f;
		float l_Distance = m_BallTargetPosition.x - (transform.position.x + l_HitX);
		if (a_BallTravelTime <= 0.0f)
		{
			transform.position += new Vector3(l_Distance, 0.0f, 0.0f);
			return;
		}
		m_fSlideSpeed = l_Distance / a_BallTravelTime;
		m_fSlideTime = a_BallTravelTime;
	}

	public void SetBatsmanAIShotAttribute(float a_Strength, float a_Elevation)
	{
		Strength = a_Strength;
		Elevation = a_Elevation;
	}

	public float GetStrikerStrength() { return Strength; }
	public float GetStrikerElevationAngle() { return Elevation; }
	/// <summary>
	/// Chance, out of 100, that a ball not in the shot's region still meets the bat.
	/// </summary>
	public float GetStrikerInLine() { return Accuracy; }
	public float GetStrikerTimingPercentage() { return CGameSettings.m_fShotTiming; }

	public CBatsmanTimingData GetStrikerTiming()
	{
		CBatsmanTimingData l_Timing = new CBatsmanTimingData();
		l_Timing.m_fTiming = CGameSettings.m_fShotTiming;
		l_Timing.m_eHitRegion = CGameSettings.BallHitRegion;
		l_Timing.m_eTimingFeedback = CGameSettings.TimingFeedback;
		return l_Timing;
	}
	#endregion

	#region Animation
	/// <summary>
	/// Plays a_Anim: the named state for the stance animations, else the animator flag of the
	/// animation (the run flags of the non-striker's machine carry "NS"). The previous flag is
	/// cleared first. a_fCrossFade and a_bRestart are kept for the callers; the flags restart the
	/// animation whatever they say.
	/// </summary>
	public void PlayAnimation(CAnimationEnums.BatsmanAnimation a_Anim, float a_fCrossFade = 0.0f, bool a_bRestart = false)
	{
		StartCreaseMove(a_Anim);
		if (Animator == null || CGameFSM.Instance == null)
			return;
		CHashId l_Hash = CGameFSM.Instance.AnimationHashIDs;
		ResetAnimatorBool();
		SetAnimatorSpeed(1.0f);
		switch (a_Anim)
		{
		case CAnimationEnums.BatsmanAnimation.batsman_alert_1:
		case CAnimationEnums.BatsmanAnimation.batsman_alert_2:
			PlayAnimationInAnimator(l_Hash.BT_StateStart);
			SetBool(l_Hash.BT_bIdle);
			break;
		case CAnimationEnums.BatsmanAnimation.batsman_alert_transition_1_to_2:
			SetBool(l_Hash.BT_bTransitionFromIdleToAlert);
			break;
		case CAnimationEnums.BatsmanAnimation.batsman_non_striker_idle:
			PlayAnimationInAnimator(l_Hash.BT_NSStateStart);
			break;
		case CAnimationEnums.BatsmanAnimation.batsman_non_striker_alert:
			SetBool(l_Hash.BT_bNSAlert);
			break;
		case CAnimationEnums.BatsmanAnimation.batsman_non_striker_alert_ready_to_walk:
			SetBool(l_Hash.BT_bNSReadyToRun);
			break;
		case CAnimationEnums.BatsmanAnimation.batsman_non_striker_return_to_crease:
			SetBool(l_Hash.BT_bNSReturnBack);
			break;
		case CAnimationEnums.BatsmanAnimation.Run:
			SetBool(m_bIsStriker ? l_Hash.BT_bShotToRun : l_Hash.BT_bNSRun);
			break;
		case CAnimationEnums.BatsmanAnimation.CompleteRun:
			SetBool(m_bIsStriker ? l_Hash.BT_bCompleteRun : l_Hash.BT_bNSCompleteRun);
			break;
		case CAnimationEnums.BatsmanAnimation.ConsecutiveRun:
			SetBool(m_bIsStriker ? l_Hash.BT_bConsecutiveRun : l_Hash.BT_bNSConsecutiveRun);
			break;
		case CAnimationEnums.BatsmanAnimation.CancelRun:
			SetBool(m_bIsStriker ? l_Hash.BT_bCancelRun : l_Hash.BT_bNSCancelRun);
			break;
		case CAnimationEnums.BatsmanAnimation.Runout:
			SetBool(m_bIsStriker ? l_Hash.BT_bRunout : l_Hash.BT_bNSRunout);
			break;
		case CAnimationEnums.BatsmanAnimation.OtherGotRunout:
			SetBool(m_bIsStriker ? l_Hash.BT_bOtherGotRunout : l_Hash.BT_bNSOtherGotRunout);
			break;
		case CAnimationEnums.BatsmanAnimation.MissedBall:
			SetBool(l_Hash.BT_bMissedBall);
			break;
		default:
			SetBool(GetShotHash(a_Anim));
			break;
		}
	}

	/// <summary>
	/// Plays the chosen shot at the speed that brings its hit frame to the ball, blended by
	/// m_ShotAnimationWeight.
	/// </summary>
	public void PlayShotAnimation()
	{
		if (m_currentShotData == null)
			return;
		PlayAnimation(m_currentShotData.m_Animation);
		if (Animator != null)
		{
			SetAnimatorParameter(CGameFSM.Instance.AnimationHashIDs.BT_BlendTreeWeight, m_ShotAnimationWeight);
			SetAnimatorSpeed(CGameSettings.m_BatsmanAnimationTargetSpeed);
		}
		CGameSettings.m_bShotAnimationPlayed = true;
	}

	private static int GetShotHash(CAnimationEnums.BatsmanAnimation a_Anim)
	{
		string l_strType = (CGameSettings.ShotType == CGameSettings.EShotType.Lofted) ? "BT_bLoft_" : "BT_bGround_";
		return Animator.StringToHash(l_strType + a_Anim.ToString());
	}

	/// <summary>
	/// Animation event at the end of the striker's walk-in: the batting side's entry is over.
	/// </summary>
	public void AnimEventBatsmanGameEntry()
	{
		CGameFSM.Instance.RemoveSkipPage();
		CGameFSM.Instance.OnBattingEntryCompleted();
	}

	/// <summary>
	/// Animation event at the hit frame of a shot: the bat reaches the ball.
	/// </summary>
	public void AnimEventBallInBatZone()
	{
		CObjectBehaviourSingleton<CBallModuleHandler>.Instance.BallInBatZone();
	}

	private void SetBool(int a_Hash)
	{
		m_CurrentBoolHash = a_Hash;
		SetAnimatorParameter(a_Hash, true);
	}

	private void ResetAnimatorBool()
	{
		if (m_CurrentBoolHash != 0 && Animator != null)
		{
			SetAnimatorParameter(m_CurrentBoolHash, false);
		}
		m_CurrentBoolHash = 0;
	}
	#endregion

	#region Running
	/// <summary>
	/// The run-completing and turning animations carry the batsman into the crease he is running
	/// for; that move is made here.
	/// </summary>
	private void StartCreaseMove(CAnimationEnums.BatsmanAnimation a_Anim)
	{
		m_bMovingToCrease = (a_Anim == CAnimationEnums.BatsmanAnimation.CompleteRun || a_Anim == CAnimationEnums.BatsmanAnimation.ConsecutiveRun)
			&& (m_eRunningStatus == CBatsmanRunningState.ERunningStatus.RunningForStrikerEnd || m_eRunningStatus == CBatsmanRunningState.ERunningStatus.RunningForNonStrikerEnd);
	}

	protected override void OnFixGameUpdate(float a_fDeltaTime)
	{
		base.OnFixGameUpdate(a_fDeltaTime);

		if (m_fSlideTime > 0.0f)
		{
			float l_fStep = Mathf.Min(a_fDeltaTime, m_fSlideTime);
			transform.position += new Vector3(m_fSlideSpeed * l_fStep, 0.0f, 0.0f);
			m_fSlideTime -= l_fStep;
		}

		if (m_bMovingToCrease)
		{
			bool l_bToStrikerEnd = m_eRunningStatus == CBatsmanRunningState.ERunningStatus.RunningForStrikerEnd;
			float l_fCreaseZ = l_bToStrikerEnd ? CGameSettings.m_StrikerCreaseZPos : CGameSettings.m_NonStrikerCreaseZPos;
			// The bat is grounded just over the line.
			float l_fTargetZ = l_fCreaseZ + (l_bToStrikerEnd ? 0.5f : -0.5f);
			Vector3 l_Position = transform.position;
			l_Position.z = Mathf.MoveTowards(l_Position.z, l_fTargetZ, m_fSpeed * a_fDeltaTime);
			transform.position = l_Position;
			float l_fFeetZ = (m_FootSteps != null) ? m_FootSteps.position.z : l_Position.z;
			bool l_bReached = l_bToStrikerEnd ? (l_fFeetZ >= l_fCreaseZ || l_Position.z >= l_fTargetZ) : (l_fFeetZ <= l_fCreaseZ || l_Position.z <= l_fTargetZ);
			if (l_bReached)
			{
				m_bMovingToCrease = false;
				if (m_eRunningStatus == CBatsmanRunningState.ERunningStatus.RunningForStrikerEnd || m_eRunningStatus == CBatsmanRunningState.ERunningStatus.RunningForNonStrikerEnd)
				{
					AnimEventOnCompleteRun();
				}
			}
		}
	}

	/// <summary>
	/// The batsman has made his ground. Running for an end, he reaches it and his run is done; once
	/// both have made their ground after crossing, the run is scored (ScoreScored, unless a boundary
	/// set it) and a run asked for meanwhile starts. Already in his ground with another run asked
	/// for, he turns for it.
	/// </summary>
	public void AnimEventOnCompleteRun()
	{
		switch (m_eRunningStatus)
		{
		case CBatsmanRunningState.ERunningStatus.RunningForStrikerEnd:
			m_eRunningStatus = CBatsmanRunningState.ERunningStatus.ReachedStrikerEnd;
			break;
		case CBatsmanRunningState.ERunningStatus.RunningForNonStrikerEnd:
			m_eRunningStatus = CBatsmanRunningState.ERunningStatus.ReachedNonStrikerEnd;
			break;
		case CBatsmanRunningState.ERunningStatus.ReachedStrikerEnd:
		case CBatsmanRunningState.ERunningStatus.ReachedNonStrikerEnd:
			TurnForConsecutiveRun();
			return;
		default:
			return;
		}
		m_bMovingToCrease = false;

		if (m_bIsStriker)
		{
			CGameSettings.m_bStrikerARunCompleted = true;
			CGameSettings.m_iStrikerScoreForRunning++;
		}
		else
		{
			CGameSettings.m_bNonStrikerARunCompleted = true;
			CGameSettings.m_iNonStrikerScoreForRunning++;
		}

		if (CGameSettings.m_bBatsmanCrossOverDone && CGameSettings.m_bStrikerARunCompleted && CGameSettings.m_bNonStrikerARunCompleted)
		{
			BatsmanModuleHandler.m_ProvisionalRuns++;
			if (!CGameSettings.m_bBoundaryHit)
			{
				CGameSettings.ScoreScored = BatsmanModuleHandler.m_ProvisionalRuns;
			}
			CGameSettings.m_bBatsmanCrossOverDone = false;
			// A run asked for while this one was being completed starts now.
			if (CGameSettings.m_bQueueContinuousRun)
			{
				CGameSettings.m_bQueueContinuousRun = false;
				CGameSettings.m_bBatsmanRunningStarted = true;
				CGameFSM.Instance.StrikerChangeStateTo(CStrikerState.StateEvents.Run);
				CGameFSM.Instance.NonStrikerChangeStateTo(CNonStrikerState.StateEvents.Run);
			}
		}
	}

	private void TurnForConsecutiveRun()
	{
		if (m_bIsStriker && CGameSettings.m_bStrikerConsecutiveRun)
		{
			CGameSettings.m_bStrikerConsecutiveRun = false;
			CGameFSM.Instance.StrikerChangeStateTo(CStrikerState.StateEvents.ConsecutiveRun);
		}
		else if (!m_bIsStriker && CGameSettings.m_bNonStrikerConsecutiveRun)
		{
			CGameSettings.m_bNonStrikerConsecutiveRun = false;
			CGameFSM.Instance.NonStrikerChangeStateTo(CNonStrikerState.StateEvents.ConsecutiveRun);
		}
	}
	#endregion
}
