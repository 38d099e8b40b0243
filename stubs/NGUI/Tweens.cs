// Stand-in for the NGUI widget library: UITweener and the position, scale, alpha, colour and volume tweens.
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public enum Method { Linear, EaseIn, EaseOut, EaseInOut, BounceIn, BounceOut }
	public enum Style { Once, Loop, PingPong }

	public static UITweener current;

	public Method method = Method.Linear;
	public Style style = Style.Once;
	public bool ignoreTimeScale = true;
	public float delay;
	public float duration = 1f;
	public List<EventDelegate> onFinished = new List<EventDelegate>();

	bool m_Started;
	float m_StartTime;
	float m_Elapsed;
	float m_AmountPerDelta = 1000f;
	float m_Factor;
	List<EventDelegate> m_Temp;

	float amountPerDelta
	{
		get
		{
			float amount = duration > 0f ? 1f / duration : 1000f;
			if (Mathf.Abs(m_AmountPerDelta) != amount) m_AmountPerDelta = m_AmountPerDelta < 0f ? -amount : amount;
			return m_AmountPerDelta;
		}
	}

	public float tweenFactor { get { return m_Factor; } set { m_Factor = Mathf.Clamp01(value); } }

	protected void Update()
	{
		float delta = ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
		m_Elapsed += delta;
		if (!m_Started) { m_Started = true; m_StartTime = m_Elapsed + delay; }
		if (m_Elapsed < m_StartTime) return;

		m_Factor += amountPerDelta * delta;
		if (style == Style.Loop)
		{
			if (m_Factor > 1f) m_Factor -= Mathf.Floor(m_Factor);
		}
		else if (style == Style.PingPong)
		{
			if (m_Factor > 1f) { m_Factor = 1f - (m_Factor - Mathf.Floor(m_Factor)); m_AmountPerDelta = -m_AmountPerDelta; }
			else if (m_Factor < 0f) { m_Factor = -m_Factor; m_Factor -= Mathf.Floor(m_Factor); m_AmountPerDelta = -m_AmountPerDelta; }
		}

		if (style == Style.Once && (duration == 0f || m_Factor > 1f || m_Factor < 0f))
		{
			m_Factor = Mathf.Clamp01(m_Factor);
			Sample(m_Factor, true);
			enabled = false;
			if (current == this) return;
			UITweener before = current;
			current = this;
			// Listeners may restart this tween and add new listeners while the old ones run.
			m_Temp = onFinished;
			onFinished = new List<EventDelegate>();
			EventDelegate.Execute(m_Temp);
			foreach (EventDelegate del in m_Temp) if (!del.oneShot) EventDelegate.Add(onFinished, del, false);
			m_Temp = null;
			current = before;
		}
		else Sample(m_Factor, false);
	}

	public void RemoveOnFinished(EventDelegate a_Del)
	{
		EventDelegate.Remove(onFinished, a_Del);
		EventDelegate.Remove(m_Temp, a_Del);
	}

	/// <summary>
	/// The eased value goes straight to OnUpdate in this stub, while NGUI's Sample also passes it
	/// through the tweener's animation curve.
	/// </summary>
	public void Sample(float a_Factor, bool a_IsFinished)
	{
		float val = Mathf.Clamp01(a_Factor);
		const float halfPi = Mathf.PI * 0.5f;
		switch (method)
		{
			case Method.EaseIn: val = 1f - Mathf.Sin(halfPi * (1f - val)); break;
			case Method.EaseOut: val = Mathf.Sin(halfPi * val); break;
			case Method.EaseInOut: val = val - Mathf.Sin(val * 2f * Mathf.PI) / (2f * Mathf.PI); break;
			case Method.BounceIn: val = 1f - Bounce(1f - val); break;
			case Method.BounceOut: val = Bounce(val); break;
		}
		OnUpdate(val, a_IsFinished);
	}

	static float Bounce(float a_Val)
	{
		if (a_Val < 1f / 2.75f) return 7.5625f * a_Val * a_Val;
		if (a_Val < 2f / 2.75f) { a_Val -= 1.5f / 2.75f; return 7.5625f * a_Val * a_Val + 0.75f; }
		if (a_Val < 2.5f / 2.75f) { a_Val -= 2.25f / 2.75f; return 7.5625f * a_Val * a_Val + 0.9375f; }
		a_Val -= 2.625f / 2.75f;
		return 7.5625f * a_Val * a_Val + 0.984375f;
	}

	public void Play() { Play(true); }
	public void PlayForward() { Play(true); }
	public void PlayReverse() { Play(false); }

	public void Play(bool a_Forward)
	{
		m_AmountPerDelta = Mathf.Abs(amountPerDelta);
		if (!a_Forward) m_AmountPerDelta = -m_AmountPerDelta;
		if (!enabled) { enabled = true; m_Started = false; }
		Update();
	}

	public void ResetToBeginning()
	{
		m_Started = false;
		m_Factor = amountPerDelta < 0f ? 1f : 0f;
		Sample(m_Factor, false);
	}

	protected abstract void OnUpdate(float a_Factor, bool a_IsFinished);

	/// <summary>
	/// Listeners already in onFinished, and the earlier delay and method, stay in place in this
	/// stub, while NGUI's Begin clears onFinished and resets the animation curve.
	/// </summary>
	protected static T Begin<T>(GameObject a_Go, float a_Duration) where T : UITweener
	{
		T comp = a_Go.GetComponent<T>();
		if (comp == null) comp = a_Go.AddComponent<T>();
		comp.m_Started = false;
		comp.duration = a_Duration;
		comp.m_Factor = 0f;
		comp.m_AmountPerDelta = Mathf.Abs(comp.amountPerDelta);
		comp.style = Style.Once;
		comp.enabled = true;
		return comp;
	}
}

