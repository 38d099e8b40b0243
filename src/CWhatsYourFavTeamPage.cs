/*
 * Favourite-team page that maps the tapped object to its team ID through m_Teams and hands it to
 * the state machine; the back button is also forwarded there.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class CWhatsYourFavTeamPage : CUIPage
{
    public List<TeamTuple> m_Teams;
    private int m_SelectedTeamID;

    public override void Initialize()
	{
		base.Initialize();
		m_PageId = EUIPageId.WHATS_YOUR_FAV_TEAM_PAGE;
    }


    public void OnTeamSelect(GameObject aObj)
    {
        // First throws if no entry holds the tapped object; with duplicates, the earliest entry
        // wins.
        m_SelectedTeamID = m_Teams.First(team => team.m_GameObject == aObj).m_TeamID;

        GameFSM.HomeTeamSelected(m_SelectedTeamID);
    }



    public void OnBackButtonClicked()
    {
        GameFSM.QuickMatcheBackButtonPressed();
    }
}

/// <summary>
/// Inspector pairing of a team button object with its team ID.
/// </summary>
[Serializable]
public class TeamTuple
{
    public GameObject m_GameObject;
    public int m_TeamID;
}
