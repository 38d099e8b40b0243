using UnityEngine;

/// <summary>
/// Sub class of CCameraState.
/// This state will be called when the method CCAmeraFSM.BowlingCamera() is called.
/// </summary>
public class CCameraBowlingState : CCameraState
{
    //Overriden Defined Methods
    
    public override void Initialize()
    {
        base.Initialize();
        this.m_stateEvent = StateEvents.CameraBowlingState;
    }

    /// <summary>
    /// Every substate should implement this function as this will be called by the CFSM.EnterCurrentState()
    /// </summary>
    public override void OnEnter()
    {
        base.OnEnter();
    }

    public override void OnExit()
    {
        base.OnExit();

    }

    /// <summary>
    /// Empty; it has no effect on the camera.
    /// </summary>
    public void RotateCamera()
    {
    }
}
