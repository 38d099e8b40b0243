/*
 * Lightweight roster entry that points at a player by ID; the copy constructor copies only m_iID,
 * not m_PlaceHolderID or the foldout state.
 */
using UnityEngine;

[System.Serializable]
public class CTeamPlayer {
	
	/// <summary>
	/// reference to CPlayerData id
	/// </summary>
	public int m_iID;

	public long m_PlaceHolderID;

	private bool m_bFoldout = false;
	
	#region Initialization
	
	public CTeamPlayer()
	{
	}
	
	public CTeamPlayer(int a_iID)
	{
		m_iID = a_iID;
	}
	
	public CTeamPlayer(CTeamPlayer player) 
	{
		m_iID = player.m_iID;
	}

	#endregion


	public bool Foldout {
		get { return m_bFoldout; }
		set { m_bFoldout = value; }
	}


	
}
