using System;
using System.Collections.Generic;
/// <summary>
/// This is user save data for events , Single save kept the track of all events played. Save data is a subset for single event.
/// </summary>
/// <seealso cref="CEventSaveBase"/>
[Serializable]
public class CEventUserData {
    #region data_types
    /// <summary>
    /// The m_current played event identifiers.
    /// </summary>
    [UnityEngine.SerializeField]
    List<int> m_CurrentPlayedEventIds = new List<int>();
    
    /// <summary>
    /// The m_last played event identifier.
    /// </summary>
    [UnityEngine.SerializeField]
    int m_LastPlayedEvent = -1;

    /// <summary>
    /// The m_current type of the event playing.
    /// </summary>
    [UnityEngine.SerializeField]
    int m_CurrentEventType = -1;

    /// <summary>
    /// The m_save data.
    /// </summary>
    [UnityEngine.SerializeField]
    List<CEventSaveBase> m_SaveData = new List<CEventSaveBase>();
    #endregion

    #region ctor
    /// <summary>
    /// Default ctor.
    /// </summary>
    /// 
    public CEventUserData()
    {

    }
    #endregion

    #region methods
    /// <summary>
    /// Adds the save.
    /// </summary>
    /// <param name="save">Save.</param>
    public void AddSave(CEventSaveBase save)
    {
        this.m_SaveData.Add(save);
    }

    public void Init()
    {

    }

    /// <summary>
    /// Events the selected.
    /// </summary>
    /// <param name="a_EventId">A event identifier.</param>
    /// <param name="a_type">A type.</param>
    public virtual CEventSaveBase EventSelected(int a_EventId, int a_type)
    {
        CEventSaveBase save = null;
        for (int i = 0; i < this.M_ActivePlayedEventIds.Count; ++i)
        {
            if (a_EventId == this.M_ActivePlayedEventIds[i])
            {
                return save;
            }
        }

        // Type and last event are updated even when no save ends up being created.
        this.CurrentEventType = a_type;
        this.LastPlayedEvent = a_EventId;

        // No event type has a case yet, so save stays null and the warning below is always logged.
        switch (a_type)
        {
            default:
                DebugUtils.Warning("EventUserData::EventSelected, Invalid event type:" + a_type);
                break;
        }

        // The id is added to the active list only together with a stored save, keeping both
        // collections aligned.
        if (save)
        {
            M_ActivePlayedEventIds.Add(a_EventId);
            save.EventSelected(a_EventId, a_type);
            AddSave(save);
        }
        else
        {
            DebugUtils.Warning("EventUserData::EventSelected, event data not created :" + a_type + " ID:" + a_EventId);
        }
        return save;

    }
    /// <summary>
    /// Matches the started.
    /// </summary>
    /// <param name="a_EventId">A event identifier.</param>
    /// <param name="stage">Stage.</param>
    /// <param name="match">Match.</param>
    public virtual void MatchStarted(int a_EventId, bool a_replay, int stage, int match)
    {
        CEventSaveBase save = GetSaveInfo(a_EventId);
        if (save)
        {
            save.MatchStarted(a_replay, stage, match);
        }

    }

    /// <summary>
    /// What should be done when human player innings has started ?
    /// </summary>
    /// <param name="a_EventId">A event identifier.</param>
    /// <param name="aInningValue">A inning value.</param>
    /// <param name="isBatting">If set to <c>true</c> is batting.</param>
    public virtual void StartedHumanInnings(int a_EventId, int aInningValue, bool isBatting)
    {
        CEventSaveBase save = GetSaveInfo(a_EventId);
        if (save)
        {
            save.StartedHumanInnings(aInningValue, isBatting);
        }
        else
        {
            UnityEngine.Debug.LogWarning("EventUserData:: save info not found for " + a_EventId);
        }
    }
    /// <summary>
    /// End innings.
    /// </summary>
    /// <param name="a_EventId">A event identifier.</param>
    /// <param name="aInningvalue">A inningvalue.</param>
    /// <param name="isBatting">If set to <c>true</c> is batting.</param>
    public virtual void EndHumanInnings(int a_EventId, int aInningvalue, bool isBatting)
    {
        CEventSaveBase save = GetSaveInfo(a_EventId);
        if (save)
        {
            save.EndHumanInnings(aInningvalue, isBatting);
        }
        else
        {
            UnityEngine.Debug.LogWarning("EventUserData:: save info not found for " + a_EventId);
        }
    }

