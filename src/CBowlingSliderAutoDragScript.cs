/*
 * Animates a drag object up and down between a lower and an upper local height, shaping the motion
 * with m_SpeedCurve, and reports where it stopped as a percentage to the CBowlingControlPage on
 * m_EventListner. InitialisUpperLowerBound picks the bounds from the bowler type, and Initialise
 * caches the drag object's transform and start position, whose x every move reuses. StartAnimation
 * begins an upward sweep that Update turns into a continuous back-and-forth. StopAnimation halts
 * it and calls SliderReleased to send the percentage. Nothing moves while the game is paused.
 */
using UnityEngine;

public class CBowlingSliderAutoDragScript : MonoBehaviour {
	public GameObject m_EventListner;

	public GameObject m_DragObject;
	private Transform m_DragLocalTransform ;
	private Vector3 m_DragLocalPosition ;
	
	private Vector3 firstPosition = new Vector3 (0, 0, 0);
	private Vector3 nextPosition = new Vector3 (0, 0, 0);
	
	public AnimationCurve m_SpeedCurve;	
	private float topHeight ;
	private float bottomHeight ;
	private float pitchingHeight;
	private bool startAction = false;
	private bool m_DragOn = false;
	private bool m_DragUp = false;
	private bool m_DragDn = false;
	private bool m_StopAnimation = false;
	public float m_totalTime = 2.0f;
	private float currentTime = 0.0f;

	private float currY = 0.0f;

	public GameObject m_TopBoundPitchSpinBowler;
	public GameObject m_LowerBoundPitchSpinBowler;

	public GameObject m_TopBoundPitchFastBowler;
	public GameObject m_LowerBoundPitchFastBowler;

	private CAnimationEnums.BowlerAnimation m_BowlerType;
	


	void Awake ()
	{
        // negate 5 coz the object will be delay triggered before changing the shot
        topHeight = m_TopBoundPitchSpinBowler.transform.localPosition.y -5;
        bottomHeight = m_LowerBoundPitchSpinBowler.transform.localPosition.y-5 ;
        // Both bounds were shifted by the same 5 units, so the span is unchanged.
        pitchingHeight = topHeight - bottomHeight ;

	}


	public void InitialisUpperLowerBound (CAnimationEnums.BowlerAnimation a_BowlerType)
	{
		m_BowlerType = a_BowlerType ;

		if(a_BowlerType == CAnimationEnums.BowlerAnimation.NONE)
		{
            // negate 5 coz the object will be delay triggered before changing the shot
            topHeight = m_TopBoundPitchSpinBowler.transform.localPosition.y - 5;
			bottomHeight = m_LowerBoundPitchSpinBowler.transform.localPosition.y - 5;
			pitchingHeight = topHeight - bottomHeight;
			DebugUtils.Log("Upper and lower bound are not set because bowler is none");
			return;
		}

		// Limit values to Top and bottom ranges for each bowler type
		if( a_BowlerType == CAnimationEnums.BowlerAnimation.FAST_START ||
			a_BowlerType == CAnimationEnums.BowlerAnimation.Fast_Bowler_Left ||
			a_BowlerType == CAnimationEnums.BowlerAnimation.Fast_Bowler_Right ||
			a_BowlerType == CAnimationEnums.BowlerAnimation.MEDIUM_START||
           a_BowlerType == CAnimationEnums.BowlerAnimation.Medium_Bowler_Left ||
            a_BowlerType == CAnimationEnums.BowlerAnimation.Medium_Bowler_Right
           )
		{
			// Fast and medium bowlers use the fast-bowler bounds, and every other type uses the
			// spin bounds. Neither takes the 5-unit shift that Awake and the NONE case apply.
			topHeight = m_TopBoundPitchFastBowler.transform.localPosition.y;
			bottomHeight = m_LowerBoundPitchFastBowler.transform.localPosition.y;
			pitchingHeight = topHeight - bottomHeight;
		}
		else
		{
			topHeight = m_TopBoundPitchSpinBowler.transform.localPosition.y;
			bottomHeight = m_LowerBoundPitchSpinBowler.transform.localPosition.y;
			pitchingHeight = topHeight - bottomHeight;
		}

		// Snaps the object to the new bottomHeight, but only once GetStartPosition has cached the
		// transform.
		ResetToZeroPos();



	}
	
	public void Initialise ()
	{
		GetStartPosition ();
	}

	void GetStartPosition()
	{
		// get the local position of drag
		m_DragLocalTransform = m_DragObject.transform ;
		m_DragLocalPosition = m_DragObject.transform.localPosition;
	}
	
