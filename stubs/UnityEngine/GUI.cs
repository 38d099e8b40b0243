// Stand-in for the Unity engine: immediate-mode GUI (GUI, GUILayout, GUIStyle, Event) as plain state; no control is ever pressed.
using System;

namespace UnityEngine
{
	public enum EventType { MouseDown = 0, MouseUp = 1, MouseMove = 2, MouseDrag = 3, KeyDown = 4, KeyUp = 5, ScrollWheel = 6, Repaint = 7, Layout = 8, Ignore = 11, Used = 12 }
	public enum FocusType { Native, Keyboard, Passive }
	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
	public enum FontStyle { Normal, Bold, Italic, BoldAndItalic }

	public class Font : Object { }

	public sealed class Event
	{
		static Event s_Current;
		public static Event current { get => s_Current; set => s_Current = value; }
		public EventType type { get; set; } = EventType.Layout;
		public Vector2 mousePosition { get; set; }
		public KeyCode keyCode { get; set; }
		public int button { get; set; }
		/// <summary>
		/// Gives the event's own type whatever the control id, while Unity's version returns a type
		/// filtered for that control.
		/// </summary>
		public EventType GetTypeForControl(int controlID) => type;
		public void Use() { type = EventType.Used; }
	}

	public class GUIContent
	{
		public string text { get; set; } = string.Empty;
		public Texture image { get; set; }
		public string tooltip { get; set; } = string.Empty;
		public GUIContent() { }
		public GUIContent(string a_text) { text = a_text; }
		public GUIContent(Texture a_image) { image = a_image; }
		public GUIContent(string a_text, Texture a_image) { text = a_text; image = a_image; }
		/// <summary>
		/// Each read builds a new empty content, while Unity's GUIContent.none is one shared
		/// instance.
		/// </summary>
		public static GUIContent none => new GUIContent();
	}

	public class GUIStyleState
	{
		public Texture2D background { get; set; }
		public Color textColor { get; set; } = Color.black;
	}

	public class GUIStyle
	{
		public GUIStyle() { }
		/// <summary>
		/// Copies only the font size, alignment and word wrap, while Unity's copy constructor
		/// copies every setting of the style.
		/// </summary>
		public GUIStyle(GUIStyle other) { if (other != null) { fontSize = other.fontSize; alignment = other.alignment; wordWrap = other.wordWrap; } }
		public GUIStyleState normal { get; set; } = new GUIStyleState();
		public GUIStyleState hover { get; set; } = new GUIStyleState();
		public GUIStyleState active { get; set; } = new GUIStyleState();
		public GUIStyleState onHover = new GUIStyleState();
		public GUIStyleState onNormal = new GUIStyleState();
		public RectOffset padding { get; set; } = new RectOffset();
		public RectOffset margin { get; set; } = new RectOffset();
		public int fontSize { get; set; }
		public FontStyle fontStyle { get; set; }
		public TextAnchor alignment { get; set; }
		public bool wordWrap { get; set; }
		public bool richText { get; set; }
		public float fixedWidth { get; set; }
		public float fixedHeight { get; set; }
		public static GUIStyle none => new GUIStyle();
		/// <summary>
		/// Any style name gives a new default style, while Unity looks the name up in the current
		/// skin.
		/// </summary>
		public static implicit operator GUIStyle(string styleName) => new GUIStyle();
		/// <summary>
		/// Gives a fixed estimate from the font size (13 when it is 0) plus padding, ignoring the
		/// content, width and font, while Unity measures the text. With no padding the height is 13
		/// + 3 = 16, and CalcSize of "Hello" is 5 × 13 × 0.6 = 39 wide.
		/// </summary>
		public float CalcHeight(GUIContent content, float width) => (fontSize > 0 ? fontSize : 13) + 3 + padding.vertical;
		public Vector2 CalcSize(GUIContent content) => new Vector2((content?.text?.Length ?? 0) * (fontSize > 0 ? fontSize : 13) * 0.6f + padding.horizontal, CalcHeight(content, 0f));
	}

	public class GUISkin : Object
	{
		public GUIStyle label { get; set; } = new GUIStyle();
		public GUIStyle button { get; set; } = new GUIStyle();
		public GUIStyle box { get; set; } = new GUIStyle();
		public GUIStyle window { get; set; } = new GUIStyle();
	}

	public sealed class GUILayoutOption { }

