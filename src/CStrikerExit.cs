/*
 * Striker state that plays the exit animation, following the same sequence as entry: trigger
 * StateStart, wait two end-of-frames, reset to the origin facing 180 degrees, then trigger the
 * exit animation. Leaving does nothing beyond the base class.
 */
using UnityEngine;
using System.Collections;

public class CStrikerExit : CStrikerState
{
    public CStrikerExit() { }
    public override void Initialize()
    {
        base.Initialize();
        m_stateEvent = StateEvents.Exit;
    }

    public override void OnEnter()
    {
        base.OnEnter();
        Striker.PlayAnimationInAnimator(GameFSM.AnimationHashIDs.BT_StateStart);
        StartCoroutine(PlayAnimation());
    }

    void ResetPositionAndRotation()
    {
        Striker.SetRootMotionInAnimator(false);
        Striker.transform.position = Vector3.zero;
        Striker.transform.rotation = Quaternion.identity;
        // Overwrites the identity rotation, so the striker faces 180 degrees about y.
        Striker.transform.rotation = Quaternion.Euler(new Vector3(0.0f, 180.0f, 0.0f));
        Striker.SetRootMotionInAnimator(true);
    }

    IEnumerator PlayAnimation()
    {
        // The reset and exit trigger come two frames after StateStart.
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();
        ResetPositionAndRotation();
        Striker.PlayAnimationInAnimator(GameFSM.AnimationHashIDs.BT_StateExit);
    }

    public override void OnExit()
    {
        base.OnExit();
    }
}
