/*
 * Shows the user's top three batters and bowlers after a match: LoadPlayerStats copies the team
 * data from the match score manager into two lists, sorts one by runs and the other by the bowling
 * ranking, then fills each grid with strip objects. The grids are only filled while empty, so a
 * repeat call just repositions the existing strips.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class CWorldTourCupTopBattingBowlingStatsPanelController : CObjectBehaviour
{
	public GameObject m_GridObject;
	public UIGrid m_GridBatting;
	public UIGrid m_GridBowling;
	public List<CTeamDataVO> m_UserTeamData;
	public List<CTeamDataVO> m_UserTeamBattingData;
	public List<CTeamDataVO> m_UserTeamBowlingData;
	public List<CWorldTourCupResultsBatsmanBowlerStripDetails> m_BattingDetails;
	public List<CWorldTourCupResultsBatsmanBowlerStripDetails> m_BowlingDetails;

	public void LoadPlayerStats()
	{
		if (m_UserTeamData == null) 
		{
			m_UserTeamData = new List<CTeamDataVO>();
		}

		m_UserTeamData = CGameFSM.Instance.MatchScoreManager.m_UserMatchData.m_TeamData;

		// Separate list copies let the batting and bowling sorts reorder independently of each
		// other and of the manager's list.
		m_UserTeamBattingData = new List<CTeamDataVO> (m_UserTeamData);
		m_UserTeamBowlingData = new List<CTeamDataVO> (m_UserTeamData);

		m_BattingDetails = new List<CWorldTourCupResultsBatsmanBowlerStripDetails> ();
		m_BowlingDetails = new List<CWorldTourCupResultsBatsmanBowlerStripDetails> ();

		// Highest run scorer first; equal runs keep the team order.
		m_UserTeamBattingData = m_UserTeamBattingData.OrderByDescending(item => item.m_RunsScored).ToList<CTeamDataVO>();
		// LINQ ordering is stable, so each later sort keeps the order of the one before for ties.
		// Bowlers end up ranked by wickets, highest first, and equal wickets keep the order left
		// by the runs-given sort and the reverse, fewest runs first, with those who bowled no ball last.
		m_UserTeamBowlingData = m_UserTeamBowlingData.OrderBy(item => item.m_BallsBowled).ToList<CTeamDataVO>();
		m_UserTeamBowlingData = m_UserTeamBowlingData.OrderByDescending(item => item.m_RunsGiven).ToList<CTeamDataVO>();
		m_UserTeamBowlingData.Reverse();
		m_UserTeamBowlingData = m_UserTeamBowlingData.OrderBy(item => item.m_BallsBowled == 0).ToList<CTeamDataVO>();
		m_UserTeamBowlingData = m_UserTeamBowlingData.OrderByDescending(item => item.m_WicketsGained).ToList<CTeamDataVO>();

		LoadBattingStats ();
		LoadBowlingStats ();
	}

	/// <summary>
	/// Reads indices 0 to 2 unconditionally, so the team data needs at least three players. A
	/// player gets a strip only with runs or balls faced, e.g. scores 45, 12 and an unbatted 0 give
	/// two strips.
	/// </summary>
	private void LoadBattingStats() 
	{
		if (m_GridBatting.GetChildList ().size <= 0) 
		{
			for (int i = 0; i < 3; i++) 
			{
				if (m_UserTeamBattingData [i].m_RunsScored > 0 || m_UserTeamBattingData [i].m_BallsFaced > 0) 
				{
					GameObject l_Instance = NGUITools.AddChild (m_GridBatting.gameObject, m_GridObject);
					CWorldTourCupResultsBatsmanBowlerStripDetails l_Details = l_Instance.GetComponent<CWorldTourCupResultsBatsmanBowlerStripDetails> ();
					l_Details.m_PlayerName.text = m_UserTeamBattingData [i].ModelPlayer.m_strPlayerName;
					l_Details.m_RunsOrWicketsGained.text = m_UserTeamBattingData [i].m_RunsScored.ToString ();
					m_BattingDetails.Add (l_Details);
				}
			}
		}
		// Repositioning runs even when nothing was added.
		m_GridBatting.Reposition ();
	}

	private void LoadBowlingStats() 
	{
		if (m_GridBowling.GetChildList ().size <= 0) 
		{
			for (int i = 0; i < 3; i++) 
			{
				// As with batting, only bowlers with a wicket or a ball bowled appear.
				if (m_UserTeamBowlingData [i].m_WicketsGained > 0 
					|| m_UserTeamBowlingData [i].m_BallsBowled > 0) 
				{
					GameObject l_Instance = NGUITools.AddChild (m_GridBowling.gameObject, m_GridObject);
					CWorldTourCupResultsBatsmanBowlerStripDetails l_Details = l_Instance.GetComponent<CWorldTourCupResultsBatsmanBowlerStripDetails> ();
					l_Details.m_PlayerName.text = m_UserTeamBowlingData [i].ModelPlayer.m_strPlayerName;
					// Bowling figures are shown as wickets/runs given, e.g. 3/24.
					l_Details.m_RunsOrWicketsGained.text = string.Format("{0}/{1}",m_UserTeamBowlingData [i].m_WicketsGained,m_UserTeamBowlingData [i].m_RunsGiven);
					m_BowlingDetails.Add (l_Details);
				}
			}
		}
		m_GridBowling.Reposition ();
	}
}
