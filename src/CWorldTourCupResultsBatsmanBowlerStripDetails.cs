using UnityEngine;

/**
* CWorldTourCupResultsBatsmanBowlerStripDetails.cs
* 
* @Purpose: World Tour Cup Result Screen Batsman and Bowler Highlights Strip detail
*
* @Created: 2014/04/02
* 
**/

public class CWorldTourCupResultsBatsmanBowlerStripDetails : CObjectBehaviour
{
	/// <summary>
	/// Holds only these label references; the text is filled elsewhere.
	/// </summary>
	public UILabel m_PlayerName;
	public UILabel m_RunsOrWicketsGained;
}
