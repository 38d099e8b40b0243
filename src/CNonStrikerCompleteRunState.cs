/*
 * Non-striker state that finishes a run at a crease. On entry, when the player is batting, it
 * picks the end to face from the parity of the provisional runs and the cancel flag, sets the
 * running status to match, and plays the complete-run animation. Each fixed update then compares
 * the bat tip's z with the crease z positions and fires AnimEventOnCompleteRun at most once per
 * case. Whenever the non-striker is out, it moves to Runout.
 */
using UnityEngine;

public class CNonStrikerCompleteRunState : CNonStrikerState
{
    /// <summary>
    /// One-shot guards for the three triggers in FixGameUpdate. They are cleared on every entry, so
    /// each visit can fire each trigger once.
    /// </summary>
    private bool m_bRunCheckNonStrikerEnd = false;
    private bool m_bRunCheckStrikerEnd = false;
    private bool m_bRunCheckConsecutiveRun = false;
    /// <summary>
    /// These crease targets are used only to aim the rotation. z +10.06 is the striker end and z
    /// -10.06 is the non-striker end.
    /// </summary>
    private Vector3 m_StrikerEndPosition = new Vector3(1.5f, 0, 10.06f);
    private Vector3 m_NonStrikerEndPosition = new Vector3(1.5f, 0, -10.06f);
    public CNonStrikerCompleteRunState() : base()
    {
    }
    public override void Initialize()
    {
        base.Initialize();
        m_stateEvent = CNonStrikerState.StateEvents.CompleteRun;
    }
    public override void OnEnter()
    {
        base.OnEnter();

        Vector3 vecPos = Vector3.zero;
        m_bRunCheckNonStrikerEnd = false;
        m_bRunCheckStrikerEnd = false;
        m_bRunCheckConsecutiveRun = false;
        // When the player is not batting, neither the rotation nor ERunningStatus is changed here.
        // The crease checks below then work from whatever status the non-striker already had.
        if (CGameSettings.IsPlayerBatting)
        {
            // Even provisional runs send the non-striker to the striker end, and odd ones send it
            // back to its own end; a cancelled run reverses the choice. For example, 1 run with no
            // cancel faces z -10.06, and with m_bCancelTheRunNow set it faces z +10.06.
            if (NonStriker.BatsmanModuleHandler.m_ProvisionalRuns % 2 == 0)
            {
                vecPos = m_StrikerEndPosition;
                NonStriker.ERunningStatus = CBatsmanRunningState.ERunningStatus.RunningForStrikerEnd;
                if (CGameSettings.m_bCancelTheRunNow)
                {
                    vecPos = m_NonStrikerEndPosition;
                    NonStriker.ERunningStatus = CBatsmanRunningState.ERunningStatus.RunningForNonStrikerEnd;
                }
            }
            else
            {
                vecPos = m_NonStrikerEndPosition;
                NonStriker.ERunningStatus = CBatsmanRunningState.ERunningStatus.RunningForNonStrikerEnd;
                if (CGameSettings.m_bCancelTheRunNow)
                {
                    vecPos = m_StrikerEndPosition;
                    NonStriker.ERunningStatus = CBatsmanRunningState.ERunningStatus.RunningForStrikerEnd;
                }
            }
            NonStriker.transform.rotation = CUtilities.GetRotationForLookAt(vecPos, NonStriker.transform);
        }

        NonStriker.PlayAnimation(CAnimationEnums.BatsmanAnimation.CompleteRun, 0);
        // Checked on entry as well as every tick, so a batsman who is already out goes straight to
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
            if (NonStriker.m_BatBoneTip != null)
            {
                // Crossing is judged by the bat tip, not the body. Heading to the striker end, the
                // tip must reach at least the striker crease z; heading back, it must reach at
                // most the non-striker crease z.
                float batBoneTipFloatZ = NonStriker.m_BatBoneTip.position.z;
                if (NonStriker.ERunningStatus == CBatsmanRunningState.ERunningStatus.RunningForStrikerEnd && batBoneTipFloatZ >= CGameSettings.m_StrikerCreaseZPos && (m_bRunCheckStrikerEnd == false))
                {
                    m_bRunCheckStrikerEnd = true;
                    NonStriker.AnimEventOnCompleteRun();
                }
                if (NonStriker.ERunningStatus == CBatsmanRunningState.ERunningStatus.RunningForNonStrikerEnd && batBoneTipFloatZ <= CGameSettings.m_NonStrikerCreaseZPos && (m_bRunCheckNonStrikerEnd == false))
                {
                    m_bRunCheckNonStrikerEnd = true;
                    NonStriker.AnimEventOnCompleteRun();
                }
                // Once the status has become one of the Reached values, a pending consecutive run
                // from either batsman fires the event one more time. This also happens only once
                // per entry.
                if (NonStriker.ERunningStatus == CBatsmanRunningState.ERunningStatus.ReachedStrikerEnd || NonStriker.ERunningStatus == CBatsmanRunningState.ERunningStatus.ReachedNonStrikerEnd)
                {
                    if ((CGameSettings.m_bStrikerConsecutiveRun || CGameSettings.m_bNonStrikerConsecutiveRun) == true)
                    {
                        if (m_bRunCheckConsecutiveRun == false)
                        {
                            m_bRunCheckConsecutiveRun = true;
                            NonStriker.AnimEventOnCompleteRun();
                        }
                    }
                }
            }
            // Tested every tick, even when the bat-tip bone is missing.
            if (NonStriker.m_IsBatsmanOut)
            {
                m_NonStrikerFSM.TransitionTo(StateEvents.Runout);
            }
        }
    }
}
