/*
 * Tracks in-match experience for the player and keeps a persistent match-to-id map. CEventsDMO
 * stores pairs of match id and sequential id in PlayerPrefs as JSON, together with the last id
 * issued, and hands out a new id the first time a match is seen. CExperiencePointsSystem is a
 * lazily created shared instance. Each AddExpPoints call looks up the point value for a gameplay
 * event in a table loaded from a JSON resource, cuts it to a third when the ongoing World Tour
 * fixture is already completed, adds it to two running totals, and records the event's count and
 * latest points in a batting or bowling dictionary. LoadLevelAndEventPointsData must run before
 * AddExpPoints, because AddExpPoints reads the loaded table directly. The player level comes from
 * the profile's GameXP through the economy tables, not from these totals.
 */
using UnityEngine;
using System.Collections.Generic;



/// <summary>
/// One row for an event summary: its name, how many times it has occurred, and the points from its
/// latest occurrence.
/// </summary>
public class CEventDetailsHolder
{
    public string m_EventName;
    public int m_EventCount;
    public int m_EventPoints;
}


[System.Serializable]
public class CEventsDMO
{
    /// <summary>
    /// The last sequential id handed out. GetId increments it before use, so after a reset the
    /// first id issued is 1.
    /// </summary>
    [SerializeField]
    private int Unq;
    /// <summary>
    /// PlayerPrefs key under which Unq is stored, separate from the JSON list.
    /// </summary>
    private static string PrefUnq = "Pref_EventProgressionUnq";
    // keep count of how many matches we played so that we can generate a unique id
    private const string PrefId = "Pref_EventProgressionDMOData";
    [System.Serializable]
    private class DataPoint
    {
        public int MatchId;
        public int Id;

        /// <summary>
        /// The parameterless constructor gives deserializers a way to create empty instances before
        /// filling in MatchId and Id.
        /// </summary>
        public DataPoint()
        {
            
        }

        public DataPoint(int aMatchid, int aId)
        {
            MatchId = aMatchid;
            Id = aId;
        }
    }
    /// <summary>
    /// Match-to-id pairs, written as JSON under PrefId by Save and read back by Init.
    /// </summary>
    [SerializeField]
    private List<DataPoint> m_lstData = new List<DataPoint>();

    public void Reset()
    {
        // Clearing and then saving also overwrites the stored JSON with an empty list and stores
        // Unq as 0.
        m_lstData.Clear();
        Unq = 0;
        Save();
    }
    public void Save()
    {
        // If serialization throws, the error is logged and the previously stored list stays in
        // PlayerPrefs, but Unq is still written below.
        try
        {
            string jsonStr = JsonFx.Json.JsonWriter.Serialize(m_lstData);
            PlayerPrefs.SetString(PrefId, jsonStr);
        }
        catch (System.Exception e)
        {
            Debug.LogError("Exception:"+e.Message);
        }
        PlayerPrefs.SetInt(PrefUnq, Unq);
    }

    // get the progression id fir a given matchid
    public int GetId(int matchId)
    {
        int id = 0;
        // A match already in the list always returns its stored id, so repeated calls for one
        // match are stable.
        var point = m_lstData.Find( x => x.MatchId == matchId);
        if(point != null)
        {
            id = point.Id;
        }
        else
        {
            // A new match gets the next counter value. With Unq at 4, an unseen match 77 receives
            // id 5, and the pair is saved at once so the id survives a restart.
            Unq++;
            id = Unq;
            m_lstData.Add(new DataPoint(matchId, Unq));
            Save();
        }
        return id;                
    }

    public void Init()
    {
        // load the dataset
        string Data = PlayerPrefs.GetString(PrefId, string.Empty);
        // A missing or empty preference leaves the in-memory list unchanged.
        if(Data.IsNotNullOrEmpty())
        {
            var lstData = LitJson.JsonMapper.ToObject<List<DataPoint>>(Data);
            // A stored but empty list is ignored, which keeps whatever list is already in memory.
            if(lstData != null && lstData.Count > 0)
            {
                m_lstData = lstData;
            }
        }

        // Unq is restored separately with a default of 0, so it continues counting from the last
        // saved value.
        int progressionId = PlayerPrefs.GetInt(PrefUnq, 0);
        Unq = progressionId;
    }
}



public class CExperiencePointsSystem
{

