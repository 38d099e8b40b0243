using UnityEngine;
using System.Collections.Generic;

/// <summary>
///  Class to handle Seasons which is a collection for Fixtures
/// </summary>
[System.Serializable]
public class CSeason
{
    public int m_iID = 0;

    public string m_strSeasonName = "Team Name";
    /// <summary>
    /// Null until it is filled by serialization or by the copy constructor.
    /// </summary>
    public List<CFixtures> m_lstOfFixtures = null;
    public bool m_bActive = false;

    public bool m_bLock = false;
    private bool m_foldout = false;
    private int m_SeasonPointsEarned = 0;
    private int m_SeasonTotalPoints = 0;

    /// <summary>
    /// The copy constructor does not copy this, so a copied season has no ongoing fixture.
    /// </summary>
    public CFixtures m_iOnGoingFixture;
    
    public int m_iMinimumPlayers = 0;

    public CSeason()
    {

    }

    /// <summary>
    /// Copies the ID, name, active and lock flags, and a new copy of every fixture. Points, minimum
    /// players and the ongoing fixture keep their defaults (0, 0, null). The source fixture list
    /// must be non-null.
    /// </summary>
    public CSeason(CSeason a_season)
    {
        m_iID = a_season.m_iID;
        m_strSeasonName = a_season.m_strSeasonName;
        m_bActive = a_season.m_bActive;
        m_bLock = a_season.m_bLock;

        if (m_lstOfFixtures == null)
            m_lstOfFixtures = new List<CFixtures>();

        foreach (CFixtures fixture in a_season.m_lstOfFixtures)
        {
            CFixtures a_fixture = new CFixtures(fixture);
            m_lstOfFixtures.Add(a_fixture);
        }

        }

    /// <summary>
    /// Gets or sets a value indicating whether this instance is activated.
    /// </summary>
    /// <value><c>true</c> if this instance is activated; otherwise, <c>false</c>.</value>
    public bool ActiveSeason
    {
        get { return m_bActive; }
        set { m_bActive = value; }
    }

    public bool LockSeason
    {
        get { return m_bLock; }
        set { m_bLock = value; }
    }

    public bool Foldout
    {
        get { return m_foldout; }
        set { m_foldout = value; }
    }

    public int SeasonPointsEarned
    {
        get { return m_SeasonPointsEarned; }
        set { m_SeasonPointsEarned = value; }
    }

    public int SeasonTotalPoints
    {
        get { return m_SeasonTotalPoints; }
        set { m_SeasonTotalPoints = value; }
    }

    public CFixtures OnGoingFixture
    {
        get { return m_iOnGoingFixture; }
        set { m_iOnGoingFixture = value; }
    }

    public int MinimumPlayersForSeason
    {
        get { return m_iMinimumPlayers; }
        set { m_iMinimumPlayers = value; }
    }

    /// <summary>
    /// Gets the fixture of this season by identifier.
    /// </summary>
    /// <returns>The fixture with the identifier.</returns>
    /// <param name="a_season">A_season.</param>
    public CFixtures GetSeasonByID(int a_season)
    {
        // Matches against fixture IDs, not season IDs. Returns the first hit, or null if nothing
        // matches or the list is empty.
        CFixtures fixture = null;

        foreach (CFixtures fixtureT in m_lstOfFixtures)
        {
            if (fixtureT.m_iID == a_season)
            {
                fixture = fixtureT;
                break;
            }
        }

        return fixture;
    }
}
