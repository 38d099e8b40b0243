using System;
using System.Collections.Generic;
using com.shephertz.app42.paas.sdk.csharp;
using com.shephertz.app42.paas.sdk.csharp.game;

/// <summary>
/// The running league's leaderboard (the App42 scoreboard named by
/// CCurrentLeagueInformation.M_leagueLeaderboard): the user's score and rank, the top players
/// shown as strips with their saved teams, and the scores of challengers and opponents.
/// </summary>
public class CMultiplayerLeaderboard : MBSingleton<CMultiplayerLeaderboard>
{
	public enum LeaderboardState
	{
		FREE,
		RUNNING
	}

	/// <summary>
	/// -99 until the user has a score on the running leaderboard.
	/// </summary>
	public static int m_UserRank = -99;
	public static double UserScoreOnLeaderboard;

	private const int NOT_RANKED = -99;

	private ScoreBoardService m_ScoreService;
	private LeaderboardState m_eCurrentLeaderboardState = LeaderboardState.FREE;
	private List<CMultiplayerLeaderBoardRecord> m_lstStrips = new List<CMultiplayerLeaderBoardRecord>();
	private string m_strLastLeagueName = string.Empty;

	/// <summary>
	/// Hands a scoreboard answer to the given handlers.
	/// </summary>
	private class ScoreCallBack : App42CallBack
	{
		private Action<Game> m_OnSuccess;
		private Action<Exception> m_OnException;

		public ScoreCallBack(Action<Game> a_OnSuccess, Action<Exception> a_OnException)
		{
			m_OnSuccess = a_OnSuccess;
			m_OnException = a_OnException;
		}

		public void OnSuccess(object a_response)
		{
			Game game = a_response as Game;
			if (game != null && m_OnSuccess != null)
			{
				m_OnSuccess(game);
			}
		}

		public void OnException(Exception a_exception)
		{
			DebugUtils.Log("CMultiplayerLeaderboard: " + a_exception.Message);
			if (m_OnException != null)
			{
				m_OnException(a_exception);
			}
		}
	}

	public LeaderboardState M_CurrentLeaderboardState
	{
		get { return m_eCurrentLeaderboardState; }
	}

	public List<CMultiplayerLeaderBoardRecord> M_ListOfStrips
	{
		get { return m_lstStrips; }
	}

	private string LeaderboardName
	{
		get { return CCurrentLeagueInformation.Instance.M_leagueLeaderboard; }
	}

	private bool IsReady
	{
		get { return m_ScoreService != null && Singleton<NetworkManager>.Instance.IsOnline && !string.IsNullOrEmpty(LeaderboardName); }
	}

	/// <summary>
	/// Starts on the league's leaderboard: the user's score and rank, then the top players.
	/// </summary>
	public override void Initialize()
	{
		ReInitialize();
		m_eCurrentLeaderboardState = string.IsNullOrEmpty(LeaderboardName) ? LeaderboardState.FREE : LeaderboardState.RUNNING;
		GetUserLatestScore();
		LoadTopStrips();
	}

	public void ReInitialize()
	{
		if (Singleton<NetworkManager>.Instance.ServiceAPI != null)
		{
			m_ScoreService = new ScoreBoardService(Singleton<NetworkManager>.Instance.ServiceAPI.GetApiKey(),
				Singleton<NetworkManager>.Instance.ServiceAPI.GetSecretKey());
		}
	}

	/// <summary>
	/// The league that ended last; its leaderboard is the one the reward is paid from.
	/// </summary>
	public void SetLastLeagueName(string a_strLeagueName)
	{
		m_strLastLeagueName = a_strLeagueName;
		DebugUtils.Log("Last league: " + m_strLastLeagueName);
	}

	public void GetUserLatestScore()
	{
		if (!IsReady)
		{
			return;
		}
		m_ScoreService.GetUserRanking(LeaderboardName, Singleton<UserManager>.Instance.UserName, new ScoreCallBack(
			game =>
			{
				Game.Score score = game.GetScoreList()[0];
				m_UserRank = int.Parse(score.GetRank());
				UserScoreOnLeaderboard = score.GetValue();
			},
			exception =>
			{
				m_UserRank = NOT_RANKED;
				UserScoreOnLeaderboard = CGameSettings.MultiplayerInitialScore;
			}));
	}

	public void SaveScoreToLeaderboard(double a_dScore)
	{
		if (!IsReady)
		{
			return;
		}
		m_ScoreService.SaveUserScore(LeaderboardName, Singleton<UserManager>.Instance.UserName, a_dScore, new ScoreCallBack(
			game =>
			{
				GetUserLatestScore();
				LoadTopStrips();
			}, null));
	}

	/// <summary>
	/// The challenger's score goes to the challenger's team info; a challenger not yet ranked has
	/// the initial score.
	/// </summary>
	public void getChallengersScore(string a_strOpponentId)
	{
		if (!IsReady)
		{
			return;
		}
		m_ScoreService.GetUserRanking(LeaderboardName, a_strOpponentId, new ScoreCallBack(
			game => CChallengersTeamInfo.Instance.TeamInfo.CurrentLeaderboardScore = (int)game.GetScoreList()[0].GetValue(),
			exception => CChallengersTeamInfo.Instance.TeamInfo.CurrentLeaderboardScore = CGameSettings.MultiplayerInitialScore));
	}

	/// <summary>
	/// Looks up the chosen opponent's rank on the leaderboard.
	/// </summary>
	public void GetOpponentRankingIDForLeagueLeaderboard()
	{
		if (!IsReady)
		{
			return;
		}
		m_ScoreService.GetUserRanking(LeaderboardName, CMultiplayerPage.Instance.OpponentName, new ScoreCallBack(
			game => CMultiplayerPage.Instance.OpponentRank = int.Parse(game.GetScoreList()[0].GetRank()),
			exception => CMultiplayerPage.Instance.OpponentRank = NOT_RANKED));
	}

	/// <summary>
	/// Fetches the top players as strips, then their saved teams.
	/// </summary>
	private void LoadTopStrips()
	{
		if (!IsReady)
		{
			return;
		}
		m_ScoreService.GetTopNRankers(LeaderboardName, CGameSettings.LeaderboardChallangersMaxRecordToShow, new ScoreCallBack(
			game =>
			{
				foreach (CMultiplayerLeaderBoardRecord record in m_lstStrips)
				{
					Destroy(record);
				}
				m_lstStrips.Clear();
				List<string> userNames = new List<string>();
				IList<Game.Score> scores = game.GetScoreList();
				for (int i = 0; i < scores.Count; i++)
				{
					CMultiplayerLeaderBoardRecord record = gameObject.AddComponent<CMultiplayerLeaderBoardRecord>();
					record.enabled = false;
					int rank;
					record.m_Rank = int.TryParse(scores[i].GetRank(), out rank) ? rank : i + 1;
					record.userID = scores[i].GetUserName();
					record.m_TeamName = scores[i].GetUserName();
					record.m_Score = scores[i].GetValue();
					m_lstStrips.Add(record);
					userNames.Add(scores[i].GetUserName());
				}
				if (userNames.Count > 0)
				{
					Singleton<StorageManager>.Instance.LoadTeamInfobyUserID(NetworkCall.GetOpponentPlayerForChallange, string.Empty, userNames);
				}
			}, null));
	}
}