    public void WicketTaken(int a_EventId, string[] param)
    {
        CEventSaveBase save = GetSaveInfo(a_EventId);
        if (save)
        {
            save.WicketTaken(param);
        }
        else
        {
            UnityEngine.Debug.LogWarning("EventUserData,WicketTaken :: save info not found for " + a_EventId);
        }
    }

    /// <summary>
    /// This method is called when a match is finished.
    /// </summary>
    /// <param name="a_EventId">A event identifier.</param>
    /// <param name="PlayerWon">If set to <c>true</c> player won.</param>
	public virtual void MatchFinished(int a_EventId, bool PlayerWon)
	{
		CEventSaveBase save = GetSaveInfo(a_EventId);
		if (save)
		{
			save.MatchFinished(PlayerWon);
		}
		else
		{
			UnityEngine.Debug.LogWarning("EventUserData:: save info not found for " + a_EventId);
		}
	}

    /// <summary>
    /// This method is called when a season ends 
	/// </summary>
	/// <param name="a_EventId">A event identifier.</param>
	/// <param name="PlayerWon">If set to <c>true</c> player won.</param>
	public virtual void SeasonEnd(int a_EventId, bool PlayerWon)
	{
		CEventSaveBase save = GetSaveInfo(a_EventId);
		if (save)
		{
			save.SeasonEnd(PlayerWon);
		}
		else
		{
			UnityEngine.Debug.LogWarning("EventUserData:: save info not found for " + a_EventId);
		}
	}

 
	public virtual void OverFinished(int a_EventId, string[] param)
	{
		CEventSaveBase save = GetSaveInfo(a_EventId);
		if (save)
		{
			save.OverFinished(param);
		}
		else
		{
			UnityEngine.Debug.LogWarning("EventUserData:: save info not found for " + a_EventId);
		}
	}

	/// <summary>
	/// Tournaments the finished.
	/// </summary>
	/// <param name="a_EventId">A event identifier.</param>
	/// <param name="a_UserWon">If set to <c>true</c> a user won.</param>
	public virtual void TournamentFinished(int a_EventId, bool a_UserWon)
	{
		CEventSaveBase save = GetSaveInfo(a_EventId);
		if (save)
		{
			save.TournamentFinished(a_UserWon);
		}
		else
		{
			UnityEngine.Debug.LogWarning("EventUserData:: save info not found for " + a_EventId);
		}
	}

	/// <summary>
	/// Eventses the finished.
	/// </summary>
	/// <param name="a_EventId">A event identifier.</param>
	public virtual void EventFinished(int a_EventId)
	{
		CEventSaveBase save = GetSaveInfo(a_EventId);
		if (save)
		{
			save.EventFinished();
		}
		else
		{
			UnityEngine.Debug.LogWarning("EventUserData:: save info not found for " + a_EventId);
		}
	}

    /// <summary>
    /// Same check as IsEventPresent; both look only at the active id list, not at the stored saves.
    /// </summary>
    public bool IsEventBeingPlayed(int a_EventId)
    {
        bool bValue = false;
        for (int i = 0; i < this.M_ActivePlayedEventIds.Count; ++i)
        {
            if (this.M_ActivePlayedEventIds[i] == a_EventId)
            {
                bValue = true;
                break;
            }
        }
        return bValue;
    }

