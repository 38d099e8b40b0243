using UnityEngine;

/// <summary>
/// Ball stumps direct hit state.
/// </summary>
[System.Serializable]
public class CBallStumpsDirectHitState : CBallState
{
    public CBallStumpsDirectHitState () 
		: base()
	{
		
	}

	public override void Initialize ()
	{
		base.Initialize();
		m_stateEvent = CBallState.StateEvents.BallStumpsDirectHitState;
	}

	public override void OnEnter ()
	{
        base.OnEnter();

		GetBall.m_rigidBody.isKinematic = false;
		// Dividing by 5 keeps the direction but leaves a fifth of the speed and spin after the
		// stumps are hit, e.g. 10 m/s becomes 2 m/s.
		GetBall.m_rigidBody.velocity /= 5f; //this is done so that ball is decreased :)
		GetBall.m_rigidBody.angularVelocity /= 5f; //this is done so that ball is decreased :)
    }

	public override void OnExit ()
	{
        base.OnExit();
	}
}
