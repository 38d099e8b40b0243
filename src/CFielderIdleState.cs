/*
 * Puts all fielders into the idle pose on entry. It builds the indices 0 to Count − 1 over
 * CFieldingFSM's fielder list, resets the run trigger on each fielder that is not null, clears the
 * misfielded-catch flag and plays idle for every index at once. OnExit empties the index list so
 * the next entry builds it again.
 */
using System.Collections.Generic;

public class CFielderIdleState : CFieldingState
{
    private List<CFielder> m_lstOfFielders;
    private List<int> FielderIDs;
    private int count = 0;

    public CFielderIdleState()
        : base()
    { }

    public override void Initialize()
    {
        base.Initialize();

        m_stateEvent = StateEvents.FielderIdleState;
    }

    public override void OnEnter()
    {
        base.OnEnter();
        count = 0;

        m_lstOfFielders = CFieldingFSM.Instance.ListOfFielder;

        if (FielderIDs == null)
        {
            FielderIDs = new List<int>();
        }

        for (int i = 0; i < m_lstOfFielders.Count; i++)
        {
            // The index is added before the null check, so null slots still get an ID in the idle
            // call.
            FielderIDs.Add(count++);

            if (m_lstOfFielders[i] != null)
            {
                m_lstOfFielders[i].ReSetAnimatorTrigger(GameFSM.AnimationHashIDs.FL_tfielder_run);
            }
        }
        CFieldingSetting.m_ISMisCatchBallFielded = false;

        GameFSM.PlayFielderAnimationInAnimator(GameFSM.AnimationHashIDs.FL_sfielder_idle, FielderIDs);
    }

    public override void OnExit()
    {
        base.OnExit();
        count = 0;
        FielderIDs.Clear();
    }
}
