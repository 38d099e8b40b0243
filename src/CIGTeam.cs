using UnityEngine;
using System.Collections.Generic;


/// <summary>
/// C ig team.
/// Package : Shared.
/// This Script stores th team data like team id , Team player id's , team flag , 
/// when ever any new team is instialize this is refrence for playerManagmentScript. and this will create a new Scriptable Object to store the diff teams.
/// </summary>
///

[System.Serializable]
public class CIGTeam {
	
	public enum ETeamDifficulty {
		Beginner,
		Amateur,
		SemiPro,
		Pro,
		WorldClass,
	};
	
	
	public enum ETeamLevelDifficulty {
		Level1,
		Level2,
		Level3,
		Level4,
		Level5,
		Level6,
		Level7,
		Level8,
		Level9,
		Level10,
		Level11,
		Level12,
		Level13,
		Level14,
		Level15
	};
	
	public enum ETeamModeType {
		Domestic,
		International
	};
	
	// set id for team ID.
	[SerializeField]
	public int m_iID;
	
	// set team name.
	public string m_strTeamName = string.Empty;
	
	// set a list of ID's.
	public List<CTeamPlayer>	m_lstOfIDPlayer;
	
	// set flag image.
	public string m_strFlag = string.Empty;
	
	// after the match is finished this will e used.
	public string m_strScroeBoardName = string.Empty;
	
	public string m_strAssetExtension = string.Empty;
	
	
	//set the levels according to player
	public ETeamDifficulty m_eTeamDifficulty;
	public ETeamLevelDifficulty m_eTeamLevelDifficulty;
	
	/// <summary>
	/// Editor display state only; the copy constructor does not carry it over.
	/// </summary>
	private bool m_bFoldout;
	
	public ETeamModeType m_ModeType;
	
	
	// default class constructor.
	public CIGTeam(){
	}
	
	public CIGTeam (CIGTeam a_team){
		m_iID = a_team.m_iID;
		// Leading and trailing spaces, commas, whitespace control characters and question marks
		// are stripped from the copied name, so a copy can differ from its source name.
		m_strTeamName = a_team.m_strTeamName.TrimStart( new char[]{' ', ',', '\t', '\r', '\n', '\v', '\f', '?'} ).TrimEnd(new char[]{' ', ',', '\t', '\r', '\n', '\v', '\f', '?'});
		m_strFlag = a_team.m_strFlag;
		m_strScroeBoardName = a_team.m_strScroeBoardName;
		m_strAssetExtension = a_team.m_strAssetExtension;
		// A fresh instance always has a null list here, so the copy gets its own list rather than
		// sharing the source's.
		if(m_lstOfIDPlayer == null){
			m_lstOfIDPlayer = new List<CTeamPlayer>();
		}
		// Each player entry is copied, so edits to this team's roster do not reach the source; a
		// null source list throws here.
		foreach(CTeamPlayer aTeamPlayer in a_team.m_lstOfIDPlayer){
			m_lstOfIDPlayer.Add(new CTeamPlayer(aTeamPlayer));
		}
		
		m_eTeamDifficulty = a_team.m_eTeamDifficulty;
		m_ModeType = a_team.m_ModeType;
		m_eTeamLevelDifficulty = a_team.m_eTeamLevelDifficulty;
		
	}
	
	public ETeamDifficulty TeamDifficulty {
		get{return m_eTeamDifficulty;}
		set{m_eTeamDifficulty = value;}
	}
	
	public ETeamLevelDifficulty TeamLevelDifficulty {
		get{return m_eTeamLevelDifficulty;}
		set{m_eTeamLevelDifficulty = value;}
	}

	public bool Foldout {
		get {
			return m_bFoldout;
		}
		set {
			m_bFoldout = value;
		}
	}
}
