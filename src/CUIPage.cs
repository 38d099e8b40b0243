/*
 * Base for screens that the UI manager tracks by id. In Awake a page records its layout position,
 * runs its Initialize hook and registers itself in the manager's available-page dictionary under
 * m_PageId. OnDestroy takes it back out of the available, active and fallback dictionaries. Hiding
 * moves the page to a far position taken from the manager's shared HideDepth, and showing returns
 * it to the recorded position. When its content is ready, DownloadingComplete tells the registered
 * callBack and then the game state machine.
 */
using UnityEngine;
using System.Collections.Generic;

public class CUIPage : CObjectBehaviour
{	
    #region EUI Page Id 
	/// <summary>
	/// Each value is the page's key in the manager dictionaries, so at most one live page per id is
	/// registered there.
	/// </summary>
	public enum EUIPageId
	{
		NONE_PAGE,
		SPLASH_PAGE,
		MAIN_MENU_PAGE,
		TossSelectionPage,
		ELEVEN_PLAYER_PAGE,
		ELEVEN_PLAYER_TWO_PAGE,		
		TEAM_MANAGEMENT_PAGE,
		TOURNAMENT_FIXTURE_PAGE,
		STORE_PAGE,
		TEAM_SELECTION_PAGE,
		TOURNAMENT_SELELECTION_PAGE,		
		GameLoading,
			
		MARKER,
		STADIUM_ENTRY_BATTING_TEAM_PAGE,

		BATTING_LOFT_CONTROL_PAGE_SCENE,
		
		BATTING_POSITION_CONTROL_PAGE_SCENE,
		
		TWEAKABLE_ATTRIBUTES,
		
		BATTING_CONTROL_PAGE,
		
		BATTING_TIMING_CONTROL_PAGE_SCENE,
		
		STADIUM_ENTRY_BOWLING_TEAM_PAGE,
		
		BOWLING_GESTURE_SELECTION_CONTROL_PAGE,

		BOWLING_MARKER_SELECTION_CONTROL_PAGE,
		
		BOWLING_SIDE_SELECTION_CONTROL_PAGE,
				
		TEAM_LINEUP_PAGE,
		
		RESULT_PAGE,
		
		SCORE_CARD_PAGE,
		
		STADIUM_VIEW_PAGE,
		
		WEATHER_REPORT_PAGE,
		
		SCORETRACKERANIMATEDSCORE_PAGE,
		SCORETRACKERSHOWSCORE_PAGE,
		
		PLAYERCARD_SCENE,
		DAILY_OBJECTIVE_PAGE,
		MULTIPLAYER_MAIN_MENU_PAGE,
		QUICKMATCH_MAIN_MENU_PAGE,
				
		BOWLING_CONTROL_PAGE,
		
		PAUSE_SCREEN,
		
		PAUSE_PAGE,
		
		RUNNING_CONTROL_PAGE,
		
		BOWLING_NO_BALL_CONTROL,
		
		QUICK_MATCH_PAGE,
		
		INGAME_SCORE_HUD_PAGE,
		
		IGZoomInOutBounceObject,
		
		OutNotOutObject,

		NoWideObject,

		AchievementObject,
		
		ACHIEVEMENT_NONE,

		ACHIEVEMENT_LBW,
		
		ACHIEVEMENT_TAKE_A_WICKET,
		
		BOWLING_ORDER_SELECTION_PAGE,
		BATTING_ORDER_SELECTION_PAGE,
		
		OPPONENT_SELECTION_AND_LOCATION_PAGE,
		PRACTICE_NETS_SETTINGS_PAGE,
		
		YOU_LOST_YOU_WIN_INGAME_PAGE,

		INGAME_EVENT_POPUPS,
		
		WORLD_TOUR_PROGRESSION_PAGE,

		SETTINGS_PAGE,
		PROFILE_PAGE,
		PROFILE_LATEST_NEW_WIREFRAME,
		LEADER_BOARD_PAGE,
		LOGIN_PAGE,
		CREATE_ACCOUNT_PAGE,
		
		BATSMAN_ENTRY,
		BATSMAN_EXIT,
		NAME_YOUR_TEAM_PAGE,

		WORLD_TOUR_PROGRESSION_MAIN_MAP_PAGE,
		WORLD_TOUR_PROGRESSION_TROPHY_SELECT_PAGE,
		WORLD_TOUR_PROGRESSION_TROPHY_FIXTURES_PAGE,
		WORLD_TOUR_PROGRESSION_TEAM_SELECT_PAGE,
		WORLD_TOUR_PROGRESSION_RESULTS_PAGE,

