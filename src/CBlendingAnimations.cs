/*
 * Drives a UI tool that plays one fielder animation and then moves into a second one, using
 * choices made in popups and input fields. Start fills the popups with clip and mode names and
 * sets each clip's wrap mode. OnPlayAnimation plays the first clip, and a coroutine waits for that
 * clip's length before crossfading, blending or queueing the second. The enum names double as clip
 * names, so they must match the clips on the Animation component.
 */
using UnityEngine;
using System.Collections;

/**
@pattern None 

@description: This script is used to blend and crossfade animations
 */
public class CBlendingAnimations : MonoBehaviour {

    /// <summary>
    /// Names listed in the mode popup; PlaySecondAnimation compares the popup's text against these
    /// names.
    /// </summary>
    public enum EAnimationType {
         CrossFade,
         Blend,
         CrossFadeQueued
    }
    
    /// <summary>
    /// Each name is used directly as a clip name on the Animation component, both in the popups and
    /// for wrap modes.
    /// </summary>
    public enum EFielderAnimation {
         fielder_run,
         fielder_pick_1,
         fielder_pick_3,
         fielder_throw_0,
         fielder_throw_1,
         fielder_throw_3
    }

	//Blending Value
	private float m_CrossFadeValue;
    /// <summary>
    /// Used only in Blend mode as the fade length; m_CrossFadeValue is the fade length in the other
    /// modes and the target weight in Blend.
    /// </summary>
    private float m_FadeValue;
    /// <summary>
    /// Supplies the horizontal x and z position that is combined with this object's own height
    /// after the second animation starts.
    /// </summary>
    public Transform m_RelativeTransform;
    #region PUBLIC_MEMBERS_VARIABLES
    
    public UIPopupList m_FirstAnimation;
    public UIPopupList m_SecondAnimation;
    public UIPopupList m_AnimationType;
    public UIInput m_InputCrossFadeValue;
    public UIInput m_InputFadeValue;

    #endregion PUBLIC_MEMBERS_VARIABLES

    #region PRIVATE_MEMBERS_VARIABLES
    #endregion PRIVATE_MEMBERS_VARIABLES

    #region PUBLIC_PROPERTIES
    #endregion PUBLIC_PROPERTIES
	
    void Start() {
        m_FirstAnimation.items.Add(EFielderAnimation.fielder_run.ToString());
        m_FirstAnimation.items.Add(EFielderAnimation.fielder_pick_1.ToString());
        m_FirstAnimation.items.Add(EFielderAnimation.fielder_pick_3.ToString());
        m_FirstAnimation.items.Add(EFielderAnimation.fielder_throw_0.ToString());
        m_FirstAnimation.items.Add(EFielderAnimation.fielder_throw_1.ToString());
        m_FirstAnimation.items.Add(EFielderAnimation.fielder_throw_3.ToString());

        m_SecondAnimation.items.Add(EFielderAnimation.fielder_run.ToString());
        m_SecondAnimation.items.Add(EFielderAnimation.fielder_pick_1.ToString());
        m_SecondAnimation.items.Add(EFielderAnimation.fielder_pick_3.ToString());
        m_SecondAnimation.items.Add(EFielderAnimation.fielder_throw_0.ToString());
        m_SecondAnimation.items.Add(EFielderAnimation.fielder_throw_1.ToString());
        m_SecondAnimation.items.Add(EFielderAnimation.fielder_throw_3.ToString());
         
        m_AnimationType.items.Add(EAnimationType.CrossFade.ToString());
        m_AnimationType.items.Add(EAnimationType.Blend.ToString());
        m_AnimationType.items.Add(EAnimationType.CrossFadeQueued.ToString());

        // Run loops; every other clip plays once, so it has ended by the time the second animation
        // starts.
        GetComponent<Animation>()[EFielderAnimation.fielder_run.ToString()].wrapMode = WrapMode.Loop;
        GetComponent<Animation>()[EFielderAnimation.fielder_pick_1.ToString()].wrapMode = WrapMode.Once;
        GetComponent<Animation>()[EFielderAnimation.fielder_pick_3.ToString()].wrapMode = WrapMode.Once;
        GetComponent<Animation>()[EFielderAnimation.fielder_throw_0.ToString()].wrapMode = WrapMode.Once;
        GetComponent<Animation>()[EFielderAnimation.fielder_throw_1.ToString()].wrapMode = WrapMode.Once;
        GetComponent<Animation>()[EFielderAnimation.fielder_throw_3.ToString()].wrapMode = WrapMode.Once;
     }

	/// <summary>
	/// Delegate of add On UI button first of two
	/// </summary>
	void OnPlayAnimation() {
		// Resets the object to the world origin before each run.
		transform.position = Vector3.zero;
        PlayAnimation(m_FirstAnimation.value.ToString());
    }

	/// <summary>
	/// Play the first animation
	/// </summary>
	void PlayAnimation(string a_AnimName) {
		GetComponent<Animation>().Play(a_AnimName);
		// The wait uses the length of the clip just played, so the
		// second animation starts when that clip would end.
		StartCoroutine(PlaySecondAnimation(GetComponent<Animation>()[a_AnimName].length));
	}

	/// <summary>
	/// Plays the second animation.
	/// </summary>
	private IEnumerator PlaySecondAnimation(float a_Time) {
         
        // Example: a first clip 1.2 s long makes the second start 1.2 s later.
        yield return new WaitForSeconds(a_Time);

        if (m_AnimationType.value.ToString() == EAnimationType.Blend.ToString()) {
            // float.Parse throws on empty or non-numeric input, which ends the coroutine before
            // any second animation plays.
            m_CrossFadeValue = float.Parse(m_InputCrossFadeValue.value);
            m_FadeValue = float.Parse(m_InputFadeValue.value);
            // Animation.Blend takes the cross-fade input as target weight and the fade input as
            // fade length, so 0.5 and 0.3 bring the second clip to half weight over 0.3 s.
            GetComponent<Animation>().Blend(m_SecondAnimation.value.ToString(), m_CrossFadeValue, m_FadeValue);
        }
        else if (m_AnimationType.value.ToString() == EAnimationType.CrossFadeQueued.ToString()) {
            m_CrossFadeValue = float.Parse(m_InputCrossFadeValue.value);
            // PlayNow starts the crossfade at once instead of waiting for the current clip to
            // finish.
            GetComponent<Animation>().CrossFadeQueued(m_SecondAnimation.value.ToString(), m_CrossFadeValue, QueueMode.PlayNow);
        }
        else {
            // Any other selection, CrossFade or none at all, falls back to a plain crossfade
            // lasting the input value in seconds.
            m_CrossFadeValue = float.Parse(m_InputCrossFadeValue.value);
            GetComponent<Animation>().CrossFade(m_SecondAnimation.value.ToString(), m_CrossFadeValue);
        }

        // Takes x and z from m_RelativeTransform but keeps this object's own height.
        Vector3 a_Vect = new Vector3(m_RelativeTransform.position.x, transform.position.y, m_RelativeTransform.position.z);
        Vector3.Lerp(a_Vect, transform.position, 0.15f);
	}
    #region TEST_FUNCTIONS
    private void Print(string str) {
    }
    #endregion TEST_FUNCTIONS
}
