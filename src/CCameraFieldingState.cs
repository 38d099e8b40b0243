using UnityEngine;

/// <summary>
/// Sub class of CCameraState.
/// </summary>
public class CCameraFieldingState : CCameraState
{

    //Overriden Defined Methods
    
    public override void Initialize()
    {
        // No camera changes of its own; it only registers its state event.
        base.Initialize();
        this.m_stateEvent = StateEvents.CameraFieldingState;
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
}
