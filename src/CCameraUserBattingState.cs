using UnityEngine;

/// <summary>
/// C camera user batting state.
/// This state handles when user is batting this state will be used as Camera rendered so that user can have a better camera angle when he is batting
/// </summary>
[System.Serializable]
public class CCameraUserBattingState : CCameraState
{
	public CCameraUserBattingState() { }
	
	#region CCameraState methods
	public override void Initialize()
	{
		base.Initialize();
		
		m_stateEvent = StateEvents.CameraUserBattingState;
	}
	
	public override void OnEnter()
	{
		base.OnEnter();
		
		SetCameraPosition();
	}
	
	private void SetCameraPosition()
	{
		// With no FSM or camera the view is left unchanged.
		if(m_fsm != null && m_fsm.m_CameraRef != null)
		{
			Vector3 _CameraPosition = CCameraSetting.m_CameraUserBattingPositionRightHandBatsman;
			
			// Left-handed strikers get a mirrored position; rotation and FOV are shared by both
			// hands.
			if(GameFSM.GetStriker().IGPlayer.m_PlayerModelDetail.BattingHand == CPlayerModel.EPlayerHandness.Left)
			{
				_CameraPosition = CCameraSetting.m_CameraUserBattingPositionLeftHandBatsman;
			}
			
			m_fsm.m_CameraRef.transform.position = _CameraPosition;
			m_fsm.m_CameraRef.transform.rotation = Quaternion.Euler(CCameraSetting.m_CameraUserBattingRotation);
			// FOV comes from game settings, not camera settings.
			m_fsm.m_CameraRef.fieldOfView 		 = CGameSettings.m_StaticCameraBehindBatsmanFOV;
		}
	}
	
	public override void OnExit()
	{
		base.OnExit();
	}
	#endregion
}
