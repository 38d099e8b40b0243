/*
 * Drives the camera after the ball is struck, for every wicket type except bowled. On entry it
 * records the ball and camera and schedules a switch to a follow camera half a second later. Each
 * fixed update then picks one of three setups. A ball fielded close gets a slip view or direct
 * tracking. A ball beyond 30 units gets a follow camera chosen from the fielding AI's collision
 * point. A throw that brings the ball back within 20 units gets a looping camera. The fielding AI
 * data and a left/right side flag are fetched lazily once the AI calculation is done, and flags
 * guard each switch.
 */
using System.Collections;
using UnityEngine;
using System;

[System.Serializable]
public class CCameraStaticBallBatHitState : CCameraState
{
	/// <summary>
	/// Slerp speed multiplier; with a 0.02 s step the camera covers 20% of the remaining turn per
	/// update.
	/// </summary>
	float 	m_Smooth 								= 10;
	Transform 		m_BallRef 						= null;
	Vector3 		m_vecFieldingCollisionPoint 	= Vector3.zero;

	CCamera			m_CameraDetails					= null;
	Camera 			m_CameraRef 					= null;
	private bool	m_ISSwitchedToFollowCamera 		= false;
	private	bool	m_ISStumpingCameraActivated		= false;
	private bool 	m_ISCameraRotationDirectionCalculated = false; 
	private bool 	m_ISCameraRotatedRight			= false;

	private float 	m_BallHeightBeyondCameraView	= 0.0f;
	private float 	m_InitialCameraFov				= 0.0f;
	private float	m_TargetCameraFov				= 0.0f;

	private bool 	m_StopChangingCameraFov	 		= false;
	private bool 	m_IsBallGoneBeyondBoundary 		= false;
	private 	bool 	m_WillFielderFieldBeforeSwitchingToFollowCamera = false;

	private bool  	m_IsFielderFieldBeforeSwitchingFollowCameraCalculated = false;

	/// <summary>
	/// Fetched from the game FSM once the fielding AI has finished and null until then; while null,
	/// the height-driven zoom and the delayed follow switch do nothing.
	/// </summary>
	LORROTEC.CFieldingAIData m_FieldingAiData = null;

	public CCameraStaticBallBatHitState()
	{
	}
	
	#region CCameraState methods
	public override void Initialize()
	{
		base.Initialize();
		
		m_stateEvent = StateEvents.CameraStaticBallBatHitState;
	}
	
	/// <summary>
	/// Every flag is cleared here so each entry starts with no camera switch done; the base FOV
	/// comes from the current camera until a follow camera replaces it.
	/// </summary>
	public override void OnEnter()
	{
		base.OnEnter();
		CObjectBehaviourSingleton<CCameraModuleHandler>.Instance.ReParent();
		m_stateEvent = StateEvents.CameraStaticBallBatHitState;

		m_BallRef 					= CObjectBehaviourSingleton<CBallModuleHandler>.Instance.Ball.transform;
		m_CameraRef 				= CCameraFSM.Instance.m_CameraRef;
		m_ISSwitchedToFollowCamera 	= false;
		m_ISCameraRotationDirectionCalculated = false;
		m_ISStumpingCameraActivated = false;
		m_ISCameraRotatedRight		= false;
		m_StopChangingCameraFov		= false;
		m_IsBallGoneBeyondBoundary	= false;

		m_InitialCameraFov			= m_CameraRef.fieldOfView;
		m_TargetCameraFov			= m_CameraRef.fieldOfView;

		m_WillFielderFieldBeforeSwitchingToFollowCamera = false;
		m_IsFielderFieldBeforeSwitchingFollowCameraCalculated = false;

		// If fielding data is still missing when this fires, the delayed switch does nothing and
		// the 30-unit distance test in FixGameUpdate makes the switch instead.
		Invoke("InvokeSwitchToFollowCameraAfterTime", 0.50f);
	}
	