	public static class GUIUtility
	{
		static int s_NextId;
		public static int hotControl { get; set; }
		public static int keyboardControl { get; set; }
		/// <summary>
		/// The counter never restarts, so a control gets a new id on every call, while Unity's ids
		/// restart each GUI pass.
		/// </summary>
		public static int GetControlID(FocusType focus) => ++s_NextId;
		public static int GetControlID(int hint, FocusType focus) => ++s_NextId;
	}

	public static class GUI
	{
		public delegate void WindowFunction(int id);
		public static Matrix4x4 matrix { get; set; } = Matrix4x4.identity;
		public static Color color { get; set; } = Color.white;
		public static Color backgroundColor { get; set; } = Color.white;
		public static Color contentColor { get; set; } = Color.white;
		public static bool enabled { get; set; } = true;
		public static int depth { get; set; }
		public static GUISkin skin { get; set; } = new GUISkin();
		public static void Box(Rect r, string text) { }
		public static void Box(Rect r, string text, GUIStyle style) { }
		public static void Box(Rect r, GUIContent content, GUIStyle style) { }
		public static void Label(Rect r, string text) { }
		public static void Label(Rect r, string text, GUIStyle style) { }
		public static void Label(Rect r, GUIContent content) { }
		public static void Label(Rect r, GUIContent content, GUIStyle style) { }
		public static void DrawTexture(Rect r, Texture image) { }
		/// <summary>
		/// Draw calls here do nothing and buttons always return false, while text fields, toggles,
		/// sliders and grids hand back their input unchanged.
		/// </summary>
		public static bool Button(Rect r, string text) => false;
		public static bool Button(Rect r, string text, GUIStyle style) => false;
		public static bool Button(Rect r, GUIContent content) => false;
		public static bool Button(Rect r, Texture image) => false;
		public static string TextField(Rect r, string text) => text;
		public static bool Toggle(Rect r, bool value, string text) => value;
		public static float HorizontalSlider(Rect r, float value, float left, float right) => value;
		public static int SelectionGrid(Rect r, int selected, string[] texts, int xCount) => selected;
		public static int SelectionGrid(Rect r, int selected, GUIContent[] content, int xCount) => selected;
		public static int SelectionGrid(Rect r, int selected, GUIContent[] content, int xCount, GUIStyle style) => selected;
		/// <summary>
		/// Returns the rect unchanged and never calls func, while Unity calls func to draw the
		/// window's contents.
		/// </summary>
		public static Rect Window(int id, Rect r, WindowFunction func, string text) => r;
		public static void DragWindow() { }
		public static void DragWindow(Rect r) { }
		public static void FocusControl(string a_name) { }
	}

	public static class GUILayout
	{
		public static GUILayoutOption Width(float w) => new GUILayoutOption();
		public static GUILayoutOption Height(float h) => new GUILayoutOption();
		public static GUILayoutOption ExpandWidth(bool e) => new GUILayoutOption();
		public static GUILayoutOption ExpandHeight(bool e) => new GUILayoutOption();
		public static void BeginArea(Rect r) { }
		public static void BeginArea(Rect r, GUIStyle style) { }
		public static void EndArea() { }
		public static void BeginVertical(params GUILayoutOption[] options) { }
		public static void BeginVertical(GUIStyle style, params GUILayoutOption[] options) { }
		public static void EndVertical() { }
		public static void BeginHorizontal(params GUILayoutOption[] options) { }
		public static void EndHorizontal() { }
		public static Vector2 BeginScrollView(Vector2 scroll, params GUILayoutOption[] options) => scroll;
		public static void EndScrollView() { }
		public static void Space(float pixels) { }
		public static void FlexibleSpace() { }
		public static void Label(string text, params GUILayoutOption[] options) { }
		public static void Label(string text, GUIStyle style, params GUILayoutOption[] options) { }
		public static void Box(string text, params GUILayoutOption[] options) { }
		public static bool Button(string text, params GUILayoutOption[] options) => false;
		public static bool Button(string text, GUIStyle style, params GUILayoutOption[] options) => false;
		public static bool Toggle(bool value, string text, params GUILayoutOption[] options) => value;
		public static string TextField(string text, params GUILayoutOption[] options) => text;
		public static float HorizontalSlider(float value, float left, float right, params GUILayoutOption[] options) => value;
		public static float VerticalSlider(float value, float top, float bottom, params GUILayoutOption[] options) => value;
		public static Rect Window(int id, Rect r, GUI.WindowFunction func, string text, params GUILayoutOption[] options) => r;
	}
}
