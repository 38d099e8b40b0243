/*
 * On entry, places the camera at the serialized position, rotation and FOV, moves the umpire into
 * its cut-scene pose and adds a skip entry. On exit, it removes the skip entry and restores the
 * umpire.
 */
using UnityEngine;

[System.Serializable]
public class CCameraUmpireState : CCameraState
{
	public Vector3 m_Position;
	public Vector3 m_Rotation;
	public float m_FOV;

	public CCameraUmpireState() { }
	
	#region CCameraState methods
	public override void Initialize()
	{
		base.Initialize();
		m_stateEvent = StateEvents.CameraUmpireState;
	}
	
	public override void OnEnter()
	{
		base.OnEnter();
        GameFSM.AddSkippage();
        // The camera pose is applied only when the FSM holds a camera; the umpire is moved either
        // way.
        if (m_fsm.m_CameraRef != null)
		{
			m_fsm.m_CameraRef.transform.position = m_Position;
			m_fsm.m_CameraRef.transform.rotation = Quaternion.Euler(m_Rotation);
			m_fsm.m_CameraRef.fieldOfView = m_FOV;
		}
		CObjectBehaviourSingleton<CUmpireModuleHandler>.Instance.SetUmpireToCutSceneCamera();
	}
	
	public override void OnExit()
	{
		// Reset the umpire position and rotation
		GameFSM.RemoveSkipPage();
		CObjectBehaviourSingleton<CUmpireModuleHandler>.Instance.ResetUmpirePosition();
		base.OnExit();
	}
	#endregion
}
