/*
 * Preview result of an XP gain: levels, progress percentages, level-up flag.
 */
using UnityEngine;

public class CXpLevelChange   
{
	public int m_CurrentLevel;
	public int m_NewLevel;
	public float m_PreviousPercentage;
	public float	m_NewPercentage;
	public bool 	m_bLevelUp;
	
}
