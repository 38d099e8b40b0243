/*
 * Keeps the list of currently offered events and the player's per-event save records, and routes
 * gameplay callbacks to the save record of the selected event. Most getters look up the event
 * whose id is in m_CurrentPlayingEventId. If no event has that id, they return a fixed fallback
 * value. Match, innings, over and tournament callbacks find the matching CEventUserData through
 * GetUserSaveByID and forward the event id with their arguments. Several steps then persist the
 * profile through StorageManager and refresh leaderboard rankings through CLeaderBoardInfo.
 * CRewardsHandler is separate: from the reward type it decides fixed currency amounts and random
 * card rewards.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class CEventsManager : MBSingleton<CEventsManager>, ISingleton
{

   CWorldTour _WDSTourDataReff;
   CWorldTourData _tourdata;

   /// <summary>
   /// Event definitions as they were added through AddEvent. Lookups scan this list in order, so
   /// index 0 is the "first event" used by the start, finish and end checks.
   /// </summary>
   [SerializeField]
   List<CEventBase> m_lstEvents = new List<CEventBase>();
   /// <summary>
   /// Per-player save records. EventSelected creates the first one and then reuses index 0 for
   /// later events, so in practice one record holds every event the player has started.
   /// </summary>
   [SerializeField]
   List<CEventUserData> m_UserSaveData = new List<CEventUserData>();
   /// <summary>
   /// Id of the event the player selected through EventSelected or SetCurrenteventID. The default
   /// of -1 means none has been chosen yet.
   /// </summary>
   [SerializeField]
   int m_CurrentPlayingEventId = -1;

   /// <summary>
   /// Hands out a counter for each match key in GetUniqueMatchId. OnInstanceCreated initialises it
   /// and EventFinished resets it.
   /// </summary>
   CEventsDMO m_EventDmoUnq = new CEventsDMO();

   public CEventsManager()
   {
   }

    public override void Initialize()
    {
        base.Initialize();
    }

   #region getters
   public int GetMinTier()
   {
        // Every getter in this region has the same shape: look up the current event and delegate
        // to it. When the lookup finds nothing they return a fixed fallback, which here is a
        // minimum tier of 0.
        CEventBase locCurrentEventBaseObj = GetEventByID(m_CurrentPlayingEventId);
        if (locCurrentEventBaseObj)
        {
            return locCurrentEventBaseObj.GetMinTier();
        }
        return 0;
   }
   public int GetMaxTier()
   {
        CEventBase locCurrentEventBaseObj = GetEventByID(m_CurrentPlayingEventId);
        if (locCurrentEventBaseObj)
        {
            return locCurrentEventBaseObj.GetMaxTier();
        }
        // With no current event, the tier range falls back to the full 0 to 15 span together with
        // GetMinTier's 0.
        return 15;
   }
   public List<int> GetSpecificCards()
   {
        CEventBase locCurrentEventBaseObj = GetEventByID(m_CurrentPlayingEventId);
        if (locCurrentEventBaseObj)
        {
            return locCurrentEventBaseObj.GetSpecificCards();
        }
        // Returns a new empty list rather than null, so callers can iterate the result without
        // checking it.
        return new List<int>();
   }
    public int GetCost(GameCurrency currencyType)
    {
        CEventBase locCurrentEventBaseObj = GetEventByID(m_CurrentPlayingEventId);
        if (locCurrentEventBaseObj)
        {
            return locCurrentEventBaseObj.GetCost(currencyType);
        }
        return 0;
    }
   public int GetId()
   {
        CEventBase locCurrentEventBaseObj = GetEventByID(m_CurrentPlayingEventId);
        if (locCurrentEventBaseObj)
        {
            return locCurrentEventBaseObj.GetId();
        }
        return 0;
   }

    public int GetType()
    {
        return GetType(m_CurrentPlayingEventId);
    }

   public int GetType(int a_id)
   {
        CEventBase a_objEvent = GetEventByID(a_id);
        if (a_objEvent)
        {
            // This calls the event object's own int-returning GetType, not the runtime type
            // lookup.
            return a_objEvent.GetType();        
        }
        return 0;
   }

    public DateTime? GetStartTime()
    {
        return GetStartTime(m_CurrentPlayingEventId);
    }

    public DateTime? GetStartTime(int a_id)
    {
        // Stays null when no event matches the id; IsEventStarted relies on that to answer false.
        DateTime? ldtStartTime = null;
        CEventBase lEvent = GetEventByID(a_id);
        if(lEvent)
        {
            ldtStartTime = lEvent.GetStartTime();
        }
        return ldtStartTime;
    }

    public DateTime GetEndTime()
    {
        return GetEndTime(m_CurrentPlayingEventId);
    }
    
    public DateTime GetEndTime(int a_id)
    {
        CEventBase lEvent = GetEventByID(a_id);
        if(lEvent)
        {
            return lEvent.GetEndTime();
        }
        // Without a matching event, the current adjusted server time is returned as the end time,
        // so a time check made right after sees the event as already over.
        return CTimeStampConversion.ConvertFromUnixTimestamp(MBSingleton<CGameTimer>.Instance.serverTimeAdjusted);
    }

   public string GetLeaderBoardName()
   {
        CEventBase lEvent = GetEventByID(m_CurrentPlayingEventId);
        if(lEvent)
        {
            return lEvent.GetLeaderBoardName();
        }
        Debug.LogWarning("EventManager:: Event object not found ;"+ m_CurrentPlayingEventId);
        // A placeholder name is returned so that leaderboard requests from CLeaderBoardInfo still
        // get a string when no current event is found.
        return "testLeaderBoard";
   }

    public LeaderBoardType GetLeaderBoardType()
   {
        CEventBase lEvent = GetEventByID(m_CurrentPlayingEventId);
        if(lEvent)
        {
            return lEvent.GetLeaderBoardType();
        }
        return LeaderBoardType.Default;
   }
    
   public CEventLeaderBoardData GetLeaderboardData()
   {
        return GetLeaderboardData(m_CurrentPlayingEventId);
   }
   public CEventLeaderBoardData GetLeaderboardData(int a_eventId)
   {
        CEventBase lEvent = GetEventByID(a_eventId);
        if(lEvent)
        {
            return lEvent.GetLeaderboardData();
        }
        return null;
   }
   public CEventLeaderBoardRewards GetRewards(int a_index)
   {
        CEventBase lEvent = GetEventByID(m_CurrentPlayingEventId);
        if(lEvent)
        {
            return lEvent.GetRewards(a_index);
        }
        return null;
   }
   public int GetRewardsCount()
   {
        CEventBase lEvent = GetEventByID(m_CurrentPlayingEventId);
        if(lEvent)
        {
            return lEvent.GetRewardsCount();
        }
        return 0;
   }

    public CEventRewards GetEventRewards(eEventRewardsTypes aType, int aNthWinCount = 0)
    {
        CEventBase lEvent = GetEventByID(m_CurrentPlayingEventId);
        if (lEvent)
        {
            return lEvent.GetEventRewards(aType, aNthWinCount);
        }
        return null;
    }

   #endregion

   #region EventManagerDataSetup
   public void ClearEvents()
   {
        // Only event definitions are cleared. User save data stays, and FlushUserEventData removes
        // the records of events that are no longer listed.
        m_lstEvents.Clear();
   }
   public void AddEvent(CEventBase eventVO)
   {
        DebugUtils.Log("EventManager:Addevent ::" + eventVO, 2, DebugCategory.EVENTS);
        m_lstEvents.Add(eventVO);
   }
    private CEventBase GetEventByID(int a_EventId)
    {
        // Linear search that returns the first event whose id matches. Duplicate ids therefore
        // resolve to the earliest entry, and a miss logs a warning with the whole list and returns
        // null.
        CEventBase lEvent = null;
        bool lCheckfailure = false;
        for(int lCounter = 0 ; lCounter < m_lstEvents.Count; lCounter++)
        {
            if(m_lstEvents[lCounter].GetId() == a_EventId)
            {
                lEvent = m_lstEvents[lCounter];
                lCheckfailure = true;
                break;
            }
        }
        if (!lCheckfailure)
        {
            Debug.LogWarning("Unable to find event ID:" + a_EventId + "\nData:" + m_lstEvents.ToText());
        }
        return lEvent;
    }

   // user save 
   /// <summary>
   /// this should be called after load event user profile called , with out this call ,other methods wont 
   /// work 
   /// </summary>
   /// <param name="a_eventId"></param>
   /// <returns></returns>
    public bool IsUserEventDataPresent(int a_eventId)
    {
        return (GetUserSaveByID(a_eventId) != null);
    }

    private CEventUserData GetUserSaveByID(int a_EventId)
    {
        // A record matches when it reports that it is playing the given event id. The first such
        // record wins, and null means the player has never selected that event.
        CEventUserData lUserSave = null;
        for (int lCounter = 0; lCounter < m_UserSaveData.Count; lCounter++)
        {
            if (m_UserSaveData[lCounter].IsEventBeingPlayed(a_EventId))
            {
                lUserSave = m_UserSaveData[lCounter];
                break;
            }
        }
        return lUserSave;
    }
    public void FlushUserEventData()
    {
        // The first list holds the ids of live events and the second holds the ids the saves refer
        // to. What remains in the second list after subtracting the first is stale save data.
        List<int> loclstEvntsP = new List<int>();
        List<int> loclstEvntsU = new List<int>();
        for(int lLstCtr = 0; lLstCtr < m_lstEvents.Count ; lLstCtr++)
        {
            CEventBase lEvntBase = m_lstEvents[lLstCtr];
            if(lEvntBase)
            {
                int la_evtId = lEvntBase.GetId();
                loclstEvntsP.Add(la_evtId);
            }
        }
        for(int lLstCtr = 0 ; lLstCtr < m_UserSaveData.Count ; lLstCtr++)
        {
            // Every active id from every save record is gathered, so an id shared by two records
            // appears twice.
            loclstEvntsU.AddRange(m_UserSaveData[lLstCtr].M_ActivePlayedEventIds);
        }
        for(int lLstCtr = 0 ; lLstCtr < loclstEvntsP.Count ; lLstCtr++)
        {
            // List.Remove deletes only the first occurrence. For example, with live events [1,2]
            // and saved ids [1,3,3,2], the result is [3,3], and event 3's data gets two removal
            // requests.
            loclstEvntsU.Remove(loclstEvntsP[lLstCtr]);
        }
        DebugUtils.Log("Extra data present for idds :" + loclstEvntsU.ToText(), 12, DebugCategory.EVENTS);
        for(int lLstCtr = 0 ; lLstCtr < loclstEvntsU.Count ; lLstCtr++)
        {
            RemoveEventData(loclstEvntsU[lLstCtr]);
        }
    }
    public void RemoveEventData(int a_eventId)
    {
        DebugUtils.Log("Removing event data :" + a_eventId, 12, DebugCategory.EVENTS);
        CEventUserData lSaveIns = GetUserSaveByID(a_eventId);
        if(lSaveIns)
        {
            // The profile is saved only when the record reports a successful removal, so a miss
            // does not trigger a storage write.
            bool a_success = lSaveIns.RemoveEventData(a_eventId);
            if(a_success)
            {
                SaveProfile();
            }
        }
    }
    private CEventSaveBase GetSaveDataFromID(int a_EventId)
    {
        CEventSaveBase lSave = null;
        // Two-step lookup: first find the save record that plays the event, then ask it for that
        // event's save entry. Each step returns null on a miss.
        CEventUserData lUserSave = GetUserSaveByID(a_EventId);
        if (lUserSave)
        {
            lSave = lUserSave.GetSaveInfo(a_EventId);
        }
        return lSave;
    }

    // event validation 
    public bool IsEventAvailable()
    {
        // True whenever at least one event definition is loaded, whether or not it has started or
        // ended.
        return (m_lstEvents.Count > 0) ? true : false;
    }
    public bool IsEventStarted()
    {
        // This checks the first listed event rather than the current one, so the answer does not
        // depend on which event the player selected.
        DateTime? ldtStartTime = GetStartTime(GetFirstEventID());
        if(ldtStartTime.HasValue)
        {
            long lttsCurrentTime = MBSingleton<CGameTimer>.Instance.serverTimeAdjusted;
            DateTime ldtCurrentTime = CTimeStampConversion.ConvertFromUnixTimestamp(lttsCurrentTime);
            DebugUtils.Log("IsEventStarted::Start time :" + ldtStartTime + "\tNow:" + ldtCurrentTime, 12, DebugCategory.EVENTS);
            // A start time that is now or in the past gives zero or negative milliseconds. For
            // example, a start 5 seconds ago gives -5000, so the event counts as started.
            TimeSpan lStartTimediff = (ldtStartTime.Value - ldtCurrentTime);
            DebugUtils.Log(lStartTimediff.TotalMilliseconds, 12, DebugCategory.CRITICAL);
            if (lStartTimediff.TotalMilliseconds <= 0)
            {
                return true;
            }
        }
        return false;
    }
    public bool IsEventFinished()
    {
        // Like IsEventStarted, this uses the first listed event. With no events the id is -1, and
        // GetEndTime returns the current server time.
        DateTime? ldtEndTime = GetEndTime(GetFirstEventID());
        long lttsCurrentTime = MBSingleton<CGameTimer>.Instance.serverTimeAdjusted;
        DateTime ldtCurrentTime = CTimeStampConversion.ConvertFromUnixTimestamp(lttsCurrentTime);
        TimeSpan lttsTimeSpan = ldtEndTime.Value - ldtCurrentTime;
        DebugUtils.Log("IsEventFinished::End time :" + ldtEndTime + "\tNow:" + ldtCurrentTime + "ts:" + lttsTimeSpan, 12, DebugCategory.EVENTS);

        if (ldtEndTime.HasValue)
        {
            // The event is finished once its end time is at or before now. In the no-event case,
            // the span between the two server-time readings is zero or negative, so this returns
            // true.
            if (lttsTimeSpan.TotalMilliseconds <= 0)
            {
                return true;
            }
        }
        return false;
    }
    
    #endregion

    public int GetCurrentEventId()
    {
        return m_CurrentPlayingEventId;
    }

    public int GetFirstEventID()
    {
        // Returns -1 for an empty list, which is the same value as the "no event selected" default
        // of m_CurrentPlayingEventId.
        return (m_lstEvents.Count > 0) ? (m_lstEvents[0].GetId()) : (-1);
    }

    public void ObjectFromJsonUserProfile(string a_json)
    {
    }

    public string ObjectToJsonUserProfile()
    {
        string a_json = string.Empty;
        // Only the user save records are serialized; event definitions and the current id are not
        // part of this JSON.
        a_json = JsonFx.Json.JsonWriter.Serialize(m_UserSaveData);
        DebugUtils.Log("ObjectToJsonUserProfile::\n" + a_json, 12, DebugCategory.EVENTS);
        return a_json;
    }
    public void SetCurrenteventID(int a_id)
    {
        m_CurrentPlayingEventId = a_id;
    }

    public void EventSelected(int a_EventId, int a_type)
    {
        CEventUserData lUserSave = GetUserSaveByID(a_EventId);
        // The current id is set before anything else so that later lookups, including the
        // leaderboard refresh at the end, act on the newly chosen event.
        SetCurrenteventID(a_EventId);
        // A new save entry is created only the first time an event is selected. Selecting an event
        // again keeps its progress untouched.
        if (lUserSave == null)
        {
            DebugUtils.Log("Event data created :" + a_EventId, 12, DebugCategory.EVENTS);
            CEventUserData l_userData = null;
            // A record is created only when none exist; otherwise the event is attached to the
            // first record.
            if (m_UserSaveData.Count <= 0)
            {
                l_userData = new CEventUserData();
                m_UserSaveData.Add(l_userData);
            }
            else
            {
                l_userData = m_UserSaveData[0];
            }
            CEventSaveBase l_userSaveData = l_userData.EventSelected(a_EventId, a_type);

            // The record may return no save entry. In that case tour initialisation is skipped,
            // but the profile is still saved.
            if (l_userSaveData != null)
                l_userSaveData.InitUserSaveWithTourInfo(_tourdata);

            SaveProfile();
        }

        // Leaderboard rankings are requested on every selection, including re-selection of an
        // event that already has data.
        CLeaderBoardInfo.GetInfoCurrentEvent();
    }

    public void ReplayTournament()
    {
        // A positive stored country id is applied as the selected team and then cleared to 0. This
        // way a replay restores the previous team only once.
        if (EventSessionVars.PREV_COUNTRY_ID > 0)
        {
            SetSelectedTeam(EventSessionVars.PREV_COUNTRY_ID);
            EventSessionVars.PREV_COUNTRY_ID = 0;
        }
        // The transition state has to be set before the skip callback, because the callback is
        // what drives the scene change.
        CSceneLoadingHandler._WdsTransitionState = CGameState.StateEvents.EVENTS_PROGRESS_STATE;
        CGameFSM.Instance.ScoreClickSkipCallback();
    }

    public string GetUniqueMatchId()
    {
        // Builds a key made of the event id, the two-digit country id and the match id, then adds
        // a per-key counter. For example, event 5, country 7 and match 3 give "5073", which
        // becomes "5073_5_n" where n is the counter returned for 5073.
        int l_currEventId = GetCurrentEventId();
        // This needs save data for the current event, since the match id is read from index 1 of
        // the returned array.
        int[] l_MatchInfo = GetCurrentMatchInfo();
        int l_ctryId = GetPlayingCountryId();
        string l_teamCntryIdStr = l_ctryId.ToString();
        int l_matchId = l_MatchInfo[1];
        // Single-digit country ids get a leading zero, so country 7 becomes "07" and country 12
        // stays "12".
        if (l_ctryId < 10) { l_teamCntryIdStr = l_teamCntryIdStr.Insert(0, "0"); }
        string l_qMatchString = string.Empty + l_currEventId + l_teamCntryIdStr + l_matchId;
        int l_qCounter;
        if (m_EventDmoUnq != null)
        {
            // identify match as unique
            l_qCounter = m_EventDmoUnq.GetId(l_qMatchString.ToInt(0));
            l_qMatchString = l_qMatchString + "_" + l_currEventId + "_" + l_qCounter;
        }
        return l_qMatchString;
    }

    public void MatchStarted(bool a_replay, int stage, int match)
    {
        // This callback and the gameplay callbacks after it forward the current event id to the
        // save record. Here a missing record is silently ignored, while the later ones log a
        // warning.
        CEventUserData lUserSave = GetUserSaveByID(m_CurrentPlayingEventId);
        if (lUserSave)
        {
            lUserSave.MatchStarted(m_CurrentPlayingEventId, a_replay, stage, match);
        }
    }

    public void StartedHumanInnings(int aInningValue, bool isBatting)
    {
        CEventUserData lUserSave = GetUserSaveByID(m_CurrentPlayingEventId);
        if (lUserSave)
        {
            lUserSave.StartedHumanInnings(m_CurrentPlayingEventId, aInningValue, isBatting);
        }
        else
        {
            Debug.LogWarning("EvetnManager:: EventUserData not found for Id:" + m_CurrentPlayingEventId);
        }

        // The profile update is sent whether or not a save record was found, so the innings start
        // always reaches storage.
        Singleton<StorageManager>.Instance.UpdateCommonCollection(LoadUpdateNetworkCall.UpdateUserProfile);
    }

    public void EndHumanInnings(int aInningvalue, bool isBatting)
    {
        CEventUserData lUserSave = GetUserSaveByID(m_CurrentPlayingEventId);
        if (lUserSave)
        {
            lUserSave.EndHumanInnings(m_CurrentPlayingEventId, aInningvalue, isBatting);
        }
        else
        {
            Debug.LogWarning("EvetnManager:: EventUserData not found for Id:" + m_CurrentPlayingEventId);
        }
    }

    public void WicketTaken(string[] param)
    {
        CEventUserData lUserSave = GetUserSaveByID(m_CurrentPlayingEventId);
        if (lUserSave)
        {
            lUserSave.WicketTaken(m_CurrentPlayingEventId, param);
        }
        else
        {
            Debug.LogWarning("EvetnManager:: EventUserData not found for Id:" + m_CurrentPlayingEventId);
        }
    }

    public void MatchFinished(bool PlayerWon)
    {
        CEventUserData lUserSave = GetUserSaveByID(m_CurrentPlayingEventId);
        if (lUserSave)
        {
            lUserSave.MatchFinished(m_CurrentPlayingEventId, PlayerWon);
        }
        else
        {
            Debug.LogWarning("EvetnManager:: EventUserData not found for Id:" + m_CurrentPlayingEventId);
        }

        // After a match, the rankings are refreshed first, and then the profile update is queued
        // with StorageManager.
        CLeaderBoardInfo.GetInfoCurrentEvent();

        Singleton<StorageManager>.Instance.UpdateCommonCollection(LoadUpdateNetworkCall.UpdateUserProfile);
    }

    public void SeasonEnd(bool PlayerWon)
    {
        CEventUserData lUserSave = GetUserSaveByID(m_CurrentPlayingEventId);
        if (lUserSave)
        {
            lUserSave.SeasonEnd(m_CurrentPlayingEventId, PlayerWon);
        }
        else
        {
            Debug.LogWarning("EvetnManager:: EventUserData not found for Id:" + m_CurrentPlayingEventId);
        }
    }

    public void OverFinished(string[] param)
    {
        CEventUserData lUserSave = GetUserSaveByID(m_CurrentPlayingEventId);
        if (lUserSave)
        {
            lUserSave.OverFinished(m_CurrentPlayingEventId, param);
        }
        else
        {
            Debug.LogWarning("EvetnManager:: EventUserData not found for Id:" + m_CurrentPlayingEventId);
        }
    }

    public void TournamentFinished(bool a_UserWon)
    {

        CEventUserData lUserSave = GetUserSaveByID(m_CurrentPlayingEventId);
        if (lUserSave)
        {

            // The result is recorded first, then the save is reinitialised from the tour data, so
            // the next tournament starts from fresh tour state.
            lUserSave.TournamentFinished(m_CurrentPlayingEventId, a_UserWon);
            lUserSave.InitUserSaveWithTourInfo(m_CurrentPlayingEventId, _tourdata);
        }
        else
        {
            Debug.LogWarning("EvetnManager:: EventUserData not found for Id:" + m_CurrentPlayingEventId);
        }
        // The profile is saved even when no save record was found.
        SaveProfile();

        CLeaderBoardInfo.GetInfoCurrentEvent();
    }

    public void EventFinished()
    {
        // This overload finishes the first listed event, not the current one.
        EventFinished(GetFirstEventID());
    }

    public void EventFinished(int a_EventId)
    {
        CEventUserData lUserSave = GetUserSaveByID(a_EventId);
        if (lUserSave)
        {
            lUserSave.EventFinished(a_EventId);
            if(m_EventDmoUnq != null)
            {
                // Resetting the counter makes unique match ids restart for the next event. It
                // happens only when a save record for this event exists.
                m_EventDmoUnq.Reset();
            }
        }
        else
        {
            Debug.LogWarning("EvetnManager:: EventUserData not found for Id:" + m_CurrentPlayingEventId);
        }
        SaveProfile();
    }

    /// <summary>
    /// This is static, so code without the instance can call it; it delegates entirely to
    /// StorageManager.
    /// </summary>
    public static void SaveProfile()
    {
        Singleton<StorageManager>.Instance.SaveOrUpdateUserDataForEvents();
    }

#region emptyMethods
    /// <summary>
    /// The methods in this region query the current event's save record. When none exists they
    /// return a neutral default: false, 0, -1, null or -2.
    /// </summary>
    public bool IsEventWon()
    {
        bool l_return = false;
        CEventUserData lUserSave = GetUserSaveByID(m_CurrentPlayingEventId);
        if (lUserSave)
        {
            l_return = lUserSave.IsEventWon(m_CurrentPlayingEventId);
        }
        return l_return;
    }

    public int GetTrophiesWon()
    {
        return GetTrophiesWon(m_CurrentPlayingEventId);
    }

    public int GetTrophiesWon(int a_eventID)
    {
        int l_return = 0;
        CEventUserData lUserSave = GetUserSaveByID(a_eventID);
        if (lUserSave)
        {
            l_return = lUserSave.GetTrophiesWon(a_eventID);
        }
        return l_return;
    }

    public bool IsTournamentLost()
    {
        bool l_return = false;
        CEventUserData lUserSave = GetUserSaveByID(m_CurrentPlayingEventId);
        if (lUserSave)
        {
            l_return = lUserSave.IsTournamentLost(m_CurrentPlayingEventId);
        }
        return l_return;
    }

    public void TournamentOverSanityCheck()
    {
        CEventUserData lUserSave = GetUserSaveByID(m_CurrentPlayingEventId);
        if (lUserSave)
        {
            lUserSave.TournamentOverSanityCheck(m_CurrentPlayingEventId);
        }
    }

    public int GetMatchesPlayed()
    {
        // -2 marks "no save record", which is distinct from any count the record could report.
        int lMatchesPlayed = -2;
        CEventUserData lUserSave = GetUserSaveByID(m_CurrentPlayingEventId);
        if (lUserSave)
        {
            lMatchesPlayed = lUserSave.GetMatchesPlayed(m_CurrentPlayingEventId);
        }

        return lMatchesPlayed;
    }

    public int GetPlayingCountryId()
    {
        // -1 means no save record exists for the current event. GetUniqueMatchId and the match
        // reports embed this value as it is.
        int l_CountryID = -1;
        CEventUserData lUserSave = GetUserSaveByID(m_CurrentPlayingEventId);
        if (lUserSave)
        {
            l_CountryID = lUserSave.GetPlayingCountryId(m_CurrentPlayingEventId);
        }
        return l_CountryID;
    }

    /// <summary>
    /// for getting currency details only when 
    /// event is being played,  else you need 
    /// to use overloaded method 
    /// </summary>
    /// <returns></returns>
    public CEventRewards GetAchievableRewards()
    {
        CEventRewards l_CER = null;
        CEventUserData lUserSave = GetUserSaveByID(m_CurrentPlayingEventId);
        if (lUserSave)
        {
            l_CER = lUserSave.GetAchievableRewards(m_CurrentPlayingEventId);
        }
        return l_CER;
    }

    public CEventRewards GetInventoryRewards(bool a_buffer)
    {
        // This uses the current event; the overload below accepts any event id. The a_buffer flag
        // is passed through unchanged.
        return GetInventoryRewards(m_CurrentPlayingEventId, a_buffer);
    }

    public CEventRewards GetInventoryRewards(int a_eventId, bool a_buffer)
    {
        CEventRewards l_CER = null;
        CEventUserData lUserSave = GetUserSaveByID(a_eventId);
        if (lUserSave)
        {
            l_CER = lUserSave.GetInventoryRewards(a_eventId, a_buffer);
        }
        return l_CER;
    }
    public int GetXP()
    {
        int l_xp = 0;
        CEventUserData lUserSave = GetUserSaveByID(m_CurrentPlayingEventId);
        if (lUserSave)
        {
            l_xp = lUserSave.getXP(m_CurrentPlayingEventId);
        }
        return l_xp;
    }

    public void TriggerMatch(int a_userTeam, int a_opponentTeam)
    {
        // The team ids are not used; the match-start report takes its teams from the current save
        // data and from CTeamStrengthManager.
        SendMatchStartDmo();
    }
    public int[] GetCurrentMatchInfo()
    {
        CEventUserData lUserSave = GetUserSaveByID(m_CurrentPlayingEventId);
        if (lUserSave)
        {
            // Callers index this array directly, as GetUniqueMatchId reads element 1, so it can be
            // null only when the current event has no save data.
            return lUserSave.GetCurrentMatchInfo(m_CurrentPlayingEventId);
        }
        return null;
    }

    public void SetSelectedTeam(int a_teamID)
    {
        CEventUserData lUserSave = GetUserSaveByID(m_CurrentPlayingEventId);
        if (lUserSave)
        {
            lUserSave.SetSelectedTeam(m_CurrentPlayingEventId, a_teamID);
        }
    }

    public int GetSelectedTeam()
    {
        CEventUserData lUserSave = GetUserSaveByID(m_CurrentPlayingEventId);
        if (lUserSave)
        {
            return lUserSave.GetSelectedTeam(m_CurrentPlayingEventId);
        }
        // -1 is returned when the current event has no save data, the same sentinel that
        // GetPlayingCountryId uses.
        return -1;
    }

    private void InitUserSaveWithTourInfo(CWorldTourData _tourdata)
    {
        CEventUserData lUserSave = GetUserSaveByID(m_CurrentPlayingEventId);
        if (lUserSave)
        {
            // Delegates with the current id. The record decides how the tour data seeds its save
            // entry.
            lUserSave.InitUserSaveWithTourInfo(m_CurrentPlayingEventId, _tourdata);
        }
        else
        {
            DebugUtils.Warning("EventManager::InitUserSaveWithTourInfo, user data not found:Current playing ID:" + m_CurrentPlayingEventId);
        }
    }

    void InitWorldTourInfo()
    {

    }

    private void ResetWDSTourData()
    {
        // Fixture 0 keeps its team ids and only has its winners cleared to -1. Fixtures 1 to 3
        // also have both team ids cleared to 0, so later rounds are filled again as results come
        // in.
        foreach (CWorldTourTeam _tourTeam in _tourdata.Tour.m_lstOfSeason[0].m_lstOfFixtures[0].m_lstOfTeam)
        {
            _tourTeam.m_winningTeamID = -1;
        }
        foreach (CWorldTourTeam _tourTeam in _tourdata.Tour.m_lstOfSeason[0].m_lstOfFixtures[1].m_lstOfTeam)
        {
            _tourTeam.m_team1ID = 0;
            _tourTeam.m_team2ID = 0;
            _tourTeam.m_winningTeamID = -1;
        }
        foreach (CWorldTourTeam _tourTeam in _tourdata.Tour.m_lstOfSeason[0].m_lstOfFixtures[2].m_lstOfTeam)
        {
            _tourTeam.m_team1ID = 0;
            _tourTeam.m_team2ID = 0;
            _tourTeam.m_winningTeamID = -1;
        }
        foreach (CWorldTourTeam _tourTeam in _tourdata.Tour.m_lstOfSeason[0].m_lstOfFixtures[3].m_lstOfTeam)
        {
            _tourTeam.m_team1ID = 0;
            _tourTeam.m_team2ID = 0;
            _tourTeam.m_winningTeamID = -1;
        }
    }
    #endregion
   public void OnInstanceCreated()
   {
        // Called once the singleton instance exists. It prepares the unique-match counter so that
        // GetUniqueMatchId can number matches.
        InitWorldTourInfo();
        if(m_EventDmoUnq != null)
        {
            m_EventDmoUnq.Init();
        }
   }
    private void OnDestroy()
    {
        
    }

    private void SendMatchStartDmo()
    {
        // The match description is "team_myStrength_oppStrength", for example "TeamA_80_75". It is
        // empty before the first underscore when the country id matches no team.
        int l_myStrength = CTeamStrengthManager.teamStrengthManager.getMyteamStrength();
        int l_oppStrength = CTeamStrengthManager.teamStrengthManager.getOppTeamStrength();
        CIGTeam l_ctrSelected = CGameFSM.Instance.TeamData.GetTeamByID(GetPlayingCountryId());
        string l_teamName = string.Empty;
        if(l_ctrSelected != null)
        {
            l_teamName = l_ctrSelected.m_strTeamName;
        }
        string l_matchDesc = l_teamName + "_" + l_myStrength + "_" + l_oppStrength;
        // Posts the start action with the unique match id, the description and the player's
        // current experience level as a string.
        Singleton<IXVANIAEventPost>.Instance.PostGameActions("wds", "start", GetUniqueMatchId(), l_matchDesc, "" + CExperiencePointsSystem.p_ExperiencePointsInstance.GetUserCurrentLevel(), "0");
    }

    public void SendMatchDMO(string action)
    {
        string evtaction1 = string.Empty;
        string evtaction3 = string.Empty;
        string evtaction5 = string.Empty;

        // The score manager supplies both sides' totals. The report is assembled from the user and
        // opponent match data and posted under the caller's action name.
        CMatchScoreManager lScoreManager = CGameFSM.Instance.MatchScoreManager;
        int lUserScore = lScoreManager.m_UserMatchData.m_TotalScore;
        int lOppScore = lScoreManager.m_OpponentMatchData.m_TotalScore;

        evtaction1 = "wds";
        int l_CurrentCountryId = MBSingleton<CEventsManager>.Instance.GetPlayingCountryId();
        evtaction3 = MBSingleton<CEventsManager>.Instance.GetUniqueMatchId();
        int myTeamStrength = CTeamStrengthManager.teamStrengthManager.getMyteamStrength();
        // Field order: country, user runs, user wickets, opponent balls bowled, opponent runs,
        // opponent wickets, user balls bowled, team strength. For example,
        // 7_150_4_120_140_9_118_80.
        evtaction5 = l_CurrentCountryId + "_" + lUserScore + "_" + lScoreManager.m_UserMatchData.m_TotalWickets + "_" + lScoreManager.m_OpponentMatchData.m_BallsBowled
            + "_" + lOppScore + "_" + lScoreManager.m_OpponentMatchData.m_TotalWickets + "_" +
            lScoreManager.m_UserMatchData.m_BallsBowled + "_" + myTeamStrength;

        Singleton<IXVANIAEventPost>.Instance.PostGameActions(evtaction1, action, evtaction3, evtaction5, "" + CExperiencePointsSystem.p_ExperiencePointsInstance.GetUserCurrentLevel(), "" + 0);
    }

    public static void SendEventEndLeaderboardInfo(int aLeaderboardPosition, int aDpEarned)
    {
        // Static report of the final leaderboard position and points earned, sent in separate
        // slots of the same posting call that match reports use.
        Singleton<IXVANIAEventPost>.Instance.PostGameActions("wds", "event_end", aLeaderboardPosition.ToString(), string.Empty, aDpEarned.ToString(), "0");
    }

    #region Console commands
    /// <summary>
    /// Registered as the console command "show wds save"; it dumps the save records to the events
    /// log.
    /// </summary>
    [FunctionCaller("show wds save")]
    public void Showsave()
    {
        DebugUtils.Log(m_UserSaveData.ToText(), 12, DebugCategory.EVENTS);
    }

    public void LogData()
    {
        DebugUtils.Log("Current Event ID::m_CurrentPlayingEventId::" + m_CurrentPlayingEventId, 12, DebugCategory.EVENTS);
        DebugUtils.Log("event::" + m_lstEvents.ToText(), 12, DebugCategory.EVENTS);
        DebugUtils.Log("user::" + m_UserSaveData.ToText(), 12, DebugCategory.EVENTS);
    }
    #endregion Console commands
}


public static class CLeaderBoardInfo
{

    public static void GetInfoCurrentEvent()
    {
        // The name comes from the current event. If none is selected, the placeholder name from
        // GetLeaderBoardName is requested.
        CLeaderBoardInfo.GetInfo(MBSingleton<CEventsManager>.Instance.GetLeaderBoardName());
    }

    public static void GetInfo(string  a_name)
    {
        Singleton<ScoreManager>.Instance.GetLeaderboardRankingsForEvent(a_name);
    }
}


//*************************************CRewardsHandler ***************************

public class CRewardsHandler
{
	public CRewardsHandler()
	{
	}
    
    /// <summary>
    /// Fixed currency table: MatchWin gives 20 silver, TournamentWin gives 180 silver, and
    /// MainEventWin gives 700 gold or 800 silver. Every other type or currency pair returns false
    /// with an amount of 0.
    /// </summary>
    public static bool IsCurrencyRewardPossible(eEventRewardsTypes a_type, GameCurrency a_curType, out int a_currency)
    {
        bool l_status = false;
        a_currency = 0;
        switch( a_type )
        {
            case eEventRewardsTypes.MatchWin :
                if(a_curType == GameCurrency.SILVER)
                {
                    a_currency = 20;
                    l_status = true;
                }
                break;
            case eEventRewardsTypes.TournamentWin :
                if(a_curType == GameCurrency.SILVER)
                {
                    a_currency = 180;
                    l_status = true;
                }
                break;
            case eEventRewardsTypes.MainEventWin :
                if(a_curType == GameCurrency.GOLD)
                {
                    a_currency = 700;
                    l_status = true;
                }
                else if(a_curType == GameCurrency.SILVER)
                {
                    a_currency = 800;
                    l_status = true;
                }
                break;
            case eEventRewardsTypes.NthMatchWin :
                break;
            case eEventRewardsTypes.NthTournamentWin :
                break;
            default :
                break;
        }
        return l_status;
    }

    /// <summary>
    /// chance of getting card
    /// 20% for match win
    /// 0% for tournament win
    /// 100% for main event win
    /// </summary>
    /// <param name="a_type"></param>
    /// <param name="a_countryId"></param>
    /// <param name="aCard"></param>
    /// <param name="level"></param>
    /// <returns></returns>
    public static bool IsCardRewardPossible(eEventRewardsTypes a_type, int a_countryId ,out int aCard, out int level)
    {
        bool lPosible = false;
        // Random.Range on floats draws from 0 to 1 inclusive. A reward is granted when the draw is
        // at or below the type's percentage, so 1 always succeeds.
        float l_chance = UnityEngine.Random.Range(0f, 1f);
        float l_percentage = 0;
        aCard = 0;
        // Types without a case keep level 1 and a percentage of 0.
        level = 1;
        switch( a_type )
        {
            case eEventRewardsTypes.MatchWin :
                level = CIGModelPlayer.EPlayerLevel.Level2.ToInt();
                l_percentage = 0.20f;
                break;
            case eEventRewardsTypes.TournamentWin :
                level = CIGModelPlayer.EPlayerLevel.Level7.ToInt();
                l_percentage = 0.0f;
                break;
            case eEventRewardsTypes.MainEventWin :
                level = CIGModelPlayer.EPlayerLevel.Level7.ToInt();
                l_percentage = 1f;
                break;
        }
        if(l_chance <= l_percentage)
        {
            // The card is picked from the tier derived from the level: Level2 draws from one tier
            // and Level7 from a higher one.
            aCard = GetCard(level);
            lPosible = true;
        }
        return lPosible;
    }

    public static int GetCard(int lvl = 0)
    {        
        CPlayerData l_RandomCard = new CPlayerData();
        // Integer division groups levels by three: levels 0 to 2 give tier 0, and level 7 gives
        // tier 2.
        int tier = lvl / 3;

        List<CPlayerData> l_lstEligibleCards = Singleton<CMasterTables>.Instance.GetPlayerDataList(CUserInventory.CardFilter.Tier, tier, -1, -1, -1);
        int l_cardIndex = 0;
        // The integer Random.Range excludes its upper bound, so the index is always a valid
        // position in a non-empty list.
        l_cardIndex = UnityEngine.Random.Range(0, l_lstEligibleCards.Count);
        l_RandomCard = l_lstEligibleCards[l_cardIndex];

        // adjust based on level 
        int l_diff = lvl - l_lstEligibleCards[l_cardIndex].CurrentLevel;
        l_RandomCard.m_BattingLevel = l_RandomCard.m_BattingLevel + l_diff;
        l_RandomCard.m_BowlingLevel = l_RandomCard.m_BowlingLevel + l_diff;
        return l_RandomCard.m_Id;
    }

    public static int GetCardCountry(int level = 1, int a_countryId = 0) // no tier concept level base
    {
        CPlayerData l_RandomCard = new CPlayerData();
        // Same selection as GetCard, but the eligible cards are filtered by team id instead of
        // tier, and the level is taken directly from the argument.
        List<CPlayerData> l_lstEligibleCards = Singleton<CMasterTables>.Instance.GetPlayerDataList(CUserInventory.CardFilter.Team, a_countryId, -1, -1, -1);
        int l_cardIndex = 0;
        l_cardIndex = UnityEngine.Random.Range(0, l_lstEligibleCards.Count);
        l_RandomCard = l_lstEligibleCards[l_cardIndex];

        int l_diff = level - l_lstEligibleCards[l_cardIndex].CurrentLevel;
        l_RandomCard.m_BattingLevel = l_RandomCard.m_BattingLevel + l_diff;
        l_RandomCard.m_BowlingLevel = l_RandomCard.m_BowlingLevel + l_diff;
        return l_RandomCard.m_Id;
    }
}
