/*
 * Shows the daily objectives page. On start it refreshes the top bar, then fills parallel lists of
 * name labels, reward labels and check-mark toggles from the current daily objective list and the
 * user's saved objective statuses. Its button handlers hand navigation to the game state machine.
 */
using System.Collections.Generic;

public class CDailyObjectivePage:CUIPage
{
	/// <summary>
	/// Indexed in step with the objective list, as are the two lists below. Each needs at least as
	/// many entries as there are objectives, or the loop in UpdateDailyObjectives indexes past its
	/// end.
	/// </summary>
	public List<UILabel> m_ListDailyObjectivesGoldText;
	public List<UILabel> m_ListDailyObjectivesText;
	public List<UIToggle> m_ListDailyObjectivesCheckMark;
	public CTopBarScript m_TopBarScriptScript;

	public override void Initialize ()
	{
		base.Initialize ();
		m_PageId = EUIPageId.DAILY_OBJECTIVE_PAGE;

	}

	protected override void OnStart ()
	{
		base.OnStart ();

		if (m_TopBarScriptScript != null) {

			m_TopBarScriptScript.UpdateTopBar (true);
		}

		// Pulls saved statuses from the user profile singleton and the objective definitions from
		// the manager, so the page shows whatever those hold when it starts.
		UpdateDailyObjectives (CUserProfileRC.Instance.UserObjectivesData, CAchievementAndObjectiveManager.Instance.GetListOfDailyObjectives ());

	}

	protected override void OnStop ()
	{
		base.OnStop ();

	}

	public void BackButtonClicked ()
	{
		CGameFSM.Instance.TransitionTo (CGameState.StateEvents.MAINMENU_STATE,false);

	}

	public void UpdateDailyObjectives (CObjectiveAndAchievementSaveData cObjectiveAndAchievementSaveData, List<CObjectiveNode> aObjectiveList)
	{


		DebugUtils.Log ("Updating daily objectives in main menu", 5, DebugCategory.USER4);

		for (int i = 0; i < aObjectiveList.Count; i++) {

			m_ListDailyObjectivesText [i].text = aObjectiveList [i].m_ObjectiveName;

			m_ListDailyObjectivesGoldText [i].text = aObjectiveList [i].m_RewardHardCurrency.ToString ();

			// An objective with no saved status is skipped, so its toggle keeps its previous
			// value.
			if (cObjectiveAndAchievementSaveData.m_DailyObjectiveDataToBeSaved.ContainsKey (aObjectiveList [i].m_ObjectiveId)) {
				switch (cObjectiveAndAchievementSaveData.m_DailyObjectiveDataToBeSaved [aObjectiveList [i].m_ObjectiveId]) {

				// Only Claimed and Completed show as checked. NotCompleted and JustCompleted both
				// show unchecked.
				case CAchievementAndObjectiveManager.eObjectiveStatus.NotCompleted:
					m_ListDailyObjectivesCheckMark [i].value = false;
					break;
				case CAchievementAndObjectiveManager.eObjectiveStatus.Claimed:
					m_ListDailyObjectivesCheckMark [i].value = true;
					break;
				case CAchievementAndObjectiveManager.eObjectiveStatus.Completed:
					m_ListDailyObjectivesCheckMark [i].value = true;
					break;
				case CAchievementAndObjectiveManager.eObjectiveStatus.JustCompleted:
					m_ListDailyObjectivesCheckMark [i].value = false;
					break;

				}
			}

		}
	}

	public void OnClickAchievement ()
	{
		CGameFSM.Instance.OnAchievementsClicked ();
	}

	public void OnClickLeaderboard ()
	{
		// Unlike the achievement and profile handlers, this one removes this page before handing
		// off.
		CUIManager.Instance.RemovePage (EUIPageId.DAILY_OBJECTIVE_PAGE);
		CGameFSM.Instance.OnLeaderBoardClicked ();
	}

	public void OnClickProfile ()
	{
		CGameFSM.Instance.OpenProfilePageClicked ();
	}


}
