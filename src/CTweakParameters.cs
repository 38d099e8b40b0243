/*
 * Runs an in-game panel for typing batting and bowling numbers. OnEditAttributeClick opens the
 * panel on the batsman tab, and the tab handlers switch which content group is shown. The apply
 * methods parse the input labels into the public fields. Any parse failure shows the error popup,
 * which CloseErrorPopup hides again.
 */
using UnityEngine;

public class CTweakParameters : MonoBehaviour
{
    public GameObject m_mainContainer;
    public UIButton m_batmansTab;
    public UIButton m_bowlerTab;
    public UIButton m_fielderTab;
    public GameObject m_batsmanContent;
    public GameObject m_bowlerContent;
    public GameObject m_fielderContent;
    public GameObject m_errorPopup;
    #region Input Fields
    public UIInput m_strength;
    public UIInput m_elevation;
    public UIInput m_timing;
    public UIInput m_timingDropAngle;
    public UIInput m_inline;

    public UIInput m_speed;
    public UIInput m_swingAngle;
    public UIInput m_accuracy;
    #endregion

    #region Variables
    public float Speed;
    public float SwingAngle;
    public int Accuracy;
    public float Strength;
    public float Elevation;
    public float Timing;
    public float TimingDropAngle;
    public float Inline;
    #endregion
    /// <summary>
    /// Set in Awake to the instance that awakened most recently.
    /// </summary>
    public static CTweakParameters Instance;

    void Awake()
    {
        Instance = this;

        // These hint texts sit in the labels that the apply methods parse, so applying before
        // typing a number fails to parse and opens the error popup.
        m_speed.label.text = "Enter speed in Km/h";
        m_swingAngle.label.text = "Please Enter values between 0 to 5";
        m_accuracy.label.text = "Please Enter values between 0 to 100";

        // The panel starts hidden until OnEditAttributeClick opens it.
        NGUITools.SetActive(m_mainContainer, false);
    }

    void Start()
    {
        
    }
    /// <summary>
    /// Hides all three content groups; each tab handler calls this first, so exactly one group is
    /// visible afterwards.
    /// </summary>
    void ResetButtons()
    {
        NGUITools.SetActive(m_batsmanContent, false);
        NGUITools.SetActive(m_bowlerContent, false);
        NGUITools.SetActive(m_fielderContent, false);
    }
	public void OnBatsmanTabSelected()
    {
        ResetButtons();
        NGUITools.SetActive(m_batsmanContent, true);
    }
	public void OnBowlerTabSelected()
    {
        ResetButtons();
        NGUITools.SetActive(m_bowlerContent, true);
    }
	public void OnFielderTabSelected()
    {
        ResetButtons();
        NGUITools.SetActive(m_fielderContent, true);
    }
    public void ApplyBattingAttributes()
    {
        
        // Fields are assigned in order, so if a later label fails to parse, the earlier fields
        // keep their new values and the rest keep their old ones.
        try
        {
            Strength = float.Parse(m_strength.label.text.ToString());
            Elevation = float.Parse(m_elevation.label.text.ToString());
            Timing = float.Parse(m_timing.label.text.ToString());
            TimingDropAngle = float.Parse(m_timingDropAngle.label.text.ToString());
            Inline = float.Parse(m_inline.label.text.ToString());
        }
        catch (System.Exception)
        {
            NGUITools.SetActive(m_errorPopup, true);
        }


    }
    /// <summary>
    /// Applies the fielding attributes.
    /// </summary>
	public void ApplyFieldingAttributes()
    { 

    }
    /// <summary>
    /// Applies the bowling attributes.
    /// </summary>
    public void ApplyBowlingAttributes()
    {

        DebugUtils.Log("Speed: " + m_speed.label.text.ToString());
        DebugUtils.Log("SwingAngle: " + m_swingAngle.label.text.ToString());
        DebugUtils.Log("Accuracy: " + m_accuracy.label.text.ToString());

        try
        {
            Speed = float.Parse(m_speed.label.text.ToString());

            SwingAngle = float.Parse(m_swingAngle.label.text.ToString());

            // Clamps the value to the 0 to 5 range given in the hint: 7.2 becomes 5 and -1 becomes
            // 0.
            SwingAngle = (SwingAngle >= 5.0f) ? 5.0f : SwingAngle;

            SwingAngle = (SwingAngle <= 0.0f) ? 0.0f : SwingAngle;

            // Accuracy uses int.Parse, so a value like 50.5 throws and opens the error popup after
            // Speed and SwingAngle have already been updated.
            Accuracy = int.Parse(m_accuracy.label.text.ToString());
        }
        catch (System.Exception)
        {
            NGUITools.SetActive(m_errorPopup, true);
        }

        
              

    }
    /// <summary>
    /// Closes the error popup.
    /// </summary>
    public void CloseErrorPopup()
    {
        NGUITools.SetActive(m_errorPopup, false);
    }
    /// <summary>
    /// Tweaking In game effect
    /// </summary>
    public void OnEditAttributeClick()
    {
        NGUITools.SetActive(m_mainContainer, true);
        // The popup is hidden on open so that an error left over from the last use does not show.
        NGUITools.SetActive(m_errorPopup, false);
        ResetButtons();
        NGUITools.SetActive(m_batsmanContent, true);
    }
    /// <summary>
    /// Closes the main container.
    /// </summary>
    public void CloseMainContainer()
    {
        NGUITools.SetActive(m_mainContainer, false);
    }   
}
