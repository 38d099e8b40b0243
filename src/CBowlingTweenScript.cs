/*
 * Slides the object from x equal to the screen width to the screen width minus the widget's width
 * over two seconds; for example, 1920 and 400 give 1920 to 1520.
 */
using UnityEngine;

public class CBowlingTweenScript : MonoBehaviour {
	public GameObject m_TweenObject;
	public GameObject m_TweenBgObject;
	
	// Use this for initialization
	void  Start () 
	{
		int width = m_TweenObject.GetComponent<UIWidget>().width;
		int screenWidth = Screen.currentResolution.width ;
		int xpos = screenWidth - width;
		m_TweenObject.transform.localPosition = new Vector3( screenWidth, 0 , 0);
        Vector3  endPosition = new Vector3( xpos, 0, 0);

		TweenPosition.Begin(m_TweenObject, 2.0f, endPosition);
	   
	}
	
}
