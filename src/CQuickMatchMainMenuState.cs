/*
 * Game state that shows the quick match page while it is active. Entering adds the page through
 * the UI manager singleton with no load callback, and exiting removes the same page id after the
 * base exit runs.
 */
using UnityEngine;

public class CQuickMatchMainMenuState : CGameState
{
    public CQuickMatchMainMenuState()
    {
    }

    public override void Initialize()
    {
        base.Initialize();

        m_stateEvent = CGameState.StateEvents.QUICKMATCH_MAIN_MENU_STATE;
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
        CObjectBehaviourSingleton<CUIManager>.Instance.AddPage(CUIPage.EUIPageId.QUICK_MATCH_PAGE, null);
    }

    void destroyUI()
    {
        CObjectBehaviourSingleton<CUIManager>.Instance.RemovePage(CUIPage.EUIPageId.QUICK_MATCH_PAGE);
    }
}
