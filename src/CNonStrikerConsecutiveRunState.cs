/*
 * Non-striker state for turning round between runs. When the player is batting, it faces the next
 * end chosen by provisional-run parity. It then plays the consecutive-run animation and
 * transitions back to Run 0.9335 seconds later. Exiting cancels the scheduled call.
 */
using UnityEngine;

public class CNonStrikerConsecutiveRunState : CNonStrikerState
{
    private Vector3 m_StrikerEndPosition = new Vector3(1.5f, 0, 10.06f);
    private Vector3 m_NonStrikerEndPosition = new Vector3(1.5f, 0, -10.06f);
    public CNonStrikerConsecutiveRunState() : base()
    {
    }
    public override void Initialize()
    {
        base.Initialize();
        m_stateEvent = CNonStrikerState.StateEvents.ConsecutiveRun;
    }

    public override void OnEnter()
    {
        base.OnEnter();

        Vector3 vecPos = Vector3.zero;
        if (CGameSettings.IsPlayerBatting)
        {
            // Only the facing changes here. ERunningStatus is left for the Run state to set when
            // it is entered.
            if (NonStriker.BatsmanModuleHandler.m_ProvisionalRuns % 2 == 0)
            {
                vecPos = m_StrikerEndPosition;
            }
            else
            {
                vecPos = m_NonStrikerEndPosition;
            }
            NonStriker.transform.rotation = CUtilities.GetRotationForLookAt(vecPos, NonStriker.transform);
        }

        NonStriker.PlayAnimation(CAnimationEnums.BatsmanAnimation.ConsecutiveRun, 0);

        Invoke("InvokeRunAgain", 0.9335f);
    }
    void InvokeRunAgain()
    {
        m_NonStrikerFSM.TransitionTo(StateEvents.Run);
    }
    public override void OnExit()
    {
        CancelInvoke("InvokeRunAgain");
        base.OnExit();
    }
}