    /// <summary>
    /// Callback type that callers can hand to AddExpPoints.
    /// </summary>
    public delegate void LevelUp();
    /// <summary>
    /// Replaced by AddExpPoints only when a non-null callback is passed; otherwise the earlier one
    /// is kept.
    /// </summary>
    public LevelUp m_IsLevelUp = null;
    /// <summary>
    /// Level captured by SaveLastUpdatedLevel and compared against in PostDMOEventOnLevelUp. It
    /// starts at 0.
    /// </summary>
    public int m_LastUpdatedLevel;
    /// <summary>
    /// Running experience for the current session of events. ResetExperiencePointsSystem clears it
    /// back to zero.
    /// </summary>
    private float m_UserCurrentExperiencePoints = 0;
    public float m_UserPreviousExperiencePoints= 0;
    /// <summary>
    /// Receives the same additions as m_UserCurrentExperiencePoints but is not cleared by
    /// ResetExperiencePointsSystem, so it keeps accumulating across resets.
    /// </summary>
    private float m_UserLevelProgressionPoints = 0;
    private int m_UserPreviousLevel = 0;
    private int m_UserCurrentLevel = 0;
    

    /// <summary>
    /// Selects which of the two summary dictionaries UpdatedDictionaries writes to.
    /// </summary>
    private enum e_EventCatagory
    {
        Batting,
        Bowling,
    }
    /// <summary>
    /// Point values per event. Set by LoadLevelAndEventPointsData and read on every AddExpPoints
    /// call, so it must be loaded first.
    /// </summary>
    public CLevelAndEventPointsData m_ListOfLevelAndEventPoints;

    /// <summary>
    /// Created lazily on the first batting event, so the public getter returns null until then.
    /// </summary>
    private
        Dictionary<e_EventTypes, CEventDetailsHolder> m_BattingEventsDictionary;
    /// <summary>
    /// Created lazily on the first bowling event, so its getter also returns null before that.
    /// </summary>
    private
        Dictionary<e_EventTypes, CEventDetailsHolder> m_BowlingEventsDictionary;

   

    /// <summary>
    /// Divisor applied to every event's points when the current fixture is already completed; an
    /// event worth 300 then adds 100.
    /// </summary>
    private int m_DivideFactor = 3;

    private static CExperiencePointsSystem m_Instance = null;
    /// <summary>
    /// Created on first access and shared for every later access.
    /// </summary>
    public static CExperiencePointsSystem p_ExperiencePointsInstance
    {
        get
        {
            if (m_Instance == null)
            {
                m_Instance = new CExperiencePointsSystem();
            }
            return m_Instance;
        }
    }

    public 
        Dictionary<e_EventTypes, CEventDetailsHolder> GetBattingEventsDictionary
    {
        get
        {
            return m_BattingEventsDictionary;
        }
    }

    public 
        Dictionary<e_EventTypes, CEventDetailsHolder> GetBowlingEventsDictionary
    {
        get
        {
            return m_BowlingEventsDictionary;
        }
    }

    public void LoadLevelAndEventPointsData(string a_fileName)
    {
        // Loads from the Resources folder under the JSONResources/ prefix. A missing asset gives
        // null, which falls into the log branch and leaves any earlier table in place.
        TextAsset textAsset = (TextAsset)Resources.Load("JSONResources/" + a_fileName);

        if (textAsset != null)
        {
            JSON _levelAndEventPointsJSON = new JSON(textAsset.text);
            // Each element of the Content array builds a new table that replaces the previous one,
            // so with several elements the last one is kept.
            foreach (JSON _item in _levelAndEventPointsJSON["Content"])
            {
                m_ListOfLevelAndEventPoints = new CLevelAndEventPointsData(_item);
            }
        }
        else
        {
            DebugUtils.Log("********** JSON file not loaded from resources");
        }
    }

