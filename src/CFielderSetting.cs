using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The field setting asset (Resources "Data/AllFielderPositionData"): where each named fielding
/// position stands for a right-handed batter, and the presets that place the nine fielders on
/// those positions.
/// </summary>
public class CFielderSetting : ScriptableObject
{
	public enum EFieldingPositionName
	{
		None,
		Slip1,
		Slip2,
		Slip3,
		Slip4,
		Slip5,
		Slip6,
		Slip7,
		Slip8,
		Slip9,
		Gully,
		LegSlip,
		LegGully,
		ShortLeg,
		sillyMidoff,
		SillyMidon,
		Point,
		BackwardPoint,
		Cover,
		ExtraCover,
		MidOff,
		MidOn,
		MidWicket,
		SquareLeg,
		FineLeg,
		ThirdMan,
		DeepPoint,
		DeepCover,
		LongOff,
		LongOn,
		DeepMidWicket,
		DeepSquareLeg,
		DeepFineLeg,
		DeepThirdMan,
	}

	[System.Serializable]
	public class CFielderPosition
	{
		public EFieldingPositionName m_PositionName;
		public Vector3 m_Position;
	}

	public List<CFielderPosition> m_ListOfFielderPositions = new List<CFielderPosition>();
	public List<CFieldingPreset> m_ListOfFieldingPresets = new List<CFieldingPreset>();

	/// <summary>
	/// The spot of a named position; an unknown name stands at the origin.
	/// </summary>
	public Vector3 GetFielderPosition(EFieldingPositionName a_PositionName, out EFieldingPositionName a_OutPositionName)
	{
		a_OutPositionName = a_PositionName;
		CFielderPosition l_Position = m_ListOfFielderPositions.Find(aPosition => aPosition.m_PositionName == a_PositionName);
		if (l_Position == null)
		{
			DebugUtils.Log("No fielder position for " + a_PositionName, 0, DebugCategory.ALL);
			return Vector3.zero;
		}
		return l_Position.m_Position;
	}

	/// <summary>
	/// Index of the preset in the list; a preset not in the list gives 0, the first preset.
	/// </summary>
	public int GetIndexInListForPreset(CFieldingPreset a_Preset)
	{
		int l_Index = m_ListOfFieldingPresets.IndexOf(a_Preset);
		return (l_Index < 0) ? 0 : l_Index;
	}

	public CFieldingPreset SetFieldSettingToDefence(CIGModelPlayer.EBowlerType a_BowlerType)
	{
		return GetPreset(CFieldingPreset.EFieldingPresetType.DEFENCE, a_BowlerType);
	}

	public CFieldingPreset SetFieldSettingToAttacking(CIGModelPlayer.EBowlerType a_BowlerType)
	{
		return GetPreset(CFieldingPreset.EFieldingPresetType.ATTACKING, a_BowlerType);
	}

	public CFieldingPreset SetFieldSettingForPowerPlay(CIGModelPlayer.EBowlerType a_BowlerType)
	{
		return GetPreset(CFieldingPreset.EFieldingPresetType.POWER_PLAY, a_BowlerType);
	}

	/// <summary>
	/// The first preset of the type made for this kind of bowler (hands do not matter: Fast_LH
	/// takes a Fast preset), else the first of the type for any bowler, else the first preset.
	/// </summary>
	private CFieldingPreset GetPreset(CFieldingPreset.EFieldingPresetType a_Type, CIGModelPlayer.EBowlerType a_BowlerType)
	{
		CIGModelPlayer.EBowlerType l_Kind = GetBowlerKind(a_BowlerType);
		CFieldingPreset l_Preset = m_ListOfFieldingPresets.Find(aPreset => aPreset.m_FieldingPresetType == a_Type && GetBowlerKind(aPreset.m_BowlerType) == l_Kind);
		if (l_Preset == null)
		{
			l_Preset = m_ListOfFieldingPresets.Find(aPreset => aPreset.m_FieldingPresetType == a_Type && aPreset.m_BowlerType == CIGModelPlayer.EBowlerType.None);
		}
		if (l_Preset == null)
		{
			l_Preset = m_ListOfFieldingPresets.Find(aPreset => aPreset.m_FieldingPresetType == a_Type);
		}
		if (l_Preset == null && m_ListOfFieldingPresets.Count > 0)
		{
			l_Preset = m_ListOfFieldingPresets[0];
		}
		return l_Preset;
	}

	private static CIGModelPlayer.EBowlerType GetBowlerKind(CIGModelPlayer.EBowlerType a_BowlerType)
	{
		switch (a_BowlerType)
		{
		case CIGModelPlayer.EBowlerType.LegSpin_RH:
		case CIGModelPlayer.EBowlerType.LegSpin_LH:
			return CIGModelPlayer.EBowlerType.LegSpin;
		case CIGModelPlayer.EBowlerType.OffSpin_RH:
		case CIGModelPlayer.EBowlerType.OffSpin_LH:
			return CIGModelPlayer.EBowlerType.OffSpin;
		case CIGModelPlayer.EBowlerType.Fast_RH:
		case CIGModelPlayer.EBowlerType.Fast_LH:
			return CIGModelPlayer.EBowlerType.Fast;
		case CIGModelPlayer.EBowlerType.Medium_RH:
		case CIGModelPlayer.EBowlerType.Medium_LH:
			return CIGModelPlayer.EBowlerType.Medium;
		default:
			return a_BowlerType;
		}
	}
}
