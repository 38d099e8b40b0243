/*
 * Base class for every screen state in the game flow. A derived state picks its StateEvents value
 * in Initialize, and Awake runs Initialize before registering the object with CGameFSM.AddState,
 * so the event is already set at registration. Transitions are requested by event through the
 * owning FSM, optionally via loading, and the parent link lets a state return to its parent's
 * event. The virtual hooks for loading, popup buttons and network callbacks are empty or minimal
 * defaults that derived states override.
 */
using System.Collections;
using System.Collections.Generic;
using LORROTEC;
using UnityEngine;


public class CGameState : CState
{
    /// <summary>
    /// One value per screen state. Each derived state stores its own in m_stateEvent, and
    /// transitions, parent reverts and the loading state's next-state lookup all select states by
    /// these values.
    /// </summary>
    public enum StateEvents
    {
        NONE_STATE,
        SPLASH_STATE,
        MAINMENU_STATE,
        INGAMEHUD_STATE,
        RESULT_STATE,
        LOADING_STATE,
        FIELDINGTEAMSTADIUMENTRY_STATE,
        BATTINGTEAMSTADIUMENTRY_STATE,
        TEAMSELECTION_STATE,
        TOURNAMENTSELECTION_STATE,
        TEAMMANAGEMENT_STATE,
        FIXTURE_STATE,
        GAMEPLAY_STATE,
        STORE_STATE,
        REMOVE_ADS,
        CAMERA_STATE,
        ELEVEN_PLAYER_STATE,
        ELEVEN_PLAYER_TWO_STATE,
        DAILY_OBJECTIVE_STATE,
        QUICKMATCH_MAIN_MENU_STATE,
        PRACTICE_NETS_SETTINGS_PAGE_STATE,
        FIRST_INNING_ENTRY_STATE,
        WEATHER_REPORT_STATE,
        TOSS_STATE,
        SECOND_INNING_ENTRY_STATE,
        WORLD_TOUR_STATE,
        SETTINGS_STATE,
        PROFILE_STATE,
        LEADERBOARD_STATE,
        LOGIN_STATE,
        CREATE_ACCOUNT_STATE,
        PROMOTION_POPUP_STATE,
        CardDeckManagementMenu,
        DeckSpecification,
        NAME_YOUR_TEAM_STATE,
        WORLD_TOUR_MAIN_MAP_STATE,
        WORLD_TOUR_TROPHY_SELECT_STATE,
        WORLD_TOUR_TROPHY_FIXTURE_STATE,
        WORLD_TOUR_TEAM_SELECT_STATE,
        WORLD_TOUR_RESULTS_STATE,
    
        NETS_GAMEPLEY_STATE,

        ACHIEVEMENTS_STATE,        
        
        MAILBOX_STATE,
        
        NETWORK_LOADING,

        FAV_TEAM_SELECTION_STATE,

        FTUE_STARTER_PACK,
        
        CREDITS_AND_INFO_STATE,

        EVENTS_PROGRESS_STATE,

        EVENTS_WDS_TEAM_SELECT_STATE,
        EVENTS_WDS_FIXTURES_STATE,
        EVENTS_WDS_MATCH_WIN_STATE,
        EVENTS_WDS_MATCH_LOSE_STATE,
        EVENTS_WDS_TOURNAMENT_WIN_STATE,
        EVENTS_WDS_TOURNAMENT_LOSE_STATE,
        EVENTS_WDS_MEGA_WIN_STATE,

        WORLD_CUP_TEAM_SELECT_STATE,
        WORLD_CUP_FIXTURE_SELECT_STATE,
        WORLD_CUP_RANK_TABLE_STATE,
        WORLD_CUP_TRY_AND_BUY_STATE,
        CROSS_PROMOTION_LOGIN_STATE,
        TEAM_STRENGTH_VERSUS_STATE,
        ONLY_BATTING_TOURNAMENT_MAP_STATE,

        MULTI_PLAYER_MAIN_MENU_STATE,
        MULTIPAYER_TEAM_SELECT_STATE
      
        
    }

