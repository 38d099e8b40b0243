/*
 * Ties the game state machine's start and stop to this singleton's Unity Start and OnDestroy
 * calls.
 */
using UnityEngine;

public class CGameFSMController : CObjectBehaviourSingleton<CGameFSMController>
{
    private void Start()
    {
        CGameFSM.Instance.DoStart();
    }

    private void OnDestroy()
    {
        CGameFSM.Instance.DoStop();
    }
}
