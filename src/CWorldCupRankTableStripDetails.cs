/*
 * Holds the labels, team ID and background of one standings row, and sets or clears its highlight
 * colours.
 */
using System;
using UnityEngine;

public class CWorldCupRankTableStripDetails : CObjectBehaviour
{
	public UISprite m_StripBG;
	public int m_PlayerTeamId;
	public UILabel m_CountryName;
	public UILabel m_MatchesPlayed;
	public UILabel m_MatchesWon;
	public UILabel m_MatchesLost;
	public UILabel m_MatchesTie;
	public UILabel m_Points;
	public UILabel m_RankLbl;

	public void SetUpPlayerTeamName()
	{
		// Only tints on a match; any other row keeps its current colour, so RestHighlightBGColor
		// must clear an earlier tint.
		if(m_PlayerTeamId == CGameFSM.Instance.WorldCup_PlayerTeamID)
		{
			m_StripBG.color = new Color(0.36f,0.22f,0.11f,1.00f);
		}
	}

	public void SetUpPlayerTeamNameEvents()
	{
		// Convert.ToInt16 throws FormatException if the rank text is not a whole number. Ranks 4
		// and below get the teal name colour.
		if(Convert.ToInt16(m_RankLbl.text) <= 4)
		{
			m_CountryName.color = new Color(0.152f,0.705f,0.647f,1.00f);
		}
	}

	public void RestHighlightBGColorEvents()
	{
		m_CountryName.color = Color.white;
	}

	public void RestHighlightBGColor()
	{
		m_StripBG.color = new Color(0.074f,0.074f,0.074f,1.00f);
	}

	protected override void OnStop()
	{
		base.OnStop ();
		m_PlayerTeamId = -1;
		m_CountryName.text = string.Empty;
		m_MatchesPlayed.text = string.Empty;
		m_MatchesWon.text = string.Empty;
		m_MatchesLost.text = string.Empty;
		m_MatchesTie.text = string.Empty;
		m_Points.text = string.Empty;
	}
}
