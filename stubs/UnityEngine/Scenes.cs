// Stand-in for the Unity engine: scene loading (SceneManager, Application.LoadLevel) over the scene list the host registers.
using System;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public class AsyncOperation : YieldInstruction
	{
		internal bool m_IsDone;
		public bool isDone => m_IsDone;
		/// <summary>
		/// Jumps straight from 0 to 1 in this stub, whereas Unity reports progress in between.
		/// </summary>
		public float progress => m_IsDone ? 1f : 0f;
		/// <summary>
		/// Stored but never read in this stub, so a load still completes with it false; Unity
		/// instead holds the operation at 0.9 progress and activates nothing until it is set back
		/// to true.
		/// </summary>
		public bool allowSceneActivation { get; set; } = true;
		public int priority { get; set; }
		public event Action<AsyncOperation> completed;
		internal void Finish() { m_IsDone = true; completed?.Invoke(this); }
	}

	internal static class Scenes
	{
		class Entry { public string m_Name; public Action m_Build; public bool m_Loaded; }
		static readonly SortedDictionary<int, Entry> s_List = new SortedDictionary<int, Entry>();
		enum Kind { Single, Additive, Unload }
		// Like Unity, asynchronous scene operations never finish at once: they run one after another, one a frame, in the order asked.
		static readonly List<(int m_Index, Kind m_Kind, AsyncOperation m_Op, bool m_Async)> s_Pending = new List<(int, Kind, AsyncOperation, bool)>();
		internal static int s_Active = -1, s_Building = -1;

		internal static void Register(int index, string name, Action build) => s_List[index] = new Entry { m_Name = name, m_Build = build };
		internal static void Reset() { s_List.Clear(); s_Pending.Clear(); s_Active = -1; s_Building = -1; }
		internal static int IndexOf(string name) { foreach (var p in s_List) if (p.Value.m_Name == name) return p.Key; return -1; }
		internal static string NameOf(int index) => s_List.TryGetValue(index, out Entry e) ? e.m_Name : null;
		internal static bool IsLoaded(int index) => s_List.TryGetValue(index, out Entry e) && e.m_Loaded;

		internal static AsyncOperation Request(int index, bool additive, AsyncOperation op)
		{
			bool async = op != null;
			op ??= new AsyncOperation();
			if (!s_List.ContainsKey(index)) { Debug.LogError("Scene with build index " + index + " couldn't be loaded because it has not been added to the build settings."); return null; }
			// In this stub a non-async load asked outside a frame runs at once, whereas Unity's
			// LoadScene always completes on the next frame.
			if (Engine.s_InFrame || async) s_Pending.Add((index, additive ? Kind.Additive : Kind.Single, op, async)); else Load(index, additive, op);
			return op;
		}

		internal static void ApplyPending()
		{
			while (s_Pending.Count > 0)
			{
				var p = s_Pending[0];
				s_Pending.RemoveAt(0);
				if (p.m_Kind == Kind.Unload) DoUnload(p.m_Index, p.m_Op); else Load(p.m_Index, p.m_Kind == Kind.Additive, p.m_Op);
				if (p.m_Async)
				{
					break;
				}
			}
		}

		static void Load(int index, bool additive, AsyncOperation op)
		{
			Entry e = s_List[index];
			if (!additive)
			{
				Engine.DestroyScene(s => s != Engine.DontDestroyScene);
				foreach (Entry x in s_List.Values) x.m_Loaded = false;
				s_Active = index;
				Time.s_LevelLoad = Time.s_Time;
			}
			e.m_Loaded = true;
			int was = s_Building;
			s_Building = index;
			try { e.m_Build?.Invoke(); }
			catch (Exception ex) { Debug.LogException(ex); }
			finally { s_Building = was; }
			Engine.LevelLoaded(index);
			op?.Finish();
		}

		internal static AsyncOperation Unload(int index)
		{
			if (!IsLoaded(index)) return null;
			AsyncOperation op = new AsyncOperation();
			s_Pending.Add((index, Kind.Unload, op, true));
			return op;
		}

		static void DoUnload(int index, AsyncOperation op)
		{
			s_List[index].m_Loaded = false;
			Engine.DestroyScene(s => s == index);
			if (s_Active == index) { s_Active = -1; foreach (var p in s_List) if (p.Value.m_Loaded) { s_Active = p.Key; break; } }
			op.Finish();
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode { Single, Additive }

	public struct Scene
	{
		internal int m_Index;
		public int buildIndex => m_Index;
		public string name => Scenes.NameOf(m_Index);
		public bool isLoaded => Scenes.IsLoaded(m_Index);
		public bool IsValid() => Scenes.NameOf(m_Index) != null;
		public GameObject[] GetRootGameObjects()
		{
			List<GameObject> list = new List<GameObject>();
			foreach (GameObject go in Engine.LiveObjects()) if (go.transform.parent == null && go.m_Scene == m_Index) list.Add(go);
			return list.ToArray();
		}
	}

	public static class SceneManager
	{
		public static Scene GetActiveScene() => new Scene { m_Index = Scenes.s_Active };
		/// <summary>
		/// These two lookups match any registered scene, loaded or not, unlike Unity, which returns
		/// a valid Scene only for a loaded one.
		/// </summary>
		public static Scene GetSceneByName(string name) => new Scene { m_Index = Scenes.IndexOf(name) };
		public static Scene GetSceneByBuildIndex(int index) => new Scene { m_Index = Scenes.NameOf(index) != null ? index : -1 };
		public static void LoadScene(int index) => Scenes.Request(index, false, null);
		public static void LoadScene(string name) => Scenes.Request(Scenes.IndexOf(name), false, null);
		public static void LoadScene(int index, LoadSceneMode mode) => Scenes.Request(index, mode == LoadSceneMode.Additive, null);
		public static void LoadScene(string name, LoadSceneMode mode) => Scenes.Request(Scenes.IndexOf(name), mode == LoadSceneMode.Additive, null);
		public static AsyncOperation LoadSceneAsync(int index) => LoadSceneAsync(index, LoadSceneMode.Single);
		public static AsyncOperation LoadSceneAsync(string name) => LoadSceneAsync(Scenes.IndexOf(name), LoadSceneMode.Single);
		public static AsyncOperation LoadSceneAsync(string name, LoadSceneMode mode) => LoadSceneAsync(Scenes.IndexOf(name), mode);
		public static AsyncOperation LoadSceneAsync(int index, LoadSceneMode mode) => Scenes.Request(index, mode == LoadSceneMode.Additive, new AsyncOperation());
		public static AsyncOperation UnloadSceneAsync(int index) => Scenes.Unload(index);
		public static AsyncOperation UnloadSceneAsync(string name) => Scenes.Unload(Scenes.IndexOf(name));
		public static AsyncOperation UnloadSceneAsync(Scene scene) => Scenes.Unload(scene.buildIndex);
	}
}
