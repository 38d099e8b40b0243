/*
 * Game state that shows the settings page while it is active. OnEnter adds the page through the UI
 * manager with no load callback, and OnExit removes the same page id after the base exit.
 */
using UnityEngine;

public class CSettingsPageState : CGameState
{
    public CSettingsPageState()
    {
    }

    public override void Initialize()
    {
        base.Initialize();
        m_stateEvent = CGameState.StateEvents.SETTINGS_STATE;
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
        CObjectBehaviourSingleton<CUIManager>.Instance.AddPage(CUIPage.EUIPageId.SETTINGS_PAGE, null);
    }

    void destroyUI()
    {
        CObjectBehaviourSingleton<CUIManager>.Instance.RemovePage(CUIPage.EUIPageId.SETTINGS_PAGE);
    }
}
