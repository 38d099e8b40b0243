/*
 * Striker state for a cancelled run. On entry it reverses the striker's running status, gives the
 * non-striker the matching opposite status, turns the striker toward the chosen end, and plays the
 * cancel-run animation. Half a second later it returns to Run; exiting cancels that pending call.
 */
using UnityEngine;

public class CStrikerCancelRunState : CStrikerState
{
    private Vector3 m_EndPosition;
    /// <summary>
    /// Striker-side crease targets, at x -2.5 compared with 1.5 on the non-striker side.
    /// </summary>
    private Vector3 m_StrikerEndPosition = new Vector3(-2.5f, 0, 10.06f);
    private Vector3 m_NonStrikerEndPosition = new Vector3(-2.5f, 0, -10.06f);
    public CStrikerCancelRunState() : base()
    {
    }
    public override void Initialize()
    {
        base.Initialize();
        m_stateEvent = CStrikerState.StateEvents.CancelRun;
    }

    public override void OnEnter()
    {
        base.OnEnter();

        // Example: a striker running for the non-striker end is switched to RunningForStrikerEnd
        // and faces z -10.06, and the non-striker is set to RunningForNonStrikerEnd. With any
        // other status neither branch runs, and m_EndPosition keeps its previous value.
        if (Striker.ERunningStatus == CBatsmanRunningState.ERunningStatus.RunningForNonStrikerEnd)//Initial state of striker
        {
            Striker.ERunningStatus = CBatsmanRunningState.ERunningStatus.RunningForStrikerEnd;
            m_EndPosition = m_NonStrikerEndPosition;
            CGameFSM.Instance.GetNonStriker().ERunningStatus = CBatsmanRunningState.ERunningStatus.RunningForNonStrikerEnd;
        }
        else if (Striker.ERunningStatus == CBatsmanRunningState.ERunningStatus.RunningForStrikerEnd)//Initial state of striker
        {
            Striker.ERunningStatus = CBatsmanRunningState.ERunningStatus.RunningForNonStrikerEnd;
            m_EndPosition = m_StrikerEndPosition;
            CGameFSM.Instance.GetNonStriker().ERunningStatus = CBatsmanRunningState.ERunningStatus.RunningForStrikerEnd;
        }
        Striker.transform.rotation = CUtilities.GetRotationForLookAt(m_EndPosition, Striker.transform);

        Striker.PlayAnimation(CAnimationEnums.BatsmanAnimation.CancelRun, 0, true);
        // The string must match the method name InovkeRunAgain exactly, both here and in
        // CancelInvoke.
        Invoke("InovkeRunAgain", 0.5f);
    }
    void InovkeRunAgain()
    {
        m_StrikerFSM.TransitionTo(StateEvents.Run);
    }
    public override void OnExit()
    {
        CancelInvoke("InovkeRunAgain");
        base.OnExit();
    }

}
