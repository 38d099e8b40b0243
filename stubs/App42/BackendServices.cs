// Stand-in for the App42 backend: the work behind the services (accounts, documents, scores, pushes) and the licence collection that always refuses.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using com.shephertz.app42.paas.sdk.csharp;
using com.shephertz.app42.paas.sdk.csharp.game;
using com.shephertz.app42.paas.sdk.csharp.storage;
using com.shephertz.app42.paas.sdk.csharp.user;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

public static partial class App42Backend
{
	#region Users
	static string Hash(string a_password) { return Convert.ToHexString(SHA256.HashData(Encoding.UTF8.GetBytes(a_password))); }

	static User ToUser(CUser a_user)
	{
		return new User { m_userName = a_user.Name, m_email = a_user.Email, m_sessionId = a_user.SessionId,
			m_forceClearCache = a_user.ForceClearCache, m_forceClearData = a_user.ForceClearData };
	}

	static CUser FindUser(string a_userName)
	{
		if (a_userName != null && Data.Users.TryGetValue(a_userName, out CUser user)) return user;
		throw new App42Exception("User by the name '" + a_userName + "' does not exist.", 404, 2000);
	}

	static void CheckEmailFree(string a_email, string a_userName)
	{
		if (Data.Users.Values.Any(u => u.Name != a_userName && string.Equals(u.Email, a_email, StringComparison.OrdinalIgnoreCase)))
			throw new App42Exception("User with the email '" + a_email + "' already exists.", 400, 2005);
	}

	/// <summary>
	/// New users, like all other data here, go into App42Backend.json under DataFolder on this
	/// machine, not to the App42 cloud, so another device or another DataFolder does not see them.
	/// </summary>
	internal static User CreateUser(string a_userName, string a_password, string a_email)
	{
		if (Data.Users.ContainsKey(a_userName)) throw new App42Exception("The user name '" + a_userName + "' already exists.", 400, 2001);
		CheckEmailFree(a_email, a_userName);
		CUser user = new CUser { Name = a_userName, PasswordHash = Hash(a_password), Email = a_email, SessionId = NewId() };
		Data.Users[a_userName] = user;
		Save();
		return ToUser(user);
	}

	internal static User Authenticate(string a_userName, string a_password)
	{
		Data.Users.TryGetValue(a_userName, out CUser user);
		if (user == null || user.Locked || user.PasswordHash != Hash(a_password))
			throw new App42Exception("UserName/Password did not match. Authentication Failed.", 404, 2002);
		if (user.SessionId == null)
		{
			user.SessionId = NewId();
			Save();
		}
		return ToUser(user);
	}

	internal static User ChangePassword(string a_userName, string a_oldPassword, string a_newPassword)
	{
		CUser user = FindUser(a_userName);
		if (user.PasswordHash != Hash(a_oldPassword)) throw new App42Exception("Old password is not matching for user '" + a_userName + "'.", 400, 2003);
		user.PasswordHash = Hash(a_newPassword);
		Save();
		return ToUser(user);
	}

	// The new password goes out by mail, which is only recorded here.
	internal static User ResetPassword(string a_userName)
	{
		CUser user = FindUser(a_userName);
		string password = NewId().Substring(0, 8);
		user.PasswordHash = Hash(password);
		Save();
		Record("mail " + user.Email, "new password for " + user.Name + ": " + password);
		return ToUser(user);
	}

	internal static User Logout(string a_sessionId)
	{
		CUser user = Data.Users.Values.FirstOrDefault(u => !string.IsNullOrEmpty(a_sessionId) && u.SessionId == a_sessionId);
		if (user == null) throw new App42Exception("Session '" + a_sessionId + "' is not valid.", 401, AppErrorCode.USER_NOT_LOGED_IN);
		user.SessionId = null;
		Save();
		return ToUser(user);
	}

	internal static User UpdateUser(string a_userName, Action<CUser> a_change)
	{
		CUser user = FindUser(a_userName);
		if (a_change != null)
		{
			a_change(user);
			Save();
		}
		return ToUser(user);
	}

	internal static User UpdateEmail(string a_userName, string a_email)
	{
		CUser user = FindUser(a_userName);
		CheckEmailFree(a_email, a_userName);
		user.Email = a_email;
		Save();
		return ToUser(user);
	}

	internal static User DeleteUser(string a_userName)
	{
		CUser user = FindUser(a_userName);
		Data.Users.Remove(a_userName);
		Save();
		return ToUser(user);
	}

