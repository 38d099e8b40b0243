/*
 * Moves the striker between the wickets for one run. OnEnter picks the target end from the parity
 * of provisional runs, or hands straight to CompleteRun when a cancelled run finds the striker
 * already past the target line; otherwise it aims the striker and sets a run time of distance over
 * speed. Each fixed update steps the transform along that direction until the time runs out,
 * watches for the batsmen crossing to flag a consecutive run, handles a cancel made mid-run, and
 * switches both batsmen into run-out states when either is out.
 */
using UnityEngine;
using System.Collections;

public class CStrikerRunState : CStrikerState
{
    /// <summary>
    /// Unit ground-plane direction from the footstep point to the target, fixed in OnEnter.
    /// </summary>
    Vector3 m_vecDirection = new Vector3();
    /// <summary>
    /// Default only; OnEnter replaces it with Striker.Speed.
    /// </summary>
    float m_RunningSpeed = 7.5f;
    /// <summary>
    /// Total travel time in seconds; m_RemainingTime starts equal to it and counts down in
    /// FixGameUpdate.
    /// </summary>
    float m_RunningTime = 0.0f;
    float m_RemainingTime = 0.0f;
    Vector3 m_EndPosition ;
    /// <summary>
    /// Normal run targets sit at z 5.004 and -5.004; a cancelled run instead aims at z 10.06 or
    /// -10.06 with the same x.
    /// </summary>
    Vector3 m_StrikerEndPosition = new Vector3(-2.5f, 0.0f, 5.004f);
    Vector3 m_NonStrikerEndPosition = new Vector3(-2.5f, 0.0f, -5.004f);
    Vector3 m_FootStepPos;
    /// <summary>
    /// True while this state moves the striker itself; false once it has handed over to
    /// CompleteRun.
    /// </summary>
    bool m_RunOrCompleteRun = true;

    public CStrikerRunState() { }

    public override void Initialize()
    {
        base.Initialize();
        m_stateEvent = StateEvents.Run;
    }

    public override void OnEnter()
    {
        base.OnEnter();
        // Shared flags are reset per run: no run completed yet, and running has begun.
        CGameSettings.m_bStrikerARunCompleted = false;
        m_RunningSpeed = Striker.Speed;
        m_EndPosition = Vector3.zero;
        // Distances and end checks use the footsteps transform, not the striker root position.
        m_FootStepPos = GameFSM.GetStriker().m_FootSteps.position;

        CGameSettings.m_bBatsmanRunningStarted = true;
        m_RunOrCompleteRun = true;

        // Even provisional runs (0, 2, ...) head for the non-striker end at z -5.004, odd ones for
        // the striker end at z 5.004.
        if (Striker.BatsmanModuleHandler.m_ProvisionalRuns % 2 == 0)
        {
            m_EndPosition = m_NonStrikerEndPosition;
            Striker.ERunningStatus = CBatsmanRunningState.ERunningStatus.RunningForNonStrikerEnd;
            // A cancel flips the target to the striker end at z 10.06; if the footsteps are
            // already at z 5.004 or beyond, there is nothing to run and CompleteRun takes over.
            if (CGameSettings.m_bCancelTheRunNow)
            {
                m_EndPosition = m_StrikerEndPosition;
                Striker.ERunningStatus = CBatsmanRunningState.ERunningStatus.RunningForStrikerEnd;
                m_EndPosition.z = 10.06f;
                if ( m_FootStepPos.z >= 5.004f )
                {
                    m_RunOrCompleteRun = false;
                    Striker.transform.rotation = CUtilities.GetRotationForLookAt(m_EndPosition, Striker.transform);
                    m_StrikerFSM.TransitionTo(StateEvents.CompleteRun);
                }
            }
        }
        else
        {
            m_EndPosition = m_StrikerEndPosition;
            Striker.ERunningStatus = CBatsmanRunningState.ERunningStatus.RunningForStrikerEnd;
            // Mirror of the even case: a cancel aims at z -10.06 and hands over when the footsteps
            // are at z -5.004 or below.
            if (CGameSettings.m_bCancelTheRunNow)
            {
                m_EndPosition = m_NonStrikerEndPosition;
                Striker.ERunningStatus = CBatsmanRunningState.ERunningStatus.RunningForNonStrikerEnd;
                m_EndPosition.z = -10.06f;
                if ( m_FootStepPos.z <= -5.004f )
                {
                    m_RunOrCompleteRun = false;
                    Striker.transform.rotation = CUtilities.GetRotationForLookAt(m_EndPosition, Striker.transform);
                    m_StrikerFSM.TransitionTo(StateEvents.CompleteRun);
                }
            }
        }
        if (m_RunOrCompleteRun)
        {
            // Example: footsteps at (-2.5, 0, 4.5), target (-2.5, 0, -5.004) and speed 7.5 give
            // distance 9.504 and a run time of about 1.27 s.
            m_vecDirection = (m_EndPosition - m_FootStepPos);
            // y is zeroed so height differences neither tilt the direction nor add to the run
            // time.
            m_vecDirection.y = 0.0f;
            float l_Magnitude = m_vecDirection.magnitude;
            m_vecDirection.Normalize();

            m_RunningTime = l_Magnitude / m_RunningSpeed;
            m_RemainingTime = m_RunningTime;
            Striker.transform.rotation = CUtilities.GetRotationForLookAt(m_EndPosition, Striker.transform);
            Striker.PlayAnimation(CAnimationEnums.BatsmanAnimation.Run, 0.0f, true);
        }

		// Checked after the branches above, so an out batsman is sent to Runout even if
		// CompleteRun was just chosen.
		if ( Striker.m_IsBatsmanOut ) {
			m_StrikerFSM.TransitionTo(StateEvents.Runout);
		}
    }

