using UnityEngine;

/// <summary>
/// One field placing of the nine fielders (keeper and bowler excluded), laid out for a
/// right-handed batter. Its type says when the AI picks it; the names are what the bowling page
/// shows.
/// </summary>
[System.Serializable]
public class CFieldingPreset
{
	public enum EFieldingPresetType
	{
		NORMAL,
		ATTACKING,
		DEFENCE,
		POWER_PLAY,
	}

	public EFieldingPresetType m_FieldingPresetType;
	/// <summary>
	/// The kind of bowler the placing suits; None suits every bowler.
	/// </summary>
	public CIGModelPlayer.EBowlerType m_BowlerType;
	public string m_NormalName;
	public string m_PowerPlayName;

	public CFielderSetting.EFieldingPositionName m_FielderPosition1;
	public CFielderSetting.EFieldingPositionName m_FielderPosition2;
	public CFielderSetting.EFieldingPositionName m_FielderPosition3;
	public CFielderSetting.EFieldingPositionName m_FielderPosition4;
	public CFielderSetting.EFieldingPositionName m_FielderPosition5;
	public CFielderSetting.EFieldingPositionName m_FielderPosition6;
	public CFielderSetting.EFieldingPositionName m_FielderPosition7;
	public CFielderSetting.EFieldingPositionName m_FielderPosition8;
	public CFielderSetting.EFieldingPositionName m_FielderPosition9;
}
