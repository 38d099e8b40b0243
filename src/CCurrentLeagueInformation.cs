/*
 * Works out which multiplayer league is live from server data and tracks which finished league
 * still owes the player a reward. LoadData or LoadFromServer fetches the league list. The callback
 * then replaces the static shared instance through the base LoadCallBack, using the JSON
 * constructor. That constructor picks the running league, or, if none is running, the earliest
 * upcoming start. PostLoadData starts the multiplayer leaderboard when online and tells the game
 * state machine this master has loaded. The static previous-leaderboard name is persisted
 * base64-encoded in PlayerPrefs. AssignReward, checkForRewardedLeague and ReAssignLeguePrefeb
 * compare it with the running league and the global league flags.
 */
using System;
using UnityEngine;
using JsonFx.Json;

[Serializable]
public class CCurrentLeagueInformation : MasterBase
{
    /// <summary>
    /// Static, so every instance shares it, including the one that replaces the singleton after
    /// loading. It names the league last recorded for reward, or the NoLeague default.
    /// </summary>
    private static string m_previousLeaderboard;
    private String m_endTime;
    private String m_leagueLeaderboard;
    private bool isShowTimer;
    public  static string m_previousLeaderboardDeafuleValue = "NoLeague";
    /// <summary>
    /// Seconds since the Unix epoch of the next league start. It stays 0 while a league is running,
    /// when no future league exists, or when the object is built offline.
    /// </summary>
    private long nextLeagueTimeSpan = 0;
    private string nextLeagueTime = string.Empty;
    private string previousLeagueEndTime = string.Empty;
    private string mTournamentID;
    
    

    [System.NonSerialized]
    private static CCurrentLeagueInformation m_objCCurrentLeagueInformation = null;

    protected MasterBase.EMasterType m_masterType = MasterBase.EMasterType.LeagueDetails;

    public CCurrentLeagueInformation()
    {
        m_masterType = MasterBase.EMasterType.LeagueDetails;
        m_iVersion = -1;
    }

