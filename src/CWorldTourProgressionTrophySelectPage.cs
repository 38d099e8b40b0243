using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// World Tour trophy selection for the chosen country: one entry per trophy (fixture) of the
/// ongoing season, locked trophies marked. Choosing a trophy opens its fixtures.
/// </summary>
public class CWorldTourProgressionTrophySelectPage : CUIPage
{
	public CTopBarScript m_TopBarScriptScript;
	public UILabel m_SeasonNameLabel;
	public List<UILabel> m_ListTrophyNameLabels;
	public List<GameObject> m_ListTrophyLocks;

	public override void Initialize()
	{
		base.Initialize();
		m_PageId = EUIPageId.WORLD_TOUR_PROGRESSION_TROPHY_SELECT_PAGE;
	}

	public void SetUpTopBar()
	{
		if (m_TopBarScriptScript != null)
		{
			m_TopBarScriptScript.UpdateTopBar(true);
		}
		CSeason season = GameFSM.CurrentTourData.Tour.OnGoingSeason;
		if (season == null)
		{
			return;
		}
		if (m_SeasonNameLabel != null)
		{
			m_SeasonNameLabel.text = season.m_strSeasonName;
		}
		for (int i = 0; i < season.m_lstOfFixtures.Count; i++)
		{
			if (m_ListTrophyNameLabels != null && i < m_ListTrophyNameLabels.Count)
			{
				m_ListTrophyNameLabels[i].text = season.m_lstOfFixtures[i].m_strFixtureName;
			}
			if (m_ListTrophyLocks != null && i < m_ListTrophyLocks.Count)
			{
				m_ListTrophyLocks[i].SetActive(season.m_lstOfFixtures[i].m_bLock);
			}
		}
	}

	/// <summary>
	/// The trophy at the index of the ongoing season's list was chosen (sent by the trophy button).
	/// </summary>
	public void OnTrophySelected(int a_iIndex)
	{
		CSeason season = GameFSM.CurrentTourData.Tour.OnGoingSeason;
		if (season != null && a_iIndex >= 0 && a_iIndex < season.m_lstOfFixtures.Count)
		{
			GameFSM.WorldTourTrophySelect(season.m_lstOfFixtures[a_iIndex].m_iID);
		}
	}

	public void OnBackClicked()
	{
		GameFSM.TrophySelectBack();
	}

	public void OnCancelTourClicked()
	{
		GameFSM.TrophySelectCancleTour();
	}
}
