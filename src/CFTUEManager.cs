/*
 * Drives the first-time tutorial as a series of phases (eFTUEStatus), where each phase holds
 * ordered steps (eFTUEState), and tracks a status for the current step. CheckFTUEStatus moves on
 * by one phase, saves it through CUserProfileRC and rebuilds the overlay page. When that page is
 * created, OnFTUECreated sets it up and EventRaiseForShow moves to the first step. Other code
 * calls TestConditions to see whether a step is active, EventRaiseForRemoval and EventRaiseForShow
 * to close a step and advance, and CompleteFTUE when a phase ends. The start time is kept as a
 * string, shifted forward across app pauses, and reported when the final phase completes.
 */
using System.Collections.Generic;
using UnityEngine;

public class CFTUEManager : LORROTEC.CIGGameManager
{
	// Setting params should be here
    public List<CFTUEHintScaleData> m_LstOfScaleHint;
    public List<CFTUEHintsPageData> m_LstOfHintsPage;

    #region AddToFSM
	public enum eFTUEStatus
    {
        Start,               // 0
        Splash,
        Batting,
        Bowling,
        QuickMatchResult,
        MainMenuWorldCupMatch,
        ResultPageDetails,
        Complete
	};

	/// <summary>
	/// Order matters here. EventRaiseForShow adds one to the current value and compares ranges, so
	/// each phase's Start entry must come just before its first step, and the steps must be listed
	/// in the order they are shown.
	/// </summary>
	public enum eFTUEState
	{
		FTUEStart,                   // 0
		SplashStart,
		Splash1,
		Splash2,
		Splash3,
		SplashEnd,

		BattingStart,
		BattingBatsmanEntry,
		BattingDirection,
		BattingBowlerStartRunning,
		BattingGround,
		BattingFirstRun,
		BattingSecondRun,
		BattingBallBouncePosition,
		BattingLoft,
		BattingGeneralShot,
		BattingFirstRunSecondTime,
		BattingCancelRun,
		BattingPlayNext3Ball,
		BattingContinuePlay,
		BattingScoreBoard,

		BattingEnd,

		BowlingStart,
		BowlingLetsLearnBowling,
		BowlingMovingLine,
		BowlingLength,
		BowlingLineOfTheBall,
		BowlingTrajectory,
		BowlingNoBallControl,
		BowlingFieldControl,
		BowlingBestFieldSetting,
		BowlingContinuePlay,

		BowlingEnd,

		QuickMatchResultStart,
		QuickMatchResult,
		QuickMatchResultEnd,

		MainMenuWorldTourStart,
		MultipleModeHighlight,
		MainMenuWorldTourHighlight,
		WorldTourRegister,
		WorldTourTapTeamCardPack,
		WorldTourOpenAllCards,
		WorldTourSelectTeamLogo,
		WorldMapHighlight,
		WorldTrophyHighlight,
		WorldFixtureHightlight,
		WorldTourSelectTeamForMatch,
		WorldTourSelectBowler,
		WorldTourBattingOrder,

		MainMenuWorldTourEnd,

		ResultStart,
		ResultRewardCards,
		ResultRewardOpen2Cards,
		ResultDailyObjectiveHighlight,
		ResultStoreButtonHighlight,
		StoreCardPackBuy,
		StoreCardPackBack,
		ResultManageButtonHighlight,
		ManageSelectPlayer,
		ManageTrain,
		ManageTrainInstant,
		ManageSameTwoCardUpgrade,
		ManageCardUpgrade,
		ManageCardUpgradeConfirm,
		ManageCardUpgradeInstant,
		ManageBack,
		ResultNextButtonHighlight,

		Complete
	}
	public enum eFTUEUIHintPage
	{
		CardPackHints,
		ManagePlayerHints
	}

    public enum eFTUEUIScaleHint
    {
        WorldTourButton,
        StoreButton,
        ManageTeamButton,
        QuickPlayButton
    }
	public enum eFTUEStateStatus
	{
		Start,
		Executing,
		Complete
	}
	#endregion

