using UnityEngine;
using System.Collections.Generic;
using System.Linq;


/// <summary>
/// C ig team management.
/// Package : Shared.
/// This script will hold a lists of Aidificulty and Teams With List of All Player Data.
/// Any Newteam will be instialized this is used as refrence for TeamManagmentScript..
/// </summary>
/// 

#region CStadium

/// <summary>
/// C stadium.
/// This is the data for the Stadium.
/// </summary>
public class CStadium {
	
	// id of the current stadium.
	public int				m_iID;
	
	// stadium location.
	public string 			m_strStadiumLocation;
	
	// stadium name.
	public string 			m_strStadiumName;
	
	// Stadium image.
	public string			m_strStadiumImageName;
	
}
#endregion

public class CIGTeamManagement : ScriptableObject {
	
	// Data is stored in list of CIGTeams.
	public List<CIGTeam>	m_lstOfTeams;
	public Texture2D m_texture;
	
	// holds al of the diffuculties is stored here.
	public List<CCardLevel>	m_lstOfAIDifficulty;
	
	
	/// <summary>
	/// The team list gets new CIGTeam copies, while the difficulty list is a new list holding the
	/// same CCardLevel references, so changes to those entries are seen by both objects.
	/// </summary>
	public CIGTeamManagement(CIGTeamManagement a_tour){
		if(m_lstOfTeams == null){
			m_lstOfTeams = new List<CIGTeam>();
		}
		foreach(CIGTeam aTeam in a_tour.m_lstOfTeams){
			m_lstOfTeams.Add(new CIGTeam(aTeam));
		}
		m_texture = a_tour.m_texture;
		m_lstOfAIDifficulty = new List<CCardLevel>(a_tour.m_lstOfAIDifficulty);
	}
	
	/// <summary>
	/// Gets the team by I.
	/// </summary>
	/// <returns>The team by I.</returns>
	/// <param name="a_iID">A i.</param>
	/// Gets the Team IDS.
	public CIGTeam GetTeamByID(int a_iID){
		// Returns null when no team has this ID.
		return m_lstOfTeams.FirstOrDefault(aTeam => aTeam.m_iID == a_iID);
	}
	
}
