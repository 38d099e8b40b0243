/*
 * Serializable profile snapshot holding team name, level, experience, owned players, match counts
 * and three ranks. The constructor sets every field from its arguments.
 */
using UnityEngine;
using System.Xml.Serialization;

[System.Serializable]
public class CProfilePageData
{
    public string m_TeamName;
    public int m_Level;
    public float m_ExperiencePoints;
    public int m_TotalPlayersOwned;
    public int m_MatchesWon;
    public int m_TotalMatches;
    public int m_RankGlobal;
    public int m_RankIndia;
    public int m_RankFriends;


    /// <summary>
    /// Arguments map one to one onto the fields, in the same order, with no checks.
    /// </summary>
    public CProfilePageData(string a_TeamName, int a_Level, float a_ExperiencePoints,  int a_TotalPlayersOwned, int a_MatchesWon,int a_TotalMatches, int a_RankGlobal, int a_RankIndia, int a_RankFriends)
    {
        m_TeamName = a_TeamName;
        m_Level = a_Level;
        m_ExperiencePoints =a_ExperiencePoints;
        m_TotalPlayersOwned = a_TotalPlayersOwned;
        m_MatchesWon = a_MatchesWon;
        m_TotalMatches = a_TotalMatches;
        m_RankGlobal = a_RankGlobal;
        m_RankIndia = a_RankIndia;
        m_RankFriends = a_RankFriends;
    }
}
