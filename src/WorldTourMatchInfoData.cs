/*
 * Holds the world-tour match list that is loaded as a master data set through MasterBase. LoadData
 * passes the WorldTourMatchInfoDataVersion from VersionData and ConstructorMethod_JSON to the
 * shared base loader. LoadFromServer and LoadDataCallBack handle the server route, and the JSON
 * constructor turns each entry of the "Matches" array into a WorldTourInfo. PostLoadData reports
 * completion to CGameFSM, and the two lookups return the first match by match id or country id.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

using System.Linq;

[Serializable]
public class WorldTourMatchInfoData : MasterBase
{
    // Private Members
    List<WorldTourInfo> m_Matches;

    // Static Members
    [NonSerialized]
    static WorldTourMatchInfoData m_objWorldTourMatchInfoData = null;

    #region Constructors
    public WorldTourMatchInfoData()
    {
        m_masterType = EMasterType.WorldTourMatchInfoData;

        // The default instance has version 1 and no match list; only the JSON constructor creates
        // m_Matches.
        m_iVersion = 1;
    }

    public WorldTourMatchInfoData(JSON a_objJSON)
    {
        m_masterType = EMasterType.WorldTourMatchInfoData;

        // Each match field is parsed with int.Parse, so a non-numeric value throws and no partial
        // list is kept.
        m_iVersion = int.Parse(a_objJSON["ver"]);
        JSON jsonMatches = a_objJSON["Matches"];
        m_Matches = new List<WorldTourInfo>();
        for (int i = 0; i < jsonMatches.Count; i++)
        {
            WorldTourInfo wInfo = new WorldTourInfo();
            wInfo.m_CountryName = jsonMatches[i]["country_name"];
            wInfo.m_CountryId = int.Parse(jsonMatches[i]["country_id"]);
            wInfo.m_MatchId = int.Parse(jsonMatches[i]["match_id"]);
            wInfo.m_Overs = int.Parse(jsonMatches[i]["overs"]);
            wInfo.m_MatchDifficulty = int.Parse(jsonMatches[i]["match_difficulty"]);
            wInfo.m_NumberOfPlayerRequire = int.Parse(jsonMatches[i]["number_of_player_required"]);
            m_Matches.Add(wInfo);
        }
    }
    #endregion

    #region Properties
    /// <summary>
    /// Resource name that the base loader uses for this data set.
    /// </summary>
    protected override string ResourceName
    {
        get { return "worldTourMatchInfo"; }
    }
    //List of Custom Fields added must be maintained here
    public List<WorldTourInfo> Matches { get { return m_Matches; } }
    #endregion


    #region Loader Methods

    //Used to force the data structure to derived object and not the base class
    public WorldTourMatchInfoData ConstructorMethod_JSON(JSON a_objJSON)
    {
        // Passed as a delegate so the shared Load code builds this derived type from JSON, not the
        // base type.
        return new WorldTourMatchInfoData(a_objJSON);
    }

    //To Be Used only for discoverability
    public static WorldTourMatchInfoData Instance
    {
        get
        {
            if (m_objWorldTourMatchInfoData == null)
            {
                m_objWorldTourMatchInfoData = new WorldTourMatchInfoData();
            }
            return m_objWorldTourMatchInfoData;
        }
    }

    protected override void LoadFromServer()
    {
        // The request is keyed with the world-tour version key from StorageManager.
        Singleton<StorageManager>.Instance.LoadStorageDataFor(NetworkCall.LoadWorldTourMatchInfoData,StorageManager.KEY_WORLDTOURMATCHINFODATA_VERSION);
        return;
    }

    public override void LoadData()
    {
        // Convert to use our common code
        Load<WorldTourMatchInfoData>(ref m_objWorldTourMatchInfoData, VersionData.Instance.WorldTourMatchInfoDataVersion, ConstructorMethod_JSON);
    }

    public override void LoadDataCallBack(string a_strData)
    {
        // Convert to use our common code
        LoadCallBack<WorldTourMatchInfoData>(a_strData, ref m_objWorldTourMatchInfoData, ConstructorMethod_JSON);
    }

    protected override void PostLoadData()
    {
        // Tells the FSM this master type has finished loading.
        CGameFSM.Instance.LoadMaster_PostLoad(m_masterType);
    }
    #endregion
    #region Team Info
    /// <summary>
    ///  Gets the Match Details By Match Id
    /// </summary>
    /// <param name="matchId"></param>
    /// <returns></returns>
    public WorldTourInfo GetOverAndDiffByMatchId(int matchId)
    {
        // Returns the first entry with this match id in JSON order, or null when none match;
        // m_Matches must come from the JSON constructor, because LINQ throws on a null source.
        return m_Matches.FirstOrDefault(aTeam => aTeam.m_MatchId == matchId);

    }
    /// <summary>
    /// Gets the Team Details By Country Id
    /// </summary>
    /// <param name="countryId"></param>
    /// <returns></returns>
    public WorldTourInfo GetNumbetOfPlayerRequireByCountryId(int countryId)
    {
        // With several matches for one country, the first one in JSON order is returned; an
        // unknown id gives null.
        return m_Matches.FirstOrDefault(aTeam => aTeam.m_CountryId == countryId);
    }
    #endregion
}

/// <summary>
/// One world-tour match entry; the field values come from the JSON keys of the same meaning.
/// </summary>
[Serializable]
public class WorldTourInfo
{
    public string m_CountryName;
    public int m_MatchId;
    public int m_Overs;
    public int m_MatchDifficulty;
    public int m_CountryId;
    public int m_NumberOfPlayerRequire;
    public WorldTourInfo()
    {

    }
}