    /// <summary>
    /// Determies whether the event is present or not 
    /// </summary>
    /// <returns><c>true</c> if this instance is event present the specified a_Event; otherwise, <c>false</c>.</returns>
    public bool IsEventPresent(int a_EventId)
    {
        bool bValue = false;
        for (int i = 0; i < this.M_ActivePlayedEventIds.Count; ++i)
        {
            if (this.M_ActivePlayedEventIds[i] == a_EventId)
            {
                bValue = true;
                break;
            }
        }
        return bValue;
    }

    /// <summary>
    /// Gets the trophies won.
    /// </summary>
    /// <returns>The trophies won.</returns>
    /// <param name="a_EventId">A event identifier.</param>
    public int GetTrophiesWon(int a_EventId)
    {
        // -99 marks a missing save, distinct from the -1 a base save returns.
        int iRet = -99;
        CEventSaveBase save = GetSaveInfo(a_EventId);
        if (save)
        {
            iRet = save.GetTrophiesWon(a_EventId);
        }
        return iRet;
    }

    /// <summary>
    /// Determines whether the specified a_EventId is event won.
    /// </summary>
    /// <returns><c>true</c> if the specified a_EventId is event won; otherwise, <c>false</c>.</returns>
    /// <param name="a_EventId">A event identifier.</param>
    public bool IsEventWon(int a_EventId)
    {
        bool bValue = false;
        CEventSaveBase save = GetSaveInfo(a_EventId);
        if (save)
        {
            bValue = save.IsEventWon();
        }
        return bValue;
    }

    /// <summary>
    /// Gets the achievable rewards.
    /// </summary>
    /// <returns>The achievable rewards.</returns>
    /// <param name="a_EventId">A event identifier.</param>
    public CEventRewards GetAchievableRewards(int a_EventId)
    {
        CEventRewards result = null;
        CEventSaveBase save = GetSaveInfo(a_EventId);
        if (save)
        {
            result = save.GetAchievableRewards(a_EventId);
        }
        return result;
    }

    public int[] GetCurrentMatchInfo(int a_EventId)
    {
        int[] result = null;
        CEventSaveBase save = GetSaveInfo(a_EventId);
        if (save)
        {
            result = save.GetCurrentMatchInfo();
        }
        return result;
    }

    public bool IsTournamentLost(int a_EventId)
    {
        bool bValue = false;
        CEventSaveBase save = GetSaveInfo(a_EventId);
        if (save)
        {
            bValue = save.IsTournamentLost();
        }
        return bValue;
    }

    public void TournamentOverSanityCheck(int a_EventId)
    {
        CEventSaveBase save = GetSaveInfo(a_EventId);
        if (save)
        {
            save.TournamentOverSanityCheck();
        }
    }
    public CEventRewards GetInventoryRewards(int a_EventId, bool a_buffer)
    {
        CEventRewards result = null;
        CEventSaveBase save = GetSaveInfo(a_EventId);
        if (save)
        {
            result = save.GetInventoryRewards(a_EventId, a_buffer);
        }
        return result;
    }

    public int GetPlayingCountryId(int a_EventId)
    {
        // -1 when no save exists; a save that does not override GetPlayingCountryId throws
        // instead.
        int result = -1;
        CEventSaveBase save = GetSaveInfo(a_EventId);
        if (save)
        {
            result = save.GetPlayingCountryId();
        }
        return result;
    }

    public int getXP(int a_EventId)
    {
        int result = 0;
        CEventSaveBase save = GetSaveInfo(a_EventId);
        if (save)
        {
            result = save.getXP(a_EventId);
        }
        return result;
    }

    public void SetSelectedTeam(int a_EventId , int a_teamID)
    {
        CEventSaveBase save = GetSaveInfo(a_EventId);
        if (save)
        {
            save.SetSelectedTeam(a_teamID);
        }
    }

