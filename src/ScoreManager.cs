/*
 * Keeps the player's score on the App42 game service in step with play and reads leaderboard
 * rankings back. ScoreManager is a singleton that sends requests through an ExtendedScoreService.
 * For the main game board it passes itself as the callback and uses m_eState, when the reply
 * arrives, to decide whether to edit the saved score, create it, or report a leaderboard read.
 * Event leaderboards instead get a new callback object from the IGScoreManagerCallBack family for
 * each request, and these callbacks chain further requests. A score fetch leads to
 * EditScoreForEvent, and a user-rank lookup leads to a top-six or around-the-player ranking fetch.
 * Results reach the rest of the game through EventManager events and CGameFSM completion calls.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using System.Linq;
using com.shephertz.app42.paas.sdk.csharp;
using com.shephertz.app42.paas.sdk.csharp.storage;
using com.shephertz.app42.paas.sdk.csharp.user;
using com.shephertz.app42.paas.sdk.csharp.upload;
using com.shephertz.app42.paas.sdk.csharp.util;
using com.shephertz.app42.paas.sdk.csharp.game;


#region SCORE_MANAGER_CALLBACKS

/// <summary>	
/// Score Callback:
/// Handle server responses
/// </summary>

internal class IGScoreManagerCallBack : App42CallBack
{
    /// <summary>
    /// Base for the per-request callbacks used by the event leaderboard calls; each request creates
    /// its own instance, so these fields describe only that request. m_Token is the LB_State the
    /// callback was created with, and subclasses switch on it to choose a branch.
    /// </summary>
    public LB_State m_Token;
    public string m_strLeaderboardName;
    /// <summary>
    /// Points added to the fetched server value (NCBSaveEventScore) or the value being written
    /// (NCBEditEventScore).
    /// </summary>
    public int m_iScore;

    /// <summary>
    /// Filled by OnSuccess when the reply is a Game and cleared again by ResetScoreData.
    /// </summary>
    protected Game m_game;
    protected IList<Game.Score> jsonDocList;
    /// <summary>
    /// -1 means no error has been recorded; OnException stores the App42 app error code here.
    /// </summary>
    protected int m_appErrorCode = -1;

    /// <summary>
    /// Stores the Game reply and its score list and sets the shared NetworkManager call token to
    /// None; replies of any other type leave both untouched. Subclasses call this first and then
    /// cast the response to Game themselves.
    /// </summary>
    public virtual void OnSuccess(object response)
    {
        DebugUtils.Log("OnSuccess " + NetworkManager.Instance.NetwokCallToken);
        if (response is Game)
        {
            m_game = (Game)response;
            jsonDocList = m_game.GetScoreList();

            NetworkManager.Instance.NetwokCallToken = NetworkCall.None;
        }
    }
    /// <summary>
    /// Returns the callback to its idle values; every subclass calls it at the end of both
    /// OnSuccess and OnException.
    /// </summary>
    protected virtual void ResetScoreData()
    {
        m_Token = LB_State.FREE;
        m_game = null;
        jsonDocList = null;
        m_appErrorCode = -1;
    }

    /// <summary>
    /// Reads the app error code from the exception as an App42Exception; subclasses compare that
    /// code against 3007 and 3010.
    /// </summary>
    public virtual void OnException(System.Exception e)
    {
        App42Exception exception = (App42Exception)e;
        m_appErrorCode = exception.GetAppErrorCode();
        DebugUtils.Log("OnException " + exception.GetMessage() + " code " + exception.GetAppErrorCode());
        DebugUtils.Log("Message OnException " + exception.Message + " code " + exception.GetAppErrorCode());
    }

    public virtual void OkButtonClicked()
    {

    }

}

/// <summary>
/// Handles the ranking page for an event leaderboard. It rewrites the rank and name fields of the
/// returned entries so the list shows the top three plus the player's neighbourhood, then hands the
/// list to EventManager.
/// </summary>
internal class NCBGlobalRankForEventScore : IGScoreManagerCallBack
{

    /// <summary>
    /// The player's rank from the earlier user-rank lookup, or -1 when that lookup found no entry.
    /// Below 6, the reply is the top six; at 6 or more, it holds ranks 1, 2, 3, rank-1, rank and
    /// rank+1.
    /// </summary>
    private int m_iRank;

    public NCBGlobalRankForEventScore() { }

    public NCBGlobalRankForEventScore(LB_State a_call)
    {
        m_Token = a_call;
    }

    public NCBGlobalRankForEventScore(LB_State a_call, string a_strLeaderboardName, int a_iRank)
    {
        m_strLeaderboardName = a_strLeaderboardName;
        m_Token = a_call;
        m_iRank = a_iRank;
    }

    public override void OnSuccess(object response)
    {
        // base.OnSuccess stores the reply and clears NetworkManager's call token before the list
        // is rewritten.
        base.OnSuccess(response);
        DebugUtils.Log("ScoreManager OnSucess.....", 3);
        Game game = (Game)response;
        List<Game.Score> t_ScoreList = new List<Game.Score>();
        // ToList gives a separate list, and it is this list that is passed on with the event.
        t_ScoreList = game.GetScoreList().ToList();
        // Becomes true once an entry already carries the player's name, which turns off the name
        // substitutions below for later entries.
        bool t_bUserListed = false;
        for (int i = 0; i < t_ScoreList.Count; i++)
        {
            Game.Score t_Score = t_ScoreList[i];
            // Top-six case: on the sixth entry, if the player has not appeared yet and the entry
            // belongs to someone else, it is relabelled as rank 6 under the player's name. Rank -1
            // is excluded, so a player with no entry gets no substitution.
            if (i == 5 && m_iRank < 6 && m_iRank != -1 && !t_bUserListed &&
                t_Score.GetUserName() != Singleton<UserManager>.Instance.UserName)
            {
                t_Score.SetRank("6");
                t_Score.SetUserName(Singleton<UserManager>.Instance.UserName);
            }
            else if (i == 4 && m_iRank >= 6 && !t_bUserListed &&
                t_Score.GetUserName() != Singleton<UserManager>.Instance.UserName)
            {
                // Around-the-player case: the fifth entry should be the player at rank m_iRank.
                // When it holds someone else, it is renamed to the player, and the sixth entry, if
                // present, is moved to rank m_iRank+1 with the displaced name. Inside this branch
                // m_iRank is already at least 6, so this line leaves it unchanged.
                m_iRank = m_iRank < 6 ? 5 : m_iRank;
                // A sixth entry exists only when the server returned all six requested ranks.
                if (t_ScoreList.Count == 6)
                {
                    Game.Score t_OtherScore = t_ScoreList[i + 1];
                    t_OtherScore.SetRank(string.Empty + (m_iRank + 1));
                    t_OtherScore.SetUserName(t_Score.GetUserName());
                }
                t_Score.SetRank(string.Empty + m_iRank);
                t_Score.SetUserName(Singleton<UserManager>.Instance.UserName);
                // The loop stops here, so any later entries keep their server values and are not
                // logged.
                break;

            }
            else
            {
                // Entries that need no substitution only get their rank recomputed from their
                // position.
                if (t_Score.GetUserName() == Singleton<UserManager>.Instance.UserName)
                    t_bUserListed = true;
                // Example for m_iRank 10: positions 0 to 2 get ranks 1, 2 and 3, and positions 3,
                // 4 and 5 get 10+3-4=9, 10 and 11. For m_iRank below 6, including -1, position i
                // gets rank i+1.
                t_Score.SetRank(string.Empty + (i < 3 ? i + 1 : m_iRank < 6 ? i + 1 : m_iRank + i - 4));
            }
            DebugUtils.Log("Rank: " + t_Score.rank + "\tName: " + t_Score.GetUserName() + "\tScore: " + t_Score.GetValue());
        }
        // Listeners receive the player's rank and the rewritten list; OnException raises the same
        // event with an empty list, so both outcomes end in this event.
        Singleton<EventManager>.Instance.TriggerEvent(EventManager.eGameEvents.Score_EventsScore_Fetching_Completed,
                                                        m_iRank, t_ScoreList);
        ResetScoreData();

    }
    /// <summary>
    /// A failure with any code still raises the completion event, with the known rank and an empty
    /// list.
    /// </summary>
    public override void OnException(System.Exception ex)
    {
        base.OnException(ex);
        App42Exception exception = (App42Exception)ex;
        int appErrorCode = exception.GetAppErrorCode();
        Singleton<EventManager>.Instance.TriggerEvent(EventManager.eGameEvents.Score_EventsScore_Fetching_Completed,
                                                        m_iRank, new List<Game.Score>());
        ResetScoreData();
    }

}
/// <summary>
/// Receives the player's own rank on an event leaderboard. When created with LB_GLOBAL by
/// GetLeaderboardRankingsForEvent(name), it goes on to request the ranking page; when created with
/// LB_USER_RANK by GetUserRankingForEvent, it only logs the rank.
/// </summary>
internal class NCBUserRankForEventScore : IGScoreManagerCallBack
{
    public NCBUserRankForEventScore() { }

    public NCBUserRankForEventScore(LB_State a_call)
    {
        m_Token = a_call;
    }

    public NCBUserRankForEventScore(LB_State a_call, string a_strLeaderboardName)
    {
        m_strLeaderboardName = a_strLeaderboardName;
        m_Token = a_call;
    }

    public override void OnSuccess(object response)
    {
        base.OnSuccess(response);
        DebugUtils.Log("ScoreManager OnSucess.....", 3);
        Game game = (Game)response;
        ScoreFetchingDone(game);
        ResetScoreData();
    }
    public override void OnException(System.Exception ex)
    {
        base.OnException(ex);
        App42Exception exception = (App42Exception)ex;
        int appErrorCode = exception.GetAppErrorCode();
        // Only app error codes 3007 and 3010 are handled as a missing entry; any other failure
        // ends here with no follow-up request or event.
        if (appErrorCode == 3007 || appErrorCode == 3010)
        {
            ScoreFetchingDone(null);
        }
        ResetScoreData();
    }

    /// <summary>
    /// A null game stands for the player having no entry on the leaderboard.
    /// </summary>
    private void ScoreFetchingDone(Game a_Game)
    {
        if (a_Game != null)
        {
            switch (m_Token)
            {
                case LB_State.LB_GLOBAL:
                    // The first entry of the reply is taken as the player's rank, parsed from its
                    // string form.
                    int t_currentRank = int.Parse(a_Game.GetScoreList()[0].GetRank());
                    DebugUtils.Log("User Rank: " + t_currentRank);
                    // Chains into the ranking-page request, whose reply arrives in
                    // NCBGlobalRankForEventScore.
                    Singleton<ScoreManager>.Instance.GetLeaderboardRankingsForEvent(m_strLeaderboardName,
                                                                        t_currentRank);
                    break;

                case LB_State.LB_USER_RANK:
                    DebugUtils.Log("User Rank: " + a_Game.GetScoreList()[0].GetRank());
                    break;
            }
        }
        else
        {
            switch (m_Token)
            {
                case LB_State.LB_GLOBAL:
                    // With rank -1, GetLeaderboardRankingsForEvent takes the below-6 path and asks
                    // for the top six.
                    Singleton<ScoreManager>.Instance.GetLeaderboardRankingsForEvent(m_strLeaderboardName, -1);
                    break;

                case LB_State.LB_USER_RANK:
                    DebugUtils.Log("User Rank: " + -1);
                    break;
            }
        }
    }
}
/// <summary>
/// Adds a play result to the player's score on an event leaderboard. It receives the player's
/// existing scores, then either edits the last one or asks for a new entry.
/// </summary>
internal class NCBSaveEventScore : IGScoreManagerCallBack
{
    public NCBSaveEventScore() { }

    public NCBSaveEventScore(LB_State a_call)
    {
        m_Token = a_call;
    }

    public NCBSaveEventScore(LB_State a_call, string a_strLeaderboardName, int a_iScore)
    {
        m_strLeaderboardName = a_strLeaderboardName;
        m_Token = a_call;
        m_iScore = a_iScore;
    }

    public override void OnSuccess(object response)
    {
        base.OnSuccess(response);
        DebugUtils.Log("ScoreManager OnSucess.....", 3);
        Game game = (Game)response;
        ScoreFetchingDone(game);
        ResetScoreData();
    }
    public override void OnException(System.Exception ex)
    {
        base.OnException(ex);
        App42Exception exception = (App42Exception)ex;
        int appErrorCode = exception.GetAppErrorCode();
        // Codes 3007 and 3010 are treated as no existing score, which leads to a fresh save; other
        // failures end without saving.
        if (appErrorCode == 3007 || appErrorCode == 3010)
        {
            ScoreFetchingDone(null);
        }
        ResetScoreData();
    }

    private void ScoreFetchingDone(Game a_Game)
    {
        int t_Score = 0;
        if (a_Game != null)
        {
            DebugUtils.Log("***ScoreFetchingDone 1***");
            int t_Scorelist = a_Game.GetScoreList().Count;
            // The last entry in the list is the one updated. Example: a stored 120 and an m_iScore
            // of 30 lead to an edit to 150 on that entry's score id.
            t_Score = (int)a_Game.GetScoreList()[t_Scorelist - 1].GetValue();
            string scoreId = a_Game.GetScoreList()[t_Scorelist - 1].GetScoreId();
            DebugUtils.Log("Score = " + t_Score, 5);

            Singleton<ScoreManager>.Instance.EditScoreForEvent(LB_State.EDIT_SCORE,
                                                            m_strLeaderboardName, scoreId, t_Score + m_iScore);
        }
        else
        {
            DebugUtils.Log("UserManager.Instance.UserName = " + Singleton<UserManager>.Instance.UserName);
            DebugUtils.Log("CGameLogic.Instance.CurrentScoreEmprical = 10");
            // No score id exists yet, so SAVING_SCORE creates a new entry holding just m_iScore.
            Singleton<ScoreManager>.Instance.EditScoreForEvent(LB_State.SAVING_SCORE, m_strLeaderboardName, null, m_iScore);
        }
    }
}

/// <summary>
/// Callback for Editing Player Score
/// </summary>
internal class NCBEditEventScore : IGScoreManagerCallBack
{
    /// <summary>
    /// Final step of the event save chain: on success or failure it only logs and resets its own
    /// fields, and no event is raised.
    /// </summary>
    public NCBEditEventScore() { }

    public NCBEditEventScore(LB_State a_call)
    {
        m_Token = a_call;
    }

    public NCBEditEventScore(LB_State a_call, string a_strLeaderboardName, int a_iScore)
    {
        m_strLeaderboardName = a_strLeaderboardName;
        m_Token = a_call;
        m_iScore = a_iScore;
    }

    public override void OnSuccess(object response)
    {
        base.OnSuccess(response);
        DebugUtils.Log("ScoreManager OnSucess.....", 3);
        Game game = (Game)response;
        ResetScoreData();
    }

    public override void OnException(System.Exception ex)
    {
        base.OnException(ex);
        App42Exception exception = (App42Exception)ex;
        int appErrorCode = exception.GetAppErrorCode();
        ResetScoreData();
    }
}



#endregion



/// <summary>
/// Score manager.
/// Implements all logic related to score of a player.
/// </summary>
public class ScoreManager : Singleton<ScoreManager>, ISingleton, com.shephertz.app42.paas.sdk.csharp.App42CallBack
{
    #region member variables

    /// <summary>
    /// Created by ReInitialize or OnInstanceCreated from NetworkManager's API keys; it stays null
    /// until one of them finds a ServiceAPI.
    /// </summary>
    private ExtendedScoreService m_ScoreService = null;
    /// <summary>
    /// Leaderboard name used by the non-event calls: SaveScore, the global leaderboard reads and
    /// GetUserRanking.
    /// </summary>
    private string m_strGameName = "ProCricket2015";
    /// <summary>
    /// Records which request is pending for replies sent to this object's own OnSuccess and
    /// OnException. It is one shared field, so a request started before the previous reply arrives
    /// overwrites it, and the earlier reply is then handled under the new state.
    /// </summary>
    private LB_State m_eState = LB_State.FREE;
    private int m_iScore = 0;
    /// <summary>
    /// Last Game reply that held the player's score, kept by ScoreFetchingDone.
    /// </summary>
    private Game m_ScoreObject = null;

    /// <summary>
    /// Session score waiting to be saved. It is cleared once a save or edit is issued, and after
    /// any reply that is not a leaderboard or rank read.
    /// </summary>
    public int Score
    {
        get
        {
            return m_iScore;
        }
        set
        {
            m_iScore = value;
        }
    }

    /// <summary>
    /// The player's total as last known on this device, loaded from and written to PlayerPrefs
    /// under "UserLocalScore".
    /// </summary>
    public int UserLocalScore = 0;
    /// <summary>
    /// When true, ScoreFetchingDone builds the new total from the server value instead of
    /// preferring the local total; SaveScore sets it, and ScoreFetchingDone clears it after an
    /// edit.
    /// </summary>
    public bool ForceSaveScore = false;



    #endregion


    #region Singleton Constructor

    /// <summary>
    /// The constructor is private, so the instance comes from
    /// Singleton&lt;ScoreManager&gt;.Instance, as used throughout this file.
    /// </summary>
    ScoreManager()
    {

    }

    #endregion

    #region Score Manager Interface

    /// <summary> 
    /// This function will save score of player to server
    /// that has been accumulated during gameplay 
    /// </summary>
    public void SaveScore()
    {
        DebugUtils.Log("$$$$$$$$$$$$$$$$$$$$$$$$$ Saving Score ",5);

        // Because this is set before the request, the later ScoreFetchingDone takes the
        // server-value branch unless other code clears the public flag first.
        ForceSaveScore = true;	
         
        // The save goes ahead if either login check passes; a user failing both gets a network
        // error popup, and nothing is sent.
        if(!CGameFSM.Instance.LocalUserLoggedInOrNot()
           && !Singleton<UserManager>.Instance.IsLoggedin)
        {
            DebugUtils.Warning("User was not logged in while trying to save score to server");
            CGameFSM.Instance.NetworkErrorPopup("Network Error");
            return;
        }
        
            DebugUtils.Log("***SaveScore 1***");
            // Set before the request so that OnSuccess or OnException routes the reply to
            // ScoreFetchingDone.
            m_eState = LB_State.FETCHING_SCORE;
            // Only an online, locally logged-in user gets a server request. Otherwise CGameFSM is
            // told at once that the save is complete, and m_eState stays FETCHING_SCORE.
            if (NetworkManager.Instance.IsOnline)
            {
                if (CGameFSM.Instance.LocalUserLoggedInOrNot())
                {
                    m_ScoreService.GetScoresByUser(m_strGameName, Singleton<UserManager>.Instance.UserName, this);
                }
                else
                {
                    CGameFSM.Instance.SaveScoreCompleted();
                }
            }
            else
            {
                CGameFSM.Instance.SaveScoreCompleted();
            }
        
    }

    /// <summary>
    /// Saves a score for event.
    /// </summary>
    /// <param name='a_strLeaderboardName'>
    /// A_str leaderboard name.
    /// </param>
    /// <param name='a_iScore'>
    /// A_i score.
    /// </param>
    public void SaveScoreForEvent(string a_strLeaderboardName, int a_iScore)
    {
        DebugUtils.Log("$$$$$$$$$$$$$$$$$$$$$$$$$ Saving Score ",5);
        // PC builds skip event saving entirely.
        if (CDebugSettings.Instance.RunningForPCBuild)
            return;
        if(!CGameFSM.Instance.LocalUserLoggedInOrNot()
           && !Singleton<UserManager>.Instance.IsLoggedin)
        {
            DebugUtils.Warning("User was not logged in while trying to save score to server");
            CGameFSM.Instance.NetworkErrorPopup("Network Error");
            return;
        }
        
            DebugUtils.Log("***SaveScore 1***");
            // When offline or not locally logged in, the method returns with no request and no
            // completion notice.
            if (NetworkManager.Instance.IsOnline && CGameFSM.Instance.LocalUserLoggedInOrNot())
            {
                // Chain: NCBSaveEventScore receives the existing scores and calls
                // EditScoreForEvent, whose reply goes to NCBEditEventScore. m_eState is not
                // touched, so event saves do not disturb a pending main-board request.
                m_ScoreService.GetScoresByUser(a_strLeaderboardName,
                                                Singleton<UserManager>.Instance.UserName,
                                                new NCBSaveEventScore(LB_State.FETCHING_SCORE,
                                                                        a_strLeaderboardName,
                                                                        a_iScore));
            }
        
    }

    /// <summary>
    /// Gets the user ranking for event.
    /// </summary>
    /// <param name='a_strLeaderboardName'>
    /// A_str leaderboard name.
    /// </param>
    public void GetUserRankingForEvent(string a_strLeaderboardName)
    {
        DebugUtils.Log("****** 1",4);
        DebugUtils.Log("****** User Id " + Singleton<UserManager>.Instance.UserName, 4);
        // The reply goes to a per-request callback that only logs the rank; m_eState is not
        // changed.
        m_ScoreService.GetUserRanking(a_strLeaderboardName, Singleton<UserManager>.Instance.UserName,
                                    new NCBUserRankForEventScore(LB_State.LB_USER_RANK, a_strLeaderboardName));

    }

    /// <summary>
    /// Gets the leaderboard rankings for event.
    /// </summary>
    /// <param name='a_strLeaderboardName'>
    /// A_str leaderboard name.
    /// </param>
    public void GetLeaderboardRankingsForEvent(string a_strLeaderboardName)
    {
        DebugUtils.Log("****** 1",4);
        DebugUtils.Log("****** User Id " + Singleton<UserManager>.Instance.UserName, 4);
        // First of two steps: the player's rank comes back to NCBUserRankForEventScore, which
        // calls the two-argument overload with that rank, or with -1 when no entry exists.
        m_ScoreService.GetUserRanking(a_strLeaderboardName, Singleton<UserManager>.Instance.UserName,
                                        new NCBUserRankForEventScore(LB_State.LB_GLOBAL, a_strLeaderboardName));
    }

    /// <summary>
    /// Gets the leaderboard rankings for event.
    /// </summary>
    /// <param name='a_strLeaderboardName'>
    /// A_str leaderboard name.
    /// </param>
    /// <param name='a_iRank'>
    /// A_i rank.
    /// </param>
    public void GetLeaderboardRankingsForEvent(string a_strLeaderboardName, int a_iRank)
    {
        // Below 6, including -1, the top six already cover the player's place, so they are
        // requested directly.
        if (a_iRank < 6)
        {
            m_ScoreService.GetTopNRankings(a_strLeaderboardName,
                                            6, new NCBGlobalRankForEventScore(LB_State.LB_GLOBAL,
                                                                             a_strLeaderboardName, a_iRank));
        }
        else
        {
            // Otherwise the exact ranks are listed: the top three plus the player's rank with one
            // rank on each side. Example: rank 10 asks for 1, 2, 3, 9, 10 and 11, which
            // NCBGlobalRankForEventScore relabels in that order.
            IList<long> capIdList = new List<long>();
            capIdList.Add(1);
            capIdList.Add(2);
            capIdList.Add(3);
            capIdList.Add(a_iRank - 1);
            capIdList.Add(a_iRank);
            capIdList.Add(a_iRank + 1);
            m_ScoreService.GetScoresByUserRanking(a_strLeaderboardName, capIdList,
                                     new NCBGlobalRankForEventScore(LB_State.LB_GLOBAL,
                                                                     a_strLeaderboardName, a_iRank));
        }
    }

    /// <summary>
    /// Edits the score.
    /// Updates same entry in leaderboard with new score value
    /// </summary>
    /// <param name='a_eLBState'>
    /// A_e LB state - to check whether user leaderboard exits or not.
    /// </param>
    /// <param name='a_strLeaderboardName'>
    /// A_str leaderboard name - to update the score.
    /// </param>
    /// <param name='a_strScoreId'>
    /// A_str score id.
    /// </param>
    /// <param name='a_iScore'>
    /// A_i score.
    /// </param>
    public void EditScoreForEvent(LB_State a_eLBState, string a_strLeaderboardName, string a_strScoreId, int a_iScore)
    {
        DebugUtils.Log("HEREEEEEEEEEEEEEEEEEEEEEEEEEEEE");
        // The database name and an empty JSON object are set on the service before either request
        // below is issued.
        App42API.SetDbName("MAIN");
        Dictionary<string, object> jsonObject = new Dictionary<string, object>();
        m_ScoreService.AddJSONObject("Test1_A", jsonObject);

        // Only EDIT_SCORE and SAVING_SCORE send a request, and NCBEditEventScore handles both
        // replies; any other state returns without one.
        switch (a_eLBState)
        {
            case LB_State.EDIT_SCORE:
                m_ScoreService.EditScoreValueById(a_strScoreId, a_iScore,
										new NCBEditEventScore(LB_State.EDIT_SCORE, a_strLeaderboardName, a_iScore));
                break;

            case LB_State.SAVING_SCORE:
                m_ScoreService.SaveUserScore(a_strLeaderboardName, Singleton<UserManager>.Instance.UserName, a_iScore,
                                            new NCBEditEventScore(LB_State.SAVING_SCORE,
                                                                  a_strLeaderboardName, a_iScore));
                break;
        }
    }

    /// <summary>
    /// When Score is found on Server
    /// add the gameplay score to it and edit that entry,
    /// otherwise save a fresh score
    /// </summary>
    private void ScoreFetchingDone(Game a_Game)
    {
        int t_Score = 0;
        if (a_Game != null)
        {
            m_ScoreObject = a_Game;
            DebugUtils.Log("***ScoreFetchingDone 1***",5, DebugCategory.USER7);
            DebugUtils.Log("ScoreFetchingDone Score = " + a_Game);
            // The last entry of the list is taken as the player's stored score.
            int t_Scorelist = a_Game.GetScoreList().Count;
            t_Score = (int)a_Game.GetScoreList()[t_Scorelist - 1].GetValue();
            string scoreId = a_Game.GetScoreList()[t_Scorelist - 1].GetScoreId();
            DebugUtils.Log("Score = " + t_Score,5);
            // Set before the edit request so that OnSuccess routes its reply to
            // SaveScoreCompleted.
            m_eState = LB_State.EDIT_SCORE;
            // The local total wins only when it is higher and no forced save is pending. Example:
            // UserLocalScore 200, session 50, server 180 and ForceSaveScore false give 250 > 180,
            // so the entry is set to 250 and UserLocalScore stays 200. With ForceSaveScore true,
            // the entry becomes 180+50=230, which is also stored as UserLocalScore.
            if (UserLocalScore + m_iScore > t_Score && !ForceSaveScore)
            {
                DebugUtils.Log("Editing Score With Local Score",5, DebugCategory.USER7);
                m_ScoreService.EditScoreValueById(scoreId, UserLocalScore + m_iScore, this);
            }
            else
            {
                DebugUtils.Log("Editing Score With Server Score",5, DebugCategory.USER7);
                // The local total follows the server value plus the session score and is written
                // to PlayerPrefs, so OnInstanceCreated reads it back next time.
                UserLocalScore = t_Score + m_iScore;
                m_ScoreService.EditScoreValueById(scoreId, t_Score + m_iScore, this);
                PlayerPrefs.SetInt("UserLocalScore", UserLocalScore);
            }

            // The session score is cleared once the request is sent, so it is not added again.
            Score = 0;
            ForceSaveScore = false;
        }
        else
        {
            // No existing entry: a new one is created with just the session score, and its reply
            // leads to FirstTimeSavingCompleted. ForceSaveScore is left as it was on this path.
            m_eState = LB_State.SAVING_SCORE;
            DebugUtils.Log("m_strGameName = " + m_strGameName);
            DebugUtils.Log("UserManager.Instance.UserName = " + Singleton<UserManager>.Instance.UserName,5, DebugCategory.USER7);
            DebugUtils.Log("CGameLogic.Instance.CurrentScoreEmprical = 10");
            m_ScoreService.SaveUserScore(m_strGameName, Singleton<UserManager>.Instance.UserName,
                                             m_iScore, this);
            Score = 0;    
        }
    }
    
    /// <summary>
    /// Gets the global leader board.
    /// </summary>
    /// <param name='a_nMax'>
    /// A_n max.
    /// </param>
    public void GetGlobalLeaderBoard(int a_nMax)
    {
        // The reply arrives in OnSuccess, which for LB_GLOBAL only raises the completion event and
        // keeps Score.
        m_eState = LB_State.LB_GLOBAL;
        DebugUtils.Log("****** 6",4);
        m_ScoreService.GetTopNRankers(m_strGameName, a_nMax, this);
    }
    /// <summary>
    /// Gets the global leader board for duration.
    /// </summary>
    /// <param name='a_nMax'>
    /// A_n max.
    /// </param>
    /// <param name='a_nPriorDays'>
    /// A_n prior days.
    /// </param>
    public void GetGlobalLeaderBoardDuration(int a_nMax, int a_nPriorDays)
    {
        m_eState = LB_State.LB_GLOBAL;
        // Example: with 7 prior days, rankings are requested from seven days before the game
        // timer's date up to that date.
        System.DateTime t_Date = MBSingleton<CGameTimer>.Instance.date;
        System.DateTime t_priorDate = t_Date.AddDays(-a_nPriorDays);
        DebugUtils.Log("****** 5",4);
        m_ScoreService.GetTopRankings(m_strGameName, t_priorDate, t_Date, this);
    }
    /// <summary>
    /// Gets the facebook leader boards.
    /// </summary>
    /// <param name='a_nMax'>
    /// A_n max.
    /// </param>
    public void GetFacebookLeaderBoards(int a_nMax)
    {

    }
    /// <summary>
    /// Gets the facebook leader boards for duration.
    /// </summary>
    /// <param name='a_nMax'>
    /// A_n max.
    /// </param>
    /// <param name='a_nPriorDays'>
    /// A_n prior days.
    /// </param>
    public void GetFacebookLeaderBoardsDuration(int a_nMax, int a_nPriorDays)
    {

    }

    #endregion

    #region Failure and Success Functions

    /// <summary>
    /// Raises the success event.
    /// </summary>
    /// <param name='response'>
    /// Response from Server.
    /// </param>
    public void OnSuccess(object response)
    {
        // Replies sent here are handled as Game objects. The event is raised before dispatch, so
        // listeners see the state of the request, not the state that ScoreFetchingDone may set.
        Game a_Game = (Game) response;
        DebugUtils.Log("Triggering event Score_Fetching_Completed",5, DebugCategory.USER7);

        Singleton<EventManager>.Instance.TriggerEvent(EventManager.eGameEvents.Score_Fetching_Completed,
                                                        m_eState, a_Game);

        DebugUtils.Log(a_Game, 5);


        // FETCHING_SCORE leads to a follow-up edit or save; the replies to those come back here as
        // EDIT_SCORE or SAVING_SCORE and end with CGameFSM calls.
        if (m_eState == LB_State.FETCHING_SCORE)
        {
            ScoreFetchingDone(a_Game);
        }
        else if (m_eState == LB_State.SAVING_SCORE)
        {
            CGameFSM.Instance.FirstTimeSavingCompleted();
        }
        else if (m_eState == LB_State.EDIT_SCORE)
        {
            CGameFSM.Instance.SaveScoreCompleted();
        }

        // Leaderboard and rank reads keep the pending session score; every other reply clears it.
        if (m_eState != LB_State.LB_GLOBAL && m_eState != LB_State.LB_USER_RANK)
            Score = 0;

    }

    /// <summary>
    /// Raises the exception event.
    /// </summary>
    /// <param name='e'>
    /// Exception.
    /// </param>
    public void OnException(System.Exception e)
    {
        // Codes 3007 and 3010 are handled like a reply with no score: the event is raised with
        // null and the same chain as OnSuccess continues, with FETCHING_SCORE leading to a fresh
        // save.
        App42Exception ex = (App42Exception) e;
        int appErrorCode = ex.GetAppErrorCode();
        if (appErrorCode == 3007 ||
            appErrorCode == 3010)
        {

            Singleton<EventManager>.Instance.TriggerEvent(EventManager.eGameEvents.Score_Fetching_Completed,
                                                    m_eState, null);

            if (m_eState == LB_State.FETCHING_SCORE)
            {
                ScoreFetchingDone(null);
            }
            else if (m_eState == LB_State.SAVING_SCORE)
            {
                CGameFSM.Instance.FirstTimeSavingCompleted();
            }

            else if (m_eState == LB_State.EDIT_SCORE)
            {
                CGameFSM.Instance.SaveScoreCompleted();
            }

            else if (m_eState == LB_State.LB_USER_RANK)
            {
                // For LB_USER_RANK the event was already raised above, so listeners receive it a
                // second time here.
                Singleton<EventManager>.Instance.TriggerEvent(EventManager.eGameEvents.Score_Fetching_Completed,
                                                                m_eState, null);
            }

		}
        else
        {
            // App error code 0 shows the lost-connection popup, which ShowInternetLostErrorPopup
            // sets up.
            if (appErrorCode == 0)
            {
                CObjectBehaviourSingleton<CUIManager>.Instance.AddPage(CUIPage.EUIPageId.GENERIC_POPUP,
                                                                    ShowInternetLostErrorPopup);
            }

            // On other failures, all three save states end with FirstTimeSavingCompleted, and the
            // leaderboard and rank states raise the completion event with null. Unlike OnSuccess,
            // this branch never clears Score.
            if (m_eState == LB_State.FETCHING_SCORE)
            {
                CGameFSM.Instance.FirstTimeSavingCompleted();
            }
            else if (m_eState == LB_State.SAVING_SCORE)
            {
                CGameFSM.Instance.FirstTimeSavingCompleted();
            }

            else if (m_eState == LB_State.EDIT_SCORE)
            {
                CGameFSM.Instance.FirstTimeSavingCompleted();
            }

            else if (m_eState == LB_State.LB_USER_RANK)
            {
                Singleton<EventManager>.Instance.TriggerEvent(EventManager.eGameEvents.Score_Fetching_Completed,
                                                                m_eState, null);
            }

            else if (m_eState == LB_State.LB_GLOBAL)
            {
                Singleton<EventManager>.Instance.TriggerEvent(EventManager.eGameEvents.Score_Fetching_Completed,
                                                                m_eState, null);
            }
        }
    }

    /// <summary>
    /// Sets the offset.
    /// </summary>
    /// <param name='a_Offset'>
    /// A_ offset.
    /// </param>
    public void SetOffset(int a_Offset)
    {
        DebugUtils.Log("****** 2",4);
        // Forwards the offset to m_ScoreService; no state of this class changes.
        m_ScoreService.SetPageOffset(a_Offset);
    }

    /// <summary>
    /// Gets the user ranking in Server.
    /// </summary>
    public void GetUserRanking()
    {
        DebugUtils.Log("****** 1",4);
        // The reply is handled in OnSuccess or OnException under LB_USER_RANK, so Score is kept.
        m_eState = LB_State.LB_USER_RANK;
        DebugUtils.Log("****** User Id " + Singleton<UserManager>.Instance.UserName, 4);
        m_ScoreService.GetUserRanking(m_strGameName, Singleton<UserManager>.Instance.UserName, this);
    }

    #endregion

    #region Reinitialize

    public void ReInitialize()
    {
        // Without a ServiceAPI, the existing service and state are left untouched.
        if (NetworkManager.Instance.ServiceAPI != null)
        {
            m_ScoreService = new ExtendedScoreService(NetworkManager.Instance.ServiceAPI.GetApiKey(),
                                                      NetworkManager.Instance.ServiceAPI.GetSecretKey());
            DebugUtils.Log("Score Manager Initialized");
            // After the reset to FREE, a reply that still arrives only raises the event and clears
            // Score.
            m_eState = LB_State.FREE;
        }
    }

    #endregion

    #region class implements OnInstanceCreated

    /// <summary>
    /// Same service setup as ReInitialize, followed by loading the local total from PlayerPrefs,
    /// which defaults to 0 when no value is stored.
    /// </summary>
    public void OnInstanceCreated()
    {
        if (NetworkManager.Instance.ServiceAPI != null)
        {
            m_ScoreService = new ExtendedScoreService(NetworkManager.Instance.ServiceAPI.GetApiKey(),
                                                      NetworkManager.Instance.ServiceAPI.GetSecretKey());
            DebugUtils.Log("Score Manager Initialized");
            m_eState = LB_State.FREE;
        }

        UserLocalScore = PlayerPrefs.GetInt("UserLocalScore", 0);
        DebugUtils.Log("Getting User local Score from PlayerPref LocalScore is = " + UserLocalScore, 5, DebugCategory.USER7);
    }

    #endregion

    /// <summary>
    /// Callback that ignores successes and writes exceptions to the App42 console log.
    /// </summary>
    public class UnityCallBack : App42CallBack
    {
        public void OnSuccess(object response)
        {

        }

        public void OnException(Exception e)
        {
            App42Log.Console("Exception : " + e);
        }
    }

    /// <summary>
    /// Passed to AddPage in OnException and receives the popup page. It sets up the lost-connection
    /// message and hides the loading text of the GameLoading page if that page exists.
    /// </summary>
    public void ShowInternetLostErrorPopup(CUIPage a_Page)
    {
        CGenericPopupPage t_popup = a_Page as CGenericPopupPage;

        t_popup.ShowPopUp("You are not connected to Internet. Kindly Check your internet Connection",
                                                        CGenericPopupPage.eMessageType.Error,
                                                        "Internet Connectivity Lost",
                                                        CGenericPopupPage.EPopupId.Popup1,
                                                        CGenericPopupPage.EPopupType.Other);

        // Only retry and cancel are offered; the OK button is hidden.
        t_popup.m_OkButton.SetActive(false);
        t_popup.m_RetryButton.SetActive(true);
        t_popup.m_CancleButton.SetActive(true);
        CUIPage t_Page = CObjectBehaviourSingleton<CUIManager>.Instance.GetPageByEnum(CUIPage.EUIPageId.GameLoading);
        if (t_Page != null)
            (t_Page as CLoadingPage).m_LoadingText.gameObject.SetActive(false);
    }
}
