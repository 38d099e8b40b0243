/*
 * Holds one tour as a tree of seasons, each with fixtures, each with team entries, plus the season
 * in progress. The copy constructor deep-copies that tree through the CSeason, CFixtures and
 * CWorldTourTeam copy constructors. The string builders flatten parts of the tree into records of
 * comma-separated fields, each ended by a semicolon, and the public Get methods expose the private
 * builders. The lookups return the first match by ID, or null.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Class when is a start of the world referred as world tour, It holds all its attribute.
/// </summary>
[System.Serializable]
public class CWorldTour
{
    public string m_strTourName = string.Empty;
    public int m_iID = 0;
    public CSeason m_iOnGoingSeason = null;
    public bool Foldout = false;

    public List<CSeason> m_lstOfSeason = null;

    public int m_SelectedFixtureId = 0;
    public int TrophyWonCount = 0;
    public int TotalTrophyCount = 0;

    public CWorldTour()
    {

    }

    /// <summary>
    /// Copies only the ID, the ongoing season and the season list. The name, the selected fixture
    /// and the trophy counts keep their defaults, and the ongoing season becomes a separate copy
    /// rather than one of the copied list entries.
    /// </summary>
    public CWorldTour(CWorldTour a_tour)
    {
        m_iID = a_tour.m_iID;

        OnGoingSeason = new CSeason(a_tour.OnGoingSeason);

        if (m_lstOfSeason == null)
            m_lstOfSeason = new List<CSeason>();

        foreach (CSeason season in a_tour.m_lstOfSeason)
        {
            CSeason a_season = new CSeason(season);
            m_lstOfSeason.Add(a_season);
        }   
    }

    public CSeason OnGoingSeason
    {
        get { return m_iOnGoingSeason; }
        set
        {
            m_iOnGoingSeason = value;
        }
    }

    /// <summary>
    /// Writes one record per season as ID, lock flag and active flag, with 1 for true; season 2
    /// locked and inactive gives 2,1,0;.
    /// </summary>
    private string SeasonObjectToCSVJSON()
    {
        string strJson = string.Empty;

        foreach (CSeason season in m_lstOfSeason)
        {
            strJson += season.m_iID;

            if (season.m_bLock == true)
                strJson += ",1";
            else
                strJson += ",0";

            if (season.m_bActive == true)
                strJson += ",1";
            else
                strJson += ",0";
            strJson += ";";
        }

        return strJson;
    }

    /// <summary>
    /// Writes one record per fixture as season ID, fixture ID and lock flag, skipping null seasons;
    /// fixture 5 of season 2, unlocked, gives 2,5,0;.
    /// </summary>
    private string FixtureObjectToCSVJSON()
    {
        string strJson = string.Empty;

        foreach (CSeason season in m_lstOfSeason)
        {
            if (season != null)
            {
                foreach (CFixtures fixture in season.m_lstOfFixtures)
                {
                    strJson += season.m_iID + "," + fixture.m_iID;

                    if (fixture.m_bLock == true)
                        strJson += ",1";
                    else
                        strJson += ",0";
                    strJson += ";";
                }
            }          
        }

        return strJson;
    }

    public string WorldCupGroupStageTeamObjectToCSVJSON()
    {

        string strJson = string.Empty;

        // The CGameSettings constants are list positions, not m_iID values, so the world-cup
        // season and fixture are picked by their order in the lists.
        CSeason season = m_lstOfSeason[CGameSettings.WORLD_CUP_INDEX];
        CFixtures fixture = season.m_lstOfFixtures[CGameSettings.WORLD_CUP_GROUPSTAGE_INDEX];

        List<CWorldTourTeam> teamlist = fixture.m_lstOfTeam;

        foreach (CWorldTourTeam teamData in teamlist)
        {

            // Each record is season ID, fixture ID, both team IDs, the match status as its integer
            // and the winner ID. A win for team 10 over team 12 in fixture 3 of season 1 gives
            // 1,3,10,12,1,10;.
            strJson = strJson + string.Empty + season.m_iID.ToString() + "," + fixture.m_iID.ToString() + "," + teamData.m_team1ID.ToString() + "," + teamData.m_team2ID.ToString() + "," + (((int)teamData.m_MatchStatus).ToString() + "," + teamData.m_winningTeamID.ToString()).ToString() + ";";
        }
        return strJson;
    }

    public string WorldCupQualifiersTeamObjectToCSVJSON()
    {
        string strJson = string.Empty;
        // Same record layout as the group-stage builder, taken from the qualifier fixture
        // position.
        CSeason season = m_lstOfSeason[CGameSettings.WORLD_CUP_INDEX];
        CFixtures fixture = season.m_lstOfFixtures[CGameSettings.WORLD_CUP_QUALIFIER_INDEX];
        List<CWorldTourTeam> teamlist = fixture.m_lstOfTeam;
        foreach (CWorldTourTeam teamData in teamlist)
        {
            strJson = strJson + string.Empty + season.m_iID.ToString() + "," + fixture.m_iID.ToString() + "," + teamData.m_team1ID.ToString() + "," + teamData.m_team2ID.ToString() + "," + (((int)teamData.m_MatchStatus).ToString() + "," + teamData.m_winningTeamID.ToString()).ToString() + ";";
        }

        return strJson;
    }

    public string WorldCupSemiFinalsTeamObjectToCSVJSON()
    {

        string strJson = string.Empty;

        CSeason season = m_lstOfSeason[CGameSettings.WORLD_CUP_INDEX];
        // Same record layout as the group-stage builder, taken from the semi-final fixture
        // position.
        CFixtures fixture = season.m_lstOfFixtures[CGameSettings.WORLD_CUP_SEMIFINAL_INDEX];
        List<CWorldTourTeam> teamlist = fixture.m_lstOfTeam;

        foreach (CWorldTourTeam teamData in teamlist)
        {
            strJson = strJson + string.Empty + season.m_iID.ToString() + "," + fixture.m_iID.ToString() + "," + teamData.m_team1ID.ToString() + "," + teamData.m_team2ID.ToString() + "," + (((int)teamData.m_MatchStatus).ToString() + "," + teamData.m_winningTeamID.ToString()).ToString() + ";";
        }

        return strJson;
    }

    public string WorldCupFinalsTeamObjectToCSVJSON()
    {

        string strJson = string.Empty;

        // The season and fixture picked here supply the first two fields of every record.
        CSeason season = m_lstOfSeason[CGameSettings.WORLD_CUP_INDEX];
        CFixtures fixture = season.m_lstOfFixtures[CGameSettings.WORLD_CUP_FINAL_INDEX];

        List<CWorldTourTeam> teamlist = fixture.m_lstOfTeam;

        foreach (CWorldTourTeam teamData in m_lstOfSeason[0].m_lstOfFixtures[3].m_lstOfTeam)
        {
            strJson = strJson + string.Empty + season.m_iID.ToString() + "," + fixture.m_iID.ToString() + "," + teamData.m_team1ID.ToString() + "," + teamData.m_team2ID.ToString() + "," + (((int)teamData.m_MatchStatus).ToString() + "," + teamData.m_winningTeamID.ToString()).ToString() + ";";
        }

        return strJson;
    }

    /// <summary>
    /// Writes season ID, fixture ID, the team entry's match ID and its status for every team entry
    /// in every non-null season; a not-played match 4 in fixture 5 of season 2 gives 2,5,4,0;.
    /// </summary>
    private string TeamObjectToCSVJSON()
    {
        string strJson = string.Empty;

        foreach (CSeason season in m_lstOfSeason)
        {
            if (season != null)
            {
                foreach (CFixtures fixture in season.m_lstOfFixtures)
                {
                    foreach (CWorldTourTeam team in fixture.m_lstOfTeam)
                    {
                        strJson += season.m_iID + "," + fixture.m_iID + "," + team.m_iMatchID + "," + ((int)team.m_MatchStatus).ToString() + ";";
                    }
                }
            }

            
        }

        return strJson;
    }

    public string GetFixtureTeamString()
    {
        return TeamObjectToCSVJSON();
    }

    public string GetSeasonString()
    {
        return SeasonObjectToCSVJSON();
    }

    public string GetFixtureString()
    {
        return FixtureObjectToCSVJSON();
    }

    /// <summary>
    /// Returns the first season whose m_iID matches, or null when none does.
    /// </summary>
    public CSeason GetSeasonByID(int a_season)
    {
        CSeason season = null;

        foreach (CSeason seasonT in m_lstOfSeason)
        {
            if (seasonT.m_iID == a_season)
            {
                season = seasonT;
                break;
            }
        }
        return season;
    }

    public CFixtures GetFixturesByID(int a_fixture)
    {
        CFixtures fixture = null;

        // Only the ongoing season's fixtures are searched, so a fixture ID from another season
        // returns null.
        foreach (CFixtures fixtureT in m_iOnGoingSeason.m_lstOfFixtures)
        {
            if (fixtureT.m_iID == a_fixture)
            {
                fixture = fixtureT;
                break;
            }
        }
        return fixture;
    }
}
