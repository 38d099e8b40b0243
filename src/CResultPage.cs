/*
 * Shows the end-of-match result page. On start it hides all three result objects, then shows the
 * one that matches the match score manager's result, plays its sound and fills the label with the
 * result description. Stopping the page forces a garbage collection. The skip button hands control
 * back through a game FSM callback.
 */
using System;
using UnityEngine;

using LitJson;
using JsonFx.Json;


public class CResultPage : CUIPage
{
	public GameObject m_Tie;
	public GameObject m_Win;
	public GameObject m_Lose;
	public UILabel m_MatchResultLabel;

	public override void Initialize () 
	{
		base.Initialize();
		m_PageId = CUIPage.EUIPageId.RESULT_PAGE;
	}

	protected override void OnStart ()
	{
		// Clearing first leaves exactly one banner visible, or none if the result is not WIN, LOSE
		// or DRAW, because the switch has no default case.
		ResetAllGameObject();

		switch(GameFSM.MatchScoreManager.MatchResult)
		{
			case CWorldTourTeam.EMatchStatus.WIN:
				GameFSM.p_SoundManagerInstance.PlaySound (SoundType.sfx_cricket_cardBattle_game_win_01,1,1);
				NGUITools.SetActive(m_Win.gameObject,true);
				break;
			case CWorldTourTeam.EMatchStatus.LOSE:
				GameFSM.p_SoundManagerInstance.PlaySound (SoundType.sfx_cricket_cardBattle_game_lose_01,1,1);
				NGUITools.SetActive(m_Lose.gameObject,true);
				break;
			case CWorldTourTeam.EMatchStatus.DRAW:
				GameFSM.p_SoundManagerInstance.PlaySound (SoundType.sfx_cricket_cardBattle_game_tie_01,1,1);
				NGUITools.SetActive(m_Tie.gameObject,true);
				break;
		}

		ShowResultText();			
	}

	//--- function ---//

	protected override void OnStop ()
	{
		base.OnStop();

		GC.Collect();
	}

	//--- private function ---//

	void ShowResultText()
	{
		m_MatchResultLabel.text = GameFSM.MatchScoreManager.MatchResultDescription;
	}

	void ResetAllGameObject()
	{
		NGUITools.SetActive(m_Tie.gameObject,false);
		NGUITools.SetActive(m_Win.gameObject,false);
		NGUITools.SetActive(m_Lose.gameObject,false);
	}

	//--- action function ---//

	public void OnClickSkip()
	{
		GameFSM.ResultClickSkipCallback();
	}
}
