using UnityEngine;

/// <summary>
/// C wicket keeper running state: the keeper runs up to the striker's stumps to take the throw,
/// then waits for it there.
/// </summary>
public class CWicketKeeperRunningState : CWicketKeeperState
{
    public float m_RunningSpeed = 5.0f;
    /// <summary>
    /// How far behind the striker's stumps the keeper stops.
    /// </summary>
    public float m_DistanceBehindStumps = 0.5f;
    Vector3 m_vecDirection;
    float m_RemainingTime = 0.0f;
    CWicketKeeper WicketKeeper;

    #region Public_Methods

    public CWicketKeeperRunningState()
    {
    }

    public override void Initialize()
    {
        StateEvent = EStateEvents.WicketKeeperRunningState;
        base.Initialize();
    }

    public override void OnEnter()
    {
        base.OnEnter();
        WicketKeeper = CObjectBehaviourSingleton<CWicketKeeperModuleHandler>.Instance.WicketKeeper;
        Vector3 l_Target = CObjectBehaviourSingleton<CStumpsModuleHandler>.Instance.StrikerStumps.transform.position + new Vector3(0.0f, 0.0f, m_DistanceBehindStumps);
        m_vecDirection = l_Target - WicketKeeper.transform.position;
        // Movement stays on the ground plane.
        m_vecDirection.y = 0f;
        m_RemainingTime = m_vecDirection.magnitude / m_RunningSpeed;
        m_vecDirection.Normalize();
        WicketKeeper.PlayAnimation(CAnimationEnums.WicketKeeperAnimation.wicketkeeper_run);
    }

    public override void OnExit()
    {
        base.OnExit();
    }

    public override void FixGameUpdate(float a_fDeltaTime)
    {
        base.FixGameUpdate(a_fDeltaTime);
        if (m_RemainingTime > 0)
        {
            WicketKeeper.transform.position = WicketKeeper.transform.position + m_vecDirection * m_RunningSpeed * Mathf.Min(a_fDeltaTime, m_RemainingTime);
            m_RemainingTime -= a_fDeltaTime;
        }
        else
        {
            CObjectBehaviourSingleton<CWicketKeeperModuleHandler>.Instance.ChangeStateTo(CWicketKeeperState.EStateEvents.WicketKeeperWaitForThrowState);
        }
    }
    #endregion
}
