using System;

/// <summary>
/// The leaderboard an event ranks its players on.
/// </summary>
[Serializable]
public class CEventLeaderBoardData
{
	public string m_strName;
	public LeaderBoardType m_eType;

	public CEventLeaderBoardData(string a_strName, LeaderBoardType a_eType)
	{
		m_strName = a_strName;
		m_eType = a_eType;
	}
}
