/*
 * Shows the trophy icon for one fixture in a box: UpdateTrophyDetail maps the fixture status to
 * icon index 0 to 3, or uses index 11 for the world cup, and SetTrophyToActiveAtIndex shows that
 * icon and hides the rest.
 */
using UnityEngine;
using System.Collections.Generic;

public class CWorldTourMyTrophyBoxController : CObjectBehaviour 
{
	public List<CTrophyStates> m_ListOfTrophies;

	public void UpdateTrophyDetail(CFixtures a_Fixture,bool a_IsWorldCupTrophy = false)
	{
		if (!a_IsWorldCupTrophy) 
		{
			// Statuses other than these four leave every icon as it was.
			switch (a_Fixture.m_FixtureStatus) 
			{
			case CFixtures.EFixtureStatus.DomesticBronze:
			{
				SetTrophyToActiveAtIndex(0,a_Fixture,a_IsWorldCupTrophy);
				break;
			}
			case CFixtures.EFixtureStatus.DomesticSliver:
			{
				SetTrophyToActiveAtIndex(1,a_Fixture,a_IsWorldCupTrophy);
				break;
			}
			case CFixtures.EFixtureStatus.DomesticGold:
			{
				SetTrophyToActiveAtIndex(2,a_Fixture,a_IsWorldCupTrophy);
				break;
			}
			case CFixtures.EFixtureStatus.International:
			{
				SetTrophyToActiveAtIndex(3,a_Fixture,a_IsWorldCupTrophy);
				break;
			}
			}
		} 
		else 
		{
			SetTrophyToActiveAtIndex(11,a_Fixture,a_IsWorldCupTrophy);
		}
	}

	private void SetTrophyToActiveAtIndex(int a_IndexToActivate,CFixtures a_Fixture, bool a_IsWorldCupTrophy = false)
	{
		// All twelve entries are touched, so m_ListOfTrophies needs at least twelve.
		for(int i = 0; i < 12; i++)
		{
			if(i == a_IndexToActivate)
			{
				// Tier icons follow the fixture: active once it is completed, starred only when
				// every team was beaten.
				if (!a_IsWorldCupTrophy) 
				{
						m_ListOfTrophies[i].m_ThisTrophy.SetActive(true);
						if(a_Fixture.m_bCompleted)
						{
							m_ListOfTrophies[i].UpdatedStates(CTrophyStates.TrophyState.Active,CTrophyStates.StarState.NonActive);
							if(a_Fixture.m_MatchWon == a_Fixture.m_lstOfTeam.Count)
							{
								m_ListOfTrophies[i].UpdatedStates(CTrophyStates.TrophyState.Active,CTrophyStates.StarState.Active);
							}
						}
						else
						{
							m_ListOfTrophies[i].UpdatedStates(CTrophyStates.TrophyState.NonActive,CTrophyStates.StarState.NonActive);
						}
				}
				else
				{

					// The world cup icon depends on the game-wide win count rather than the
					// fixture, and is never starred.
					if(CGameFSM.Instance.m_NoOfWorldCupWon > 0)
					{
						m_ListOfTrophies[i].m_ThisTrophy.SetActive(true);
						m_ListOfTrophies[i].UpdatedStates(CTrophyStates.TrophyState.Active,CTrophyStates.StarState.NonActive);
					}
					else
					{
						m_ListOfTrophies[i].m_ThisTrophy.SetActive(false);
						m_ListOfTrophies[i].UpdatedStates(CTrophyStates.TrophyState.NonActive,CTrophyStates.StarState.NonActive);
					}
				}
			}
			else
			{
				m_ListOfTrophies[i].m_ThisTrophy.SetActive(false);
			}
		}
	}
}
