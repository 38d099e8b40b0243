/*
 * Describes one match entry in a fixture: the two team IDs, the match status and winner, and a
 * weight for each team. An entry can be built empty, copied from another entry or read from a JSON
 * object.
 */
using UnityEngine;

/// <summary>
/// This handles the team in each fixture, which inturn holds the opponents and the match status
/// </summary>
[System.Serializable]
public class CWorldTourTeam
{
    // Enums
    public enum EMatchStatus
    {
        /// <summary>
        /// These explicit values are what CWorldTour writes as the status field of its records.
        /// </summary>
        NotPlayed = 0,
        WIN = 1,
        LOSE = 2,
        DRAW = 3
    };

    public enum ETeamStatus
    {
        DomesticBroze,
        DomesticSliver,
        DomesticGold,
        International
    }

    // Variables
    public int m_iID = 0; // team id we pal with
    public int m_iMatchID = 0; // the match we are going to play
    /// <summary>
    /// A value of -1 means no winner is recorded yet; the JSON constructor resets it to that.
    /// </summary>
    public int m_winningTeamID = -1; // team index who won the match

    // New Variables
    public bool m_VsTeam = false;
    public int m_team1ID = 0;
    public int m_team2ID = 0;
    public EMatchStatus m_MatchStatus = 0;

    private CIGTeam m_Team = null;

    private bool m_teamfoldout = false;

    public int m_MatchesWon = 0;
    public ETeamStatus m_TeamStatus = ETeamStatus.DomesticBroze;

    public int m_WinningWeightTeam1 = 50;
    public int m_WinningWeightTeam2 = 50;

    // Property
    public CIGTeam Team
    {
        get { return m_Team; }
        set { m_Team = value; }
    }

    public bool TeamFoldout
    {
        get { return m_teamfoldout; }
        set { m_teamfoldout = value; }
    }

    public ETeamStatus TeamStatus
    {
        get { return m_TeamStatus; }
        set { m_TeamStatus = value; }
     }

    public CWorldTourTeam()
    {

    }

    /// <summary>
    /// Copies the IDs, status and winner only; Team, TeamStatus, MatchesWon and both weights fall
    /// back to their defaults, which are 50 for each weight.
    /// </summary>
    public CWorldTourTeam(CWorldTourTeam a_team)
    {
        m_iID = a_team.m_iID;
        m_iMatchID = a_team.m_iMatchID;
        m_VsTeam = a_team.m_VsTeam;
        m_team1ID = a_team.m_team1ID;
        m_team2ID = a_team.m_team2ID;
        m_MatchStatus = a_team.m_MatchStatus;
        m_winningTeamID = a_team.m_winningTeamID;   
    }

    public CWorldTourTeam(JSON a_jsonObj)
    {
        // The entry's m_iID comes from the FixtureID key. Every value is cast to string and parsed
        // with int.Parse, so a non-numeric value throws FormatException.
        m_iID = int.Parse((string) a_jsonObj["FixtureID"]);
        m_team1ID = int.Parse((string)a_jsonObj["TeamID1"]);
        m_team2ID = int.Parse((string)a_jsonObj["TeamID2"]);
        m_WinningWeightTeam1 = int.Parse((string)a_jsonObj["WTeam1"]);
        m_WinningWeightTeam2 = int.Parse((string)a_jsonObj["WTeam2"]);
        m_VsTeam = true;
        m_MatchStatus = EMatchStatus.NotPlayed;
        m_winningTeamID = -1;
    }
}
