// Stand-in for the Unity engine: rendering, camera, physics (kept state, and the step that moves a body that is not kinematic), audio, particles, Android bridge and attributes, as plain kept state.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	#region Attributes
	[AttributeUsage(AttributeTargets.Class)] public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } public AddComponentMenu(string menuName, int order) { } }
	[AttributeUsage(AttributeTargets.Method)] public sealed class ContextMenu : Attribute { public ContextMenu(string itemName) { } }
	[AttributeUsage(AttributeTargets.Class)] public sealed class ExecuteInEditMode : Attribute { }
	[AttributeUsage(AttributeTargets.Class)] public sealed class DisallowMultipleComponent : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		internal Type m_Type0, m_Type1, m_Type2;
		public RequireComponent(Type a) { m_Type0 = a; }
		public RequireComponent(Type a, Type b) { m_Type0 = a; m_Type1 = b; }
		public RequireComponent(Type a, Type b, Type c) { m_Type0 = a; m_Type1 = b; m_Type2 = c; }
	}
	[AttributeUsage(AttributeTargets.Field)] public abstract class PropertyAttribute : Attribute { }
	public sealed class MultilineAttribute : PropertyAttribute { public MultilineAttribute() { } public MultilineAttribute(int lines) { } }
	public sealed class TextAreaAttribute : PropertyAttribute { public TextAreaAttribute() { } public TextAreaAttribute(int minLines, int maxLines) { } }
	public sealed class RangeAttribute : PropertyAttribute { public RangeAttribute(float min, float max) { } }
	public sealed class TooltipAttribute : PropertyAttribute { public TooltipAttribute(string tooltip) { } }
	public sealed class HeaderAttribute : PropertyAttribute { public HeaderAttribute(string header) { } }
	public sealed class SpaceAttribute : PropertyAttribute { public SpaceAttribute() { } public SpaceAttribute(float height) { } }
	#endregion

	#region Rendering
	public class Shader : Object
	{
		/// <summary>
		/// Any name gives a new shader in this stub, unlike Unity, which returns null when no
		/// shader of that name is found.
		/// </summary>
		public static Shader Find(string a_name) => new Shader { name = a_name };
	}

	public class Texture : Object
	{
		public int width { get; set; }
		public int height { get; set; }
		public FilterMode filterMode { get; set; }
		public TextureWrapMode wrapMode { get; set; }
	}
	public enum FilterMode { Point, Bilinear, Trilinear }
	public enum TextureWrapMode { Repeat, Clamp }
	public enum TextureFormat { Alpha8 = 1, RGB24 = 3, RGBA32 = 4, ARGB32 = 5 }

	public class Texture2D : Texture
	{
		public Texture2D() : this(2, 2) { }
		public Texture2D(int a_width, int a_height) { width = a_width; height = a_height; }
		public Texture2D(int a_width, int a_height, TextureFormat format, bool mipmap) : this(a_width, a_height) { }
		/// <summary>
		/// Any non-empty data counts as loaded here and nothing is decoded, so width and height
		/// keep their old values, unlike Unity, which decodes PNG or JPG bytes and resizes the
		/// texture.
		/// </summary>
		public bool LoadImage(byte[] data) => data != null && data.Length > 0;
		public void Apply() { }
		public void SetPixel(int x, int y, Color c) { }
		/// <summary>
		/// Every pixel reads back as Color.clear, whatever SetPixel stored, unlike Unity, which
		/// returns the texture's stored color.
		/// </summary>
		public Color GetPixel(int x, int y) => Color.clear;
		/// <summary>
		/// Gives an empty array, unlike Unity, which returns the texture encoded as PNG bytes.
		/// </summary>
		public byte[] EncodeToPNG() => new byte[0];
	}

	public class RenderTexture : Texture { public RenderTexture(int w, int h, int depth) { width = w; height = h; } }

	public class Sprite : Object
	{
		Texture2D m_Texture;
		public Texture2D texture => m_Texture ??= new Texture2D(2, 2) { name = name };
		public Rect rect => new Rect(0, 0, texture.width, texture.height);
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => new Sprite { m_Texture = texture, name = texture?.name };
	}

	public class Material : Object
	{
		readonly Dictionary<string, object> m_Props = new Dictionary<string, object>();
		public Material() { }
		public Material(Shader a_shader) { shader = a_shader; }
		public Material(Material source) { if (source != null) { shader = source.shader; foreach (var p in source.m_Props) m_Props[p.Key] = p.Value; renderQueue = source.renderQueue; name = source.name; } }
		public Shader shader { get; set; }
		public int renderQueue { get; set; } = -1;
		public Color color { get => GetColor("_Color"); set => SetColor("_Color", value); }
		public Texture mainTexture { get => GetTexture("_MainTex"); set => SetTexture("_MainTex", value); }
		public Vector2 mainTextureOffset { get => GetTextureOffset("_MainTex"); set => SetTextureOffset("_MainTex", value); }
		public Vector2 mainTextureScale { get => m_Props.TryGetValue("_MainTex_ST", out object v) ? (Vector2)v : Vector2.one; set => m_Props["_MainTex_ST"] = value; }
		/// <summary>
		/// Always true here, unlike Unity, which answers by whether the material's shader has that
		/// property.
		/// </summary>
		public bool HasProperty(string n) => true;
		public void SetColor(string n, Color c) => m_Props[n] = c;
		public Color GetColor(string n) => m_Props.TryGetValue(n, out object v) ? (Color)v : Color.white;
		public void SetTexture(string n, Texture t) => m_Props[n] = t;
		public Texture GetTexture(string n) => m_Props.TryGetValue(n, out object v) ? (Texture)v : null;
		public void SetTextureOffset(string n, Vector2 o) => m_Props[n + "_Offset"] = o;
		public Vector2 GetTextureOffset(string n) => m_Props.TryGetValue(n + "_Offset", out object v) ? (Vector2)v : Vector2.zero;
		public void SetFloat(string n, float f) => m_Props[n] = f;
		public float GetFloat(string n) => m_Props.TryGetValue(n, out object v) ? (float)v : 0f;
	}

	public class Mesh : Object
	{
		public Vector3[] vertices { get; set; } = new Vector3[0];
		public Bounds bounds { get; set; }
	}

	public class Renderer : Component
	{
		Material m_Material;
		Material[] m_Materials;
		public bool enabled { get; set; } = true;
		public bool castShadows { get; set; }
		public bool receiveShadows { get; set; }
		/// <summary>
		/// Always false in this stub, unlike Unity, where it is true while any camera sees the
		/// renderer.
		/// </summary>
		public bool isVisible => false;
		public int sortingOrder { get; set; }
		public Bounds bounds => new Bounds(transform.position, Vector3.zero);
		public Material sharedMaterial { get => m_Material; set { m_Material = value; m_Materials = null; } }
		/// <summary>
		/// Returns the shared material itself, so a change to it shows on every renderer holding
		/// that material, unlike Unity, which gives this renderer its own copy on first access.
		/// </summary>
		public Material material { get => m_Material ??= new Material(); set => sharedMaterial = value; }
		public Material[] materials { get => m_Materials ??= new[] { material }; set { m_Materials = value; m_Material = value != null && value.Length > 0 ? value[0] : null; } }
		public Material[] sharedMaterials { get => materials; set => materials = value; }
	}
	public class MeshRenderer : Renderer { }
	public class SkinnedMeshRenderer : Renderer { public Mesh sharedMesh { get; set; } }
	public class ParticleRenderer : Renderer { }
	public class TrailRenderer : Renderer { public float time { get; set; } = 5f; public float startWidth { get; set; } public float endWidth { get; set; } public void Clear() { } }
	public class LineRenderer : Renderer
	{
		Vector3[] m_Positions = new Vector3[2];
		public Color startColor { get; set; } = Color.white;
		public Color endColor { get; set; } = Color.white;
		public float startWidth { get; set; } = 1f;
		public float endWidth { get; set; } = 1f;
		public bool useWorldSpace { get; set; } = true;
		public int positionCount { get => m_Positions.Length; set => Array.Resize(ref m_Positions, Math.Max(0, value)); }
		public void SetVertexCount(int count) => positionCount = count;
		public void SetPosition(int index, Vector3 position) => m_Positions[index] = position;
		public Vector3 GetPosition(int index) => m_Positions[index];
		public void SetColors(Color start, Color end) { startColor = start; endColor = end; }
		public void SetWidth(float start, float end) { startWidth = start; endWidth = end; }
	}

	public class Light : Behaviour { public Color color { get; set; } = Color.white; public float intensity { get; set; } = 1f; }

	public enum CameraClearFlags { Skybox = 1, SolidColor = 2, Depth = 3, Nothing = 4 }

	public class Camera : Behaviour
	{
		public static Camera main
		{
			get
			{
				foreach (GameObject go in Engine.LiveObjects())
					if (go.CompareTag("MainCamera") && go.activeInHierarchy) { Camera c = go.GetComponent<Camera>(); if (c != null && c.enabled) return c; }
				return null;
			}
		}
		public static Camera current => main;
		public static Camera[] allCameras { get { List<Camera> l = new List<Camera>(); foreach (Camera c in FindObjectsOfType<Camera>()) if (c.enabled) l.Add(c); return l.ToArray(); } }
		public static int allCamerasCount => allCameras.Length;
		public float fieldOfView { get; set; } = 60f;
		public bool orthographic { get; set; }
		public float orthographicSize { get; set; } = 5f;
		public float nearClipPlane { get; set; } = 0.3f;
		public float farClipPlane { get; set; } = 1000f;
		public float depth { get; set; }
		public int cullingMask { get; set; } = -1;
		public int eventMask { get; set; } = -1;
		public CameraClearFlags clearFlags { get; set; } = CameraClearFlags.Skybox;
		public Color backgroundColor { get; set; } = Color.black;
		public RenderTexture targetTexture { get; set; }
		public Rect rect { get; set; } = new Rect(0, 0, 1, 1);
		public Rect pixelRect { get => new Rect(rect.x * Screen.width, rect.y * Screen.height, rect.width * Screen.width, rect.height * Screen.height); set => rect = new Rect(value.x / Screen.width, value.y / Screen.height, value.width / Screen.width, value.height / Screen.height); }
		public float pixelWidth => pixelRect.width;
		public float pixelHeight => pixelRect.height;
		public float aspect => pixelHeight > 0f ? pixelWidth / pixelHeight : 1f;

		public Vector3 WorldToViewportPoint(Vector3 p)
		{
			Vector3 v = Quaternion.Inverse(transform.rotation) * (p - transform.position);
			float hh = orthographic ? orthographicSize : Mathf.Max(v.z, 1E-06f) * Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
			if (!orthographic && v.z <= 0f) hh = -Mathf.Max(-v.z, 1E-06f) * Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
			return new Vector3(v.x / (hh * aspect) * 0.5f + 0.5f, v.y / hh * 0.5f + 0.5f, v.z);
		}
		public Vector3 ViewportToWorldPoint(Vector3 p)
		{
			float hh = orthographic ? orthographicSize : p.z * Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
			Vector3 v = new Vector3((p.x - 0.5f) * 2f * hh * aspect, (p.y - 0.5f) * 2f * hh, p.z);
			return transform.position + transform.rotation * v;
		}
		public Vector3 WorldToScreenPoint(Vector3 p) { Vector3 v = WorldToViewportPoint(p); Rect r = pixelRect; return new Vector3(r.x + v.x * r.width, r.y + v.y * r.height, v.z); }
		public Vector3 ScreenToWorldPoint(Vector3 p) => ViewportToWorldPoint(ScreenToViewportPoint(p));
		public Vector3 ScreenToViewportPoint(Vector3 p) { Rect r = pixelRect; return new Vector3((p.x - r.x) / r.width, (p.y - r.y) / r.height, p.z); }
		public Vector3 ViewportToScreenPoint(Vector3 p) { Rect r = pixelRect; return new Vector3(r.x + p.x * r.width, r.y + p.y * r.height, p.z); }
		public Ray ViewportPointToRay(Vector3 p)
		{
			Vector3 near = ViewportToWorldPoint(new Vector3(p.x, p.y, nearClipPlane));
			return new Ray(orthographic ? near : transform.position, orthographic ? transform.forward : near - transform.position);
		}
		public Ray ScreenPointToRay(Vector3 p) => ViewportPointToRay(ScreenToViewportPoint(p));
		public void Render() { }
	}
	#endregion

	#region Physics
	public enum ForceMode { Force = 0, Impulse = 1, VelocityChange = 2, Acceleration = 5 }
	public enum RigidbodyConstraints { None = 0, FreezeRotation = 112, FreezeAll = 126 }

	public class Collider : Component
	{
		public bool enabled { get; set; } = true;
		public bool isTrigger { get; set; }
		public Rigidbody attachedRigidbody => GetComponentInParent<Rigidbody>();
		// the world box round the collider's local box (its corners through the transform)
		public Bounds bounds
		{
			get
			{
				Bounds local = LocalBox();
				Bounds world = new Bounds(transform.TransformPoint(local.center), Vector3.zero);
				for (int i = 0; i < 8; i++) world.Encapsulate(transform.TransformPoint(local.center + Vector3.Scale(local.extents, new Vector3((i & 1) == 0 ? -1f : 1f, (i & 2) == 0 ? -1f : 1f, (i & 4) == 0 ? -1f : 1f))));
				return world;
			}
		}
		internal virtual Bounds LocalBox() => new Bounds(Vector3.zero, Vector3.zero);
		/// <summary>
		/// Never hits here, unlike Unity, which tests the ray against this collider.
		/// </summary>
		public bool Raycast(Ray ray, out RaycastHit hit, float maxDistance) { hit = new RaycastHit(); return false; }
	}
	public class BoxCollider : Collider { public Vector3 size { get; set; } = Vector3.one; public Vector3 center { get; set; } internal override Bounds LocalBox() => new Bounds(center, size); }
	public class SphereCollider : Collider { public float radius { get; set; } = 0.5f; public Vector3 center { get; set; } internal override Bounds LocalBox() => new Bounds(center, Vector3.one * 2f * radius); }
	public class CapsuleCollider : Collider { public float radius { get; set; } = 0.5f; public float height { get; set; } = 2f; public Vector3 center { get; set; } internal override Bounds LocalBox() => new Bounds(center, new Vector3(2f * radius, Mathf.Max(height, 2f * radius), 2f * radius)); }
	public class MeshCollider : Collider { public Mesh sharedMesh { get; set; } }

	public class Rigidbody : Component
	{
		public Vector3 velocity { get; set; }
		public Vector3 angularVelocity { get; set; }
		public bool isKinematic { get; set; }
		public bool useGravity { get; set; } = true;
		public bool freezeRotation { get; set; }
		public bool detectCollisions { get; set; } = true;
		public float mass { get; set; } = 1f;
		public float drag { get; set; }
		public float angularDrag { get; set; } = 0.05f;
		public RigidbodyConstraints constraints { get; set; }
		public Vector3 position { get => transform.position; set => transform.position = value; }
		public Quaternion rotation { get => transform.rotation; set => transform.rotation = value; }
		public void AddForce(Vector3 force) => AddForce(force, ForceMode.Force);
		public void AddForce(Vector3 force, ForceMode mode)
		{
			if (isKinematic) return;
			switch (mode)
			{
				case ForceMode.VelocityChange: velocity += force; break;
				case ForceMode.Impulse: velocity += force / mass; break;
				case ForceMode.Acceleration: velocity += force * Time.fixedDeltaTime; break;
				default: velocity += force / mass * Time.fixedDeltaTime; break;
			}
		}
		/// <summary>
		/// Torque is ignored in this stub, unlike Unity, where it changes angular velocity.
		/// </summary>
		public void AddTorque(Vector3 torque) { }
		public void AddTorque(Vector3 torque, ForceMode mode) { }
		public void MovePosition(Vector3 p) => transform.position = p;
		public void MoveRotation(Quaternion q) => transform.rotation = q;
		public void Sleep() { velocity = Vector3.zero; angularVelocity = Vector3.zero; }
		public void WakeUp() { }
	}

	public class ConstantForce : Behaviour { public Vector3 force { get; set; } public Vector3 relativeForce { get; set; } public Vector3 torque { get; set; } }

	public class Collision
	{
		public Collider collider { get; internal set; }
		public GameObject gameObject => collider?.gameObject;
		public Transform transform => collider?.transform;
		public Rigidbody rigidbody => collider?.attachedRigidbody;
		public Vector3 relativeVelocity { get; internal set; }
		public ContactPoint[] contacts { get; internal set; } = new ContactPoint[0];
	}
	public struct ContactPoint { public Vector3 point { get; set; } public Vector3 normal { get; set; } }

	public struct RaycastHit
	{
		public Collider collider { get; set; }
		public Vector3 point { get; set; }
		public Vector3 normal { get; set; }
		public float distance { get; set; }
		public Transform transform => collider?.transform;
		public Rigidbody rigidbody => collider?.attachedRigidbody;
	}

	public static class Physics
	{
		public static Vector3 gravity { get; set; } = new Vector3(0f, -9.81f, 0f);
		// the physics step: a body that is not kinematic goes on with its velocity, under gravity where it uses it (no contacts)
		internal static void Step()
		{
			foreach (Rigidbody rb in Object.FindObjectsOfType<Rigidbody>())
				if (!rb.isKinematic)
				{
					if (rb.useGravity) rb.velocity += gravity * Time.fixedDeltaTime;
					rb.transform.position += rb.velocity * Time.fixedDeltaTime;
				}
		}
		/// <summary>
		/// Every raycast in this stub misses and leaves hit empty, unlike Unity, which tests
		/// against the scene's colliders; RaycastAll and OverlapSphere likewise find nothing.
		/// </summary>
		public static bool Raycast(Vector3 origin, Vector3 direction) => false;
		public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance) => false;
		public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance, int layerMask) => false;
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit) { hit = new RaycastHit(); return false; }
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance) { hit = new RaycastHit(); return false; }
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance, int layerMask) { hit = new RaycastHit(); return false; }
		public static bool Raycast(Ray ray) => false;
		public static bool Raycast(Ray ray, float maxDistance) => false;
		public static bool Raycast(Ray ray, out RaycastHit hit) { hit = new RaycastHit(); return false; }
		public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance) { hit = new RaycastHit(); return false; }
		public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance, int layerMask) { hit = new RaycastHit(); return false; }
		public static RaycastHit[] RaycastAll(Ray ray) => new RaycastHit[0];
		public static RaycastHit[] RaycastAll(Ray ray, float maxDistance, int layerMask) => new RaycastHit[0];
		public static Collider[] OverlapSphere(Vector3 position, float radius) => new Collider[0];
		public static void IgnoreCollision(Collider a, Collider b) { }
		public static void IgnoreCollision(Collider a, Collider b, bool ignore) { }
		public static void IgnoreLayerCollision(int a, int b, bool ignore) { }
	}

	public static class LayerMask
	{
		/// <summary>
		/// Only "UI" and "Default" are known here; any other name gives -1, unlike Unity, which
		/// also knows its other built-in layers and the project's named layers.
		/// </summary>
		public static int NameToLayer(string layerName) => layerName == "UI" ? 5 : (layerName == "Default" ? 0 : -1);
		public static string LayerToName(int layer) => layer == 5 ? "UI" : (layer == 0 ? "Default" : string.Empty);
		public static int GetMask(params string[] names) { int m = 0; foreach (string n in names) { int l = NameToLayer(n); if (l >= 0) m |= 1 << l; } return m; }
	}
	#endregion

	#region Audio
	public enum AudioRolloffMode { Logarithmic, Linear, Custom }

	public class AudioClip : Object
	{
		public float length { get; set; }
		public int samples => (int)(length * frequency);
		public int frequency { get; set; } = 44100;
		public int channels { get; set; } = 1;
	}

	public class AudioSource : Behaviour
	{
		bool m_Playing;
		float m_End;
		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1f;
		public float pitch { get; set; } = 1f;
		public bool loop { get; set; }
		public bool mute { get; set; }
		public bool playOnAwake { get; set; } = true;
		public float spatialBlend { get; set; }
		public float minDistance { get; set; } = 1f;
		public float maxDistance { get; set; } = 500f;
		public AudioRolloffMode rolloffMode { get; set; }
		public float time { get; set; }
		public bool isPlaying => m_Playing && (loop || Time.unscaledTime < m_End);
		public void Play() { m_Playing = clip != null; m_End = Time.unscaledTime + (clip != null ? clip.length / Mathf.Max(Mathf.Abs(pitch), 0.01f) : 0f); }
		/// <summary>
		/// The delay is ignored, so playback counts as started at once, unlike Unity, which starts
		/// the clip after the delay.
		/// </summary>
		public void Play(ulong delay) => Play();
		public void PlayDelayed(float delay) => Play();
		/// <summary>
		/// Plays nothing and leaves isPlaying unchanged, unlike Unity, which plays the clip once
		/// alongside the current one.
		/// </summary>
		public void PlayOneShot(AudioClip c) { }
		public void PlayOneShot(AudioClip c, float volumeScale) { }
		public void Stop() { m_Playing = false; }
		public void Pause() { m_Playing = false; }
		public void UnPause() { m_Playing = clip != null; }
		public static void PlayClipAtPoint(AudioClip c, Vector3 position) { }
		public static void PlayClipAtPoint(AudioClip c, Vector3 position, float volume) { }
	}

	public class AudioListener : Behaviour
	{
		public static float volume { get; set; } = 1f;
		public static bool pause { get; set; }
	}
	#endregion

	#region Particles
	public class ParticleSystem : Component
	{
		bool m_Playing;
		float m_End;
		public float duration { get; set; } = 5f;
		public bool loop { get; set; } = true;
		public bool playOnAwake { get; set; } = true;
		public float startDelay { get; set; }
		public float startLifetime { get; set; } = 5f;
		public float startSpeed { get; set; } = 5f;
		public float startSize { get; set; } = 1f;
		public Color startColor { get; set; } = Color.white;
		public float playbackSpeed { get; set; } = 1f;
		/// <summary>
		/// Always 0 here, and Emit adds nothing, unlike Unity, where this counts the live
		/// particles.
		/// </summary>
		public int particleCount => 0;
		public bool isPlaying => m_Playing && (loop || Time.time < m_End);
		public bool isStopped => !isPlaying;
		public bool IsAlive() => IsAlive(true);
		public bool IsAlive(bool withChildren) => isPlaying;
		public void Play() => Play(true);
		public void Play(bool withChildren) { m_Playing = true; m_End = Time.time + duration; if (withChildren) foreach (ParticleSystem p in GetComponentsInChildren<ParticleSystem>()) if (p != this) p.Play(false); }
		public void Stop() => Stop(true);
		public void Stop(bool withChildren) { m_Playing = false; if (withChildren) foreach (ParticleSystem p in GetComponentsInChildren<ParticleSystem>()) if (p != this) p.Stop(false); }
		public void Pause() { m_Playing = false; }
		public void Clear() { }
		public void Clear(bool withChildren) { }
		public void Emit(int count) { }
		public void Simulate(float t) { }
	}
	#endregion

	#region Android
	public class AndroidJavaObject : IDisposable
	{
		/// <summary>The Java side's stand-ins by class name: a call on an object of that class is handed to it (method, arguments), its answer returned.</summary>
		public static readonly Dictionary<string, Func<string, object[], object>> JavaClasses = new Dictionary<string, Func<string, object[], object>>();
		readonly string m_ClassName;
		public AndroidJavaObject() { }
		public AndroidJavaObject(string className, params object[] args) { m_ClassName = className; }
		object Java(string methodName, object[] args) => m_ClassName != null && JavaClasses.TryGetValue(m_ClassName, out Func<string, object[], object> java) ? java(methodName, args) : null;
		T Answer<T>(object a_Java) => a_Java is T answer ? answer : typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject(m_ClassName) : (typeof(T) == typeof(AndroidJavaClass) ? (T)(object)new AndroidJavaClass("") : default);
		public void Call(string methodName, params object[] args) => Java(methodName, args);
		public T Call<T>(string methodName, params object[] args) => Answer<T>(Java(methodName, args));
		public void CallStatic(string methodName, params object[] args) => Java(methodName, args);
		public T CallStatic<T>(string methodName, params object[] args) => Answer<T>(Java(methodName, args));
		/// <summary>
		/// The field name is ignored: a value type gives default, AndroidJavaObject and
		/// AndroidJavaClass give new objects, and any other reference type gives null, unlike
		/// Unity, which reads the Java field.
		/// </summary>
		public T Get<T>(string fieldName) => Answer<T>(null);
		public T GetStatic<T>(string fieldName) => Answer<T>(null);
		public void Set<T>(string fieldName, T value) { }
		public void SetStatic<T>(string fieldName, T value) { }
		public void Dispose() { }
	}
	public class AndroidJavaClass : AndroidJavaObject { public AndroidJavaClass(string className) : base(className) { } }
	public class AndroidJavaProxy { public AndroidJavaProxy(string javaInterface) { } }
	#endregion
}
