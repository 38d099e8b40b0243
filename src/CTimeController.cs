/*
 * Draws a draggable IMGUI window whose vertical slider sets the global time scale, so play can be
 * slowed down or paused.
 */
using UnityEngine;

public class CTimeController : MonoBehaviour
{
	private GUIContent[] m_list;
	private GUIStyle listStyle ;
	
	private bool picked = false;
	private bool showList = false;
	
	private int listEntry = 0;
	
	
	private float vSliderValue = 1.0f;
	public Rect windowRect=new Rect(20, 20, 120, 250);
	// Use this for initialization
	void Start ()
	{
		listStyle = new GUIStyle();
		listStyle.normal.textColor = Color.white;
		Texture2D tex=new Texture2D(2,2);
		listStyle.hover.background = tex;
		listStyle.onHover.background = tex;
		listStyle.padding.left =
		             listStyle.padding.right =
			listStyle.padding.top =
		             listStyle.padding.bottom = 4;
	}
	
	// Update is called once per frame
	void Update ()
	{
	}

	void OnGUI()
	{
		// The returned rect is stored back so the window keeps the position it was dragged to.
		windowRect=GUILayout.Window (0, windowRect, DoMyWindow, "Time Controller");
	}
	void DoMyWindow(int windowID)
	{
		vSliderValue=GUILayout.VerticalSlider(vSliderValue, 0, 1.0f);
		// The slider spans 0 to 1, so 1 is normal speed, 0.5 is half speed and 0 freezes
		// time-scaled updates.
		Time.timeScale = vSliderValue;
		GUI.DragWindow(new Rect(0,0,10000,10000));
	}
}