	#region member variables 
	eFTUEStatus 			m_Status = eFTUEStatus.Start;
	eFTUEState 				m_State = eFTUEState.FTUEStart;
	eFTUEStateStatus  		m_StateStatus = eFTUEStateStatus.Start;
	CFTUEBlackoutHighlightsPage m_Page;
    
    /// <summary>
    /// These fields build the analytics step number and label that EventRaiseForShow posts.
    /// </summary>
    int dmoNo = 0;
    int dmoDiff = 0;
    string FTUEStartTime;
    float timeAppPause;
    string dmoState = string.Empty;
    #endregion

	protected override void OnStart()
    {
        base.OnStart();
		// Loads the saved phase, so the next CheckFTUEStatus call resumes with the phase after the
		// one last reached.
		m_Status = CUserProfileRC.Instance.GetFTUEStatus();
	}
	
	public void CheckFTUEStatus()
    {

		// Each case sets m_State to the new phase's Start entry, so the increment in
		// EventRaiseForShow lands on the phase's first step. ResultPageDetails and Complete match
		// no case and leave everything unchanged.
		switch(m_Status)
		{
		case eFTUEStatus.Start:
			m_Status = eFTUEStatus.Splash;
			m_State = eFTUEState.SplashStart;
			m_StateStatus = eFTUEStateStatus.Start;
            CUserProfileRC.Instance.SetFTUEStatus(eFTUEStatus.Splash, true);
			ShowFTUE();
			break;
		case eFTUEStatus.Splash:
			m_Status = eFTUEStatus.Batting;
			m_State = eFTUEState.BattingStart;
			m_StateStatus = eFTUEStateStatus.Start;
            CUserProfileRC.Instance.SetFTUEStatus(eFTUEStatus.Batting, true);
			ShowFTUE();
			break;
		case eFTUEStatus.Batting:
			m_Status = eFTUEStatus.Bowling;
			m_State = eFTUEState.BowlingStart;
			m_StateStatus = eFTUEStateStatus.Start;
            CUserProfileRC.Instance.SetFTUEStatus(eFTUEStatus.Bowling, true);
			ShowFTUE();
			break;
		case eFTUEStatus.Bowling:
			m_Status = eFTUEStatus.QuickMatchResult;
			m_State = eFTUEState.QuickMatchResultStart;
			m_StateStatus = eFTUEStateStatus.Start;
            CUserProfileRC.Instance.SetFTUEStatus(eFTUEStatus.QuickMatchResult, true);
			ShowFTUE();
			break;
		case eFTUEStatus.QuickMatchResult:
			m_Status = eFTUEStatus.MainMenuWorldCupMatch;
			m_State = eFTUEState.MainMenuWorldTourStart;
			m_StateStatus = eFTUEStateStatus.Start;
            CUserProfileRC.Instance.SetFTUEStatus(eFTUEStatus.MainMenuWorldCupMatch, true);
			ShowFTUE();
			break;
			
		case eFTUEStatus.MainMenuWorldCupMatch:
			m_Status = eFTUEStatus.ResultPageDetails;
			m_State = eFTUEState.ResultStart;
			m_StateStatus = eFTUEStateStatus.Start;
            CUserProfileRC.Instance.SetFTUEStatus(eFTUEStatus.ResultPageDetails, true);
			ShowFTUE();
			break;
		}
	}

	private void ShowFTUE()
    {
		// Removes any existing overlay before adding a new one, so only one page is shown, and
		// that page is set up for the current phase in OnFTUECreated.
		CUIManager.Instance.RemovePage(CUIPage.EUIPageId.FTUE_OVERLAYS);
		CUIManager.Instance.AddPage(CUIPage.EUIPageId.FTUE_OVERLAYS, OnFTUECreated);
	}

	private void OnFTUECreated(CUIPage page)
    {
        m_Page = (page as CFTUEBlackoutHighlightsPage);
        // EventRaiseForRemoval is passed to the page as its callback, and the page calls it to
        // close a step.
        m_Page.SetPageFor( m_Status, EventRaiseForRemoval );
		EventRaiseForShow();
	}

    public void EventRaiseForRemoval()
    {
        // Hides the step and marks it Complete without moving m_State forward; the step only
        // advances on the next EventRaiseForShow.
        m_Page.DisableAllSteps();
        m_StateStatus = eFTUEStateStatus.Complete;
    }

