/*
 * Holds the user's silver (dust), gold, spin count, inventory-received flags and deck tutorial
 * start point, and turns them to and from a five-field comma string. A new user's values come from
 * the economy tables, while a loaded user's come from the string constructor, whose field order
 * GetString writes back. Each add or deduct first stores the old balance, so PreviousDust and
 * PreviousGold hold the value before the latest change. For example, with gold at 100, AddGold(50)
 * leaves Gold 150 and PreviousGold 100.
 */
using System;

/// <summary>
/// The user's wallet and card-battle flags. Saved as the "pro1" value:
/// "silver,gold,spins,inventoryReceivedData,manageDeckTutorialStartPoint".
/// </summary>
[Serializable]
public class CCommonUserProfile : CUserProfile
{
	private int m_iDust;
	private int m_iGold;
	private int m_iSpins;
	private int m_iManageDeckTutorialStartPoint;
	private float m_fPreviousDust;
	private float m_fPreviousGold;

	public CCommonUserProfile()
	{
	}

	/// <summary>
	/// A new user's wallet starts with the economy's initial silver and gold, and the daily bonus's one spin.
	/// </summary>
	public CCommonUserProfile(bool a_bNewUser)
	{
		if (a_bNewUser)
		{
			m_iDust = Singleton<CMasterTables>.Instance.EconomyValuesInstance.InitialDustValue;
			m_iGold = Singleton<CMasterTables>.Instance.EconomyValuesInstance.InitialGoldValue;
			m_iSpins = 1;
			m_fPreviousDust = m_iDust;
			m_fPreviousGold = m_iGold;
		}
	}

	public CCommonUserProfile(string a_strData)
	{
		// Quotes are stripped and only the text before the first ';' is used. Silver and gold are
		// required, and int.Parse throws if either is missing or not a number. Missing later
		// fields become 0, so "\"120,5\"" gives silver 120, gold 5 and spins 0.
		string[] values = a_strData.Replace("\"", string.Empty).Split(';')[0].Split(',');
		m_iDust = int.Parse(values[0]);
		m_iGold = int.Parse(values[1]);
		m_iSpins = values.Length > 2 ? int.Parse(values[2]) : 0;
		m_iInventoryReceivedData = values.Length > 3 ? int.Parse(values[3]) : 0;
		m_iManageDeckTutorialStartPoint = values.Length > 4 ? int.Parse(values[4]) : 0;
		// Previous values match the loaded ones, so no change shows right after loading.
		m_fPreviousDust = m_iDust;
		m_fPreviousGold = m_iGold;
	}

	#region Wallet
	public int Dust
	{
		get { return m_iDust; }
	}

	public int Gold
	{
		get { return m_iGold; }
	}

	public float PreviousDust
	{
		get { return m_fPreviousDust; }
	}

	public float PreviousGold
	{
		get { return m_fPreviousGold; }
	}

	public void AddDust(int a_iValue)
	{
		m_fPreviousDust = m_iDust;
		m_iDust += a_iValue;
	}

	public void DeductDust(int a_iValue)
	{
		m_fPreviousDust = m_iDust;
		m_iDust -= a_iValue;
	}

	public void AddGold(int a_iValue)
	{
		m_fPreviousGold = m_iGold;
		m_iGold += a_iValue;
	}

	public void DeductGold(int a_iValue)
	{
		m_fPreviousGold = m_iGold;
		m_iGold -= a_iValue;
	}
	#endregion Wallet

	public int Spins
	{
		get { return m_iSpins; }
	}

	public void UpdateSpin(int a_iCount)
	{
		m_iSpins += a_iCount;
	}

	public int ManageDeckTutorialStartPoint
	{
		get { return m_iManageDeckTutorialStartPoint; }
		set { m_iManageDeckTutorialStartPoint = value; }
	}

	public bool IsRCInventoryGiven
	{
		// Reads the tens digit of the received-data value: 12 and 110 give true, while 5 gives
		// false.
		get { return ((m_iInventoryReceivedData / 10) % 10) != 0; }
	}

	/// <summary>
	/// The level follows the XP saved in the game profile.
	/// </summary>
	public int PlayerLevel
	{
		get { return CExperiencePointsSystem.p_ExperiencePointsInstance.GetUserCurrentLevel(); }
	}

	public string GetString()
	{
		return m_iDust + "," + m_iGold + "," + m_iSpins + "," + m_iInventoryReceivedData + "," + m_iManageDeckTutorialStartPoint;
	}
}
