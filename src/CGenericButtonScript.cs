using UnityEngine;

/// <summary>
/// Button that sends its page name, nature and animation type as a string array instead of NGUI's
/// default message argument.
/// </summary>
public class CGenericButtonScript : UIButtonMessage
{
    public enum ButtonNature
    {
        Transit = 0,
        NonTransit = 1,
        TransitAdditive = 2
    }

    // This enum specifies from where the Page In Animation should happen
    public enum PageAnimationType
    {
        None = 0,
        LeftToRight,
        RightToLeft,
        TopToDown,
        DownToTop
    }

    // This specifies which page this button resides in.
    // Most Pages will use this.
    public string m_pageName;

    // Tells what is this button targetted for.
    // Each button in the system is either for switching 
    // the state or for doing another action within the same state.
    public ButtonNature m_ButtonNature = CGenericButtonScript.ButtonNature.Transit;

    // specifies what animation to carry out on loading of a particular
    // page. The page animation describe the animation from wherever the
    // page will move to the center.
    public PageAnimationType m_PageInAnimationType = CGenericButtonScript.PageAnimationType.None;

    // This regselt the parameters sent per unique selected button.
    private string[] m_Parameters = new string[3];

    void Awake()
    {
        // Values are captured in Awake, so inspector changes made after Awake are not sent.
        m_Parameters[0] = m_pageName.ToString();
        m_Parameters[1] = m_ButtonNature.ToString();
        // The animation type travels as its integer value, for example "2" for RightToLeft.
        m_Parameters[2] = "" + (int)m_PageInAnimationType;
    }

    public override void Send()
    {
        // An empty function name means nothing is sent.
        if (string.IsNullOrEmpty(functionName)) return;

        // With no target, the message goes to this button's own object.
        if (target == null) target = gameObject;

        if (includeChildren)
        {
            var transforms = target.GetComponentsInChildren<Transform>();

            for (int i = 0, imax = transforms.Length; i < imax; ++i)
            {
                var t = transforms[i];
                // Receivers are optional, so objects without the method are skipped silently.
                t.gameObject.SendMessage(functionName,m_Parameters, SendMessageOptions.DontRequireReceiver);
            }
        }
        else target.SendMessage(functionName,m_Parameters, SendMessageOptions.DontRequireReceiver);
    }
}