	public void StartAnimation()
	{
		m_DragUp = true;
		m_DragDn = false;
		m_StopAnimation = false;
		currentTime = 0.0f;

	}
	public void StopAnimation()
	{
		m_DragUp = false;
		m_DragDn = false;
		m_StopAnimation = true;

		// if the animtion stops, call this to relect the draged value
		SliderReleased ();
	}
	
	void Update ()
	{
	
		if ( CGameFSM.Instance.PauseGame)
		{
			return;
		}

		if (!m_StopAnimation)
		{
			if (m_DragUp)
			{
				// Run the Animation
				if (currentTime < m_totalTime)
				{
		
					// Worked example: with bottomHeight -100, pitchingHeight 200, m_totalTime 2
					// and currentTime 0.5, the curve is sampled at 0.25; a linear curve gives y =
					// -100 + 200 * 0.25 = -50. The time advances after sampling, so each frame
					// shows the previous frame's time.
					currY = bottomHeight + pitchingHeight * m_SpeedCurve.Evaluate(currentTime/m_totalTime);
					currentTime += Time.deltaTime;
					m_DragObject.transform.localPosition = new Vector3(m_DragLocalPosition.x, currY, 0);
				}
				else
				{
					// Clamps to the top and hands over to the downward phase with currentTime at
					// the full duration, so the descent retraces the same curve in reverse.
					currY = topHeight;
					m_DragObject.transform.localPosition = new Vector3(m_DragLocalPosition.x, currY, 0);
					m_DragUp = false;
					m_DragDn = true;
					currentTime = m_totalTime;
				}
			}
			else if(m_DragDn)
			{
				if (currentTime > 0)
				{
					currY = bottomHeight + pitchingHeight * m_SpeedCurve.Evaluate(currentTime/m_totalTime);
					currentTime -= Time.deltaTime;
					m_DragObject.transform.localPosition = new Vector3(m_DragLocalPosition.x, currY, 0);
				}
				else
				{
					// Reaching the bottom flips back to the upward phase, so the sweep repeats
					// until StopAnimation or SliderPressed clears both direction flags.
					currY = bottomHeight ;
					m_DragObject.transform.localPosition = new Vector3(m_DragLocalPosition.x, currY, 0);
					m_DragUp = true;
					m_DragDn = false;
					currentTime = 0.0f;
				}
			}
		}


	}

	public void SetSliderPosition (float a_percent)
	{
		// Get Position of LocalTransform
		GetStartPosition ();

		// The slider is always placed at 27 percent
		a_percent = 27;

		// Worked example: with bounds 100 and -100, pitchLength is 200 and the object goes to
		// local y 27 * 200 / 100 = 54.
		float pitchLength = Mathf.Abs(topHeight - bottomHeight);
		float currentLocation =  a_percent * pitchLength / 100;
		m_DragObject.transform.localPosition = new Vector3 (m_DragLocalPosition.x, currentLocation, 0);
	}
	public void SliderReleased()
	{
		startAction = false;
		m_DragOn = false;
		m_DragUp = false;
		m_DragDn = false;

		// get the position of the dragged object localy

		// Move the pitch bounce up from its posiiton - lower bound
		float pitchLength = Mathf.Abs(topHeight - bottomHeight);
		// The percentage is the distance above bottomHeight divided by the span. With bounds 100
		// and -100 and y at 0, that is 100 / 200 * 100 = 50.
		float currentLocation = Mathf.Abs(m_DragObject.transform.localPosition.y - bottomHeight);

		float percentPosition = (currentLocation / pitchLength) * 100;

		DebugUtils.Log ("--------------------------> Percent slider released = " + percentPosition); 

		// Throws a NullReferenceException if the listener has no CBowlingControlPage component.
		m_EventListner.GetComponent<CBowlingControlPage>().SliderPercent(percentPosition);
	}
	
	/// <summary>
	/// Leaves m_StopAnimation false but clears both direction flags, so Update keeps running yet
	/// holds the object still until StartAnimation is called.
	/// </summary>
	public void SliderPressed()
	{
		startAction = true;
		m_DragUp = false;
		m_DragDn = false;
	}

	internal void ResetToZeroPos()
	{
		if(m_DragLocalTransform != null)
		{
			Vector3 pos = m_DragLocalTransform.localPosition;
			pos.y = bottomHeight;
			m_DragLocalTransform.localPosition = pos;
		}
	}
}
