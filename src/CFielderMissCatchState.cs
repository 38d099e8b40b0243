/*
 * Handles a dropped catch. On entry it marks the AI-chosen fielder as fielding the ball and plays
 * the front pick-up animation. After m_PickFrontAnimTime seconds it switches the fielding FSM to
 * the throwing state.
 */
using LORROTEC;
using UnityEngine;

public class CFielderMissCatchState : CFieldingState
{
    private CFielder m_Fielder;
    public CFielderMissCatchState()
        : base()
    {

    }

    public override void Initialize()
    {
        m_stateEvent = StateEvents.FielderMissCatchState;
        base.Initialize();
    }

    public override void OnEnter()
    {
        base.OnEnter();

        SelectAndSetFielderParameters();
        m_Fielder.PlayAnimation(CAnimationEnums.FielderAnimation.fielder_pick_front);
        Invoke("InvokeChangeToThrowingState", CFieldingSetting.m_PickFrontAnimTime);
    }

    private void SelectAndSetFielderParameters()
    {
        CFieldingAIData l_Data = CGameFSM.ModuleHandler.GetFieldingAIData();
        // FielderID is used directly as an index into CFieldingFSM's fielder list.
        m_Fielder = CFieldingFSM.Instance.ListOfFielder[l_Data.FielderID];
        m_Fielder.m_amIFieldingTheBall = true;

    }

    private void InvokeChangeToThrowingState()
    {
        GameFSM.FieldingChangeStateTo(StateEvents.FielderThrowingState);
    }
}
