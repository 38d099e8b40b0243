/*
 * Static hooks that start and end a match flow, plus a console command that calls the first of
 * them. GotoTossState pushes the static team ids and over counts into the game state machine.
 * OnFirstInningComplete posts the time spent in the finished innings as an analytics event and
 * resets the coach buff; the other completion hooks end the human innings or reset the buff. All
 * values are static, so a change to them affects every later call.
 */
using UnityEngine;
using GUIConsole;

public class CDataWDS : MonoBehaviour{

    /// <summary>
    /// The defaults are user team 1 and opponent 2, in a 5-over match with 2 powerplay overs; as
    /// public statics they can be changed before GotoTossState is called.
    /// </summary>
    public static int m_UserTeamId = 1;
    public static int m_opponentTeamId = 2;
    public static int m_NumberOfOver = 5;
    public static int m_PowerPlayOver = 2;
    /// <summary>
    /// One shared COvers object is reused and updated on each GotoTossState call rather than
    /// created per match.
    /// </summary>
    public static COvers m_Covers = new COvers();
    public static void GotoTossState()
    {
        DebugUtils.Log("WDS => GotoTossState",3,DebugCategory.USER6);
        m_Covers.m_NumberOfOver = m_NumberOfOver;
		m_Covers.m_PowerPlayOver = m_PowerPlayOver;
        // The literal 1 is passed through as given, between the two team ids and the shared overs
        // object.
        CGameFSM.Instance.TeamSelectionNextButtonClicked(m_UserTeamId, m_opponentTeamId, 1, m_Covers);
    }
    public static void OnOverComplete()
    {
    }

    public static void OnBatsmanExit()
    {
    }

    public static void OnFirstIningStart()
    {

    }

    public static void OnFirstInningComplete()
    {

        float startTime;
        // When IsPlayerBatting is false, the stored batting start time is used; otherwise the
        // bowling start time is. The game mode picks the event name, and modes other than Quick
        // Match, World Tour and World Cup post nothing.
        if (!CGameSettings.IsPlayerBatting)
        {
            if (CGameFSM.Instance.CurrentGameMode == CGameFSM.EGameMode.QuickMatch)
            {
                // The start time is stored as text: with "120.5" stored and realtimeSinceStartup
                // at 400.5, the posted time is 280 seconds. Empty or unparsable text posts
                // nothing.
                if (float.TryParse(CGameSettings.playerinningTimimgBatting, out startTime))
                {
                    DebugUtils.Log("<color=red>*******<playerinningTimimgBatting>*********</color>" +
                                   (Time.realtimeSinceStartup - startTime));
                    // The stored text is cleared before posting, so a second call for the same
                    // innings finds nothing to parse and posts no duplicate.
                    CGameSettings.playerinningTimimgBatting = string.Empty;
                    IXVANIAEventPost.Instance.PostTimings(string.Empty, Time.realtimeSinceStartup - startTime, "quick_match_batting_time_spent");
                }
            }else if (CGameFSM.Instance.CurrentGameMode == CGameFSM.EGameMode.WorldTour)
            {
                if (float.TryParse(CGameSettings.playerinningTimimgBatting, out startTime))
                {
                    DebugUtils.Log("<color=red>*******<playerinningTimimgBatting>*********</color>" +
                                   (Time.realtimeSinceStartup - startTime));
                    CGameSettings.playerinningTimimgBatting = string.Empty;
                    IXVANIAEventPost.Instance.PostTimings(string.Empty, Time.realtimeSinceStartup - startTime, "world_tour_batting_time_spent");
                }
            }
            else if (CGameFSM.Instance.CurrentGameMode == CGameFSM.EGameMode.WorldCup)
            {
                if (float.TryParse(CGameSettings.playerinningTimimgBatting, out startTime))
                {
                    DebugUtils.Log("<color=red>*******<playerinningTimimgBatting>*********</color>" +
                                   (Time.realtimeSinceStartup - startTime));
                    CGameSettings.playerinningTimimgBatting = string.Empty;
                    IXVANIAEventPost.Instance.PostTimings(string.Empty, Time.realtimeSinceStartup - startTime, "world_cup_batting_time_spent");
                }
            }
        }
        else
        {
            if (CGameFSM.Instance.CurrentGameMode == CGameFSM.EGameMode.QuickMatch)
            {
                if (float.TryParse(CGameSettings.playerinningTimimgBowling, out startTime))
                {
                    DebugUtils.Log("<color=red>*******<playerinningTimimgBowling>*********</color>" +
                                   (Time.realtimeSinceStartup - startTime));
                    CGameSettings.playerinningTimimgBowling = string.Empty;
                    IXVANIAEventPost.Instance.PostTimings(string.Empty, Time.realtimeSinceStartup - startTime, "quick_match_bowling_time_spent");
                }
            }else if (CGameFSM.Instance.CurrentGameMode == CGameFSM.EGameMode.WorldTour)
            {
                if (float.TryParse(CGameSettings.playerinningTimimgBowling, out startTime))
                {
                    DebugUtils.Log("<color=red>*******<playerinningTimimgBowling>*********</color>" +
                                   (Time.realtimeSinceStartup - startTime));
                    CGameSettings.playerinningTimimgBowling = string.Empty;
                    IXVANIAEventPost.Instance.PostTimings(string.Empty, Time.realtimeSinceStartup - startTime, "world_tour_bowling_time_spent");
                }
            }
            else if (CGameFSM.Instance.CurrentGameMode == CGameFSM.EGameMode.WorldCup)
            {
                if (float.TryParse(CGameSettings.playerinningTimimgBowling, out startTime))
                {
                    DebugUtils.Log("<color=red>*******<playerinningTimimgBowling>*********</color>" +
                                   (Time.realtimeSinceStartup - startTime));
                    CGameSettings.playerinningTimimgBowling = string.Empty;
                    IXVANIAEventPost.Instance.PostTimings(string.Empty, Time.realtimeSinceStartup - startTime, "world_cup_bowling_time_spent");
                }
            }
        }
        DebugUtils.Log("FIrst Inning Complete", 4, DebugCategory.USER5);
        // The coach buff is reset on every call, whether or not a time was posted.
        CCoachBuff.Reset();
    }

    public static void OnSecondIningComplete()
    {
        DebugUtils.Log("WDS= => OnSecondIningComplete",3,DebugCategory.USER6);
        // The current batting flag is passed so the events manager ends the innings for the right
        // side.
        MBSingleton<CEventsManager>.Instance.EndHumanInnings(1, CGameSettings.IsPlayerBatting);
    }

    public static void OnMatchComplete(CWorldTourTeam.EMatchStatus a_matchresult)
    {
        // The match result is not read; only the coach buff is reset.
        CCoachBuff.Reset();
    }

}

#region GUI

namespace GUIConsole
{
    /// <summary>
    /// A component that adds a console command which
    /// starts a match from the toss state.
    /// </summary>
    [AddComponentMenu("GUIConsole/CacheInfo")]
    public class ConsoleWDS : MonoBehaviour
    {
        private static System.Action aio = null;

        private void Awake()
        {
            // Each ConsoleWDS instance adds its own StartWDS command on Awake, so two instances
            // register it twice.
            ConsoleContext.Instance.Commands.Add(
                new ConsoleCommand { Label = @"StartWDS",
                    Method = () =>
                    {
                        CDataWDS.GotoTossState();
                    }, });
        }
    }
}

#endregion