	internal static IList<User> AllUsers()
	{
		if (Data.Users.Count == 0) throw new App42Exception("No user found.", 404, 2000);
		return Data.Users.Values.Select(ToUser).ToList();
	}

	#endregion

	#region Storage
	// The licence server: no key is held here, none can be written, whatever the data file or a caller holds.
	const string m_licenceCollection = "DRMKeysCollection";

	static App42Exception NoDocument(string a_dbName, string a_collectionName)
	{
		return new App42Exception("No document found in '" + a_dbName + "/" + a_collectionName + "'.", 404, 2601);
	}

	static List<CDoc> Collection(string a_dbName, string a_collectionName, bool a_create)
	{
		if (string.Equals(a_collectionName, m_licenceCollection, StringComparison.OrdinalIgnoreCase))
			throw a_create ? new App42Exception("Client is not authorized to write to '" + a_collectionName + "'.", 401, 1401) : NoDocument(a_dbName, a_collectionName);
		string key = a_dbName + "/" + a_collectionName;
		if (!Data.Collections.TryGetValue(key, out List<CDoc> docs))
		{
			// The App42 service has no seed folder. Here, a collection that the data file does not
			// hold yet is filled from a seed file on first use. With no seed file, a read fails
			// with the no-document error and a write starts an empty collection.
			docs = Seed(a_dbName, a_collectionName);
			if (docs == null && !a_create) throw NoDocument(a_dbName, a_collectionName);
			Data.Collections[key] = docs = docs ?? new List<CDoc>();
		}
		return docs;
	}

	static List<CDoc> Seed(string a_dbName, string a_collectionName)
	{
		string file = System.IO.Path.Combine(SeedFolder, a_dbName, a_collectionName + ".json");
		if (!System.IO.File.Exists(file)) return null;
		JArray seed = JArray.Load(new JsonTextReader(new System.IO.StringReader(System.IO.File.ReadAllText(file))) { DateParseHandling = DateParseHandling.None });
		string now = Now();
		return seed.OfType<JObject>().Select(d => new CDoc { Id = NewId(), CreatedAt = now, UpdatedAt = now, Json = d }).ToList();
	}

	static Storage ToStorage(string a_dbName, string a_collectionName, IEnumerable<CDoc> a_docs)
	{
		return new Storage(a_dbName, a_collectionName, a_docs.Select(d => new Storage.JSONDocument(d.Id, d.Json.ToString(Formatting.None), d.UpdatedAt)).ToList());
	}

	internal static JObject Parse(string a_json)
	{
		try { return JObject.Load(new JsonTextReader(new System.IO.StringReader(a_json)) { DateParseHandling = DateParseHandling.None }); }
		catch (Exception) { throw new App42Exception("Passed JSON is not valid.", 400, 1400); }
	}

	internal static bool Same(JToken a_token, object a_value)
	{
		if (a_token == null || a_token.Type == JTokenType.Null) return a_value == null;
		string text = a_token.Type == JTokenType.String ? (string)a_token : a_token.ToString(Formatting.None);
		string value = a_value is bool flag ? (flag ? "true" : "false") : Convert.ToString(a_value, CultureInfo.InvariantCulture);
		return text == value;
	}

	internal static Storage Insert(string a_dbName, string a_collectionName, JObject a_json)
	{
		CDoc doc = new CDoc { Id = NewId(), CreatedAt = Now(), Json = a_json };
		doc.UpdatedAt = doc.CreatedAt;
		Collection(a_dbName, a_collectionName, true).Add(doc);
		Save();
		return ToStorage(a_dbName, a_collectionName, new[] { doc });
	}

	internal static Storage Find(string a_dbName, string a_collectionName, Func<JObject, bool> a_match, int a_offset, int a_max)
	{
		List<CDoc> docs = Collection(a_dbName, a_collectionName, false).Where(d => a_match(d.Json)).Skip(a_offset).Take(a_max).ToList();
		if (docs.Count == 0) throw NoDocument(a_dbName, a_collectionName);
		return ToStorage(a_dbName, a_collectionName, docs);
	}

	internal static Storage SaveOrUpdate(string a_dbName, string a_collectionName, string a_key, string a_value, JObject a_json)
	{
		CDoc doc = Collection(a_dbName, a_collectionName, true).FirstOrDefault(d => Same(d.Json[a_key], a_value));
		if (doc == null) return Insert(a_dbName, a_collectionName, a_json);
		doc.Json = a_json;
		doc.UpdatedAt = Now();
		Save();
		return ToStorage(a_dbName, a_collectionName, new[] { doc });
	}

