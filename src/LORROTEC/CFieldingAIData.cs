/*
 * Carries one fielding prediction from CFieldingAI to the fielding state machine: where and when
 * the ball meets the chosen fielder, that fielder's index in the AI's attribute list, the
 * supporting-runner list, and flags for catch, in-hand, skid, jump catch, rested ball and four or
 * six. Values are fixed at construction except collision point and time, which have setters.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace LORROTEC
{
	public class CFieldingAIData
	{
		public CFieldingAIData(Vector3 a_vecCollisionPoint, float a_fCollisionTime, int a_iFielderID, bool a_CanBallBeFielded, SortedList a_RunningFielders, BOUNDARY_RUN_TYPE a_BoundaryRunType, bool a_IsCatch, bool a_IsBallComingInHand , float a_BallFielderDistance, bool a_IsCatchProbability, bool a_IsSkidField, bool a_IsJumpCatch, bool a_IsBallRested)
		{
			m_vecCollisionPoint = a_vecCollisionPoint;
			m_fCollisionTime = a_fCollisionTime;
			m_iFielderID = a_iFielderID;
			m_CanBallBeFielded = a_CanBallBeFielded;
			m_BoundaryRunType = a_BoundaryRunType;
			// SIX sets IsSix and FOUR sets IsFour; any other value, such as NONE, leaves both
			// false.
			if (m_BoundaryRunType == BOUNDARY_RUN_TYPE.SIX)
			{
				m_IsSix = true;
			}
			else if (m_BoundaryRunType == BOUNDARY_RUN_TYPE.FOUR)
			{
				m_IsFour = true;
			}
			// Keeps the caller's SortedList reference; RunningFielders and NearestFieldersList
			// both return this same object.
			m_RunningFielders = a_RunningFielders;
			m_IsCatch = a_IsCatch;
			m_IsBallComingInHand = a_IsBallComingInHand;
			m_BallFielderDistance = a_BallFielderDistance;
			m_IsCatchProbability = a_IsCatchProbability;
			m_IsSkidField = a_IsSkidField;
			m_IsJumpCatch = a_IsJumpCatch;	
			m_IsBallRested = a_IsBallRested;
		}
		
		#region Getter
		
		public Vector3 CollisionPoint
		{
			get { return m_vecCollisionPoint; }
			set { m_vecCollisionPoint = value; }
		}
		
		public bool CanBallBeFielded
		{
			get { return m_CanBallBeFielded; }
		}
		
		public float CollisionTime
		{
			get { return m_fCollisionTime; }
			// CFieldingAI lowers this through the setter by its own calculation time, clamped at
			// zero, before handing the data on.
			set { m_fCollisionTime = value; }
		}
		
		
		public int FielderID
		{
			get { return m_iFielderID; }
		}
		
		public bool IsFour
		{
			get { return m_IsFour; }
		}
		
		public bool IsSix
		{
			get { return m_IsSix; }
		}
		public SortedList RunningFielders
		{
			get { return m_RunningFielders; }
		}

		public bool StraightInHand
		{
			get {return m_IsBallComingInHand;}

		}

		public bool ISBallCatched
		{
			get {return m_IsCatch;}
		}

		public bool IsGonnaCatchAfterProbability
		{
			get {return m_IsCatchProbability;}
	}

		public bool IsSkidField
		{
			get{return m_IsSkidField;}

		}
		public bool IsJumpCatch
		{
			get{return m_IsJumpCatch;}
		}
		public bool IsBallRested
		{
			get{return m_IsBallRested;}
		}
		
		public SortedList NearestFieldersList
		{
			get { return  m_RunningFielders;}
		}
		#endregion Getter
		
		
		Vector3 m_vecCollisionPoint;
		float m_fCollisionTime;
		int m_iFielderID;
		bool m_CanBallBeFielded;
		SortedList m_RunningFielders;
		bool m_IsFour;
		bool m_IsSix;
		bool m_IsCatch;
		bool m_IsSkidField;
		bool m_IsJumpCatch;
		bool m_IsBallComingInHand;
		float m_BallFielderDistance;
		bool m_IsCatchProbability;
		bool m_IsBallRested;
		FIELDING_TYPE m_FieldingType;
		BOUNDARY_RUN_TYPE m_BoundaryRunType;
		
	}
}
/// <summary>
/// Plain holder of an animation name, catch and throw frame numbers with a vector for each, and a
/// distance.
/// </summary>
public class FielderAnimationsData
{
	public string m_animationName = string.Empty;
	public int m_CatchFrame;
	public Vector3 m_CatchFrameVector = Vector3.zero;
	public int m_ThrowFrame;
	public Vector3 m_ThrowFrameVector = Vector3.zero;
	public float m_Distance;
}
