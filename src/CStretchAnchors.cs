/*
 * Anchors this object's UIWidget to a UIRoot with zero offsets on every side, so the widget
 * stretches to fill the root. The root comes from CGameFSM when that singleton exists, otherwise
 * from the nearest parent.
 */
using UnityEngine;

[RequireComponent(typeof(UIWidget))]
public class CStretchAnchors : MonoBehaviour {
	private UIRoot uiRoot;

	/// <summary>
	/// ContextMenu lets Awake be run again from the inspector, which re-applies the stretch in the
	/// editor.
	/// </summary>
	[ContextMenu("Execute")]
	void Awake()
	{
		if (CGameFSM.Instance != null ) 
		{
			uiRoot = CGameFSM.Instance.UIRoot;
		} else 
		{
			uiRoot = NGUITools.FindInParents<UIRoot>(this.gameObject);
		}
		
		StretchNAnchor();
	}

    public void StretchNAnchor()
    {

		if (uiRoot != null) {
			UIWidget widget = gameObject.GetComponent<UIWidget> ();
			if (widget != null) {
				widget.SetAnchor (uiRoot.gameObject);
				widget.leftAnchor.absolute = 0;
				widget.rightAnchor.absolute = 0;
				widget.bottomAnchor.absolute = 0;
				widget.topAnchor.absolute = 0;
				// Re-evaluating only on enable means later root resizes are picked up only when
				// the widget is re-enabled.
				widget.updateAnchors = UIRect.AnchorUpdate.OnEnable;
			}
		} else 
		{
			DebugUtils.Log ("No UIRoot in parent", (int)DebugCategory.SCENE, DebugCategory.ALL);
		}
	}
}