	public override void FixGameUpdate(float a_fDeltaTime)
	{
		base.FixGameUpdate(a_fDeltaTime);

		/*
		 * SET BOWLED CAMERA TILL STUMP IS HIT . FOR OTHER WICKET TYPE CAMERA WILL ROTATE
		 */
		if(CGameSettings.WicketType == CGameSettings.EWicketType.BOWLED)
			return;

		if(!m_ISStumpingCameraActivated)
		{

			// Runs once, as soon as the fielding AI result exists, to decide whether a close
			// fielder gets a slip or tracking view instead of the follow camera.
			if(!m_IsFielderFieldBeforeSwitchingFollowCameraCalculated && CFieldingSetting.m_IsFieldingAiCalculationDone)
			{
				m_FieldingAiData  = CGameFSM.ModuleHandler.GetFieldingAIData();
				CheckIfFielderWillFieldBeforeSwitchingToFollowCamera();
				m_IsFielderFieldBeforeSwitchingFollowCameraCalculated = true;
			}

			// Zooms out with ball height while following. With a base FOV of 40 and the ball at y
			// = 8, the target is 40 + (8 − 3) × 2 = 50. Once the ball drops to y = 3 or lower, the
			// FOV returns to the base and zooming stops for the rest of this entry.
			if(!m_StopChangingCameraFov && m_ISSwitchedToFollowCamera && m_FieldingAiData != null)
			{

				//Enable Ball Trail Renderer When ball is ballooning
				if(!CObjectBehaviourSingleton<CBallModuleHandler>.Instance.Ball.TrailRenderer.enabled)
				{
					// The trail is switched on only for fours, sixes or catches, and only once the
					// ball is above 5 units.
					if(m_FieldingAiData.IsFour || m_FieldingAiData.IsSix || m_FieldingAiData.ISBallCatched)
					{
						if(m_BallRef.position.y > 5f)
						{
							CObjectBehaviourSingleton<CBallModuleHandler>.Instance.Ball.SetTrailRenderer(true);
						}
					}
				}
				m_BallHeightBeyondCameraView = m_BallRef.position.y - 3f;

				m_TargetCameraFov = m_InitialCameraFov + m_BallHeightBeyondCameraView*2f;

				if(m_TargetCameraFov <= m_InitialCameraFov)
				{
					m_TargetCameraFov = m_InitialCameraFov;
					m_StopChangingCameraFov = true;
				}

				m_CameraRef.fieldOfView = m_TargetCameraFov;
			}

			if(m_BallRef != null && m_BallRef.transform != null)
			{
				// Distance is measured from the world origin. Past the boundary limit the camera
				// eases to a stop through the coroutine, which is started once. Otherwise the
				// camera turns toward the ball whenever it is following or tracking a close
				// fielder.
				if(m_BallRef.transform.position.magnitude > CGameSettings.m_BoundaryCheck)
				{
					if(!m_IsBallGoneBeyondBoundary)
					{
						StartCoroutine("StopCameraSmoothlyAfterBallWentOutsideBoundary", 0.50f);
						m_IsBallGoneBeyondBoundary = true;
					}
				}
				else if(m_ISSwitchedToFollowCamera || m_WillFielderFieldBeforeSwitchingToFollowCamera)
				{
					Quaternion _rotation = Quaternion.LookRotation(m_BallRef.transform.position - m_CameraRef.transform.position);
					Camera.main.transform.rotation = Quaternion.Slerp(m_CameraRef.transform.rotation, _rotation, a_fDeltaTime * m_Smooth);
				}
			}
		}

		if(m_BallRef != null && m_BallRef.transform != null)
		{

			// Beyond 30 units the follow camera is chosen once fielding is calculated. Inside that
			// radius the side flag is computed once, and a returning throw within 20 units hands
			// over to the looping camera, which also disables the zoom and tracking block above.
			if(m_BallRef.transform.position.magnitude > 30f && CFieldingSetting.m_IsFieldingAiCalculationDone)
			{
				if(!m_ISSwitchedToFollowCamera)
				{
					m_ISSwitchedToFollowCamera = true;
					SwitchToFollowCamera();
				}
			}
			else
			{
				if(!m_ISCameraRotationDirectionCalculated && CFieldingSetting.m_IsFieldingAiCalculationDone)
				{
					m_ISCameraRotationDirectionCalculated = true;
					m_FieldingAiData  = CGameFSM.ModuleHandler.GetFieldingAIData();
					CalculateCameraRotationDirection();				
				}

				if(CObjectBehaviourSingleton<CBallModuleHandler>.Instance.BallFSM.CurrentState.m_stateEvent == CBallState.StateEvents.Throw && !m_ISStumpingCameraActivated)
				{
					if(m_BallRef.transform.position.magnitude < 20f)
					{
						m_CameraDetails = CObjectBehaviourSingleton<CCameraModuleHandler>.Instance.GetLoopingCamera(m_ISCameraRotatedRight);
						m_ISStumpingCameraActivated = true;

						// Marking the follow switch as done stops the delayed Invoke and the
						// 30-unit test from replacing the looping camera.
						if(!m_ISSwitchedToFollowCamera)
						{
							m_ISSwitchedToFollowCamera = true;
						}
						SetCameraPosition(m_CameraDetails);
					}
				}
			}
		}
	}
	#endregion

