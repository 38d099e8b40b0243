/*
 * Striker state for being run out: entering plays the Runout animation and nothing more.
 */
using UnityEngine;

public class CStrikerRunout : CStrikerState
{
	public CStrikerRunout() { }
    public override void Initialize()
    {
        base.Initialize();
        m_stateEvent = StateEvents.Runout;
    }

    public override void OnEnter()
    {
		base.OnEnter();
		Striker.PlayAnimation(CAnimationEnums.BatsmanAnimation.Runout, 0.0f, true);
    }

    public override void OnExit()
    {
        base.OnExit();
    }
}
