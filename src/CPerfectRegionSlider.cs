/*
 * Holds per-region timing values in a serializable data class, and drives a horizontal drag handle
 * that follows the pointer. Initialise, StartAnimation and SliderPressed set m_DragUp, and
 * SliderReleased clears it. Update moves m_DragObject only while that flag is set.
 */
using UnityEngine;


[System.Serializable]
public class CPerfectRegionData {
    public string m_RegionType;
    public float m_EarlyMiss;
    public float m_EarlyEdge;
    public float m_Early ;
    public float m_Perfect;
    public float m_Late ;
    public float m_LateEdge ;
    public float m_LateMiss;
}


public class CPerfectRegionSlider : MonoBehaviour {

    public GameObject m_EventListner;
    public GameObject m_DragObject;
    public Transform m_DragLocalTransform;
    public Vector3 m_DragLocalPosition;
    public UIWidget m_pitch;
    private int leftMaxWidth;
    private int rightMaxWidth;
    private int pitchingHeight;
    private bool m_DragUp;


	public void Initialise()
	{
		GetStartPosition();
		StartAnimation();
	}

    void GetStartPosition()
    {
      
    }
    public void StartAnimation()
    {
		m_DragUp = true;
    }

	void Update()
	{
		if(m_DragUp)
		{
			// Converts the pointer's screen position into the parent's local space and uses its x,
			// with y and z pinned to 0.
			Camera cam = NGUITools.FindCameraForLayer(m_DragObject.layer);
			// The camera is the one that renders the drag object's layer, so the pointer is
			// converted with the same camera that draws the handle.
			Vector3 world = cam.ScreenToWorldPoint(Input.mousePosition);
			Vector3 local = m_DragObject.transform.parent.InverseTransformPoint(world);
			m_DragObject.transform.localPosition = new Vector3(local.x,0,0);	
		}
	}

	public void SliderReleased()
	{
		m_DragUp = false;
	}

	public void SliderPressed()
	{
		m_DragUp = true;
	}
}