    public void AddExpPoints(e_EventTypes a_eventType, LevelUp a_CallBack = null)
    {
        // In World Tour mode the ongoing fixture decides whether points are reduced. In every
        // other mode a fresh fixture marked not completed is used, so events always earn full
        // points there.
        if (CGameFSM.Instance.CurrentGameMode == CGameFSM.EGameMode.WorldTour)
        {
            m_CurrentFixture = CGameFSM.Instance.CurrentTourData.Tour.OnGoingSeason.OnGoingFixture;
            DebugUtils.Log("*********************-------------------m_CurrentFixture.m_strFixtureName : " + m_CurrentFixture.m_strFixtureName + " : CGameFSM.Instance.CurrentGameMode = " + CGameFSM.Instance.CurrentGameMode);
            DebugUtils.Log("*********************-------------------m_CurrentFixture.m_bCompleted : " + m_CurrentFixture.m_bCompleted);
        }
        else
        {
            m_CurrentFixture = new CFixtures();
            m_CurrentFixture.m_bCompleted = false;
        }
        // A null callback keeps any callback stored by an earlier call.
        if (a_CallBack != null)
        {
            m_IsLevelUp = a_CallBack;
        }
        // Most cases follow the same steps: increment the event's counter, take the full point
        // value or a third of it for a completed fixture, add that amount to both the current and
        // progression totals, and write the count and amount to the event's dictionary. Event
        // types without a case add nothing, but the fixture and callback above have still been
        // updated.
        switch (a_eventType)
        {
            // m_TempPoints is cleared and then set in both branches, so it always holds just this
            // event's award when passed on.
            case e_EventTypes.BattingHatrick:
                m_BattingHatrickCount++;
                m_TempPoints = 0;
                if (m_CurrentFixture.m_bCompleted)
                {
                    m_TempPoints = m_ListOfLevelAndEventPoints.m_EventBattingHatrick / m_DivideFactor;
                    m_UserCurrentExperiencePoints = m_UserCurrentExperiencePoints + m_TempPoints;
                    m_UserLevelProgressionPoints = m_UserLevelProgressionPoints + m_TempPoints;

                }
                else
                {
                    m_TempPoints = m_ListOfLevelAndEventPoints.m_EventBattingHatrick;
                    m_UserCurrentExperiencePoints = m_UserCurrentExperiencePoints + m_TempPoints;
                    m_UserLevelProgressionPoints = m_UserLevelProgressionPoints + m_TempPoints;
                }
                UpdatedDictionaries(e_EventCatagory.Batting, e_EventTypes.BattingHatrick, m_BattingHatrickCount, m_TempPoints);
                break;

            // Bowling hat-tricks keep their own counter, separate from the batting hat-trick
            // counter above.
            case e_EventTypes.Wicket_Hatrick:
                m_BowlingHatrickCount++;
                m_TempPoints = 0;
                if (m_CurrentFixture.m_bCompleted)
                {
                    m_TempPoints = m_ListOfLevelAndEventPoints.m_EventBowlingHatrick / m_DivideFactor;
                    m_UserCurrentExperiencePoints = m_UserCurrentExperiencePoints + m_TempPoints;
                    m_UserLevelProgressionPoints = m_UserLevelProgressionPoints + m_TempPoints;

                }
                else
                {
                    m_TempPoints = m_ListOfLevelAndEventPoints.m_EventBowlingHatrick;
                    m_UserCurrentExperiencePoints = m_UserCurrentExperiencePoints + m_TempPoints;
                    m_UserLevelProgressionPoints = m_UserLevelProgressionPoints + m_TempPoints;
                }

                UpdatedDictionaries(e_EventCatagory.Bowling, e_EventTypes.Wicket_Hatrick, m_BowlingHatrickCount, m_TempPoints);

                break;

            // Catches are filed under the bowling dictionary.
            case e_EventTypes.Catch:
                m_CatchCount++;
                m_TempPoints = 0;
                if (m_CurrentFixture.m_bCompleted)
                {
                    m_TempPoints = m_ListOfLevelAndEventPoints.m_EventCatch / m_DivideFactor;
                    m_UserCurrentExperiencePoints = m_UserCurrentExperiencePoints + m_TempPoints;
                    m_UserLevelProgressionPoints = m_UserLevelProgressionPoints + m_TempPoints;

                }
                else
                {
                    m_TempPoints = m_ListOfLevelAndEventPoints.m_EventCatch;
                    m_UserCurrentExperiencePoints = m_UserCurrentExperiencePoints + m_TempPoints;
                    m_UserLevelProgressionPoints = m_UserLevelProgressionPoints + m_TempPoints;
                }
                UpdatedDictionaries(e_EventCatagory.Bowling, e_EventTypes.Catch, m_CatchCount, m_TempPoints);

                break;

            case e_EventTypes.Clean_Bowled:
                m_CleanBowledCount++;
                // The divided value is computed from the table entry each time, so changing
                // m_DivideFactor changes the reduction for every event.
                m_TempPoints = 0;
                if (m_CurrentFixture.m_bCompleted)
                {
                    m_TempPoints = m_ListOfLevelAndEventPoints.m_EventCleanBowled / m_DivideFactor;
                    m_UserCurrentExperiencePoints = m_UserCurrentExperiencePoints + m_TempPoints;
                    m_UserLevelProgressionPoints = m_UserLevelProgressionPoints + m_TempPoints;

                }
                else
                {
                    m_TempPoints = m_ListOfLevelAndEventPoints.m_EventCleanBowled;
                    m_UserCurrentExperiencePoints = m_UserCurrentExperiencePoints + m_TempPoints;
                    m_UserLevelProgressionPoints = m_UserLevelProgressionPoints + m_TempPoints;
                }

                UpdatedDictionaries(e_EventCatagory.Bowling, e_EventTypes.Clean_Bowled, m_CleanBowledCount, m_TempPoints);
                break;

            case e_EventTypes.Dot_Ball:
                m_DotBowlCount++;
                m_TempPoints = 0;
                if (m_CurrentFixture.m_bCompleted)
                {
                    m_TempPoints = m_ListOfLevelAndEventPoints.m_EventDotBowl / m_DivideFactor;
                    m_UserCurrentExperiencePoints = m_UserCurrentExperiencePoints + m_TempPoints;
                    m_UserLevelProgressionPoints = m_UserLevelProgressionPoints + m_TempPoints;

                }
                else
                {
                    m_TempPoints = m_ListOfLevelAndEventPoints.m_EventDotBowl;
                    m_UserCurrentExperiencePoints = m_UserCurrentExperiencePoints + m_TempPoints;
                    m_UserLevelProgressionPoints = m_UserLevelProgressionPoints + m_TempPoints;
                }

                UpdatedDictionaries(e_EventCatagory.Bowling, e_EventTypes.Dot_Ball, m_DotBowlCount, m_TempPoints);
                break;

            case e_EventTypes.Four_Boundary:
                // Dictionary entries record the latest single award, not a total. Three fours at
                // 10 points each leave count 3 and points 10.
                m_FourBoundaryCount++;
                m_TempPoints = 0;
                if (m_CurrentFixture.m_bCompleted)
                {
                    m_TempPoints = m_ListOfLevelAndEventPoints.m_EventFourBoundary / m_DivideFactor;
                    m_UserCurrentExperiencePoints = m_UserCurrentExperiencePoints + m_TempPoints;
                    m_UserLevelProgressionPoints = m_UserLevelProgressionPoints + m_TempPoints;

                }
                else
                {
                    m_TempPoints = m_ListOfLevelAndEventPoints.m_EventFourBoundary;
                    m_UserCurrentExperiencePoints = m_UserCurrentExperiencePoints + m_TempPoints;
                    m_UserLevelProgressionPoints = m_UserLevelProgressionPoints + m_TempPoints;
                }


                UpdatedDictionaries(e_EventCatagory.Batting, e_EventTypes.Four_Boundary, m_FourBoundaryCount, m_TempPoints);

                break;

            // A half-century and a century are counted independently; each has its own counter and
            // table entry.
            case e_EventTypes.Half_Century:
                m_Individual50RunsCount++;
                m_TempPoints = 0;
                if (m_CurrentFixture.m_bCompleted)
                {
                    m_TempPoints = m_ListOfLevelAndEventPoints.m_EventIndividual50Runs / m_DivideFactor;
                    m_UserCurrentExperiencePoints = m_UserCurrentExperiencePoints + m_TempPoints;
                    m_UserLevelProgressionPoints = m_UserLevelProgressionPoints + m_TempPoints;

                }
                else
                {
                    m_TempPoints = m_ListOfLevelAndEventPoints.m_EventIndividual50Runs;
                    m_UserCurrentExperiencePoints = m_UserCurrentExperiencePoints + m_TempPoints;
                    m_UserLevelProgressionPoints = m_UserLevelProgressionPoints + m_TempPoints;
                }

                UpdatedDictionaries(e_EventCatagory.Batting, e_EventTypes.Half_Century, m_Individual50RunsCount, m_TempPoints);
                break;

            case e_EventTypes.Century:
                m_Individual100RunsCount++;
                m_TempPoints = 0;
                if (m_CurrentFixture.m_bCompleted)
                {
                    m_TempPoints = m_ListOfLevelAndEventPoints.m_EventIndividual100Runs / m_DivideFactor;
                    m_UserCurrentExperiencePoints = m_UserCurrentExperiencePoints + m_TempPoints;
                    m_UserLevelProgressionPoints = m_UserLevelProgressionPoints + m_TempPoints;

                }
                else
                {
                    m_TempPoints = m_ListOfLevelAndEventPoints.m_EventIndividual100Runs;
                    m_UserCurrentExperiencePoints = m_UserCurrentExperiencePoints + m_TempPoints;
                    m_UserLevelProgressionPoints = m_UserLevelProgressionPoints + m_TempPoints;
                }

                UpdatedDictionaries(e_EventCatagory.Batting, e_EventTypes.Century, m_Individual100RunsCount, m_TempPoints);
                break;

            // Points are added once per call, so a caller that reports this event twice awards it
            // twice.
            case e_EventTypes.Individual_10_Wickets:
                m_Individual10WicketsCount++;
                m_TempPoints = 0;
                if (m_CurrentFixture.m_bCompleted)
                {
                    m_TempPoints = m_ListOfLevelAndEventPoints.m_EventIndividual10Wickets / m_DivideFactor;
                    m_UserCurrentExperiencePoints = m_UserCurrentExperiencePoints + m_TempPoints;
                    m_UserLevelProgressionPoints = m_UserLevelProgressionPoints + m_TempPoints;

                }
                else
                {
                    m_TempPoints = m_ListOfLevelAndEventPoints.m_EventIndividual10Wickets;
                    m_UserCurrentExperiencePoints = m_UserCurrentExperiencePoints + m_TempPoints;
                    m_UserLevelProgressionPoints = m_UserLevelProgressionPoints + m_TempPoints;
                }
                UpdatedDictionaries(e_EventCatagory.Bowling, e_EventTypes.Individual_10_Wickets, m_Individual10WicketsCount, m_TempPoints);
                break;

            case e_EventTypes.LBW:
                m_LBWCount++;
                m_TempPoints = 0;
                if (m_CurrentFixture.m_bCompleted)
                {
                    m_TempPoints = m_ListOfLevelAndEventPoints.m_EventLBW / m_DivideFactor;
                    m_UserCurrentExperiencePoints = m_UserCurrentExperiencePoints + m_TempPoints;
                    m_UserLevelProgressionPoints = m_UserLevelProgressionPoints + m_TempPoints;

                }
                else
                {
                    m_TempPoints = m_ListOfLevelAndEventPoints.m_EventLBW;
                    m_UserCurrentExperiencePoints = m_UserCurrentExperiencePoints + m_TempPoints;
                    m_UserLevelProgressionPoints = m_UserLevelProgressionPoints + m_TempPoints;
                }

                UpdatedDictionaries(e_EventCatagory.Bowling, e_EventTypes.LBW, m_LBWCount, m_TempPoints);
                break;

            // Maidens reported here are counted separately from the maiden totals computed by
            // ExperienceCalculatorEvents.
            case e_EventTypes.Maiden_Over:
                m_MaidenOverCount++;
                m_TempPoints = 0;
                if (m_CurrentFixture.m_bCompleted)
                {
                    m_TempPoints = m_ListOfLevelAndEventPoints.m_EventMaidenOver / m_DivideFactor;
                    m_UserCurrentExperiencePoints = m_UserCurrentExperiencePoints + m_TempPoints;
                    m_UserLevelProgressionPoints = m_UserLevelProgressionPoints + m_TempPoints;

                }
                else
                {
                    m_TempPoints = m_ListOfLevelAndEventPoints.m_EventMaidenOver;
                    m_UserCurrentExperiencePoints = m_UserCurrentExperiencePoints + m_TempPoints;
                    m_UserLevelProgressionPoints = m_UserLevelProgressionPoints + m_TempPoints;
                }

                UpdatedDictionaries(e_EventCatagory.Bowling, e_EventTypes.Maiden_Over, m_MaidenOverCount, m_TempPoints);
                break;

            // A won match is filed under the batting dictionary.
            case e_EventTypes.Match_Won:
                m_MatchWonCount++;
                m_TempPoints = 0;
                if (m_CurrentFixture.m_bCompleted)
                {
                    m_TempPoints = m_ListOfLevelAndEventPoints.m_EventMatchWon / m_DivideFactor;
                    m_UserCurrentExperiencePoints = m_UserCurrentExperiencePoints + m_TempPoints;
                    m_UserLevelProgressionPoints = m_UserLevelProgressionPoints + m_TempPoints;

                }
                else
                {
                    m_TempPoints = m_ListOfLevelAndEventPoints.m_EventMatchWon;
                    m_UserCurrentExperiencePoints = m_UserCurrentExperiencePoints + m_TempPoints;
                    m_UserLevelProgressionPoints = m_UserLevelProgressionPoints + m_TempPoints;
                }


                UpdatedDictionaries(e_EventCatagory.Batting, e_EventTypes.Match_Won, m_MatchWonCount, m_TempPoints);
                break;

            // This event adds to both totals only; it increments no counter and writes no
            // dictionary entry.
            case e_EventTypes.Review_Result_Is:
                m_TempPoints = 0;
                if (m_CurrentFixture.m_bCompleted)
                {
                    m_TempPoints = m_ListOfLevelAndEventPoints.m_EventReviewResults / m_DivideFactor;
                    m_UserCurrentExperiencePoints = m_UserCurrentExperiencePoints + m_TempPoints;
                    m_UserLevelProgressionPoints = m_UserLevelProgressionPoints + m_TempPoints;

                }
                else
                {
                    m_TempPoints = m_ListOfLevelAndEventPoints.m_EventReviewResults;
                    m_UserCurrentExperiencePoints = m_UserCurrentExperiencePoints + m_TempPoints;
                    m_UserLevelProgressionPoints = m_UserLevelProgressionPoints + m_TempPoints;
                }

                break;

            // Run-outs are filed under the bowling dictionary.
            case e_EventTypes.Runout:
                m_RunoutCount++;
                m_TempPoints = 0;
                if (m_CurrentFixture.m_bCompleted)
                {
                    m_TempPoints = m_ListOfLevelAndEventPoints.m_EventRunout / m_DivideFactor;
                    m_UserCurrentExperiencePoints = m_UserCurrentExperiencePoints + m_TempPoints;
                    m_UserLevelProgressionPoints = m_UserLevelProgressionPoints + m_TempPoints;

                }
                else
                {
                    m_TempPoints = m_ListOfLevelAndEventPoints.m_EventRunout;
                    m_UserCurrentExperiencePoints = m_UserCurrentExperiencePoints + m_TempPoints;
                    m_UserLevelProgressionPoints = m_UserLevelProgressionPoints + m_TempPoints;
                }

                UpdatedDictionaries(e_EventCatagory.Bowling, e_EventTypes.Runout, m_RunoutCount, m_TempPoints);
                break;

            // The fifty- and hundred-run partnership events keep separate counters and table
            // values.
            case e_EventTypes.Partnership_50_Runs:
                m_Runs50PartnershipCount++;
                m_TempPoints = 0;
                if (m_CurrentFixture.m_bCompleted)
                {
                    m_TempPoints = m_ListOfLevelAndEventPoints.m_EventRuns50PartnerShip / m_DivideFactor;
                    m_UserCurrentExperiencePoints = m_UserCurrentExperiencePoints + m_TempPoints;
                    m_UserLevelProgressionPoints = m_UserLevelProgressionPoints + m_TempPoints;

                }
                else
                {
                    m_TempPoints = m_ListOfLevelAndEventPoints.m_EventRuns50PartnerShip;
                    m_UserCurrentExperiencePoints = m_UserCurrentExperiencePoints + m_TempPoints;
                    m_UserLevelProgressionPoints = m_UserLevelProgressionPoints + m_TempPoints;
                }

                UpdatedDictionaries(e_EventCatagory.Batting, e_EventTypes.Partnership_50_Runs, m_Runs50PartnershipCount, m_TempPoints);
                break;

            case e_EventTypes.Partnership_100_Runs:
                m_Runs100PartnershipCount++;
                m_TempPoints = 0;
                if (m_CurrentFixture.m_bCompleted)
                {
                    m_TempPoints = m_ListOfLevelAndEventPoints.m_EventRuns100PartnerShip / m_DivideFactor;
                    m_UserCurrentExperiencePoints = m_UserCurrentExperiencePoints + m_TempPoints;
                    m_UserLevelProgressionPoints = m_UserLevelProgressionPoints + m_TempPoints;

                }
                else
                {
                    m_TempPoints = m_ListOfLevelAndEventPoints.m_EventRuns100PartnerShip;
                    m_UserCurrentExperiencePoints = m_UserCurrentExperiencePoints + m_TempPoints;
                    m_UserLevelProgressionPoints = m_UserLevelProgressionPoints + m_TempPoints;
                }
                UpdatedDictionaries(e_EventCatagory.Batting, e_EventTypes.Partnership_100_Runs, m_Runs100PartnershipCount, m_TempPoints);
                break;

            // Singles award points per call, so their running total grows with every single
            // reported.
            case e_EventTypes.Single:
                m_SingleCount++;

                m_TempPoints = 0;

                if (m_CurrentFixture.m_bCompleted)
                {
                    m_TempPoints = m_ListOfLevelAndEventPoints.m_EventSingle / m_DivideFactor;
                    m_UserCurrentExperiencePoints = m_UserCurrentExperiencePoints + m_TempPoints;
                    m_UserLevelProgressionPoints = m_UserLevelProgressionPoints + m_TempPoints;

                }
                else
                {
                    m_TempPoints = m_ListOfLevelAndEventPoints.m_EventSingle;
                    m_UserCurrentExperiencePoints = m_UserCurrentExperiencePoints + m_TempPoints;
                    m_UserLevelProgressionPoints = m_UserLevelProgressionPoints + m_TempPoints;
                }

                UpdatedDictionaries(e_EventCatagory.Batting, e_EventTypes.Single, m_SingleCount, m_TempPoints);
                break;

            // Six boundaries follow the same full-or-divided rule as fours, using their own table
            // entry.
            case e_EventTypes.Six_Boundary:
                m_SixBoundaryCount++;
                m_TempPoints = 0;
                if (m_CurrentFixture.m_bCompleted)
                {
                    m_TempPoints = m_ListOfLevelAndEventPoints.m_EventSixBoundary / m_DivideFactor;
                    m_UserCurrentExperiencePoints = m_UserCurrentExperiencePoints + m_TempPoints;
                    m_UserLevelProgressionPoints = m_UserLevelProgressionPoints + m_TempPoints;

                }
                else
                {
                    m_TempPoints = m_ListOfLevelAndEventPoints.m_EventSixBoundary;
                    m_UserCurrentExperiencePoints = m_UserCurrentExperiencePoints + m_TempPoints;
                    m_UserLevelProgressionPoints = m_UserLevelProgressionPoints + m_TempPoints;
                }


                UpdatedDictionaries(e_EventCatagory.Batting, e_EventTypes.Six_Boundary, m_SixBoundaryCount, m_TempPoints);
                break;
        }
    }

