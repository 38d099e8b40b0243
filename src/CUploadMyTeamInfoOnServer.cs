using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Saves the user's multiplayer team on the server ("playerCurrentTeamForMultiplayer", keyed by
/// userName), where challengers read it. The team is the last multiplayer selection, or the
/// eleven highest-level cards when there is none yet.
/// </summary>
public class CUploadMyTeamInfoOnServer : Singleton<CUploadMyTeamInfoOnServer>, ISingleton
{
	private const int TEAM_SIZE = 11;
	private const string SELECTION_PREF_KEY = "Selected_Player_Inventory_ID_For_Multiplayer";

	/// <summary>
	/// Set when the user's first cards are opened; the next upload then sends the best eleven.
	/// </summary>
	public static bool isUserLoginInFirstTime;

	private CUploadMyTeamInfoOnServer()
	{
	}

	public void OnInstanceCreated()
	{
	}

	public void UploadDataToServer(bool a_bBestEleven)
	{
		if (!Singleton<NetworkManager>.Instance.IsOnline || !Singleton<UserManager>.Instance.IsLoggedin)
		{
			return;
		}
		List<CInventoryItem> team = (a_bBestEleven || isUserLoginInFirstTime) ? null : GetSavedSelection();
		if (team == null || team.Count == 0)
		{
			team = GetBestEleven();
		}
		isUserLoginInFirstTime = false;

		List<Dictionary<string, object>> cardInfo = new List<Dictionary<string, object>>();
		foreach (CInventoryItem item in team)
		{
			Dictionary<string, object> card = new Dictionary<string, object>();
			card.Add("playerID", item.m_Player.m_Id.ToString());
			card.Add("tier", item.m_Player.CurrentLevel.ToString());
			cardInfo.Add(card);
		}
		Dictionary<string, object> teamInfo = new Dictionary<string, object>();
		teamInfo.Add("userName", Singleton<UserManager>.Instance.UserName);
		teamInfo.Add("XP_Level", Singleton<CUserInventory>.Instance.UserProfile.PlayerLevel.ToString());
		teamInfo.Add("cardInfo", cardInfo);

		Singleton<StorageManager>.Instance.SaveOrUpdateMyTeam(JsonFx.Json.JsonWriter.Serialize(teamInfo), "userName", Singleton<UserManager>.Instance.UserName);
	}

	private List<CInventoryItem> GetSavedSelection()
	{
		List<CInventoryItem> team = new List<CInventoryItem>();
		for (int i = 0; i < TEAM_SIZE; i++)
		{
			long placeHolderId;
			if (long.TryParse(PlayerPrefs.GetString(SELECTION_PREF_KEY + i, string.Empty), out placeHolderId))
			{
				CInventoryItem item = Singleton<CUserInventory>.Instance.GetInventoryItemByPlaceholderId(placeHolderId);
				if (item != null)
				{
					team.Add(item);
				}
			}
		}
		return team;
	}

	private List<CInventoryItem> GetBestEleven()
	{
		List<CInventoryItem> cards = new List<CInventoryItem>(Singleton<CUserInventory>.Instance.GetUserInventoryList(CUserInventory.CardFilter.None));
		cards.Sort((a, b) => b.m_Player.CurrentLevel.CompareTo(a.m_Player.CurrentLevel));
		return cards.GetRange(0, Mathf.Min(TEAM_SIZE, cards.Count));
	}
}
