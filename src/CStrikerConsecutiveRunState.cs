/*
 * Striker state between runs. When the player bats it turns the striker toward the end of the next
 * run, then plays the consecutive-run animation and after 0.9335 seconds moves back into Run.
 * OnExit cancels that pending call so a stale Run transition cannot fire after leaving.
 */
using UnityEngine;

public class CStrikerConsecutiveRunState : CStrikerState
{
    /// <summary>
    /// Ends at z 10.06 and -10.06; here they only aim the turn and never move the striker.
    /// </summary>
    Vector3 m_StrikerEndPosition = new Vector3(-2.5f, 0.0f, 10.06f);
    Vector3 m_NonStrikerEndPosition = new Vector3(-2.5f, 0.0f, -10.06f);

    public CStrikerConsecutiveRunState() { }

    public override void Initialize()
    {
        base.Initialize();
        m_stateEvent = StateEvents.ConsecutiveRun;
    }

    public override void OnEnter()
    {
        base.OnEnter();

        Vector3 l_Vector3 = Vector3.zero;

        if (CGameSettings.IsPlayerBatting)
        {
            // Even provisional runs face the non-striker end, odd ones the striker end; after one
            // run (odd) the striker turns toward z 10.06.
            if (Striker.BatsmanModuleHandler.m_ProvisionalRuns % 2 == 0)
            {
                l_Vector3 = m_NonStrikerEndPosition;
            }
            else
            {
                l_Vector3 = m_StrikerEndPosition;
            }
            Striker.transform.rotation = CUtilities.GetRotationForLookAt(l_Vector3, Striker.transform);
        }

		Striker.PlayAnimation(CAnimationEnums.BatsmanAnimation.ConsecutiveRun, 0.0f, true);

        Invoke("InvokeRunAgain", 0.9335f);
    }

    void InvokeRunAgain()
    {
        m_StrikerFSM.TransitionTo(StateEvents.Run);
    }

    public override void OnExit()
    {
        CancelInvoke("InvokeRunAgain");
        base.OnExit();
    }
}
