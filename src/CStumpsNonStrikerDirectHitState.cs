/*
 * Non-striker-end state entered on a direct hit. At the non-striker stumps' position it plays a
 * stumping sound when the throw is to the bowler's end in hand, and the ball-hits-stumps sound
 * otherwise. It then calls the game FSM's OnDirectHitState with false for this end.
 */
using UnityEngine;

public class CStumpsNonStrikerDirectHitState : CStumpsNonStrikerState
{

    public override void Initialize()
    {
        base.Initialize();

        m_stateEvent = StateEvents.NonStrikerDirectHitState;
    }

    #region State Events

	public override void OnEnter()
	{
		base.OnEnter ();

		if( CGameSettings.m_eThrowAt == CGameSettings.EFielderThrowAtEnd.BowlerEndInHand )
			GameFSM.PlayIngameEventSounds( SoundType.sfx_cricket_inGame_stumping_01 , CObjectBehaviourSingleton<CStumpsModuleHandler>.Instance.NonStrikerStumps.transform.position );
		else
			GameFSM.PlayBallHitStumpsSound( CObjectBehaviourSingleton<CStumpsModuleHandler>.Instance.NonStrikerStumps.transform.position ); 

		CGameFSM.Instance.OnDirectHitState (false);
	}

    public override void OnExit()
    {
        base.OnExit();
    }

    #endregion
}