	/// <summary>
	/// Positions the follow camera from the fielding collision point and side flag, and the
	/// preset's FOV becomes the base for the height zoom. If fielding data is missing, the switched
	/// flag is cleared so a later call can retry.
	/// </summary>
	private void SwitchToFollowCamera()
	{
		m_FieldingAiData 			= CGameFSM.ModuleHandler.GetFieldingAIData();
		if(CGameFSM.ModuleHandler.GetFieldingAIData() != null)
		{	
			m_vecFieldingCollisionPoint		= CGameFSM.ModuleHandler.GetFieldingAIData().CollisionPoint;
			m_CameraDetails 				= CObjectBehaviourSingleton<CCameraModuleHandler>.Instance.GetFieldingCameraAsPerBallPositionAndDirectionNew(m_vecFieldingCollisionPoint, m_ISCameraRotatedRight);

			SetCameraPosition(m_CameraDetails);

			m_InitialCameraFov 			= float.Parse(m_CameraDetails.m_CameraFOV.m_FOV);
			m_TargetCameraFov			= m_InitialCameraFov;
		}
		else
		{
			m_ISSwitchedToFollowCamera = false;
		}
	}

	/// <summary>
	/// Target of the Invoke from OnEnter; it switches only when fielding data has been fetched and
	/// no close-fielder view was chosen.
	/// </summary>
	private void InvokeSwitchToFollowCameraAfterTime()
	{
		if(m_FieldingAiData != null && !m_WillFielderFieldBeforeSwitchingToFollowCamera)
		{			
			if(!m_ISSwitchedToFollowCamera)
			{
				m_ISSwitchedToFollowCamera = true;
				SwitchToFollowCamera();
			}
		}
	}

	private void CalculateCameraRotationDirection()
	{
		m_ISCameraRotatedRight 		= GetIsCameraRotatedRight(m_FieldingAiData.CollisionPoint);
	}

	/// <summary>
	/// Compares horizontal headings: Atan2(x, z) gives each direction's yaw in degrees, and
	/// DeltaAngle wraps the difference into −180..180. With forward (0,0,1) and a target offset of
	/// (1,0,1), the headings are 0 and 45, so the result is true; a zero difference also returns
	/// true.
	/// </summary>
	public bool GiveMeRotationDirection(Vector3 a_ForwardVector,Vector3 a_Position, Transform target)
	{
		Vector3 fwd = a_ForwardVector;
		var relativePosition = target.transform.position - a_Position;

		var referenceAngle = Mathf.Atan2(fwd.x, fwd.z)*Mathf.Rad2Deg;
		var ballRelativeAngle = Mathf.Atan2(relativePosition.x, relativePosition.z)*Mathf.Rad2Deg;

		var angleToBall = Mathf.DeltaAngle(referenceAngle, ballRelativeAngle);
 	
		if(angleToBall < 0)
			return false;
		else return true;
	}

	/// <summary>
	/// A collision point with negative x counts as rotated right: x = -4 gives true, and x = 0 or 4
	/// gives false.
	/// </summary>
	private bool GetIsCameraRotatedRight(Vector3 a_CollisionPoint)
	{
		bool m_IsCameraRotatedRight = false;
		if(a_CollisionPoint.x < 0)
		{
			m_IsCameraRotatedRight = true;
		}
		else
		{
			m_IsCameraRotatedRight = false;
		}	
		return m_IsCameraRotatedRight;
	}

