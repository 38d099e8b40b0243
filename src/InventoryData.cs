using System;
using System.Collections.Generic;

/// <summary>
/// The user's card inventory and slots. Saved as the "inv" value:
/// "inventorySlots,previousSlots,purchasedSlotCount,localIdCount;item;...;fileVersion".
/// </summary>
[Serializable]
public class InventoryData
{
	private const int FILE_VERSION = 1;

	public int InventorySlots;
	public int PreviousInventorySlots;
	public int PurchasedInventorySlotCount;
	public long LocalIdCount;
	public List<CInventoryItem> m_UserInventoryItems = new List<CInventoryItem>();

	public InventoryData()
	{
	}

	/// <summary>
	/// A new user's inventory starts with the economy's initial slots.
	/// </summary>
	public InventoryData(bool a_bNewUser)
	{
		if (a_bNewUser)
		{
			InventorySlots = PreviousInventorySlots = Singleton<CMasterTables>.Instance.EconomyValuesInstance.InitialInvSlots;
		}
	}

	public InventoryData(string a_strData)
	{
		string[] segments = a_strData.Replace("\"", string.Empty).Split(';');
		string[] header = segments[0].Split(',');
		InventorySlots = int.Parse(header[0]);
		PreviousInventorySlots = header.Length > 1 ? int.Parse(header[1]) : InventorySlots;
		PurchasedInventorySlotCount = header.Length > 2 ? int.Parse(header[2]) : 0;
		LocalIdCount = header.Length > 3 ? long.Parse(header[3]) : 0;
		// The last segment is the file version.
		for (int i = 1; i < segments.Length - 1; i++)
		{
			if (segments[i].Split(',').Length == 7)
			{
				m_UserInventoryItems.Add(new CInventoryItem(segments[i]));
			}
		}
	}

	/// <summary>
	/// Rebuilds each loaded item's card from the master table at its saved levels, drops items whose
	/// card the master table no longer holds, and keeps LocalIdCount above every slot id.
	/// </summary>
	public void Init()
	{
		if (m_UserInventoryItems == null)
		{
			m_UserInventoryItems = new List<CInventoryItem>();
		}
		for (int i = m_UserInventoryItems.Count - 1; i >= 0; i--)
		{
			CInventoryItem item = m_UserInventoryItems[i];
			if (item.m_Player == null)
			{
				CPlayerData master = Singleton<CMasterTables>.Instance.GetPlayerDataById(item.m_PlayerId);
				if (master == null)
				{
					m_UserInventoryItems.RemoveAt(i);
					continue;
				}
				item.m_Player = new CPlayerData(master, -1);
				item.m_Player.m_BattingLevel = item.m_BattingLevel;
				item.m_Player.m_BowlingLevel = item.m_BowlingLevel;
			}
			if (item.m_PlaceHolderId > LocalIdCount)
			{
				LocalIdCount = item.m_PlaceHolderId;
			}
		}
	}

	/// <summary>
	/// Keeps a card's levels between 0 and the highest level the economy prices.
	/// </summary>
	public static void ClampCardLevel(CInventoryItem a_item)
	{
		if (a_item == null || a_item.m_Player == null)
		{
			return;
		}
		int maxLevel = Singleton<CMasterTables>.Instance.EconomyValuesInstance.CostToTrain.Length;
		a_item.m_Player.m_BattingLevel = Math.Max(0, Math.Min(maxLevel, a_item.m_Player.m_BattingLevel));
		a_item.m_Player.m_BowlingLevel = Math.Max(0, Math.Min(maxLevel, a_item.m_Player.m_BowlingLevel));
		a_item.AssignPlayerIdAndLevel();
	}

	public string ObjectToCSVJSON()
	{
		List<string> segments = new List<string>();
		segments.Add(InventorySlots + "," + PreviousInventorySlots + "," + PurchasedInventorySlotCount + "," + LocalIdCount);
		foreach (CInventoryItem item in m_UserInventoryItems)
		{
			segments.Add(item.GetString());
		}
		segments.Add(FILE_VERSION.ToString());
		return string.Join(";", segments.ToArray());
	}
}