    public int GetUserExperiencePoints()
    {
        // The cast drops any fractional part, so 33.7 becomes 33.
        return (int)m_UserCurrentExperiencePoints;
    }

    public int GetUserLevelProgressionPoints()
    {
        // Truncated the same way as the current points; this total is not cleared on reset.
        return (int)m_UserLevelProgressionPoints;
    }

    public int GetUserCurrentLevel()
    {
        // Derived from the profile's GameXP through the economy table, independent of the points
        // accumulated in this class.
        return (int)Singleton<CMasterTables>.Instance.EconomyValuesInstance.GetPlayerLevel(CUserProfileRC.Instance.RCProfileData.GameXP);
    }

    public void SaveLastUpdatedLevel()
    {
        // Capturing the level here sets the baseline that PostDMOEventOnLevelUp compares against.
        m_LastUpdatedLevel = GetUserCurrentLevel();
    }

    public void PostDMOEventOnLevelUp()
    {
        // Until SaveLastUpdatedLevel has been called the baseline is 0, so any level above 0
        // triggers a post. Saving straight after posting ensures each rise is posted once.
        if (GetUserCurrentLevel() > m_LastUpdatedLevel)
        {
            Singleton<IXVANIAEventPost>.Instance.PostPlayerInfo();
            SaveLastUpdatedLevel();
        }
    }

