/*
 * Moves this object along a quadratic Bezier curve in a coroutine while scaling it. The delayed
 * init methods schedule InvokeInit or InvokeInitReverse by name; each one reads the curve points
 * from the scene objects, resets the shared timer fields and starts its coroutine. The forward run
 * goes from stObject to endObject and grows from scale 0 to 1. The reverse run goes from
 * inningOverStartObject back to stObject and shrinks to 0.
 */
using UnityEngine;
using System.Collections;

public class BazierCurve : MonoBehaviour 
{
	public float totalTime;
	float BezierTimeT1;
	float countArrivedT1;
	Vector3 CurveT1;
	Vector3 startPositionT1;
	Vector3 ControlPointT1;
	Vector3 destination;
	
	public GameObject stObject;
	public GameObject controlObject;
	public GameObject endObject;
	public GameObject inningOverStartObject;

	public float m_StartDelayTime;

	bool stopUpdate = false;


	void Awake() {
	}
	

	// Use this for initialization
	void Start () 
	{
	}

	//Init
	public void InitWithDelay()
	{
		// Invoke finds the method by its string name, so renaming InvokeInit breaks the delayed
		// start without a compile error.
		Invoke ("InvokeInit",m_StartDelayTime);
	}

	public void InitReverserWithDelay()
	{
		Invoke ("InvokeInitReverse",m_StartDelayTime);
	}
	
	public void InvokeInit()
	{
		transform.localScale = new Vector3(0,0,0);
		transform.position = stObject.transform.position;
		startPositionT1 = stObject.transform.position;
		ControlPointT1 = controlObject.transform.position;
		destination = endObject.transform.position;
		stopUpdate = false ;
		BezierTimeT1 = 0.00f;
		countArrivedT1 = 0.00f;
		
		StartCoroutine(UpdateCurveAnimation());
	}

	public void InvokeInitReverse()
	{
		transform.localScale = new Vector3(1,1,1);
		transform.position = inningOverStartObject.transform.position;
		startPositionT1 = stObject.transform.position;
		ControlPointT1 = controlObject.transform.position;
		destination = inningOverStartObject.transform.position;
		BezierTimeT1 = 0.00f;
		countArrivedT1 = 0.00f;
		
		StartCoroutine(UpdateReverseAnimation());
	}

	//Update
	IEnumerator UpdateCurveAnimation() 
	{
		float sc = 0;
		while (BezierTimeT1 < totalTime) {
			float t1 = BezierTimeT1/totalTime;
			sc  = Mathf.Lerp(0f,1f,t1);
			// This is the quadratic Bezier (1-t)²·P0 + 2t(1-t)·P1 + t²·P2. At t = 0.5 the point is
			// a quarter start, half control and a quarter end.
			CurveT1 = (1 - t1)*(1 - t1) * startPositionT1 + 2 * t1 * (1 - t1)  * ControlPointT1 + t1 * t1 * destination;
			// The timer advances by the fixed step on every frame, not by real time. With
			// totalTime 1 and a step of 0.02 the move takes 50 frames. If totalTime is zero or
			// less, the loop never runs and the object snaps to the end.
			BezierTimeT1 = BezierTimeT1 + Time.fixedDeltaTime;
			transform.position = CurveT1;
			transform.localScale = new Vector3(sc,sc,1);
			yield return 0;
		}


		transform.position = destination;
		transform.localScale = new Vector3(1,1,1);
	}

	IEnumerator UpdateReverseAnimation() 
	{
		float sc = 0;
		while (BezierTimeT1 < totalTime) {
			float t1 = BezierTimeT1/totalTime;
			sc  = Mathf.Lerp(1f,0f,t1);
			CurveT1 = (1 - t1)*(1 - t1) * destination + 2 * t1 * (1 - t1)  * ControlPointT1 + t1 * t1 * startPositionT1;
			BezierTimeT1 = BezierTimeT1 + Time.fixedDeltaTime;
			transform.position = CurveT1;
			transform.localScale = new Vector3(sc,sc,1);
			yield return 0;
		}
		
		transform.position = startPositionT1;
		transform.localScale = new Vector3(0,0,0);
	}
}
