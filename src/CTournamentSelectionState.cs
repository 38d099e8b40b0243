/*
 * Game state that shows the tournament selection page while it is active. OnEnter adds the page
 * through the UI manager with no load callback, and OnExit removes the same page id after the base
 * exit runs.
 */
using UnityEngine;

public class CTournamentSelectionState : CGameState
{
    public CTournamentSelectionState()
    {

    }

    public override void Initialize()
    {
        base.Initialize();
        m_stateEvent = CGameState.StateEvents.TOURNAMENTSELECTION_STATE;
    }

    public override void OnEnter()
    {
        base.OnEnter();
        setUpUI();
    }

    public override void OnExit()
    {
        base.OnExit();
        destroyUI();
    }

    public void setUpUI()
    {
        CObjectBehaviourSingleton<CUIManager>.Instance.AddPage(CUIPage.EUIPageId.TOURNAMENT_SELELECTION_PAGE, null);
    }

    void destroyUI()
    {
        CObjectBehaviourSingleton<CUIManager>.Instance.RemovePage(CUIPage.EUIPageId.TOURNAMENT_SELELECTION_PAGE);
    }
}
