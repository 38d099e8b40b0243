/*
 * Non-striker running state that moves the batsman between the creases at constant speed. OnEnter
 * picks a target from provisional-run parity and the cancel flag, works out the run time from
 * distance and NonStriker.Speed, and turns the batsman to face the target; a cancel with the foot
 * already past z ±5.004 jumps straight to CompleteRun instead. Each FixGameUpdate steps the
 * transform along that direction, detects the two batsmen crossing, and handles a mid-run cancel.
 * When time runs out, it asks GameFSM to choose between a consecutive and a complete run. Run-outs
 * of either batsman are checked every tick and switch both FSMs together.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

public class CNonStrikerRunState : CNonStrikerState
{

    /// <summary>
    /// Unit direction on the ground plane from the foot position to the target, fixed in OnEnter.
    /// </summary>
    private Vector3 m_vecDirection;
    /// <summary>
    /// m_RunningTime is distance divided by speed. m_RemainingTime counts it down each tick, and
    /// the run ends when it goes negative.
    /// </summary>
    private float m_RunningTime;
    private float m_RunningSpeed;
    private float m_RemainingTime;
    private Vector3 m_EndPosition;
    /// <summary>
    /// The foot position, not the transform position, is the start of the distance measurement.
    /// </summary>
    private Vector3 m_FootStepPos;
    /// <summary>
    /// Becomes false once the state has handed off to CompleteRun. That stops all movement and
    /// end-of-run handling in FixGameUpdate.
    /// </summary>
    private bool m_RunOrCompleteRun = true;
    /// <summary>
    /// A normal run targets z ±5.004. A cancelled run overrides z to ±10.06, the crease line used
    /// by the other states.
    /// </summary>
    private Vector3 m_StrikerEndPosition = new Vector3(1.5f, 0, 5.004f);
    private Vector3 m_NonStrikerEndPosition = new Vector3(1.5f, 0, -5.004f);
    public CNonStrikerRunState() : base()
    {
    }
    public override void Initialize()
    {
        base.Initialize();
        m_stateEvent = CNonStrikerState.StateEvents.Run;
    }

    public override void OnEnter()
    {
        base.OnEnter();
        // Shared flags are reset here: no run has been completed yet, and running has started.
        CGameSettings.m_bNonStrikerARunCompleted = false;
        m_RunningSpeed = NonStriker.Speed;
        m_EndPosition = Vector3.zero;
        m_FootStepPos = GameFSM.GetNonStriker().m_FootSteps.position;
        CGameSettings.m_bBatsmanRunningStarted = true;
        m_RunOrCompleteRun = true;

        // Even provisional runs send the non-striker to the striker end, and odd runs send it
        // back; a cancel reverses the target.
        if (NonStriker.BatsmanModuleHandler.m_ProvisionalRuns % 2 == 0)
        {
            m_EndPosition = m_StrikerEndPosition;
            NonStriker.ERunningStatus = CBatsmanRunningState.ERunningStatus.RunningForStrikerEnd;

            if (CGameSettings.m_bCancelTheRunNow)
            {
                m_EndPosition = m_NonStrikerEndPosition;
                NonStriker.ERunningStatus = CBatsmanRunningState.ERunningStatus.RunningForNonStrikerEnd;
                // For a cancel heading back, if the foot is already at z -5.004 or further toward
                // that crease, movement is skipped. The batsman turns to face the crease and the
                // FSM moves to CompleteRun.
                m_EndPosition.z = -10.06f;
                if (m_FootStepPos.z <= -5.004f)
                {
                    m_RunOrCompleteRun = false;
                    NonStriker.transform.rotation = CUtilities.GetRotationForLookAt(m_EndPosition, NonStriker.transform);
                    m_NonStrikerFSM.TransitionTo(StateEvents.CompleteRun);
                }
            }
        }
        else
        {
            m_EndPosition = m_NonStrikerEndPosition;
            NonStriker.ERunningStatus = CBatsmanRunningState.ERunningStatus.RunningForNonStrikerEnd;

            if (CGameSettings.m_bCancelTheRunNow)
            {
                m_EndPosition = m_StrikerEndPosition;
                NonStriker.ERunningStatus = CBatsmanRunningState.ERunningStatus.RunningForStrikerEnd;
                // Mirror of the cancel case above for the striker end. Here the check is the foot
                // at z 5.004 or beyond.
                m_EndPosition.z = 10.06f;
                if (m_FootStepPos.z >= 5.004f)
                {
                    m_RunOrCompleteRun = false;
                    NonStriker.transform.rotation = CUtilities.GetRotationForLookAt(m_EndPosition, NonStriker.transform);
                    m_NonStrikerFSM.TransitionTo(StateEvents.CompleteRun);
                }
            }
        }
        if (m_RunOrCompleteRun)
        {
            // y is zeroed first so height differences do not add to the distance. Worked example:
            // a foot at z -10.06 and a target of (1.5, 0, 5.004) with the same x give a distance
            // of 15.064. At a speed of 6 the run lasts about 2.51 seconds.
            m_vecDirection = m_EndPosition - m_FootStepPos;
            m_vecDirection.y = 0;

            float Magnitude = m_vecDirection.magnitude;

            m_vecDirection.Normalize();

            m_RunningTime = Magnitude / m_RunningSpeed;
            m_RemainingTime = m_RunningTime;
            NonStriker.transform.rotation = CUtilities.GetRotationForLookAt(m_EndPosition, NonStriker.transform);
            NonStriker.PlayAnimation(CAnimationEnums.BatsmanAnimation.Run, 0);
        }
        // Checked even after a transition to CompleteRun above, so an out batsman still ends in
        // Runout.
        if (NonStriker.m_IsBatsmanOut)
        {
            m_NonStrikerFSM.TransitionTo(StateEvents.Runout);
        }

    }
    public override void OnExit()
    {
        base.OnExit();
    }

    public override void FixGameUpdate(float a_fDeltaTime)
    {
        base.FixGameUpdate(a_fDeltaTime);
        if (NonStriker != null)
        {
            // Although named StrikerPos, this holds the non-striker's position.
            Vector3 StrikerPos = NonStriker.transform.position;
            if (m_RunOrCompleteRun)
            {
                // Each tick with time left moves speed times delta along the direction, so the
                // batsman can overshoot the distance by up to one step. A remaining time of
                // exactly zero takes neither branch.
                if (m_RemainingTime > 0)
                {
                    NonStriker.transform.position = StrikerPos + (m_vecDirection * m_RunningSpeed * a_fDeltaTime);
                    m_RemainingTime -= a_fDeltaTime;

                    // Crossover and mid-run cancels are examined only until the shared crossover
                    // flag is set. After that, the batsman just keeps moving.
                    if (CGameSettings.m_bBatsmanCrossOverDone == false)
                    {
                        // With even runs the non-striker heads toward +z, so a crossover is
                        // detected when the striker's foot z drops below the non-striker's. The
                        // odd case uses the opposite comparison.
                        if (NonStriker.BatsmanModuleHandler.m_ProvisionalRuns % 2 == 0)
                        {
                            if (GameFSM.GetStriker().m_FootSteps.position.z < NonStriker.m_FootSteps.position.z)
                            {
                                GameFSM.ConsecutiveRunHUD(true);
                                CGameSettings.m_bBatsmanCrossOverDone = true;
                                // When the FTUE manager reports the batting first-run condition as
                                // complete, FTUESecondRunEnabler is started.
                                if (CGameFSM.Instance.FTUEManager.TestConditions(CFTUEManager.eFTUEStatus.Batting, CFTUEManager.eFTUEState.BattingFirstRun, CFTUEManager.eFTUEStateStatus.Complete))
                                {
                                    StartCoroutine(FTUESecondRunEnabler());
                                }
                            }
                            else if (CGameSettings.m_bCancelTheRunNow)
                            {
                                // A cancel before the crossover retargets to z -10.06 and rereads
                                // the foot position. The state hands off to CompleteRun only when
                                // the foot is already at z -5.004 or beyond. The direction and
                                // remaining time set in OnEnter are not recomputed here.
                                m_EndPosition = m_NonStrikerEndPosition;
                                NonStriker.ERunningStatus = CBatsmanRunningState.ERunningStatus.RunningForNonStrikerEnd;
                                m_EndPosition.z = -10.06f;
                                m_FootStepPos = GameFSM.GetNonStriker().m_FootSteps.position;
                                if (m_FootStepPos.z <= -5.004f)
                                {
                                    m_RunOrCompleteRun = false;
                                    NonStriker.transform.rotation = CUtilities.GetRotationForLookAt(m_EndPosition, NonStriker.transform);
                                    m_NonStrikerFSM.TransitionTo(StateEvents.CompleteRun);
                                }
                            }
                        }
                        else
                        {
                            if (GameFSM.GetStriker().m_FootSteps.position.z > NonStriker.m_FootSteps.position.z)
                            {
                                // The odd case reports the crossover with false instead of true
                                // and starts no tutorial step.
                                GameFSM.ConsecutiveRunHUD(false);
                                CGameSettings.m_bBatsmanCrossOverDone = true;
                            }
                            else if (CGameSettings.m_bCancelTheRunNow)
                            {
                                // Mirror of the even-run cancel: the target is z 10.06, with a
                                // hand-off once the foot is at z 5.004 or beyond.
                                m_EndPosition = m_StrikerEndPosition;
                                NonStriker.ERunningStatus = CBatsmanRunningState.ERunningStatus.RunningForStrikerEnd;
                                m_EndPosition.z = 10.06f;
                                m_FootStepPos = GameFSM.GetNonStriker().m_FootSteps.position;
                                if (m_FootStepPos.z >= 5.004f)
                                {
                                    m_RunOrCompleteRun = false;
                                    NonStriker.transform.rotation = CUtilities.GetRotationForLookAt(m_EndPosition, NonStriker.transform);
                                    m_NonStrikerFSM.TransitionTo(StateEvents.CompleteRun);
                                }
                            }
                        }
                    }
                }
                else if (m_RemainingTime < 0)
                {
                    // Called on every tick that finds the remaining time below zero while this
                    // state is still active. GameFSM decides whether a consecutive or a complete
                    // run follows.
                    GameFSM.CheckForConsecutiveOrCompleteRun(false);
                }
            }
            // A non-striker run-out takes priority: it goes to Runout, and the striker is told the
            // other batsman was run out. Otherwise, a run-out striker triggers the reverse pair.
            if (NonStriker.m_IsBatsmanOut)
            {
                m_NonStrikerFSM.TransitionTo(StateEvents.Runout);
                GameFSM.StrikerChangeStateTo(CStrikerState.StateEvents.OtherGotRunOut);
            }
            else if (GameFSM.GetStriker().m_IsBatsmanOut)
            {
                m_NonStrikerFSM.TransitionTo(StateEvents.OtherGotRunOut);
                GameFSM.StrikerChangeStateTo(CStrikerState.StateEvents.Runout);
            }
        }
    }

    IEnumerator FTUESecondRunEnabler()
    {
        // Runs as a coroutine so the 0.1 second wait does not hold up the fixed update that
        // started it.
        yield return new WaitForSeconds(0.1f);
        GameFSM.FTUEManager.EventRaiseForShow();
        (GameFSM.GameUIManager.GetPageByEnum(CUIPage.EUIPageId.RUNNING_CONTROL_PAGE) as CRunningControlPage).EnableCollider();
    }
}
