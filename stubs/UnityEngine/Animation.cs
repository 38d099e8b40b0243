// Stand-in for the Unity engine: legacy Animation (a clip "plays" for its length in scaled time) and Animator (kept parameters; a played state runs its clip and fires the clip's events).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Animation keeps one AnimationState per clip name and times it from Time.time since it
	/// started. Animator keeps its parameters by hash, follows the controller's transitions, and in
	/// Advance runs the state's clip and fires the events it passes. In this stub nothing is
	/// sampled or blended.
	/// </summary>
	public enum WrapMode { Default = 0, Once = 1, Clamp = 1, Loop = 2, PingPong = 4, ClampForever = 8 }
	public enum AnimationBlendMode { Blend, Additive }
	public enum QueueMode { CompleteOthers, PlayNow = 2 }
	public enum PlayMode { StopSameLayer, StopAll = 4 }
	public enum AvatarIKGoal { LeftFoot, RightFoot, LeftHand, RightHand }

	public class AnimationClip : Object
	{
		public float length { get; set; }
		public float frameRate { get; set; } = 30f;
		public WrapMode wrapMode { get; set; }
		public bool legacy { get; set; } = true;
		public AnimationEvent[] events { get; set; } = new AnimationEvent[0];
		// the root's motion per second while the clip runs, in the animated object's own space
		public Vector3 averageSpeed { get; set; }
	}

	// An event calls functionName on the components of the animated object when the clip passes its time.
	public class AnimationEvent
	{
		public float time { get; set; }
		public string functionName { get; set; }
		public string stringParameter { get; set; }
		public float floatParameter { get; set; }
		public int intParameter { get; set; }
		public Object objectReferenceParameter { get; set; }

		internal void Fire(GameObject a_Target)
		{
			bool any = false;
			foreach (Component c in a_Target.m_Components.ToArray())
			{
				if (!(c is MonoBehaviour) || c.m_Destroyed) continue;
				System.Reflection.MethodInfo m = Messages.Find(c.GetType(), functionName, -1);
				if (m == null) continue;
				any = true;
				Type pt = m.GetParameters().Length == 1 ? m.GetParameters()[0].ParameterType : null;
				object arg = pt == null ? null : pt == typeof(float) ? floatParameter : pt == typeof(int) ? intParameter : pt == typeof(string) ? stringParameter : pt == typeof(AnimationEvent) ? this : (object)objectReferenceParameter;
				Messages.Invoke(c, m, pt == null ? null : new[] { arg });
			}
			if (!any) Debug.LogError("'" + a_Target.name + "' AnimationEvent '" + functionName + "' has no receiver!");
		}
	}

	public class AnimationState
	{
		internal float m_Start;
		internal bool m_Playing;
		public AnimationClip clip { get; internal set; }
		public string name { get; set; }
		public float length => clip != null ? clip.length : 0f;
		public float speed { get; set; } = 1f;
		public WrapMode wrapMode { get; set; }
		public AnimationBlendMode blendMode { get; set; }
		public float weight { get; set; } = 1f;
		public int layer { get; set; }
		public bool enabled { get => m_Playing; set => m_Playing = value; }
		public float time
		{
			get { float t = m_Playing ? (Time.time - m_Start) * speed : 0f; return wrapMode == WrapMode.Loop || wrapMode == WrapMode.PingPong ? t : Mathf.Min(t, length); }
			set => m_Start = Time.time - (speed != 0f ? value / speed : 0f);
		}
		public float normalizedTime { get => length > 0f ? time / length : 0f; set => time = value * length; }
		internal bool Running => m_Playing && (wrapMode == WrapMode.Loop || wrapMode == WrapMode.PingPong || wrapMode == WrapMode.ClampForever || (speed != 0f && (Time.time - m_Start) * Mathf.Abs(speed) < length));
	}

	public class Animation : Behaviour, IEnumerable
	{
		readonly List<AnimationState> m_States = new List<AnimationState>();
		AnimationClip m_Clip;
		public AnimationClip clip { get => m_Clip; set { m_Clip = value; if (value != null && this[value.name] == null) AddClip(value, value.name); } }
		public bool playAutomatically { get; set; } = true;
		public WrapMode wrapMode { get; set; }
		public bool animatePhysics { get; set; }
		public AnimationState this[string a_name] => m_States.Find(s => s.name == a_name);
		public bool isPlaying => m_States.Exists(s => s.Running);
		public bool IsPlaying(string a_name) { AnimationState s = this[a_name]; return s != null && s.Running; }
		public int GetClipCount() => m_States.Count;
		public AnimationClip GetClip(string a_name) => this[a_name]?.clip;
		public void AddClip(AnimationClip c, string a_name)
		{
			if (c == null) return;
			RemoveClip(a_name);
			m_States.Add(new AnimationState { clip = c, name = a_name, wrapMode = c.wrapMode != WrapMode.Default ? c.wrapMode : wrapMode });
		}
		/// <summary>
		/// This stub ignores the frame range and adds the whole clip, unlike Unity, which builds
		/// the state from just those frames.
		/// </summary>
		public void AddClip(AnimationClip c, string a_name, int firstFrame, int lastFrame) => AddClip(c, a_name);
		public void RemoveClip(string a_name) => m_States.RemoveAll(s => s.name == a_name);
		public void RemoveClip(AnimationClip c) => m_States.RemoveAll(s => s.clip == c);
		public bool Play() => m_Clip != null && Play(m_Clip.name);
		public bool Play(PlayMode mode) => Play();
		public bool Play(string a_name) => Play(a_name, PlayMode.StopSameLayer);
		public bool Play(string a_name, PlayMode mode)
		{
			AnimationState s = this[a_name];
			if (s == null) return false;
			foreach (AnimationState o in m_States) if (o != s && (mode == PlayMode.StopAll || o.layer == s.layer)) o.m_Playing = false;
			s.m_Playing = true;
			s.m_Start = Time.time;
			if (s.speed < 0f) s.time = s.length;
			return true;
		}
		/// <summary>
		/// This stub does no fade: the state plays at once and the others on its layer stop, unlike
		/// Unity, which blends over fadeLength.
		/// </summary>
		public void CrossFade(string a_name) => Play(a_name);
		public void CrossFade(string a_name, float fadeLength) => Play(a_name);
		public void CrossFade(string a_name, float fadeLength, PlayMode mode) => Play(a_name, mode);
		public AnimationState CrossFadeQueued(string a_name) => CrossFadeQueued(a_name, 0.3f, QueueMode.CompleteOthers);
		/// <summary>
		/// This stub plays the state at once instead of queuing it behind the others, and returns
		/// the clip's own state, not a new queued copy as Unity does.
		/// </summary>
		public AnimationState CrossFadeQueued(string a_name, float fadeLength, QueueMode queue) { Play(a_name); return this[a_name]; }
		public AnimationState PlayQueued(string a_name) => CrossFadeQueued(a_name);
		public void Blend(string a_name) => Blend(a_name, 1f, 0.3f);
		public void Blend(string a_name, float targetWeight) => Blend(a_name, targetWeight, 0.3f);
		/// <summary>
		/// The weight is set at once, with no fade over fadeLength, unlike Unity.
		/// </summary>
		public void Blend(string a_name, float targetWeight, float fadeLength) { AnimationState s = this[a_name]; if (s == null) return; s.weight = targetWeight; if (!s.m_Playing) { s.m_Playing = true; s.m_Start = Time.time; } }
		public void Stop() { foreach (AnimationState s in m_States) s.m_Playing = false; }
		public void Stop(string a_name) { AnimationState s = this[a_name]; if (s != null) s.m_Playing = false; }
		public void Rewind() { foreach (AnimationState s in m_States) s.m_Start = Time.time; }
		public void Rewind(string a_name) { AnimationState s = this[a_name]; if (s != null) s.m_Start = Time.time; }
		public void Sample() { }
		internal void CopyStates(Animation src) { foreach (AnimationState s in src.m_States) m_States.Add(new AnimationState { clip = s.clip, name = s.name, speed = s.speed, wrapMode = s.wrapMode, blendMode = s.blendMode, layer = s.layer }); }
		public IEnumerator GetEnumerator() => m_States.ToArray().GetEnumerator();
	}

	public class RuntimeAnimatorController : Object
	{
		public AnimationClip[] animationClips { get; set; } = new AnimationClip[0];
		// a trigger (or a bool once true) that moves the machine into a state, as the controller's transitions do
		public Transition[] transitions { get; set; } = new Transition[0];
		public class Transition
		{
			public string parameter { get; set; }
			public string state { get; set; }
		}
	}
	public class Avatar : Object { }

	public struct AnimatorStateInfo
	{
		internal int m_Hash;
		internal float m_NormalizedTime;
		public float normalizedTime => m_NormalizedTime;
		internal float m_Length;
		public float length => m_Length;
		/// <summary>
		/// This stub gives both hashes the same value, unlike Unity, where the full path hash
		/// includes the layer name.
		/// </summary>
		public int fullPathHash => m_Hash;
		public int shortNameHash => m_Hash;
		public bool IsName(string a_name) => Animator.StringToHash(a_name) == m_Hash;
	}

	public class Animator : Behaviour
	{
		readonly Dictionary<int, object> m_Params = new Dictionary<int, object>();
		int m_State;
		float m_StateStart;
		// The clip of the played state (the controller's clip named as the state) and how far it has run.
		AnimationClip m_Clip;
		float m_ClipTime;
		public static int StringToHash(string a_name)
		{
			uint h = 2166136261;
			foreach (char c in a_name ?? string.Empty) { h ^= c; h *= 16777619; }
			return (int)h;
		}
		public RuntimeAnimatorController runtimeAnimatorController { get; set; }
		public Avatar avatar { get; set; }
		public bool applyRootMotion { get; set; }
		public float speed { get; set; } = 1f;
		public bool isInitialized => true;
		/// <summary>
		/// This stub fixes the count at one, unlike Unity, which reports the controller's layers.
		/// </summary>
		public int layerCount => 1;
		public void SetBool(string a_name, bool v) => SetBool(StringToHash(a_name), v);
		public void SetBool(int id, bool v) { m_Params[id] = v; if (v) Follow(id); }

		bool Follow(int a_Parameter)
		{
			if (runtimeAnimatorController == null) return false;
			foreach (RuntimeAnimatorController.Transition t in runtimeAnimatorController.transitions)
				if (t != null && StringToHash(t.parameter) == a_Parameter) { Play(StringToHash(t.state)); return true; }
			return false;
		}
		public bool GetBool(string a_name) => GetBool(StringToHash(a_name));
		public bool GetBool(int id) => m_Params.TryGetValue(id, out object v) && v is bool b && b;
		public void SetFloat(string a_name, float v) => m_Params[StringToHash(a_name)] = v;
		public void SetFloat(int id, float v) => m_Params[id] = v;
		public void SetFloat(string a_name, float v, float dampTime, float deltaTime) => SetFloat(a_name, v);
		public float GetFloat(string a_name) => GetFloat(StringToHash(a_name));
		public float GetFloat(int id) => m_Params.TryGetValue(id, out object v) && v is float f ? f : 0f;
		public void SetInteger(string a_name, int v) => m_Params[StringToHash(a_name)] = v;
		public void SetInteger(int id, int v) => m_Params[id] = v;
		public int GetInteger(string a_name) => GetInteger(StringToHash(a_name));
		public int GetInteger(int id) => m_Params.TryGetValue(id, out object v) && v is int i ? i : 0;
		public void SetTrigger(string a_name) => SetTrigger(StringToHash(a_name));
		public void SetTrigger(int id) { m_Params[id] = true; if (Follow(id)) m_Params.Remove(id); }
		public void ResetTrigger(string a_name) => m_Params.Remove(StringToHash(a_name));
		public void ResetTrigger(int id) => m_Params.Remove(id);
		public void Play(string stateName) => Play(StringToHash(stateName));
		public void Play(int stateHash) => Play(stateHash, 0, 0f);
		public void Play(string stateName, int layer) => Play(stateName);
		public void Play(int stateHash, int layer) => Play(stateHash);
		/// <summary>
		/// This stub drops the layer and normalizedTime and starts the state from zero, unlike
		/// Unity.
		/// </summary>
		public void Play(string stateName, int layer, float normalizedTime) => Play(stateName);
		public void Play(int stateHash, int layer, float normalizedTime)
		{
			m_State = stateHash;
			m_StateStart = Time.time;
			m_Clip = null;
			if (runtimeAnimatorController != null)
				foreach (AnimationClip c in runtimeAnimatorController.animationClips)
					if (c != null && (StringToHash(c.name) == stateHash || StringToHash("Base Layer." + c.name) == stateHash)) { m_Clip = c; break; }
			m_ClipTime = m_Clip != null ? normalizedTime * m_Clip.length : 0f;
			m_Fired = m_ClipTime;
		}
		float m_Fired = -1f;

		// Unity's animation step, between Update and LateUpdate: the clip runs on and the events it passes fire.
		internal void Advance(float a_DeltaTime)
		{
			if (m_Clip == null || !enabled || !gameObject.activeInHierarchy) return;
			AnimationClip clip = m_Clip;
			float from = m_ClipTime;
			bool start = from == m_Fired;
			m_ClipTime += a_DeltaTime * speed;
			m_Fired = -1f;
			if (applyRootMotion && from < clip.length) transform.position += transform.rotation * clip.averageSpeed * (Math.Min(m_ClipTime, clip.length) - from);
			bool loop = clip.wrapMode == WrapMode.Loop;
			foreach (AnimationEvent e in clip.events)
				if (e.time <= (loop ? Math.Min(m_ClipTime, clip.length) : m_ClipTime) && (e.time > from || (e.time == from && start)))
				{
					e.Fire(gameObject);
					// an event that plays another state ends this clip's run
					if (m_Clip != clip || m_ClipTime < from) return;
				}
			if (loop && clip.length > 0f && m_ClipTime >= clip.length) { m_ClipTime -= clip.length; m_Fired = m_ClipTime; }
		}
		/// <summary>
		/// This stub does no crossfade: the state plays at once, and IsInTransition returns false,
		/// unlike Unity.
		/// </summary>
		public void CrossFade(string stateName, float duration) => Play(stateName);
		public void CrossFade(int stateHash, float duration) => Play(stateHash);
		public void CrossFadeInFixedTime(string stateName, float duration) => Play(stateName);
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer) => new AnimatorStateInfo { m_Hash = m_State, m_NormalizedTime = m_Clip != null && m_Clip.length > 0f ? m_ClipTime / m_Clip.length : (Time.time - m_StateStart) * speed, m_Length = m_Clip != null ? m_Clip.length : 0f };
		public bool IsInTransition(int layer) => false;
		public void Rebind() { m_Params.Clear(); }
		/// <summary>
		/// This stub leaves Update empty, unlike Unity, which evaluates the animator by deltaTime.
		/// </summary>
		public void Update(float deltaTime) { }
		public void SetIKPosition(AvatarIKGoal goal, Vector3 goalPosition) => m_Params[-1000 - (int)goal] = goalPosition;
		public void SetIKPositionWeight(AvatarIKGoal goal, float value) => m_Params[-2000 - (int)goal] = value;
		public void SetIKRotation(AvatarIKGoal goal, Quaternion goalRotation) { }
		public void SetIKRotationWeight(AvatarIKGoal goal, float value) { }
		public void SetLookAtPosition(Vector3 lookAtPosition) => m_Params[-3000] = lookAtPosition;
		public void SetLookAtWeight(float weight) { }
		public void SetLookAtWeight(float weight, float bodyWeight) { }
		public void SetLookAtWeight(float weight, float bodyWeight, float headWeight) { }
		public void SetLookAtWeight(float weight, float bodyWeight, float headWeight, float eyesWeight) { }
		public void SetLookAtWeight(float weight, float bodyWeight, float headWeight, float eyesWeight, float clampWeight) { }
	}
}
