/*
 * Cup ceremony state: entry does nothing beyond the base call because setUpUI is empty, and exit
 * destroys the game-related assets through GameFSM.
 */
using UnityEngine ;

public class CCupceremonyState : CInGameState
{
	public override void Initialize ()
	{
		base.Initialize () ;
		m_stateEvent = CInGameState.StateEvents.CupceremonyState ;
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
	}

	private void destroyUI()
	{
		GameFSM.DestroyGameRelatedAssets() ;
	}

	public void OnPageLoaded( CUIPage aPage)
    {
    }
}
