// Stand-in for the App42 SDK: the entry points, callback and error types and the small services, all served by the in-process backend.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using com.shephertz.app42.paas.sdk.csharp.abTest;
using com.shephertz.app42.paas.sdk.csharp.app42Event;
using com.shephertz.app42.paas.sdk.csharp.pushNotification;
using com.shephertz.app42.paas.sdk.csharp.storage;
using com.shephertz.app42.paas.sdk.csharp.timer;
using com.shephertz.app42.paas.sdk.csharp.upload;
using com.shephertz.app42.paas.sdk.csharp.user;

namespace com.shephertz.app42.paas.sdk.csharp
{
	public interface App42CallBack
	{
		void OnSuccess(object a_response);
		void OnException(Exception a_exception);
	}

	public class App42Response
	{
		internal string m_text;
		public override string ToString() { return m_text ?? GetType().Name; }
	}

	public class App42Exception : Exception
	{
		int m_httpErrorCode;
		int m_appErrorCode;

		public App42Exception(string a_message, int a_httpErrorCode, int a_appErrorCode) : base(a_message)
		{
			m_httpErrorCode = a_httpErrorCode;
			m_appErrorCode = a_appErrorCode;
		}

		public int GetAppErrorCode() { return m_appErrorCode; }
		public int GetHttpErrorCode() { return m_httpErrorCode; }
		public string GetMessage() { return Message; }
	}

	public static class AppErrorCode
	{
		public const int USER_NOT_LOGED_IN = 1401;
	}

	public static class App42Log
	{
		static bool m_debug;
		public static void SetDebug(bool a_debug) { m_debug = a_debug; }

		public static void Console(string a_message)
		{
			App42Backend.Record("log", a_message);
			if (m_debug) UnityEngine.Debug.Log("[App42] " + a_message);
		}
	}

	public static class App42API
	{
		public static string loggedInUser;
		static string m_apiKey, m_secretKey;

		public static void Initialize(string a_apiKey, string a_secretKey) { m_apiKey = a_apiKey; m_secretKey = a_secretKey; }
		public static void SetLoggedInUser(string a_user) { loggedInUser = a_user; }
		public static string GetLoggedInUser() { return loggedInUser; }
		public static void SetDbName(string a_dbName) { App42Backend.Record("dbName", a_dbName); }
		// The service addresses are kept only as a record: every call is served on this machine.
		public static void SetBaseURL(string a_url) { App42Backend.Record("baseURL", a_url); }
		public static void SetEventBaseURL(string a_url) { App42Backend.Record("eventBaseURL", a_url); }
		public static void SetCustomCodeURL(string a_url) { App42Backend.Record("customCodeURL", a_url); }
		public static void EnableEventService(bool a_enable) { App42Backend.Record("eventService", a_enable.ToString()); }
		public static void EnableAppStateEventTracking(bool a_enable) { App42Backend.Record("appStateTracking", a_enable.ToString()); }
		public static UserService BuildUserService() { return new UserService(); }
		public static EventService BuildEventService() { return new EventService(); }
		public static PushNotificationService BuildPushNotificationService() { return new PushNotificationService(); }
	}

	public class ServiceAPI
	{
		string m_apiKey, m_secretKey;

		public ServiceAPI(string a_apiKey, string a_secretKey) { m_apiKey = a_apiKey; m_secretKey = a_secretKey; }
		public string GetApiKey() { return m_apiKey; }
		public string GetSecretKey() { return m_secretKey; }
		/// <summary>
		/// The services built here get neither key, unlike the SDK's ServiceAPI, which builds each
		/// service with its API and secret keys.
		/// </summary>
		public UserService BuildUserService() { return new UserService(); }
		public StorageService BuildStorageService() { return new StorageService(); }
		public TimerService BuildTimerService() { return new TimerService(); }
		public UploadService BuildUploadService() { return new UploadService(); }
		public ABTestService BuildABTestService() { return new ABTestService(); }
	}
}

