using UnityEngine;

public class CFavTeamSelectionState : CGameState {

	public CFavTeamSelectionState() : base() { }

	public override void Initialize()
	{
		base.Initialize();
		
		m_stateEvent = CGameState.StateEvents.FAV_TEAM_SELECTION_STATE;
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
	
	/// <summary>
	/// Sets up UI for this state. It is called in OnEnter
	/// </summary>
	public void setUpUI()
	{	
		// The callback does nothing, so the state holds no page reference.
		CObjectBehaviourSingleton<CUIManager>.Instance.AddPage(CUIPage.EUIPageId.WHATS_YOUR_FAV_TEAM_PAGE , OnPageCreated);
	}
	
	private void OnPageCreated(CUIPage page)
	{

	}
	
	/// <summary>
	/// Destorys UI cretaed on state enter
	/// </summary>
	private void destroyUI()
	{
		CObjectBehaviourSingleton<CUIManager>.Instance.RemovePage(CUIPage.EUIPageId.WHATS_YOUR_FAV_TEAM_PAGE);
	}
}
