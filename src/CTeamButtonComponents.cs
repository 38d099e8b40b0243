/*
 * Drives one team button's label and sprite widgets: a name, a rating and four stat bars whose
 * heights come from percentages scaled against MAX_HEIGHT_GRAPH. Each setter writes straight to
 * its widget, so callers can update them in any order.
 */
using UnityEngine;

public class CTeamButtonComponents : MonoBehaviour
{
    //////////////////////////////////////////////////////

    public UILabel m_TeamName;
    public UILabel m_TeamRating;
    public UISprite m_PowerStrip;
    public UISprite m_AbilityStrip;
    public UISprite m_AccuracyStrip;
    public UISprite m_FitnessStrip;
    public UISprite m_TeamIconSprite;
    public UISprite m_GlowSprite;
    public UISprite m_BlackTransparentSprite;

    /// <summary>
    /// Bar height at 100 percent. Inputs above 100 give bars taller than this.
    /// </summary>
    public int MAX_HEIGHT_GRAPH = 44;
////////////////////////////////////////////////////
    public void
    SetTeamName(string a_teamName)
    {
        m_TeamName.text = a_teamName;
    }

///////////////////////////////////////////////////
    public void
    SetTeamRating(int a_rating)
    {
        m_TeamRating.text = "Team Rating : " + a_rating;
    }

/////////////////////////////////////////////////
    public void
    SetHeightPowerStrip(float a_percentage)
    {
        // The product is cast to int before the integer division by 100. For 75 percent, 44*75 =
        // 3300, which gives 33. For 50.5, it gives 2222, then 22.
        int value = (int)(MAX_HEIGHT_GRAPH * a_percentage) / 100;
        m_PowerStrip.height = value;
    }

/////////////////////////////////////////////////
    public void
    SetHeightAbility(float a_percentage)
    {
        // Uses the same scaling as the power strip.
        int value = (int)(MAX_HEIGHT_GRAPH * a_percentage) / 100;
        m_AbilityStrip.height = value;
    }
/////////////////////////////////////////////////

    public void
    SetHeightAccuracy(float a_percentage)
    {
        int value = (int)(MAX_HEIGHT_GRAPH * a_percentage) / 100;
        m_AccuracyStrip.height = value;
    }
/////////////////////////////////////////////////

    public void
    SetHeightFitness(float a_percentage)
    {
        int value = (int)(MAX_HEIGHT_GRAPH * a_percentage) / 100;
        m_FitnessStrip.height = value;
    }
/////////////////////////////////////////////////

   
}
