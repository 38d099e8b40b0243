using UnityEngine;

/**
* CWorldTourCupAchievementsDailyObjStrip.cs
* 
* @Purpose: World Tour Cup Daily Objectives and Achievments Strip Script
*
* @Created: 2014/04/02
* 
**/

public class CWorldTourCupAchievementsDailyObjStrip:CObjectBehaviour
{
	public UILabel m_EventName;
	public UILabel m_GoldText;
	private int m_iGold;
	public int M_iGold{get{ return m_iGold;}}

	/// <summary>
	/// Caches the reward so the panel can sum gold without reading the node again. The label and
	/// the cached value come from the same field.
	/// </summary>
	public void UpdateStripData(CObjectiveNode a_Node)
	{
		m_EventName.text = a_Node.m_ObjectiveName;
		m_GoldText.text = a_Node.m_RewardHardCurrency.ToString();
		m_iGold = a_Node.m_RewardHardCurrency;
	}
}
