/*
 * Serializable holder for one team's leaderboard values (id, rank, name, matches played and
 * points), filled through its constructor in argument order.
 */
using UnityEngine;

[System.Serializable]
public class CLeaderBoardStripData 
{
	public int m_TeamID;
	
	public int m_TeamRank;
	
	public string m_TeamName;
	
	public int m_TeamMatchesPlayed;
	
	public int m_TeamPoints;
	
	public CLeaderBoardStripData( int a_TeamID , int a_TeamRank , string a_TeamName , int a_TeamMatchesPlayed , int a_TeamPoints )
	{
		m_TeamID = a_TeamID;
		
		m_TeamRank = a_TeamRank;
		
		m_TeamName = a_TeamName;
		
		m_TeamMatchesPlayed = a_TeamMatchesPlayed;
		
		m_TeamPoints = a_TeamPoints;
	}
}
