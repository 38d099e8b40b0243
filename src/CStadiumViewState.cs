/*
 * Shows the stadium view page on entry and removes it on exit, with no load callback.
 */
using UnityEngine ;


public class CStadiumViewState : CInGameState
{
	public override void Initialize ()
	{
		base.Initialize () ;
		m_stateEvent = CInGameState.StateEvents.StadiumViewState ;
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
			CObjectBehaviourSingleton< CUIManager >.Instance.AddPage ( CUIPage.EUIPageId.STADIUM_VIEW_PAGE ,null) ;
	}

	private void destroyUI()
	{
			CObjectBehaviourSingleton< CUIManager >.Instance.RemovePage ( CUIPage.EUIPageId.STADIUM_VIEW_PAGE ) ;
	}
}
