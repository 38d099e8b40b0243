/*
 * Plays a bounce-in, hold and shrink-out animation on its own object. The scale goes from 0 to
 * MAX_SCALE, then to MIN_SCALE in 0.1 s, then to 1 in 0.1 s, and holds for m_FinishAnimationTime.
 * It then shrinks to 0 and sends m_functionName to m_Target. Each stage is started from the
 * previous tween's onFinished. Call InitialiseZoomInAnimation to begin.
 */
using UnityEngine;

public class CIngameEventPopupBounce : MonoBehaviour
{
	public float MAX_SCALE = 1.2f;
	public float MIN_SCALE = 0.9f;

	public GameObject m_Target;
	public string m_functionName;
	
	public float m_ZoomInAnimationTime = 0.2f;
	public float m_ZoomOutAnimationTime = 0.2f;

	public float m_FinishAnimationTime = 4.0f;

	private TweenScale twScale;

	//_________________ ZoomInAnimation _____________// 
	public void InitialiseZoomInAnimation()
	{
		// The object starts at zero scale so the first tween grows it from nothing.
		gameObject.transform.localScale       = new Vector3 (0.0f,0.0f,0.0f);
		twScale = TweenScale.Begin(gameObject , m_ZoomInAnimationTime,new Vector3(MAX_SCALE,MAX_SCALE,MAX_SCALE) );
		EventDelegate.Add( twScale.onFinished, OnScaleInAnimationOver);
	}
	public void OnScaleInAnimationOver()
	{
		// Each stage removes its own handler before starting the next, so it won't fire again when
		// the following tween on the same object finishes.
		twScale.RemoveOnFinished( new EventDelegate(OnScaleInAnimationOver));
		OnScaleDown();
	}
	public void OnScaleDown()
	{
		twScale = TweenScale.Begin(gameObject , 0.1f, new Vector3(MIN_SCALE , MIN_SCALE , MIN_SCALE));	
		EventDelegate.Add( twScale.onFinished, OnScaleUp);
	}
	public void OnScaleUp()
	{
		twScale.RemoveOnFinished( new EventDelegate(OnScaleUp));
		twScale = TweenScale.Begin(gameObject , 0.1f, new Vector3(1.0f , 1.0f , 1.0f));	
		EventDelegate.Add( twScale.onFinished, OnScaleFinish);
	}
	public void OnScaleFinish()
	{
		twScale.RemoveOnFinished( new EventDelegate(OnScaleFinish));
		// Started by method name, so renaming InvokeFinishAnimation breaks the hold; with the
		// default of 4.0 the shrink starts 4 s later.
		Invoke("InvokeFinishAnimation" , m_FinishAnimationTime);
	}

	//__________ Finish Animation ________ //
	
	public void InvokeFinishAnimation()
	{
		InitialiseZoomOutAnimation();
	}
	private void InitialiseZoomOutAnimation()
	{
		twScale = TweenScale.Begin(gameObject , m_ZoomOutAnimationTime, new Vector3(0.0f,0.0f,0.0f)); 
		EventDelegate.Add( twScale.onFinished, OnFinalAnimationDone);
	}
	public void OnFinalAnimationDone()
	{
		twScale.RemoveOnFinished( new EventDelegate(OnFinalAnimationDone));
		// With no method name nothing is notified, and a missing target falls back to this object.
		if (string.IsNullOrEmpty(m_functionName)) return;
		if (m_Target == null) 	
			m_Target = gameObject;
		
		// Sends the string "AnimationDone" as the argument; DontRequireReceiver keeps a missing
		// method from raising an error.
		m_Target.SendMessage(m_functionName, "AnimationDone", SendMessageOptions.DontRequireReceiver);
	}

}