    /// <summary>
    /// Owning FSM; it must be set through SetFSM or Init before TransitionTo or RevertBackToParent,
    /// which both call into it.
    /// </summary>
    private CGameFSM m_fsm;

    [HideInInspector]
    public CGameState m_parentState;

    [HideInInspector]
    public StateEvents m_stateEvent;

    public CGameState(ref CGameFSM a_fsm, CState a_ParentState)
    {
        SetFSM(a_fsm);
    }

    public CGameState(ref CGameFSM a_fsm)
    {
        SetFSM(a_fsm);
    }

    public CGameState()
    {

    }

    void Awake()
    {
        Initialize();

        CGameFSM.AddState(this);
    }

    public void SetFSM(CGameFSM a_fsm)
    {
        CUtility.NullAssert(a_fsm, "Null FSM");
        m_fsm = a_fsm;
    }

    public CGameFSM GetFSM()
    {
        return m_fsm;
    }

	public override void OnEnter()
	{
		base.OnEnter();
	}

	public override void OnExit()
	{
		base.OnExit();
	}

    /// <summary>
    /// Forwards to the owning FSM; aUseLoading is passed on unchanged and defaults to false.
    /// </summary>
    public void TransitionTo(StateEvents a_stateEvent, bool aUseLoading = false)
    {
        m_fsm.TransitionTo(a_stateEvent, aUseLoading);
    }

    public bool HasParent()
    {
        return m_parentState != null;
    }

    public virtual void Initialize()
    {       
    }

    public void Init(CGameFSM a_fsm)
    {
        SetFSM(a_fsm);
        Init();
    }

    /// <summary>
    /// Binds the FSM, runs the parameterless Init, then registers this state under a_event so the
    /// FSM can find it by that event.
    /// </summary>
    public void Init(CGameFSM a_fsm, StateEvents a_event)
    {
        Init(a_fsm);
        a_fsm.AddTransition(this, a_event);
    }

    /// <summary>
    /// Sends the FSM to the parent's own m_stateEvent without loading and returns the parent; with
    /// no parent it calls NullAssert, skips the transition and returns null.
    /// </summary>
    public CGameState RevertBackToParent()
    {
        CUtility.NullAssert(m_parentState, "null parent to revert for state: " + name);

        if (m_parentState != null)
        {
            // transition back to parent with transition event
            m_fsm.TransitionTo(m_parentState.m_stateEvent, false);
        }
        return m_parentState;
    }

    public CGameState ParentState
    {
        get
        {
            return m_parentState;
        }

        set
        {
            m_parentState = value;
        }
    }


    public StateEvents TransitionEvent
    {
        get
        {
            return m_stateEvent;
        }

        protected set
        {
            m_stateEvent = value;
        }
    }


    /// <summary>
    /// Returns null by default; states with assets to prepare override this with a coroutine, which
    /// CLoadingState.LoadGameScene starts on the next state.
    /// </summary>
    public virtual IEnumerator ExecuteLoading()
    {
        return null;
    }

    public virtual void LoadingComplete()
    {

    }

    public virtual void OnGenericPopupCancelClicked(CGenericPopupPage.EPopupId a_PopUpId)
    {

    }

    public virtual void OnGenericPopupOkClicked(CGenericPopupPage.EPopupId a_PopUpId)
    {

    }

    public virtual void ProceedToNextScreen()
    {
        DebugUtils.Log("Proceed to next :" + m_stateEvent, 12, DebugCategory.EVENTS);
    }

    public virtual void ProceedToNextScreen(params string[] values)
    {
        
    }

    /// <summary>
    /// Dismisses the NETWORK_CALLBACK_WAIT page when a data callback arrives, then logs it.
    /// </summary>
    public virtual void ShephertzDataCallBackRecived()
    {
        CObjectBehaviourSingleton<CUIManager>.Instance.RemovePage(CUIPage.EUIPageId.NETWORK_CALLBACK_WAIT);

        DebugUtils.Log("ShephertzCallBackRecived for data Callback");
    }

}
