// Stand-in for the NGUI widget library: NGUITools (activation, children, layers, depth) and NGUIMath.
using UnityEngine;

public static class NGUITools
{
	public static GameObject AddChild(GameObject a_Parent, GameObject a_Prefab)
	{
		GameObject go = Object.Instantiate(a_Prefab);
		if (a_Parent != null)
		{
			Transform t = go.transform;
			t.SetParent(a_Parent.transform, false);
			t.localPosition = Vector3.zero;
			t.localRotation = Quaternion.identity;
			t.localScale = Vector3.one;
			go.layer = a_Parent.layer;
		}
		return go;
	}

	public static int AdjustDepth(GameObject a_Go, int a_Adjustment)
	{
		if (a_Go == null) return 0;
		int count = 0;
		foreach (UIPanel panel in a_Go.GetComponentsInChildren<UIPanel>(true)) { panel.depth += a_Adjustment; count++; }
		if (count > 0) return 1;
		foreach (UIWidget widget in a_Go.GetComponentsInChildren<UIWidget>(true)) { widget.depth += a_Adjustment; count++; }
		return count > 0 ? 2 : 0;
	}

	// Unparents a game object before destroying it, so a grid repositioned in the same frame no longer counts it.
	public static void Destroy(Object a_Obj)
	{
		if (a_Obj is Transform t) a_Obj = t.gameObject;
		if (a_Obj is GameObject go) go.transform.SetParent(null);
		if (a_Obj != null) Object.Destroy(a_Obj);
	}

	public static void DestroyImmediate(Object a_Obj)
	{
		if (a_Obj != null) Object.DestroyImmediate(a_Obj);
	}

	public static Camera FindCameraForLayer(int a_Layer)
	{
		int mask = 1 << a_Layer;
		Camera cam = Camera.main;
		if (cam != null && (cam.cullingMask & mask) != 0) return cam;
		foreach (Camera c in Object.FindObjectsOfType<Camera>()) if ((c.cullingMask & mask) != 0) return c;
		return null;
	}

	public static T FindInParents<T>(GameObject a_Go) where T : Component
	{
		if (a_Go == null) return null;
		for (Transform t = a_Go.transform; t != null; t = t.parent)
		{
			T comp = t.GetComponent<T>();
			if (comp != null) return comp;
		}
		return null;
	}

	public static bool GetActive(GameObject a_Go) { return a_Go != null && a_Go.activeInHierarchy; }

	// Like NGUI: activating an object whose children are all inactive activates those children too.
	public static void SetActive(GameObject a_Go, bool a_State)
	{
		if (a_Go == null) return;
		if (a_State) Activate(a_Go.transform);
		else SetActiveSelf(a_Go, false);
	}

	static void Activate(Transform a_T)
	{
		SetActiveSelf(a_T.gameObject, true);
		for (int i = 0; i < a_T.childCount; i++) if (a_T.GetChild(i).gameObject.activeSelf) return;
		for (int i = 0; i < a_T.childCount; i++) Activate(a_T.GetChild(i));
	}

	public static void SetActiveChildren(GameObject a_Go, bool a_State)
	{
		if (a_Go == null) return;
		Transform t = a_Go.transform;
		for (int i = 0; i < t.childCount; i++) SetActive(t.GetChild(i).gameObject, a_State);
	}

	public static void SetActiveSelf(GameObject a_Go, bool a_State)
	{
		if (a_Go != null && a_Go.activeSelf != a_State) a_Go.SetActive(a_State);
	}

	public static void SetLayer(GameObject a_Go, int a_Layer)
	{
		a_Go.layer = a_Layer;
		Transform t = a_Go.transform;
		for (int i = 0; i < t.childCount; i++) SetLayer(t.GetChild(i).gameObject, a_Layer);
	}
}

public static class NGUIMath
{
	public static int RepeatIndex(int a_Val, int a_Max)
	{
		if (a_Max < 1) return 0;
		a_Val %= a_Max;
		return a_Val < 0 ? a_Val + a_Max : a_Val;
	}

	// The size an anchor target offers: a widget's dimensions, or the virtual screen of the UIRoot it sits in.
	internal static Vector2 SizeOf(Transform a_Target)
	{
		if (a_Target == null) return Vector2.zero;
		UIWidget widget = a_Target.GetComponent<UIWidget>();
		if (widget != null) return new Vector2(widget.width, widget.height);
		UIRoot root = NGUITools.FindInParents<UIRoot>(a_Target.gameObject);
		float height = root != null ? root.manualHeight : Screen.height;
		return new Vector2(Screen.height > 0 ? height * Screen.width / Screen.height : height, height);
	}

	// A descendant's position in an ancestor's local space (translation and scale; NGUI layouts carry no rotation).
	internal static Vector3 PositionIn(Transform a_Child, Transform a_Ancestor)
	{
		Vector3 p = a_Child.localPosition;
		for (Transform t = a_Child.parent; t != null && t != a_Ancestor; t = t.parent) p = t.localPosition + Vector3.Scale(t.localScale, p);
		return p;
	}
}
