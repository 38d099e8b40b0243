using UnityEngine ;

/// <summary>
/// Settles the match result, adds the score to the local total and shows the result page.
/// </summary>
public class CResultState : CInGameState
{
	private bool m_UpdateProfile;
	public override void Initialize ()
	{
		base.Initialize () ;
		m_stateEvent = CInGameState.StateEvents.ResultState ;
	}

	public void SetUpdateProfileAtWorldTour(bool aBool)
	{
		m_UpdateProfile = aBool;
	}

	public override void OnEnter()
	{
		base.OnEnter();
		
		CMatchScoreManager matchManager = CGameFSM.Instance.MatchScoreManager;
		matchManager.SetMatchResult () ;
		// The score is added each time this state is entered.
		Singleton<ScoreManager>.Instance.UserLocalScore += Singleton<ScoreManager>.Instance.Score;
		// World Cup and batting-only modes keep the game assets alive past the result.
		if (GameFSM.CurrentGameMode != CGameFSM.EGameMode.WorldCup && GameFSM.CurrentGameMode != CGameFSM.EGameMode.OnlyBatting) {
			GameFSM.DestroyGameRelatedAssets ();		
		}

		CUtilities.ReleaseMemory ();

		GameFSM.p_SoundManagerInstance.StopSound(SoundType.sfx_cricket_inGame_crowd_01_lp);

		matchManager.SetQuikMatchResult();


		setUpUI () ;

		if(GameFSM.FTUEManager.GetStatus() == CFTUEManager.eFTUEStatus.Bowling)
		{
			GameFSM.FTUEManager.CompleteFTUE();
		}

		if(GameFSM.FTUEManager.TestConditions(CFTUEManager.eFTUEStatus.Bowling ,CFTUEManager.eFTUEState.BowlingEnd ,CFTUEManager.eFTUEStateStatus.Complete))
		{
			GameFSM.FTUEManager.CheckFTUEStatus();
		}
	}

    public override void OnExit()
    {
		if(GameFSM.FTUEManager.TestConditions(CFTUEManager.eFTUEStatus.QuickMatchResult ,CFTUEManager.eFTUEState.QuickMatchResult ,CFTUEManager.eFTUEStateStatus.Executing))
		{
			GameFSM.FTUEManager.EventRaiseForRemoval();
			GameFSM.FTUEManager.CompleteFTUE();
			// Records that the first tutorial part is done once the quick match result tutorial is
			// closed.
			PlayerPrefs.SetInt("ftueFirstPartComplete", 1);
		}
        destroyUI () ;

		// Only these modes mark the user as no longer in a game here.
		if(GameFSM.CurrentGameMode == CGameFSM.EGameMode.QuickMatch 
           || GameFSM.CurrentGameMode == CGameFSM.EGameMode.OnlyBatting)
		{
			GameFSM.ResetIsUserInGameBool();
		}
		base.OnExit();
	}

	public void setUpUI()
	{
		CObjectBehaviourSingleton< CUIManager >.Instance.AddPage ( CUIPage.EUIPageId.RESULT_PAGE ,null) ;
	}

	private void destroyUI()
	{
		CObjectBehaviourSingleton< CUIManager >.Instance.RemovePage ( CUIPage.EUIPageId.RESULT_PAGE ) ;
	}
}
