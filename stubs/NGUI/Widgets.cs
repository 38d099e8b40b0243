// Stand-in for the NGUI widget library: rects, widgets, sprites, labels, textures, panels, the root, atlases, localization.
using System.Collections.Generic;
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
	[System.Serializable]
	public class AnchorPoint
	{
		public Transform target;
		public float relative;
		public int absolute;

		public AnchorPoint() { }
		public AnchorPoint(float a_Relative) { relative = a_Relative; }

		public void Set(float a_Relative, float a_Absolute)
		{
			relative = a_Relative;
			absolute = Mathf.FloorToInt(a_Absolute + 0.5f);
		}
	}

	public enum AnchorUpdate { OnEnable, OnUpdate, OnStart }

	public AnchorPoint leftAnchor = new AnchorPoint();
	public AnchorPoint rightAnchor = new AnchorPoint(1f);
	public AnchorPoint bottomAnchor = new AnchorPoint();
	public AnchorPoint topAnchor = new AnchorPoint(1f);
	public AnchorUpdate updateAnchors = AnchorUpdate.OnUpdate;

	public abstract float alpha { get; set; }

	public bool isAnchored { get { return leftAnchor.target != null || rightAnchor.target != null || bottomAnchor.target != null || topAnchor.target != null; } }

	public void SetAnchor(GameObject a_Go) { SetAnchor(a_Go != null ? a_Go.transform : null); }

	public void SetAnchor(Transform a_Target)
	{
		leftAnchor.target = rightAnchor.target = bottomAnchor.target = topAnchor.target = a_Target;
		leftAnchor.Set(0f, 0f);
		rightAnchor.Set(1f, 0f);
		bottomAnchor.Set(0f, 0f);
		topAnchor.Set(1f, 0f);
		UpdateAnchors();
	}

	/// <summary>
	/// Does nothing in this stub, while NGUI's ResetAnchors looks up and caches the anchor targets'
	/// rects and cameras.
	/// </summary>
	public void ResetAnchors() { }

	// Sizes a widget to the part of its anchor target (a UIRoot, or another widget) that the anchors mark out.
	public void UpdateAnchors()
	{
		UIWidget self = this as UIWidget;
		if (self == null || !isAnchored) return;
		// Width and height are measured against the left anchor's target alone, and only the size
		// is set, while NGUI's UpdateAnchors reads each side's own target and moves the widget as
		// well.
		Vector2 size = NGUIMath.SizeOf(leftAnchor.target);
		float left = size.x * leftAnchor.relative + leftAnchor.absolute;
		float right = size.x * rightAnchor.relative + rightAnchor.absolute;
		float bottom = size.y * bottomAnchor.relative + bottomAnchor.absolute;
		float top = size.y * topAnchor.relative + topAnchor.absolute;
		self.SetDimensions(Mathf.RoundToInt(right - left), Mathf.RoundToInt(top - bottom));
	}

	/// <summary>
	/// This stub has no Update, so anchors set to OnUpdate or OnStart are refreshed only through
	/// SetAnchor or a direct UpdateAnchors call, unlike NGUI, which refreshes them every frame or
	/// at start.
	/// </summary>
	protected virtual void OnEnable()
	{
		if (updateAnchors == AnchorUpdate.OnEnable) UpdateAnchors();
	}
}

public class UIWidget : UIRect
{
	[SerializeField] protected Color mColor = Color.white;
	[SerializeField] protected int mWidth = 100;
	[SerializeField] protected int mHeight = 100;
	[SerializeField] protected int mDepth;
	public float aspectRatio = 1f;
	public bool autoResizeBoxCollider;

	public Color color { get { return mColor; } set { mColor = value; } }
	public override float alpha { get { return mColor.a; } set { mColor.a = value; } }
	public int depth { get { return mDepth; } set { mDepth = value; } }

	public int width { get { return mWidth; } set { SetDimensions(value, mHeight); } }
	public int height { get { return mHeight; } set { SetDimensions(mWidth, value); } }

	public void SetDimensions(int a_Width, int a_Height)
	{
		mWidth = Mathf.Max(a_Width, 2);
		mHeight = Mathf.Max(a_Height, 2);
		if (autoResizeBoxCollider)
		{
			BoxCollider box = GetComponent<BoxCollider>();
			if (box != null) box.size = new Vector3(mWidth, mHeight, box.size.z);
		}
	}
}

public class UIBasicSprite : UIWidget
{
	public enum Flip { Nothing, Horizontally, Vertically, Both }

