/*
 * Holds one team's state for a match and its players' scorecard entries, and uses them to set up
 * in-game player instances. CMatchDataVO keeps team totals and the roster list m_TeamData of
 * CTeamDataVO entries. Its setup methods find the roster entry whose model-player ID matches the
 * CIGPlayer's ID. They copy that entry's name, body, batting, bowling, fielding and tier data onto
 * the instance, then build it as a batsman, fielder or wicket keeper with the team's dress name.
 * CTeamDataVO pairs a CIGModelPlayer with that player's batting and bowling figures. m_TeamData
 * must be filled before these methods are called.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using System;

[System.Serializable]
/// <summary>
/// This class holds the data of a team in a match.
/// </summary>
public class CMatchDataVO
{
	public int m_TeamId;
	public string m_TeamFullName;
	public string m_TeamName;
	public bool m_bIsBatting = false;
	
	public int m_BallsBowled = 0;
	public int m_TotalScore = 0;
	public float m_CurrentRunRate = 0f;
	public float m_RequiredRunRate = 0f;
	/// <summary>
	/// Starts at -1, while the striker ID starts at 0.
	/// </summary>
	public int m_CurrentBowlerId = -1;
	public int m_CurrentStrikerId = 0;
	public int m_CurrentNonStrikerId;
	public int m_TotalWickets = 0;
	public int m_TotalExtras = 0;
	public string m_FOW = string.Empty;
	/// <summary>
	/// Roster searched by every lookup below. Matching is by ModelPlayer.m_iID. If several entries
	/// share an ID, the setup methods apply each of them in turn, so the last one wins.
	/// </summary>
	public List<CTeamDataVO> m_TeamData;
	/// <summary>
	/// Passed to every Make call below, so all players built from this team get the same dress
	/// name.
	/// </summary>
	public string m_strDressName;

	/// <summary>
	/// Gets the player by ID.
	/// </summary>
	/// <returns>The player with the given ID.</returns>
	/// <param name="aID">The player ID.</param>
	public CTeamDataVO GetPlayerByID (int aID)
	{
		// When the roster is null, the method returns null instead of throwing. It also returns
		// null when no entry matches, through FirstOrDefault.
		if (m_TeamData != null) {
			return m_TeamData.FirstOrDefault (aPlayer => aPlayer.ModelPlayer.m_iID == aID);
		}
		return null;
	}
	
	/// <summary>
	/// Checks for domestic team.
	/// </summary>
	private void checkForDomesticTeam ()
	{
		if (m_TeamId.ToString ().Length > 2) {
			switch (m_TeamId.ToString ().Length) {
			case 3:
				break;
			
			case 4:
				break;
			}
		}
	}
	
	/// <summary>
	/// Sets the batsman data.
	/// </summary>
	/// <param name="a_instance">A_instance.</param>
	public void SetBatsmanData (CIGPlayer a_instance)
	{
		// Where throws if m_TeamData is null. When no entry matches, the loop body never runs and
		// the instance stays as it was.
		foreach (CTeamDataVO player in m_TeamData.Where(player=>player.m_ModelPlayer.m_iID==a_instance.m_IGPlayer.m_iID))
		{
			a_instance.m_IGPlayer.m_strPlayerName = player.ModelPlayer.m_strPlayerName;
			a_instance.IGPlayer.SetBodyEnums (player.ModelPlayer.PlayerModelDetail);
			a_instance.IGPlayer.SetBatsmanData (player.ModelPlayer.PlayerBatting);
			a_instance.IGPlayer.SetBowlingData (player.ModelPlayer.PlayerBowling);
			a_instance.IGPlayer.SetFieldingData (player.ModelPlayer.PlayerFielding);
			// Must come before MakeBatsman, because MakeBatsman reads m_eBattingTier from the
			// instance after SetTierData has filled it.
			a_instance.IGPlayer.SetTierData(player.ModelPlayer);
			// The one-argument overload always passes false for the user-team flag.
			a_instance.MakeBatsman (m_strDressName, a_instance.IGPlayer.m_eBattingTier, false );
		}
	}

	/// <summary>
	/// Same steps as the overload above, but the caller chooses the user-team flag passed to
	/// MakeBatsman.
	/// </summary>
	public void SetBatsmanData (CIGPlayer a_instance, bool a_bUserteam )
	{
		foreach (CTeamDataVO player in m_TeamData.Where(player=>player.m_ModelPlayer.m_iID==a_instance.m_IGPlayer.m_iID))
		{
			a_instance.m_IGPlayer.m_strPlayerName = player.ModelPlayer.m_strPlayerName;
			a_instance.IGPlayer.SetBodyEnums (player.ModelPlayer.PlayerModelDetail);
			a_instance.IGPlayer.SetBatsmanData (player.ModelPlayer.PlayerBatting);
			a_instance.IGPlayer.SetBowlingData (player.ModelPlayer.PlayerBowling);
			a_instance.IGPlayer.SetFieldingData (player.ModelPlayer.PlayerFielding);
			a_instance.IGPlayer.SetTierData(player.ModelPlayer);
			a_instance.MakeBatsman (m_strDressName, a_instance.IGPlayer.m_eBattingTier,a_bUserteam );
		}
	}

	public void SetFielderData (CIGPlayer a_instance, bool a_bUserteam )
	{
		foreach (CTeamDataVO player in m_TeamData.Where(player=>player.m_ModelPlayer.m_iID==a_instance.m_IGPlayer.m_iID)  )
		{
			a_instance.m_IGPlayer.m_strPlayerName = player.ModelPlayer.m_strPlayerName;
			a_instance.IGPlayer.SetBodyEnums (player.ModelPlayer.PlayerModelDetail);
			a_instance.IGPlayer.SetBatsmanData (player.ModelPlayer.PlayerBatting);
			a_instance.IGPlayer.SetBowlingData (player.ModelPlayer.PlayerBowling);
			a_instance.IGPlayer.SetFieldingData (player.ModelPlayer.PlayerFielding);
			a_instance.IGPlayer.SetTierData(player.ModelPlayer);
			// Fielders are built with the bowling tier, while batsmen and wicket keepers use the
			// batting tier.
			a_instance.MakeFielderPlayer (m_strDressName,a_instance.IGPlayer.m_eBowlingTier, a_bUserteam);
		}
	}
	
	/// <summary>
	/// Same as the overload above with the user-team flag fixed at false.
	/// </summary>
	public void SetFielderData (CIGPlayer a_instance)
	{
		foreach (CTeamDataVO player in m_TeamData.Where(player=>player.m_ModelPlayer.m_iID==a_instance.m_IGPlayer.m_iID))
		{
			a_instance.m_IGPlayer.m_strPlayerName = player.ModelPlayer.m_strPlayerName;
			a_instance.IGPlayer.SetBodyEnums (player.ModelPlayer.PlayerModelDetail);
			a_instance.IGPlayer.SetBatsmanData (player.ModelPlayer.PlayerBatting);
			a_instance.IGPlayer.SetBowlingData (player.ModelPlayer.PlayerBowling);
			a_instance.IGPlayer.SetFieldingData (player.ModelPlayer.PlayerFielding);
			a_instance.IGPlayer.SetTierData(player.ModelPlayer);
			a_instance.MakeFielderPlayer (m_strDressName,a_instance.IGPlayer.m_eBowlingTier, false);
		}
	}
	
	public void SetWicketkeeperData (CIGPlayer a_instance)
	{
		foreach (CTeamDataVO player in m_TeamData.Where(player=>player.m_ModelPlayer.m_iID==a_instance.m_IGPlayer.m_iID))
		{
			a_instance.m_IGPlayer.m_strPlayerName = player.ModelPlayer.m_strPlayerName;
			a_instance.IGPlayer.SetBodyEnums (player.ModelPlayer.PlayerModelDetail);
			a_instance.IGPlayer.SetBatsmanData (player.ModelPlayer.PlayerBatting);
			a_instance.IGPlayer.SetBowlingData (player.ModelPlayer.PlayerBowling);
			a_instance.IGPlayer.SetFieldingData (player.ModelPlayer.PlayerFielding);
			a_instance.IGPlayer.SetTierData(player.ModelPlayer);
			// The wicket keeper is built with the batting tier rather than the bowling tier.
			a_instance.MakeWicketKeeper (m_strDressName,a_instance.IGPlayer.m_eBattingTier, false);
		}


	}

	/// <summary>
	/// Same steps as the overload above, but the caller chooses the user-team flag.
	/// </summary>
	public void SetWicketkeeperData (CIGPlayer a_instance, bool a_bUserTeam)
	{
		foreach (CTeamDataVO player in m_TeamData.Where(player=>player.m_ModelPlayer.m_iID==a_instance.m_IGPlayer.m_iID))
		{
			a_instance.m_IGPlayer.m_strPlayerName = player.ModelPlayer.m_strPlayerName;
			a_instance.IGPlayer.SetBodyEnums (player.ModelPlayer.PlayerModelDetail);
			a_instance.IGPlayer.SetBatsmanData (player.ModelPlayer.PlayerBatting);
			a_instance.IGPlayer.SetBowlingData (player.ModelPlayer.PlayerBowling);
			a_instance.IGPlayer.SetFieldingData (player.ModelPlayer.PlayerFielding);
			a_instance.IGPlayer.SetTierData(player.ModelPlayer);
			a_instance.MakeWicketKeeper (m_strDressName,a_instance.IGPlayer.m_eBattingTier, a_bUserTeam );
		}
	}
	
	/// <summary>
	/// Gets the wicket keeper identifier.
	/// </summary>
	/// <returns>The wicket keeper identifier.</returns>
	public int GetWicketKeeperId ()
	{
		// Returns the ID of the first entry whose player type is WicketKeeper. First throws
		// InvalidOperationException when no entry has that type, and the LINQ call throws if the
		// roster is null.
		return m_TeamData.First (wicketKeeper => wicketKeeper.ModelPlayer.m_PlayerType == CIGModelPlayer.EPlayerType.WicketKeeper).ModelPlayer.m_iID;
	}
}

[System.Serializable]
/// <summary>
/// Team data vo.
/// This class holds the teams info and their model playing.
/// </summary>
public class CTeamDataVO 
{
	/// <summary>
	/// Backing field for ModelPlayer. The roster lookups read this field and the property
	/// interchangeably, which is equivalent because the property only wraps it.
	/// </summary>
	public CIGModelPlayer m_ModelPlayer;
	public CGameSettings.EWicketType m_WicketType;
	//Batting
	public int m_RunsScored = 0;
	public int m_Fours = 0;
	public int m_Sixes = 0;
	public int m_BallsFaced = 0;
	public int m_WicketTakerFielderId = 0;
	public string m_WicketTakerFielderName;
	public int m_WicketTakerBowlerId = 0;
	public string m_WicketTakerBowlerName;
	/// <summary>
	/// Starts true for every player.
	/// </summary>
	public bool m_bStillToBat = true;
	public string m_WicketString = string.Empty;
	//Bowling
	public int m_BallsBowled = 0;
	public int m_WicketsGained = 0;
	public int m_RunsGiven = 0;
	public int m_NoBall = 0;
	public int m_WideBall = 0;
	public int m_ByeRuns = 0;

	public CIGModelPlayer ModelPlayer
	{
		get
		{
			return m_ModelPlayer;
		}
		set
		{
			m_ModelPlayer = value;
		}
	}
}
