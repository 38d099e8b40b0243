/*
 * Gives the ball a physics kick when it hits the boundary rope: SetValues turns the incoming
 * velocity into a change of velocity, and entering the state hands the ball to the rigidbody with
 * gravity and applies it.
 */
using UnityEngine;

public class CRopeBounceState : CBallState
{
    Vector3 m_force;

    public CRopeBounceState()
    {
    }

    public override void Initialize()
    {
        base.Initialize();
        m_stateEvent = StateEvents.RopeBounceState;
    }

    public override void OnEnter()
    {
        base.OnEnter();
        GetBall.GetComponent<Rigidbody>().isKinematic = false;
        GetBall.GetComponent<Collider>().enabled = true;
        GetBall.GetComponent<Rigidbody>().useGravity = true;
        GetBall.GetComponent<Rigidbody>().AddForce(m_force, ForceMode.VelocityChange);
    }

    public override void OnExit()
    {
        base.OnExit();
    }

    public void SetValues(Vector3 aDirection)
    {
        // Normalizes before zeroing y, so a steep direction keeps less horizontal push: (3,4,0)
        // becomes (0.6,0,0) and, with magnitude 5, m_force = (2.1, 1.5, 0).
        Vector3 horizontal = aDirection;
        horizontal.Normalize();
        horizontal.y = 0;
        float mag = aDirection.magnitude;
        m_force = horizontal * mag * 0.7f;
        m_force.y = mag * 0.3f;
    }
}
