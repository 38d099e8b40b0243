using System;

/// <summary>
/// The reward an event pays to the players finishing between two leaderboard ranks (inclusive).
/// </summary>
[Serializable]
public class CEventLeaderBoardRewards
{
	public int m_iFromRank;
	public int m_iToRank;
	public CEventRewards m_Rewards = new CEventRewards();

	public bool IsForRank(int a_iRank)
	{
		return a_iRank >= m_iFromRank && a_iRank <= m_iToRank;
	}
}
