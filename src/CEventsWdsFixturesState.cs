using UnityEngine;

/// <summary>
/// Events fixtures state: entered from the events progress state once a country is being played.
/// No page id names a WDS fixtures page, so like the progress state it opens no page itself.
/// </summary>
public class CEventsWdsFixturesState : CGameState
{
	public CEventsWdsFixturesState() :base(){}

	#region PreDefined Methods
	public override void Initialize()
	{
		base.Initialize();

		m_stateEvent = CGameState.StateEvents.EVENTS_WDS_FIXTURES_STATE;
	}
	#endregion
}
