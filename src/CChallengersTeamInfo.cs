/*
 * Loads and holds one opponent's playing team for the multiplayer challenge flow. LoadPlayersData
 * stores the opponent ID and asks the storage manager to fetch that user's team. The reply reaches
 * LoadDataCallBack, which passes the static shared instance by reference to the base LoadCallBack,
 * together with a factory that builds a new object from JSON. The JSON constructor fills a
 * PlayerTeamInfo with the name, the level and parallel card and tier lists. setNextState then uses
 * challenge availability and the user's Dust to either pay and start the challenge or show a
 * popup.
 */
using System;
using UnityEngine;
using JsonFx.Json;
using LitJson;

[Serializable]
public class CChallengersTeamInfo : MasterBase
{
    /// <summary>
    /// Set only by LoadPlayersData. LoadFromServer and PostLoadData both read it, so it must be set
    /// before a load starts.
    /// </summary>
    private string opponentID;
    [System.NonSerialized]
    private static CChallengersTeamInfo m_objCCChallangersPlayingTeam = null;

    protected MasterBase.EMasterType m_masterType = MasterBase.EMasterType.ChallengersPlayingTeam;
    private PlayerTeamInfo teamInfo = new PlayerTeamInfo();

    public CChallengersTeamInfo()
    {
        m_masterType = MasterBase.EMasterType.ChallengersPlayingTeam;
        m_iVersion = -1;
    }

    public CChallengersTeamInfo(JSON a_objJSON)
    {
        teamInfo = null;
        teamInfo = new PlayerTeamInfo();
        teamInfo.M_CardID.Clear();
        teamInfo.Tier.Clear();


        // XP_Level is parsed outside the try block, so a missing or non-numeric level throws out
        // of the constructor instead of being logged.
        teamInfo.UserName = (String)a_objJSON["userName"];
        teamInfo.XpLevel = int.Parse((string)a_objJSON["XP_Level"]);
        JSON teamList = a_objJSON["cardInfo"];
        try
        {
            for (int index = 0; index < teamList.Count; index++)
            {
                JSON PlayerInfoObj = teamList[index];
                // Both values are parsed before either Add, so a bad entry stops the loop with
                // M_CardID and Tier still the same length. Entries read before it are kept, and
                // the error is only logged.
                int cardID = int.Parse(PlayerInfoObj["playerID"].Value.ToString());
                int tier = int.Parse(PlayerInfoObj["tier"].Value.ToString());
                teamInfo.M_CardID.Add(cardID);
                teamInfo.Tier.Add(tier);
            }

        }
        catch (System.Exception ex)
        {
            UnityEngine.Debug.Log("log " + ex);
        }
    }

    public string OpponentID
    {
        get { return opponentID; }
    }
    public PlayerTeamInfo TeamInfo
    {
        get { return teamInfo; }
    }
    protected override string ResourceName
    {
        get { return "ChallengersPlayingTeam"; }
    }

    public CChallengersTeamInfo ConstructorMethod_JSON(JSON a_objJSON)
    {
        return new CChallengersTeamInfo(a_objJSON);
    }

    public static CChallengersTeamInfo Instance
    {
        get
        {
            if (m_objCCChallangersPlayingTeam == null)
            {
                m_objCCChallangersPlayingTeam = new CChallengersTeamInfo();
            }
            return m_objCCChallangersPlayingTeam;
        }
    }

    protected override void LoadFromServer()
    {
        Singleton<StorageManager>.Instance.LoadTeamInfobyUserID(NetworkCall.ChallengersTeamInfo, opponentID);
    }

    public override void LoadDataCallBack(String a_strData)
    {
        base.m_masterType = m_masterType;
        LoadCallBack<CChallengersTeamInfo>(a_strData, ref m_objCCChallangersPlayingTeam,
                                   CChallengersTeamInfo => ConstructorMethod_JSON(CChallengersTeamInfo));
    }

    public override void LoadData()
    {
    }

    public void LoadPlayersData(String _userID)
    {
        // Order matters: LoadFromServer sends opponentID, so it has to be stored first.
        opponentID = _userID;
        LoadFromServer();
    }

    public void setNextState()
    {
        if (CMultiplayerPage.CanChallangeToPlayer)
        {
            // A fee equal to the Dust balance still proceeds; a fee of 100 with 100 Dust pays and
            // starts the challenge.
            if (CMultiplayerPage.Instance.MatchFee <= Singleton<CUserInventory>.Instance.UserProfile.Dust)
            {
                CMultiplayerPage.Instance.OnClickPayBack(teamInfo.UserName,teamInfo.CurrentLeaderboardScore);
            }
            else
            {
                CMultiplayerPage.Instance.ShowBuySilverPopup();
            }
        }
        else
        {
            CMultiplayerPage.Instance.ShowChallangeClosePopup();
        }

    }

    protected override void PostLoadData()
    {
        MBSingleton<CMultiplayerLeaderboard>.Instance.getChallengersScore(opponentID);      
    }

}
