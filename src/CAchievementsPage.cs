/*
 * Shows the achievements screen as a grid of rows, one for each achievement returned by the
 * achievement manager. Each start refreshes the top bar, labels the exit button HOME or BACK from
 * the previous state, reloads the achievement list and rewrites every row from it and from the
 * saved objective data. Rows are created once and reused, and their claim buttons call
 * AchievementClaimed with the row, which claims the reward and redraws that row. The remaining
 * handlers forward navigation to the game state machine.
 */
using UnityEngine;
using System.Collections.Generic;

public class CAchievementsPage : CUIPage
{

    public UIGrid m_AchievementsGrid;
	
    public GameObject m_AchievementsGridElement;

    List<CObjectiveNode> m_ListOfAchivements;
	List<CAchievementsGridElementData> m_ListOfAchievementGrid;
	bool m_ClaimListenersAdded;

	public UILabel m_BackHomeButtonText;

	public CTopBarScript m_TopBarScriptScript;

	public override void Initialize()
	{
		base.Initialize();
		m_PageId = EUIPageId.ACHIEVEMENTS_PAGE;
	}
	
	protected override void OnStart()
	{
		base.OnStart();
		if( m_TopBarScriptScript != null )
			m_TopBarScriptScript.UpdateTopBar(true);

		if(CGameFSM.PreviousState.m_stateEvent == CGameState.StateEvents.MAINMENU_STATE)
		{
			m_BackHomeButtonText.text = "HOME";
		}
		else
		{
			m_BackHomeButtonText.text = "BACK";
		}

		m_ListOfAchivements = CAchievementAndObjectiveManager.Instance.GetListOfAchievements();
        LoadAchievements();
	}

	private void LoadAchievements() {
        if (m_ListOfAchievementGrid == null) {
            m_ListOfAchievementGrid = new List<CAchievementsGridElementData> ();
        }

        // Rows are built only when none exist, so their count is fixed at the achievement count of
        // the first start; the list must keep at least that many entries because rows index into
        // it by position.
        if (m_ListOfAchievementGrid.Count <= 0) {
            for (int j = 0; j < m_ListOfAchivements.Count; j++) {
                m_ListOfAchievementGrid.Add (NGUITools.AddChild (m_AchievementsGrid.gameObject, m_AchievementsGridElement).GetComponent<CAchievementsGridElementData> ());
            }
        }

        m_AchievementsGrid.Reposition ();

		UpdateStripElementData();
	}

	private void UpdateStripElementData()
	{
		int index = 0;
        CObjectiveAndAchievementSaveData _LocalObjData = CUserProfileRC.Instance.UserObjectivesData;
        foreach (CAchievementsGridElementData iEquipmentGridElement in m_ListOfAchievementGrid) {

			iEquipmentGridElement.m_ElementIndex 				= index;
			iEquipmentGridElement.m_Id							= m_ListOfAchivements[index].m_ObjectiveId;
			iEquipmentGridElement.m_AchievementsTitle.text         = m_ListOfAchivements[index].m_ObjectiveName;
            iEquipmentGridElement.m_AchievementsDetail.text      = m_ListOfAchivements[index].m_StringToShow;
            string MyString = iEquipmentGridElement.m_AchievementsDetail.text.Split('(').ToString ();

            string pattern = "Gold";
            string replacement = "Silver";

            // Every "Gold" in the detail text becomes "Silver" before it is shown, replacing the
            // text assigned just above.
            System.Text.RegularExpressions.Regex rgx = new System.Text.RegularExpressions.Regex(pattern);
            string result = rgx.Replace(m_ListOfAchivements[index].m_StringToShow, replacement);

            iEquipmentGridElement.m_AchievementsDetail.text         = result;
            iEquipmentGridElement.m_CurrentAchievementState = _LocalObjData.GetAchievementDataStatus (m_ListOfAchivements[index].m_ObjectiveId);
            // An achievement with exactly one condition counts as progressive: its target is that
            // condition's value and its progress is the saved value for that condition type, so a
            // target of 50 and a saved value of 20 show 20 / 50.
            iEquipmentGridElement.m_IsProgressiveType = m_ListOfAchivements[index].m_LstOfConditionToTest.Count == 1;
            if (iEquipmentGridElement.m_IsProgressiveType) {
                iEquipmentGridElement.m_ProgressOutOf = m_ListOfAchivements[index].m_LstOfConditionToTest[0].m_ValueToTest;
                iEquipmentGridElement.m_CurrentProgress = _LocalObjData.m_ValuesToSaveForLocalChecks[m_ListOfAchivements[index].m_LstOfConditionToTest[0].m_ConditionType];
            }
            iEquipmentGridElement.UpdateStripElements();

            // This runs on every page start, but rows are reused, so the claim listener is
            // attached only on the first pass.
            if (!m_ClaimListenersAdded) {
                // The handler is bound by method name, and its single parameter reads the row's
                // m_Instance field when the button fires, so the handler receives the clicked row.
                EventDelegate hEventDelegate = new EventDelegate (this, "AchievementClaimed");
                hEventDelegate.parameters [0] = new EventDelegate.Parameter (iEquipmentGridElement, "m_Instance");
                iEquipmentGridElement.AddEventDelegate (hEventDelegate);
            }

			index++;
		}
		m_ClaimListenersAdded = true;
	}

    public void AchievementClaimed(CAchievementsGridElementData a_Instance) {
        CAchievementAndObjectiveManager.Instance.ClaimFromOverAllAchievementsRewards (a_Instance.m_Id);
        CObjectiveAndAchievementSaveData _LocalObjData = CUserProfileRC.Instance.UserObjectivesData;
        // The status is read again after claiming so the row redraws with the state the claim
        // left.
        a_Instance.m_CurrentAchievementState = _LocalObjData.GetAchievementDataStatus (m_ListOfAchivements[a_Instance.m_ElementIndex].m_ObjectiveId);
        a_Instance.UpdateStripElements ();
    }

	public void OnNextButtonClicked()
	{
		GameFSM.AchievementsPageNext();
	}
	
	public void OnBackButtonClicked()
	{
		CGameFSM.Instance.TransitionTo(CGameState.StateEvents.MAINMENU_STATE, false);
	}
	
	public void OnClickDailyObjective()
	{
		// Plays the button sound before moving to the daily objectives state.
		GameFSM.SoundManager.PlaySound(SoundType.sfx_cricket_procricket_button_press1_03, 1.0f, 1.0f);
		CGameFSM.Instance.TransitionTo(CGameState.StateEvents.DAILY_OBJECTIVE_STATE, false);
	}

	public void OnClickLeaderboard()
	{
		CGameFSM.Instance.OnLeaderBoardClicked();
	}

	public void OnClickProfile()
	{
		CGameFSM.Instance.OpenProfilePageClicked();
	}
	
}
