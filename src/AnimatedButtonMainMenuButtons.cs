/*
 * Plays a subtle press animation on NGUI main menu buttons: pressing scales the button to 0.98,
 * and releasing grows it to 1.05 and back to 1.0, after which base.OnClick sends the real click.
 * Presses claim the shared CGameSettings.m_CurrentButtonInUse flag so other animated buttons
 * ignore input until ScaleUpAnimationCompleted, OnDragOut or the delayed ResetButton frees it.
 * OnClick only marks a release that arrives before the sequence ends, and the tween callbacks then
 * carry the animation to completion.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AnimatedButtonMainMenuButtons : UIButton
{
    public static AnimatedButtonMainMenuButtons buttonInUse = null;

    public static string lastButtonClicked;
	
    private float halfTime;
	private float quaterTime;

	/// <summary>
	/// These are the scale targets for the shrink and the overshoot; the rest scale must stay 1.0
	/// to match Initialise, which snaps the button to Vector3.one.
	/// </summary>
	private float m_ScaleDownFactor= 0.98f;
	private float m_ScaleUpFactor = 1.05f;
	private float m_ScaleNormalFactor= 1.0f;
	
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
    /// Resets 0.4 s later (0.2 s of animation plus a 0.2 s margin); if ScaleUpAnimationCompleted
    /// runs first, it stops this coroutine.
    /// </summary>
    IEnumerator ResetButton(){
        yield return new WaitForSeconds(totalAnimationTime + 0.2f);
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
			return;
		}
		
		// A new sequence needs a press, no sequence already running and no other animated button
		// holding the shared flag.
		if (isPressed && !startAnimation && !CGameSettings.m_CurrentButtonInUse) 
		{
			if (CGameSettings.m_CurrentButtonInUse)
			{
				return;
			}
			
			Initialise();
			startAnimation = true;
			startScaleDnAnimation = true;
			StartScaleDownAnimation();

			CGameSettings.m_CurrentButtonInUse = true;
		}
		else if(startAnimation && scaleDnAnimationDone && !upClickComeBeforeAnimationDone)
		{
			StartScaleUpAnimation();
		}
		else if(gameObject.activeInHierarchy)
		{
			// Reached on a release during the shrink or on any other out-of-order event;
			// coroutines cannot start on an inactive object, hence the check.
			StartCoroutine(ResetButton());
		}
		
    }

	protected override void OnClick()
	{
		if (buttonInUse != null && buttonInUse != this)
		{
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
		
        TweenScale tweenScale = TweenScale.Begin(gameObject, halfTime, new Vector3(m_ScaleDownFactor, m_ScaleDownFactor, m_ScaleDownFactor));
		EventDelegate.Add(tweenScale.onFinished, ScaleDownAnimationCompleted, true);
	}
	//Animation for UP Button clicked - after down scaling of selected button is over. Now scaling up animation.
	void ScaleDownAnimationCompleted() {

		scaleDnAnimationDone = true;

        if (upClickComeBeforeAnimationDone) {
            StartScaleUpAnimation();
        }
    }

	void StartScaleUpAnimation() {

        // quaterTime is about 0.067 s, so each of the two grow steps runs faster than the 0.1 s
        // shrink.
        TweenScale tweenScale = TweenScale.Begin(gameObject, quaterTime, new Vector3(m_ScaleUpFactor, m_ScaleUpFactor, m_ScaleUpFactor));
		EventDelegate.Add(tweenScale.onFinished, ScaleUpIntermediateAnimationCompleted, true);
	}
	
	void ScaleUpIntermediateAnimationCompleted() {
		TweenScale tweenScale = TweenScale.Begin(gameObject, quaterTime, new Vector3(m_ScaleNormalFactor, m_ScaleNormalFactor, m_ScaleNormalFactor));
		EventDelegate.Add(tweenScale.onFinished, ScaleUpAnimationCompleted,true);



    }
	//Animation for UP Button clicked - after scaling up of selected button is over.
    void ScaleUpAnimationCompleted()
    {
		scaleUpAnimationDone = true;
		allAnimtionDone = true;

		startAnimation = false;
        upClickComeBeforeAnimationDone = false;
        
		OnClick();

		// The animation has finished, so any pending delayed reset is no longer needed.
		StopAllCoroutines();

		// The click is sent only if the pointer stayed on the button; after a drag out the
		// animation ends without a click.
		if (dragInsideButton) {
			buttonInUse = null;
		
			CGameSettings.m_CurrentButtonInUse = false;
			base.OnClick();
		}



	}


}
