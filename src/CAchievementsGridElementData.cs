/*
 * Holds the widgets and data for one row of the achievements grid and redraws the row from that
 * data. The page fills the public fields and then calls UpdateStripElements. AddEventDelegate
 * hooks the row's claim button, and m_Instance, set to the row itself in Awake, is the field the
 * page binds as the claim callback's argument.
 */
using System;
using UnityEngine;

public class CAchievementsGridElementData : CObjectBehaviour {
    public int m_ElementIndex;
    public int m_Id;
    public UILabel m_AchievementsTitle;
    public UILabel m_AchievementsDetail;
    public CAchievementAndObjectiveManager.eObjectiveStatus m_CurrentAchievementState;
    public UIButton m_ClaimButton;
    public UILabel m_ProgressLabel;
    public UIProgressBar m_ProgressBar;
    public GameObject m_ActiveClaimButton;
    public GameObject m_DeactiveClaimButton;
    public GameObject m_AchievementCompletedTick;
    public GameObject m_ProgressBarAndLabelHolder;
    public float m_CurrentProgress;
    public float m_ProgressOutOf;
    public bool m_IsProgressiveType;

    public CAchievementsGridElementData m_Instance;

	private void Awake() {
        m_Instance = this;
	}

    public void UpdateStripElements() {
        // Rows whose title contains "Duck" never show progress; other rows show it only when they
        // track a single condition whose target exceeds 1, so a target of 1 hides the bar.
        if (m_AchievementsTitle.text.Contains("Duck")) {
            m_ProgressBarAndLabelHolder.SetActive(false);
        }
        else if (m_IsProgressiveType) {
            if (m_ProgressOutOf > 1f ) {
                m_ProgressBarAndLabelHolder.SetActive(true);
            }
            else {
                m_ProgressBarAndLabelHolder.SetActive(false);
            }
        }
        else {
            m_ProgressBarAndLabelHolder.SetActive(false);
        }

        switch (m_CurrentAchievementState) {
            // The enum's default value shows live progress, such as 20 / 50 with the bar at 0.4;
            // every other status shows a full bar and the completed tick, with both claim buttons
            // hidden.
            case default(CAchievementAndObjectiveManager.eObjectiveStatus) :
                m_ProgressLabel.text = String.Format ("{0} / {1}", m_CurrentProgress, m_ProgressOutOf);
                m_ProgressBar.value = m_CurrentProgress / m_ProgressOutOf;
                m_ActiveClaimButton.SetActive (false);
                m_DeactiveClaimButton.SetActive (false);
                m_AchievementCompletedTick.SetActive (false);
                break;
            default:
                m_ProgressLabel.text = String.Format ("{0} / {1}", m_ProgressOutOf, m_ProgressOutOf);
                m_ProgressBar.value = m_ProgressOutOf / m_ProgressOutOf;
                m_ActiveClaimButton.SetActive (false);
                m_DeactiveClaimButton.SetActive (false);
                m_AchievementCompletedTick.SetActive (true);
                break;
        }
    }

    public void AddEventDelegate(EventDelegate aEventDelegate) {
        m_ClaimButton.onClick.Add (aEventDelegate);
    }

}
