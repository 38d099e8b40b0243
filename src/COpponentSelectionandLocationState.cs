/*
 * Shows the opponent selection and location page while this state is active. Entry adds the page
 * with an empty-bodied load callback, and exit removes it.
 */
using UnityEngine ;

public class COpponentSelectionandLocationState : CInGameState
{
	public override void Initialize ()
	{
		base.Initialize () ;
		m_stateEvent = CInGameState.StateEvents.OpponentSelectionAndLocationState ;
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
		CObjectBehaviourSingleton< CUIManager >.Instance.AddPage ( CUIPage.EUIPageId.OPPONENT_SELECTION_AND_LOCATION_PAGE,  OnPageLoaded ) ;
	}

	private void destroyUI()
	{
		CObjectBehaviourSingleton< CUIManager >.Instance.RemovePage ( CUIPage.EUIPageId.OPPONENT_SELECTION_AND_LOCATION_PAGE ) ;
	}

	public void OnPageLoaded( CUIPage aPage)
    {
    }
}
