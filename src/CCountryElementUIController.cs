/*
 * Builds one country's tour summary: SetUpCountry picks the season whose ID equals m_Id, copies
 * its fixtures, reads the first four as the bronze, silver, gold and international tiers, counts
 * wins per tier and shows the season's points. The counters are only ever incremented, never
 * reset, so their values build on whatever they held before the call.
 */
using UnityEngine;
using System.Collections.Generic;

public class CCountryElementUIController : CObjectBehaviour
{
	public int m_Id;
	public bool m_IsCountryActive;
    public int m_TrophysWon = 0;

	public UILabel m_PointsLabel;
	public CSeason m_Season;
	public List<CFixtures> m_ListOfFixtures;
	public List<CWorldTourTeam> m_lstOfBronzeTeams;
	public List<CWorldTourTeam> m_lstOfSilverTeams;
	public List<CWorldTourTeam> m_lstOfGoldTeams;
	public List<CWorldTourTeam> m_lstOfInternationalTeams;

	public int m_TrophyBronzeWon = 0;
	public int m_TrophySilverWon = 0;
	public int m_TrophyGoldWon = 0;
	public int m_TrophyInternationalWon = 0;

	public void SetUpCountry(bool a_IsActive)
	{
		if (m_ListOfFixtures == null) 
		{
			m_ListOfFixtures = new List<CFixtures>();
		}
		// If several seasons share the ID the last one is kept; if none matches, m_Season keeps
		// its earlier value.
		foreach (CSeason l_Seasons in CGameFSM.Instance.CurrentTourData.Tour.m_lstOfSeason) 
		{
			if (l_Seasons.m_iID == m_Id)
			{
				m_Season = l_Seasons;
			}
		}

		// Fixtures are appended, so any already in the list stay in front of them.
		for (int i = 0; i < m_Season.m_lstOfFixtures.Count; i++) 
		{
			m_ListOfFixtures.Add(m_Season.m_lstOfFixtures [i]);
		}

		// The tier is decided by position alone: index 0 is bronze through index 3 international,
		// and any later fixtures are ignored. The win loops below read all four tier lists.
		for (int i = 0; i < m_ListOfFixtures.Count; ++i) 
		{
			if (i == 0) 
			{
				m_lstOfBronzeTeams = m_ListOfFixtures [i].m_lstOfTeam;
			} 
			else if (i == 1) 
			{
				m_lstOfSilverTeams = m_ListOfFixtures [i].m_lstOfTeam;
			} 
			else if (i == 2) 
			{
				m_lstOfGoldTeams = m_ListOfFixtures [i].m_lstOfTeam;
			} 
			else if (i == 3)
			{
				m_lstOfInternationalTeams = m_ListOfFixtures [i].m_lstOfTeam;
			}
		}

		// A tier earns a trophy when its win count reaches its team count, e.g. three bronze teams
		// all won gives counts 1, 2, 3 and one trophy on the third.
		foreach (CWorldTourTeam team in m_lstOfBronzeTeams)
		{
			if(team.m_MatchStatus != CWorldTourTeam.EMatchStatus.NotPlayed)
			{
				if(team.m_MatchStatus == CWorldTourTeam.EMatchStatus.WIN)
				{
					m_TrophyBronzeWon++;
					if(m_TrophyBronzeWon == m_lstOfBronzeTeams.Count)
					{
						m_TrophysWon++;
					}
				}
			}
		}

		foreach (CWorldTourTeam team in m_lstOfSilverTeams)
		{
			if(team.m_MatchStatus != CWorldTourTeam.EMatchStatus.NotPlayed)
			{
				if(team.m_MatchStatus == CWorldTourTeam.EMatchStatus.WIN)
				{
					m_TrophySilverWon++;
					if(m_TrophySilverWon == m_lstOfSilverTeams.Count)
					{
						m_TrophysWon++;
					}
				}
			}
		}

		foreach (CWorldTourTeam team in m_lstOfGoldTeams)
		{
			if(team.m_MatchStatus != CWorldTourTeam.EMatchStatus.NotPlayed)
			{
				if(team.m_MatchStatus == CWorldTourTeam.EMatchStatus.WIN)
				{
					m_TrophyGoldWon++;
					if(m_TrophyGoldWon == m_lstOfGoldTeams.Count)
					{
						m_TrophysWon++;
					}
				}
			}
		}

		foreach (CWorldTourTeam team in m_lstOfInternationalTeams)
		{
			if(team.m_MatchStatus != CWorldTourTeam.EMatchStatus.NotPlayed)
			{
				if(team.m_MatchStatus == CWorldTourTeam.EMatchStatus.WIN)
				{
					m_TrophyInternationalWon++;
					if(m_TrophyInternationalWon == m_lstOfInternationalTeams.Count)
					{
						m_TrophysWon++;
					}
				}
			}
		}
		ActiveCountryGo (a_IsActive);

		if (m_Season != null) 
		{
			// Shown as earned over total, e.g. 12/30.
			m_PointsLabel.text = m_Season.SeasonPointsEarned + "/" + m_Season.SeasonTotalPoints;
		}
	}

	public void ActiveCountryGo(bool a_IsActive)
	{
		ActivateCountryButton (m_IsCountryActive);
	}

	public void ActivateCountryButton(bool a_IsActive) 
	{
		if (a_IsActive) 
		{
		}
	}
}
