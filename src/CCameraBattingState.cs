using UnityEngine;
using LORROTEC;

public class CCameraBattingState : CCameraState
{
	private Transform m_BallRef;
	private Camera m_CameraRef;
	private CCameraBallHitData m_BatBallHitData;
	private CCamera m_CameraDetails;
	private float m_startTime;
	private float smoothForFOV = 0.5f;
	public float m_waitTime = 0.4f;

	public override void Initialize ()
	{
		base.Initialize ();
		//Sets the value of the enum m_stateEvent to the value CameraBattingState.This variable is stored in the base Class CCameraState
		m_stateEvent = StateEvents.CameraBattingState;
	}
	
	public override void OnEnter ()
	{
		base.OnEnter ();
		m_BallRef = CObjectBehaviourSingleton<CBallModuleHandler>.Instance.Ball.transform;
		m_CameraRef = CCameraFSM.Instance.m_CameraRef;
		m_BatBallHitData = CCameraFSM.Instance.m_BatBallHitData;
		m_CameraDetails = null;
		GetCameraDetails ();
		m_startTime = 0;
	}

	public override void OnExit ()
	{
		base.OnExit ();
	}

	public override void GameUpdate (float a_fDeltaTime)
	{
		base.GameUpdate (a_fDeltaTime);
		// The camera holds still for m_waitTime seconds (0.4 by default) after entry before it
		// starts tracking the ball.
		if (m_startTime <= m_waitTime)
		{
			m_startTime += Time.deltaTime;
		}else{
			SmoothLookAtBall ();
		}
	}

	/// <summary>
	/// Picks camera position entry 1 when the hit direction has a positive x, otherwise entry 2.
	/// The data is loaded only while m_CameraDetails is null; OnEnter clears it so each entry
	/// into this state picks the entry for the current hit.
	/// </summary>
	private void GetCameraDetails()
	{
		if(m_BatBallHitData.m_vDirection.x > 0)
		{
			string xmlPath = "CameraPositions";
			CCameraPositionsData m_positionsData = null;
			if(m_CameraDetails == null)
			{
				m_positionsData = CCameraPositionsData.Load(xmlPath);
				m_CameraDetails = m_positionsData.GetCameraPositionByID(1);
			}
		}
		else
		{
			string xmlPath = "CameraPositions";
			CCameraPositionsData m_positionsData = null;
			if(m_CameraDetails == null)
			{
				m_positionsData = CCameraPositionsData.Load(xmlPath);
				m_CameraDetails = m_positionsData.GetCameraPositionByID(2);
			}
		}
	}

	private void SmoothLookAtBall()
	{
		if (!CGameSettings.IsBallFielded)
		{
			// Time-scaled lerp, so the FOV closes a share of the gap each frame and nears the
			// target without reaching it. At 60 fps the factor is about 0.0083 per frame.
			m_CameraRef.fieldOfView = Mathf.Lerp (m_CameraRef.fieldOfView, float.Parse(m_CameraDetails.m_CameraFOV.m_FOV), Time.deltaTime * smoothForFOV);			
		}else{
			// Once the ball is fielded the FOV eases toward 5 instead of the loaded value.
			m_CameraRef.fieldOfView = Mathf.Lerp (m_CameraRef.fieldOfView, 5f, Time.deltaTime * smoothForFOV);
		}
		m_CameraRef.transform.LookAt(m_BallRef.transform);
	}
}
