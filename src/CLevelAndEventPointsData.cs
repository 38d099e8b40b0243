/*
 * Holds the points needed to level up and the points each match event is worth. The constructor
 * fills all of them from one JSON object. Each value is cast to a string and parsed to an int, and
 * [System.Serializable] lets Unity serialize the fields.
 */
using UnityEngine;
using LitJson;

[System.Serializable]
public class CLevelAndEventPointsData
{
	public int m_RequiredPoints;
    public int m_EventSingle ;
	public int m_EventFourBoundary ;
    public int m_EventSixBoundary;
    public int m_EventBattingHatrick ;
    public int m_EventRuns50PartnerShip ;
    public int m_EventRuns100PartnerShip;
    public int m_EventIndividual50Runs ;
    public int m_EventIndividual100Runs ;
    public int m_EventDotBowl ;
    public int m_EventMaidenOver ;
    public int m_EventCatch ;
    public int m_EventRunout ;
    public int m_EventLBW ;
    public int m_EventCleanBowled ;
    public int m_EventBowlingHatrick ;
    public int m_EventIndividual10Wickets ;
    public int m_EventMatchWon ;
    public int m_EventReviewResults ;

    /// <summary>
    /// Each field is read from a fixed key, and some keys differ from the field names
    /// (ReviewResultIs fills m_EventReviewResults, RequiredPointsToLevelUp fills m_RequiredPoints).
    /// If a value is not an integer string, such as "12.5", int.Parse throws and no object is
    /// built.
    /// </summary>
    public CLevelAndEventPointsData(JSON a_jsonObj)
    {
    	m_RequiredPoints = int.Parse((string)a_jsonObj["RequiredPointsToLevelUp"]);
    	m_EventSingle = int.Parse((string)a_jsonObj["Single"]);
    	m_EventFourBoundary = int.Parse((string)a_jsonObj["FourBoundary"]);
    	m_EventSixBoundary = int.Parse((string)a_jsonObj["SixBoundary"]);
    	m_EventBattingHatrick = int.Parse((string)a_jsonObj["BattingHatrick"]);
    	m_EventRuns50PartnerShip = int.Parse((string)a_jsonObj["Runs50Partnership"]);
    	m_EventRuns100PartnerShip = int.Parse((string)a_jsonObj["Runs100Partnership"]);
    	m_EventIndividual50Runs = int.Parse((string)a_jsonObj["Individual50Runs"]);
    	m_EventIndividual100Runs = int.Parse((string)a_jsonObj["Individual100Runs"]);
    	m_EventDotBowl = int.Parse((string)a_jsonObj["DotBowl"]);
    	m_EventMaidenOver = int.Parse((string)a_jsonObj["MaidenOver"]);
    	m_EventCatch = int.Parse((string)a_jsonObj["Catch"]);
    	m_EventRunout = int.Parse((string)a_jsonObj["Runout"]);
    	m_EventLBW = int.Parse((string)a_jsonObj["LBW"]);
    	m_EventCleanBowled = int.Parse((string)a_jsonObj["CleanBowled"]);
    	m_EventBowlingHatrick = int.Parse((string)a_jsonObj["BowlingHatrick"]);
    	m_EventIndividual10Wickets = int.Parse((string)a_jsonObj["Individual10Wickets"]);
    	m_EventMatchWon = int.Parse((string)a_jsonObj["MatchWon"]);
    	m_EventReviewResults = int.Parse((string)a_jsonObj["ReviewResultIs"]);
    }  
}