namespace com.shephertz.app42.paas.sdk.csharp.util
{
	public static class Util
	{
		public static string Sign(string a_secretKey, Dictionary<string, string> a_params)
		{
			string text = string.Concat(a_params.OrderBy(p => p.Key, StringComparer.Ordinal).Select(p => p.Key + p.Value));
			using (HMACSHA1 hmac = new HMACSHA1(Encoding.UTF8.GetBytes(a_secretKey ?? string.Empty)))
			{
				return Convert.ToBase64String(hmac.ComputeHash(Encoding.UTF8.GetBytes(text)));
			}
		}
	}
}

namespace com.shephertz.app42.paas.sdk.csharp.connection
{
	// The REST connector answers the scoreboard's rank-array resource from the backend; nothing leaves this machine.
	public class RESTConnectorWWW
	{
		static RESTConnectorWWW m_instance;
		public static RESTConnectorWWW GetInstance() { return m_instance ?? (m_instance = new RESTConnectorWWW()); }

		/// <summary>
		/// a_signParams and a_headers are ignored in this stub, and only the URL and parameters
		/// reach the backend, unlike the SDK's connector, which sends them with an HTTP GET.
		/// </summary>
		public void ExecuteGet(string a_url, Dictionary<string, string> a_params, Dictionary<string, string> a_signParams,
			Dictionary<string, string> a_headers, App42CallBack a_callBack)
		{
			App42Backend.Call(a_callBack, () => App42Backend.Get(a_url, a_params));
		}
	}
}

namespace com.shephertz.app42.paas.sdk.csharp.achievement
{
	public class Achievement : App42Response { }
}

namespace com.shephertz.app42.paas.sdk.csharp.buddy
{
	public class Buddy : App42Response { }
}

namespace com.shephertz.app42.paas.sdk.csharp.email
{
	public class Email : App42Response { }
}

namespace com.shephertz.app42.paas.sdk.csharp.abTest
{
	public class ABTestService { }

	public class ABTest : App42Response
	{
		public class Variant
		{
			string m_name, m_profileJSON;
			public Variant(string a_name, string a_profileJSON) { m_name = a_name; m_profileJSON = a_profileJSON; }
			public string GetName() { return m_name; }
			public string GetProfileJSON() { return m_profileJSON; }
		}

		string m_name;
		IList<Variant> m_variants = new List<Variant>();
		public string GetName() { return m_name; }
		public IList<Variant> GetVariantList() { return m_variants; }
	}
}

namespace com.shephertz.app42.paas.sdk.csharp.app42Event
{
	public class EventService
	{
		public void TrackEvent(string a_eventName, Dictionary<string, object> a_properties, App42CallBack a_callBack)
		{
			App42Backend.Call(a_callBack, () => App42Backend.Record("event " + a_eventName,
				a_properties == null ? string.Empty : string.Join(",", a_properties.Select(p => p.Key + "=" + p.Value))));
		}

		public void TrackGeoFencing(string a_geoProps, App42CallBack a_callBack)
		{
			App42Backend.Call(a_callBack, () => App42Backend.Record("geoFencing", a_geoProps));
		}
	}
}

namespace com.shephertz.app42.paas.sdk.csharp.timer
{
	public class Timer : App42Response
	{
		DateTime m_currentTime;
		public Timer(DateTime a_currentTime) { m_currentTime = a_currentTime; }
		public DateTime GetCurrentTime() { return m_currentTime; }
	}

	public class TimerService
	{
		// Server time is this machine's clock.
		public void GetCurrentTime(App42CallBack a_callBack)
		{
			App42Backend.Call(a_callBack, () => new Timer(DateTime.UtcNow));
		}
	}
}

namespace com.shephertz.app42.paas.sdk.csharp.upload
{
	public class Upload : App42Response
	{
		public class File
		{
			string m_url;
			public File(string a_url) { m_url = a_url; }
			public string GetUrl() { return m_url; }
		}

		IList<File> m_files = new List<File>();
		public IList<File> GetFileList() { return m_files; }
	}

	public class UploadService
	{
		// No file is uploaded to this backend, so every lookup answers "not found".
		public void GetFileByName(string a_fileName, App42CallBack a_callBack)
		{
			App42Backend.Call(a_callBack, () => throw new App42Exception("File by the name '" + a_fileName + "' does not exist.", 404, 2100));
		}
	}
}