		GENERIC_POPUP,
		ACHIEVEMENTS_PAGE,

		MAILBOX_PAGE,
		
		PAUSE_BUTTON,
		OBJECTIVE_POPUP_PAGE,
		FTUE_OVERLAYS,
		WHATS_YOUR_FAV_TEAM_PAGE,
		FTUE_STARTER_PACK_TAP,
		FTUE_STARTER_PACK_OPEN,

		CREDITS_INFO_PAGE,

		SKIP,

		NETWORK_CALLBACK_WAIT,

		OVER_COMPLETE_INDICATOR,
		BG_Filler,
		WORLD_CUP_TEAM_SELECT_PAGE,
		WORLD_CUP_FIXTURE_SELECT_PAGE,
		WORLD_CUP_RANK_TABLE_PAGE,
		WORLD_TOUR_CUP_RESULTS_PAGE,
		ASSET_BUNDLE_DOWNLOAD_POPUP,
		GENERIC_GAME_QUIT_POPUP,
		GENERIC_NETWORK_ERROR_POPUP,
		GENERIC_STORE_FREE_SILVER,
		GAME_VERSION_CHECK_POPUP,
		SCREEN_RESOLUTION_CHECK_POPUP,
		GUEST_USER_LOGIN_DETAILS,
		SCENE_LOADING,
		TROPHY_UNLOCK_POPUP,
		DataSync,
		WORLD_CUP_TRY_AND_BUY_PAGE,
		CROSS_PROMOTION_LOGIN_PAGE,
		CROSS_PROMOTION_PAGE,
		INLINE_TIMING_FEEDBACK_PAGE,
		RATE_MY_APP_POPUP,
		ONLY_BATTING_REWARD_POPUP,
		PROMOTION_POPUP_PAGE,
		STATSCARD_PLAYER_1,
		STATSCARD_PLAYER_2,
		FTUE_TAP_TO_CONTINUE,
		FTUE_BOWLER_SPEED,
		FTUE_BOWLER_ACCURACY,
		FTUE_BOWLER_SPIN,
		FTUE_BATSMAN_POWER,
		FTUE_BATSMAN_SKILL,
		FTUE_BATSMAN_ELEVATION,
		FTUE_BATSMAN_TIMING,
		FTUE_BUY_AMATURE_PACK,
		PURCHASE_COMMON_FLOW_PAGE,
		VERSUS_SCREEN,
        TEAM_STRENGTH_ON_ENTRY,
		REMOVE_ADS,
		SUPERSTAR_OF_THE_DAY,
		DAILY_BONUS_GRID,
        SALES_POPUP,
	 	MULTIPLAYER,
	 	MULTIPLAYER_TEAM_SELECT_PAGE,
		WDS_ENTRY_STATE,
		WDS_TEAM_SELECT_NEW,
		WORLD_DOMINATION_SERIES_TEAM_SELECT,
		WDS_RESULT_SCREEN_NEW,
		FTUE_BOWLING,
		FTUE_BATTING,
        HOW_TO_PLAY,
        FTUE_TEAMMANAGEMENT,
        ONLY_BATTING_TOURNAMENT_MAP_PAGE,
	}
	#endregion
	
	/// <summary>
	/// Signature for listeners told that a page finished loading; DownloadingComplete passes the
	/// page itself.
	/// </summary>
	public delegate void OnDownloadCompleteCallBack(CUIPage page);
	public OnDownloadCompleteCallBack callBack; 	
    /// <summary>
    /// Serialized but hidden from the inspector. Left unset, it is NONE_PAGE, the first member, and
    /// that becomes the dictionary key.
    /// </summary>
    [HideInInspector]
    public EUIPageId m_PageId;	
	public Vector3 DefaultLocalPosition;
	private bool m_OnceInstantiated = false;

	public List<UIRect> m_ListOfUIRect;
	public List<UIPanel> m_ListOfUIPanel;

	/// <summary>
	/// Looked up on every access, so it can be null; DownloadingComplete checks it before use.
	/// </summary>
	public CGameFSM GameFSM
	{
		get { return CGameFSM.Instance; }
	}

	protected override void OnStart ()
	{
		base.OnStart ();
	}
	
