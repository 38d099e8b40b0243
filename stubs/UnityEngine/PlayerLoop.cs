// Stand-in for the Unity engine: the player loop, object registry, Time, Debug and the host API the start drives.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
	public static class EngineHost
	{
		static string s_ResourcesRoot, s_PersistentDataPath;
		public static string ResourcesRoot { get => s_ResourcesRoot ??= Resources.FindDefaultRoot(); set => s_ResourcesRoot = value; }
		public static string PersistentDataPath
		{
			get { s_PersistentDataPath ??= Path.Combine(Path.GetTempPath(), "unity-standin", "persistent"); Directory.CreateDirectory(s_PersistentDataPath); return s_PersistentDataPath; }
			set { s_PersistentDataPath = value; PlayerPrefs.Unload(); }
		}
		public static TextWriter Log { get; set; } = Console.Out;
		public static void RegisterScene(int a_Index, string a_Name, Action a_Build) => Scenes.Register(a_Index, a_Name, a_Build);
		public static void LoadScene(int a_Index) => Scenes.Request(a_Index, false, null);
		public static int LoadedSceneIndex => Scenes.s_Active;
		public static void Step() => Engine.Frame();
		public static void RunFrames(int a_Count) { for (int i = 0; i < a_Count; i++) Engine.Frame(); }
		public static bool QuitRequested => Application.s_Quit;
		public static IEnumerable<GameObject> AllGameObjects() => Engine.LiveObjects();
		public static void Reset() => Engine.Reset();
		public static void SetPointer(Vector3 a_Position, bool a_Down) => Input.SetPointer(a_Position, a_Down);
	}

	public static class Time
	{
		internal const float Step = 1f / 30f;
		internal static float s_Time, s_Unscaled, s_LevelLoad, s_FixedTime, s_Delta, s_UnscaledDelta;
		internal static int s_Frame;
		internal static bool s_InFixed;
		static float s_TimeScale = 1f, s_FixedDelta = 0.02f;
		public static float time => s_InFixed ? s_FixedTime : s_Time;
		public static float unscaledTime => s_Unscaled;
		public static float realtimeSinceStartup => s_Unscaled;
		public static float timeSinceLevelLoad => s_Time - s_LevelLoad;
		public static float deltaTime => s_InFixed ? s_FixedDelta : s_Delta;
		public static float unscaledDeltaTime => s_UnscaledDelta;
		public static float smoothDeltaTime => s_Delta;
		public static float fixedTime => s_FixedTime;
		public static float fixedDeltaTime { get => s_FixedDelta; set => s_FixedDelta = Mathf.Max(0.0001f, value); }
		public static float maximumDeltaTime { get; set; } = 0.3333333f;
		public static float timeScale { get => s_TimeScale; set => s_TimeScale = Mathf.Max(0f, value); }
		public static int frameCount => s_Frame;
		internal static void Reset() { s_Time = s_Unscaled = s_LevelLoad = s_FixedTime = s_Delta = s_UnscaledDelta = 0f; s_Frame = 0; s_TimeScale = 1f; s_FixedDelta = 0.02f; s_InFixed = false; }
	}

	public static class Debug
	{
		public static bool isDebugBuild => true;
		static void Write(string prefix, object message)
		{
			TextWriter w = EngineHost.Log;
			if (w == null) return;
			lock (w) w.WriteLine(prefix + (message ?? "Null"));
		}
		public static void Log(object message) => Write(string.Empty, message);
		public static void Log(object message, Object context) => Write(string.Empty, message);
		public static void LogFormat(string format, params object[] args) => Write(string.Empty, string.Format(format, args));
		public static void LogWarning(object message) => Write("Warning: ", message);
		public static void LogWarning(object message, Object context) => Write("Warning: ", message);
		public static void LogWarningFormat(string format, params object[] args) => Write("Warning: ", string.Format(format, args));
		public static void LogError(object message) => Write("Error: ", message);
		public static void LogError(object message, Object context) => Write("Error: ", message);
		public static void LogErrorFormat(string format, params object[] args) => Write("Error: ", string.Format(format, args));
		public static void LogException(Exception exception) => Write("Exception: ", exception);
		public static void LogException(Exception exception, Object context) => Write("Exception: ", exception);
		public static void DrawLine(Vector3 start, Vector3 end) { }
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
		public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration) { }
		public static void DrawRay(Vector3 start, Vector3 dir) { }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration) { }
		public static void Break() { }
	}

	internal static class Engine
	{
		internal const int DontDestroyScene = int.MinValue;
		internal static readonly List<GameObject> s_Objects = new List<GameObject>();
		static readonly List<(Object m_Object, float m_Time)> s_PendingDestroy = new List<(Object, float)>();
		internal static bool s_InFrame;

		internal static void Register(GameObject go)
		{
			if (Cloner.s_BuildingAsset) { go.m_IsAsset = true; return; }
			go.m_Scene = Scenes.s_Building >= 0 ? Scenes.s_Building : Scenes.s_Active;
			s_Objects.Add(go);
		}

		internal static IEnumerable<GameObject> LiveObjects()
		{
			foreach (GameObject go in s_Objects.ToArray()) if (!go.m_Destroyed && !go.m_IsAsset) yield return go;
		}

		internal static Component CreateComponent(GameObject go, Type type)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			if (c is MonoBehaviour) Cloner.InitSerialized(c, 0);
			c.m_GameObject = go;
			go.m_Components.Add(c);
			return c;
		}

		internal static Component AddComponent(GameObject go, Type type)
		{
			if (go == null) throw new NullReferenceException();
			if (type == typeof(Transform) || type.IsAbstract) return null;
			foreach (RequireComponent rc in type.GetCustomAttributes(typeof(RequireComponent), true))
				foreach (Type t in new[] { rc.m_Type0, rc.m_Type1, rc.m_Type2 })
					if (t != null && go.GetComponent(t) == null && !t.IsAbstract) AddComponent(go, t);
			Component c = CreateComponent(go, type);
			if (c is MonoBehaviour mb && !go.m_IsAsset && go.activeInHierarchy) Wake(mb);
			return c;
		}

		static void Wake(MonoBehaviour mb)
		{
			if (!mb.m_Awoken) { mb.m_Awoken = true; Messages.Call(mb, "Awake"); }
			if (mb.m_Enabled && !mb.m_EnableCalled && !mb.m_Destroyed && mb.m_GameObject.activeInHierarchy) { mb.m_EnableCalled = true; Messages.Call(mb, "OnEnable"); }
		}

		static List<GameObject> Subtree(GameObject root, bool activeOnly)
		{
			List<GameObject> list = new List<GameObject>();
			void Walk(Transform t) { if (activeOnly && t != root.m_Transform && !t.m_GameObject.m_ActiveSelf) return; list.Add(t.m_GameObject); foreach (Transform ch in t.m_Children.ToArray()) Walk(ch); }
			Walk(root.m_Transform);
			return list;
		}

		internal static void ActivationChanged(GameObject root, bool nowActive)
		{
			if (root.m_IsAsset) return;
			foreach (GameObject go in Subtree(root, true))
				foreach (Component c in go.m_Components.ToArray())
				{
					if (!(c is MonoBehaviour mb) || mb.m_Destroyed) continue;
					if (nowActive) { if (go.activeInHierarchy) Wake(mb); }
					else
					{
						if (mb.m_EnableCalled) { mb.m_EnableCalled = false; Messages.Call(mb, "OnDisable"); }
						Coroutines.Stop(mb, x => true);
					}
				}
		}

		internal static void Destroy(Object o, float delay)
		{
			if (o is null || o.m_Destroyed) return;
			s_PendingDestroy.Add((o, Time.time + delay));
		}

		internal static void DestroyNow(Object o)
		{
			if (o is null || o.m_Destroyed) return;
			if (o is GameObject go)
			{
				List<GameObject> all = Subtree(go, false);
				foreach (GameObject g in all)
					foreach (Component c in g.m_Components.ToArray())
						if (c is MonoBehaviour mb && mb.m_EnableCalled) { mb.m_EnableCalled = false; Messages.Call(mb, "OnDisable"); }
				foreach (GameObject g in all)
					foreach (Component c in g.m_Components.ToArray())
						if (c is MonoBehaviour mb && mb.m_Awoken && !mb.m_Destroyed) Messages.Call(mb, "OnDestroy");
				go.m_Transform.m_Parent?.m_Children.Remove(go.m_Transform);
				go.m_Transform.m_Parent = null;
				foreach (GameObject g in all)
				{
					foreach (Component c in g.m_Components) { Forget(c); c.m_Destroyed = true; }
					g.m_Destroyed = true;
					s_Objects.Remove(g);
				}
			}
			else if (o is Component c)
			{
				if (c is Transform) { DestroyNow(c.m_GameObject); return; }
				if (c is MonoBehaviour mb)
				{
					if (mb.m_EnableCalled) { mb.m_EnableCalled = false; Messages.Call(mb, "OnDisable"); }
					if (mb.m_Awoken) Messages.Call(mb, "OnDestroy");
				}
				Forget(c);
				c.m_GameObject?.m_Components.Remove(c);
				c.m_Destroyed = true;
			}
			else o.m_Destroyed = true;
		}

		static void Forget(Component c)
		{
			if (!(c is MonoBehaviour mb)) return;
			Coroutines.Stop(mb, x => true);
			Invokes.Cancel(mb, null);
		}

		static MonoBehaviour[] Behaviours()
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (GameObject go in s_Objects.ToArray())
				if (!go.m_Destroyed && !go.m_IsAsset && go.activeInHierarchy)
					foreach (Component c in go.m_Components) if (c is MonoBehaviour mb) list.Add(mb);
			return list.ToArray();
		}

		static void CallAll(string message, bool started)
		{
			foreach (MonoBehaviour mb in Behaviours())
				if (!mb.m_Destroyed && mb.m_EnableCalled && (!started || mb.m_Started) && mb.m_GameObject.activeInHierarchy) Messages.Call(mb, message);
		}

		internal static void Frame()
		{
			s_InFrame = true;
			try
			{
				Time.s_Frame++;
				Time.s_UnscaledDelta = Time.Step;
				Time.s_Delta = Time.Step * Time.timeScale;
				Time.s_Unscaled += Time.s_UnscaledDelta;
				Time.s_Time += Time.s_Delta;
				foreach (MonoBehaviour mb in Behaviours())
					if (!mb.m_Started && mb.m_EnableCalled && !mb.m_Destroyed) { mb.m_Started = true; Messages.Call(mb, "Start"); }
				while (Time.timeScale > 0f && Time.s_FixedTime + Time.fixedDeltaTime <= Time.s_Time)
				{
					Time.s_FixedTime += Time.fixedDeltaTime;
					Time.s_InFixed = true;
					try { CallAll("FixedUpdate", true); Physics.Step(); Coroutines.Run(Coroutine.Wait.Fixed); Triggers.Step(); }
					finally { Time.s_InFixed = false; }
				}
				CallAll("Update", true);
				Coroutines.Run(Coroutine.Wait.Frame);
				Invokes.Run();
				List<Animator> animators = new List<Animator>();
				foreach (GameObject go in s_Objects) if (!go.m_Destroyed && !go.m_IsAsset) foreach (Component c in go.m_Components) if (c is Animator a) animators.Add(a);
				foreach (Animator a in animators) a.Advance(Time.deltaTime);
				CallAll("LateUpdate", true);
				Coroutines.Run(Coroutine.Wait.EndOfFrame);
				foreach (var p in s_PendingDestroy.ToArray())
					if (p.m_Time <= Time.time) { s_PendingDestroy.Remove(p); DestroyNow(p.m_Object); }
			}
			finally { s_InFrame = false; }
			Scenes.ApplyPending();
		}

		internal static void LevelLoaded(int index) { foreach (MonoBehaviour mb in Behaviours()) if (mb.m_EnableCalled) Messages.CallWith(mb, "OnLevelWasLoaded", index); }
		internal static void ApplicationQuit() { foreach (MonoBehaviour mb in Behaviours()) Messages.Call(mb, "OnApplicationQuit"); }

		internal static void DestroyScene(Predicate<int> which)
		{
			foreach (GameObject go in s_Objects.ToArray())
				if (!go.m_Destroyed && go.m_Transform.m_Parent == null && which(go.m_Scene) && (go.hideFlags & HideFlags.DontSave) == 0) DestroyNow(go);
		}

		internal static void Reset()
		{
			foreach (GameObject go in s_Objects.ToArray()) if (!go.m_Destroyed && go.m_Transform.m_Parent == null) DestroyNow(go);
			s_Objects.Clear();
			s_PendingDestroy.Clear();
			Triggers.Reset();
			Coroutines.s_All.Clear();
			Invokes.Clear();
			Scenes.Reset();
			Time.Reset();
			Input.Reset();
			Application.s_Quit = false;
			Random.Reset();
			Resources.Clear();
			PlayerPrefs.Unload();
		}
	}
}
