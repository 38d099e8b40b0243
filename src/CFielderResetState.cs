/*
 * Returns every fielder to idle on entry. It copies CFieldingFSM's fielder list, builds the
 * indices 0 to Count − 1 and plays the idle animation for them through PlayFielderAnimation.
 * OnExit empties both lists and sets them to null, so each entry rebuilds them.
 */
using System.Collections.Generic;

public class CFielderResetState : CFieldingState
{
    private List<CFielder> m_lstOfFielders;
    private List<int> FielderIDs;
    private int count = 0;

    public CFielderResetState()
        : base()
    { }

    public override void Initialize()
    {
        base.Initialize();

        m_stateEvent = StateEvents.FielderResetState;
    }

    public override void OnEnter()
    {
        base.OnEnter();

        m_lstOfFielders = new List<CFielder>(CFieldingFSM.Instance.ListOfFielder);

        if (FielderIDs == null)
        {
            FielderIDs = new List<int>();
        }

        for (int i = 0; i < m_lstOfFielders.Count; i++)
        {
            // count is reset only in OnExit, so it starts from 0 on an entry only if the state was
            // exited before.
            FielderIDs.Add(count++);
        }

        GameFSM.PlayFielderAnimation(CAnimationEnums.FielderAnimation.fielder_idle, FielderIDs);
    }

    public override void OnExit()
    {
        base.OnExit();
        count = 0;
        FielderIDs.Clear();
        FielderIDs = null;

        // This clears this state's own copy, leaving ListOfFielder on CFieldingFSM.Instance
        // intact for every state that reads it.
        m_lstOfFielders.Clear();
        m_lstOfFielders = null;
    }
}
