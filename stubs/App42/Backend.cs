// Stand-in for the App42 backend: its data file, the main-thread callback queue and the loopback address that answers the game's connectivity check.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using com.shephertz.app42.paas.sdk.csharp;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine;

public static partial class App42Backend
{
	#region Data
	internal class CUser
	{
		public string Name, PasswordHash, Email, SessionId;
		public bool Locked, ForceClearCache, ForceClearData;
		public Dictionary<string, string> Profile;
	}

	class CDoc
	{
		public string Id, CreatedAt, UpdatedAt;
		public JObject Json;
	}

	class CScore
	{
		public string Id, UserName;
		public double Value;
		public DateTime CreatedOn;
	}

	class CData
	{
		public Dictionary<string, CUser> Users = new Dictionary<string, CUser>();
		public Dictionary<string, List<CDoc>> Collections = new Dictionary<string, List<CDoc>>();
		public Dictionary<string, List<CScore>> Games = new Dictionary<string, List<CScore>>();
		public Dictionary<string, List<string>> Devices = new Dictionary<string, List<string>>();
		public string DeviceToken;
	}

	static string m_dataFolder;
	static string m_seedFolder;
	static string m_dataFile;
	static CData m_data;
	static readonly List<string> m_records = new List<string>();

	// The folder of the backend's data file; a second start with the same folder sees the first start's saves.
	public static string DataFolder
	{
		get { return m_dataFolder ?? Application.persistentDataPath; }
		set { m_dataFolder = value; }
	}

	// The folder of the seed documents, <SeedFolder>/<dbName>/<collectionName>.json (an array of documents),
	// that fill a collection the first time it is used and the data file does not hold it yet.
	public static string SeedFolder
	{
		get { return m_seedFolder ?? Path.Combine(EngineHost.ResourcesRoot, "App42Seed"); }
		set { m_seedFolder = value; }
	}

	// What the backend was told without keeping it as data: events, logs, pushes, mails, settings.
	public static IReadOnlyList<string> Records { get { return m_records; } }

	static CData Data
	{
		get
		{
			string file = Path.Combine(DataFolder, "App42Backend.json");
			if (m_data == null || m_dataFile != file)
			{
				m_dataFile = file;
				m_data = File.Exists(file) ? JsonConvert.DeserializeObject<CData>(File.ReadAllText(file), new JsonSerializerSettings { DateParseHandling = DateParseHandling.None }) : new CData();
			}
			return m_data;
		}
	}

	static void Save()
	{
		Directory.CreateDirectory(Path.GetDirectoryName(m_dataFile));
		File.WriteAllText(m_dataFile, JsonConvert.SerializeObject(m_data, Formatting.Indented));
	}

	internal static App42Response Record(string a_kind, string a_text)
	{
		m_records.Add(a_kind + ": " + a_text);
		return new App42Response { m_text = a_kind + " recorded" };
	}

	static string NewId() { return Guid.NewGuid().ToString("N").Substring(0, 24); }
	static string Now() { return DateTime.UtcNow.ToString("yyyy-MM-dd'T'HH:mm:ss.fff'Z'", CultureInfo.InvariantCulture); }
	#endregion

	#region Callbacks
	static readonly Queue<Action> m_queue = new Queue<Action>();
	static App42Dispatcher m_dispatcher;

	// The work is done at once; the answer reaches the callback on a later frame, on the main thread.
	internal static void Call(App42CallBack a_callBack, Func<object> a_operation)
	{
		object response = null;
		App42Exception error = null;
		try { response = a_operation(); }
		catch (App42Exception e) { error = e; }
		if (a_callBack == null) return;
		Enqueue(() =>
		{
			if (error != null) a_callBack.OnException(error);
			else a_callBack.OnSuccess(response);
		});
	}

	internal static void Enqueue(Action a_action)
	{
		lock (m_queue) m_queue.Enqueue(a_action);
		if (m_dispatcher == null)
		{
			GameObject dispatcher = new GameObject("App42Dispatcher");
			dispatcher.hideFlags = HideFlags.HideAndDontSave;
			UnityEngine.Object.DontDestroyOnLoad(dispatcher);
			m_dispatcher = dispatcher.AddComponent<App42Dispatcher>();
		}
	}

	class App42Dispatcher : MonoBehaviour
	{
		void Update()
		{
			int count;
			lock (m_queue) count = m_queue.Count;
			for (; count > 0; count--)
			{
				Action action;
				lock (m_queue) action = m_queue.Dequeue();
				try { action(); }
				catch (Exception e) { Debug.LogError("App42 callback failed: " + e); }
			}
			DeliverDuePushes();
		}

		void OnDestroy()
		{
			if (m_dispatcher == this) m_dispatcher = null;
		}
	}
	#endregion

	#region Loopback
	static TcpListener m_listener;

	// The address of this machine where the backend answers the game's connectivity check.
	public static string LoopbackURL
	{
		get
		{
			lock (m_queue)
			{
				if (m_listener == null)
				{
					m_listener = new TcpListener(IPAddress.Loopback, 0);
					m_listener.Start();
					new Thread(Serve) { IsBackground = true, Name = "App42Loopback" }.Start();
				}
			}
			return "http://127.0.0.1:" + ((IPEndPoint)m_listener.LocalEndpoint).Port + "/";
		}
	}

	static void Serve()
	{
		byte[] answer = Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Length: 0\r\nConnection: close\r\n\r\n");
		while (true)
		{
			try
			{
				using (TcpClient client = m_listener.AcceptTcpClient())
				using (NetworkStream stream = client.GetStream())
				using (StreamReader reader = new StreamReader(stream, Encoding.ASCII))
				{
					client.ReceiveTimeout = 5000;
					while (!string.IsNullOrEmpty(reader.ReadLine())) { }
					stream.Write(answer, 0, answer.Length);
				}
			}
			catch (IOException) { }
			catch (SocketException) { }
		}
	}
	#endregion
}
