/*
 * Fills the trophy fixtures page from the tour's ongoing fixture and from the level, XP and team
 * values the caller passes in, and forwards Play and Back to the game FSM. SetUpTopBar first fills
 * the top bar and team labels, then the fixture labels. If there is no ongoing season or fixture,
 * it stops after the team labels.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The chosen World Tour trophy: its name, the teams of its fixture and the user's level, XP, team
/// name and team strength; Play goes on to team selection.
/// </summary>
public class CWorldTourProgressionTrophyFixturesPage : CUIPage
{
	public CTopBarScript m_TopBarScriptScript;
	public UILabel m_TrophyNameLabel;
	public UILabel m_TeamNameLabel;
	public UILabel m_TeamStrengthLabel;
	public List<UILabel> m_ListOpponentNameLabels;

	public override void Initialize()
	{
		base.Initialize();
		m_PageId = EUIPageId.WORLD_TOUR_PROGRESSION_TROPHY_FIXTURES_PAGE;
	}

	public void SetUpTopBar(int a_iLevel, int a_iXp, string a_strTeamName, int a_iTeamStrength, int a_iMaxTeamStrength)
	{
		if (m_TopBarScriptScript != null)
		{
			m_TopBarScriptScript.UpdateTopBar(true);
			m_TopBarScriptScript.InitialiseLevelAndXp(a_iLevel, a_iXp);
		}
		if (m_TeamNameLabel != null)
		{
			m_TeamNameLabel.text = a_strTeamName;
		}
		if (m_TeamStrengthLabel != null)
		{
			// Shown as strength over maximum, so 72 and 100 give "72 / 100".
			m_TeamStrengthLabel.text = a_iTeamStrength + " / " + a_iMaxTeamStrength;
		}
		CSeason season = GameFSM.CurrentTourData.Tour.OnGoingSeason;
		CFixtures fixture = season != null ? season.OnGoingFixture : null;
		if (fixture == null)
		{
			// Returning here leaves the trophy and opponent labels with whatever text they held
			// before.
			return;
		}
		if (m_TrophyNameLabel != null)
		{
			m_TrophyNameLabel.text = fixture.m_strFixtureName;
		}
		// Team i of the fixture goes to label i. A team beyond the label count, or an id that
		// GetTeamByID does not resolve, is skipped and its label keeps its old text.
		for (int i = 0; fixture.m_lstOfTeam != null && i < fixture.m_lstOfTeam.Count; i++)
		{
			CIGTeam team = GameFSM.TeamData.GetTeamByID(fixture.m_lstOfTeam[i].m_iID);
			if (m_ListOpponentNameLabels != null && i < m_ListOpponentNameLabels.Count && team != null)
			{
				m_ListOpponentNameLabels[i].text = team.m_strTeamName;
			}
		}
	}

	public void OnPlayClicked()
	{
		GameFSM.WorldTourTrophyFixturePlay();
	}

	public void OnBackClicked()
	{
		GameFSM.TrophyFixuresBack();
	}
}
