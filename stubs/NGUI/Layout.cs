// Stand-in for the NGUI widget library: grids, scroll views, centring on a child, wrap content and BetterList.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class BetterList<T> : IEnumerable<T>
{
	public T[] buffer;
	public int size;

	public T this[int i] { get { return buffer[i]; } set { buffer[i] = value; } }

	public void Add(T a_Item)
	{
		if (buffer == null) buffer = new T[8];
		else if (size == buffer.Length) System.Array.Resize(ref buffer, size * 2);
		buffer[size++] = a_Item;
	}

	public void Clear() { size = 0; }

	public IEnumerator<T> GetEnumerator()
	{
		for (int i = 0; i < size; i++) yield return buffer[i];
	}

	IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
}

public class UIGrid : MonoBehaviour
{
	public enum Arrangement { Horizontal, Vertical }

	public Arrangement arrangement = Arrangement.Horizontal;
	public int maxPerLine;
	public float cellWidth = 200f;
	public float cellHeight = 200f;
	public bool hideInactive;

	bool m_Reposition;

	public bool repositionNow { set { if (value) { m_Reposition = true; enabled = true; } } }

	protected void Start()
	{
		Reposition();
		enabled = false;
	}

	protected void Update()
	{
		if (m_Reposition) Reposition();
		enabled = false;
	}

	public BetterList<Transform> GetChildList()
	{
		BetterList<Transform> list = new BetterList<Transform>();
		Transform t = transform;
		for (int i = 0; i < t.childCount; i++)
		{
			Transform child = t.GetChild(i);
			if (!hideInactive || child.gameObject.activeSelf) list.Add(child);
		}
		return list;
	}

	public Transform GetChild(int a_Index)
	{
		BetterList<Transform> list = GetChildList();
		return a_Index < list.size ? list[a_Index] : null;
	}

	// Lays the children out in cells from the top left, row by row (or column by column), maxPerLine to a line.
	public void Reposition()
	{
		m_Reposition = false;
		int x = 0, y = 0;
		foreach (Transform t in GetChildList())
		{
			float z = t.localPosition.z;
			t.localPosition = arrangement == Arrangement.Horizontal ? new Vector3(cellWidth * x, -cellHeight * y, z) : new Vector3(cellWidth * y, -cellHeight * x, z);
			if (++x >= maxPerLine && maxPerLine > 0) { x = 0; ++y; }
		}
	}
}

public class UIScrollView : MonoBehaviour
{
	public enum Movement { Horizontal, Vertical, Unrestricted, Custom }
	public delegate void OnDragNotification();

	public Movement movement = Movement.Horizontal;
	public OnDragNotification onDragFinished;

	bool m_HasStart, m_Dragged;
	Vector3 m_StartPosition;
	Vector2 m_StartOffset;

	public UIPanel panel { get { return GetComponent<UIPanel>(); } }

	// Scrolling moves the view and shifts its panel's clip offset the other way, so the window stays put over the content.
	public void MoveRelative(Vector3 a_Relative)
	{
		if (!m_HasStart) { m_HasStart = true; m_StartPosition = transform.localPosition; m_StartOffset = panel != null ? panel.clipOffset : Vector2.zero; }
		transform.localPosition += a_Relative;
		UIPanel p = panel;
		if (p != null) p.clipOffset -= new Vector2(a_Relative.x, a_Relative.y);
	}

	public void ResetPosition()
	{
		if (!m_HasStart) return;
		transform.localPosition = m_StartPosition;
		if (panel != null) panel.clipOffset = m_StartOffset;
	}

	// Drag amount 0 is the content's starting place; the content's far end is not known here.
	public void SetDragAmount(float a_X, float a_Y, bool a_UpdateScrollbars)
	{
		if (a_X == 0f && a_Y == 0f) ResetPosition();
	}

	internal void Press(bool a_Pressed)
	{
		if (a_Pressed || !m_Dragged) return;
		m_Dragged = false;
		UICenterOnChild center = GetComponentInChildren<UICenterOnChild>();
		if (center != null && center.enabled) center.Recenter();
		if (onDragFinished != null) onDragFinished();
	}

