/*
 * Serializable asset describing one player: its ID, appearance model, batting, bowling and
 * fielding data, tier and name, plus scene references to its object and animation.
 */
using UnityEngine;

[System.Serializable]
public class CModelPlayer : ScriptableObject {

	/// <summary>
	/// reference to CPlayerData id
	/// </summary>
	public int m_iID;

	public CPlayerModel m_PlayerModel;
	public CPlayerBatting m_PlayerBatting;
	public CPlayerBowling m_PlayerBowling;
	public CPlayerFielding m_PlayerFielding;

	public EPlayerType m_ePlayerType;

	public string m_strPlayerName = string.Empty;
	private bool m_bFoldout = false;

	public GameObject m_Player;

	public Animation m_Animation;

	public enum EPlayerType
	{
		Bronze,
		Sliver,
		Gold,
		Diamond,
		Legendary
	}
	
	#region Initialization
	/// <summary>
	/// Creates fresh model and skill objects so that a new asset never starts with null components.
	/// </summary>
	public CModelPlayer()
	{
		m_PlayerModel = new CPlayerModel();
		m_PlayerBatting = new CPlayerBatting();
		m_PlayerBowling = new CPlayerBowling();
		m_PlayerFielding = new CPlayerFielding();
	}

	#endregion

		
	public bool Foldout {
		get { return m_bFoldout; }
		set { m_bFoldout = value; }
	}
}
