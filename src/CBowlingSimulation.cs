using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Works out a delivery's whole flight before it is bowled: from the release point to the bounce
/// at the bowled speed under gravity, then off the pitch turned by the spin angle from its line of
/// flight (the angle the bowling input draws at the bounce) with the pitch's friction and
/// restitution, until past the keeper and back on the ground, or over the boundary. The points,
/// one per physics step and keyed by rising z, become the bowling trajectory the ball then follows.
/// </summary>
public class CBowlingSimulation : MonoBehaviour
{
	public float m_Friction = 0.2f;
	public float m_Restitution = 0.7f;
	/// <summary>
	/// The path ends once the ball is on the ground this far down the pitch (behind the keeper), or stopped short of it.
	/// </summary>
	public float m_EndZ = 22.0f;

	public void PredictProjectileMotionPath(CBowlingData a_BowlingData)
	{
		float l_Step = (Time.fixedDeltaTime > 0.0f) ? Time.fixedDeltaTime : 0.02f;
		// Speeds are in km/h.
		float l_Speed = a_BowlingData.BowlingAttributes.Speed / 3.6f;
		if (l_Speed <= 1.0f)
		{
			l_Speed = 1.0f;
		}
		Vector3 l_Start = a_BowlingData.startPosition;
		Vector3 l_Bounce = a_BowlingData.BouncePosition;
		l_Bounce.y = 0.0f;
		a_BowlingData.endPosition = CBowlingModuleHandler.RotatedVector(l_Bounce, a_BowlingData.SpinAngle, CGameSettings.m_fDistaceToTestForEndPoint);

		Dictionary<float, CBallPositionNTime> l_Points = new Dictionary<float, CBallPositionNTime>();
		float l_Time = 0.0f;
		float l_LastZ = float.MinValue;
		Vector3 l_Position = l_Start;
		AddPoint(l_Points, l_Position, l_Time, ref l_LastZ);

		// Release to bounce.
		Vector3 l_Velocity = CGameModuleHandler.Instance.CalculateLaunchVectorForSimulation(l_Start, l_Bounce, l_Speed);
		float l_FlightTime = Mathf.Abs(l_Bounce.z - l_Start.z) / Mathf.Max(0.01f, Mathf.Abs(l_Velocity.z));
		while (l_Time + l_Step < l_FlightTime)
		{
			l_Time += l_Step;
			l_Position = l_Start + l_Velocity * l_Time + 0.5f * CGameSettings.m_GravityVector * l_Time * l_Time;
			AddPoint(l_Points, l_Position, l_Time, ref l_LastZ);
		}
		l_Velocity += CGameSettings.m_GravityVector * l_FlightTime;
		l_Time = l_FlightTime;
		l_Position = l_Bounce;
		AddPoint(l_Points, l_Position, l_Time, ref l_LastZ);

		// Off the pitch, turned from the line of flight.
		Vector3 l_Horizontal = new Vector3(l_Velocity.x, 0.0f, l_Velocity.z);
		Vector3 l_Direction = Quaternion.Euler(0.0f, a_BowlingData.SpinAngle, 0.0f) * l_Horizontal.normalized;
		float l_VerticalSpeed = -l_Velocity.y * m_Restitution;
		l_Velocity = l_Direction * (l_Horizontal.magnitude * (1.0f - m_Friction));
		l_Velocity.y = l_VerticalSpeed;

		while ((l_Position.y > 0.0f || (l_Position.z < m_EndZ && l_Velocity.z > 0.01f)) && l_Position.magnitude < CGameSettings.m_BoundaryCheck)
		{
			l_Time += l_Step;
			l_Velocity += CGameSettings.m_GravityVector * l_Step;
			l_Position += l_Velocity * l_Step;
			if (l_Position.y < 0.0f)
			{
				// Later bounces lose height and pace the same way.
				l_Position.y = 0.0f;
				l_Velocity.y = -l_Velocity.y * m_Restitution;
				l_Velocity.x *= (1.0f - m_Friction);
				l_Velocity.z *= (1.0f - m_Friction);
			}
			AddPoint(l_Points, l_Position, l_Time, ref l_LastZ);
		}
		CGameFSM.Instance.SetBowlingTrajectoryPositions(l_Points);
	}

	/// <summary>
	/// Keys must rise, so a point no further down the pitch than the last is left out.
	/// </summary>
	private static void AddPoint(Dictionary<float, CBallPositionNTime> a_Points, Vector3 a_Position, float a_Time, ref float a_LastZ)
	{
		if (a_Position.z <= a_LastZ)
		{
			return;
		}
		CBallPositionNTime l_Point = new CBallPositionNTime();
		l_Point.m_position = a_Position;
		l_Point.m_time = a_Time;
		a_Points.Add(a_Position.z, l_Point);
		a_LastZ = a_Position.z;
	}
}
