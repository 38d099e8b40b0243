/*
 * Idle state that only sets the Idle event when initialized.
 */
using UnityEngine;

public class CIdleState : CInGameState
{
	public override void Initialize ()
	{
		base.Initialize ();
		m_stateEvent = CInGameState.StateEvents.Idle;
	}
}
