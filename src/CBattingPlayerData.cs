/*
 * Holds one batter's scorecard row as display strings; the constructor copies each argument into
 * the matching field in order, with no parsing or checks.
 */
using UnityEngine;

public class CBattingPlayerData  
{
	public string m_PlayerName;
	public string m_PlayerWicketDetails;
	public string m_PlayerRuns;
	public string m_Playerballs;
	public string m_Player4s;
	public string m_Player6s;

	public CBattingPlayerData(string a_PlayerName,string a_PlayerWicketDetails,string a_PlayerRuns,string a_Playerballs
		,string a_Player4s,string a_Player6s)
	{
		m_PlayerName = a_PlayerName;
		m_PlayerWicketDetails = a_PlayerWicketDetails;
		m_PlayerRuns = a_PlayerRuns;
		m_Playerballs = a_Playerballs;
		m_Player4s = a_Player4s;
		m_Player6s = a_Player6s;		
	}
}