	public void EventRaiseForShow()
    {
		// This relies on the enum order. For example, BattingStart (6) plus one gives
		// BattingBatsmanEntry (7).
		m_State = m_State + 1;
		m_Page.ShowNextStep();
		m_StateStatus = eFTUEStateStatus.Executing;

        // dmoDiff takes away the Start and End entries that come before a step, so steps are
        // numbered in one unbroken run across phases. For example, BattingBatsmanEntry 7−5=2,
        // BattingScoreBoard 20−5=15, BowlingLetsLearnBowling 23−7=16 and QuickMatchResult 34−9=25.
        // A state that matches no branch keeps the previous dmoDiff.
        if (m_State == eFTUEState.Splash1)
        {
            dmoDiff = 1;
            dmoState = "LoadScreen";
        }
        else if (m_State >= eFTUEState.BattingBatsmanEntry && m_State <= eFTUEState.BattingScoreBoard)
        {
            dmoDiff = 5;
        }
        else if (m_State >= eFTUEState.BowlingLetsLearnBowling && m_State <= eFTUEState.BowlingContinuePlay)
        {
            dmoDiff = 7;
        }
        else if (m_State == eFTUEState.QuickMatchResult)
        {
            dmoDiff = 9;
        }
        else if (m_State >= eFTUEState.MultipleModeHighlight && m_State <= eFTUEState.WorldTourBattingOrder)
        {
            dmoDiff = 11;
        }
        else if (m_State == eFTUEState.ResultRewardCards)
        {
            dmoDiff = 13;
        }
        else if (m_State >= eFTUEState.ResultDailyObjectiveHighlight && m_State <= eFTUEState.ResultNextButtonHighlight)
        {
            dmoDiff = 14;
        }

        dmoNo = (int)m_State - dmoDiff;
        dmoState = m_State.ToString();

        // Splash2 and Splash3 are counted but never posted. Every other step posts a label such as
        // "2_BattingBatsmanEntry".
        if(m_State != eFTUEState.Splash2 && m_State != eFTUEState.Splash3)
        {
            Singleton<IXVANIAEventPost>.Instance.PostGameActions( "ftue",dmoNo + "_" + dmoState,  "ftue",string.Empty,"0",""+0);
        }
	}
	
	internal eFTUEStatus GetStatus()
	{
		return m_Status;
	}

	internal eFTUEState GetState()
	{
		return m_State;                             
	}
	
	internal eFTUEStateStatus GetStateStatus()
	{
		return m_StateStatus;
	}
    
	internal void CompleteFTUE()
	{
		// Every phase removes the overlay page. For the first four phases, m_Status stays as it is
		// because CheckFTUEStatus already saved that phase.
		switch (m_Status)
		{
		case eFTUEStatus.Splash:
			m_State = eFTUEState.SplashEnd;
			m_StateStatus = eFTUEStateStatus.Complete;
                CUIManager.Instance.RemovePage(CUIPage.EUIPageId.FTUE_OVERLAYS);
			break;
		case eFTUEStatus.Batting:
			m_State = eFTUEState.BattingEnd;
			m_StateStatus = eFTUEStateStatus.Complete;
				CUIManager.Instance.RemovePage(CUIPage.EUIPageId.FTUE_OVERLAYS);
			break;
		case eFTUEStatus.Bowling:
			m_State = eFTUEState.BowlingEnd;
			m_StateStatus = eFTUEStateStatus.Complete;
				CUIManager.Instance.RemovePage(CUIPage.EUIPageId.FTUE_OVERLAYS);
			break;
		case eFTUEStatus.QuickMatchResult:
			m_State = eFTUEState.QuickMatchResultEnd;
			m_StateStatus = eFTUEStateStatus.Complete;
				CUIManager.Instance.RemovePage(CUIPage.EUIPageId.FTUE_OVERLAYS);
			break;
		case eFTUEStatus.MainMenuWorldCupMatch:
			m_State = eFTUEState.MainMenuWorldTourEnd;
			m_StateStatus = eFTUEStateStatus.Complete;
            // Only the saved status moves on to ResultPageDetails here; m_Status in memory stays
            // MainMenuWorldCupMatch until CheckFTUEStatus runs.
            CUserProfileRC.Instance.SetFTUEStatus(eFTUEStatus.ResultPageDetails, true);
            CUIManager.Instance.RemovePage(CUIPage.EUIPageId.FTUE_OVERLAYS);
            break;
		case eFTUEStatus.ResultPageDetails:
			m_Status = eFTUEStatus.Complete;
            CUserProfileRC.Instance.SetFTUEStatus(eFTUEStatus.Complete, true);
            CUIManager.Instance.RemovePage(CUIPage.EUIPageId.FTUE_OVERLAYS);
            Debug.Log("eFTUEStatus.ResultPageDetails");
            float startTime;
            // TryParse fails when the start time is null or empty, so the time is reported only if
            // SetFTUEStart ran in this session, and only once because the string is then cleared.
            if (float.TryParse(FTUEStartTime, out startTime))
            {
                Debug.Log("<color=red>*******<ftue_loading_time_spent>*********</color>" + (Time.realtimeSinceStartup - startTime));
                FTUEStartTime = string.Empty;
                Singleton<IXVANIAEventPost>.Instance.PostTimings(string.Empty, Time.realtimeSinceStartup - startTime, "ftue_loading_time_spent", string.Empty);
            }
			break;
		}
	}