	[SerializeField] protected Flip mFlip = Flip.Nothing;
	[SerializeField] protected float mFillAmount = 1f;

	public Flip flip { get { return mFlip; } set { mFlip = value; } }
	public float fillAmount { get { return mFillAmount; } set { mFillAmount = Mathf.Clamp01(value); } }
}

public class UISprite : UIBasicSprite
{
	[SerializeField] UIAtlas mAtlas;
	[SerializeField] string mSpriteName;

	public UIAtlas atlas { get { return mAtlas; } set { mAtlas = value; } }
	public string spriteName { get { return mSpriteName; } set { mSpriteName = value; } }
}

public class UI2DSprite : UIBasicSprite
{
	[SerializeField] Sprite mSprite;

	/// <summary>
	/// The getter creates a new empty Sprite when none is set, so it never gives null here, while
	/// NGUI's getter returns the stored sprite as it is.
	/// </summary>
	public Sprite sprite2D { get { return mSprite ??= new Sprite(); } set { mSprite = value; } }
}

public class UITexture : UIBasicSprite
{
	[SerializeField] Texture mTexture;

	public Texture mainTexture { get { return mTexture; } set { mTexture = value; } }
}

public static class NGUIText
{
	public enum Alignment { Automatic, Left, Center, Right, Justified }
}

public class UILabel : UIWidget
{
	public enum Effect { None, Shadow, Outline, Outline8 }

	[SerializeField] string mText = "";
	[SerializeField] int mFontSize = 16;
	[SerializeField] NGUIText.Alignment mAlignment = NGUIText.Alignment.Automatic;
	[SerializeField] bool mApplyGradient;
	[SerializeField] Effect mEffectStyle = Effect.None;

	public string text { get { return mText; } set { mText = value ?? ""; } }
	public int fontSize { get { return mFontSize; } set { mFontSize = Mathf.Clamp(value, 0, 256); } }
	public NGUIText.Alignment alignment { get { return mAlignment; } set { mAlignment = value; } }
	public bool applyGradient { get { return mApplyGradient; } set { mApplyGradient = value; } }
	public Effect effectStyle { get { return mEffectStyle; } set { mEffectStyle = value; } }
}

[System.Serializable]
public class UISpriteData
{
	public string name = "Sprite";
}

public class UIAtlas : MonoBehaviour
{
	[SerializeField] List<UISpriteData> mSprites = new List<UISpriteData>();
	[SerializeField] UIAtlas mReplacement;

	public List<UISpriteData> spriteList { get { return mReplacement != null ? mReplacement.spriteList : mSprites; } set { if (mReplacement != null) mReplacement.spriteList = value; else mSprites = value; } }
	public UIAtlas replacement { get { return mReplacement; } set { mReplacement = value != this ? value : null; } }
}

public class UIPanel : UIRect
{
	[SerializeField] float mAlpha = 1f;
	[SerializeField] int mDepth;
	[SerializeField] Vector2 mClipOffset = Vector2.zero;

	public override float alpha { get { return mAlpha; } set { mAlpha = Mathf.Clamp01(value); } }
	public int depth { get { return mDepth; } set { mDepth = value; } }
	public Vector2 clipOffset { get { return mClipOffset; } set { mClipOffset = value; } }

	/// <summary>
	/// Does nothing in this stub, while NGUI's Refresh rebuilds the panel's draw calls.
	/// </summary>
	public void Refresh() { }
}

public class UIRoot : MonoBehaviour
{
	public int manualHeight = 720;

	public float pixelSizeAdjustment { get { return Screen.height > 0 ? (float)manualHeight / Screen.height : 1f; } }
}

public class UILocalize : MonoBehaviour
{
	public string key;
}

public static class Localization
{
	static Dictionary<string, string> s_Strings;

	public static bool Exists(string a_Key)
	{
		if (s_Strings == null) Load();
		return s_Strings.ContainsKey(a_Key);
	}

	// Reads the "KEY,Text" lines of Resources/Localization, when the build ships one.
	static void Load()
	{
		s_Strings = new Dictionary<string, string>();
		TextAsset asset = Resources.Load<TextAsset>("Localization");
		if (asset == null) return;
		foreach (string line in asset.text.Split('\n'))
		{
			int comma = line.IndexOf(',');
			if (comma > 0) s_Strings[line.Substring(0, comma).Trim()] = line.Substring(comma + 1).Trim();
		}
	}
}
