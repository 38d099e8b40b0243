/*
 * Fills one fixture row: match title, outcome text, highlight state and the two team logos.
 * SetUpFixtureStripeDetails resets the row and rebuilds it from a match record. The fixture page
 * then may call SetCurrentHighlight for the user's next match or SetResults to overwrite the
 * outcome text. Team IDs start at 1 and map to logo array slot ID minus 1.
 */
using System;
using UnityEngine;

public class CWorldCupFixtureStripDetails : CObjectBehaviour
{
	public int			m_Team1ID;
	public int 			m_Team2ID;	
	public GameObject[] m_Team1Logo;
	public GameObject[] m_Team2Logo;
	
	public UILabel 		m_No;
	public UILabel		m_MatchBetweenText;
	public UILabel		m_MatchOutcomeText;
	public UILabel		m_MatchOversText;
 	public GameObject   m_Highlight;
	public GameObject   m_Highlight_Current;

	public UICenterOnClick 		m_CenterOnClickInstance;
	
	#region CustomFunctions
	
	public void SetUpFixtureStripeDetails(CWorldTourTeam a_Team)
	{
		//To reset the texture to blank 
		for (int i = 0; i < m_Team1Logo.Length; i++)
		{
			m_Team1Logo[i].SetActive(false);
			m_Team2Logo[i].SetActive(false);
		}
		
		m_Team1ID = a_Team.m_team1ID;
		m_Team2ID = a_Team.m_team2ID;
		
		// A negative team 1 ID means the teams are not yet known, shown as TBD vs TBD.
		if (m_Team1ID < 0)
		{
			string matchStatus = string.Format("{0} vs {1}", "TBD", "TBD");
			m_MatchBetweenText.text = matchStatus;
		}
		else
		{
			string matchStatus = string .Empty;
			
			// If either team is missing from the team data, the title is left empty.
			if(CGameFSM.Instance.TeamData.GetTeamByID(m_Team1ID) != null && 
				CGameFSM.Instance.TeamData.GetTeamByID(m_Team2ID) != null)
			{
				matchStatus = string.Format("{0} vs {1}", 
				                            CGameFSM.Instance.TeamData.GetTeamByID(m_Team1ID).m_strTeamName.ToUpper(),
				                            CGameFSM.Instance.TeamData.GetTeamByID(m_Team2ID).m_strTeamName.ToUpper());
			}
			
			m_MatchBetweenText.text = matchStatus;
		}
		
		// A winner ID of -1 means not played and 0 means a tie. Any other value is looked up as a
		// team name; an unknown ID leaves the previous text.
		if (m_Team1ID == CGameFSM.Instance.WorldCup_PlayerTeamID || m_Team2ID == CGameFSM.Instance.WorldCup_PlayerTeamID)
		{
			if (a_Team.m_winningTeamID == -1)
			{
				m_MatchOutcomeText.gameObject.SetActive(true);
				m_MatchOutcomeText.text = "TBD";
				// The user's unplayed match gets the plain highlight. SetCurrentHighlight may swap
				// it for the current one.
				m_Highlight.SetActive(true);
			}
			else
			{
				m_MatchOutcomeText.gameObject.SetActive(true);
				
				if (a_Team.m_winningTeamID == 0)
				{
					m_MatchOutcomeText.text = "Match Tied";
				}
				else
				{
					if (null != CGameFSM.Instance.TeamData.GetTeamByID(a_Team.m_winningTeamID))
					{
						m_MatchOutcomeText.text = CGameFSM.Instance.TeamData.GetTeamByID(a_Team.m_winningTeamID).m_strTeamName;
					}
				}
				m_Highlight.SetActive(false);
			}
		}
		else
		{
			m_MatchOutcomeText.gameObject.SetActive(true);
			
			if (a_Team.m_winningTeamID == -1)
			{
				m_MatchOutcomeText.text = "TBD";
			}
			else if (a_Team.m_winningTeamID == 0)
			{
				m_MatchOutcomeText.text = "Match Tied";
			}
			else
			{
				if (null != CGameFSM.Instance.TeamData.GetTeamByID(a_Team.m_winningTeamID))
				{
					m_MatchOutcomeText.text = CGameFSM.Instance.TeamData.GetTeamByID(a_Team.m_winningTeamID).m_strTeamName;
				}
			}
			// Rows for other teams' matches clear both highlights.
			m_Highlight.SetActive(false);
			m_Highlight_Current.SetActive(false);
		}
		
		//Set Team logo
		SetTeamOneLogo(m_Team1ID);
		SetTeamTwoLogo(m_Team2ID);
		
		
		m_MatchOversText.text = "5";
	}
	
	private void SetTeamOneLogo(int a_TeamID)
	{
		// IDs outside 1 to Length show no logo; for example, ID 3 turns on slot 2.
		for (int i = 1; i <= m_Team1Logo.Length; i++)
		{
			if (i == a_TeamID)
			{
				m_Team1Logo[i - 1].SetActive(true);
				break;
			}
		}
	}
	
	private void SetTeamTwoLogo(int a_TeamID)
	{
		for (int i = 1; i <= m_Team2Logo.Length; i++)
		{
			if (i == a_TeamID)
			{
				m_Team2Logo[i - 1].SetActive(true);
				break;
			}
		}
	}
	
	/// <summary>
	/// Turning on the current highlight hides the plain one. Turning it off leaves the plain one as
	/// it was.
	/// </summary>
	public void SetCurrentHighlight(bool a_current)
	{
		if (a_current)
		{
			m_Highlight.SetActive(false);
			m_Highlight_Current.SetActive(true);
		}
		else
		{
			m_Highlight_Current.SetActive(false);
		}
	}
	
	/// <summary>
	/// An ID of 0 shows a tie. Other IDs show the team name if the team is found, and otherwise
	/// leave the text unchanged.
	/// </summary>
	public void SetResults(int a_TeamID)
	{
		if (a_TeamID == 0)
		{
			m_MatchOutcomeText.text = "Match Tied";
		}
		else
		{
			if (null != CGameFSM.Instance.TeamData.GetTeamByID(a_TeamID))
			{
				m_MatchOutcomeText.text = CGameFSM.Instance.TeamData.GetTeamByID(a_TeamID).m_strTeamName;
			}
		}
	}
	
	#endregion CustomFunctions
}
