/*
 * Fills one trophy card from a fixture: match counts and points go to labels, the fixture status
 * picks one of four tier panels and one trophy icon, and the lock state decides whether the button
 * responds. CalculateDifficultyLevel turns the difficulties of the fixture's matches into the
 * displayed level and, being static, needs no card instance.
 */
using UnityEngine;
using System.Collections.Generic;

public class CTrophyDetails : CObjectBehaviour 
{
	public int m_TrophyID;
	public string m_TrophyType;
	public UILabel m_PlayedMatches;
	public UILabel m_WonMatches;
	public UILabel m_TiedMatches;
	public UILabel m_Points;
	public UILabel m_StarWinMeaageLabel;
	public UILabel m_CompleteToUnlockMessageLabel;
	public GameObject m_Bronze;
	public GameObject m_Silver;
	public GameObject m_Gold;
	public GameObject m_International;
	public UILabel m_BronzeTrophyName;
	public UILabel m_SilverTrophyName;
	public UILabel m_GoldTrophyName;
	public UILabel m_InternationalTrophyName;
	/// <summary>
	/// SetTrophyIndexToActivate reads entries 0 to 10, so this list needs at least eleven.
	/// </summary>
	public List<CTrophyStates> m_TrophysList;
	public AnimatedButton m_ThisButton;
	public bool m_IsLocked;
	public GameObject m_Lock;	
	public UILabel m_DifficultyLevel;

	private float a_PointsPerMatch = 2;
	private static float m_DifficultyConstantFactor = 10f;

	/// <summary>
	/// Shows only the trophy at the given index and hides the other ten. A completed fixture gets
	/// an active trophy, and the star as well only when wins equal the team count; an unfinished
	/// one gets both inactive.
	/// </summary>
	private void SetTrophyIndexToActivate(int a_IndexToActivate, CFixtures a_Fixture)
	{
		for(int i = 0; i < 11; i++)
		{
			if(i == a_IndexToActivate)
			{
				m_TrophysList[i].m_ThisTrophy.SetActive(true);
				
				if(a_Fixture.m_bCompleted)
				{
					m_TrophysList[i].UpdatedStates(CTrophyStates.TrophyState.Active,CTrophyStates.StarState.NonActive);
					if(a_Fixture.m_MatchWon == a_Fixture.m_lstOfTeam.Count)
					{
						m_TrophysList[i].UpdatedStates(CTrophyStates.TrophyState.Active,CTrophyStates.StarState.Active);
					}
				}
				else
				{
					m_TrophysList[i].UpdatedStates(CTrophyStates.TrophyState.NonActive,CTrophyStates.StarState.NonActive);
				}
			}
			else
			{
				m_TrophysList[i].m_ThisTrophy.SetActive(false);
			}
		}
	}

