/*
 * Holds the game's player roster as an asset and looks players up in it with LINQ. Lookups go by
 * player type, bowler type or numeric ID.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class CIGPlayerManagement : ScriptableObject{
	
	// List of Players.
	public List<CIGModelPlayer>	m_lstOfPlayers;
	
	public List<CIGModelPlayer> ListOfPlayers {
		get {return m_lstOfPlayers;}
		set {m_lstOfPlayers = value;}
	}
	
	/// <summary>
	/// First throws InvalidOperationException when nothing matches, so each of these getters needs
	/// at least one player of that kind in m_lstOfPlayers. When several players match, list order
	/// decides which one is returned.
	/// </summary>
	public CIGModelPlayer GetFirstBatsman(){
		return m_lstOfPlayers.First(aPlayer => aPlayer.m_PlayerType == CIGModelPlayer.EPlayerType.batsman);
	}
	public CIGModelPlayer GetFirstFastBowler(){
		return m_lstOfPlayers.First(aPlayer => aPlayer.m_PlayerBowlerType == CIGModelPlayer.EBowlerType.Fast);
	}
	
	public CIGModelPlayer GetFirstMediumFastBowler(){
		return m_lstOfPlayers.First(aPlayer => aPlayer.m_PlayerBowlerType == CIGModelPlayer.EBowlerType.Medium);
	}
	
	public CIGModelPlayer GetFirstLegSpinBowler(){
		return m_lstOfPlayers.First(aPlayer => aPlayer.m_PlayerBowlerType == CIGModelPlayer.EBowlerType.LegSpin);
	}
	
	public CIGModelPlayer GetFirstOffSpinBowler(){
		return m_lstOfPlayers.First(aPlayer => aPlayer.m_PlayerBowlerType == CIGModelPlayer.EBowlerType.OffSpin);
	}
	

	/// <summary>
	/// Throws like the getters above when no player has this ID.
	/// </summary>
	public CIGModelPlayer GetPlayerData(int a_iID){
		return m_lstOfPlayers.First(aPlayer => aPlayer.m_iID == a_iID);
	}
	
	/// <summary>
	/// FirstOrDefault makes an unknown ID return null instead of throwing.
	/// </summary>
	public CPlayerModel GetPlayerModel(int a_iID){
		CIGModelPlayer aData = m_lstOfPlayers.FirstOrDefault(aPlayer => aPlayer.m_iID == a_iID);
		if(aData != null){
			if(aData != null)
				return aData.PlayerModelDetail;
		}
		return null;
	}
	
}
