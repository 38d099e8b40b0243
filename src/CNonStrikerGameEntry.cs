/*
 * Non-striker game-entry state. The batsman is placed at the origin facing 180 degrees at once,
 * and a coroutine starts the game-entry animation one frame later. Exiting resets the transform to
 * the origin with identity rotation.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

public class CNonStrikerGameEntry : CNonStrikerState
{
    public CNonStrikerGameEntry() : base()
    {
    }
    public override void Initialize()
    {
        base.Initialize();
        m_stateEvent = CNonStrikerState.StateEvents.GameEntry;
    }
    public override void OnEnter()
    {
        base.OnEnter();

        NonStriker.transform.position = Vector3.zero;
        NonStriker.transform.rotation = Quaternion.Euler(new Vector3(0, 180, 0));
        StartCoroutine(PlayAnimation());
    }
    IEnumerator PlayAnimation()
    {
        // yield return null resumes on the next frame, so the animation starts one frame after the
        // transform is placed.
        yield return null;
        NonStriker.PlayAnimationInAnimator(GameFSM.AnimationHashIDs.BT_StateGameEntry);
    }
    public override void OnExit()
    {
        NonStriker.transform.position = Vector3.zero;
        NonStriker.transform.rotation = Quaternion.identity;
        base.OnExit();
    }
}