    public int GetSelectedTeam(int a_EventId)
    {
        CEventSaveBase save = GetSaveInfo(a_EventId);
        if (save)
        {
            return save.GetSelectedTeam();
        }
        return -1;
    }

    /// <summary>
    /// -1 tells a missing save apart from a save with zero matches.
    /// </summary>
    public int GetMatchesPlayed(int a_EventId)
    {
        CEventSaveBase save = GetSaveInfo(a_EventId);
        if (save)
        {
            return save.MatchesPlayed;
        }
        return -1;
    }

    /// <summary>
    /// Update the save with the tournament information.
    /// </summary>
    /// <param name="_tourdata">Tour data.</param>
    public void InitUserSaveWithTourInfo(int a_EventId ,CWorldTourData _tourdata)
    {
        CEventSaveBase save = GetSaveInfo(a_EventId);
        if (save)
        {
            save.InitUserSaveWithTourInfo(_tourdata);
        }
    }

    /// <summary>
    /// Removes the event data.
    /// </summary>
    /// <returns><c>true</c>, if event data was removed, <c>false</c> otherwise.</returns>
    /// <param name="a_EventId">A event identifier.</param>
    public bool RemoveEventData(int a_EventId)
    {
        bool bValue = false;
        M_ActivePlayedEventIds.Remove(a_EventId);
        if (LastPlayedEvent == a_EventId)
        {
            LastPlayedEvent = -1;
        }

        int iSaveIndex = -1;
        for (int i = 0; i < m_SaveData.Count; ++i)
        {
            // Null entries are skipped here, while GetSaveInfo reads EventId without that check.
            if (m_SaveData[i] != null && m_SaveData[i].EventId == a_EventId)
            {
                iSaveIndex = i;
                break;
            }
        }
       
        if (iSaveIndex !=-1)
        {
            m_SaveData.RemoveAt(iSaveIndex);
            bValue = true;
        }
        return bValue;
    }
    /// <summary>
    /// Gets the save info.
    /// </summary>
    /// <returns>The save info.</returns>
    /// <param name="a_EventId">A event id</param>
    public CEventSaveBase GetSaveInfo(int a_EventId)
    {
        CEventSaveBase result = null;
        bool bValue = false;
        for (int i = 0; i < m_SaveData.Count; ++i)
        {
            if (m_SaveData[i].EventId == a_EventId)
            {
                result = m_SaveData[i];
                bValue = true;
                break;
            }
        }

        if (!bValue)
        {
            UnityEngine.Debug.LogWarning("EventUserData :: User save not found for ID:" + a_EventId+"\nSaves:"+ m_SaveData.ToText());
        }
        return result;
    }

    #endregion

    #region properties
    /// <summary>
    /// Gets or sets the event played by user.
    /// </summary>
    /// <value>The event played by user.</value>
    public List<int> M_ActivePlayedEventIds
    {
        get { return m_CurrentPlayedEventIds; }
        set { m_CurrentPlayedEventIds = value; }
    }

    /// <summary>
    /// Gets or sets the last event id played.
    /// </summary>
    /// <value>The last event id played.</value>
    public int LastPlayedEvent
    {
        get { return m_LastPlayedEvent; }
        set { m_LastPlayedEvent = value; }
    }

    /// <summary>
    /// Gets or sets the type of the current event.
    /// </summary>
    /// <value>The type of the current event.</value>
    public int CurrentEventType
    {
        get { return m_CurrentEventType; }
        set { m_CurrentEventType = value; }
    }
    #endregion

    #region override_methods
    /// <summary>
    /// Returns a fixed text, so logs show no contents of this object.
    /// </summary>
    public override string ToString()
    {
        return "Not Implemented";
    }
    /// <summary>
    /// Perform implicit cast to bool
    /// </summary>
    /// <param name="obj"></param>
    public static implicit operator bool(CEventUserData obj)
    {
        return !object.ReferenceEquals(obj, null);
    }
    #endregion
}
