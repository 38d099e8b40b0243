/*
 * Makes an NGUI button slide 10 units left while pressed and, on release, 10 units right and then
 * back to its rest position, sending the real click through base.OnClick only when the slide ends.
 * A press claims the shared CGameSettings.m_CurrentButtonInUse flag so other animated buttons
 * ignore input. OnClick only notes an early release, and one-shot tween callbacks chain the steps
 * to ScaleUpAnimationCompleted, which frees the flag. Releases outside that order schedule the
 * delayed ResetButton.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AnimatedBackHomeButton : UIButton
{
    private static AnimatedBackHomeButton buttonInUse = null;
    
    public static string lastButtonClicked;
	

    private Vector3 m_NormalPoitions;

    private float halfTime;
	private float quaterTime;

	private float m_MoveLeftFactor = 10f;
	private float m_MoveRightFactor = 10f;
	
    /// <summary>
    /// Initialise halves this to halfTime, 0.1 s, which is used for each of the three slide steps,
    /// so a full press and release takes about 0.3 s.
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
	
    /// <summary>
    /// The rest position is taken from the current position, so this must run while the button is
    /// at rest, before any slide moves it.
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
    /// Restores state 0.4 s later, after any running slide has ended; ScaleUpAnimationCompleted
    /// stops this coroutine if the sequence finishes first.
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
	
	/// <summary>
	/// Dragging off frees the shared flag at once, and the cleared dragInsideButton keeps
	/// ScaleUpAnimationCompleted from sending the click.
	/// </summary>
	protected override void OnDragOut()
	{
		dragInsideButton = false;
		CGameSettings.m_CurrentButtonInUse = false;
	}
	
	protected override void OnPress(bool isPressed)
	{
        if (buttonInUse != null && buttonInUse != this)
            return;
	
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
			// This is a release after the left slide ended and before any release was recorded, so
			// the return slide starts now.
			StartScaleUpAnimation();
		}
		else if(gameObject.activeInHierarchy)
		{
			// Any other event, such as a release mid-slide, schedules the reset; coroutines cannot
			// start on an inactive object, hence the check.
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
            // An early release is remembered so that ScaleDownAnimationCompleted starts the return
            // slide itself.
            upClickComeBeforeAnimationDone = true;
        }
    }


	void StartScaleDownAnimation() {
		
        TweenPosition tweenPos = TweenPosition.Begin(gameObject, halfTime,
                                                     new Vector3(transform.localPosition.x - m_MoveLeftFactor, transform.localPosition.y, transform.localPosition.z)  );
        
		EventDelegate.Add(tweenPos.onFinished, ScaleDownAnimationCompleted, true);
	}

	void ScaleDownAnimationCompleted() {

		scaleDnAnimationDone = true;
       
        if (upClickComeBeforeAnimationDone) {
            StartScaleUpAnimation();
        }

    }

	void StartScaleUpAnimation() {

        TweenPosition tweenPos = TweenPosition.Begin(gameObject, halfTime,
                                                            new Vector3(transform.localPosition.x + m_MoveRightFactor, transform.localPosition.y, transform.localPosition.z));
		EventDelegate.Add(tweenPos.onFinished, ScaleUpIntermediateAnimationCompleted, true);
	}
	
	void ScaleUpIntermediateAnimationCompleted() {

        TweenPosition tweenPos = TweenPosition.Begin(gameObject, halfTime,
                                                     m_NormalPoitions);
        EventDelegate.Add(tweenPos.onFinished, ScaleUpAnimationCompleted, true);

	}

    void ScaleUpAnimationCompleted()
    {

		scaleUpAnimationDone = true;
		allAnimtionDone = true;

		startAnimation = false;
        upClickComeBeforeAnimationDone = false;
        
		OnClick();

		// The animation has finished, so any pending delayed reset is no longer needed.
		StopAllCoroutines();

		if (dragInsideButton) {
			buttonInUse = null;
		
			CGameSettings.m_CurrentButtonInUse = false;
			base.OnClick();
		}
	}
}
