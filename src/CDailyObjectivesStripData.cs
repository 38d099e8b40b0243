/*
 * Drives one daily objective row: the assigned objective status chooses which of the two claim
 * buttons and the tick are visible, and the claim button forwards clicks to the delegates added to
 * it.
 */
using UnityEngine;

public class CDailyObjectivesStripData : CObjectBehaviour
{
	public int m_Id;
	public UILabel m_DailyObjectiveTitle;
	public UIButton m_ClaimButton;
	public GameObject m_ActiveClaimButton;
	public GameObject m_DeactiveClaimButton;
	public GameObject m_Tick;
	public CAchievementAndObjectiveManager.eObjectiveStatus m_CurrentDailyObjectiveState;

	/// <summary>
	/// Only JustCompleted shows the active claim button; Completed and Claimed both show only the
	/// tick, Completed also writing a log line. Any other status leaves the objects as they were.
	/// </summary>
	public void UpdateDailyObjectiveStripElements()
	{
		switch (m_CurrentDailyObjectiveState)
		{
			case CAchievementAndObjectiveManager.eObjectiveStatus.NotCompleted:
			m_ActiveClaimButton.SetActive(false);
			m_DeactiveClaimButton.SetActive(true);
			m_Tick.SetActive(false);
			break;
			case CAchievementAndObjectiveManager.eObjectiveStatus.JustCompleted:
			m_ActiveClaimButton.SetActive(true);
			m_DeactiveClaimButton.SetActive(false);
			m_Tick.SetActive(false);
			break;
			case CAchievementAndObjectiveManager.eObjectiveStatus.Completed:
			DebugUtils.Log("COMPLETED");
			m_ActiveClaimButton.SetActive(false);
			m_DeactiveClaimButton.SetActive(false);
			m_Tick.SetActive(true);
			break;
			case CAchievementAndObjectiveManager.eObjectiveStatus.Claimed:
			m_ActiveClaimButton.SetActive(false);
			m_DeactiveClaimButton.SetActive(false);
			m_Tick.SetActive(true);
			break;
		}
	}

	public void AddEventDelegate(EventDelegate aEventDelegate)
	{
		m_ClaimButton.onClick.Add(aEventDelegate);
	}
}
