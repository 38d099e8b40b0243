/*
 * Striker-end state entered on a direct hit. At the striker stumps' position it plays a stumping
 * sound when the throw is to the bowler's end in hand, and the ball-hits-stumps sound otherwise.
 * It then calls the game FSM's OnDirectHitState with true for this end.
 */
using UnityEngine;

public class CStumpsStrikerDirectHitState : CStumpsStrikerState
{

    public override void Initialize()
    {
        base.Initialize();
        m_stateEvent = StateEvents.StrikerDirectHitState;
    }

    #region State Events

    public override void OnEnter()
    {
        base.OnEnter();

		if( CGameSettings.m_eThrowAt == CGameSettings.EFielderThrowAtEnd.BowlerEndInHand )
			GameFSM.PlayIngameEventSounds( SoundType.sfx_cricket_inGame_stumping_01 , CObjectBehaviourSingleton<CStumpsModuleHandler>.Instance.StrikerStumps.transform.position );
		else
			GameFSM.PlayBallHitStumpsSound( CObjectBehaviourSingleton<CStumpsModuleHandler>.Instance.StrikerStumps.transform.position ); 
		CGameFSM.Instance.OnDirectHitState (true);

    }

    public override void OnExit()
    {
        base.OnExit();

    }

    #endregion
}