    public override void OnExit()
    {
        base.OnExit();
    }

    public override void FixGameUpdate(float a_fDeltaTime)
    {
        base.FixGameUpdate(a_fDeltaTime);
        // Striker is read from the FSM singleton on each access; everything below needs it.
        if (Striker != null) 
        {
            Vector3 l_TempVec = Striker.transform.position;
            if (m_RunOrCompleteRun)
            {
                if (m_RemainingTime > 0.0f)
                {
                    // Each step moves the root by direction times speed times delta; at speed 7.5
                    // and a 0.02 s delta that is 0.15 units.
                    Striker.transform.position = l_TempVec + (
                    (m_vecDirection * m_RunningSpeed) * a_fDeltaTime);
                    m_RemainingTime -= a_fDeltaTime;

                    // Crossing is tested only until the shared flag is set, so the HUD call is not
                    // repeated while it stays set.
                    if (!(CGameSettings.m_bBatsmanCrossOverDone))
                    {
                        if (Striker.BatsmanModuleHandler.m_ProvisionalRuns % 2 == 0)
                        {
                            
                            // On an even run the striker heads toward negative z and the
                            // non-striker toward positive z, so they have crossed once the
                            // non-striker's footsteps have the larger z.
                            if (GameFSM.GetNonStriker().m_FootSteps.position.z > Striker.m_FootSteps.position.z)
                            {
                                GameFSM.ConsecutiveRunHUD(true);
                                CGameSettings.m_bBatsmanCrossOverDone = true;
                                // When the first-run tutorial step is complete, the second-run
                                // prompt is shown shortly after.
                                if (CGameFSM.Instance.FTUEManager.TestConditions(CFTUEManager.eFTUEStatus.Batting, CFTUEManager.eFTUEState.BattingFirstRun, CFTUEManager.eFTUEStateStatus.Complete))
                                {
                                    StartCoroutine(FTUESecondRunEnabler());
                                }
                            }
                            else if (CGameSettings.m_bCancelTheRunNow)
                            {
                                // A cancel before crossing retargets to z 10.06 and hands over to
                                // CompleteRun once the current footsteps reach z 5.004; until then
                                // the run continues.
                                m_EndPosition = m_StrikerEndPosition;
                                Striker.ERunningStatus = CBatsmanRunningState.ERunningStatus.RunningForStrikerEnd;
                                m_EndPosition.z = 10.06f;
                                m_FootStepPos = GameFSM.GetStriker().m_FootSteps.position;
                                if (m_FootStepPos.z >= 5.004f)
                                {
                                    m_RunOrCompleteRun = false;
                                    Striker.transform.rotation = CUtilities.GetRotationForLookAt(m_EndPosition, Striker.transform);
                                    m_StrikerFSM.TransitionTo(StateEvents.CompleteRun);
                                }
                            }
                        }
                        else
                        {
                            // Odd run: directions are reversed, so crossing means the
                            // non-striker's footsteps have the smaller z.
                            if (GameFSM.GetNonStriker().m_FootSteps.position.z < Striker.m_FootSteps.position.z)
                            {
                                GameFSM.ConsecutiveRunHUD(false);
                                CGameSettings.m_bBatsmanCrossOverDone = true;
                            }
                            else if (CGameSettings.m_bCancelTheRunNow)
                            {
                                m_EndPosition = m_NonStrikerEndPosition;
                                Striker.ERunningStatus = CBatsmanRunningState.ERunningStatus.RunningForNonStrikerEnd;
                                m_EndPosition.z = -10.06f;
                                m_FootStepPos = GameFSM.GetStriker().m_FootSteps.position;
                                if (m_FootStepPos.z <= -5.004f)
                                {
                                    m_RunOrCompleteRun = false;
                                    Striker.transform.rotation = CUtilities.GetRotationForLookAt(m_EndPosition, Striker.transform);
                                    m_StrikerFSM.TransitionTo(StateEvents.CompleteRun);
                                }
                            }
                        }
                    }
                }
                else if (m_RemainingTime < 0.0f)
                {
                    // m_RemainingTime stays negative, so this call repeats on every later update
                    // while this state remains active.
                    GameFSM.CheckForConsecutiveOrCompleteRun(true);
                }
            }
            // Runs every update, even after handing over to CompleteRun; the out batsman gets
            // Runout and the other gets OtherGotRunOut.
            if ( Striker.m_IsBatsmanOut ) {
				m_StrikerFSM.TransitionTo(StateEvents.Runout);
				GameFSM.NonStrikerChangeStateTo(CNonStrikerState.StateEvents.OtherGotRunOut);
			} else if(GameFSM.GetNonStriker().m_IsBatsmanOut) {
				m_StrikerFSM.TransitionTo(StateEvents.OtherGotRunOut);
				GameFSM.NonStrikerChangeStateTo(CNonStrikerState.StateEvents.Runout);
			}
        }
    }

    IEnumerator FTUESecondRunEnabler()
    {
        // After 0.1 s it raises the tutorial show event and enables the running control page
        // collider.
        yield return new WaitForSeconds(0.1f);
        GameFSM.FTUEManager.EventRaiseForShow();
        ((CRunningControlPage)GameFSM.GameUIManager.GetPageByEnum(CUIPage.EUIPageId.RUNNING_CONTROL_PAGE)).EnableCollider();
    }
}
