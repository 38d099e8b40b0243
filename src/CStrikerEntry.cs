/*
 * Striker state that plays the entry animation. On enter it triggers StateStart, waits two
 * end-of-frames, resets the striker to the origin facing 180 degrees and triggers the entry
 * animation. OnExit puts the striker back at the origin with identity rotation.
 */
using UnityEngine;
using System.Collections;

public class CStrikerEntry : CStrikerState
{

    CBatsman m_Striker;
    public CStrikerEntry() { }
    public override void Initialize()
    {
        base.Initialize();
        m_stateEvent = StateEvents.Entry;
    }

    public override void OnEnter()
    {
        base.OnEnter();
        Striker.PlayAnimationInAnimator(GameFSM.AnimationHashIDs.BT_StateStart);
        StartCoroutine(PlayAnimation());
    }

    void ResetPositionAndRotation()
    {
        // Root motion is off while position and rotation are written, then turned back on.
        Striker.SetRootMotionInAnimator(false);
        Striker.transform.position = Vector3.zero;
        Striker.transform.rotation = Quaternion.identity;
        // Replaces the identity rotation just set, so the striker ends up turned 180 degrees about
        // y.
        Striker.transform.rotation = Quaternion.Euler(new Vector3(0.0f, 180.0f, 0.0f));
        Striker.SetRootMotionInAnimator(true);
    }

    IEnumerator PlayAnimation()
    {
        // The reset and entry trigger happen two frames after StateStart was triggered in OnEnter.
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();

        ResetPositionAndRotation();
        Striker.PlayAnimationInAnimator(GameFSM.AnimationHashIDs.BT_StateEntry);
    }

    public override void OnExit()
    {
        // Leaves the transform at the origin with identity rotation, not the 180 degree turn used
        // on entry.
        Striker.transform.position = Vector3.zero;
        Striker.transform.rotation = Quaternion.identity;
        base.OnExit();
    }
}
