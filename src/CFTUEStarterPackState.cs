/*
 * Game state for the first-time starter pack. On entry it adds the cross-promotion login page and
 * sets the game mode to World Tour. The tap-and-open flow runs through page callbacks: once the
 * tap page exists its listener is TapToOpenClicked, which grants the first eleven cards and adds
 * the open page. OnOpenCreated then hooks OpenClicked and removes the tap page, and OpenClicked
 * moves on to team naming. At each step the tutorial manager is tested to show or remove prompts
 * and to skip steps already passed.
 */
using UnityEngine;

public class CFTUEStarterPackState : CGameState
{
	#region PreDefined Methods
	public CFTUEStarterPackState() : base() {}

	/// <summary>
	/// Start this instance.
	/// </summary>
	public override void Initialize()
	{
		base.Initialize();

		m_stateEvent = CGameState.StateEvents.FTUE_STARTER_PACK;
	}

	public override void OnEnter()
	{
		base.OnEnter();
		
		setUpUI();

        GameFSM.CurrentGameMode = CGameFSM.EGameMode.WorldTour;
    }
	
	public override void OnExit()
	{
		base.OnExit();
	
		destroyUI();
    }
    #endregion

    #region User Defined Methods
    public void setUpUI()
	{    

        #region FTUE_2014_Cricket_JAN_30
        CObjectBehaviourSingleton<CUIManager>.Instance.AddPage(CUIPage.EUIPageId.CROSS_PROMOTION_LOGIN_PAGE, null);
        #endregion
    }

    private void OnTapPageCreated(CUIPage page)
    {
        (page as CFTUEStarterPackTap).SetListener(TapToOpenClicked);

        #region FTUE_2014_Cricket_JAN_30
        // Runs before the PC-only skip. Both methods test the tutorial state separately, so what
        // SkipLoginFTUEInPC sees depends on any steps already skipped here.
        SetFTUEStatusIfUserComesOnStarterPackOnStartUp();

        // adding one time only the skipping code fot pc build Login FTUE skip
        if (CDebugSettings.Instance.RunningForPCBuild)
        {
            SkipLoginFTUEInPC();
        }
        #endregion

        // The next tutorial prompt appears only once the World Tour registration step is complete.
        if (GameFSM.FTUEManager.TestConditions(CFTUEManager.eFTUEStatus.MainMenuWorldCupMatch, CFTUEManager.eFTUEState.WorldTourRegister, CFTUEManager.eFTUEStateStatus.Complete))
        {
            GameFSM.FTUEManager.EventRaiseForShow();
        }
    }

	private void TapToOpenClicked()
	{
		#region FTUE_2014_Cricket_JAN_30
		CGameSoundManager.GetSoundManagerInstance().PlaySound(SoundType.old_button_over_effect,1.0f,1);

        // Removes the tap prompt only while that tutorial step is still executing.
        if (GameFSM.FTUEManager.TestConditions(CFTUEManager.eFTUEStatus.MainMenuWorldCupMatch, CFTUEManager.eFTUEState.WorldTourTapTeamCardPack, CFTUEManager.eFTUEStateStatus.Executing))
		{
            GameFSM.FTUEManager.EventRaiseForRemoval();
		}
        #endregion
        // Cards are granted before the open page is requested.
        GameFSM.GrantFirst11Cards();

        CObjectBehaviourSingleton<CUIManager>.Instance.AddPage(CUIPage.EUIPageId.FTUE_STARTER_PACK_OPEN, OnOpenCreated);
	}

	private void OnOpenCreated(CUIPage page)
	{
		(page as CFTUEStarterPackOpen).SetListener(OpenClicked);

		// The tap page is removed only after the open page has been created.
		CObjectBehaviourSingleton<CUIManager>.Instance.RemovePage(CUIPage.EUIPageId.FTUE_STARTER_PACK_TAP);

        #region FTUE_2014_Cricket_JAN_30
		// Shows the next prompt only once the tap-pack step is complete.
		if (GameFSM.FTUEManager.TestConditions(CFTUEManager.eFTUEStatus.MainMenuWorldCupMatch, CFTUEManager.eFTUEState.WorldTourTapTeamCardPack, CFTUEManager.eFTUEStateStatus.Complete))
		{
            GameFSM.FTUEManager.EventRaiseForShow();
		}
        #endregion
	}

	private void OpenClicked()
	{	
        #region FTUE_2014_Cricket_JAN_30
        CGameSoundManager.GetSoundManagerInstance().PlaySound(SoundType.old_button_over_effect, 1.0f, 1);
        #endregion
        // Leaving here triggers OnExit, which removes the open page.
        GameFSM.TransitionTo(CGameState.StateEvents.NAME_YOUR_TEAM_STATE, false);
	}

	/// <summary>
	/// Destorys UI cretaed on state enter
	/// </summary>
	private void destroyUI()
	{
		// Removes only the open page, the last page of this flow.
		CObjectBehaviourSingleton<CUIManager>.Instance.RemovePage(CUIPage.EUIPageId.FTUE_STARTER_PACK_OPEN);
	}
    #endregion


    #region FTUE_2014_Cricket_JAN_30
    private void SetFTUEStatusIfUserComesOnStarterPackOnStartUp()
    {
        // A user who finished the quick-match result sequence has CheckFTUEStatus called first and
        // then skips two steps. A user who completed the World Tour highlight step skips one step
        // instead.
        if (GameFSM.FTUEManager.TestConditions(CFTUEManager.eFTUEStatus.QuickMatchResult, CFTUEManager.eFTUEState.QuickMatchResultEnd, CFTUEManager.eFTUEStateStatus.Complete))
        {
            GameFSM.FTUEManager.CheckFTUEStatus();

            GameFSM.FTUEManager.SkipFTUESteps(2);
        }
        else if (GameFSM.FTUEManager.TestConditions(CFTUEManager.eFTUEStatus.MainMenuWorldCupMatch, CFTUEManager.eFTUEState.MainMenuWorldTourHighlight, CFTUEManager.eFTUEStateStatus.Complete))
        {
            GameFSM.FTUEManager.SkipFTUESteps(1);
        }
    }

    private void SkipLoginFTUEInPC()
    {
        if (GameFSM.FTUEManager.TestConditions(CFTUEManager.eFTUEStatus.MainMenuWorldCupMatch, CFTUEManager.eFTUEState.MainMenuWorldTourHighlight, CFTUEManager.eFTUEStateStatus.Complete))
        {
            GameFSM.FTUEManager.SkipFTUESteps(1);
        }
    }
    #endregion
}