public class TweenPosition : UITweener
{
	public Vector3 from;
	public Vector3 to;
	public bool worldSpace;

	public Vector3 value
	{
		get { return worldSpace ? transform.position : transform.localPosition; }
		set { if (worldSpace) transform.position = value; else transform.localPosition = value; }
	}

	protected override void OnUpdate(float a_Factor, bool a_IsFinished) { value = from * (1f - a_Factor) + to * a_Factor; }

	public static TweenPosition Begin(GameObject a_Go, float a_Duration, Vector3 a_Pos)
	{
		TweenPosition comp = Begin<TweenPosition>(a_Go, a_Duration);
		comp.from = comp.value;
		comp.to = a_Pos;
		if (a_Duration <= 0f) { comp.Sample(1f, true); comp.enabled = false; }
		return comp;
	}
}

public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one;
	public Vector3 to = Vector3.one;

	public Vector3 value { get { return transform.localScale; } set { transform.localScale = value; } }

	protected override void OnUpdate(float a_Factor, bool a_IsFinished) { value = from * (1f - a_Factor) + to * a_Factor; }

	public static TweenScale Begin(GameObject a_Go, float a_Duration, Vector3 a_Scale)
	{
		TweenScale comp = Begin<TweenScale>(a_Go, a_Duration);
		comp.from = comp.value;
		comp.to = a_Scale;
		if (a_Duration <= 0f) { comp.Sample(1f, true); comp.enabled = false; }
		return comp;
	}
}

public class TweenAlpha : UITweener
{
	public float from = 1f;
	public float to = 1f;
	float m_Alpha = 1f;

	public float value
	{
		get { UIRect rect = GetComponentInChildren<UIRect>(true); return rect != null ? rect.alpha : m_Alpha; }
		set { UIRect rect = GetComponentInChildren<UIRect>(true); if (rect != null) rect.alpha = value; m_Alpha = value; }
	}

	protected override void OnUpdate(float a_Factor, bool a_IsFinished) { value = Mathf.Lerp(from, to, a_Factor); }

	public static TweenAlpha Begin(GameObject a_Go, float a_Duration, float a_Alpha)
	{
		TweenAlpha comp = Begin<TweenAlpha>(a_Go, a_Duration);
		comp.from = comp.value;
		comp.to = a_Alpha;
		if (a_Duration <= 0f) { comp.Sample(1f, true); comp.enabled = false; }
		return comp;
	}
}

public class TweenColor : UITweener
{
	public Color from = Color.white;
	public Color to = Color.white;

	public Color value
	{
		// Only a UIWidget found among the children is tinted here, while NGUI's TweenColor can
		// also drive a material, a SpriteRenderer or a Light.
		get { UIWidget w = GetComponentInChildren<UIWidget>(true); return w != null ? w.color : Color.white; }
		set { UIWidget w = GetComponentInChildren<UIWidget>(true); if (w != null) w.color = value; }
	}

	protected override void OnUpdate(float a_Factor, bool a_IsFinished) { value = Color.Lerp(from, to, a_Factor); }
}

public class TweenVolume : UITweener
{
	public float from = 1f;
	public float to = 1f;

	public float value
	{
		get { AudioSource source = GetComponent<AudioSource>(); return source != null ? source.volume : 1f; }
		set { AudioSource source = GetComponent<AudioSource>(); if (source != null) source.volume = value; }
	}

	/// <summary>
	/// Only the volume is set here, while NGUI's TweenVolume also disables the AudioSource while
	/// its volume is near zero.
	/// </summary>
	protected override void OnUpdate(float a_Factor, bool a_IsFinished) { value = from * (1f - a_Factor) + to * a_Factor; }
}
