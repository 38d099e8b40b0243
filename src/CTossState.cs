/*
 * Game state that shows the toss selection page while it is active. OnEnter adds the page through
 * the UI manager with no load callback, and OnExit removes that page id once the base exit has
 * run.
 */
using UnityEngine;

public class CTossState : CGameState
{
    public CTossState()
    {

    }

    public override void Initialize()
    {
        base.Initialize();
        m_stateEvent = CGameState.StateEvents.TOSS_STATE;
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
        CObjectBehaviourSingleton<CUIManager>.Instance.AddPage(CUIPage.EUIPageId.TossSelectionPage, null);
    }

    void destroyUI()
    {
        CObjectBehaviourSingleton<CUIManager>.Instance.RemovePage(CUIPage.EUIPageId.TossSelectionPage);
    }
}
