using UnityEngine;

/// <summary>
/// Registers its event only and changes no camera values.
/// </summary>
public class CCameraResetState : CCameraState
{
    //Overriden Defined Methods

    public override void Initialize()
    {
        base.Initialize();
        this.m_stateEvent = StateEvents.CameraResetState;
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
