// Stand-in for the Unity engine: Application, PlayerPrefs (kept in a file), Screen, SystemInfo, Input and Caching.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	/// <summary>
	/// Application, Screen, SystemInfo and Caching answer with fixed values, and the level calls
	/// pass to Scenes. PlayerPrefs keeps its values as JSON in a file under the persistent data
	/// path and reads it on first use. Input follows only a pointer and its button 0, which the
	/// host sets.
	/// </summary>
	public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13 }
	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

	public static class Application
	{
		internal static bool s_Quit;
		public static string persistentDataPath => EngineHost.PersistentDataPath;
		public static string dataPath => Path.GetDirectoryName(EngineHost.ResourcesRoot.TrimEnd('/', '\\'));
		public static string streamingAssetsPath => Path.Combine(dataPath, "StreamingAssets");
		public static string temporaryCachePath => Path.Combine(EngineHost.PersistentDataPath, "cache");
		/// <summary>
		/// This stub always reports Android, unlike Unity, which reports the platform it runs on.
		/// </summary>
		public static RuntimePlatform platform => RuntimePlatform.Android;
		public static bool isEditor => false;
		public static bool isMobilePlatform => true;
		public static bool isPlaying => true;
		public static string version => "1.0";
		public static string unityVersion => "5.6.0f3";
		public static string identifier => "com.standin.game";
		public static string bundleIdentifier => identifier;
		public static SystemLanguage systemLanguage => SystemLanguage.English;
		public static NetworkReachability internetReachability => NetworkReachability.ReachableViaLocalAreaNetwork;
		public static int targetFrameRate { get; set; } = 30;
		public static bool runInBackground { get; set; }
		/// <summary>
		/// OpenURL is empty in this stub, while Unity opens the URL.
		/// </summary>
		public static void OpenURL(string url) { }
		public static void Quit() { if (!s_Quit) { s_Quit = true; Engine.ApplicationQuit(); } }
		public static int loadedLevel => Scenes.s_Active;
		public static string loadedLevelName => Scenes.NameOf(Scenes.s_Active);
		public static bool isLoadingLevel => false;
		public static void LoadLevel(int index) => Scenes.Request(index, false, null);
		public static void LoadLevel(string name) => Scenes.Request(Scenes.IndexOf(name), false, null);
		public static AsyncOperation LoadLevelAsync(int index) => Scenes.Request(index, false, new AsyncOperation());
		public static AsyncOperation LoadLevelAdditiveAsync(int index) => Scenes.Request(index, true, new AsyncOperation());
		public static void LoadLevelAdditive(int index) => Scenes.Request(index, true, null);
	}

	public enum SystemLanguage { English = 10, Unknown = 42 }

	public static class PlayerPrefs
	{
		static Dictionary<string, JsonElement> s_Values;
		static string File => Path.Combine(EngineHost.PersistentDataPath, "PlayerPrefs.json");
		internal static void Unload() { s_Values = null; }
		static Dictionary<string, JsonElement> Values
		{
			get
			{
				if (s_Values != null) return s_Values;
				s_Values = new Dictionary<string, JsonElement>();
				try { if (System.IO.File.Exists(File)) s_Values = JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(System.IO.File.ReadAllText(File)) ?? s_Values; }
				catch (Exception e) { Debug.LogWarning("PlayerPrefs file unreadable: " + e.Message); }
				return s_Values;
			}
		}
		/// <summary>
		/// In this stub every set writes the whole file at once, while Unity keeps changes in
		/// memory until Save or quit.
		/// </summary>
		static void Set(string key, object value) { Values[key] = JsonSerializer.SerializeToElement(value); Save(); }
		public static void Save() { if (s_Values != null) System.IO.File.WriteAllText(File, JsonSerializer.Serialize(s_Values)); }
		public static bool HasKey(string key) => Values.ContainsKey(key);
		public static void DeleteKey(string key) { if (Values.Remove(key)) Save(); }
		public static void DeleteAll() { Values.Clear(); Save(); }
		public static void SetInt(string key, int value) => Set(key, value);
		public static void SetFloat(string key, float value) => Set(key, value);
		public static void SetString(string key, string value) => Set(key, value ?? string.Empty);
		public static int GetInt(string key) => GetInt(key, 0);
		public static int GetInt(string key, int defaultValue) => Values.TryGetValue(key, out JsonElement e) && e.ValueKind == JsonValueKind.Number && e.TryGetInt32(out int v) ? v : defaultValue;
		public static float GetFloat(string key) => GetFloat(key, 0f);
		public static float GetFloat(string key, float defaultValue) => Values.TryGetValue(key, out JsonElement e) && e.ValueKind == JsonValueKind.Number ? e.GetSingle() : defaultValue;
		public static string GetString(string key) => GetString(key, string.Empty);
		public static string GetString(string key, string defaultValue) => Values.TryGetValue(key, out JsonElement e) && e.ValueKind == JsonValueKind.String ? e.GetString() : defaultValue;
	}

	public enum ScreenOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, AutoRotation, Landscape = 3 }

	public static class Screen
	{
		public static int width => 1280;
		public static int height => 720;
		public static float dpi => 160f;
		public static Resolution currentResolution => new Resolution { width = 1280, height = 720, refreshRate = 60 };
		public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
		public static ScreenOrientation orientation { get; set; } = ScreenOrientation.LandscapeLeft;
		public static bool fullScreen { get; set; } = true;
		public static bool autorotateToPortrait { get; set; }
		public static bool autorotateToPortraitUpsideDown { get; set; }
		public static bool autorotateToLandscapeLeft { get; set; } = true;
		public static bool autorotateToLandscapeRight { get; set; } = true;
		/// <summary>
		/// SetResolution is empty in this stub and the screen size stays fixed, unlike Unity.
		/// </summary>
		public static void SetResolution(int w, int h, bool full) { }
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
		public const int SystemSetting = -2;
	}

	public static class SystemInfo
	{
		public static string deviceModel => "Stand-in Device";
		public static string deviceName => "stand-in";
		public static string deviceUniqueIdentifier => "00000000000000000000000000000000";
		public static string operatingSystem => "Android OS 7.0 / API-24";
		public static int systemMemorySize => 2048;
		public static int graphicsMemorySize => 512;
		public static int processorCount => 4;
	}

	public static class Caching
	{
		public static bool CleanCache() => true;
		public static bool IsVersionCached(string url, int version) => false;
		public static long maximumAvailableDiskSpace { get; set; } = 4L << 30;
		public static long spaceFree => maximumAvailableDiskSpace;
		public static long spaceOccupied => 0;
		public static bool ready => true;
	}

	public static class DynamicGI
	{
		public static void UpdateEnvironment() { }
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
	public struct Touch
	{
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public Vector2 deltaPosition { get; set; }
		public TouchPhase phase { get; set; }
		public int tapCount { get; set; }
	}

	public static class Input
	{
		// The pointer the host moves: its position and whether button 0 is held, and the frame the button last changed.
		static bool s_Down;
		static int s_ChangeFrame = -1;
		public static Vector3 mousePosition { get; private set; }
		internal static void SetPointer(Vector3 a_Position, bool a_Down)
		{
			mousePosition = a_Position;
			if (a_Down != s_Down) { s_Down = a_Down; s_ChangeFrame = Time.frameCount + 1; }
		}
		internal static void Reset() { mousePosition = Vector3.zero; s_Down = false; s_ChangeFrame = -1; }
		public static Vector3 acceleration => Vector3.zero;
		/// <summary>
		/// This stub has no touches, keys, buttons or axes: they read as none, false or zero,
		/// unlike Unity.
		/// </summary>
		public static int touchCount => 0;
		public static Touch[] touches => new Touch[0];
		public static bool multiTouchEnabled { get; set; }
		public static bool anyKeyDown => false;
		public static bool anyKey => false;
		public static string inputString => string.Empty;
		public static Touch GetTouch(int index) => throw new ArgumentOutOfRangeException(nameof(index));
		public static bool GetMouseButton(int button) => button == 0 && s_Down;
		public static bool GetMouseButtonDown(int button) => button == 0 && s_Down && s_ChangeFrame == Time.frameCount;
		public static bool GetMouseButtonUp(int button) => button == 0 && !s_Down && s_ChangeFrame == Time.frameCount;
		public static bool GetKey(KeyCode key) => false;
		public static bool GetKeyDown(KeyCode key) => false;
		public static bool GetKeyUp(KeyCode key) => false;
		public static bool GetKeyDown(string key) => false;
		public static bool GetButton(string name) => false;
		public static bool GetButtonDown(string name) => false;
		public static bool GetButtonUp(string name) => false;
		public static float GetAxis(string name) => 0f;
		public static float GetAxisRaw(string name) => 0f;
	}

	public enum KeyCode
	{
		None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
		Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		Delete = 127, UpArrow = 273, DownArrow, RightArrow, LeftArrow, KeypadEnter = 271,
		Mouse0 = 323, Mouse1, Mouse2,
		JoystickButton0 = 330, JoystickButton1, JoystickButton2, JoystickButton3, JoystickButton4, JoystickButton5, JoystickButton6, JoystickButton7
	}
}