	public bool CheckCameraRotation(Quaternion a_OriginalRotation, Quaternion a_NewRotation)
	{
		//Get the rotational Difference between the original and new rotation.
		float _OriginalRot = 0.0f;
		float _NewRot = 0.0f;

		// When the player bats, the Euler yaw angles are compared; otherwise the raw quaternion y
		// components are compared.
		if(CGameSettings.IsPlayerBatting)
		{
			_OriginalRot = a_OriginalRotation.eulerAngles.y;
			_NewRot = a_NewRotation.eulerAngles.y;
		}
		else
		{
			_OriginalRot = a_OriginalRotation.y;
			_NewRot = a_NewRotation.y;
		}

		float _DeltaYRot = _NewRot - _OriginalRot;

		bool _IsCameraRotatedRight = false;
		if(_DeltaYRot >= 0)_IsCameraRotatedRight = true;
		else _IsCameraRotatedRight = false;

		//This case is practically when camera is pointing right most
		//we can assume the rotation direction as per the ball position
		if(m_BallRef.transform.position.x < 0)
		{
			_IsCameraRotatedRight = true;
		}
		else
		{
			_IsCameraRotatedRight = false;
		}

		return _IsCameraRotatedRight;
	}


	/// <summary>
	/// Applies the preset's position and rotation, then turns the camera to face the ball unless
	/// the looping camera is active, so the preset rotation survives only for the looping camera.
	/// </summary>
	public void SetCameraPosition(CCamera a_CameraDetails)
	{
		m_CameraRef.transform.position 		= a_CameraDetails.m_CameraPosition.Position;
		m_CameraRef.transform.eulerAngles 	= a_CameraDetails.m_CameraRotation.Rotation;
		if(!m_ISStumpingCameraActivated)
		{
			m_CameraRef.transform.LookAt(m_BallRef.transform.position);
		}
		m_CameraRef.fieldOfView 			= float.Parse(a_CameraDetails.m_CameraFOV.m_FOV); 	
	}

	/// <summary>
	/// Sets the zoom stop, then for a_Time seconds slerps toward the ball with a factor that
	/// shrinks as the timer runs out. With a_Time 0.5 and a 0.02 s frame, the factor is 0.1 at the
	/// start and 0.05 halfway through.
	/// </summary>
	IEnumerator StopCameraSmoothlyAfterBallWentOutsideBoundary(float a_Time)
	{
		m_StopChangingCameraFov = true;

		float _Timer = 0.0f;

		while(_Timer <= a_Time)
		{
			Quaternion _rotation = Quaternion.LookRotation(m_BallRef.transform.position - m_CameraRef.transform.position);
			Camera.main.transform.rotation = Quaternion.Slerp(m_CameraRef.transform.rotation, _rotation, Time.deltaTime * m_Smooth*(a_Time - _Timer));
			yield return new WaitForEndOfFrame();
			_Timer += Time.deltaTime;
		}
	}

	/// <summary>
	/// Applies to a collision within 30 units. With the in-game camera switch off and the point
	/// beyond z = 10, the slip camera is placed at once. Otherwise the flag is set, so the camera
	/// stays put, turns to track the ball, and the delayed follow switch is skipped.
	/// </summary>
	private void CheckIfFielderWillFieldBeforeSwitchingToFollowCamera()
	{
		m_WillFielderFieldBeforeSwitchingToFollowCamera = false;		
		if(CGameFSM.ModuleHandler.GetFieldingAIData() != null)
		{
			if(m_FieldingAiData.CollisionPoint.magnitude < 30f)
			{
				if(!CCameraSetting.m_SwitchInGameCamera)
				{
					if(m_FieldingAiData.CollisionPoint.z > 10f)
					{
						m_CameraDetails = CObjectBehaviourSingleton<CCameraModuleHandler>.Instance.GetSlipCamera();
						SetCameraPosition(m_CameraDetails);						
					}
					else
					{
						m_WillFielderFieldBeforeSwitchingToFollowCamera = true;
					}
				}
				else
				{
					m_WillFielderFieldBeforeSwitchingToFollowCamera = true;
				}
			}
		}
	}

	/// <summary>
	/// Stops the boundary coroutine and the pending follow switch so neither acts after the state
	/// is left.
	/// </summary>
	public override void OnExit()
	{
		StopAllCoroutines();
		CancelInvoke("InvokeSwitchToFollowCameraAfterTime");
		base.OnExit();
	}

}
