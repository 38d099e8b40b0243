using UnityEngine;

using System;

/// <summary>
/// Master table holding remote settings. Parsing it writes reward and leaderboard values directly
/// into static CGameSettings fields.
/// </summary>
[System.Serializable]
/*! \ingroup MasterData
 * File containing Config information received from storage.
 */
public class ConfigData : MasterBase 
{
    #region Variables

    [NonSerialized]
    static ConfigData        m_objConfig;                 /*! The config instance. */

    bool                     m_SOTDVisible;               /*!< The SOTDVisible flag. */

    protected MasterBase.EMasterType      m_masterType = MasterBase.EMasterType.Config;       /*!< The m_master type. */

    #endregion

    /*! 
     \internal Default constructor.
     * Called when:
     \li No data in storage.
     \li First time call to the object.
    \endinternal */
    public ConfigData()
    {
        m_masterType = MasterBase.EMasterType.Config;
        // A version of -1 marks an instance that was never loaded from data.
        m_iVersion = -1;
    }

    /*! 
     \internal JSON constructor.
     * Called when:
     \li Data is there in storage (local or network).
    \endinternal */
    public ConfigData(JSON a_objJSON)
    {
        m_masterType = MasterBase.EMasterType.Config;

        // Offline, nothing is parsed. SOTDVisible stays false and CGameSettings keeps its previous
        // values.
        if (Singleton<NetworkManager>.Instance.IsOnline)
        {
            m_SOTDVisible = bool.Parse(a_objJSON["sotd_visible"]);
            // Any missing or non-integer key throws in int.Parse, partway through. The settings
            // already assigned keep their new values.
            CGameSettings.REWARD_PRICE_WINNER = int.Parse(a_objJSON["multiplayer_rewards"]["winner"]);
            CGameSettings.REWARD_PRICE_RUNNER_UP = int.Parse(a_objJSON["multiplayer_rewards"]["runner_up"]);
            CGameSettings.REWARD_PRICE_3_TO_10 = int.Parse(a_objJSON["multiplayer_rewards"]["3_to_10"]);
            CGameSettings.REWARD_PRICE_TOP_20_PERCENT = int.Parse(a_objJSON["multiplayer_rewards"]["top_20_percent"]);
            CGameSettings.REWARD_PRICE_TOP_50_PERCENT = int.Parse(a_objJSON["multiplayer_rewards"]["top_50_percent"]);
            CGameSettings.MultiplayerInitialScore = int.Parse(a_objJSON["multiplayer_rewards"]["multiplayer_initial_score"]);
            CGameSettings.LeaderboardMaxRecordToShow = int.Parse(a_objJSON["multiplayer_rewards"]["leaderboard_max_record_show"]);
            CGameSettings.LeaderboardChallangersMaxRecordToShow = int.Parse(a_objJSON["multiplayer_rewards"]["leaderboard_challanger_max_record_show"]);
            CGameSettings.TIME_TO_NOT_ACCESS_LEAGUE = int.Parse(a_objJSON["multiplayer_rewards"]["time_to_not_access_league"]);
        }
    }
    #region Functions
    protected override string ResourceName
    { get { return "Config"; } }

    public bool SOTDVisible { get { return m_SOTDVisible; } }

    /*! \internal Forward delegate method for conversion 
     *  Initializes JSON data object. 
      Called when:
     \li Data is there in storage (local or network).
    \endinternal */
    public ConfigData ConstructorMethod_JSON(JSON a_objJSON)
    {
        return new ConfigData(a_objJSON);
    }
    /*! \internal \property Property for publicly accesing instance of singleton. \endinternal */
    public static ConfigData Instance
    {
        get
        {
            if (m_objConfig == null)
            {
                m_objConfig = new ConfigData();
            }
            return m_objConfig;
        }
    }

    /*! \internal Forward delegate method for loading from server. */
    protected override void LoadFromServer()
    {
        Singleton<StorageManager>.Instance.LoadDataFromConfig(NetworkCall.LoadConfig, StorageManager.KEY_CONFIG_VERSION);
    }
    /*! \internal Forward delegate method data loading. */
    public override void LoadData()
    {
        base.m_masterType = m_masterType;
        Load<ConfigData>(ref m_objConfig, VersionData.Instance.ConfigVersion, ConstructorMethod_JSON);
    }

    /*! \internal Forward delegate method data loading. */
    public override void LoadDataCallBack(string a_strData)
    {
        base.m_masterType = m_masterType;
        LoadCallBack<ConfigData>(a_strData, ref m_objConfig, ConstructorMethod_JSON);
    }
    /*! \internal Forward delegate method for data loading. */
    /*! \endinternal */
    protected override void PostLoadData()
    {
        CGameFSM.Instance.LoadMaster_PostLoad(m_masterType);
    }
    #endregion
}
