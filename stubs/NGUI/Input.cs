// Stand-in for the NGUI widget library: the UI camera's touch state and the controls that answer NGUI's input messages.
using System.Collections.Generic;
using UnityEngine;

public class UICamera : MonoBehaviour
{
	public class MouseOrTouch
	{
		public Vector2 pos;
		public Vector2 delta;
		public GameObject dragged;
	}

	public static MouseOrTouch currentTouch = new MouseOrTouch();
	public static RaycastHit lastHit;
	public static GameObject hoveredObject { get; set; }

	public bool allowMultiTouch = true;

	// Delivers one of NGUI's input messages (OnPress, OnClick, OnDrag, ...) to a game object, as the UI camera does.
	public static void Notify(GameObject a_Go, string a_FuncName, object a_Obj)
	{
		if (a_Go == null || !a_Go.activeInHierarchy) return;
		if (a_Obj == null) a_Go.SendMessage(a_FuncName, SendMessageOptions.DontRequireReceiver);
		else a_Go.SendMessage(a_FuncName, a_Obj, SendMessageOptions.DontRequireReceiver);
	}
}

public class UIButtonColor : MonoBehaviour
{
	public enum State { Normal, Hover, Pressed, Disabled }

	public GameObject tweenTarget;
	public Color hover = new Color(225f / 255f, 200f / 255f, 150f / 255f, 1f);
	public Color pressed = new Color(183f / 255f, 163f / 255f, 123f / 255f, 1f);
	public Color disabledColor = Color.grey;

	protected State mState = State.Normal;
	Color m_DefaultColor;
	bool m_InitDone;

	public Color defaultColor
	{
		get { Init(); return m_DefaultColor; }
		set { Init(); m_DefaultColor = value; }
	}

	public virtual bool isEnabled { get { return enabled; } set { enabled = value; } }

	void Init()
	{
		if (m_InitDone) return;
		m_InitDone = true;
		if (tweenTarget == null) tweenTarget = gameObject;
		UIWidget widget = tweenTarget.GetComponent<UIWidget>();
		m_DefaultColor = widget != null ? widget.color : Color.white;
	}

	/// <summary>
	/// This stub has no OnHover handler, so the hover colour is never shown by pointer input,
	/// unlike NGUI's UIButtonColor, which switches to Hover and back as the pointer enters and
	/// leaves.
	/// </summary>
	protected virtual void OnPress(bool isPressed)
	{
		if (isEnabled) SetState(isPressed ? State.Pressed : State.Normal, false);
	}

	protected virtual void OnDragOver()
	{
		if (isEnabled) SetState(State.Pressed, false);
	}

	protected virtual void OnDragOut()
	{
		if (isEnabled) SetState(State.Normal, false);
	}

	/// <summary>
	/// a_Instant is ignored and the colour is set at once, unlike NGUI, which tweens the widget to
	/// the new colour over its duration unless the change is instant.
	/// </summary>
	public virtual void SetState(State a_State, bool a_Instant)
	{
		Init();
		mState = a_State;
		UIWidget widget = tweenTarget != null ? tweenTarget.GetComponent<UIWidget>() : null;
		if (widget == null) return;
		switch (a_State)
		{
			case State.Hover: widget.color = hover; break;
			case State.Pressed: widget.color = pressed; break;
			case State.Disabled: widget.color = disabledColor; break;
			default: widget.color = m_DefaultColor; break;
		}
	}
}

public class UIButton : UIButtonColor
{
	public static UIButton current;

	public List<EventDelegate> onClick = new List<EventDelegate>();
	[SerializeField] string mNormalSprite;

	public override bool isEnabled
	{
		get
		{
			if (!enabled) return false;
			Collider col = GetComponent<Collider>();
			return col == null || col.enabled;
		}
		set
		{
			if (isEnabled == value) return;
			Collider col = GetComponent<Collider>();
			if (col != null) col.enabled = value;
			else enabled = value;
			SetState(value ? State.Normal : State.Disabled, false);
		}
	}

	public string normalSprite
	{
		get { return mNormalSprite; }
		set
		{
			mNormalSprite = value;
			if (mState == State.Normal) SetSprite(value);
		}
	}

	// Sets the normal colour and shows it at once when the button is in its normal state.
	public Color SetDefaultColorImmediately
	{
		set
		{
			defaultColor = value;
			if (mState == State.Normal) SetState(State.Normal, true);
		}
	}

	public override void SetState(State a_State, bool a_Instant)
	{
		base.SetState(a_State, a_Instant);
		if (a_State == State.Normal && !string.IsNullOrEmpty(mNormalSprite)) SetSprite(mNormalSprite);
	}

	void SetSprite(string a_Name)
	{
		GameObject target = tweenTarget != null ? tweenTarget : gameObject;
		UISprite sprite = target.GetComponent<UISprite>();
		if (sprite != null) sprite.spriteName = a_Name;
	}

	protected virtual void OnClick()
	{
		if (current != null || !isEnabled) return;
		current = this;
		EventDelegate.Execute(onClick);
		current = null;
	}
}

public class UIButtonMessage : MonoBehaviour
{
	public enum Trigger { OnClick, OnPress, OnRelease }

	public GameObject target;
	public string functionName;
	public Trigger trigger = Trigger.OnClick;
	public bool includeChildren;

	protected void OnPress(bool isPressed)
	{
		if (enabled && ((isPressed && trigger == Trigger.OnPress) || (!isPressed && trigger == Trigger.OnRelease))) Send();
	}

	protected void OnClick()
	{
		if (enabled && trigger == Trigger.OnClick) Send();
	}

	public virtual void Send()
	{
		if (string.IsNullOrEmpty(functionName)) return;
		if (target == null) target = gameObject;
		if (includeChildren)
		{
			foreach (Transform t in target.GetComponentsInChildren<Transform>())
				t.gameObject.SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
		}
		else target.SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
	}
}

