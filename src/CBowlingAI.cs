using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The computer bowler's choices: which bowler takes the next over, from which side, the length
/// cell of each ball with its speed and turn, and the field to set for the user's batting.
/// </summary>
public class CBowlingAI
{
	private enum EFieldChoice
	{
		None,
		PowerPlay,
		Attacking,
		Defence,
	}

	private EFieldChoice m_eLastFieldChoice = EFieldChoice.None;

	public CBowlingAI()
	{
	}

	private CBowlingModuleHandler BowlingModuleHandler
	{
		get { return CObjectBehaviourSingleton<CBowlingModuleHandler>.Instance; }
	}

	/// <summary>
	/// The computer bowls over the wicket; the release point used for its deliveries is the
	/// over-the-wicket one.
	/// </summary>
	public void CalculateBowlerSideAI()
	{
		CBowlingData l_Data = CGameModuleHandler.Instance.BowlingData;
		if (l_Data.bowlingSide != CBowlingData.EBowlingSide.OverTheWicket)
		{
			l_Data.bowlingSide = CBowlingData.EBowlingSide.OverTheWicket;
			CGameModuleHandler.Instance.SetBowlerSide();
		}
	}

	/// <summary>
	/// The bowler for the next over: the best bowler of the (sorted) team who is not the keeper,
	/// did not bowl the last over and has overs left; failing that, anyone but the last bowler.
	/// </summary>
	public void GetAIBowlerSelection(CMatchDataVO a_BowlingTeam)
	{
		if (a_BowlingTeam == null || a_BowlingTeam.m_TeamData == null || a_BowlingTeam.m_TeamData.Count == 0)
		{
			return;
		}
		int l_LastBowler = a_BowlingTeam.m_CurrentBowlerId;
		CTeamDataVO l_Choice = null;
		CTeamDataVO l_Fallback = null;
		foreach (CTeamDataVO l_Player in a_BowlingTeam.m_TeamData)
		{
			if (l_Player.ModelPlayer.m_iID == l_LastBowler && a_BowlingTeam.m_TeamData.Count > 1)
				continue;
			if (l_Player.ModelPlayer.m_PlayerType == CIGModelPlayer.EPlayerType.WicketKeeper)
				continue;
			if (l_Fallback == null)
				l_Fallback = l_Player;
			if (!BowlingModuleHandler.TestMaxOver(l_Player))
			{
				l_Choice = l_Player;
				break;
			}
		}
		l_Choice = l_Choice ?? l_Fallback ?? a_BowlingTeam.m_TeamData[0];
		a_BowlingTeam.m_CurrentBowlerId = l_Choice.ModelPlayer.m_iID;
	}

	/// <summary>
	/// A length row at random, then a cell of it that this bowler may use against this batsman;
	/// rows with no usable cell are passed over.
	/// </summary>
	public void SetBowlingLength(CMatchDataVO a_UserData, CMatchDataVO a_OpponentData, out CBowlerGridData a_Grid)
	{
		a_Grid = null;
		CBowler l_Bowler = BowlingModuleHandler.Bowler;
		CPlayerModel.EPlayerHandness l_Hand = CGameModuleHandler.Instance.BatsmanModuleHandler.Striker.IGPlayer.PlayerModelDetail.BattingHand;
		int l_Rows = (BowlingModuleHandler.m_BallPitchingData != null) ? BowlingModuleHandler.m_BallPitchingData.m_numberOfRows : 0;
		// Only rows that every category of this tier has.
		if (BowlingModuleHandler.m_BowlingAIData != null)
		{
			foreach (CBowlingAIData l_TierData in BowlingModuleHandler.m_BowlingAIData)
			{
				if (l_TierData.m_tier != l_Bowler.IGPlayer.BowlingTier || l_TierData.m_listOfBowlerCategories == null)
					continue;
				foreach (CBowlerCategory l_Category in l_TierData.m_listOfBowlerCategories)
				{
					l_Rows = Mathf.Min(l_Rows, (l_Category.m_listOfGridRowData != null) ? l_Category.m_listOfGridRowData.Count : 0);
				}
			}
		}
		if (l_Rows > 0)
		{
			int l_Start = Random.Range(0, l_Rows);
			for (int i = 0; i < l_Rows && a_Grid == null; i++)
			{
				int l_Row = (l_Start + i) % l_Rows;
				if (!BowlingModuleHandler.GetPitchingGrid(l_Bowler.IGPlayer.BowlingTier, l_Bowler.IGPlayer.PlayerBowlerType, l_Hand, l_Row, out a_Grid))
				{
					a_Grid = null;
				}
			}
		}
		if (a_Grid == null)
		{
			DebugUtils.Log("No pitching cell for the AI bowler; bowling a good length", 0, DebugCategory.ALL);
			a_Grid = new CBowlerGridData();
			a_Grid.m_row = l_Rows / 2;
			a_Grid.m_col = 0;
			a_Grid.m_speedMin = a_Grid.m_speedMax = l_Bowler.IGPlayer.PlayerBowling.Speed;
		}
	}

	/// <summary>
	/// A speed inside the cell's range, varied by up to a_MaxDeviation either way.
	/// </summary>
	public float GetSpeedToBowl(CMatchDataVO a_UserData, CBowlerGridData a_Grid, float a_MaxDeviation)
	{
		float l_Speed = Random.Range(a_Grid.m_speedMin, a_Grid.m_speedMax) + Random.Range(-a_MaxDeviation, a_MaxDeviation);
		return Mathf.Max(a_Grid.m_speedMin - a_MaxDeviation, l_Speed);
	}

	/// <summary>
	/// The turn off the pitch, inside the cell's range (spinners' cells have one).
	/// </summary>
	public float GetDeflectionAngle(CBowlerGridData a_Grid)
	{
		return Random.Range(a_Grid.m_angleMin, a_Grid.m_angleMax);
	}

	/// <summary>
	/// The field for the user's batting: the power play field while it lasts, a defensive field
	/// when the user scores faster than a_RunRateToTest, else an attacking one. The field is only
	/// reset when the choice changes, or always with a_bForceFullChange.
	/// </summary>
	public void SetAIFieldingSetting(CMatchDataVO a_UserData, CMatchDataVO a_OpponentData, float a_RunRateToTest, bool a_bForceFullChange)
	{
		CFieldingModuleHandler l_Fielding = CGameModuleHandler.Instance.FieldingModuleHandler;
		if (l_Fielding == null || l_Fielding.FieldSetting == null || BowlingModuleHandler.Bowler == null)
		{
			return;
		}
		EFieldChoice l_Choice;
		if (CGameModuleHandler.Instance.IsPowerPlayOn())
			l_Choice = EFieldChoice.PowerPlay;
		else if (a_UserData.m_CurrentRunRate > a_RunRateToTest)
			l_Choice = EFieldChoice.Defence;
		else
			l_Choice = EFieldChoice.Attacking;

		if (!a_bForceFullChange && l_Choice == m_eLastFieldChoice)
		{
			return;
		}
		m_eLastFieldChoice = l_Choice;
		CIGModelPlayer.EBowlerType l_Type = BowlingModuleHandler.Bowler.IGPlayer.PlayerBowlerType;
		switch (l_Choice)
		{
		case EFieldChoice.PowerPlay:
			l_Fielding.SetFieldSettingForPowerPlay(l_Type);
			break;
		case EFieldChoice.Defence:
			l_Fielding.SetFieldSettingToDefence(l_Type);
			break;
		default:
			l_Fielding.SetFieldSettingToAttacking(l_Type);
			break;
		}
	}
}