	internal void SetFTUEStart()
	{
		// The start time is kept as a string and later read back with float.TryParse.
		FTUEStartTime = Time.realtimeSinceStartup.ToString();
		// The tutorial match starts with the user batting.
		CTossPage.instance.m_isUserBatting = true;
		DebugUtils.Log("SetFTUEStart", (int)DebugUtils.DebugLevel.VERBOSE, DebugCategory.ALL);
		m_Status = eFTUEStatus.Start;
		m_State = eFTUEState.FTUEStart;
		m_StateStatus = eFTUEStateStatus.Start;
        CUserProfileRC.Instance.SetFTUEStatus(eFTUEStatus.Start, true);
	}

	internal void SetFTUETesting()
	{
	}

	internal void SetStatus(eFTUEStatus eStatus)
	{
		m_Status = eStatus;
	}

	internal void SetStateStatus(eFTUEStateStatus eFTUEStateStatus)
	{
		m_StateStatus = eFTUEStateStatus;
	}

	internal void SetState(eFTUEState eFTUEState)
	{
		m_State = eFTUEState;
	}
	
	/// <summary>
	/// All three values must match the current ones exactly, and the debug skip setting turns every
	/// step off first.
	/// </summary>
	internal bool TestConditions( eFTUEStatus aStatus, eFTUEState aState, eFTUEStateStatus aStateStatus )
	{
        // The debug skip setting turns every tutorial step off.
        if (CDebugSettings.Instance.skipFTUE)
		{
			return false;
		}
		if (aStatus != m_Status)
		{
			return false;
		}
		if (aState != m_State)
		{
			return false;
		}
		if (aStateStatus != m_StateStatus)
		{
			return false;
		}
		return true;
    }

    internal void SkipFTUESteps(int a_StepsToSkip)
    {
        // Moves the step forward by the given count, and the next EventRaiseForShow adds one more.
        // This needs m_Page to be set, which happens in OnFTUECreated.
        m_State += a_StepsToSkip;
        m_Page.DisableAllSteps();
        m_StateStatus = eFTUEStateStatus.Complete;
        m_Page.SkipFTUESteps(a_StepsToSkip);
    }

    private void OnApplicationPause(bool pauseStatus)
    {
        // On resume, the start time moves forward by the length of the pause, so the reported
        // duration leaves the pause out. For example, start 10, pause at 50, resume at 80: the
        // start becomes 40, and finishing at 100 reports 60 rather than 90.
        if (!pauseStatus)
        {
            float pausedTime = Time.realtimeSinceStartup - timeAppPause;
            float startTime;
            if (float.TryParse(FTUEStartTime, out startTime))
            {
                startTime += pausedTime;
                FTUEStartTime = startTime.ToString();
            }
        }
        else
        {
            timeAppPause = Time.realtimeSinceStartup;
        }
    }
}
