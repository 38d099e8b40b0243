/*
 * Placeholder state that sets the None event, the zero value of StateEvents, when initialized.
 */
using UnityEngine;

public class CNoneState : CInGameState
{
	public override void Initialize ()
	{
		base.Initialize ();
		m_stateEvent = CInGameState.StateEvents.None;
	}
}
