/*
 * Zooms a widget from zero to full scale, spins its two sprites for a while, then shrinks it to
 * zero. The zoom-in tween's finish schedules two timers. One sets isScaleAnimationDone to start
 * the per-frame spin, and the other starts the zoom-out and stops the spin. With defaults the spin
 * starts 0.4s in and the zoom-out at 4.4s.
 */
using UnityEngine;

public class CZoomInOutAnimation : CUIPage
{
	public delegate float Easer(float t);
		
	public float m_ZoomInAnimationTime = 0.2f;	
	public float m_ZoomOutAnimationTime = 0.2f;
	public float m_StartRotationTime = 0.2f;
	public float m_FinishAnimationTime = 4.0f;	
	public float m_Speed = 2.0f;
	public UISprite m_InnerSprite, m_OuterSprite;
	
	public bool m_RotateClockWise = false;
	public bool m_RotateMixed = false;
	
	float m_Rotation = 0;
	bool isScaleAnimationDone = false;

	const float MAX_ROTATION_LIMIT = 360.0f;
	float roatateDegreePerSecond = 180.0f;
	
	public override void Initialize()
	{
		base.Initialize ();
		InitialiseZoomInAnimation();
	}
	
	/// <summary>
	/// Pending timers from an earlier run are cancelled first, so they can't cut the restarted
	/// animation short.
	/// </summary>
	void OnButtonPressed()
	{
		CancelInvoke("InvokeTriggerScaleAnimationOver");
		CancelInvoke("InvokeFinishAnimation");
		InitialiseZoomInAnimation();
	}
	
	void InitialiseZoomInAnimation()
	{
		m_Rotation = 0.0f;
		isScaleAnimationDone = false;
		
		gameObject.transform.localScale = new Vector3(0.0f,0.0f,0.0f);
		TweenScale twScale = TweenScale.Begin(gameObject
									,m_ZoomInAnimationTime
									,new Vector3(1.0f,1.0f,1.0f)	
									);
	
		EventDelegate.Add(twScale.onFinished,OnScaleInAnimationOver);
		
		m_InnerSprite.gameObject.transform.Rotate(new Vector3(0,0,0));
		m_OuterSprite.gameObject.transform.Rotate(new Vector3(0,0,0));
	}
	
	void InitialiseZoomOutAnimation()
	{
		TweenScale twScale = TweenScale.Begin(gameObject
									,m_ZoomOutAnimationTime
									,new Vector3(0.0f,0.0f,0.0f)	
									);
		// Drops the zoom-in handler before adding the zoom-out one, so reaching zero scale doesn't
		// schedule the timers again.
		EventDelegate.Remove(twScale.onFinished,OnScaleInAnimationOver);
		EventDelegate.Add(twScale.onFinished,OnScaleOutAnimationOver);
	}
	
	public void OnScaleInAnimationOver()
	{
		Invoke("InvokeTriggerScaleAnimationOver" , m_StartRotationTime);
		Invoke("InvokeFinishAnimation" , m_StartRotationTime + m_FinishAnimationTime);
	}
	
	public void OnScaleOutAnimationOver()
	{
		
	}
	
	public void InvokeTriggerScaleAnimationOver()
	{
		isScaleAnimationDone = true;
	}
	
	public void InvokeFinishAnimation()
	{
		InitialiseZoomOutAnimation();
		// Clearing the flag stops the spin while the widget shrinks.
		isScaleAnimationDone = false;
	}

	protected override void OnGameUpdate (float a_fDeltaTime)
	{
		base.OnGameUpdate (a_fDeltaTime);
		UpdateAnimation();
	}
	public void UpdateAnimation()
	{
		if(isScaleAnimationDone)
		{
			// Turns 180 * 2 * deltaTime degrees per frame, which is 360 per second with defaults.
			// Mixed spins the sprites in opposite directions.
			m_Rotation = roatateDegreePerSecond * m_Speed * Time.deltaTime;
			if(m_RotateMixed)
			{
				m_InnerSprite.gameObject.transform.Rotate(new Vector3(0,0,m_Rotation));
				m_OuterSprite.gameObject.transform.Rotate(new Vector3(0,0,-m_Rotation));
			}
			else if(m_RotateClockWise)
			{
				m_InnerSprite.gameObject.transform.Rotate(new Vector3(0,0,-m_Rotation));
				m_OuterSprite.gameObject.transform.Rotate(new Vector3(0,0,-m_Rotation));
			}
			else
			{
				m_InnerSprite.gameObject.transform.Rotate(new Vector3(0,0,m_Rotation));
				m_OuterSprite.gameObject.transform.Rotate(new Vector3(0,0,m_Rotation));
			}
			if(m_Rotation > MAX_ROTATION_LIMIT)
				m_Rotation = 0;
		}
	}	
}