	protected override void OnStop ()
	{
		base.OnStop ();
	}
	
	/// <summary>
	/// Called from Awake before the page registers with the manager, so subclasses can set up here.
	/// </summary>
	public virtual void Initialize()
	{		
	}
	
	protected override void OnGameUpdate (float a_fDeltaTime)
	{
		base.OnGameUpdate (a_fDeltaTime);
	}
	
	protected override void OnFixGameUpdate (float a_fDeltaTime)
	{
		base.OnFixGameUpdate (a_fDeltaTime);
	}
	
	/// <summary>
	/// Empty hooks for subclasses; the base page does nothing with the id.
	/// </summary>
	public virtual void AddPage(EUIPageId a_pageId)
	{
		
	}

    public virtual void RemovePage(EUIPageId a_pageId)
    {

    }
	
	/// <summary>
	/// Notifies in a fixed order: the per-page callBack first, then the state machine's
	/// OnUIPageLoaded. Either one is skipped when it is null.
	/// </summary>
	public virtual void DownloadingComplete()
	{		
		if(callBack!= null)
		{	
			callBack(this);
		}
		
		if( GameFSM != null)
		{
			GameFSM.OnUIPageLoaded(this);
		}
	}
	
	/// <summary>
	/// The position is stored before Initialize runs, so moves made by Initialize don't change
	/// where ShowPage returns to. If no CUIManager exists yet, the page is never registered.
	/// </summary>
	void Awake()
	{	
		DefaultLocalPosition = gameObject.transform.localPosition;		
		Initialize();

		if(CObjectBehaviourSingleton<CUIManager>.Instance != null )
		{
			// A second page whose id is already present is not added. The first page stays
			// registered, and the clash is only logged.
			if(!CObjectBehaviourSingleton<CUIManager>.Instance.AvailableUIPageDictionary.ContainsKey(m_PageId))
			{
                CObjectBehaviourSingleton<CUIManager>.Instance.AvailableUIPageDictionary.Add(m_PageId,this);	
            }
			else 
			{
				DebugUtils.Log ("page already added in AvailableUIPageDictionary = "+m_PageId);
			}

		}		
	}
	
	void OnDestroy()
	{
        if(CObjectBehaviourSingleton<CUIManager>.Instance != null)
        {
            // Clears this page from all three manager dictionaries so they hold no destroyed page; a
            // new page of the same id, added in the frame this one was removed, stays.
            RemoveFrom(CObjectBehaviourSingleton<CUIManager>.Instance.AvailableUIPageDictionary);
            RemoveFrom(CObjectBehaviourSingleton<CUIManager>.Instance.ActiveUIPageDictionary);
            RemoveFrom(CObjectBehaviourSingleton<CUIManager>.Instance.FallBackPageDictionary);
        }		
	}

	/// <summary>
	/// Removes the entry only when the key maps to this very instance. An absent key, or another
	/// page under the same id, is left alone.
	/// </summary>
	void RemoveFrom(Dictionary<EUIPageId, CUIPage> a_Pages)
	{
		CUIPage page;
		if (a_Pages.TryGetValue(m_PageId, out page) && ReferenceEquals(page, this))
		{
			a_Pages.Remove(m_PageId);
		}
	}
	
	/// <summary>
	/// Each call lowers the manager's shared HideDepth by 5000 and uses it for x, y and z, so
	/// hidden pages don't overlap. Starting from 0, the first hide goes to (-5000,-5000,-5000) and
	/// the next to (-10000,-10000,-10000). ShowPage doesn't raise HideDepth back.
	/// </summary>
	public void HidePage()
	{
			CObjectBehaviourSingleton<CUIManager>.Instance.HideDepth -= 5000;
			transform.localPosition = new Vector3(CObjectBehaviourSingleton<CUIManager>.Instance.HideDepth,CObjectBehaviourSingleton<CUIManager>.Instance.HideDepth,CObjectBehaviourSingleton<CUIManager>.Instance.HideDepth);
	}
	
	public void ShowPage()
	{
		transform.localPosition = DefaultLocalPosition;
	}

	/// <summary>
	/// Runs the Instantiations hook only while m_OnceInstantiated is false.
	/// </summary>
	internal void InstantiatePage()
	{
		if(!m_OnceInstantiated)
		{
			Instantiations();		
		}
	}

	public virtual void Instantiations()
	{
	}
}
