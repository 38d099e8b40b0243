using System;

/// <summary>
/// One card in the user's inventory: the player card, its slot id and the timed job (train,
/// upgrade, sell) running on it. Saved as
/// "placeHolderId,playerId,battingLevel,bowlingLevel,process,startTime,endTime".
/// </summary>
[Serializable]
public class CInventoryItem
{
	public long m_PlaceHolderId;
	public CPlayerData m_Player;
	public CUserInventory.CardProcessor m_process = CUserInventory.CardProcessor.None;
	public long m_startTimeStamp;
	public long m_endTimeStamp;

	public int m_PlayerId;
	public int m_BattingLevel;
	public int m_BowlingLevel;

	public CInventoryItem()
	{
	}

	public CInventoryItem(string a_strData)
	{
		string[] values = a_strData.Split(',');
		m_PlaceHolderId = long.Parse(values[0]);
		m_PlayerId = int.Parse(values[1]);
		m_BattingLevel = int.Parse(values[2]);
		m_BowlingLevel = int.Parse(values[3]);
		m_process = (CUserInventory.CardProcessor)int.Parse(values[4]);
		m_startTimeStamp = long.Parse(values[5]);
		m_endTimeStamp = long.Parse(values[6]);
	}

	/// <summary>
	/// Records the card's id and levels on the item, from which the card is rebuilt after a load.
	/// </summary>
	public void AssignPlayerIdAndLevel()
	{
		m_PlayerId = m_Player.m_Id;
		m_BattingLevel = m_Player.m_BattingLevel;
		m_BowlingLevel = m_Player.m_BowlingLevel;
	}

	/// <summary>
	/// Orders jobs by end time, the one finishing first in front.
	/// </summary>
	public static int CompareInventoryItemTasks(CInventoryItem a_first, CInventoryItem a_second)
	{
		return a_first.m_endTimeStamp.CompareTo(a_second.m_endTimeStamp);
	}

	public string GetString()
	{
		if (m_Player != null)
		{
			AssignPlayerIdAndLevel();
		}
		return m_PlaceHolderId + "," + m_PlayerId + "," + m_BattingLevel + "," + m_BowlingLevel + ","
			+ (int)m_process + "," + m_startTimeStamp + "," + m_endTimeStamp;
	}
}
