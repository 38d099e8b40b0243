/*
 * Stretches this object's UISprite over its parent UIRoot, keeping the serialized margins as
 * absolute pixel offsets from each root edge. Start finds the root and applies the anchors.
 * SetWidthSprite separately sizes the sprite to the screen in UIRoot units, and only works after
 * Start has set uiRoot.
 */
using UnityEngine;

public class CUnifiedAnchorStretch : MonoBehaviour {

    /// <summary>
    /// Margins are absolute offsets added to each anchor, so a positive left margin of 20 moves the
    /// left edge 20 units inward.
    /// </summary>
    [SerializeField]
    int m_leftMargin = 0;
    [SerializeField]
    int m_rightMargin = 0;
    [SerializeField]
    int m_bottomMargin = 0;
    [SerializeField]
    int m_topMargin = 0;

    private UIRoot uiRoot;
    // Use this for initialization
    void Start()
    {
        uiRoot = NGUITools.FindInParents<UIRoot>(this.gameObject);
        StretchNAnchor();
    }
	
    public void StretchNAnchor()
    {

        if (uiRoot != null)
        {
            DebugUtils.Log("BG has UIRoot in parent", (int)DebugCategory.SCENE, DebugCategory.ALL);
            UISprite widget = gameObject.GetComponent<UISprite>();
            if (widget != null)
            {
                widget.SetAnchor(uiRoot.gameObject);
                widget.leftAnchor.absolute = m_leftMargin;
                widget.rightAnchor.absolute = m_rightMargin;
                widget.bottomAnchor.absolute = m_bottomMargin;
                widget.topAnchor.absolute = m_topMargin;
            }
        }
        else
        {
            DebugUtils.Log("No UIRoot in parent", (int)DebugCategory.SCENE, DebugCategory.ALL);
        }
    }
    /// <summary>
    /// Does nothing when the sprite or uiRoot is missing, including any call made before Start.
    /// </summary>
    public void SetWidthSprite()
    {
        UISprite widget = gameObject.GetComponent<UISprite>();
        if (widget != null && uiRoot != null)
        {
            // Converts screen pixels to UIRoot units; on a 1920x1080 screen with
            // pixelSizeAdjustment 0.5, the sprite becomes 960x540.
            widget.SetDimensions((int)(Screen.width * uiRoot.pixelSizeAdjustment), (int)(Screen.height * uiRoot.pixelSizeAdjustment));
        }
    }

}