	/// <summary>
	/// The delta is applied one to one as local units, with no momentum and no spring back inside
	/// the content's bounds as NGUI's scroll view has.
	/// </summary>
	internal void Drag(Vector2 a_Delta)
	{
		if (movement == Movement.Horizontal) a_Delta.y = 0f;
		else if (movement == Movement.Vertical) a_Delta.x = 0f;
		m_Dragged = true;
		MoveRelative(new Vector3(a_Delta.x, a_Delta.y, 0f));
	}
}

public class UICenterOnChild : MonoBehaviour
{
	public delegate void OnCenterCallback(GameObject centeredObject);

	public OnCenterCallback onCenter;
	GameObject m_Centered;

	public GameObject centeredObject { get { return m_Centered; } }

	protected void OnEnable() { Recenter(); }

	// Centres on the active child nearest to the middle of the scroll view's window.
	public void Recenter()
	{
		UIPanel panel = NGUITools.FindInParents<UIPanel>(gameObject);
		if (panel == null) return;
		Transform best = null;
		float bestDistance = float.MaxValue;
		Vector3 middle = new Vector3(panel.clipOffset.x, panel.clipOffset.y, 0f);
		for (int i = 0; i < transform.childCount; i++)
		{
			Transform child = transform.GetChild(i);
			if (!child.gameObject.activeInHierarchy) continue;
			Vector3 p = NGUIMath.PositionIn(child, panel.transform);
			float distance = (new Vector3(p.x, p.y, 0f) - middle).sqrMagnitude;
			if (distance < bestDistance) { bestDistance = distance; best = child; }
		}
		if (best != null) CenterOn(best, panel);
		else m_Centered = null;
	}

	public void CenterOn(Transform a_Target)
	{
		UIPanel panel = NGUITools.FindInParents<UIPanel>(gameObject);
		if (panel != null && a_Target != null) CenterOn(a_Target, panel);
	}

	/// <summary>
	/// The view jumps to the target at once, unlike NGUI, which springs the panel there over
	/// several frames and reports onCenter when the spring starts.
	/// </summary>
	void CenterOn(Transform a_Target, UIPanel a_Panel)
	{
		Vector3 p = NGUIMath.PositionIn(a_Target, a_Panel.transform);
		Vector3 offset = new Vector3(p.x - a_Panel.clipOffset.x, p.y - a_Panel.clipOffset.y, 0f);
		UIScrollView view = a_Panel.GetComponent<UIScrollView>();
		if (view != null)
		{
			if (view.movement == UIScrollView.Movement.Horizontal) offset.y = 0f;
			else if (view.movement == UIScrollView.Movement.Vertical) offset.x = 0f;
			view.MoveRelative(-offset);
		}
		else
		{
			a_Panel.transform.localPosition -= offset;
			a_Panel.clipOffset += new Vector2(offset.x, offset.y);
		}
		m_Centered = a_Target.gameObject;
		if (onCenter != null) onCenter(m_Centered);
	}
}

public class UICenterOnClick : MonoBehaviour
{
	public void OnClick()
	{
		UICenterOnChild center = NGUITools.FindInParents<UICenterOnChild>(gameObject);
		if (center != null && center.enabled) center.CenterOn(transform);
	}
}

/// <summary>
/// Children never wrap around as the view scrolls, and there is no item initialisation callback,
/// unlike NGUI's UIWrapContent, which moves items from one end to the other and calls
/// onInitializeItem.
/// </summary>
public class UIWrapContent : MonoBehaviour
{
	public int itemSize = 100;

	// Orders the children by where they sit along the scroll direction and places them itemSize apart.
	public void SortBasedOnScrollMovement()
	{
		UIPanel panel = NGUITools.FindInParents<UIPanel>(gameObject);
		UIScrollView view = panel != null ? panel.GetComponent<UIScrollView>() : null;
		bool horizontal = view == null || view.movement == UIScrollView.Movement.Horizontal;
		List<Transform> children = new List<Transform>();
		for (int i = 0; i < transform.childCount; i++) children.Add(transform.GetChild(i));
		children = horizontal ? children.OrderBy(t => t.localPosition.x).ToList() : children.OrderBy(t => -t.localPosition.y).ToList();
		for (int i = 0; i < children.Count; i++)
		{
			Transform t = children[i];
			t.localPosition = horizontal ? new Vector3(i * itemSize, 0f, 0f) : new Vector3(0f, -i * itemSize, 0f);
		}
	}
}
