/*
 * Non-striker entry state. It starts the animator on the non-striker state-start hash. A coroutine
 * then waits two end-of-frame yields, places the batsman at the origin facing 180 degrees of yaw,
 * and plays the entry animation. Exiting puts the transform back at the origin with no rotation.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

public class CNonStrikerEntry : CNonStrikerState
{
    public CNonStrikerEntry() : base()
    {
    }
    public override void Initialize()
    {
        base.Initialize();
        m_stateEvent = CNonStrikerState.StateEvents.Entry;
    }
    public override void OnEnter()
    {
        base.OnEnter();
        NonStriker.PlayAnimationInAnimator(GameFSM.AnimationHashIDs.BT_NSStateStart);

        StartCoroutine(PlayAnimation());
    }
    void ResetPositionAndRotation()
    {
        // Root motion is off while the transform is written and is switched back on afterwards, so
        // the animator resumes from the reset pose.
        NonStriker.SetRootMotionInAnimator(false);
        NonStriker.transform.position = Vector3.zero;
        NonStriker.transform.rotation = Quaternion.identity;
        NonStriker.transform.rotation = Quaternion.Euler(new Vector3(0, 180, 0));
        NonStriker.SetRootMotionInAnimator(true);
    }
    IEnumerator PlayAnimation()
    {
        // The two end-of-frame waits give the state-start animation two frames before the pose is
        // reset.
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();
        ResetPositionAndRotation();
        NonStriker.PlayAnimationInAnimator(GameFSM.AnimationHashIDs.BT_StateEntry);
    }
    public override void OnExit()
    {
        NonStriker.transform.position = Vector3.zero;
        NonStriker.transform.rotation = Quaternion.identity;
        base.OnExit();
    }
}
