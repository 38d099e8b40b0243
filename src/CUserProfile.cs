using System;

/// <summary>
/// Base of the user's card-battle profile. InventoryReceivedData packs the starter-inventory flags
/// as decimal digits: units = card-battle inventory given, tens = RC inventory given.
/// </summary>
[Serializable]
public class CUserProfile
{
	protected int m_iInventoryReceivedData;

	public int InventoryReceivedData
	{
		get { return m_iInventoryReceivedData; }
		set { m_iInventoryReceivedData = value; }
	}

	public bool IsCardBattleInventoryGiven
	{
		get { return (m_iInventoryReceivedData % 10) != 0; }
	}
}
