/*
 * Holds one list entry's player index and its name and skill labels. OnPlayerSelected uses that
 * index to set the shared selection in CGameSettings, then opens the player card page.
 */
using UnityEngine;

public class CPlayerInfo : MonoBehaviour {

	public CPlayerInfo()
	{
		
	}
	
	public int PlayerID{get;set;}
	
	public UILabel m_playerName;
	
	public UILabel PlayerName
	{
		get
		{
			return m_playerName;
		}
		set
		{
			m_playerName = value;
		}
	}
	public UILabel m_skillName;
	
	public UILabel PlayerSkill
	{
		get
		{
			return m_skillName;
		}
		set
		{
			m_skillName = value;
		}
	}
	
	int m_playerID;
	
	/// <summary>
	/// The index must be a valid key for PlayersList, because the lookup runs before AddPage is
	/// called.
	/// </summary>
	public void OnPlayerSelected()
	{
		CGameSettings.SelectedPlayerIndex = base.gameObject.GetComponent<CPlayerInfo>().PlayerID;
		CGameSettings.SelectedPlayer = CGameSettings.PlayersList[base.gameObject.GetComponent<CPlayerInfo>().PlayerID];
		
		CObjectBehaviourSingleton<CUIManager>.Instance.AddPage(CUIPage.EUIPageId.PLAYERCARD_SCENE);
	}
	
}
