using System;

/// <summary>
/// The user's game profile: XP, results, team name and logo, FTUE progress, favourite team, and
/// the objective progress. A local copy is kept in the file "UserProfileRC"; the server copy is
/// the game-specific user data ("pro2" and the objective values).
/// </summary>
[Serializable]
public class CUserProfileRC
{
	private const string FILE_NAME = "UserProfileRC";

	/// <summary>
	/// Saved as the "pro2" value, in this field order: "xp,wins,losses,draws,teamName,ftueStatus,
	/// favouriteTeam,ftueCardsGranted,teamLogoId,homeFavouriteTeam,syncVersion,onlyBattingFavouriteTeam".
	/// </summary>
	[Serializable]
	public class CRCProfileData
	{
		public int GameXP;
		public int MatchWin;
		public int MatchLose;
		public int MatchDraw;
		public string TeamName = string.Empty;
		public bool FTUECardsGranted;
		public int m_iSyncVersion;
		private int m_iTeamLogoId;
		private int m_iFavTeamID = -1;
		private CFTUEManager.eFTUEStatus m_eFTUEStatus = CFTUEManager.eFTUEStatus.Start;

		public int TeamLogoId
		{
			get { return m_iTeamLogoId; }
			set { m_iTeamLogoId = value; }
		}

		public CFTUEManager.eFTUEStatus GetFTUEStatus()
		{
			return m_eFTUEStatus;
		}

		public void SetFTUEStatus(CFTUEManager.eFTUEStatus a_eStatus)
		{
			m_eFTUEStatus = a_eStatus;
		}

		public void SetFAVTeamID(int a_iTeamId)
		{
			m_iFavTeamID = a_iTeamId;
		}

		public string GetString()
		{
			return GameXP + "," + MatchWin + "," + MatchLose + "," + MatchDraw + "," + TeamName.Replace(",", string.Empty).Replace(";", string.Empty) + ","
				+ m_eFTUEStatus + "," + m_iFavTeamID + "," + FTUECardsGranted + "," + m_iTeamLogoId + ","
				+ CGameFSM.Instance.UserHomeFavTeamsId + "," + m_iSyncVersion + "," + CGameFSM.Instance.UserOnlyBatsFavTeamsId;
		}
	}

	private static CUserProfileRC m_Instance;

	private CRCProfileData m_RCProfileData = new CRCProfileData();
	private CObjectiveAndAchievementSaveData m_UserObjectivesData = new CObjectiveAndAchievementSaveData();

	public CUserProfileRC()
	{
	}

	/// <summary>
	/// Created from the local copy when there is one.
	/// </summary>
	public static CUserProfileRC Instance
	{
		get
		{
			if (m_Instance == null)
			{
				m_Instance = new CUserProfileRC();
				if (SerializedSave.FileExist(FILE_NAME))
				{
					SerializedSave.Load<CUserProfileRC>(FILE_NAME, ref m_Instance, false);
				}
			}
			return m_Instance;
		}
	}

	public CRCProfileData RCProfileData
	{
		get { return m_RCProfileData; }
	}

	public CObjectiveAndAchievementSaveData UserObjectivesData
	{
		get { return m_UserObjectivesData; }
	}

	public CFTUEManager.eFTUEStatus GetFTUEStatus()
	{
		return m_RCProfileData.GetFTUEStatus();
	}

	public void SetFTUEStatus(CFTUEManager.eFTUEStatus a_eStatus, bool a_bSaveToFile)
	{
		m_RCProfileData.SetFTUEStatus(a_eStatus);
		if (a_bSaveToFile)
		{
			SaveAllData(false);
		}
	}

	/// <summary>
	/// The favourite team is also the quick match's home team, kept as the favourite-team page keeps it.
	/// </summary>
	public void SetFavouriteTeam(int a_iTeamId)
	{
		m_RCProfileData.SetFAVTeamID(a_iTeamId);
		CGameFSM.Instance.UserHomeFavTeamsId = a_iTeamId;
		UnityEngine.PlayerPrefs.SetInt("UserHomeFavTeamsId", a_iTeamId);
		SaveAllData(false);
	}

	/// <summary>
	/// Writes the local copy and hands the profile and objective values to the game collection.
	/// a_bShallChangeState lets the save's answer move the game on; without it the save answers
	/// nothing, so the call token in progress is left as it was.
	/// </summary>
	public void SaveAllData(bool a_bShallChangeState)
	{
		SerializedSave.Save<CUserProfileRC>(FILE_NAME, this);
		NetworkCall callInProgress = Singleton<NetworkManager>.Instance.NetwokCallToken;
		Singleton<StorageManager>.Instance.UpdateGameCollection(LoadUpdateNetworkCall.UpdateUserProfileForRC, a_bShallChangeState);
		if (!a_bShallChangeState)
		{
			Singleton<NetworkManager>.Instance.NetwokCallToken = callInProgress;
		}
	}

	/// <summary>
	/// A newly registered user starts with a fresh profile and no objective progress.
	/// </summary>
	public void ResetForNewUser()
	{
		m_RCProfileData = new CRCProfileData();
		m_UserObjectivesData = new CObjectiveAndAchievementSaveData();
		SerializedSave.Save<CUserProfileRC>(FILE_NAME, this);
	}
}
