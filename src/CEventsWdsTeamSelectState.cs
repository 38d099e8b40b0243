using UnityEngine;

/// <summary>
/// Events team select state: entered from the events progress state while no country is being
/// played; it owns the WDS team select page for as long as the state is active.
/// </summary>
public class CEventsWdsTeamSelectState : CGameState
{
	public CEventsWdsTeamSelectState() :base(){}

	#region PreDefined Methods
	public override void Initialize()
	{
		base.Initialize();

		m_stateEvent = CGameState.StateEvents.EVENTS_WDS_TEAM_SELECT_STATE;
	}

	public override void OnEnter()
	{
		base.OnEnter();
		CObjectBehaviourSingleton<CUIManager>.Instance.AddPage(CUIPage.EUIPageId.WDS_TEAM_SELECT_NEW, null);
	}

	public override void OnExit()
	{
		base.OnExit();
		CObjectBehaviourSingleton<CUIManager>.Instance.RemovePage(CUIPage.EUIPageId.WDS_TEAM_SELECT_NEW);
	}
	#endregion
}
