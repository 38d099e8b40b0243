/*
 * Non-striker exit state, built like the entry state. It starts the non-striker state-start
 * animation, waits two end-of-frame yields, resets the batsman to the origin facing 180 degrees,
 * and then plays the exit animation. Its own exit leaves the transform unchanged.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

public class CNonStrikerExit : CNonStrikerState
{
    public CNonStrikerExit() : base()
    {
    }
    public override void Initialize()
    {
        base.Initialize();
        // Sets the same m_stateEvent field as the other states, through the TransitionEvent
        // property's protected setter.
        TransitionEvent = CNonStrikerState.StateEvents.Exit;
    }
    public override void OnEnter()
    {
        base.OnEnter();
        NonStriker.PlayAnimationInAnimator(GameFSM.AnimationHashIDs.BT_NSStateStart);

        StartCoroutine(PlayAnimation());
    }
    void ResetPositionAndRotation()
    {
        NonStriker.SetRootMotionInAnimator(false);
        NonStriker.transform.position = Vector3.zero;
        NonStriker.transform.rotation = Quaternion.identity;
        NonStriker.transform.rotation = Quaternion.Euler(new Vector3(0, 180, 0));
        NonStriker.SetRootMotionInAnimator(true);
    }
    IEnumerator PlayAnimation()
    {
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();
        ResetPositionAndRotation();
        NonStriker.PlayAnimationInAnimator(GameFSM.AnimationHashIDs.BT_StateExit);
    }
    public override void OnExit()
    {
        base.OnExit();
    }
}
