using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Club match fixture stuff
/// This is the main class handles the match against the teams in the fixture
/// </summary>
[System.Serializable]
public class CFixtures
{
    // --------------------------------------------------
    // Enums
    // --------------------------------------------------
    /// <summary>
    /// 1) if we firefully completed the match use ENone
    /// 2) if we win the game use Win
    /// 3) if we loose the game use ELoose
    /// </summary>
    public enum EFixtureCompletedStatus
    {
        NONE,
        WIN,
        LOOSE
    };

    public enum EFixtureStatus
    {
        DomesticBronze,
        DomesticSliver,
        DomesticGold,
        International
    }

    // --------------------------------------------------
    // Members
    // --------------------------------------------------

    public int m_iID = 0;


    public string m_strFixtureName = string.Empty;
    public List<CWorldTourTeam> m_lstOfTeam = null;
    public CWorldTourTeam       m_selectedOpponentTeam;//team selected for the player to play

    public int m_iMinimumPoints = 0;
    public int m_iFixtureTeamID = -1;
    public EFixtureCompletedStatus m_bJustCompletedResult = EFixtureCompletedStatus.NONE;
    public bool m_bCompleted = false; // indicates wheather we completed the fixture match or not

    /// <summary>
    /// These lists hold plain IDs. The copy constructor copies the values, so the copy's lists can
    /// change without touching the source.
    /// </summary>
    public List<int> m_lstOfSeasonUnlock = null;
    public List<int> m_lstOfFixturesUnlock = null;

    /// <summary>
    /// Fixtures start locked.
    /// </summary>
    public bool m_bLock = true;

    private bool m_foldout = false;

    private bool m_teamfoldout = false;
    private bool m_seasonfoldout = false;
    private bool m_Fixturesfoldout = false;
    public int m_iUserPointForFixture = 0; // once we complete one fixture we store the player point secured in the match to databse by uisng this variable to gauge

    public int m_MatchPlayed = 0;
    public int m_MatchWon = 0;
    public int m_MatchDrawn = 0;

    public EFixtureStatus m_FixtureStatus;

    public CFixtures()
    {

    }
    /// <summary>
    /// Copies the teams (each as a new CWorldTourTeam), results, match counters, unlock lists,
    /// points, lock and status. The selected opponent, m_iFixtureTeamID and the foldout flags keep
    /// their defaults. All three source lists must be non-null.
    /// </summary>
    public CFixtures(CFixtures a_fixture)
    {
        m_iID = a_fixture.m_iID;
        m_strFixtureName = a_fixture.m_strFixtureName;

        // In a new object this field is always null at this point, so the list is always created
        // here.
        if (m_lstOfTeam == null)
            m_lstOfTeam = new List<CWorldTourTeam>();

        foreach (CWorldTourTeam team in a_fixture.m_lstOfTeam)
        {
            CWorldTourTeam a_team = new CWorldTourTeam(team);
            m_lstOfTeam.Add(a_team);
        }

        m_iMinimumPoints = a_fixture.m_iMinimumPoints;
        m_bJustCompletedResult = a_fixture.m_bJustCompletedResult;
        m_bCompleted = a_fixture.m_bCompleted;
        m_MatchPlayed = a_fixture.m_MatchPlayed;
        m_MatchWon = a_fixture.m_MatchWon;
        m_MatchDrawn = a_fixture.m_MatchDrawn;

        if (m_lstOfSeasonUnlock == null)
            m_lstOfSeasonUnlock = new List<int>();

        foreach (int season in a_fixture.m_lstOfSeasonUnlock)
        {
            m_lstOfSeasonUnlock.Add(season);
        }

        if (m_lstOfFixturesUnlock == null)
            m_lstOfFixturesUnlock = new List<int>();

        foreach (int fixture in a_fixture.m_lstOfFixturesUnlock)
        {
            m_lstOfFixturesUnlock.Add(fixture);
        }
        m_iUserPointForFixture = a_fixture.m_iUserPointForFixture;
        m_bLock = a_fixture.m_bLock;
        m_FixtureStatus = a_fixture.m_FixtureStatus;
    }
    // --------------------------------------------------
    // Get Sets
    // --------------------------------------------------

    public bool Foldout
    {
        get { return m_foldout; }
        set { m_foldout = value; }
    }

    public bool TeamFoldout
    {
        get { return m_teamfoldout; }
        set { m_teamfoldout = value; }
    }

        public bool SeasonFoldout
    {
        get { return m_seasonfoldout;}
        set { m_seasonfoldout = value; }
    }

    public bool Fixturesfoldout
    {
        get { return m_Fixturesfoldout; }
        set { m_Fixturesfoldout = value; }
    }

    public int UserPointForFixture
    {
        get { return m_iUserPointForFixture; }
        set { m_iUserPointForFixture = value; }
    }
}
