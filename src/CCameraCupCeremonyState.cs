using UnityEngine;

/// <summary>
/// Sub class of CCameraState.
/// </summary>
public class CCameraCupCeremonyState : CCameraState
{
    public Vector3 m_Position;
    public Vector3 m_Rotation;
    public float	m_FOV;

    //Overriden Defined Methods

    public override void Initialize()
    {
        base.Initialize();
        this.m_stateEvent = StateEvents.CameraCupCeremonyState;
    }

    /// <summary>
    /// Every substate should implement this function as this will be called by the CFSM.EnterCurrentState()
    /// </summary>
    public override void OnEnter()
    {
        base.OnEnter();
        // A skip page is added on entry and removed on exit, so the two calls must stay paired.
        GameFSM.AddSkippage();
        // Fixed pose taken from the public fields; nothing moves after entry.
        m_fsm.m_CameraRef.transform.position = m_Position;
        m_fsm.m_CameraRef.transform.rotation = Quaternion.Euler(m_Rotation);
        m_fsm.m_CameraRef.fieldOfView = m_FOV;
    }

    public override void OnExit()
    {
        base.OnExit();
        GameFSM.RemoveSkipPage();
    }
}
