/*
 * Holds the ball in the wicket keeper's hand: on entry it hides the trail, turns off the ball's
 * projectile motion, parents it to the keeper's hand at zero local offset, removes the running
 * control page and, if the ball was hittable and the batsmen had not started running, sends the
 * non-striker back to the crease.
 */
using UnityEngine;

public class CBallWicketKeeperInHandState : CBallState
{
    float m_TimeToWait = 2f;

    float m_cumTime = 0f;

    bool m_StateTransited = false;
    
    public CBallWicketKeeperInHandState()
    {
    }

    public override void Initialize()
    {
        base.Initialize();
        m_stateEvent = StateEvents.WicketKeeperInHandState;
    }

    public override void OnEnter()
    {
        base.OnEnter();
        GetBall.SetTrailRenderer(false);
        m_StateTransited = false;
        // Timer and transition flag restart from zero on every entry.
        m_cumTime = 0f;

        SnapBallToWicketKeeperInHand();
        CObjectBehaviourSingleton<CUIManager>.Instance.RemovePage(CUIPage.EUIPageId.RUNNING_CONTROL_PAGE);

        if(CGameSettings.BallCanBeHit && !CGameSettings.m_bBatsmanRunningStarted)
        {
            GameFSM.NonStrikerChangeStateTo(CNonStrikerState.StateEvents.ReturnToCrease);
        }
    }

    public void SnapBallToWicketKeeperInHand()
    {
        GetBall.m_projectile.enabled = false;
        // Parenting plus zero local position and rotation makes the ball follow the hand exactly
        // from now on.
        GetBall.m_transform.parent = CObjectBehaviourSingleton<CWicketKeeperModuleHandler>.Instance.WicketKeeper.HandTransform;
        GetBall.m_transform.localPosition = Vector3.zero;
        GetBall.m_transform.localRotation = Quaternion.identity;
        GetBall.m_collider.enabled = true;
    }
    
    public override void OnExit()
    {
        base.OnExit();
    }
}
