using System;


/// <summary>
/// A single block save base to hold event save data. This can be global event like Tournament or a short competetion or career (franchise) data 
/// for the events.
/// </summary>
/// <seealso cref="CEventUserData"/>
[Serializable]
public class CEventSaveBase {

    #region data_types
    [UnityEngine.SerializeField] int m_EventId;
    [UnityEngine.SerializeField] int m_Type;
    [UnityEngine.SerializeField]
    protected int m_MatchesPlayed;
    #endregion

    #region Ctor
    /// <summary>
    /// Default constructor
    /// </summary>
    public CEventSaveBase()
    {

    }
    #endregion

    #region methods
    /// <summary>
    /// Base returns -1 as the value for an event with no trophy data; subclasses override.
    /// </summary>
    public virtual int GetTrophiesWon(int a_EventId)
    {
        return -1;
    }
    public virtual CEventRewards GetAchievableRewards(int a_EventId)
    {
        return null;
    }
    public virtual CEventRewards GetInventoryRewards(int a_EventId, bool a_buffer)
    {
        return null;
    }

    /// <summary>
    /// These base members throw, so every save type used with them must override them.
    /// </summary>
    public virtual void SetCurrentMatchInfo(int a_stage , int matchID , bool a_replay)
    {
        throw new NotImplementedException();
    }

    public virtual int[] GetCurrentMatchInfo()
    {
        throw new NotImplementedException();
    }

    public virtual int GetPlayingCountryId()
    {
        throw new NotImplementedException();
    }

    public virtual void SetSelectedTeam(int a_teamID)
    {
        throw new NotImplementedException();
    }

    public virtual int GetSelectedTeam()
    {
        throw new NotImplementedException();
    }

    public virtual int getXP(int a_EventId)
    {
        throw new NotImplementedException();
    }

    /// <summary>
    /// Is the event won ?
    /// </summary>
    /// <returns><c>true</c>, if event won was ised, <c>false</c> otherwise.</returns>
    public virtual bool IsEventWon()
    {
        return false;
    }

    public virtual void InitUserSaveWithTourInfo(CWorldTourData _tourdata)
    {
        throw new NotImplementedException();
    }
    /// <summary>
    /// This method we are gonna use for resetting the tournament save in case of we have won or lost , Now if we are winning the tournament then rules are should be different.
    /// These are event specific so will be handled in respective events
    /// </summary>
    /// <param name="a_UserWon">If set to <c>true</c> user won.</param>
    public virtual void ResetTournament(bool a_UserWon)
    {
        throw new NotImplementedException();
    }

    /// <summary>
    /// Records id and type; CEventUserData calls this before storing the save, so lookups by
    /// EventId depend on it.
    /// </summary>
    public virtual void EventSelected(int a_id , int a_type)
    {
        EventId = a_id;
        Type = a_type;
    }

    public virtual void MatchStarted(bool a_replay , int stage , int match)
    {

    }

    public virtual bool IsTournamentLost()
    {
        return false;
    }

    public virtual void TournamentOverSanityCheck()
    {

    }
    /// <summary>
    /// What should be done when human player innings has started ?
    /// </summary>
    /// <param name="aInningValue">0 =bat,1=bowl</param>
    /// <param name="isBatting">if set to <c>true</c> [is batting].</param>
    public virtual void StartedHumanInnings(int aInningValue,bool isBatting)
    {

    }

    /// <summary>
    /// What should be done when human player innings has ended ?
    /// </summary>
    /// <param name="aInningvalue">0=bat,1=bowl</param>
    /// <param name="isBatting">if set to <c>true</c> [is batting].</param>
    public virtual void EndHumanInnings(int aInningvalue,bool isBatting)
    {

    }

    public virtual void WicketTaken(string[] param){
        throw new NotImplementedException();
    }

    /// <summary>
    /// Matches the finished.
    /// </summary>
    /// <param name="PlayerWon">if set to <c>true</c> [player won].</param>
    public virtual void MatchFinished(bool PlayerWon)
    {
        if (!CheckMatchAlreadyWon())
        {
            MatchesPlayed++;
        }
    }

    /// <summary>
    /// Seasons the end.
    /// </summary>
    /// <param name="PlayerWon">if set to <c>true</c> [player won].</param>
    public virtual void SeasonEnd(bool PlayerWon)
    {
    }
    /// <summary>
    /// On over completion do what is to be done
    /// </summary>
    /// <param name="param">Parameter.</param>
    public virtual void OverFinished(string[] param)
    {
     
    }
    /// <summary>
    /// Tournaments the finished.
    /// </summary>
    /// <param name="a_UserWon">If set to <c>true</c> a user won.</param>
    public virtual void TournamentFinished(bool a_UserWon)
    {
    }
    /// <summary>
    /// Eventses the finished.
    /// </summary>
    public virtual void EventFinished()
    {
     
    }
    
    #endregion

    #region override_methods
    public override string ToString()
    {
        return string.Format("[CEventSaveBase: EventId={0}, Type={1}, MatchesPlayed:{2}]", EventId, Type, MatchesPlayed);
    }

    /// <summary>
    /// Checks if this match is already won, by a single user or we needs to determine, this could be important since in Mega Tourny or Tournaments,
    /// AI matches played in background shouldn't count in saved number of matches played. 
    /// </summary>
    /// <returns><c>true</c>, if match already won, <c>false</c> otherwise.</returns>
    protected virtual bool CheckMatchAlreadyWon()
    {
        return true;
    }
    #endregion

    #region properties
    /// <summary>
    /// Gets the matches played.
    /// </summary>
    /// <value>The matches played.</value>
    public int MatchesPlayed
    {
        get
        {
            return m_MatchesPlayed;
        }
        set
        {
            m_MatchesPlayed = value;
        }
    }

    /// <summary>
    /// Gets the event identifier.
    /// </summary>
    /// <value>The event identifier.</value>
    public int EventId
    {
        get
        {
            return m_EventId;
        }
        set
        {
            m_EventId = value;
        }
    }

    /// <summary>
    /// Gets or sets the type.
    /// </summary>
    /// <value>The type.</value>
    public int Type
    {
        get
        {
            return m_Type;
        }
        set
        {
            m_Type = value;
        }
    }
    #endregion

    #region operators_overload
    /// <summary>
    /// Lets a save be tested with if (save); used by every lookup in CEventUserData.
    /// </summary>
    public static implicit operator bool (CEventSaveBase obj)
    {
        return !object.ReferenceEquals(obj, null);
    }
    #endregion
}

/// <summary>
/// Process-wide values shared between screens; they are not part of any saved event data.
/// </summary>
public static class EventSessionVars
{
    // This is the reward state after last match. We should have these values at global level cause need to show these on Dynamic points screen
    public static string MATCH_TOP_DP = string.Empty;
    public static int MATCH_MY_DP = 0;
    public static int MATCH_REWARDED_CARDS = 0;
    public static int MATCH_REWARDED_SILVER = 0;
    public static int MATCH_REWARDED_GOLD = 0;

    public static int TOURNAMENT_REWARDED_CARDS = 0;
    public static int TOURNAMENT_REWARDED_SILVER = 0;
    public static int TOURNAMENT_REWARDED_GOLD = 0;

    public static int MEGA_TOURNAMENT_REWARDED_CARDS = 0;
    public static int MEGA_TOURNAMENT_REWARDED_SILVER = 0;
    public static int MEGA_TOURNAMENT_REWARDED_GOLD = 0;

    public static int REPLAY_COUNT = 0;
    public static int PREV_COUNTRY_ID = 0; // this is being used in replay , when replay the last opponent is attacked
}
