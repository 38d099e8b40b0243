// Stand-in for the Unity engine: Object, GameObject, Component and the Transform hierarchy.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Only a few of Unity's HideFlags names are declared here. DontSave and HideAndDontSave are
	/// combined values in Unity, but the single flags they are built from have no names in this
	/// stub, so testing one of those flags needs a cast.
	/// </summary>
	public enum HideFlags { None = 0, HideInHierarchy = 1, HideInInspector = 2, DontSave = 52, HideAndDontSave = 61 }
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
	public enum Space { World, Self }
	public enum PrimitiveType { Sphere, Capsule, Cylinder, Cube, Plane, Quad }

	public class Object
	{
		static int s_NextId;
		string m_Name = string.Empty;
		internal bool m_Destroyed;
		int m_InstanceId = ++s_NextId;
		internal void NewId() { m_InstanceId = ++s_NextId; }

		public string name
		{
			get => this is Component c && c.m_GameObject is not null ? c.m_GameObject.name : m_Name;
			set { if (this is Component c && c.m_GameObject is not null) c.m_GameObject.name = value; else m_Name = value ?? string.Empty; }
		}
		public HideFlags hideFlags { get; set; }
		public int GetInstanceID() => m_InstanceId;
		public override string ToString() => name + " (" + GetType().FullName + ")";
		public override bool Equals(object o) => o is Object other ? this == other : (o == null && m_Destroyed);
		public override int GetHashCode() => m_InstanceId;

		static bool IsNull(Object o) => o is null || o.m_Destroyed;
		public static bool operator ==(Object a, Object b) { bool an = IsNull(a), bn = IsNull(b); return an || bn ? an && bn : ReferenceEquals(a, b); }
		public static bool operator !=(Object a, Object b) => !(a == b);
		public static implicit operator bool(Object o) => !IsNull(o);

		public static void Destroy(Object o) => Engine.Destroy(o, 0f);
		public static void Destroy(Object o, float t) => Engine.Destroy(o, t);
		public static void DestroyImmediate(Object o) => Engine.DestroyNow(o);
		/// <summary>
		/// The stub ignores allowDestroyingAssets and passes every object to Engine.DestroyNow.
		/// Unity refuses to destroy an asset unless this flag is true.
		/// </summary>
		public static void DestroyImmediate(Object o, bool allowDestroyingAssets) => Engine.DestroyNow(o);
		public static void DestroyObject(Object o) => Engine.Destroy(o, 0f);
		public static void DontDestroyOnLoad(Object o)
		{
			GameObject go = o as GameObject ?? (o as Component)?.gameObject;
			// The stub always moves the whole root to the DontDestroy scene, even when it is given
			// a child object. Unity only warns for an object that is not a root and leaves it
			// where it is.
			if (go != null) go.transform.root.gameObject.m_Scene = Engine.DontDestroyScene;
		}
		public static Object Instantiate(Object original) => Cloner.Clone(original, null, null, null, false);
		public static Object Instantiate(Object original, Transform parent) => Cloner.Clone(original, parent, null, null, false);
		public static Object Instantiate(Object original, Transform parent, bool worldPositionStays) => Cloner.Clone(original, parent, null, null, worldPositionStays);
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Cloner.Clone(original, null, position, rotation, true);
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation, Transform parent) => Cloner.Clone(original, parent, position, rotation, true);
		public static T Instantiate<T>(T original) where T : Object => (T)Cloner.Clone(original, null, null, null, false);
		public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)Cloner.Clone(original, parent, null, null, false);
		public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object => (T)Cloner.Clone(original, parent, null, null, worldPositionStays);
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => (T)Cloner.Clone(original, null, position, rotation, true);
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object => (T)Cloner.Clone(original, parent, position, rotation, true);

		public static Object FindObjectOfType(Type type) { Object[] all = FindObjectsOfType(type); return all.Length > 0 ? all[0] : null; }
		public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));
		public static Object[] FindObjectsOfType(Type type)
		{
			List<Object> list = new List<Object>();
			foreach (GameObject go in Engine.LiveObjects())
			{
				if (!go.activeInHierarchy) continue;
				if (type.IsInstanceOfType(go)) list.Add(go);
				foreach (Component c in go.m_Components) if (type.IsInstanceOfType(c)) list.Add(c);
			}
			return list.ToArray();
		}
		public static T[] FindObjectsOfType<T>() where T : Object { Object[] all = FindObjectsOfType(typeof(T)); T[] r = new T[all.Length]; for (int i = 0; i < all.Length; i++) r[i] = (T)all[i]; return r; }
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> m_Components = new List<Component>();
		internal bool m_ActiveSelf = true;
		internal bool m_IsAsset;
		internal int m_Scene;
		internal Transform m_Transform;
		string m_Tag = "Untagged";

		public GameObject() : this("New Game Object") { }
		public GameObject(string a_name) { name = a_name; Engine.Register(this); m_Transform = (Transform)Engine.CreateComponent(this, typeof(Transform)); }
		public GameObject(string a_name, params Type[] a_components) : this(a_name) { foreach (Type t in a_components) AddComponent(t); }

		public Transform transform => m_Transform;
		public GameObject gameObject => this;
		/// <summary>
		/// The stub stores any integer as the layer. Unity logs an error for a layer outside 0 to
		/// 31 and does not set it.
		/// </summary>
		public int layer { get; set; }
		/// <summary>
		/// The stub stores any string as the tag, and CompareTag just compares the strings. Unity
		/// raises an error for a tag that is not defined in the project's tag list.
		/// </summary>
		public string tag { get => m_Tag; set => m_Tag = value; }
		public bool CompareTag(string a_tag) => m_Tag == a_tag;
		public bool activeSelf => m_ActiveSelf;
		public bool activeInHierarchy { get { for (Transform t = m_Transform; t != null; t = t.m_Parent) if (!t.m_GameObject.m_ActiveSelf) return false; return !m_Destroyed; } }
		public bool active { get => activeInHierarchy; set => SetActive(value); }
		public bool isStatic { get; set; }
		public void SetActive(bool value)
		{
			if (m_ActiveSelf == value) return;
			bool was = activeInHierarchy;
			m_ActiveSelf = value;
			if (was != activeInHierarchy) Engine.ActivationChanged(this, !was);
		}

		public Component AddComponent(Type type) => Engine.AddComponent(this, type);
		public T AddComponent<T>() where T : Component => (T)Engine.AddComponent(this, typeof(T));
		public Component GetComponent(Type type) { foreach (Component c in m_Components) if (type.IsInstanceOfType(c)) return c; return null; }
		public T GetComponent<T>() { foreach (Component c in m_Components) if (c is T t) return t; return default; }
		public Component GetComponent(string type) { foreach (Component c in m_Components) if (c.GetType().Name == type) return c; return null; }
		public Component[] GetComponents(Type type) => Collect<Component>(type, false, false, true);
		public T[] GetComponents<T>() => Collect<T>(typeof(T), false, false, true);
		public void GetComponents<T>(List<T> result) { result.Clear(); result.AddRange(GetComponents<T>()); }
		public T GetComponentInChildren<T>() => GetComponentInChildren<T>(false);
		public T GetComponentInChildren<T>(bool includeInactive) { T[] all = Collect<T>(typeof(T), true, false, includeInactive); return all.Length > 0 ? all[0] : default; }
		public Component GetComponentInChildren(Type type) { Component[] all = Collect<Component>(type, true, false, false); return all.Length > 0 ? all[0] : null; }
		public T[] GetComponentsInChildren<T>() => Collect<T>(typeof(T), true, false, false);
		public T[] GetComponentsInChildren<T>(bool includeInactive) => Collect<T>(typeof(T), true, false, includeInactive);
		public Component[] GetComponentsInChildren(Type type, bool includeInactive = false) => Collect<Component>(type, true, false, includeInactive);
		public T GetComponentInParent<T>() { T[] all = Collect<T>(typeof(T), false, true, false); return all.Length > 0 ? all[0] : default; }
		public Component GetComponentInParent(Type type) { Component[] all = Collect<Component>(type, false, true, false); return all.Length > 0 ? all[0] : null; }
		public T[] GetComponentsInParent<T>() => Collect<T>(typeof(T), false, true, false);
		public T[] GetComponentsInParent<T>(bool includeInactive) => Collect<T>(typeof(T), false, true, includeInactive);

		internal T[] Collect<T>(Type type, bool children, bool parents, bool includeInactive)
		{
			List<T> list = new List<T>();
			void Add(GameObject go)
			{
				if (!includeInactive && !go.activeInHierarchy) return;
				foreach (Component c in go.m_Components) if (type.IsInstanceOfType(c)) list.Add((T)(object)c);
			}
			void Down(Transform t) { Add(t.m_GameObject); foreach (Transform ch in t.m_Children.ToArray()) Down(ch); }
			if (children) Down(m_Transform);
			else if (parents) { for (Transform t = m_Transform; t != null; t = t.m_Parent) Add(t.m_GameObject); }
			else foreach (Component c in m_Components) if (type.IsInstanceOfType(c)) list.Add((T)(object)c);
			return list.ToArray();
		}

		public void SendMessage(string method) => Messages.Send(this, method, null, false, SendMessageOptions.RequireReceiver);
		public void SendMessage(string method, object value) => Messages.Send(this, method, value, true, SendMessageOptions.RequireReceiver);
		public void SendMessage(string method, SendMessageOptions options) => Messages.Send(this, method, null, false, options);
		public void SendMessage(string method, object value, SendMessageOptions options) => Messages.Send(this, method, value, true, options);
		public void BroadcastMessage(string method) => Messages.Broadcast(this, method, null, false, SendMessageOptions.RequireReceiver);
		public void BroadcastMessage(string method, object value) => Messages.Broadcast(this, method, value, true, SendMessageOptions.RequireReceiver);
		public void BroadcastMessage(string method, SendMessageOptions options) => Messages.Broadcast(this, method, null, false, options);
		public void BroadcastMessage(string method, object value, SendMessageOptions options) => Messages.Broadcast(this, method, value, true, options);
		public void SendMessageUpwards(string method) => Messages.Upwards(this, method, null, false, SendMessageOptions.RequireReceiver);
		public void SendMessageUpwards(string method, object value) => Messages.Upwards(this, method, value, true, SendMessageOptions.RequireReceiver);
		public void SendMessageUpwards(string method, SendMessageOptions options) => Messages.Upwards(this, method, null, false, options);
		public void SendMessageUpwards(string method, object value, SendMessageOptions options) => Messages.Upwards(this, method, value, true, options);

		public static GameObject Find(string a_name)
		{
			if (string.IsNullOrEmpty(a_name)) return null;
			string path = a_name.TrimStart('/');
			int slash = path.IndexOf('/');
			string first = slash < 0 ? path : path.Substring(0, slash);
			foreach (GameObject go in Engine.LiveObjects())
			{
				if (!go.activeInHierarchy) continue;
				if (slash < 0) { if (go.name == first) return go; continue; }
				if (go.m_Transform.m_Parent != null || go.name != first) continue;
				Transform t = go.m_Transform.Find(path.Substring(slash + 1));
				if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
			}
			return null;
		}
		public static GameObject FindWithTag(string a_tag) => FindGameObjectWithTag(a_tag);
		public static GameObject FindGameObjectWithTag(string a_tag) { foreach (GameObject go in Engine.LiveObjects()) if (go.activeInHierarchy && go.m_Tag == a_tag) return go; return null; }
		/// <summary>
		/// A tag that is not defined gives an empty array here, and FindGameObjectWithTag gives
		/// null. Unity throws for such a tag.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag(string a_tag) { List<GameObject> l = new List<GameObject>(); foreach (GameObject go in Engine.LiveObjects()) if (go.activeInHierarchy && go.m_Tag == a_tag) l.Add(go); return l.ToArray(); }
		public static GameObject CreatePrimitive(PrimitiveType type)
		{
			GameObject go = new GameObject(type.ToString());
			go.AddComponent<MeshFilter>().sharedMesh = new Mesh { name = type.ToString() };
			go.AddComponent<MeshRenderer>();
			// Every primitive other than Sphere gets a BoxCollider in this stub. Unity gives
			// Capsule and Cylinder a CapsuleCollider and gives Plane and Quad a MeshCollider. The
			// mesh here is a new empty Mesh that only carries the primitive's name, where Unity
			// uses its built-in shape mesh.
			if (type == PrimitiveType.Sphere) go.AddComponent<SphereCollider>(); else go.AddComponent<BoxCollider>();
			return go;
		}
	}

	public class Component : Object
	{
		internal GameObject m_GameObject;
		public GameObject gameObject => m_GameObject;
		public Transform transform => m_GameObject?.m_Transform;
		public string tag { get => m_GameObject.tag; set => m_GameObject.tag = value; }
		public bool CompareTag(string a_tag) => m_GameObject.CompareTag(a_tag);
		public Component GetComponent(Type type) => m_GameObject.GetComponent(type);
		public T GetComponent<T>() => m_GameObject.GetComponent<T>();
		public Component GetComponent(string type) => m_GameObject.GetComponent(type);
		public Component[] GetComponents(Type type) => m_GameObject.GetComponents(type);
		public T[] GetComponents<T>() => m_GameObject.GetComponents<T>();
		public void GetComponents<T>(List<T> result) => m_GameObject.GetComponents(result);
		public T GetComponentInChildren<T>() => m_GameObject.GetComponentInChildren<T>();
		public T GetComponentInChildren<T>(bool includeInactive) => m_GameObject.GetComponentInChildren<T>(includeInactive);
		public Component GetComponentInChildren(Type type) => m_GameObject.GetComponentInChildren(type);
		public T[] GetComponentsInChildren<T>() => m_GameObject.GetComponentsInChildren<T>();
		public T[] GetComponentsInChildren<T>(bool includeInactive) => m_GameObject.GetComponentsInChildren<T>(includeInactive);
		public Component[] GetComponentsInChildren(Type type, bool includeInactive = false) => m_GameObject.GetComponentsInChildren(type, includeInactive);
		public T GetComponentInParent<T>() => m_GameObject.GetComponentInParent<T>();
		public Component GetComponentInParent(Type type) => m_GameObject.GetComponentInParent(type);
		public T[] GetComponentsInParent<T>() => m_GameObject.GetComponentsInParent<T>();
		public T[] GetComponentsInParent<T>(bool includeInactive) => m_GameObject.GetComponentsInParent<T>(includeInactive);
		public void SendMessage(string method) => m_GameObject.SendMessage(method);
		public void SendMessage(string method, object value) => m_GameObject.SendMessage(method, value);
		public void SendMessage(string method, SendMessageOptions options) => m_GameObject.SendMessage(method, options);
		public void SendMessage(string method, object value, SendMessageOptions options) => m_GameObject.SendMessage(method, value, options);
		public void BroadcastMessage(string method) => m_GameObject.BroadcastMessage(method);
		public void BroadcastMessage(string method, object value) => m_GameObject.BroadcastMessage(method, value);
		public void BroadcastMessage(string method, SendMessageOptions options) => m_GameObject.BroadcastMessage(method, options);
		public void BroadcastMessage(string method, object value, SendMessageOptions options) => m_GameObject.BroadcastMessage(method, value, options);
		public void SendMessageUpwards(string method) => m_GameObject.SendMessageUpwards(method);
		public void SendMessageUpwards(string method, object value) => m_GameObject.SendMessageUpwards(method, value);
		public void SendMessageUpwards(string method, SendMessageOptions options) => m_GameObject.SendMessageUpwards(method, options);
		public void SendMessageUpwards(string method, object value, SendMessageOptions options) => m_GameObject.SendMessageUpwards(method, value, options);
	}

	public class Transform : Component, IEnumerable
	{
		internal Transform m_Parent;
		internal readonly List<Transform> m_Children = new List<Transform>();
		Vector3 m_LocalPosition;
		Quaternion m_LocalRotation = Quaternion.identity;
		Vector3 m_LocalScale = Vector3.one;

		public Vector3 localPosition { get => m_LocalPosition; set { m_LocalPosition = value; hasChanged = true; } }
		public Quaternion localRotation { get => m_LocalRotation; set { m_LocalRotation = Quaternion.Normalize(value); hasChanged = true; } }
		public Vector3 localScale { get => m_LocalScale; set { m_LocalScale = value; hasChanged = true; } }
		public Vector3 localEulerAngles { get => m_LocalRotation.eulerAngles; set => localRotation = Quaternion.Euler(value); }
		public bool hasChanged { get; set; }

		public Vector3 position { get => m_Parent == null ? m_LocalPosition : m_Parent.TransformPoint(m_LocalPosition); set => localPosition = m_Parent == null ? value : m_Parent.InverseTransformPoint(value); }
		public Quaternion rotation { get => m_Parent == null ? m_LocalRotation : m_Parent.rotation * m_LocalRotation; set => localRotation = m_Parent == null ? value : Quaternion.Inverse(m_Parent.rotation) * value; }
		public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
		public Vector3 lossyScale => m_Parent == null ? m_LocalScale : Vector3.Scale(m_Parent.lossyScale, m_LocalScale);
		public Vector3 forward { get => rotation * Vector3.forward; set => rotation = Quaternion.LookRotation(value); }
		public Vector3 right { get => rotation * Vector3.right; set => rotation = Quaternion.FromToRotation(Vector3.right, value); }
		public Vector3 up { get => rotation * Vector3.up; set => rotation = Quaternion.FromToRotation(Vector3.up, value); }
		public Matrix4x4 localToWorldMatrix => m_Parent == null ? Matrix4x4.TRS(m_LocalPosition, m_LocalRotation, m_LocalScale) : m_Parent.localToWorldMatrix * Matrix4x4.TRS(m_LocalPosition, m_LocalRotation, m_LocalScale);
		public Matrix4x4 worldToLocalMatrix => localToWorldMatrix.inverse;

		public Vector3 TransformPoint(Vector3 p) { Vector3 v = m_LocalPosition + m_LocalRotation * Vector3.Scale(m_LocalScale, p); return m_Parent == null ? v : m_Parent.TransformPoint(v); }
		public Vector3 TransformPoint(float x, float y, float z) => TransformPoint(new Vector3(x, y, z));
		public Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 v = Quaternion.Inverse(m_LocalRotation) * ((m_Parent == null ? p : m_Parent.InverseTransformPoint(p)) - m_LocalPosition);
			return new Vector3(Div(v.x, m_LocalScale.x), Div(v.y, m_LocalScale.y), Div(v.z, m_LocalScale.z));
		}
		public Vector3 InverseTransformPoint(float x, float y, float z) => InverseTransformPoint(new Vector3(x, y, z));
		static float Div(float a, float b) => b == 0f ? 0f : a / b;
		public Vector3 TransformDirection(Vector3 d) => rotation * d;
		public Vector3 InverseTransformDirection(Vector3 d) => Quaternion.Inverse(rotation) * d;
		public Vector3 TransformVector(Vector3 v) => TransformPoint(v) - TransformPoint(Vector3.zero);
		public Vector3 InverseTransformVector(Vector3 v) => InverseTransformPoint(v) - InverseTransformPoint(Vector3.zero);

		public void Translate(Vector3 d) => Translate(d, Space.Self);
		public void Translate(Vector3 d, Space space) => position += space == Space.Self ? TransformDirection(d) : d;
		public void Translate(float x, float y, float z) => Translate(new Vector3(x, y, z), Space.Self);
		public void Translate(float x, float y, float z, Space space) => Translate(new Vector3(x, y, z), space);
		public void Rotate(Vector3 euler) => Rotate(euler, Space.Self);
		public void Rotate(Vector3 euler, Space space) { Quaternion q = Quaternion.Euler(euler); if (space == Space.Self) localRotation = m_LocalRotation * q; else rotation = q * rotation; }
		public void Rotate(float x, float y, float z) => Rotate(new Vector3(x, y, z), Space.Self);
		public void Rotate(float x, float y, float z, Space space) => Rotate(new Vector3(x, y, z), space);
		public void Rotate(Vector3 axis, float angle) => Rotate(axis, angle, Space.Self);
		public void Rotate(Vector3 axis, float angle, Space space) { if (space == Space.Self) localRotation = m_LocalRotation * Quaternion.AngleAxis(angle, axis); else rotation = Quaternion.AngleAxis(angle, axis) * rotation; }
		public void RotateAround(Vector3 point, Vector3 axis, float angle) { Quaternion q = Quaternion.AngleAxis(angle, axis); position = point + q * (position - point); rotation = q * rotation; }
		public void LookAt(Transform target) => LookAt(target.position, Vector3.up);
		public void LookAt(Transform target, Vector3 worldUp) => LookAt(target.position, worldUp);
		public void LookAt(Vector3 target) => LookAt(target, Vector3.up);
		public void LookAt(Vector3 target, Vector3 worldUp) { Vector3 d = target - position; if (d.sqrMagnitude > 0f) rotation = Quaternion.LookRotation(d, worldUp); }

		public Transform parent { get => m_Parent; set => SetParent(value, true); }
		public Transform root { get { Transform t = this; while (t.m_Parent != null) t = t.m_Parent; return t; } }
		public int childCount => m_Children.Count;
		public Transform GetChild(int index) => m_Children[index];
		public void SetParent(Transform p) => SetParent(p, true);
		public void SetParent(Transform p, bool worldPositionStays)
		{
			if (p == m_Parent) return;
			for (Transform t = p; t != null; t = t.m_Parent) if (t == this) return;
			Vector3 pos = position; Quaternion rot = rotation; Vector3 scale = lossyScale;
			bool was = m_GameObject.activeInHierarchy;
			m_Parent?.m_Children.Remove(this);
			m_Parent = p;
			p?.m_Children.Add(this);
			if (p != null) { m_GameObject.m_Scene = p.m_GameObject.m_Scene; m_GameObject.m_IsAsset = p.m_GameObject.m_IsAsset; }
			if (worldPositionStays)
			{
				position = pos; rotation = rot;
				Vector3 ps = p == null ? Vector3.one : p.lossyScale;
				localScale = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
			}
			if (was != m_GameObject.activeInHierarchy) Engine.ActivationChanged(m_GameObject, !was);
		}
		public void DetachChildren() { foreach (Transform t in m_Children.ToArray()) t.SetParent(null); }
		public bool IsChildOf(Transform p) { for (Transform t = this; t != null; t = t.m_Parent) if (t == p) return true; return false; }
		/// <summary>
		/// A root transform always reports index 0 in this stub. Unity reports the root's position
		/// among the scene's root objects.
		/// </summary>
		public int GetSiblingIndex() => m_Parent == null ? 0 : m_Parent.m_Children.IndexOf(this);
		/// <summary>
		/// For a root transform the stub does nothing. Unity reorders the root among the scene's
		/// root objects.
		/// </summary>
		public void SetSiblingIndex(int index) { if (m_Parent == null) return; List<Transform> l = m_Parent.m_Children; l.Remove(this); l.Insert(Mathf.Clamp(index, 0, l.Count), this); }
		public void SetAsFirstSibling() => SetSiblingIndex(0);
		public void SetAsLastSibling() => SetSiblingIndex(int.MaxValue);
		public Transform Find(string path)
		{
			Transform t = this;
			foreach (string part in path.Split('/'))
			{
				Transform found = null;
				foreach (Transform ch in t.m_Children) if (ch.name == part) { found = ch; break; }
				if (found == null) return null;
				t = found;
			}
			return t;
		}
		public Transform FindChild(string path) => Find(path);
		public IEnumerator GetEnumerator() => m_Children.ToArray().GetEnumerator();
	}

	public sealed class MeshFilter : Component
	{
		public Mesh mesh { get; set; }
		/// <summary>
		/// In this stub, mesh and sharedMesh are one and the same reference. In Unity, reading mesh
		/// makes a unique copy of the shared mesh for this filter, so changing that copy leaves
		/// other users of the shared mesh untouched.
		/// </summary>
		public Mesh sharedMesh { get => mesh; set => mesh = value; }
	}
}
