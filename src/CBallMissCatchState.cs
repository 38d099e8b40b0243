/*
 * Drops a missed catch from the fielder's hand. On entry the ball is moved to the hand of the
 * fielder chosen by the fielding AI data, then given a dynamic body with gravity and an enabled
 * collider so it falls freely.
 */
using UnityEngine;

/// <summary>
/// Ball miss catch state.
/// </summary>
[System.Serializable]
public class CBallMissCatchState : CBallState
{
    public CBallMissCatchState () 
		: base()
	{
		
	}

	public override void Initialize ()
	{
		base.Initialize();
		m_stateEvent = CBallState.StateEvents.BallMissCatch;
	}

	public override void OnEnter ()
	{
        base.OnEnter();

        setBallPositionAsPerFielderPOsition();

        GetBall.m_rigidBody.isKinematic = false;
        GetBall.m_rigidBody.useGravity = true;
        GetBall.m_collider.enabled = true;
	}

    private void setBallPositionAsPerFielderPOsition()
    {
        LORROTEC.CFieldingAIData l_FieldingAIData =  CGameFSM.ModuleHandler.GetFieldingAIData();
        // FielderID indexes the module handler's fielder list. A null entry leaves the ball where
        // it is.
        CFielder l_Fielder = CGameFSM.ModuleHandler.GetFieldersList()[l_FieldingAIData.FielderID];

        if (l_Fielder != null)
        {
            GetBall.transform.position = l_Fielder.m_FielderHandTransform.position;
        }
    }

	public override void OnExit ()
	{
        base.OnExit();
	}
}
