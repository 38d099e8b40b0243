/*
 * Striker counterpart of the complete-run state. On entry, when the player is batting, it picks
 * the end from provisional-run parity and the cancel flag, sets ERunningStatus, faces that end,
 * and plays the complete-run animation. Each fixed update compares the bat tip's z with the crease
 * positions to fire AnimEventOnCompleteRun once per case. It moves to Runout when the striker is
 * out.
 */
using UnityEngine;

public class CStrikerCompleteRunState : CStrikerState
{
    /// <summary>
    /// One-shot guards, reset on every entry, so each trigger fires at most once per visit.
    /// </summary>
    private bool m_bRunCheckNonStrikerEnd = false;
    private bool m_bRunCheckStrikerEnd = false;
    private bool m_bRunCheckConsecutiveRun = false;
    private Vector3 m_StrikerEndPosition = new Vector3(-2.5f, 0, 10.06f);
    private Vector3 m_NonStrikerEndPosition = new Vector3(-2.5f, 0, -10.06f);
    public CStrikerCompleteRunState() : base()
    {
    }
    public override void Initialize()
    {
        base.Initialize();
        m_stateEvent = CStrikerState.StateEvents.CompleteRun;
    }
    public override void OnEnter()
    {
        base.OnEnter();
        m_bRunCheckNonStrikerEnd = false;
        m_bRunCheckStrikerEnd = false;
        m_bRunCheckConsecutiveRun = false;

        Vector3 vecPos = Vector3.zero;
        // When the player is not batting, rotation and status are left as they were, so the checks
        // below depend on a status set elsewhere.
        if (CGameSettings.IsPlayerBatting)
        {
            // The striker's choice is the reverse of the non-striker's. Even provisional runs
            // point it to the non-striker end at z -10.06, odd runs to the striker end at z
            // +10.06, and a cancel swaps them. For example, 2 runs with a cancel give z +10.06 and
            // RunningForStrikerEnd.
            if (Striker.BatsmanModuleHandler.m_ProvisionalRuns % 2 == 0)
            {
                vecPos = m_NonStrikerEndPosition;
                Striker.ERunningStatus = CBatsmanRunningState.ERunningStatus.RunningForNonStrikerEnd;
                if (CGameSettings.m_bCancelTheRunNow)
                {
                    vecPos = m_StrikerEndPosition;
                    Striker.ERunningStatus = CBatsmanRunningState.ERunningStatus.RunningForStrikerEnd;
                }
            }
            else
            {
                vecPos = m_StrikerEndPosition;
                Striker.ERunningStatus = CBatsmanRunningState.ERunningStatus.RunningForStrikerEnd;
                if (CGameSettings.m_bCancelTheRunNow)
                {
                    vecPos = m_NonStrikerEndPosition;
                    Striker.ERunningStatus = CBatsmanRunningState.ERunningStatus.RunningForNonStrikerEnd;
                }
            }
            Striker.transform.rotation = CUtilities.GetRotationForLookAt(vecPos, Striker.transform);
        }

        Striker.PlayAnimation(CAnimationEnums.BatsmanAnimation.CompleteRun, 0, true);
        // Checked on entry and again every tick.
        if (Striker.m_IsBatsmanOut)
        {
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
        if (Striker != null)
        {
            if (Striker.m_BatBoneTip != null)
            {
                float batBoneTipFloatZ = Striker.m_BatBoneTip.position.z;
                // Heading for the non-striker end, the bat tip must reach at most the non-striker
                // crease z. Heading for the striker end, it must reach at least the striker crease
                // z.
                if (Striker.ERunningStatus == CBatsmanRunningState.ERunningStatus.RunningForNonStrikerEnd && batBoneTipFloatZ <= CGameSettings.m_NonStrikerCreaseZPos && (m_bRunCheckNonStrikerEnd == false))
                {
                    m_bRunCheckNonStrikerEnd = true;
                    Striker.AnimEventOnCompleteRun();

                }
                if (Striker.ERunningStatus == CBatsmanRunningState.ERunningStatus.RunningForStrikerEnd && batBoneTipFloatZ >= CGameSettings.m_StrikerCreaseZPos && (m_bRunCheckStrikerEnd == false))
                {
                    m_bRunCheckStrikerEnd = true;
                    Striker.AnimEventOnCompleteRun();

                }
                // Once a Reached status is set, a pending consecutive run from either batsman
                // fires the event one more time per entry.
                if (Striker.ERunningStatus == CBatsmanRunningState.ERunningStatus.ReachedNonStrikerEnd || Striker.ERunningStatus == CBatsmanRunningState.ERunningStatus.ReachedStrikerEnd)
                {
                    if ((CGameSettings.m_bStrikerConsecutiveRun || CGameSettings.m_bNonStrikerConsecutiveRun) == true)
                    {
                        if (m_bRunCheckConsecutiveRun == false)
                        {
                            m_bRunCheckConsecutiveRun = true;
                            Striker.AnimEventOnCompleteRun();
                        }
                    }
                }
            }
            if (Striker.m_IsBatsmanOut)
            {
                m_StrikerFSM.TransitionTo(StateEvents.Runout);
            }
        }
    }
}
