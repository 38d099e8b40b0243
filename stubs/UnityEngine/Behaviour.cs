// Stand-in for the Unity engine: Behaviour, MonoBehaviour, ScriptableObject, coroutines and yield instructions.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Coroutines.Start runs a routine to its first yield, and Resume records what it then waits
	/// on: seconds, end of frame, the fixed step, an AsyncOperation, another coroutine, or else the
	/// next frame. A yielded IEnumerator starts at once as a nested coroutine. Run, given a phase,
	/// resumes the routines that are due, and Finish resumes those waiting on the one that ended.
	/// Invokes calls methods once Time.time reaches their time, and Messages finds methods by name
	/// and parameter count through reflection and caches them.
	/// </summary>
	public class Behaviour : Component
	{
		internal bool m_Enabled = true;
		internal bool m_Awoken, m_Started, m_EnableCalled;
		public bool enabled
		{
			get => m_Enabled;
			set
			{
				if (m_Enabled == value) return;
				m_Enabled = value;
				if (this is MonoBehaviour mb && m_Awoken && m_GameObject != null && m_GameObject.activeInHierarchy && !m_Destroyed)
				{
					if (value && !m_EnableCalled) { m_EnableCalled = true; Messages.Call(mb, "OnEnable"); }
					else if (!value && m_EnableCalled) { m_EnableCalled = false; Messages.Call(mb, "OnDisable"); }
				}
			}
		}
		public bool isActiveAndEnabled => m_Enabled && m_GameObject != null && m_GameObject.activeInHierarchy;
	}

	public class MonoBehaviour : Behaviour
	{
		public bool useGUILayout { get; set; } = true;
		public static void print(object message) => Debug.Log(message);

		public Coroutine StartCoroutine(IEnumerator routine) => Coroutines.Start(this, routine, null);
		public Coroutine StartCoroutine(string methodName) => StartCoroutine(methodName, null);
		public Coroutine StartCoroutine(string methodName, object value)
		{
			MethodInfo m = Messages.Find(GetType(), methodName, value != null ? 1 : 0) ?? Messages.Find(GetType(), methodName, -1);
			if (m == null) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started!"); return null; }
			object r = m.Invoke(this, m.GetParameters().Length == 1 ? new[] { value } : null);
			return r is IEnumerator e ? Coroutines.Start(this, e, methodName) : null;
		}
		public Coroutine StartCoroutine_Auto(IEnumerator routine) => StartCoroutine(routine);
		public void StopCoroutine(IEnumerator routine) => Coroutines.Stop(this, c => c.m_Routine == routine);
		public void StopCoroutine(Coroutine routine) => Coroutines.Stop(this, c => c == routine);
		public void StopCoroutine(string methodName) => Coroutines.Stop(this, c => c.m_Name == methodName);
		public void StopAllCoroutines() => Coroutines.Stop(this, c => true);

		public void Invoke(string methodName, float time) => Invokes.Add(this, methodName, time, -1f);
		public void InvokeRepeating(string methodName, float time, float repeatRate) => Invokes.Add(this, methodName, time, repeatRate);
		public void CancelInvoke() => Invokes.Cancel(this, null);
		public void CancelInvoke(string methodName) => Invokes.Cancel(this, methodName);
		public bool IsInvoking() => Invokes.Has(this, null);
		public bool IsInvoking(string methodName) => Invokes.Has(this, methodName);
	}

	public class ScriptableObject : Object
	{
		public static ScriptableObject CreateInstance(Type type)
		{
			// Unity's loader makes an asset without a parameterless constructor without running one.
			ScriptableObject so = (ScriptableObject)(type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null ? Activator.CreateInstance(type, true) : System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(type));
			so.name = string.Empty;
			Messages.Call(so, "Awake");
			Messages.Call(so, "OnEnable");
			return so;
		}
		public static ScriptableObject CreateInstance(string className) { Type t = Messages.FindType(className); return t != null ? CreateInstance(t) : null; }
		public static T CreateInstance<T>() where T : ScriptableObject => (T)CreateInstance(typeof(T));
	}

	public class YieldInstruction { }
	public sealed class WaitForEndOfFrame : YieldInstruction { }
	public sealed class WaitForFixedUpdate : YieldInstruction { }
	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float m_Seconds;
		public WaitForSeconds(float seconds) { m_Seconds = seconds; }
	}
	public class WaitForSecondsRealtime : CustomYieldInstruction
	{
		readonly float m_End;
		public WaitForSecondsRealtime(float time) { m_End = Time.realtimeSinceStartup + time; }
		public override bool keepWaiting => Time.realtimeSinceStartup < m_End;
	}
	public abstract class CustomYieldInstruction : IEnumerator
	{
		public abstract bool keepWaiting { get; }
		public object Current => null;
		public bool MoveNext() => keepWaiting;
		public virtual void Reset() { }
	}
	public sealed class WaitUntil : CustomYieldInstruction
	{
		readonly Func<bool> m_Predicate;
		public WaitUntil(Func<bool> predicate) { m_Predicate = predicate; }
		public override bool keepWaiting => !m_Predicate();
	}
	public sealed class WaitWhile : CustomYieldInstruction
	{
		readonly Func<bool> m_Predicate;
		public WaitWhile(Func<bool> predicate) { m_Predicate = predicate; }
		public override bool keepWaiting => m_Predicate();
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal enum Wait { Frame, Seconds, EndOfFrame, Fixed, Routine, Async }
		internal MonoBehaviour m_Owner;
		internal IEnumerator m_Routine;
		internal string m_Name;
		internal Wait m_Wait;
		internal int m_Frame;
		internal float m_ResumeTime;
		internal Coroutine m_Inner;
		internal AsyncOperation m_Async;
		internal bool m_Done;
	}

	internal static class Coroutines
	{
		internal static readonly List<Coroutine> s_All = new List<Coroutine>();

		internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string name)
		{
			if (routine == null) return null;
			if (owner.m_GameObject != null && !owner.m_GameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Coroutine c = new Coroutine { m_Owner = owner, m_Routine = routine, m_Name = name };
			s_All.Add(c);
			Resume(c);
			return c;
		}

		internal static void Stop(MonoBehaviour owner, Predicate<Coroutine> match)
		{
			foreach (Coroutine c in s_All.ToArray()) if (c.m_Owner == (object)owner && match(c)) Finish(c);
		}

		static void Finish(Coroutine c)
		{
			if (c.m_Done) return;
			c.m_Done = true;
			s_All.Remove(c);
			foreach (Coroutine w in s_All.ToArray()) if (!w.m_Done && w.m_Wait == Coroutine.Wait.Routine && w.m_Inner == c) Resume(w);
		}

		internal static void Resume(Coroutine c)
		{
			if (c.m_Done) return;
			bool more;
			try { more = c.m_Routine.MoveNext(); }
			catch (Exception e) { Debug.LogException(e); more = false; }
			if (!more) { Finish(c); return; }
			object cur = c.m_Routine.Current;
			c.m_Frame = Time.frameCount;
			c.m_Inner = null; c.m_Async = null;
			switch (cur)
			{
				case WaitForSeconds w: c.m_Wait = Coroutine.Wait.Seconds; c.m_ResumeTime = Time.time + w.m_Seconds; break;
				case WaitForEndOfFrame _: c.m_Wait = Coroutine.Wait.EndOfFrame; break;
				case WaitForFixedUpdate _: c.m_Wait = Coroutine.Wait.Fixed; break;
				case Coroutine inner: c.m_Wait = Coroutine.Wait.Routine; c.m_Inner = inner; if (inner.m_Done) c.m_Wait = Coroutine.Wait.Frame; break;
				case AsyncOperation op: c.m_Wait = Coroutine.Wait.Async; c.m_Async = op; break;
				case IEnumerator e:
					Coroutine n = new Coroutine { m_Owner = c.m_Owner, m_Routine = e };
					s_All.Add(n);
					c.m_Wait = Coroutine.Wait.Routine; c.m_Inner = n;
					Resume(n);
					break;
				default: c.m_Wait = Coroutine.Wait.Frame; break;
			}
		}

		internal static void Run(Coroutine.Wait phase)
		{
			foreach (Coroutine c in s_All.ToArray())
			{
				if (c.m_Done) continue;
				bool go = false;
				switch (c.m_Wait)
				{
					case Coroutine.Wait.Frame: go = phase == Coroutine.Wait.Frame && Time.frameCount > c.m_Frame; break;
					case Coroutine.Wait.Seconds: go = phase == Coroutine.Wait.Frame && Time.frameCount > c.m_Frame && Time.time >= c.m_ResumeTime; break;
					case Coroutine.Wait.Async: go = phase == Coroutine.Wait.Frame && Time.frameCount > c.m_Frame && c.m_Async.isDone; break;
					case Coroutine.Wait.EndOfFrame: go = phase == Coroutine.Wait.EndOfFrame; break;
					case Coroutine.Wait.Fixed: go = phase == Coroutine.Wait.Fixed; break;
				}
				if (go) Resume(c);
			}
		}
	}

	internal static class Invokes
	{
		class Entry { public MonoBehaviour m_Owner; public string m_Method; public float m_Time; public float m_Repeat; }
		static readonly List<Entry> s_All = new List<Entry>();
		internal static void Clear() => s_All.Clear();
		internal static void Add(MonoBehaviour owner, string method, float time, float repeat) => s_All.Add(new Entry { m_Owner = owner, m_Method = method, m_Time = Time.time + time, m_Repeat = repeat });
		internal static void Cancel(MonoBehaviour owner, string method) => s_All.RemoveAll(e => e.m_Owner == (object)owner && (method == null || e.m_Method == method));
		internal static bool Has(MonoBehaviour owner, string method) => s_All.Exists(e => e.m_Owner == (object)owner && (method == null || e.m_Method == method));
		internal static void Run()
		{
			foreach (Entry e in s_All.ToArray())
			{
				if (!s_All.Contains(e) || Time.time < e.m_Time) continue;
				if (e.m_Owner.m_Destroyed) { s_All.Remove(e); continue; }
				if (e.m_Repeat > 0f) e.m_Time += e.m_Repeat; else s_All.Remove(e);
				if (e.m_Owner.m_GameObject != null && !e.m_Owner.m_GameObject.activeInHierarchy) continue;
				MethodInfo m = Messages.Find(e.m_Owner.GetType(), e.m_Method, 0);
				if (m == null) { Debug.LogError("Trying to Invoke method: " + e.m_Owner.GetType().Name + "." + e.m_Method + " couldn't be called."); continue; }
				Messages.Invoke(e.m_Owner, m, null);
			}
		}
	}

	internal static class Messages
	{
		static readonly Dictionary<(Type, string, int), MethodInfo> s_Cache = new Dictionary<(Type, string, int), MethodInfo>();
		static readonly Dictionary<string, Type> s_Types = new Dictionary<string, Type>();

		// a_argCount: 0 or 1 parameters, -1 any of them
		internal static MethodInfo Find(Type type, string name, int a_argCount)
		{
			if (s_Cache.TryGetValue((type, name, a_argCount), out MethodInfo found)) return found;
			for (Type t = type; t != null && found == null; t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (m.Name != name || m.IsGenericMethodDefinition) continue;
					int n = m.GetParameters().Length;
					if (a_argCount < 0 ? n <= 1 : n == a_argCount) { found = m; break; }
				}
			s_Cache[(type, name, a_argCount)] = found;
			return found;
		}

		internal static object Invoke(object target, MethodInfo m, object[] args)
		{
			try
			{
				object r = m.Invoke(target, args);
				if (r is IEnumerator e && target is MonoBehaviour mb) Coroutines.Start(mb, e, m.Name);
				return r;
			}
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
			catch (ArgumentException e) { Debug.LogException(e); }
			return null;
		}

		internal static bool Call(object target, string name)
		{
			MethodInfo m = Find(target.GetType(), name, 0);
			if (m == null) return false;
			Invoke(target, m, null);
			return true;
		}

		internal static void CallWith(object target, string name, object arg)
		{
			MethodInfo m = Find(target.GetType(), name, 1);
			if (m != null) Invoke(target, m, new[] { arg });
		}

		static bool SendTo(GameObject go, string name, object value, bool hasValue)
		{
			bool any = false;
			foreach (Component c in go.m_Components.ToArray())
			{
				if (!(c is MonoBehaviour) || c.m_Destroyed) continue;
				MethodInfo m = (hasValue ? Find(c.GetType(), name, 1) : null) ?? Find(c.GetType(), name, 0) ?? Find(c.GetType(), name, 1);
				if (m == null) continue;
				any = true;
				object[] args = null;
				if (m.GetParameters().Length == 1)
				{
					Type pt = m.GetParameters()[0].ParameterType;
					args = new[] { value ?? (pt.IsValueType ? Activator.CreateInstance(pt) : null) };
				}
				Invoke(c, m, args);
			}
			return any;
		}

		internal static void Send(GameObject go, string name, object value, bool hasValue, SendMessageOptions options)
		{
			bool any = go.activeInHierarchy && SendTo(go, name, value, hasValue);
			if (!any && options == SendMessageOptions.RequireReceiver) Debug.LogError("SendMessage " + name + " has no receiver!");
		}

		internal static void Broadcast(GameObject go, string name, object value, bool hasValue, SendMessageOptions options)
		{
			bool any = false;
			foreach (Transform t in go.GetComponentsInChildren<Transform>(false)) any |= SendTo(t.gameObject, name, value, hasValue);
			if (!any && options == SendMessageOptions.RequireReceiver) Debug.LogError("BroadcastMessage " + name + " has no receiver!");
		}

		internal static void Upwards(GameObject go, string name, object value, bool hasValue, SendMessageOptions options)
		{
			bool any = false;
			for (Transform t = go.transform; t != null; t = t.parent) if (t.gameObject.activeInHierarchy) any |= SendTo(t.gameObject, name, value, hasValue);
			if (!any && options == SendMessageOptions.RequireReceiver) Debug.LogError("SendMessage " + name + " has no receiver!");
		}

		internal static Type FindType(string name)
		{
			if (string.IsNullOrEmpty(name)) return null;
			if (s_Types.TryGetValue(name, out Type t) && t != null) return t;
			t = Search(name);
			if (t == null)
			{
				foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
					foreach (AssemblyName r in a.GetReferencedAssemblies())
						try { Assembly.Load(r); } catch (Exception) { }
				t = Search(name);
			}
			s_Types[name] = t;
			return t;
		}

		static Type Search(string name)
		{
			Type t = null;
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
			{
				Type[] types;
				try { types = a.GetTypes(); } catch (ReflectionTypeLoadException e) { types = Array.FindAll(e.Types, x => x != null); }
				foreach (Type x in types)
					if ((x.FullName == name || x.Name == name) && typeof(Object).IsAssignableFrom(x)) { t = x; break; }
				if (t != null) break;
			}
			return t;
		}
	}
}
