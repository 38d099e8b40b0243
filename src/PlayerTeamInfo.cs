using System;
using System.Collections.Generic;

/// <summary>
/// A multiplayer opponent's team as saved on the server: the cards (M_CardID[i] at level Tier[i]),
/// the owner's XP level and leaderboard score.
/// </summary>
[Serializable]
public class PlayerTeamInfo
{
	public string UserName;
	public int XpLevel;
	public int CurrentLeaderboardScore;
	public List<int> M_CardID = new List<int>();
	public List<int> Tier = new List<int>();

	public PlayerTeamInfo()
	{
	}

	/// <summary>
	/// Reads a team document of the "playerCurrentTeamForMultiplayer" collection:
	/// {"userName":..., "XP_Level":"n", "cardInfo":[{"playerID":"id","tier":"level"},...]}.
	/// </summary>
	public PlayerTeamInfo(JSON a_objJSON)
	{
		UserName = (string)a_objJSON["userName"];
		XpLevel = int.Parse((string)a_objJSON["XP_Level"]);
		JSON cards = a_objJSON["cardInfo"];
		for (int i = 0; i < cards.Count; i++)
		{
			M_CardID.Add(int.Parse((string)cards[i]["playerID"]));
			Tier.Add(int.Parse((string)cards[i]["tier"]));
		}
	}
}
