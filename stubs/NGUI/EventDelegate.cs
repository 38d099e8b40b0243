// Stand-in for the NGUI widget library: EventDelegate (a target's method by name or a Callback, with Parameters).
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

[Serializable]
public class EventDelegate
{
	public delegate void Callback();

	[Serializable]
	public class Parameter
	{
		public UnityEngine.Object obj;
		public string field;
		internal Type m_Expected = typeof(object);

		public Parameter() { }
		public Parameter(UnityEngine.Object a_Obj, string a_Field) { obj = a_Obj; field = a_Field; }

		public object value
		{
			get
			{
				if (obj == null) return null;
				if (string.IsNullOrEmpty(field))
				{
					if (obj is GameObject go && typeof(Component).IsAssignableFrom(m_Expected)) return go.GetComponent(m_Expected);
					return obj;
				}
				for (Type t = obj.GetType(); t != null; t = t.BaseType)
				{
					const BindingFlags flags = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
					FieldInfo f = t.GetField(field, flags);
					if (f != null) return f.GetValue(obj);
					PropertyInfo p = t.GetProperty(field, flags);
					if (p != null) return p.GetValue(obj, null);
				}
				return null;
			}
		}
	}

	[SerializeField] MonoBehaviour m_Target;
	[SerializeField] string m_MethodName;
	[SerializeField] Parameter[] m_Parameters;
	Callback m_Callback;
	MethodInfo m_Method;
	public bool oneShot;

	public EventDelegate() { }

	public EventDelegate(Callback a_Call)
	{
		if (a_Call == null) return;
		m_Target = a_Call.Target as MonoBehaviour;
		m_MethodName = a_Call.Method.Name;
		if ((object)m_Target != null) m_Method = a_Call.Method;
		else m_Callback = a_Call;
	}

	public EventDelegate(MonoBehaviour a_Target, string a_MethodName)
	{
		m_Target = a_Target;
		m_MethodName = a_MethodName;
	}

	public Parameter[] parameters
	{
		get
		{
			Resolve();
			return m_Parameters;
		}
	}

	void Resolve()
	{
		if (m_Callback != null || m_Target == null || string.IsNullOrEmpty(m_MethodName)) return;
		for (Type t = m_Target.GetType(); t != null && m_Method == null; t = t.BaseType)
			foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				if (m.Name == m_MethodName) { m_Method = m; break; }
		if (m_Method == null) { Debug.LogError("Could not find method '" + m_MethodName + "' on " + m_Target.GetType()); return; }
		ParameterInfo[] infos = m_Method.GetParameters();
		if (m_Parameters != null && m_Parameters.Length == infos.Length) return;
		m_Parameters = new Parameter[infos.Length];
		for (int i = 0; i < infos.Length; i++) m_Parameters[i] = new Parameter { m_Expected = infos[i].ParameterType };
	}

	public bool Execute()
	{
		Resolve();
		if (m_Callback != null)
		{
			m_Callback();
			return true;
		}
		if (m_Method == null || m_Target == null) return false;
		ParameterInfo[] infos = m_Method.GetParameters();
		object[] args = new object[infos.Length];
		for (int i = 0; i < infos.Length; i++)
		{
			Parameter p = m_Parameters[i];
			if (p != null) p.m_Expected = infos[i].ParameterType;
			object v = p != null ? p.value : null;
			Type type = infos[i].ParameterType;
			if (v == null && type.IsValueType) v = Activator.CreateInstance(type);
			else if (v != null && !type.IsInstanceOfType(v) && v is IConvertible) v = Convert.ChangeType(v, type);
			args[i] = v;
		}
		try { m_Method.Invoke(m_Target, args); }
		catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
		return true;
	}

	public override bool Equals(object a_Other)
	{
		if (a_Other is Callback call) return m_MethodName == call.Method.Name && ReferenceEquals(m_Target, call.Target as MonoBehaviour) && ((object)m_Target != null || m_Callback == call);
		if (a_Other is EventDelegate del)
		{
			if ((object)m_Target == null && (object)del.m_Target == null) return m_Callback != null && m_Callback == del.m_Callback;
			return ReferenceEquals(m_Target, del.m_Target) && m_MethodName == del.m_MethodName;
		}
		return false;
	}

	public override int GetHashCode() { return m_MethodName != null ? m_MethodName.GetHashCode() : 0; }

	public static void Execute(List<EventDelegate> a_List)
	{
		if (a_List == null) return;
		for (int i = 0; i < a_List.Count;)
		{
			EventDelegate del = a_List[i];
			// Null entries are removed from the list here, whereas NGUI steps over them and leaves
			// them in place.
			if (del == null) { a_List.RemoveAt(i); continue; }
			del.Execute();
			if (i >= a_List.Count) break;
			if (a_List[i] != del) continue;
			if (del.oneShot) a_List.RemoveAt(i);
			else ++i;
		}
	}

	public static EventDelegate Add(List<EventDelegate> a_List, Callback a_Call) { return Add(a_List, a_Call, false); }

	public static EventDelegate Add(List<EventDelegate> a_List, Callback a_Call, bool a_OneShot)
	{
		if (a_List == null) return null;
		foreach (EventDelegate existing in a_List) if (existing != null && existing.Equals(a_Call)) return existing;
		EventDelegate del = new EventDelegate(a_Call) { oneShot = a_OneShot };
		a_List.Add(del);
		return del;
	}

	public static void Add(List<EventDelegate> a_List, EventDelegate a_Del) { Add(a_List, a_Del, a_Del != null && a_Del.oneShot); }

	public static void Add(List<EventDelegate> a_List, EventDelegate a_Del, bool a_OneShot)
	{
		if (a_List == null || a_Del == null) return;
		foreach (EventDelegate existing in a_List) if (existing != null && existing.Equals(a_Del)) return;
		// The caller's own instance goes into the list, and its oneShot flag is overwritten,
		// unlike NGUI, which adds a new EventDelegate copied from it (target, method name and
		// parameters) and leaves the passed one unchanged.
		a_Del.oneShot = a_OneShot;
		a_List.Add(a_Del);
	}

	public static bool Remove(List<EventDelegate> a_List, Callback a_Call)
	{
		if (a_List == null) return false;
		for (int i = 0; i < a_List.Count; i++) if (a_List[i] != null && a_List[i].Equals(a_Call)) { a_List.RemoveAt(i); return true; }
		return false;
	}

	public static bool Remove(List<EventDelegate> a_List, EventDelegate a_Del)
	{
		if (a_List == null) return false;
		for (int i = 0; i < a_List.Count; i++) if (a_List[i] != null && a_List[i].Equals(a_Del)) { a_List.RemoveAt(i); return true; }
		return false;
	}
}
