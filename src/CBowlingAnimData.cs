using UnityEngine;
using System.Xml.Serialization;

[System.Serializable]
public class CBowlingAnimData 
{
	public CAnimationEnums.BowlerAnimation m_Animation;
	public Vector3 m_StartPositionOverWicket;           //start position of ball
	public Vector3 m_ReleasePostionOverWicket;          //release position of ball
	public Vector3 m_StartPositionAroundWicket;         //start position of ball from around the wicket 
	public Vector3 m_ReleasePostionAroundWicket;        //release position of ball from around the wicket 
	
	/// <summary>
	/// Stored as a whole-number percentage.
	/// </summary>
	public int m_PercentRegionDeadZone;                 //region deadzone .. where ball can be pitched
	
	public int m_Total_No_VeryShort;          //total no of very short ball 
	public int m_Total_No_Short;          //total no of  short  ball 
	public int m_Total_No_Good;           //total no of good length ball 
	public int m_Total_No_Full;           //total no of full ball 
	public int m_Total_No_Yorker;         //total no of yorker ball 
	public int m_Total_No_FullToss;       //total no of full toss ball 
	/// <summary>
	/// Expected to equal rows times columns of the pitch grid; the per-length counts above are
	/// separate totals.
	/// </summary>
	public int m_Total_No_PitchGrid;      //size of grid column * Row
	
	public float m_MinimumPitchPositionForBallDelivery; 
	public float m_MaximumPitchPositionForBallDelivery;
}
