/*
 * Serializable XP table row: display level and cumulative XP thresholds.
 */
using UnityEngine;
using System;

[Serializable]
public class CXp 
{
	
	public int m_iLevel = 0;
	
	public int m_iTotalXpToReachCurrentLevel = 0; 
	
	public int m_iAdditionalXpToSurpassCurrentLevel = 0;
	
	public int m_iXpForLevel = 0;
	
	
	
}
