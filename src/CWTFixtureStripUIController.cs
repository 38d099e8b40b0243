/*
 * Sets up one fixture row in the tour screen: UpdateStipData hides the player team name, shows the
 * normal background and fills the overs label for the given match.
 */
using UnityEngine;

public class CWTFixtureStripUIController : CObjectBehaviour 
{
	public GameObject m_BGNormal;
	public UILabel m_PlayerTeamName;
	public UILabel m_OpponentTeamName;
	public UILabel m_DifficultyLevel;
	public UILabel m_Results;
	public UILabel m_Points;
	public AnimatedButton m_PlayButton;
	public UILabel m_PlayButtonTextLabel;
	public UILabel m_OversTextLabel;
	public CWorldTourTeam.EMatchStatus m_MatchStatus;
    public int m_WTFixtureStripButtonIndex;

	public void UpdateStipData(int matchID)
	{
		m_PlayerTeamName.gameObject.SetActive(false);
		m_BGNormal.SetActive(true);
		// Overs come from the match info lookup by matchID and are shown as a plain number.
		m_OversTextLabel.text = WorldTourMatchInfoData.Instance.GetOverAndDiffByMatchId(matchID).m_Overs.ToString();

		if (CGameFSM.Instance.m_CurrentTourData.Tour.OnGoingSeason.m_iID == 13 || 
		    CGameFSM.Instance.m_CurrentTourData.Tour.OnGoingSeason.m_iID == 14 ||
		    CGameFSM.Instance.m_CurrentTourData.Tour.OnGoingSeason.m_iID == 9) {
		} else if (CGameFSM.Instance.m_CurrentTourData.Tour.OnGoingSeason.m_iID == 9)
		{

		}
	}
}
