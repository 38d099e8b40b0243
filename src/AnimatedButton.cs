/*
 * Gives an NGUI button a press animation: holding it shrinks it to 0.95 scale, and releasing grows
 * it to 1.1 and then back to 1.0 before the real click is sent through base.OnClick. OnPress
 * starts the shrink and claims the shared CGameSettings.m_CurrentButtonInUse flag. OnClick only
 * notes an early release, and one-shot tween callbacks chain each step to
 * ScaleUpAnimationCompleted, which frees the flag. Unlike the sliding variants, ResetButton here
 * runs at once rather than after a delay.
 */
using UnityEngine;

public class AnimatedButton : UIButton
{
    private static AnimatedButton buttonInUse = null;

    public static string lastButtonClicked;
	
    private float halfTime;
	private float quaterTime;

	private float m_FactorOne= 0.95f;
	private float m_FactorTwo = 1.1f;
	private float m_FactorNormal= 1.0f;
	
    /// <summary>
    /// Initialise derives halfTime, 0.1 s, for the shrink and quaterTime, 0.1 / 1.5 ≈ 0.067 s, for
    /// each of the two grow steps, so the release bounce takes about 0.13 s.
    /// </summary>
    private float totalAnimationTime = 0.2f; 

	private bool startAnimation;
	
	private bool startScaleDnAnimation;
	private bool startScaleUpAnimation;

	private bool scaleDnAnimationDone;
	private bool scaleUpAnimationDone;
	
	private bool allAnimtionDone;
	private bool upClickComeBeforeAnimationDone;

	private bool dragInsideButton = true;
	private bool isSomeThingWentWrong;

	void Awake() {
	}
	
	void Start() {
		
	}
	
    void Initialise() {

		halfTime = totalAnimationTime / 2 ;
		quaterTime = halfTime/1.5f;
		
		startAnimation = false;
		startScaleDnAnimation = false;
		startScaleUpAnimation = false;
		scaleDnAnimationDone = false;
		scaleUpAnimationDone = false;
		
		allAnimtionDone = false;
		upClickComeBeforeAnimationDone = false;
		
		dragInsideButton = true;
		isSomeThingWentWrong = false;

		gameObject.transform.localScale = Vector3.one;
	}


    /// <summary>
    /// Runs immediately: it snaps the scale to one and frees the shared flag, though a scale tween
    /// already running keeps driving the scale until it ends.
    /// </summary>
    void ResetButton(){
        Initialise();
        CGameSettings.m_CurrentButtonInUse = false;
    }
	
	protected override void OnDragOver()
	{
		dragInsideButton = true;
	}
	
	protected override void OnDragOut()
	{
		dragInsideButton = false;
		CGameSettings.m_CurrentButtonInUse = false;
	}
	
	protected override void OnPress(bool isPressed)
	{
		if (buttonInUse != null && buttonInUse != this)
		{
			if (DebugUtils.Enable) DebugUtils.Log( "111 Return in ON PRESS()");
			return;
		}
		
		if (isPressed && !startAnimation) 
		{
			// The shared flag is checked here rather than in the outer condition, so a press
			// blocked by another button returns without reaching the reset branch below.
			if (CGameSettings.m_CurrentButtonInUse)
			{
				if (DebugUtils.Enable) DebugUtils.Log("111 Return in ON PRESS()");
				return;
			}
			
			Initialise();
			startAnimation = true;
			startScaleDnAnimation = true;
			
			if (DebugUtils.Enable) DebugUtils.Log("StartScaleDownAnimation ");
			StartScaleDownAnimation();
			CGameSettings.m_CurrentButtonInUse = true;
		}
		else if(startAnimation && scaleDnAnimationDone && !upClickComeBeforeAnimationDone)
		{
			
			if (DebugUtils.Enable) DebugUtils.Log( " Animation progress  ", 5);
			// This is a release after the shrink finished and before any release was recorded, so
			// the grow steps play now.
			StartScaleUpAnimation();
		}
		else if(gameObject.activeInHierarchy)
		{
			if (DebugUtils.Enable) DebugUtils.Log( "Button OnPress 555 IF ", 5);
			// Any other event, such as a release while still shrinking, resets at once; if OnClick
			// then marks the release, the shrink callback still plays the grow steps.
			ResetButton();
		}
		
    }

	protected override void OnClick()
	{
		if (DebugUtils.Enable) DebugUtils.Log("****************************************** OnClick () = "+ buttonInUse, 5);

		if (buttonInUse != null && buttonInUse != this)
		{
			if (DebugUtils.Enable) DebugUtils.Log( "111 Return in ON Click()");
			return;
		}


        if (allAnimtionDone)
        {

        }
        else
        {
            upClickComeBeforeAnimationDone = true;
        }
    }


	//scaling down button ( Reducing button size ).
	
	void StartScaleDownAnimation() {
		
        if (DebugUtils.Enable) DebugUtils.Log("StartScaleDownAnimation 1" + " halfTime = " + halfTime, 5);
        TweenScale tweenScale = TweenScale.Begin(gameObject, halfTime, new Vector3(m_FactorOne, m_FactorOne, m_FactorOne));
		EventDelegate.Add(tweenScale.onFinished, ScaleDownAnimationCompleted, true);
	}
	//Animation for UP Button clicked - after down scaling of selected button is over. Now scaling up animation.
	void ScaleDownAnimationCompleted() {

        if (DebugUtils.Enable) DebugUtils.Log("ScaleDownAnimationCompleted 2", 5);
		scaleDnAnimationDone = true;
        if (upClickComeBeforeAnimationDone) {
            StartScaleUpAnimation();
        }

    }

	void StartScaleUpAnimation() {


        if (DebugUtils.Enable) DebugUtils.Log("StartScaleUpAnimation 3" + " quaterTime = " + quaterTime, 5);
        TweenScale tweenScale = TweenScale.Begin(gameObject, quaterTime, new Vector3(m_FactorTwo, m_FactorTwo, m_FactorTwo));
		EventDelegate.Add(tweenScale.onFinished, ScaleUpIntermediateAnimationCompleted, true);
	}
	
	void ScaleUpIntermediateAnimationCompleted() {

		TweenScale tweenScale = TweenScale.Begin(gameObject, quaterTime, new Vector3(m_FactorNormal, m_FactorNormal, m_FactorNormal));
		EventDelegate.Add(tweenScale.onFinished, ScaleUpAnimationCompleted,true);



    }
	//Animation for UP Button clicked - after scaling up of selected button is over.
    void ScaleUpAnimationCompleted()
    {

        if (true) DebugUtils.Log("ScaleUpAnimationCompleted 5", 5);
		scaleUpAnimationDone = true;
		allAnimtionDone = true;

		startAnimation = false;
        upClickComeBeforeAnimationDone = false;
        
		// OnClick here only passes its guard, because allAnimtionDone is already true and no flag
		// changes.
		OnClick();

		// After a drag out the animation still completes, but no click is sent.
		if (dragInsideButton) {
			buttonInUse = null;
		
			CGameSettings.m_CurrentButtonInUse = false;
			base.OnClick();
		}



	}


}
