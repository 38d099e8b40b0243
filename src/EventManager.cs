/*
 * Keeps a registry that maps each game event to a multicast delegate, so code subscribes with
 * RegisterEvent, unsubscribes with DeRegisterEvent and broadcasts with TriggerEvent. Every
 * listener receives the same params object array the trigger passed, so sender and listeners must
 * agree on each event's argument layout. Events that were never registered are ignored silently.
 */
using UnityEngine;
using System.Collections.Generic;

public class EventManager : Singleton<EventManager>, ISingleton
{


    /// <summary>
    /// Holds one combined delegate per event; a key stays present after all its listeners are
    /// removed, leaving a null value.
    /// </summary>
    private Dictionary<eGameEvents, GameEventDelegate> m_dicEventRegistry;

    private EventManager()
    {
        m_dicEventRegistry = new Dictionary<eGameEvents, GameEventDelegate>();
    }

    public void OnInstanceCreated()
    {
        DebugUtils.Log("Event Manager Instance created");
    }

    /// <summary>
    /// Arguments are untyped; for example UserManager raises LoginCompleted with (false, 0, name,
    /// sessionId) on success and (true, errorCode) on failure.
    /// </summary>
    public delegate void GameEventDelegate( params object[] args );
    
    /// <summary>
    /// Values are grouped into numeric ranges; the registry uses them only as keys, and ToString
    /// supplies the name in the warning.
    /// </summary>
    public enum eGameEvents
    {
        GameInitialized = 1000,
        GameStarted = 1001,
        LevelCompleted = 1004,
        GameCompleted = 1005,

        LevelLoaded = 3001,
        LevelUnLoaded = 3002,
        LoadingComplete = 3003,

        GameLostFocus = 2001,
        GameGainedFocus = 2002,
        GameApplicationPause = 2010,
        GameApplicationUnPause = 2011,
        GameApplicationQuitting = 2050,
        GameUnPaused = 2012,


        ButtonPressed = 5001,
        LoginCompleted = 5002,
        RegistrationCompleted = 5003,
        ResetPasswordResponse = 5004,
        ChangePasswordResponse = 5005,

        INVENTORY_RETRIVED = 5006,
        USER_PROFILE_RETRIVED = 5007,
        ALL_USER_DATA_RETRIVED = 5008,

        SellCompleted = 6001,
        TrainCompleted = 6002,
        UpgradeCompleted = 6003,
        CardPackOpened = 6004,
        AiCardOpenedIngame = 7001,
        ForceLogout = 7002,


        Animation_BattleAnimationDone = 7003,
        Animation_InningOverAnimationDone = 7004,


        Multiplayer_StateNext = 7005,
        Multiplayer_StateTossReady = 7006,
        Multiplayer_StateToss = 7007,
        Multiplayer_StateToss_HostWon = 7008,
        Multiplayer_StateToss_GuestWon = 7009,
        Multiplayer_StartGame = 7010,
        Multiplayer_SetOtherPlayerNetworkState = 7011,
        Multiplayer_SetCurrentRandomMode = 7012,
        Multiplayer_SetCurrentAICardSelected = 7013,

        FB_Initialization_Completed = 7014,
        FB_LogIn_Completed = 7015,
        FB_Fetching_Data = 7016,

        Score_Fetching_Completed = 7017,
        Score_FirstTime_Saving_Completed = 7018,
        Score_Saving_Completed = 7019,

        Score_EventsScore_Fetching_Completed = 7020,


        GetUserScoreTournaments = 7021,
        GetUserScoreMatches = 7022,
        GetOtherUserScoreTournaments = 7023,
        GetOtherUserScoreMatches = 7024,

        GetTopScoreMatches = 7025,
        GetTopScoreTournaments = 7026,

        RetrievedShephertzId = 7027,
        RetrievedFacebookId = 7028,

        ItemPurchased = 7029,
        ItemDescriptionReceived = 7030,
        ItemConsumed = 7031,
        RestoreTransactionDone = 7032,

        Storage_MTBLoaded = 7033,

        NetworkConnectionCheckComplete = 7034,
        NetworkConnectionGained = 7035,
        NetworkConnectionLost = 7036,
		InAppPurchaseItemDataSynced = 7037,
		EventsLeaderBoardInfo = 7038,
    }

    /// <summary>
    /// Adding the same listener twice makes it run twice per trigger, and it then needs two
    /// DeRegisterEvent calls to remove.
    /// </summary>
    public void RegisterEvent( eGameEvents a_eEvent, GameEventDelegate a_delListener )
    {
        if (m_dicEventRegistry.ContainsKey(a_eEvent))
        {
            m_dicEventRegistry[a_eEvent] += a_delListener;
        }
        else
        {
            m_dicEventRegistry.Add(a_eEvent, a_delListener);
        }
    }

    /// <summary>
    /// Delegate subtraction drops the last matching listener; removing one that is absent leaves
    /// the entry unchanged, and removing the only one stores null.
    /// </summary>
    public void DeRegisterEvent( eGameEvents a_eEvent, GameEventDelegate a_delListener )
    {
        if (!m_dicEventRegistry.ContainsKey(a_eEvent))
            return;

        GameEventDelegate delEvent;
        delEvent = m_dicEventRegistry[ a_eEvent ];
        m_dicEventRegistry[ a_eEvent ] = delEvent - a_delListener;
    }

    /// <summary>
    /// Listeners run synchronously in registration order; if one throws, the later ones for that
    /// event do not run.
    /// </summary>
    public void TriggerEvent( eGameEvents a_eEvent, params object[] args )
    {
        string strEventName = a_eEvent.ToString();
        GameEventDelegate delEvents;
        if (m_dicEventRegistry.TryGetValue(a_eEvent, out delEvents))
        {
            // A null entry means every listener was deregistered, which is reported as a warning
            // rather than an error.
            if (delEvents != null)
            {
                delEvents(args);
            }
            else
            {
                DebugUtils.Warning("Could not trigger event: " + strEventName);
            }
        }
    }
}
