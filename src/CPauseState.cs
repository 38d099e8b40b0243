/*
 * Pause state: entry adds the pause page, and once that page loads the bowling control page is
 * hidden so it can't be touched behind it. Exit shows the control page again and removes the pause
 * page.
 */
using UnityEngine ;

public class CPauseState : CInGameState
{
	public override void Initialize ()
	{
		base.Initialize () ;
		m_stateEvent = CInGameState.StateEvents.PauseState ;
	}
	public override void OnEnter()
	{
		base.OnEnter();
		setUpUI () ;
	}

    public override void OnExit()
    {
        base.OnExit();
        destroyUI () ;
    }

	public void setUpUI()
	{
		CObjectBehaviourSingleton< CUIManager >.Instance.AddPage ( CUIPage.EUIPageId.PAUSE_PAGE,  OnPageLoaded ) ;
	}

	private void destroyUI()
	{
		// Re-activates the control page that OnPageLoaded hid, which the bowling control state
		// leaves in place while the game is paused.
		CUIPage  page =  CObjectBehaviourSingleton<CUIManager>.Instance.GetPageByEnum(CUIPage.EUIPageId.BOWLING_CONTROL_PAGE);
		if(page != null)
		{
			page.gameObject.SetActive(true);
		}

        CObjectBehaviourSingleton< CUIManager >.Instance.RemovePage ( CUIPage.EUIPageId.PAUSE_PAGE ) ;
	}

	public void OnPageLoaded( CUIPage aPage)
    {
		CUIPage  page =  CObjectBehaviourSingleton<CUIManager>.Instance.GetPageByEnum(CUIPage.EUIPageId.BOWLING_CONTROL_PAGE);
		if(page != null)
		{
			page.gameObject.SetActive(false);
		}
    }
}
