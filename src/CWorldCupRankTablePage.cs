/*
 * Builds a two-pool world cup standings table. On start it sets seven team IDs per pool and totals
 * each team's results from the first fixture list of the first season. It orders each pool by
 * points from high to low and writes one row per team into the strips made once in Instantiations,
 * which the loaders read by position. OnStop resets the backgrounds of the first seven strips in
 * each pool, so the player's highlight does not carry over to the next showing.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class CWorldCupRankTablePage : CUIPage 
{
	public CTopBarScript m_TopBarScriptScript;
	public UIGrid m_GridPoolA;
	public UIGrid m_GridPoolB;
	public GameObject m_GridElement;
	public List<CWorldCupRankTableStripDetails> m_ListOfPoolAStrips;
	public List<CWorldCupRankTableStripDetails> m_ListOfPoolBStrips;

	private Dictionary<int,TeamDetails> m_DictionaryPoolADetails;
	private Dictionary<int,TeamDetails> m_DictionaryPoolBDetails;
	private List<int> m_ListOfIDsPoolATeam;
	private List<int> m_ListOfIDsPoolBTeam;
	private int m_MaxTeamInGroupCount;

	/// <summary>
	/// Running totals for one team. GetTeamDetails adds 2 points for a win and 1 for a draw.
	/// </summary>
	struct TeamDetails
	{
		public string 	m_TeamName;
		public int		m_TotalMatches;
		public int		m_TotalWon;
		public int		m_TotalLost;
		public int		m_TotalPoints;
		public int		m_TotalDraw;
	}

	public override void Initialize()
	{
		base.Initialize ();
		m_PageId = EUIPageId.WORLD_CUP_RANK_TABLE_PAGE;
	}

	public override void Instantiations()
	{
		base.Instantiations ();
		// Seven strips per pool, one for each team ID set in OnStart. The loaders index strips by
		// the ID count, so this must not be lower.
		m_MaxTeamInGroupCount = 7;
		for(int i=0;i<m_MaxTeamInGroupCount;i++)
		{
			// Each strip is a copy of m_GridElement parented under its pool's grid, and it stays
			// in the list for reuse.
			m_ListOfPoolAStrips.Add(NGUITools.AddChild(m_GridPoolA.gameObject,m_GridElement).GetComponent<CWorldCupRankTableStripDetails>());
			m_ListOfPoolBStrips.Add(NGUITools.AddChild(m_GridPoolB.gameObject,m_GridElement).GetComponent<CWorldCupRankTableStripDetails>());
		}
	}

	protected override void OnStart()
	{
		base.OnStart ();
		SetUpTopBar ();
		m_DictionaryPoolADetails = new Dictionary<int, TeamDetails>();
		m_DictionaryPoolBDetails = new Dictionary<int, TeamDetails>();
		m_ListOfIDsPoolATeam = new List<int> ();
		m_ListOfIDsPoolBTeam = new List<int> ();

		// These IDs, in this order, match Pool A and Pool B on the team select page. Every listed
		// ID needs at least one fixture, because the loaders read one dictionary entry per listed
		// ID.
		m_ListOfIDsPoolATeam.Add (4);
		m_ListOfIDsPoolATeam.Add (5);
		m_ListOfIDsPoolATeam.Add (6);
		m_ListOfIDsPoolATeam.Add (7);
		m_ListOfIDsPoolATeam.Add (3);
		m_ListOfIDsPoolATeam.Add (12);
		m_ListOfIDsPoolATeam.Add (14);
		m_ListOfIDsPoolBTeam.Add (10);
		m_ListOfIDsPoolBTeam.Add (1);
		m_ListOfIDsPoolBTeam.Add (2);
		m_ListOfIDsPoolBTeam.Add (11);
		m_ListOfIDsPoolBTeam.Add (8);
		m_ListOfIDsPoolBTeam.Add (9);

		m_ListOfIDsPoolBTeam.Add (13);
		SetUpTopBar ();

		m_DictionaryPoolADetails = GetTeamDetails (m_ListOfIDsPoolATeam);
		SortInDescending (ref m_DictionaryPoolADetails);


		m_DictionaryPoolBDetails = GetTeamDetails (m_ListOfIDsPoolBTeam);
		SortInDescending (ref m_DictionaryPoolBDetails);

		LoadPoolAStrips ();
		LoadPoolBStrips ();
	}

	protected override void OnStop ()
	{
		base.OnStop ();
		
		for(int i = 0; i < m_ListOfIDsPoolATeam.Count; i++)
		{
			m_ListOfPoolAStrips[i].RestHighlightBGColor();
			m_ListOfPoolBStrips[i].RestHighlightBGColor();
		}
	}

	/// <summary>
	/// Sorts the pairs by points ascending, reverses them and rebuilds the dictionary, so for
	/// points 4, 6 and 2 the result is 6, 4, 2. The caller's variable is replaced through ref;
	/// without it the caller would keep the unsorted dictionary. List.Sort is not stable, so teams
	/// tied on points have no fixed order.
	/// </summary>
	void SortInDescending(ref Dictionary<int,TeamDetails> aDictionary)
	{
		var myList = aDictionary.ToList();
		myList.Sort((firstPair, secondPair) => 
		{
			TeamDetails lFirstPair = firstPair.Value;
			return lFirstPair.m_TotalPoints.CompareTo(secondPair.Value.m_TotalPoints);
		});
		myList.Reverse ();
		aDictionary = myList.ToDictionary(item=>item.Key,item=>item.Value);
	}

	public void SetUpTopBar()
	{
		if(m_TopBarScriptScript != null)
			m_TopBarScriptScript.UpdateTopBar(true);
	}

	/// <summary>
	/// Scans every fixture of the first fixture list for each listed ID and counts those where the
	/// team is team 1 or team 2. A winning team ID of -1 counts nothing and 0 counts a draw; any
	/// other value is a win for the named team and a loss for the other. Example: a win, a draw and
	/// an unplayed fixture give 2 matches, 1 won, 1 drawn and 3 points.
	/// </summary>
	Dictionary<int,TeamDetails> GetTeamDetails(List<int> a_ListOfIDs)
	{
		Dictionary<int,TeamDetails> lDictionaryOfTeamDetails = new Dictionary<int, TeamDetails> ();
		CFixtures lFixtures = CGameFSM.Instance.WorldCupData.Tour.m_lstOfSeason[0].m_lstOfFixtures[0];
		for(int i = 0; i < a_ListOfIDs.Count;i++)
		{
			for(int j=0;j < lFixtures.m_lstOfTeam.Count;j++)
			{
				if(a_ListOfIDs[i] == lFixtures.m_lstOfTeam[j].m_team1ID || a_ListOfIDs[i] == lFixtures.m_lstOfTeam[j].m_team2ID)
				{
					TeamDetails lTeamDetails = new TeamDetails();
					// Later fixtures update the stored struct. Because it is a value type, it is
					// written back only when a result was counted.
					if(lDictionaryOfTeamDetails.ContainsKey(a_ListOfIDs[i]))
					{
						lTeamDetails = lDictionaryOfTeamDetails[a_ListOfIDs[i]];
						lTeamDetails.m_TeamName = CGameFSM.Instance.TeamData.GetTeamByID(a_ListOfIDs[i]).m_strTeamName;
						
						if(lFixtures.m_lstOfTeam[j].m_winningTeamID != -1 && lFixtures.m_lstOfTeam[j].m_winningTeamID != 0)
						{
							lTeamDetails.m_TotalMatches ++;
							if(a_ListOfIDs[i] == lFixtures.m_lstOfTeam[j].m_winningTeamID)
							{
								lTeamDetails.m_TotalWon ++;
								lTeamDetails.m_TotalPoints += 2;
							}
							else
							{
								lTeamDetails.m_TotalLost ++;
							}
							lDictionaryOfTeamDetails[a_ListOfIDs[i]] = lTeamDetails;
						}
						else if(lFixtures.m_lstOfTeam[j].m_winningTeamID == 0)
						{
							lTeamDetails.m_TotalMatches ++;
							lTeamDetails.m_TotalDraw ++;
							lTeamDetails.m_TotalPoints ++;
							lDictionaryOfTeamDetails[a_ListOfIDs[i]] = lTeamDetails;
						}
						
					}
					else
					{
						lTeamDetails.m_TeamName = CGameFSM.Instance.TeamData.GetTeamByID(a_ListOfIDs[i]).m_strTeamName;
						if(lFixtures.m_lstOfTeam[j].m_winningTeamID != -1 && lFixtures.m_lstOfTeam[j].m_winningTeamID != 0)
						{
							lTeamDetails.m_TotalMatches ++;
							if(a_ListOfIDs[i] == lFixtures.m_lstOfTeam[j].m_winningTeamID)
							{
								lTeamDetails.m_TotalWon ++;
								lTeamDetails.m_TotalPoints += 2;
							}
							else
							{
								lTeamDetails.m_TotalLost ++;
							}
						}
						else if(lFixtures.m_lstOfTeam[j].m_winningTeamID == 0)
						{
							lTeamDetails.m_TotalMatches ++;
							lTeamDetails.m_TotalDraw ++;
							lTeamDetails.m_TotalPoints ++;
						}
						else
						{
							// An unplayed fixture seen first still adds an entry with zero totals,
							// so the team shows before it has played.
							lTeamDetails.m_TotalMatches = 0;
							if(a_ListOfIDs[i] == lFixtures.m_lstOfTeam[j].m_winningTeamID)
							{
								lTeamDetails.m_TotalWon = 0;
								lTeamDetails.m_TotalPoints = 0;
							}
							else
							{
								lTeamDetails.m_TotalLost = 0;
							}
						}
						lDictionaryOfTeamDetails.Add(a_ListOfIDs[i],lTeamDetails);
					}
				}
			}
		}
		return lDictionaryOfTeamDetails;
	}

	void LoadPoolAStrips()
	{
		for(int i = 0;i < m_ListOfIDsPoolATeam.Count;i++)
		{
			// ElementAt walks the dictionary in enumeration order, so row i shows the i-th team of
			// the sorted pool. SetUpPlayerTeamName then tints the row if it is the player's team.
			m_ListOfPoolAStrips[i].m_PlayerTeamId = m_DictionaryPoolADetails.ElementAt(i).Key;
			m_ListOfPoolAStrips[i].m_CountryName.text = m_DictionaryPoolADetails.ElementAt(i).Value.m_TeamName;
			m_ListOfPoolAStrips[i].m_MatchesPlayed.text = m_DictionaryPoolADetails.ElementAt(i).Value.m_TotalMatches.ToString();
			m_ListOfPoolAStrips[i].m_MatchesWon.text = m_DictionaryPoolADetails.ElementAt(i).Value.m_TotalWon.ToString();
			m_ListOfPoolAStrips[i].m_MatchesLost.text = m_DictionaryPoolADetails.ElementAt(i).Value.m_TotalLost.ToString();
			m_ListOfPoolAStrips[i].m_MatchesTie.text = m_DictionaryPoolADetails.ElementAt(i).Value.m_TotalDraw.ToString();
			m_ListOfPoolAStrips[i].m_Points.text = m_DictionaryPoolADetails.ElementAt(i).Value.m_TotalPoints.ToString();
			m_ListOfPoolAStrips[i].SetUpPlayerTeamName();
		}
		m_GridPoolA.Reposition ();
	}

	void LoadPoolBStrips()
	{
		for(int i = 0;i < m_ListOfIDsPoolBTeam.Count;i++)
		{
			m_ListOfPoolBStrips[i].m_PlayerTeamId = m_DictionaryPoolBDetails.ElementAt(i).Key;
			m_ListOfPoolBStrips[i].m_CountryName.text = m_DictionaryPoolBDetails.ElementAt(i).Value.m_TeamName;
			m_ListOfPoolBStrips[i].m_MatchesPlayed.text = m_DictionaryPoolBDetails.ElementAt(i).Value.m_TotalMatches.ToString();
			m_ListOfPoolBStrips[i].m_MatchesWon.text = m_DictionaryPoolBDetails.ElementAt(i).Value.m_TotalWon.ToString();
			m_ListOfPoolBStrips[i].m_MatchesLost.text = m_DictionaryPoolBDetails.ElementAt(i).Value.m_TotalLost.ToString();
			m_ListOfPoolBStrips[i].m_MatchesTie.text = m_DictionaryPoolBDetails.ElementAt(i).Value.m_TotalDraw.ToString();
			m_ListOfPoolBStrips[i].m_Points.text = m_DictionaryPoolBDetails.ElementAt(i).Value.m_TotalPoints.ToString();
			m_ListOfPoolBStrips[i].SetUpPlayerTeamName();
		}
		m_GridPoolB.Reposition ();
	}

	public void OnBackButtonClicked()
	{
		GameFSM.OnWorldCupRankTableBackClicked ();
	}
	
	public void OpenProfilePage()
	{
		GameFSM.OpenProfilePageClicked();
	}
}
