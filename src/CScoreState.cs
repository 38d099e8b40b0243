/*
 * Shows the score card page while this state is active. Once it loads, the bowling control page is
 * hidden; exit removes the score card.
 */
using UnityEngine ;

public class CScoreState : CInGameState
{
	public override void Initialize ()
	{
		base.Initialize () ;
		m_stateEvent = CInGameState.StateEvents.ScoreState ;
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
			CObjectBehaviourSingleton< CUIManager >.Instance.AddPage ( CUIPage.EUIPageId.SCORE_CARD_PAGE,  OnPageLoaded ) ;
	}

	private void destroyUI()
	{
			CObjectBehaviourSingleton< CUIManager >.Instance.RemovePage ( CUIPage.EUIPageId.SCORE_CARD_PAGE ) ;
	}

	public void OnPageLoaded( CUIPage aPage)
    {
		//hiding the bowling control page so it does not get clicked
		
		CUIPage  page =  CObjectBehaviourSingleton<CUIManager>.Instance.GetPageByEnum(CUIPage.EUIPageId.BOWLING_CONTROL_PAGE);
		// Nothing here re-activates the control page when the score card is removed.
		if(page != null)
		{
			page.gameObject.SetActive(false);
		}

    }
}
