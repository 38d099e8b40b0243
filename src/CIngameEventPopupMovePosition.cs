/*
 * Slides three strips to their To positions and holds for m_FinishAnimationTime. It then slides
 * them back to their From positions and sends m_functionName to m_Target. Completion of each phase
 * is tracked only on the back strip's tween, the last one started, since all three share
 * m_MoveInOutAnimationTime. Start the sequence with InitialiseMoveInAnimation.
 */
using UnityEngine;

public class CIngameEventPopupMovePosition : MonoBehaviour
{

	public GameObject m_Target;
	public string m_functionName;
	

	public GameObject m_LeftStrip;
	public GameObject m_RightStrip;
	public GameObject m_BackStrip;

	public Vector3 m_LeftFromPosition;
	public Vector3 m_LeftToPosition;
	
	public Vector3 m_RightFromPosition;
	public Vector3 m_RightToPosition;

	public Vector3 m_BackFromPosition;
	public Vector3 m_BackToPosition;

	private TweenPosition twPostion;

	public float m_MoveInOutAnimationTime = 0.2f;
	public float m_FinishAnimationTime = 4.0f;
	public void InitialiseMoveInAnimation()
	{
		twPostion = TweenPosition.Begin(m_LeftStrip , m_MoveInOutAnimationTime, m_LeftToPosition);
		twPostion = TweenPosition.Begin(m_RightStrip , m_MoveInOutAnimationTime, m_RightToPosition);
		twPostion = TweenPosition.Begin(m_BackStrip , m_MoveInOutAnimationTime, m_BackToPosition);
		
		// twPostion now holds the back strip's tween, so its finish alone starts the hold.
		EventDelegate.Add( twPostion.onFinished, OnMoveInAnimationOver);
	}
	private void OnMoveInAnimationOver()
	{
		twPostion.RemoveOnFinished(new EventDelegate(OnMoveInAnimationOver));

		// With the default of 4.0 the strips stay in place for 4 s before moving out.
		StartMoveOut(m_FinishAnimationTime);
	}
	private void StartMoveOut(float a_InTime)
	{
		Invoke("InvokeInitialiseMoveOutAnimation" , a_InTime);
	}
	private void InvokeInitialiseMoveOutAnimation()
	{
		// Clears any other pending call of this name, so the strips move out only once per hold.
		CancelInvoke("InvokeInitialiseMoveOutAnimation");
		twPostion = TweenPosition.Begin(m_LeftStrip, m_MoveInOutAnimationTime, m_LeftFromPosition );
		twPostion = TweenPosition.Begin(m_RightStrip, m_MoveInOutAnimationTime, m_RightFromPosition );
		twPostion = TweenPosition.Begin(m_BackStrip, m_MoveInOutAnimationTime, m_BackFromPosition );
		
		EventDelegate.Add( twPostion.onFinished, OnFinalAnimationDone);
	}
	private void OnFinalAnimationDone()
	{
		twPostion.RemoveOnFinished( new EventDelegate(OnFinalAnimationDone));
		// A missing method name skips the notification, and a missing target falls back to this
		// object.
		if (string.IsNullOrEmpty(m_functionName)) return;
		if (m_Target == null) 	
			m_Target = gameObject;
		
		m_Target.SendMessage(m_functionName, "AnimationDone", SendMessageOptions.DontRequireReceiver);
	}
}