    /// <summary>
    /// Builds a new holder on each call and stores it under the event type, replacing any earlier
    /// entry. The float count and points are truncated to int.
    /// </summary>
    void UpdatedDictionaries(e_EventCatagory a_EventCatagory, e_EventTypes a_EventType, float a_EventCount, float a_EventPoints)
    {
        CEventDetailsHolder l_EventDetailsHolder = new CEventDetailsHolder();
        switch (a_EventCatagory)
        {
            case e_EventCatagory.Batting:
                // The dictionary is created on demand here, which is why it can be null before the
                // first batting event.
                if(m_BattingEventsDictionary == null)
                {
                    m_BattingEventsDictionary = new Dictionary<e_EventTypes, CEventDetailsHolder>();
                }
                l_EventDetailsHolder.m_EventName = a_EventType.ToString();
                l_EventDetailsHolder.m_EventCount = (int)a_EventCount;
                l_EventDetailsHolder.m_EventPoints = (int)a_EventPoints;
                if (!m_BattingEventsDictionary.ContainsKey(a_EventType))
                {
                    m_BattingEventsDictionary.Add(a_EventType, l_EventDetailsHolder);
                }
                else
                {
                    m_BattingEventsDictionary[a_EventType] = l_EventDetailsHolder;
                }
                break;
            case e_EventCatagory.Bowling:
                // The bowling dictionary is created on demand in the same way.
                if (m_BowlingEventsDictionary == null)
                {
                    m_BowlingEventsDictionary = new Dictionary<e_EventTypes, CEventDetailsHolder>();
                }
                l_EventDetailsHolder.m_EventName = a_EventType.ToString();
                l_EventDetailsHolder.m_EventCount = (int)a_EventCount;
                l_EventDetailsHolder.m_EventPoints = (int)a_EventPoints;
                if (!m_BowlingEventsDictionary.ContainsKey(a_EventType))
                {
                    m_BowlingEventsDictionary.Add(a_EventType, l_EventDetailsHolder);
                }
                else
                {
                    m_BowlingEventsDictionary[a_EventType] = l_EventDetailsHolder;
                }
                break;
        }
    }


