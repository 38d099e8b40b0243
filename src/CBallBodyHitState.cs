/*
 * Ball state for a ball striking a body: entry hands the ball to physics, with gravity and its
 * collider enabled, then disables batting controls when a game module handler exists.
 */
using UnityEngine;

public class CBallBodyHitState : CBallState 
{
  public CBallBodyHitState()
    : base()
  { }

  public override void Initialize()
  {
    base.Initialize();
    m_stateEvent = StateEvents.BallBodyHit;
  }

  public override void OnEnter()
  {
    base.OnEnter();
    GetBall.GetComponent<Rigidbody>().isKinematic = false;
    GetBall.GetComponent<Collider>().enabled = true;
    GetBall.GetComponent<Rigidbody>().useGravity = true;
    if (GameModuleHandler != null)
    {
      GameModuleHandler.DisableBattingControls();
    }
  }

  public override void OnExit()
  {
    base.OnExit();
  }
}
