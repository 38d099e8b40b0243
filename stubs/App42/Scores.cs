// Stand-in for the App42 SDK: the scoreboard service (scores, top rankers, a user's rank), served by the in-process backend.
using System;
using System.Collections.Generic;

namespace com.shephertz.app42.paas.sdk.csharp.game
{
	public class Game : App42Response
	{
		public class Score
		{
			public string rank;
			string m_userName, m_scoreId;
			double m_value;

			internal Score(string a_scoreId, string a_userName, double a_value, string a_rank)
			{
				m_scoreId = a_scoreId;
				m_userName = a_userName;
				m_value = a_value;
				rank = a_rank;
			}

			public string GetScoreId() { return m_scoreId; }
			public string GetUserName() { return m_userName; }
			public void SetUserName(string a_userName) { m_userName = a_userName; }
			public double GetValue() { return m_value; }
			public string GetRank() { return rank; }
			public void SetRank(string a_rank) { rank = a_rank; }
		}

		string m_name;
		IList<Score> m_scoreList;

		internal Game(string a_name, IList<Score> a_scores)
		{
			m_name = a_name;
			m_scoreList = a_scores;
		}

		public IList<Score> GetScoreList() { return m_scoreList; }
		public override string ToString() { return "Game " + m_name + ": " + m_scoreList.Count + " score(s)"; }
	}

	public class ScoreBoardService
	{
		protected string apiKey, secretKey, version = "1.0", resource = "game/scoreboard";
		int m_pageOffset;

		/// <summary>
		/// The keys are only stored and nothing is sent over the network. Each call goes to
		/// App42Backend in this process, and the callback fires on a later frame on the main
		/// thread.
		/// </summary>
		public ScoreBoardService(string a_apiKey, string a_secretKey)
		{
			apiKey = a_apiKey;
			secretKey = a_secretKey;
		}

		public void SetPageOffset(int a_offset) { m_pageOffset = a_offset; }

		public void SaveUserScore(string a_gameName, string a_userName, double a_value, App42CallBack a_callBack)
		{
			App42Backend.Call(a_callBack, () => App42Backend.SaveScore(a_gameName, a_userName, a_value));
		}

		public void EditScoreValueById(string a_scoreId, double a_value, App42CallBack a_callBack)
		{
			App42Backend.Call(a_callBack, () => App42Backend.EditScore(a_scoreId, a_value));
		}

		public void GetScoresByUser(string a_gameName, string a_userName, App42CallBack a_callBack)
		{
			App42Backend.Call(a_callBack, () => App42Backend.ScoresByUser(a_gameName, a_userName));
		}

		public void GetUserRanking(string a_gameName, string a_userName, App42CallBack a_callBack)
		{
			App42Backend.Call(a_callBack, () => App42Backend.UserRanking(a_gameName, a_userName));
		}

		public void GetTopNRankers(string a_gameName, int a_max, App42CallBack a_callBack)
		{
			App42Backend.Call(a_callBack, () => App42Backend.TopRankers(a_gameName, DateTime.MinValue, DateTime.MaxValue, m_pageOffset, a_max));
		}

		public void GetTopNRankings(string a_gameName, int a_max, App42CallBack a_callBack)
		{
			GetTopNRankers(a_gameName, a_max, a_callBack);
		}

		public void GetTopRankings(string a_gameName, DateTime a_start, DateTime a_end, App42CallBack a_callBack)
		{
			App42Backend.Call(a_callBack, () => App42Backend.TopRankers(a_gameName, a_start.ToUniversalTime(), a_end.ToUniversalTime(), m_pageOffset, int.MaxValue));
		}

		// The JSON attached to the next score is only recorded.
		public void AddJSONObject(string a_collectionName, Dictionary<string, object> a_json)
		{
			App42Backend.Record("scoreJSON " + a_collectionName, Newtonsoft.Json.JsonConvert.SerializeObject(a_json));
		}

		public Dictionary<string, string> PopulateSignParams()
		{
			return new Dictionary<string, string> { { "apiKey", apiKey }, { "version", version }, { "timeStamp", DateTime.UtcNow.ToString("yyyy-MM-dd'T'HH:mm:ss.fff'Z'") } };
		}

		public Dictionary<string, string> PopulateMetaHeaderParams()
		{
			return new Dictionary<string, string>();
		}

		public Dictionary<string, string> Merge(Dictionary<string, string> a_first, Dictionary<string, string> a_second)
		{
			Dictionary<string, string> merged = new Dictionary<string, string>(a_first);
			foreach (KeyValuePair<string, string> pair in a_second) merged[pair.Key] = pair.Value;
			return merged;
		}
	}
}
