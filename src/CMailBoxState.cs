/*
 * Mailbox screen state: entering adds the mailbox page with no load callback and exiting removes
 * it, so the page exists only while this state is current.
 */
using UnityEngine;
public class CMailBoxState : CGameState {
	
	public CMailBoxState()
    {
    }

    public override void Initialize()
    {
        base.Initialize();
        m_stateEvent = StateEvents.MAILBOX_STATE;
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
        CObjectBehaviourSingleton<CUIManager>.Instance.AddPage(CUIPage.EUIPageId.MAILBOX_PAGE, null);
    }

    void destroyUI()
    {
        CObjectBehaviourSingleton<CUIManager>.Instance.RemovePage(CUIPage.EUIPageId.MAILBOX_PAGE);
    }

    void OnPageLoaded(CUIPage aPage)
    {
    }
}
