/*
 * Pops a widget in from zero scale with a bounce, spins its inner and outer sprites, then shrinks
 * it away and messages a target. Each tween's finish handler starts the next step: zoom to
 * MAX_SCALE, dip to MIN_SCALE, settle at 1, wait, then zoom to zero. twScale holds the current
 * tween so each handler can unhook itself. Invoke timers set isScaleAnimationDone, which gates the
 * per-frame spin. With defaults the spin starts about 0.5s in and the zoom-out begins about 4.6s
 * in.
 */
using UnityEngine;

public class CZoomInBounceAnimation : CUIPage
{
	public GameObject m_Target;
	public string m_functionName;
	public bool isRotationRequired = true;
	public float MAX_SCALE = 1.2f;
	public float MIN_SCALE = 0.9f;
	
	public float m_ZoomInAnimationTime = 0.2f;	
	public float m_ZoomOutAnimationTime = 0.2f;
	public float m_StartRotationTime = 0.2f;
	public float m_FinishAnimationTime = 4.0f;	
	public float m_Speed = 2.0f;
	public UISprite m_InnerSprite, m_OuterSprite;
	public UILabel m_Lable;
	public UISprite GreenGlow;
	public UISprite RedGlow;
	public bool isToggleGlowRequired = false;
	public bool m_RotateClockWise = false;
	public bool m_RotateMixed = false;
	
	float m_Rotation = 0;
	bool isScaleAnimationDone = false;

	const float MAX_ROTATION_LIMIT = 360.0f;
	float roatateDegreePerSecond = 180.0f;
	TweenScale twScale;
	
	/// <summary>
	/// CUIPage's Awake calls Initialize, so the pop-in starts as soon as the object wakes.
	/// </summary>
	public override void Initialize()
	{
		base.Initialize ();
		InitialiseZoomInAnimation();
	}
	
	/// <summary>
	/// Sets the object and method that OnFinalAnimationDone messages; a null object later falls
	/// back to this one.
	/// </summary>
	public void SetTargetCallback(GameObject go,string a_functionName)
	{
		m_Target = go;
		m_functionName = a_functionName;
	}
	
	void OnButtonPressed()
	{
		InitialiseZoomInAnimation();
	}
	
	void InitialiseZoomInAnimation()
	{
		m_Rotation = 0.0f;
		isScaleAnimationDone = false;
		
		gameObject.transform.localScale = new Vector3(0.0f,0.0f,0.0f);
		twScale = TweenScale.Begin(gameObject
									,m_ZoomInAnimationTime
									,new Vector3(MAX_SCALE,MAX_SCALE,MAX_SCALE)	
									);
	
		EventDelegate.Add(twScale.onFinished,OnScaleInAnimationOver);
		
		m_InnerSprite.gameObject.transform.Rotate(new Vector3(0,0,0));
		m_OuterSprite.gameObject.transform.Rotate(new Vector3(0,0,0));
	}
	
	void InitialiseZoomOutAnimation()
	{
		twScale = TweenScale.Begin(gameObject
									,m_ZoomOutAnimationTime
									,new Vector3(0.0f,0.0f,0.0f)	
									);
		EventDelegate.Add(twScale.onFinished,OnFinalAnimationDone);
	}
	
	public void OnScaleInAnimationOver()
	{
		// Unhooks itself so a later finish of the tween doesn't restart the bounce.
		twScale.RemoveOnFinished(new EventDelegate(OnScaleInAnimationOver));
		OnScaleDown();
	}

	public void OnScaleDown()
	{		twScale = TweenScale.Begin(gameObject
									,0.1f
									,new Vector3(MIN_SCALE,MIN_SCALE,MIN_SCALE)	
									);
		
		EventDelegate.Add(twScale.onFinished,OnScaleUp);
	}
	
	public void OnScaleUp()
	{	
		twScale.RemoveOnFinished(new EventDelegate(OnScaleUp));
		
		twScale = TweenScale.Begin(gameObject
									,0.1f
									,new Vector3(1.0f,1.0f,1.0f)	
									);
		
		EventDelegate.Add(twScale.onFinished,OnScaleFinish);
		
		// Starts the spin m_StartRotationTime after the dip ends, without waiting for the settle
		// tween.
		Invoke("InvokeTriggerScaleAnimationOver" , m_StartRotationTime);		
	}
	
	public void OnScaleFinish()
	{
		twScale.RemoveOnFinished(new EventDelegate(OnScaleFinish));
		// With defaults this waits 0.2 + 4.0 = 4.2s before the zoom-out.
		Invoke("InvokeFinishAnimation" , m_StartRotationTime + m_FinishAnimationTime);
	}
	
	public void InvokeTriggerScaleAnimationOver()
	{
		isScaleAnimationDone = true;
	}
	
	public void InvokeFinishAnimation()
	{
		InitialiseZoomOutAnimation();
		isScaleAnimationDone = false;
	}
	
	public void OnFinalAnimationDone()
	{
		twScale.RemoveOnFinished(new EventDelegate(OnFinalAnimationDone));
		// No message is sent when no method name was set.
		if(string.IsNullOrEmpty(m_functionName))
			return;			
				
		if(m_Target == null)
			m_Target = gameObject;

		// Passes the string argument. DontRequireReceiver means a target without that method
		// raises no error.
		m_Target.SendMessage(m_functionName,"AnimationDone",SendMessageOptions.DontRequireReceiver);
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
			if(isRotationRequired)
			{
				// Degrees for this frame: 180 * 2 * deltaTime, which is 360 per second and about 6
				// at 60 fps. Mixed turns the two sprites in opposite directions, and clockwise
				// uses negative z.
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
				// m_Rotation is recomputed each frame rather than summed, so this only trips when
				// a single frame's step passes 360, for example when deltaTime exceeds 1s at
				// defaults.
				if(m_Rotation > MAX_ROTATION_LIMIT)
					m_Rotation = 0;
			}
		}
	}

	/// <summary>
	/// 0 shows the green glow and hides the red; any other value does the reverse. Missing sprites
	/// are skipped, and nothing happens unless isToggleGlowRequired is set.
	/// </summary>
	public void ToggleGlowIfRequired(int i)
	{
		if(isToggleGlowRequired)
		{
			if(i == 0)
			{
				if(GreenGlow != null)
					NGUITools.SetActive(GreenGlow.gameObject, true);
				if(RedGlow != null)
					NGUITools.SetActive(RedGlow.gameObject, false);
			}			
			else
			{
				if(GreenGlow != null)
					NGUITools.SetActive(GreenGlow.gameObject, false);
				if(RedGlow != null)
					NGUITools.SetActive(RedGlow.gameObject, true);
			}
		}
	}
}