public class UIToggle : MonoBehaviour
{
	public static UIToggle current;

	public bool startsActive;
	/// <summary>
	/// optionCanBeNone is stored but never read here, and this stub has no toggle groups; in NGUI
	/// it keeps the last active toggle of a group from being switched off.
	/// </summary>
	public bool optionCanBeNone;
	public List<EventDelegate> onChange = new List<EventDelegate>();

	bool m_Started;
	bool m_IsActive;

	public bool value
	{
		get { return m_Started ? m_IsActive : startsActive; }
		set { if (!m_Started) startsActive = value; else Set(value); }
	}

	// Like NGUI, the starting state is announced to the onChange listeners once.
	protected void Start()
	{
		if (m_Started) return;
		m_Started = true;
		m_IsActive = !startsActive;
		Set(startsActive);
	}

	protected void OnClick()
	{
		if (enabled) value = !value;
	}

	void Set(bool a_State)
	{
		if (m_IsActive == a_State) return;
		m_IsActive = a_State;
		UIToggle before = current;
		current = this;
		EventDelegate.Execute(onChange);
		current = before;
	}
}

public class UIEventTrigger : MonoBehaviour
{
	public static UIEventTrigger current;

	public List<EventDelegate> onPress = new List<EventDelegate>();
	public List<EventDelegate> onRelease = new List<EventDelegate>();
	public List<EventDelegate> onClick = new List<EventDelegate>();

	protected void OnPress(bool isPressed) { Fire(isPressed ? onPress : onRelease); }

	protected void OnClick() { Fire(onClick); }

	void Fire(List<EventDelegate> a_List)
	{
		if (current != null || !enabled) return;
		current = this;
		EventDelegate.Execute(a_List);
		current = null;
	}
}

public class UIInput : MonoBehaviour
{
	public static UIInput current;

	public UILabel label;
	public List<EventDelegate> onSubmit = new List<EventDelegate>();
	public List<EventDelegate> onChange = new List<EventDelegate>();
	[SerializeField] protected string mValue = "";

	public string value
	{
		get { return mValue; }
		set
		{
			value = value ?? "";
			if (mValue == value) return;
			mValue = value;
			if (label != null) label.text = value;
			Fire(onChange);
		}
	}

	public void Submit() { Fire(onSubmit); }

	void Fire(List<EventDelegate> a_List)
	{
		UIInput before = current;
		current = this;
		EventDelegate.Execute(a_List);
		current = before;
	}
}

public class UIPopupList : MonoBehaviour
{
	public static UIPopupList current;

	public List<string> items = new List<string>();
	public List<EventDelegate> onChange = new List<EventDelegate>();
	[SerializeField] string mSelectedItem;

	public string value
	{
		get { return mSelectedItem; }
		set
		{
			if (mSelectedItem == value) return;
			mSelectedItem = value;
			UIPopupList before = current;
			current = this;
			EventDelegate.Execute(onChange);
			current = before;
		}
	}
}

public class UIProgressBar : MonoBehaviour
{
	public static UIProgressBar current;

	public List<EventDelegate> onChange = new List<EventDelegate>();
	[SerializeField] protected float mValue = 1f;

	public float value
	{
		get { return mValue; }
		set
		{
			float v = Mathf.Clamp01(value);
			if (mValue == v) return;
			// Only the stored number and the listeners change here, unlike NGUI, whose bar also
			// updates its foreground and thumb widgets to show the new value.
			mValue = v;
			UIProgressBar before = current;
			current = this;
			EventDelegate.Execute(onChange);
			current = before;
		}
	}
}

public class UISlider : UIProgressBar
{
}

public class UIScrollBar : UISlider
{
}

public class UIDragScrollView : MonoBehaviour
{
	public UIScrollView scrollView;

	UIScrollView Find()
	{
		if (scrollView == null) scrollView = NGUITools.FindInParents<UIScrollView>(gameObject);
		return scrollView;
	}

	protected void OnPress(bool isPressed)
	{
		if (enabled && Find() != null) scrollView.Press(isPressed);
	}

	protected void OnDrag(Vector2 delta)
	{
		if (enabled && Find() != null) scrollView.Drag(delta);
	}
}

public class UIDragDropItem : MonoBehaviour
{
	Transform m_Parent;

	protected void OnDragStart()
	{
		if (!enabled) return;
		UICamera.currentTouch.dragged = gameObject;
		OnDragDropStart();
	}

	protected void OnDrag(Vector2 delta)
	{
		if (enabled && UICamera.currentTouch.dragged == gameObject) transform.localPosition += new Vector3(delta.x, delta.y, 0f);
	}

	protected void OnDragEnd()
	{
		if (!enabled || UICamera.currentTouch.dragged != gameObject) return;
		OnDragDropRelease(UICamera.hoveredObject);
		UICamera.currentTouch.dragged = null;
	}

	// The item leaves its scroll view while it is dragged.
	protected virtual void OnDragDropStart()
	{
		m_Parent = transform.parent;
		UIDragScrollView drag = GetComponent<UIDragScrollView>();
		if (drag != null) drag.enabled = false;
	}

	// With no drop container in this build, the item goes back to where it came from and its grid lays out again.
	protected virtual void OnDragDropRelease(GameObject surface)
	{
		UIDragScrollView drag = GetComponent<UIDragScrollView>();
		if (drag != null) drag.enabled = true;
		if (m_Parent != null && transform.parent != m_Parent) transform.SetParent(m_Parent, false);
		UIGrid grid = transform.parent != null ? transform.parent.GetComponent<UIGrid>() : null;
		if (grid != null) grid.Reposition();
	}
}