    /// <summary>
    /// Clears both dictionaries, every event counter and the current points. The progression
    /// points, the last level, the stored callback and the loaded point table are all kept.
    /// </summary>
    public void ResetExperiencePointsSystem() 
    {
        if (m_BattingEventsDictionary != null)
        {
            m_BattingEventsDictionary.Clear();
        }
        if (m_BowlingEventsDictionary != null)
        {
            m_BowlingEventsDictionary.Clear();
        }
        m_SingleCount = 0;
        m_FourBoundaryCount = 0;
        m_SixBoundaryCount = 0;
        m_BattingHatrickCount = 0;
        m_Runs50PartnershipCount = 0;
        m_Runs100PartnershipCount = 0;
        m_Individual50RunsCount = 0;
        m_Individual100RunsCount = 0;
        m_DotBowlCount = 0;
        m_MaidenOverCount = 0;
        m_CatchCount = 0;
        m_RunoutCount = 0;
        m_LBWCount = 0;
        m_CleanBowledCount = 0;
        m_BowlingHatrickCount = 0;
        m_Individual10WicketsCount = 0;
        m_MatchWonCount = 0;
        m_ReviewResultIsCount = 0;
        m_UserCurrentExperiencePoints = 0;
    }
    /// <summary>
    /// Per-event occurrence counters, stored as floats and cast to int when written into a summary
    /// row.
    /// </summary>
    private float m_SingleCount = 0;
    private float m_FourBoundaryCount = 0;
    private float m_SixBoundaryCount = 0;
    private float m_BattingHatrickCount = 0;
    private float m_Runs50PartnershipCount = 0;
    private float m_Runs100PartnershipCount = 0;
    private float m_Individual50RunsCount = 0;
    private float m_Individual100RunsCount = 0;
    private float m_DotBowlCount = 0;
    private float m_MaidenOverCount = 0;
    private float m_CatchCount = 0;
    private float m_RunoutCount = 0;
    private float m_LBWCount = 0;
    private float m_CleanBowledCount = 0;
    private float m_BowlingHatrickCount = 0;
    private float m_Individual10WicketsCount = 0;
    private float m_MatchWonCount = 0;
    private float m_ReviewResultIsCount = 0;
    /// <summary>
    /// Reassigned on every AddExpPoints call, so it reflects the mode and fixture at the time of
    /// the latest event.
    /// </summary>
    private CFixtures m_CurrentFixture;
    /// <summary>
    /// Holds the award of the most recent AddExpPoints case and is passed to UpdatedDictionaries.
    /// </summary>
    private float m_TempPoints = 0;
}
