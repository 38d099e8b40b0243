/*
 * Animates an NGUI next button by sliding it 10 units right on press and, on release, 10 units
 * left and back to the rest position before base.OnClick sends the real click. Unlike the
 * tween-callback variants, each step is chained with Invoke timed to the tween length, so the next
 * step fires after halfTime whether or not the tween has finished. The shared
 * CGameSettings.m_CurrentButtonInUse flag makes other animated buttons ignore presses until
 * completion, a drag out or the delayed ResetButton clears it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AnimatedNextButton : UIButton
{
    private static AnimatedNextButton buttonInUse = null;
    
    public static string lastButtonClicked;


    private Vector3 m_NormalPoitions;

    private float halfTime;
    private float quaterTime;

    private float m_MoveLeftFactor = 10f;
    private float m_MoveRightFactor = 10f;
    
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
	
    /// <summary>
    /// The rest position is read from wherever the button is now, so this must run before any slide
    /// moves it.
    /// </summary>
    void Initialise() {

		m_NormalPoitions = transform.localPosition;
        if (DebugUtils.Enable) DebugUtils.Log( "m_NormalPoitions :: " + m_NormalPoitions.x + " :: " + m_NormalPoitions.y + " :: " + m_NormalPoitions.z);
		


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

		gameObject.transform.localPosition = m_NormalPoitions;
	}


    /// <summary>
    /// Waits 0.4 s, twice the animation time, before restoring state and freeing the shared flag.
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
            return;
	
		// Starting a sequence needs a press, no running sequence and a free shared flag.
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
			StartCoroutine(ResetButton());
		}
		
	}
	
	protected override void OnClick()
	{
		if (buttonInUse != null && buttonInUse != this)
			return;


        if (allAnimtionDone)
        {

        }
        else
        {
            upClickComeBeforeAnimationDone = true;
        }
    }


	void StartScaleDownAnimation() {
		
        TweenPosition tweenPos = TweenPosition.Begin(gameObject, halfTime,
                                                     new Vector3(transform.localPosition.x + m_MoveLeftFactor, transform.localPosition.y, transform.localPosition.z));

        // With totalAnimationTime at 0.2, halfTime is 0.1 s, so the completion step runs 0.1 s
        // after the slide starts, matching the tween's duration.
        Invoke("ScaleDownAnimationCompleted", halfTime);
	}

	void ScaleDownAnimationCompleted() {

		scaleDnAnimationDone = true;
       
        if (upClickComeBeforeAnimationDone) {
            StartScaleUpAnimation();
        }



    }

	void StartScaleUpAnimation() {

        TweenPosition tweenPos = TweenPosition.Begin(gameObject, halfTime,
                                                     new Vector3(transform.localPosition.x - m_MoveRightFactor, transform.localPosition.y, transform.localPosition.z));
        
		Invoke("ScaleUpIntermediateAnimationCompleted", halfTime);
	}
	
	void ScaleUpIntermediateAnimationCompleted() {
		
        TweenPosition tweenPos = TweenPosition.Begin(gameObject, halfTime,
                                                     m_NormalPoitions);
        // Invoke timers are separate from coroutines, so StopAllCoroutines does not cancel these
        // pending steps.
        Invoke("ScaleUpAnimationCompleted", halfTime);



    }

    void ScaleUpAnimationCompleted()
    {

		scaleUpAnimationDone = true;
		allAnimtionDone = true;

		startAnimation = false;
        upClickComeBeforeAnimationDone = false;
        
		OnClick();

		// The delayed reset is stopped only when the click is sent; after a drag out, any pending
		// reset still runs.
		if (dragInsideButton) {
            StopAllCoroutines();
			buttonInUse = null;
		
			CGameSettings.m_CurrentButtonInUse = false;
			base.OnClick();
		}
    }
}
