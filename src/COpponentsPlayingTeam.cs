/*
 * Keeps one lazily created instance holding opponents' teams parsed from storage JSON documents
 * and keyed by user name. LoadDataCall fills the table and GetCurrentPlayingTeam looks a team up
 * in it.
 */
using System.Collections.Generic;
using com.shephertz.app42.paas.sdk.csharp.storage;

/// <summary>
/// The saved teams of the leaderboard's players, by user name.
/// </summary>
public class COpponentsPlayingTeam
{
	private static COpponentsPlayingTeam m_Instance;

	private Dictionary<string, PlayerTeamInfo> m_dicTeams = new Dictionary<string, PlayerTeamInfo>();

	public static COpponentsPlayingTeam Instance
	{
		get
		{
			if (m_Instance == null)
			{
				m_Instance = new COpponentsPlayingTeam();
			}
			return m_Instance;
		}
	}

	public void LoadDataCall(IList<Storage.JSONDocument> a_lstDocuments)
	{
		// Clearing first means each load replaces the whole table, and a null list leaves it
		// empty.
		m_dicTeams.Clear();
		if (a_lstDocuments == null)
		{
			return;
		}
		foreach (Storage.JSONDocument document in a_lstDocuments)
		{
			try
			{
				PlayerTeamInfo team = new PlayerTeamInfo(new JSON(document.GetJsonDoc().ToString()));
				// Indexer assignment lets a later document with the same user name replace an
				// earlier one instead of throwing.
				m_dicTeams[team.UserName] = team;
			}
			catch (System.Exception ex)
			{
				// A document that fails to parse is logged and skipped, so the rest still load.
				DebugUtils.Log("COpponentsPlayingTeam: bad team document " + ex.Message);
			}
		}
	}

	/// <summary>
	/// Null when the player's team is not known.
	/// </summary>
	public PlayerTeamInfo GetCurrentPlayingTeam(string a_strUserName)
	{
		PlayerTeamInfo team;
		m_dicTeams.TryGetValue(a_strUserName, out team);
		return team;
	}
}
