/*
 * Moves the ball along a precomputed bowling trajectory, one stored point per fixed update, while
 * watching for wides, misses, contact with the batsman and the AI batsman's shot timing. OnEnter
 * copies the trajectory points from the bowling module into a private dictionary, makes the
 * rigidbody kinematic so physics does not fight the scripted motion, and re-arms the per-delivery
 * flags. FixGameUpdate steps the enumerator only while the shared isBowlingProjectileUpdating
 * setting is true; OnEnter sets it and OnExit clears it. GameUpdate compares the ball's z with the
 * striker stumps' z captured on entry, and TriggerEnter runs the LBW path. OnExit restores a
 * non-kinematic rigidbody and drops the copied points.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Bowling ball state.
/// </summary>
public class CBallBowlingProjectile : CBallState
{
	private Transform m_ballTransform;

    /// <summary>
    /// Z of the striker's stumps, refreshed in OnEnter. The wide check fires once the ball passes
    /// it, and the miss check fires once the ball is one unit beyond it.
    /// </summary>
    private float m_stumpZ = 10f;

    /// <summary>
    /// Set in OnEnter and cleared the first time the ball passes m_stumpZ, so the wide check and
    /// the nets reset run once per delivery.
    /// </summary>
    private bool m_bCheckForWide = false;
    /// <summary>
    /// Limits the tutorial batting-button setup in FixGameUpdate to one successful run per
    /// delivery. It is reset in OnEnter.
    /// </summary>
    private bool m_ftueCalledOnce = false;

    private bool m_CheckForBallMissed = true;

    /// <summary>
    /// Advanced once per FixGameUpdate. Each step places the ball at the next stored point, in the
    /// dictionary's enumeration order.
    /// </summary>
    IEnumerator<KeyValuePair<float, CBallPositionNTime> > m_enumerator;
    /// <summary>
    /// Private copy of the bowling module's trajectory points, keyed by float. OnExit sets it to
    /// null.
    /// </summary>
    Dictionary<float, CBallPositionNTime> m_TempBallPositionsDicstionary;
    /// <summary>
    /// Stops TriggerEnter from running the LBW path more than once per delivery.
    /// </summary>
    bool m_bBodyHitOnce = false;
    /// <summary>
    /// Makes the pitch-bounce sound play only for the first point at or below 0.1 height.
    /// </summary>
    bool m_IsBallHitGround = false;

    bool m_IsWicketkeeperInitialized = false;

    /// <summary>
    /// Seconds left before the AI batsman's shot should start. It is set in OnEnter and counted
    /// down in FixGameUpdate by the fixed delta.
    /// </summary>
    float m_BallTravelTime = 0f;
    bool m_bShotAnimationTriggered = false;

    public CBallBowlingProjectile() : base() {}

	public override void Initialize()
	{
		base.Initialize();
		m_stateEvent = CBallState.StateEvents.BowlingProjectile;
	}

    public override void OnEnter()
    {
        base.OnEnter();

        // Captured once per delivery, because the wide and miss checks in GameUpdate compare
        // against this value.
        m_stumpZ = CObjectBehaviourSingleton<CStumpsModuleHandler>.Instance.StrikerStumps.transform.position.z;

        GetBall.m_bBallHitAIDirection = false;
        GetBall.m_bBallHitAI = false;

        // Copy the trajectory so this state owns its own enumeration over it. The copy is dropped
        // in OnExit.
        m_TempBallPositionsDicstionary = new Dictionary<float, CBallPositionNTime>(CObjectBehaviourSingleton<CBowlingModuleHandler>.Instance.GetBowlingTrajectoryPointsList());
        // The enumerator starts before the first entry, so the first MoveNext in FixGameUpdate
        // lands on the first trajectory point.
        m_enumerator = m_TempBallPositionsDicstionary.GetEnumerator();
        m_enumerator.Reset();

        // Debug-only markers: three small spheres at the start, bounce and end positions from the
        // bowling data.
        if(CDebugSettings.Instance.isBowlingPointsDebuggingOn)
        {
            GameObject l_sky0 = GameObject.CreatePrimitive(PrimitiveType.Sphere);
            l_sky0.name = "_StartPoint";

            GameObject l_sky1 = GameObject.CreatePrimitive(PrimitiveType.Sphere);
            l_sky1.name = "_BouncePoint";

            GameObject l_sky2 = GameObject.CreatePrimitive(PrimitiveType.Sphere);
            l_sky2.name = "_EndPoint";

            float l_Size = .1f;
            l_sky0.transform.localScale = l_sky1.transform.localScale = l_sky2.transform.localScale = new Vector3(l_Size, l_Size, l_Size);

            CBowlingData l_BowlingData = CGameModuleHandler.Instance.BowlingData;

            l_sky0.transform.position = l_BowlingData.startPosition;
            l_sky1.transform.position = l_BowlingData.BouncePosition;
            l_sky2.transform.position = l_BowlingData.endPosition;
        }

        m_ballTransform =  CObjectBehaviourSingleton<CBallModuleHandler>.Instance.Ball.m_transform;

        // The ball is moved by setting its transform directly, so gravity is off and the body is
        // kinematic. The collider stays on so trigger contacts such as the body hit still arrive.
        GetBall.m_rigidBody.useGravity = false;
        GetBall.m_rigidBody.isKinematic = true;
		GetBall.m_collider.enabled = true;

        CGameSettings.m_TimeForDelivery = Time.timeSinceLevelLoad;

        m_ftueCalledOnce = false;

        // Gate for FixGameUpdate's trajectory stepping, cleared in OnExit.
        CGameSettings.isBowlingProjectileUpdating = true;

        if(CGameSettings.IsPlayerBatting)
        {
            GetBall.EnableCircle();
        }

        CObjectBehaviourSingleton<CBallModuleHandler>.Instance.EnableShadow();

        // picking AI decisions here
        if(!GetBall.m_bBallHitAIDirection && !CGameSettings.IsPlayerBatting)
        {
            // For an AI batsman, the shot is chosen now and the direction is flagged as picked, so
            // this block runs once per entry.
            GameFSM.InitiateBattingAIShots();
            GetBall.m_bBallHitAIDirection = true;

            // batsman animation time calculations : START
            float l_fBatsmanAnimationTime = GameFSM.GetUpdatedBatsmanHitFrameNumber() / (float)CGameSettings.ANIMATION_FRAME_PER_SECOND; // gets hitframe/30 means animation time

            float l_fFoundZ = CGameSettings.m_ShotWorldContactPoint.z;
            // Time at which the trajectory reaches the shot's contact z, read from the trajectory
            // point found for that z.
            float l_fBallTravelTime = CGameModuleHandler.Instance.GetBallPointInTrajectoryForZ(l_fFoundZ).m_time;

            // Delay before starting the swing, so that the hit frame coincides with the ball
            // reaching the contact point. Example: a contact time of 0.9 s and an animation time
            // of 0.5 s give m_BallTravelTime = 0.4 s.
            m_BallTravelTime = l_fBallTravelTime - l_fBatsmanAnimationTime;

            // If the ball arrives before the animation could reach its hit frame, the animation is
            // sped up by animation time over travel time. For example, 0.5 s over 0.4 s gives
            // 1.25. m_BallTravelTime is then negative, so FixGameUpdate starts the shot on its
            // first step.
            if(m_BallTravelTime < 0f)
            {
                CGameSettings.m_BatsmanAnimationTargetSpeed = l_fBatsmanAnimationTime / l_fBallTravelTime;
            }
            else
            {
                CGameSettings.m_BatsmanAnimationTargetSpeed = 1f;
            }
            // batsman animation time calculations : END
        }

        // Re-arm the once-per-delivery checks. These are fields, so without this they would keep
        // their values from the previous delivery.
        m_bCheckForWide = true;
        m_bBodyHitOnce = false;
        m_IsBallHitGround = false;
        m_bShotAnimationTriggered = false;
        m_IsWicketkeeperInitialized = false;
        m_CheckForBallMissed = true;
    }

	public override void OnExit()
	{
        // Stops FixGameUpdate from stepping the trajectory, and hands the ball back to physics for
        // the state that follows.
        CGameSettings.isBowlingProjectileUpdating = false;
        GetBall.DisableCircle();
        CObjectBehaviourSingleton<CBallModuleHandler>.Instance.DisableShadow();

        GetBall.m_rigidBody.isKinematic = false;
		GetBall.m_collider.enabled = true;

        m_BallTravelTime = 0f;

	    m_TempBallPositionsDicstionary = null;

        base.OnExit();
	}

    /// <summary>
    /// Debug fielding shortcut that returns false unless the debug flag is on. With the flag on,
    /// the striker plays a lofted straight-shot animation from z &gt;= -1, and a bat hit is
    /// reported once z reaches 6.
    /// </summary>
    bool isBallBatHit_Cheat()
    {
        bool l_Result = false;

        if(CDebugSettings.Instance.UseOnceForFieldingCheat)
		{
            if(m_ballTransform.position.z >= -1f)
            {
                GameFSM.GetStriker().PlayAnimation(CAnimationEnums.BatsmanAnimation.H2_FrontFoot_StraightShot_Loft);
            }

			if(m_ballTransform.position.z >= 6f)
			{
                l_Result = true;
			}
		}

        return l_Result;
    }

    public override void TriggerEnter(Collider aCollider)
    {
        base.TriggerEnter(aCollider);

        // Contacts on layer 16 while the ball cannot be hit are handled as the ball striking the
        // batsman, at most once per delivery through m_bBodyHitOnce.
        if (aCollider.gameObject.layer == 16)
        {
            if (CGameSettings.BallCanBeHit == false && m_bBodyHitOnce == false)
            {
                // While any of these three batting tutorial steps tests complete, the contact is
                // only logged. m_bBodyHitOnce also stays false, so a later contact is still
                // processed.
                if (CGameFSM.Instance.FTUEManager.TestConditions(CFTUEManager.eFTUEStatus.Batting, CFTUEManager.eFTUEState.BattingGround, CFTUEManager.eFTUEStateStatus.Complete) ||
                CGameFSM.Instance.FTUEManager.TestConditions(CFTUEManager.eFTUEStatus.Batting, CFTUEManager.eFTUEState.BattingLoft, CFTUEManager.eFTUEStateStatus.Complete) ||
                CGameFSM.Instance.FTUEManager.TestConditions(CFTUEManager.eFTUEStatus.Batting, CFTUEManager.eFTUEState.BattingGeneralShot, CFTUEManager.eFTUEStateStatus.Complete))
                {
                    DebugUtils.Log("ON PAD HIT>>>> Tutorial is on : CGameSettings.BallCanBeHit : " + CGameSettings.BallCanBeHit + " Ball Hit : " + CGameSettings.m_bBallHit);
                }
                else
                {
                    DebugUtils.Log("ON PAD HIT>>>> CHECKING FOR LBW : CGameSettings.BallCanBeHit : " + CGameSettings.BallCanBeHit + " Ball Hit : " + CGameSettings.m_bBallHit);

                    m_bBodyHitOnce = true;

                    // When the contact point and the swipe are in different regions, the timing is
                    // graded Missed and any Lucky feedback is cleared.
                    if (CGameSettings.BallAndShotInSameRegion == false)
                    {
                        // Deciding timing feedback missed if contact point & swipe direction is in different region 
                        CGameSettings.TimingFeedback = CGameSettings.ETimingFeedback.Missed;

                        if (CGameSettings.LuckyFeedback == CGameSettings.EIsLuckyFeedback.Lucky)
                        {
                            CGameSettings.LuckyFeedback = CGameSettings.EIsLuckyFeedback.None;
                        }
                    }

                    // LBW is evaluated only if the ball has not already been hit.
                    if (CGameSettings.m_bBallHit == false)
                    {
                        CGameModuleHandler.Instance.CheckForLBW();
                    }
                    
                    CheckForResetForNets();

                    CGameModuleHandler.Instance.TriggerTimingPopup();

                    GameFSM.PlayIngameEventSounds(SoundType.sfx_cricket_inGame_ball_hit_batsman_01, CGameFSM.ModuleHandler.GetStriker().transform.position);
                }
            }
        }
    }

    public override void GameUpdate(float a_fDeltaTime)
    {
        base.GameUpdate(a_fDeltaTime);

        // When the debug shortcut reports a hit, the game state goes to Idle. If the ball is still
        // in its bowling state, the shot is marked and played before BallHit is raised.
        if (isBallBatHit_Cheat())
        {
            CGameFSM.ModuleHandler.InGameChangeStateTo(CInGameState.StateEvents.Idle);

            if (CObjectBehaviourSingleton<CBallModuleHandler>.Instance.IsBallInBowlingState())
            {
                CGameSettings.m_bIsShotHit = true;
                GetBall.PlayShot();
            }

            GameFSM.BallHit();
        }

        if(m_bCheckForWide)
	    {
            // should not require fixed update
            if(m_ballTransform.position.z > m_stumpZ)
		    {
			    // Cleared before the check runs, so the wide check happens once, on the first
			    // frame the ball's z passes the stumps.
			    m_bCheckForWide=false;

			    CObjectBehaviourSingleton<CBallModuleHandler>.Instance.CheckIfWideBall();

			    CheckForResetForNets();
		    }
	    }

        if(m_CheckForBallMissed)
        {
            // Once the ball is a unit past the stumps without a hit, the aim circle is hidden and
            // the miss swoosh plays, once per delivery.
            if(m_ballTransform.position.z > m_stumpZ + 1f && !CGameSettings.m_bBallHit)
            {
                GetBall.DisableCircle();

                GameFSM.p_SoundManagerInstance.PlaySound(SoundType.sfx_cricket_inGame_missball_swoosh, 1.0f, 1.0f);

                m_CheckForBallMissed = false;
            }
        }
    }

    /// <summary>
    /// Checks for resetting the battingcontrol page which was disabled for nets.
    /// </summary>
    private void CheckForResetForNets()
    {
        // Acts only in Nets mode, where it shows the timing popup and marks the game as not ready
        // for reset.
        if(GameFSM.CurrentGameMode == CGameFSM.EGameMode.Nets)
		{					
			CGameModuleHandler.Instance.TriggerTimingPopup();
			GameModuleHandler.SetGameReadyForReset(false);
		}
    }

    public override void FixGameUpdate(float a_fDeltaTime)
    {
        base.FixGameUpdate(a_fDeltaTime);

        if (CGameSettings.isBowlingProjectileUpdating == true)
        {
            // Exactly one trajectory point per fixed step, so the ball's speed follows the spacing
            // of the stored points.
            m_enumerator.MoveNext();

            // Entries with a null value are skipped, which leaves the ball where it was.
            if(m_enumerator.Current.Value != null)
            {
                Vector3 l_BallPosition = m_enumerator.Current.Value.m_position;
                m_ballTransform.position = l_BallPosition;

                if(GetBall.AllowColorChange)
                {
                    // The aim circle is coloured by where the ball's z falls within the hit region
                    // in use.
                    float l_hitregion = Singleton<CHitRegionInUse>.Instance.GetRelativeValues(l_BallPosition.z);

                    GetBall.SetCircleColor(CObjectBehaviourSingleton<CBallModuleHandler>.Instance.GetColorFor(l_hitregion));
                }

                // The first point at or below 0.1 height counts as the bounce for the pitch sound.
                if(!m_IsBallHitGround && l_BallPosition.y <= .1f)
                {
                    CGameFSM.Instance.PlayIngameEventSounds(SoundType.sfx_cricket_inGame_ball_hit_pitch_01);
                    m_IsBallHitGround = true;
                }
            }

            if(!m_ftueCalledOnce)
            {
                if(
                GameFSM.FTUEManager.TestConditions(CFTUEManager.eFTUEStatus.Batting, CFTUEManager.eFTUEState.BattingBowlerStartRunning, CFTUEManager.eFTUEStateStatus.Complete) ||
                GameFSM.FTUEManager.TestConditions(CFTUEManager.eFTUEStatus.Batting, CFTUEManager.eFTUEState.BattingBallBouncePosition, CFTUEManager.eFTUEStateStatus.Complete) ||
                GameFSM.FTUEManager.TestConditions(CFTUEManager.eFTUEStatus.Batting, CFTUEManager.eFTUEState.BattingLoft, CFTUEManager.eFTUEStateStatus.Complete))
				{
                    // During the listed tutorial steps, once the ball crosses z = 0 the shot
                    // buttons are enabled instantly, with a tween duration of zero, and the
                    // tutorial's show event is raised. m_ftueCalledOnce is set only when the page
                    // exists, so a missing page is retried on the next step.
                    if(m_ballTransform.position.z > 0f)
                    {
                        CUIPage l_UIPage = GameFSM.GameUIManager.GetPageByEnum(CUIPage.EUIPageId.BATTING_CONTROL_PAGE);
					    if (l_UIPage != null)
					    {
                            m_ftueCalledOnce = true;

						    CBattingControlPage l_BattingControlPage = l_UIPage as CBattingControlPage;
						    l_BattingControlPage.m_ShotTween.duration = 0.0f;
						    l_BattingControlPage.EnableShotButtons();

						    GameFSM.FTUEManager.EventRaiseForShow();
                        }
                    }
			    }
            }

            // code for AI batsmanship
            if(!CGameSettings.IsPlayerBatting && !m_bShotAnimationTriggered)
            {
                // Counts down with the fixed delta. The AI shot starts once, at the first step
                // where the remaining time is zero or below.
                m_BallTravelTime -= a_fDeltaTime;
                if(m_BallTravelTime <= 0f)
                {
                    m_bShotAnimationTriggered = true;

                    GetBall.PlayShotInitiated();
                }
            }
            // code for AI batsmanship ENDS

            // initializing wicketkeeper
            if(!m_IsWicketkeeperInitialized && CGameFSM.Instance.CurrentGameMode != CGameFSM.EGameMode.Nets)
            {
                // Outside Nets, the wicketkeeper is started on the first fixed step of the
                // delivery.
                m_IsWicketkeeperInitialized = true;

                CObjectBehaviourSingleton<CWicketKeeperModuleHandler>.Instance.InitiateWicketkeeping();
            }
        }
    }
}
