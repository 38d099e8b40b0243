/*
 * One callback type serves six score searches. The call token given to the constructor picks the
 * event through ScoreEvent, and both outcomes raise that event before ResetStorageData runs.
 */
using System;
using System.Collections.Generic;
using com.shephertz.app42.paas.sdk.csharp.storage;

/// <summary>
/// Hands the event score documents found to whoever listens for the matching score event; a
/// failed search hands on an empty list.
/// </summary>
internal class NCBGetStorageScores : IGNetworkCallBack
{
    public NCBGetStorageScores(NetworkCall a_call)
    {
        m_Token = a_call;
    }

    /// <summary>
    /// The first five tokens map to their own events. Every other token, including any not listed,
    /// falls through to the top match scores event.
    /// </summary>
    private EventManager.eGameEvents ScoreEvent
    {
        get
        {
            switch (m_Token)
            {
                case NetworkCall.GetHighestScoreTournament:
                    return EventManager.eGameEvents.GetUserScoreTournaments;
                case NetworkCall.GetHighestScoreMatch:
                    return EventManager.eGameEvents.GetUserScoreMatches;
                case NetworkCall.GetHighestScoreTournamentOfOtherUser:
                    return EventManager.eGameEvents.GetOtherUserScoreTournaments;
                case NetworkCall.GetHighestScoreMatchOfOtherUser:
                    return EventManager.eGameEvents.GetOtherUserScoreMatches;
                case NetworkCall.GetHighestScoreTournaments:
                    return EventManager.eGameEvents.GetTopScoreTournaments;
                default:
                    return EventManager.eGameEvents.GetTopScoreMatches;
            }
        }
    }

    public override void OnSuccess(object response)
    {
        base.OnSuccess(response);
        // The event is raised before ResetStorageData, so listeners get jsonDocList as the base
        // OnSuccess filled it.
        Singleton<EventManager>.Instance.TriggerEvent(ScoreEvent, jsonDocList);
        ResetStorageData();
    }

    public override void OnException(Exception ex)
    {
        base.OnException(ex);
        // Only the failure path clears the manager's call token here.
        Singleton<NetworkManager>.Instance.NetwokCallToken = NetworkCall.None;
        // Listeners get an empty list rather than null, so a failed search reads as no scores
        // found.
        Singleton<EventManager>.Instance.TriggerEvent(ScoreEvent, new List<Storage.JSONDocument>());
        ResetStorageData();
    }
}
