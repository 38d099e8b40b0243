/*
 * Follows the vertical drag direction of the mouse after SliderPressed and keeps the drag object
 * within local y -281 to 281. On release it converts the object's height to a percentage and
 * passes it, along with the press and release events, to the CBowlingControlPage on
 * m_EventListner.
 */
using UnityEngine;

public class CBowlingSliderDragScript : MonoBehaviour 
{
	public GameObject m_EventListner;
	
	public GameObject m_DragObject;
	public Transform m_DragLocalTransform ;
	public Vector3 m_DragLocalPosition ;
	
	private Vector3 firstPosition = new Vector3 (0, 0, 0);
	private Vector3 nextPosition = new Vector3 (0, 0, 0);

	private bool startAction = false;
	private bool m_DragOn = false;
	private bool m_DragUp = false;
	private bool m_DragDn = false;
	
	private int topHeight = 281;
	private int bottomHeight = -281;

	
	// Use this for initialization
	protected void Start () 
	{
		m_DragLocalTransform = m_DragObject.transform ;
		m_DragLocalPosition = m_DragLocalTransform.localPosition;
	}
	
	void Update () 
	{
	
		// Mouse buttons count only after SliderPressed. A button-up ends the drag, but startAction
		// stays set until SliderReleased.
		if( startAction)
		{
			if (Input.GetMouseButtonDown(0) )
			{
				m_DragOn = true;
				m_DragUp = false;
				m_DragDn = false;
				firstPosition = new Vector3 (0, 0, 0);
				nextPosition = new Vector3 (0, 0, 0);
				firstPosition = Input.mousePosition ;
			}
			
			if (Input.GetMouseButtonUp(0) )
			{
				m_DragOn = false;
			}
			
		}
		if (m_DragOn == true)
		{
			nextPosition = Input.mousePosition ;					
			
			// Direction is measured against the position at button-down, not the previous frame;
			// an equal y leaves both flags as they were.
			if(nextPosition.y > firstPosition.y)
			{
				m_DragUp = true;
				m_DragDn = false;
			}
			if(nextPosition.y < firstPosition.y)
			{
				m_DragUp = false;
				m_DragDn = true;
			}
			
		}

		// Clamping resets x to the cached start x and z to 0.
		if (m_DragObject.transform.localPosition.y >= topHeight)
		{
			m_DragObject.transform.localPosition = new Vector3(m_DragLocalPosition.x, topHeight, 0);
			m_DragUp = false;
			
		}
		
		if (m_DragObject.transform.localPosition.y <= bottomHeight)
		{
			m_DragObject.transform.localPosition = new Vector3(m_DragLocalPosition.x, bottomHeight, 0);
			m_DragDn = false;
		}
	}

	public void SliderReleased()
	{
		startAction = false;
        m_DragOn = false;
        m_DragUp = false;
		m_DragDn = false;
		
		// Worked example: y 0 gives 281 * 100 / 562 = 50, and y 281 gives 100.
		float pitchLength = Mathf.Abs(bottomHeight - topHeight);
		float currentLocation = Mathf.Abs((bottomHeight - m_DragObject.transform.localPosition.y) * 1.0f);
		float percentPosition = (currentLocation * 100) / pitchLength;

		// The percentage is sent before the release notice, so the page already holds it when
		// handling the release.
		m_EventListner.GetComponent<CBowlingControlPage>().SliderPercent( percentPosition);
		m_EventListner.GetComponent<CBowlingControlPage>().SliderReleased();
    }
	
	public void SliderPressed()
	{
        startAction = true;

        m_DragUp = false;
		m_DragDn = false;
		m_EventListner.GetComponent<CBowlingControlPage>().SliderPressed();
	}
}
