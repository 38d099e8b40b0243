// Stand-in for the Unity engine: Object.Instantiate, copying an object tree and its components' serialized fields.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	internal static class Cloner
	{
		internal static bool s_BuildingAsset;
		static readonly Dictionary<Type, FieldInfo[]> s_Fields = new Dictionary<Type, FieldInfo[]>();
		static readonly MethodInfo s_MemberwiseClone = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);
		static readonly object Skip = new object();

		internal static Object Clone(Object original, Transform parent, Vector3? position, Quaternion? rotation, bool worldPositionStays)
		{
			if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject src = original as GameObject ?? (original as Component)?.gameObject;
			if (src == null)
			{
				Object copy = (Object)s_MemberwiseClone.Invoke(original, null);
				if (!Own(original.GetType())) CopyFields(original, copy, new Dictionary<Object, Object>());
				copy.NewId();
				copy.name = original.name + "(Clone)";
				return copy;
			}
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			List<(Component, Component)> pairs = new List<(Component, Component)>();
			GameObject root = CopyTree(src, map, pairs);
			root.name = src.name + "(Clone)";
			Transform rt = root.transform, st = src.transform;
			if (parent != null)
			{
				if (worldPositionStays) { rt.localScale = st.lossyScale; rt.SetParent(parent, true); if (!position.HasValue) { rt.position = st.position; rt.rotation = st.rotation; } }
				else rt.SetParent(parent, false);
			}
			if (position.HasValue) { rt.position = position.Value; rt.rotation = rotation.Value; }
			foreach (var (s, d) in pairs) { CopyFields(s, d, map); if (d is Animation an) an.CopyStates((Animation)s); }
			if (root.activeInHierarchy) Engine.ActivationChanged(root, true);
			return map[original];
		}

		static GameObject CopyTree(GameObject src, Dictionary<Object, Object> map, List<(Component, Component)> pairs)
		{
			GameObject go = new GameObject(src.name);
			go.m_ActiveSelf = src.m_ActiveSelf;
			go.tag = src.tag;
			go.layer = src.layer;
			map[src] = go;
			Transform t = go.transform, st = src.transform;
			map[st] = t;
			t.localPosition = st.localPosition; t.localRotation = st.localRotation; t.localScale = st.localScale;
			foreach (Component c in src.m_Components)
			{
				if (c is Transform) continue;
				Component n = Engine.CreateComponent(go, c.GetType());
				if (c is Behaviour b) ((Behaviour)n).m_Enabled = b.m_Enabled;
				map[c] = n;
				pairs.Add((c, n));
			}
			foreach (Transform ch in st.m_Children)
			{
				GameObject child = CopyTree(ch.gameObject, map, pairs);
				child.transform.m_Parent = t;
				t.m_Children.Add(child.transform);
			}
			return go;
		}

		static bool Own(Type t) => t.Assembly == typeof(Object).Assembly;

		internal static FieldInfo[] Fields(Type type)
		{
			if (s_Fields.TryGetValue(type, out FieldInfo[] cached)) return cached;
			List<FieldInfo> list = new List<FieldInfo>();
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Object) && t != typeof(object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsInitOnly || f.IsNotSerialized || typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
					if (Own(t) || f.IsPublic || f.IsDefined(typeof(SerializeField), true)) list.Add(f);
				}
			return s_Fields[type] = list.ToArray();
		}

		static void CopyFields(object src, object dst, Dictionary<Object, Object> map)
		{
			foreach (FieldInfo f in Fields(src.GetType()))
			{
				object v = Own(f.DeclaringType) ? Remap(f.GetValue(src), map) : CopyValue(f.GetValue(src), map, 0);
				if (v != Skip) f.SetValue(dst, v);
			}
		}

		static bool UserSerializable(Type t) => t.IsSerializable && t.IsClass && !(t.Namespace ?? string.Empty).StartsWith("System") && !typeof(Object).IsAssignableFrom(t) && !typeof(Delegate).IsAssignableFrom(t);

		// as Unity's serializer leaves them: no serialized string, list, array or plain serializable class is null
		internal static void InitSerialized(object o, int depth)
		{
			if (Own(o.GetType())) return;
			foreach (FieldInfo f in Fields(o.GetType()))
			{
				if (Own(f.DeclaringType) || f.GetValue(o) != null) continue;
				Type t = f.FieldType;
				object v = null;
				if (t == typeof(string)) v = string.Empty;
				else if (t.IsArray && t.GetArrayRank() == 1) v = Array.CreateInstance(t.GetElementType(), 0);
				else if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) v = Activator.CreateInstance(t);
				else if (depth < 7 && UserSerializable(t) && !t.IsAbstract && t.GetConstructor(Type.EmptyTypes) != null) { v = Activator.CreateInstance(t); InitSerialized(v, depth + 1); }
				if (v != null) f.SetValue(o, v);
			}
		}

		static object Remap(object v, Dictionary<Object, Object> map) => v is Object o && map.TryGetValue(o, out Object n) ? n : v;

		static object CopyValue(object v, Dictionary<Object, Object> map, int depth)
		{
			if (v == null || v is string) return v;
			if (v is Object o) return map.TryGetValue(o, out Object n) ? n : o;
			Type t = v.GetType();
			bool userStruct = t.IsValueType && !t.IsPrimitive && !t.IsEnum && t.IsSerializable && !Own(t) && !(t.Namespace ?? string.Empty).StartsWith("System");
			if (t.IsPrimitive || t.IsEnum || t.IsValueType && !userStruct) return v;
			// Values nested deeper than this are left out of the copy. This is a shallower cut
			// than Unity's serializer, which stops at a nesting depth of 10.
			if (depth > 7) return Skip;
			if (v is Array a)
			{
				Array r = Array.CreateInstance(t.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) { object e = CopyValue(a.GetValue(i), map, depth + 1); r.SetValue(e == Skip ? null : e, i); }
				return r;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList r = (IList)Activator.CreateInstance(t);
				foreach (object x in (IList)v) { object e = CopyValue(x, map, depth + 1); r.Add(e == Skip ? null : e); }
				return r;
			}
			if (UserSerializable(t) || userStruct)
			{
				object copy = s_MemberwiseClone.Invoke(v, null);
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
				{
					if (f.IsNotSerialized || !(f.IsPublic || f.IsDefined(typeof(SerializeField), true))) continue;
					object e = CopyValue(f.GetValue(v), map, depth + 1);
					if (e != Skip) f.SetValue(copy, e);
				}
				return copy;
			}
			return Skip;
		}
	}
}