    public CCurrentLeagueInformation(JSON a_objJSON)
    {
        // Offline, the constructor stops here, so no league is chosen and the timer fields keep
        // their initial values.
        if (!Singleton<NetworkManager>.Instance.IsOnline)
        {
            return;
        }
        m_iVersion = -1;
        m_masterType = MasterBase.EMasterType.LeagueDetails;

        isShowTimer = Boolean.Parse((string)a_objJSON["isShowNextLeagueTime"]);
        JSON leagueList = a_objJSON["League"];
        nextLeagueTimeSpan = 0;
        nextLeagueTime = string.Empty;
        for (int index = 0; index < leagueList.Count; index++)
        {
            JSON leagueObj = leagueList[index];
            string leagueNumber = (string)leagueObj["leagueId"];
            string startTime = (string)leagueObj["startTime"];
            string endTime = (string)leagueObj["endTime"];
            string leaderBoardName = (string)leagueObj["leaderboardname"];
            // The first league whose start and end bracket the current game time wins. The loop
            // then breaks, so later entries are never examined.
            if (MBSingleton<CGameTimer>.Instance.TimeBetween(System.DateTime.Parse(startTime).ToUniversalTime(), System.DateTime.Parse(endTime).ToUniversalTime()))
            {
                mTournamentID = leagueNumber;
                m_endTime = endTime;
                m_leagueLeaderboard = leaderBoardName;
                CGameSettings.isAnyLeagueRunning = true;
                break;
            }
            else
            {
                // A future league only competes for the next-start timer. The first one seeds
                // nextLeagueTime, and any later start that is earlier or equal replaces it. For
                // example, starts of 5 and then 3 hours ahead leave the 3-hour one.
                if (System.DateTime.Now < System.DateTime.Parse(startTime))
                {
                    if (nextLeagueTime.Equals(string.Empty))
                    {
                        nextLeagueTime = (string)leagueObj["startTime"];
                    }
                    // candicate for next league timer
                    if (System.DateTime.Parse(startTime) <= System.DateTime.Parse(nextLeagueTime))
                    {
                        nextLeagueTime = (string)leagueObj["startTime"];
                    }
                }
            }
        }
        // When a league is running, the next-start time is cleared so no countdown is reported.
        if (CGameSettings.isAnyLeagueRunning)
        {
            nextLeagueTime = string.Empty;
        }
        else
        {
            if (nextLeagueTime != string.Empty)
            {
                DateTime epochDate = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);  // Get the date of "0 seconds" Unix, which is January 1, 1970.(in UTC)
                // Worked number: a start one minute after the epoch in UTC gives 60.
                nextLeagueTimeSpan = (long)(System.DateTime.Parse(nextLeagueTime).ToUniversalTime() - epochDate).TotalSeconds;
            }
        }
    }

    public static String M_previousLeaderboard
    {
        get { return CCurrentLeagueInformation.m_previousLeaderboard; }
        set { CCurrentLeagueInformation.m_previousLeaderboard = value; }
    }

    public String MTournamentID
    {
        get { return mTournamentID; }
    }

    public long NextLeagueTimeSpan
    {
        get { return nextLeagueTimeSpan; }
    }

    public bool IsShowTimer
    {
        get { return isShowTimer; }
    }

    public String M_leagueLeaderboard
    {
        get { return m_leagueLeaderboard; }
    }
    protected override string ResourceName
    {
        get { return "LeagueDetails"; }
    }

    public String M_endTime
    {
        get { return m_endTime; }
    }




    public void checkForRewardedLeague()
    {
        // The live league becomes the one to reward later only when the stored name is the
        // NoLeague default and a live league is known.
        if (m_previousLeaderboard.IsNotNullOrEmpty()
            && m_previousLeaderboard.Equals(m_previousLeaderboardDeafuleValue)
            && m_leagueLeaderboard.IsNotNullOrEmpty())
        {
           
            AssignLeaderboardNameForReward(m_leagueLeaderboard);
        }
    }

    public void AssignReward()
    {
        // Logged-out players never get a pending reward flagged.
        if (!Singleton<UserManager>.Instance.IsLoggedin)
        {
            return;
        }

        if (m_previousLeaderboard.IsNotNullOrEmpty())
        {
            // With no league running, any stored league other than the default is over and owed a
            // reward.
            if (!CGameSettings.isAnyLeagueRunning)
            {
                if (!m_previousLeaderboard.Equals(m_previousLeaderboardDeafuleValue))
                {

                    CGameSettings.isAnyLeagueRewardPending = true;
                    MBSingleton<CMultiplayerLeaderboard>.Instance.SetLastLeagueName(m_previousLeaderboard);
                }
            }
            else if (!m_previousLeaderboard.Equals(m_previousLeaderboardDeafuleValue))
            {
                // With a league running, a reward is owed only if the stored league differs from
                // the live one on the shared Instance. For example, stored L1 while L2 is live
                // flags a reward for L1.
                if (Instance.m_leagueLeaderboard != null && !m_previousLeaderboard.Equals(Instance.m_leagueLeaderboard))
                {
                    CGameSettings.isAnyLeagueRewardPending = true;
                    MBSingleton<CMultiplayerLeaderboard>.Instance.SetLastLeagueName(m_previousLeaderboard);
                }
            }
        }
    }

    public void ReAssignLeguePrefeb()
    {
        // Clears the pending flag before re-recording. The stored name becomes the live league, or
        // NoLeague when none is running.
        CGameSettings.isAnyLeagueRewardPending = false;
        if (CGameSettings.isAnyLeagueRunning)
        {
            AssignLeaderboardNameForReward(m_leagueLeaderboard);
        }
        else
        {
            AssignLeaderboardNameForReward(m_previousLeaderboardDeafuleValue);
        }
    }

    public void AssignLeaderboardNameForReward(string rewardableLeague)
    {
        m_previousLeaderboard = rewardableLeague;
        // The name is saved locally, base64-encoded, under NonRewardedLeague. After that the
        // server collection is updated and a sync is started from the user data.
        PlayerPrefs.SetString("NonRewardedLeague", getEncodedString(m_previousLeaderboard));
        Singleton<StorageManager>.Instance.UpdateGameCollection(LoadUpdateNetworkCall.UpdateMultiplayerRewardLeague,true);
        Singleton<StorageManager>.Instance.StartSyncToServer(Singleton<StorageManager>.Instance.ReadFromUserData());

    }
    public CCurrentLeagueInformation ConstructorMethod_JSON(JSON a_objJSON)
    {
        return new CCurrentLeagueInformation(a_objJSON);
    }

    public static CCurrentLeagueInformation Instance
    {
        get
        {
            if (m_objCCurrentLeagueInformation == null)
            {
                m_objCCurrentLeagueInformation = new CCurrentLeagueInformation();
            }
            return m_objCCurrentLeagueInformation;
        }
    }

    protected override void LoadFromServer()
    {

        Singleton<StorageManager>.Instance.LoadLeagueData(NetworkCall.LoadLeagueData, "LeagueDetails");
    }

    public override void LoadDataCallBack(String a_strData)
    {
        base.m_masterType = m_masterType;
        LoadCallBack<CCurrentLeagueInformation>(a_strData, ref m_objCCurrentLeagueInformation,
                                   CCurrentLeagueInformation => ConstructorMethod_JSON(CCurrentLeagueInformation));
    }

    public override void LoadData()
    {
        base.m_masterType = m_masterType;
        Load<CCurrentLeagueInformation>(ref m_objCCurrentLeagueInformation, VersionData.Instance.LeagueDataVersion,
                                   CCurrentLeagueInformation => ConstructorMethod_JSON(CCurrentLeagueInformation));
    }

    protected override void PostLoadData()
    {
        if (Singleton<NetworkManager>.Instance.IsOnline)
        {
            MBSingleton<CMultiplayerLeaderboard>.Instance.Initialize();
        }
        CGameFSM.Instance.LoadMaster_PostLoad(m_masterType);
    }

    public bool IsBase64Encoded(string value)
    {
        // Returns true only for a string that decodes, ends with '=' padding and has a trimmed
        // length divisible by 4. A four-character string without padding returns false even if it
        // decodes.
        if (string.IsNullOrEmpty(value))
            return false;

        try
        {
            System.Convert.FromBase64String(value);
            if (value.EndsWith("="))
            {
                value = value.Trim();
                int mod = value.Length % 4;
                if (mod != 0)
                {
                    return false;
                }
                return true;
            }
            return false;
        }
        catch (System.FormatException)
        {
            return false;
        }
    }


    public string getDecodedString(string str)
    {
        byte[] decbuff = Convert.FromBase64String(str);
        // ASCII decoding turns any byte above 127 into '?'.
        string s2 = System.Text.Encoding.ASCII.GetString(decbuff);
        return s2;
    }

    public string getEncodedString(string encodingInt)
    {
        // ASCII encoding replaces non-ASCII characters with '?', so such names do not round-trip
        // through getDecodedString.
        byte[] bytes = System.Text.Encoding.ASCII.GetBytes(encodingInt);
        string s = System.Convert.ToBase64String(bytes);
        return s;
    }

}