	public void UpdateTrophyDetail(CFixtures a_Fixture)
	{
		m_TrophyID = a_Fixture.m_iID;
		m_TrophyType = a_Fixture.m_FixtureStatus.ToString ();
		m_PlayedMatches.text = string.Format("Played: {0}/{1}", a_Fixture.m_MatchPlayed,a_Fixture.m_lstOfTeam.Count);
		m_WonMatches.text = "Won: "+ a_Fixture.m_MatchWon;
		m_TiedMatches.text = "Tied: " + a_Fixture.m_MatchDrawn;
		m_Points.text = "Points: " + a_Fixture.UserPointForFixture;
		DebugUtils.Log("a_Fixture.m_bLock : " + a_Fixture.m_bLock);
		m_IsLocked = a_Fixture.m_bLock;

		// Statuses other than the four listed leave the panels and trophy icons unchanged.
		switch (a_Fixture.m_FixtureStatus) 
		{
			case CFixtures.EFixtureStatus.DomesticBronze:
			{
				m_Bronze.SetActive(true);
				m_Silver.SetActive(false);
				m_Gold.SetActive(false);
				m_International.SetActive(false);
				m_BronzeTrophyName.text = a_Fixture.m_strFixtureName;
				SetTrophyIndexToActivate(0,a_Fixture);
				break;
			}
			case CFixtures.EFixtureStatus.DomesticSliver:
			{
				m_Bronze.SetActive(false);
				m_Silver.SetActive(true);
				m_Gold.SetActive(false);
				m_International.SetActive(false);
				m_SilverTrophyName.text = a_Fixture.m_strFixtureName;
				SetTrophyIndexToActivate(1,a_Fixture);
				break;
			}
			case CFixtures.EFixtureStatus.DomesticGold:
			{
				m_Bronze.SetActive(false);
				m_Silver.SetActive(false);					
				m_Gold.SetActive(true);
				m_International.SetActive(false);
				m_GoldTrophyName.text = a_Fixture.m_strFixtureName;			
				SetTrophyIndexToActivate(2,a_Fixture);
				break;
			}
			case CFixtures.EFixtureStatus.International:
			{
				m_Bronze.SetActive(false);
				m_Silver.SetActive(false);
				m_Gold.SetActive(false);
				m_International.SetActive(true);
				m_InternationalTrophyName.text = "INTERNATIONAL";
				SetTrophyIndexToActivate(3,a_Fixture);
				break;
			}
		}
		// A locked card ignores clicks and shows the lock. When unlocked, a completed fixture with
		// fewer wins than teams shows the star message; this path only ever switches that label
		// on.
		if(m_IsLocked)
		{
			m_ThisButton.enabled = false;
			m_Lock.SetActive(true);
		}
		else
		{
			m_ThisButton.enabled = true;
			m_Lock.SetActive(false);
			if(a_Fixture.m_bCompleted && a_Fixture.m_MatchWon < a_Fixture.m_lstOfTeam.Count)
			{
				m_StarWinMeaageLabel.gameObject.SetActive(true);
			}
		}

	

		float l_difficultyOfFixture = 0;
		float _MatchesOfFixtures = 0;
		// If either division throws DivideByZeroException it is logged and both values stay 0.
		try 
		{
			l_difficultyOfFixture = ( a_Fixture.m_iUserPointForFixture / a_Fixture.m_iMinimumPoints );
			
			_MatchesOfFixtures = ( a_Fixture.m_iMinimumPoints / ( a_Fixture.m_lstOfTeam.Count * a_PointsPerMatch ) );
			
		}
		catch (System.DivideByZeroException ex)
		{ 
			DebugUtils.Log("TRYING TO DIVIDE BY ZERO");
		}

		m_DifficultyLevel.text = CalculateDifficultyLevel(a_Fixture).ToString();
	}
	
	/// <summary>
	/// Each match adds its difficulty plus one; the sum is averaged over the teams, scaled by 10,
	/// made absolute and truncated. Example: difficulties 0, 1 and 2 give 1+2+3=6, average 2, level
	/// 20.
	/// </summary>
	public static int CalculateDifficultyLevel(CFixtures a_Fixtures)
	{
		int TotalDifficulty = 0;
		for (int i = 0; i < a_Fixtures.m_lstOfTeam.Count; i++)
		{
			int l_DifficultyMultiplier = WorldTourMatchInfoData.Instance.GetOverAndDiffByMatchId(a_Fixtures.m_lstOfTeam[i].m_iMatchID).m_MatchDifficulty;

			TotalDifficulty += l_DifficultyMultiplier+1;
		}
		
		// With no teams this is 0/0 in float arithmetic, which yields NaN rather than throwing.
		float OverAllDifficultyOfFixture = ((float)TotalDifficulty / (float)a_Fixtures.m_lstOfTeam.Count );
		float roundOverAllDifficultyOfFixture = OverAllDifficultyOfFixture * m_DifficultyConstantFactor;
		
		int DifficultyLevel = (int)Mathf.Abs(roundOverAllDifficultyOfFixture);
		
		return DifficultyLevel;
		
	}

	public void AddEventDelegate(EventDelegate aEventDelegate)
	{
		m_ThisButton.onClick.Add(aEventDelegate);
	}
}
