/*
 * Striker state for the game entry: on enter it places the striker at the origin facing 180
 * degrees and plays the game-entry animation one frame later; on exit it resets to the origin with
 * identity rotation.
 */
using UnityEngine;
using System.Collections;

public class CStrikerGameEntry : CStrikerState
{
	CBatsman m_Striker;
    public CStrikerGameEntry() { }
    public override void Initialize()
    {
        base.Initialize();
        m_stateEvent = StateEvents.GameEntry;
    }

    public override void OnEnter()
    {
        base.OnEnter();
        Striker.transform.position = Vector3.zero;
		Striker.transform.rotation = Quaternion.Euler(new Vector3(0.0f, 180.0f, 0.0f));		
        StartCoroutine(PlayAnimation());
    }

    IEnumerator PlayAnimation()
    {
        // Yielding null delays the animation trigger by one frame after the transform is set.
        yield return null;
        Striker.PlayAnimationInAnimator(GameFSM.AnimationHashIDs.BT_StateGameEntry);
    }

    public override void OnExit()
    {
        Striker.transform.position = Vector3.zero;
        Striker.transform.rotation = Quaternion.identity;
        base.OnExit();
    }
}
