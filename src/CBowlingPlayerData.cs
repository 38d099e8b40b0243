/*
 * Holds one bowler's figures as display strings: name, overs, maidens, runs and wickets, each set
 * once by the constructor with no conversion or checks.
 */
using UnityEngine;

public class CBowlingPlayerData
{
	public string m_PlayerName;
	public string m_PlayerOvers;
	public string m_PlayerMaidenOvers;
	public string m_PlayerRuns;
	public string m_PlayerWickets;

	public CBowlingPlayerData(string a_PlayerName,string a_PlayerOvers,string a_PlayerMaidenOvers,string a_PlayerRuns,string a_PlayerWickets)
	{
		m_PlayerName = a_PlayerName;
		m_PlayerOvers = a_PlayerOvers;
		m_PlayerMaidenOvers = a_PlayerMaidenOvers;
		m_PlayerRuns = a_PlayerRuns;
		m_PlayerWickets = a_PlayerWickets;
	}
}
