using UnityEngine;
using System.Xml.Serialization;

public class CFixturesState : CGameState
{
	public CFixturesState():base(){}

	#region PreDefined Methods
	public override void Initialize()
	{
		base.Initialize();
		
		m_stateEvent = CGameState.StateEvents.FIXTURE_STATE;
	}

	/// <summary>
	/// This enter does not call base.OnEnter, unlike the other states.
	/// </summary>
	public override void OnEnter()
	{
		setUpUI();
	}
	
	public override void OnExit()
	{
		base.OnExit();
	
		destroyUI();
	}
	#endregion

	#region User Defined Methods
	
	/// <summary>
	/// Sets up UI for this state. It is called in OnEnter
	/// </summary>
	public void setUpUI()
	{
        CObjectBehaviourSingleton<CUIManager>.Instance.AddPage(CUIPage.EUIPageId.TOURNAMENT_FIXTURE_PAGE, null);
	}

	/// <summary>
	/// Destorys UI cretaed on state enter
	/// </summary>
	private void destroyUI()
	{
		CObjectBehaviourSingleton<CUIManager>.Instance.RemovePage(CUIPage.EUIPageId.TOURNAMENT_FIXTURE_PAGE);
	}
	#endregion
}
