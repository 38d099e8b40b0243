/*
 * Plays one in-game event popup. The whole object bounces in by scale while three strips slide
 * from their recorded start positions to their To positions. The popup then holds for 1 s, shrinks
 * to zero while the strips slide to their From positions, and finally sends m_functionName to
 * m_Target. OnStart records the strips' starting positions, and each InitialisePopUp restores
 * them, so the same popup can be replayed. The scale chain and the move chain run side by side.
 * m_PopupType is the key CIngameEventPopups uses to pick this controller, and OnStop deactivates
 * the object.
 */
using UnityEngine;

public class CIngameEventPopupController : CObjectBehaviour
{
	public float MAX_SCALE = 1.2f;
	public float MIN_SCALE = 0.9f;

	
	public CIngameEventPopups.eInGamePopUp m_PopupType;
	
	public GameObject m_Target;
	public string m_functionName;

	public GameObject m_PopupObject;

	public float m_ZoomInAnimationTime = 0.2f;
	public float m_ZoomOutAnimationTime = 0.2f;

	public float m_MoveInOutAnimationTime = 0.2f;
	/// <summary>
	/// Private and set here, so the hold between bounce and exit is fixed at 1 s rather than set
	/// per instance.
	/// </summary>
	private float m_FinishAnimationTime = 1.0f;

	private TweenScale twScale;

	public GameObject m_BackStrip;
	public GameObject m_LeftStrip;
	public GameObject m_RightStrip;

	public Vector3 m_BackFromPosition;
	public Vector3 m_BackToPosition;

	public Vector3 m_LeftFromPosition;
	public Vector3 m_LeftToPosition;
	
	public Vector3 m_RightFromPosition;
	public Vector3 m_RightToPosition;

	/// <summary>
	/// Captured in OnStart and restored by InitializeStripValues, so OnStart must run before the
	/// first InitialisePopUp.
	/// </summary>
	private Vector3 m_LeftStripPos;
	private Vector3 m_RightStripPos;
	private Vector3 m_BackStripPos;

	private TweenPosition twPostion;

	protected override void OnStart ()
	{
		base.OnStart ();
		m_LeftStripPos =  m_LeftStrip.transform.localPosition;
		m_RightStripPos =  m_RightStrip.transform.localPosition;
		m_BackStripPos =  m_BackStrip.transform.localPosition;
	}

	public void InitialisePopUp()
	{
		// The object is activated before any tween starts on it.
		gameObject.SetActive(true);
		InitialiseAnimations();
	}

	private void InitializeStripValues()
	{
		// Scale and strip positions are reset so a replay starts from the same state as the first
		// play.
		gameObject.transform.localScale =  Vector3.zero;
		m_LeftStrip.transform.localPosition = m_LeftStripPos;
		m_RightStrip.transform.localPosition = m_RightStripPos;
		m_BackStrip.transform.localPosition = m_BackStripPos;
	}


	//_____________ Zoom In Animation _______________//
	
	void InitialiseAnimations()
	{
		InitializeStripValues();
		twScale = TweenScale.Begin(gameObject , m_ZoomInAnimationTime, new Vector3(MAX_SCALE,MAX_SCALE,MAX_SCALE));
		twPostion = TweenPosition.Begin(m_LeftStrip , m_MoveInOutAnimationTime, m_LeftToPosition);
		twPostion = TweenPosition.Begin(m_RightStrip , m_MoveInOutAnimationTime, m_RightToPosition);
		// twPostion ends up holding the back strip's tween, so only that tween gets the finish
		// handler below; all three strips share one duration.
		twPostion = TweenPosition.Begin(m_BackStrip , m_MoveInOutAnimationTime, m_BackToPosition);
		
		EventDelegate.Add( twScale.onFinished, OnScaleInAnimationOver);
		EventDelegate.Add( twPostion.onFinished, OnMoveInAnimationOver);
	}
	public void OnScaleInAnimationOver()
	{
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
		EventDelegate.Add( twScale.onFinished, OnPopUpAnimationSetpOneFinish);
	}
	/// <summary>
	/// The move-in finish only unhooks itself; the hold and exit are driven by the scale chain.
	/// </summary>
	private void OnMoveInAnimationOver()
	{
		twPostion.RemoveOnFinished(new EventDelegate(OnMoveInAnimationOver));
	}
	private void OnPopUpAnimationSetpOneFinish()
	{
		twScale.RemoveOnFinished( new EventDelegate(OnPopUpAnimationSetpOneFinish));
		// Started by method name; the hold is m_FinishAnimationTime, 1 s.
		Invoke("InvokeFinishAnimation" , m_FinishAnimationTime);
	}


	//_____________________ Finish Animation ______________//

	public void InvokeFinishAnimation()
	{
		InitialiseZoomOutAnimation();
		InitialiseMoveOutAnimation();
	}
	
	private void InitialiseZoomOutAnimation()
	{
		// The shrink has no finish handler; the completion message comes from the back strip's
		// move-out, so with a longer m_ZoomOutAnimationTime the message is sent before the scale
		// reaches zero.
		twScale = TweenScale.Begin(gameObject , m_ZoomOutAnimationTime, new Vector3(0.0f,0.0f,0.0f));
	}
	private void InitialiseMoveOutAnimation()
	{
		twPostion = TweenPosition.Begin(m_LeftStrip, m_MoveInOutAnimationTime, m_LeftFromPosition );
		twPostion = TweenPosition.Begin(m_RightStrip, m_MoveInOutAnimationTime, m_RightFromPosition );
		twPostion = TweenPosition.Begin(m_BackStrip, m_MoveInOutAnimationTime, m_BackFromPosition );
		
		// Only the back strip's tween, the last assigned, triggers the final notification.
		EventDelegate.Add( twPostion.onFinished, OnFinalAnimationDone);
	}
	public void OnFinalAnimationDone()
	{
		twPostion.RemoveOnFinished( new EventDelegate(OnFinalAnimationDone));
		// With no method name nothing is notified, and a missing target defaults to this object.
		if (string.IsNullOrEmpty(m_functionName)) return;
		if (m_Target == null) 	
			m_Target = gameObject;
		
		m_Target.SendMessage(m_functionName, "AnimationDone", SendMessageOptions.DontRequireReceiver);
	}

	protected override void OnStop ()
	{
		base.OnStop ();
		// Stopping the popup deactivates its object, which hides it until InitialisePopUp
		// activates it again.
		gameObject.SetActive(false);
	}
}