	internal static Storage AddOrUpdateKeys(string a_dbName, string a_collectionName, string a_docId, JObject a_json)
	{
		CDoc doc = Collection(a_dbName, a_collectionName, false).FirstOrDefault(d => d.Id == a_docId);
		if (doc == null) throw NoDocument(a_dbName, a_collectionName);
		foreach (JProperty property in a_json.Properties()) doc.Json[property.Name] = property.Value;
		doc.UpdatedAt = Now();
		Save();
		return ToStorage(a_dbName, a_collectionName, new[] { doc });
	}
	#endregion

	#region Scores
	static App42Exception NoScore(string a_text) { return new App42Exception("Scores " + a_text + " do not exist.", 404, 3007); }

	// A game not yet in the data file starts with the scores of <SeedFolder>/Scores/<gameName>.json: [{"userName":..,"score":..}].
	static List<CScore> Scores(string a_gameName)
	{
		if (!Data.Games.TryGetValue(a_gameName, out List<CScore> scores))
		{
			string file = System.IO.Path.Combine(SeedFolder, "Scores", a_gameName + ".json");
			Data.Games[a_gameName] = scores = !System.IO.File.Exists(file) ? new List<CScore>() : JArray.Parse(System.IO.File.ReadAllText(file))
				.Select(s => new CScore { Id = NewId(), UserName = (string)s["userName"], Value = (double)s["score"], CreatedOn = DateTime.UtcNow }).ToList();
		}
		return scores;
	}

	static Game ToGame(string a_gameName, IEnumerable<Game.Score> a_scores) { return new Game(a_gameName, a_scores.ToList()); }
	static Game.Score ToScore(CScore a_score, int a_rank) { return new Game.Score(a_score.Id, a_score.UserName, a_score.Value, a_rank > 0 ? a_rank.ToString() : null); }

	// Each user's best score in the time span, best first; the earlier of equal scores ranks higher.
	static List<CScore> Ranking(string a_gameName, DateTime a_start, DateTime a_end)
	{
		return Scores(a_gameName).Where(s => s.CreatedOn >= a_start && s.CreatedOn <= a_end)
			.GroupBy(s => s.UserName).Select(g => g.OrderByDescending(s => s.Value).ThenBy(s => s.CreatedOn).First())
			.OrderByDescending(s => s.Value).ThenBy(s => s.CreatedOn).ToList();
	}

	internal static Game SaveScore(string a_gameName, string a_userName, double a_value)
	{
		CScore score = new CScore { Id = NewId(), UserName = a_userName, Value = a_value, CreatedOn = DateTime.UtcNow };
		Scores(a_gameName).Add(score);
		Save();
		return ToGame(a_gameName, new[] { ToScore(score, 0) });
	}

	internal static Game EditScore(string a_scoreId, double a_value)
	{
		foreach (KeyValuePair<string, List<CScore>> game in Data.Games)
		{
			CScore score = game.Value.FirstOrDefault(s => s.Id == a_scoreId);
			if (score == null) continue;
			score.Value = a_value;
			Save();
			return ToGame(game.Key, new[] { ToScore(score, 0) });
		}
		throw NoScore("with the id '" + a_scoreId + "'");
	}

	internal static Game ScoresByUser(string a_gameName, string a_userName)
	{
		List<CScore> scores = Scores(a_gameName).Where(s => s.UserName == a_userName).ToList();
		if (scores.Count == 0) throw NoScore("of the user '" + a_userName + "'");
		return ToGame(a_gameName, scores.Select(s => ToScore(s, 0)));
	}

	internal static Game UserRanking(string a_gameName, string a_userName)
	{
		List<CScore> ranking = Ranking(a_gameName, DateTime.MinValue, DateTime.MaxValue);
		int index = ranking.FindIndex(s => s.UserName == a_userName);
		if (index < 0) throw new App42Exception("The user '" + a_userName + "' has no rank in '" + a_gameName + "'.", 404, 3010);
		return ToGame(a_gameName, new[] { ToScore(ranking[index], index + 1) });
	}

	internal static Game TopRankers(string a_gameName, DateTime a_start, DateTime a_end, int a_offset, int a_max)
	{
		List<CScore> ranking = Ranking(a_gameName, a_start, a_end);
		List<Game.Score> scores = ranking.Select((s, i) => ToScore(s, i + 1)).Skip(a_offset).Take(a_max).ToList();
		if (scores.Count == 0) throw NoScore("of the game '" + a_gameName + "'");
		return ToGame(a_gameName, scores);
	}

