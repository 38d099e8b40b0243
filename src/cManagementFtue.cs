/*
 * Runs the team-management tutorial page. The next button swaps its first panel for its second,
 * and the other buttons close the page and move to the bowling tutorial, the batting tutorial or,
 * through skip/back, a destination chosen by the game state.
 */
using UnityEngine;

public class cManagementFtue : CUIPage
{
	public GameObject ftueManagement1,ftueManagement2;

	#region Class Methods

	public override void Initialize ()
	{
		base.Initialize ();
		
		// CUIManager adds and removes this page by this id, and the buttons below remove it by the
		// same id.
		m_PageId = EUIPageId.FTUE_TEAMMANAGEMENT;
	}

	public void onNextClicked()
	{
		CGameSoundManager.GetSoundManagerInstance ().PlaySound (SoundType.old_button_over_effect, 1.0f, 1.0f);
		ftueManagement1.SetActive (false);
		ftueManagement2.SetActive (true);
	}

	/// <summary>
	/// Removes this page before adding the bowling tutorial, and posts a navigation event from the
	/// cards screen to the bowling screen.
	/// </summary>
	public void onClickLearnBowl()
	{
		CGameSoundManager.GetSoundManagerInstance ().PlaySound (SoundType.old_button_over_effect, 1.0f, 1.0f);
		CObjectBehaviourSingleton<CUIManager>.Instance.RemovePage (EUIPageId.FTUE_TEAMMANAGEMENT);
		Singleton<IXVANIAEventPost>.Instance.PostNavigationAction("FTUE","3_cards_screen","1_bowling_screen", string.Empty);
		CObjectBehaviourSingleton<CUIManager>.Instance.AddPage (EUIPageId.FTUE_BOWLING, null);
	}

	public void onClickLearnBat()
	{
		CGameSoundManager.GetSoundManagerInstance ().PlaySound (SoundType.old_button_over_effect, 1.0f, 1.0f);
		CObjectBehaviourSingleton<CUIManager>.Instance.RemovePage (EUIPageId.FTUE_TEAMMANAGEMENT);
		CObjectBehaviourSingleton<CUIManager>.Instance.AddPage (EUIPageId.FTUE_BATTING, null);
		Singleton<IXVANIAEventPost>.Instance.PostNavigationAction("FTUE","3_cards_screen","2_batting_screen", string.Empty);
	}

	/// <summary>
	/// Has three exits. After world tour results it closes all three tutorial pages and shows the
	/// score card. Outside How To Play mode it closes this page and starts gameplay. In How To Play
	/// mode it closes the three pages and adds the How To Play page again.
	/// </summary>
	public void onClickButtonSkip_Back()
	{
		CGameSoundManager.GetSoundManagerInstance ().PlaySound (SoundType.old_button_over_effect, 1.0f, 1.0f);
		if(CGameFSM.Instance.CurrentState.TransitionEvent==CGameState.StateEvents.WORLD_TOUR_RESULTS_STATE)
		{
			CObjectBehaviourSingleton<CUIManager>.Instance.RemovePage(EUIPageId.FTUE_TEAMMANAGEMENT);		

			CObjectBehaviourSingleton<CUIManager>.Instance.RemovePage (EUIPageId.FTUE_BATTING);
			CObjectBehaviourSingleton<CUIManager>.Instance.RemovePage (EUIPageId.FTUE_BOWLING);
			CWorldTourAndCupResultsPage.instance.showPanelScoreCard();
			return;
		}
		else if(CGameFSM.Instance.CurrentGameMode!=CGameFSM.EGameMode.HowToPlay)
		{

			CObjectBehaviourSingleton<CUIManager>.Instance.RemovePage(EUIPageId.FTUE_TEAMMANAGEMENT);
			CGameFSM.Instance.GamePlayStartHandler ();
			MBSingleton<CPlayerStatsOnCardAtActionOrIdle>.Instance.RemovePage();
		}
		else
		{
			CObjectBehaviourSingleton<CUIManager>.Instance.RemovePage (EUIPageId.FTUE_BATTING);
			CObjectBehaviourSingleton<CUIManager>.Instance.RemovePage (EUIPageId.FTUE_BOWLING);

			CObjectBehaviourSingleton<CUIManager>.Instance.RemovePage(EUIPageId.FTUE_TEAMMANAGEMENT);

			CObjectBehaviourSingleton<CUIManager>.Instance.AddPage(EUIPageId.HOW_TO_PLAY, null);
		}

	}
	#endregion
}