	// The REST resources the game calls by address: only the scores at a list of ranks.
	internal static object Get(string a_url, Dictionary<string, string> a_params)
	{
		// Unlike the App42 REST API, only the scoreboard rank-array resource is answered here, and
		// any other address fails with a 404 App42Exception. Ranks outside one to the number of
		// ranked users are dropped. For example, with three ranked users, rankList ["1","5"]
		// yields only rank 1.
		string[] parts = a_url.Split('/');
		int index = Array.IndexOf(parts, "scoreboard");
		if (index < 0 || !a_url.EndsWith("/rankers/rankarray") || !a_params.TryGetValue("rankList", out string rankList))
			throw new App42Exception("Resource '" + a_url + "' is not served.", 404, 1404);
		string gameName = Uri.UnescapeDataString(parts[index + 1]);
		List<CScore> ranking = Ranking(gameName, DateTime.MinValue, DateTime.MaxValue);
		List<Game.Score> scores = JArray.Parse(rankList).Select(r => int.Parse((string)r, CultureInfo.InvariantCulture))
			.Where(r => r >= 1 && r <= ranking.Count).Select(r => ToScore(ranking[r - 1], r)).ToList();
		if (scores.Count == 0) throw NoScore("at the given ranks of '" + gameName + "'");
		return ToGame(gameName, scores);
	}
	#endregion

	#region Push
	/// <summary>
	/// Scheduled pushes are held only in memory, not in the data file, so any still pending are
	/// lost when the process ends. Unlike a push the App42 server sends at its time, one falls due
	/// only when the dispatcher's Update next runs on a frame.
	/// </summary>
	static readonly List<Tuple<DateTime, string, string, string>> m_scheduledPushes = new List<Tuple<DateTime, string, string, string>>();
	internal static App42NativePushListener PushListener;
	internal static string LastPushMessage = string.Empty;

	// This device's push token, made once and kept in the data file.
	internal static string DeviceToken
	{
		get
		{
			if (Data.DeviceToken == null)
			{
				Data.DeviceToken = NewId();
				Save();
			}
			return Data.DeviceToken;
		}
	}

	internal static App42Response StoreDeviceToken(string a_userName, string a_deviceToken)
	{
		if (string.IsNullOrEmpty(a_userName) || string.IsNullOrEmpty(a_deviceToken)) throw new App42Exception("User name and device token are required.", 400, 1400);
		if (!Data.Devices.TryGetValue(a_userName, out List<string> tokens)) Data.Devices[a_userName] = tokens = new List<string>();
		if (!tokens.Contains(a_deviceToken)) tokens.Add(a_deviceToken);
		Save();
		return Record("device " + a_userName, a_deviceToken);
	}

	internal static App42Response SendPush(string a_kind, string a_target, string a_message, DateTime a_time)
	{
		if (a_time > DateTime.UtcNow) m_scheduledPushes.Add(Tuple.Create(a_time, a_kind, a_target, a_message));
		else Deliver(a_kind, a_target, a_message);
		return Record("push " + a_kind + " " + a_target + " at " + a_time.ToString("o", CultureInfo.InvariantCulture), a_message);
	}

	static void Deliver(string a_kind, string a_target, string a_message)
	{
		// No message leaves this machine. A push reaches only this device's listener, and only
		// when this device's token is stored for the target or, for "all", for any user. Otherwise
		// the push is just recorded by SendPush.
		string token = Data.DeviceToken;
		bool toThisDevice = token != null && (a_kind == "all"
			? Data.Devices.Values.Any(t => t.Contains(token))
			: a_target != null && Data.Devices.TryGetValue(a_target, out List<string> tokens) && tokens.Contains(token));
		if (!toThisDevice) return;
		LastPushMessage = a_message;
		Enqueue(() => PushListener?.onMessage(a_message));
	}

	static void DeliverDuePushes()
	{
		for (int i = m_scheduledPushes.Count - 1; i >= 0; i--)
		{
			Tuple<DateTime, string, string, string> push = m_scheduledPushes[i];
			if (push.Item1 > DateTime.UtcNow) continue;
			m_scheduledPushes.RemoveAt(i);
			Deliver(push.Item2, push.Item3, push.Item4);
		}
	}
	#endregion
}
