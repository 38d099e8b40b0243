/*
 * Fills one team's deck summary card: team name and flag from the CGameSettings tables, a rating
 * line, a points fraction and four stat bars. Each bar setter stores its percentage, writes it as
 * "N%" and sizes its sprite in proportion to a fixed full width.
 */
using UnityEngine;

public class CDeckSpecification : MonoBehaviour 
{
    public int                  m_id;
	public                      UISprite m_BgSprite;
	public                      UISprite m_BgGlowSprite;
	[SerializeField]
	public                      UISprite m_CountryFlag;
	[SerializeField]
	public                      UILabel m_CountryName;
	[SerializeField]
	public                      UILabel m_TeamRatingLabel;
	[SerializeField]
	public                      UILabel m_TeamPoints;
	[SerializeField]
	public                      UISprite m_PowerSprite;
	[SerializeField]
	public                      UISprite m_AbilitySprite;
	[SerializeField]
	public                      UISprite m_AccuracySprite;
	[SerializeField]
    public                      UISprite m_FitnessSprite;
    [SerializeField]
    public                      int m_PowerPercentage;
    [SerializeField]
    public                      int m_AbilityPercentage;
    [SerializeField]
    public                      int m_AccuracyPercentage;
    [SerializeField]
    public                      int m_FitnessPercentage;
    /// <summary>
    /// Sprite width of a full bar, at 100 percent.
    /// </summary>
    private int fillBarMaxLength = 168;
    public                      UILabel m_PowerLabel;
    public                      UILabel m_AbilityLabel;
    public                      UILabel m_AccuracyLabel;
    public                      UILabel m_FitnessLabel;

    public void SetTeamNameAndFlag(int a_id)
    {
        // Both names come from column 0 of the tables, so a_id must be a valid row.
        m_CountryName.text = CGameSettings.TeamName[a_id, 0];
        m_CountryFlag.spriteName = CGameSettings.TeamFlagName[a_id, 0];
    }

    public void SetTeamRating(int a_rating)
    {
        m_TeamRatingLabel.text = "TEAM RATING " + a_rating;
    }

    public void SetTeamPoint(int a_point, int a_max)
    {
        // e.g. a_point 7 and a_max 10 display "7/10".
        m_TeamPoints.text = a_point + "/" + a_max;
    }

    public void SetPowerFillBar(int a_per)
    {
        m_PowerPercentage = a_per;
        m_PowerLabel.text = "" + m_PowerPercentage + "%";
        // Multiplying before dividing keeps integer precision: 50 gives 168 * 50 / 100 = 84, and
        // 33 gives 5544 / 100 = 55. Values above 100 make the bar wider than the full width.
        m_PowerSprite.width = fillBarMaxLength * a_per / 100;
    }

    public void SetAbilityFillBar(int a_per)
    {
        m_AbilityPercentage = a_per;
        m_AbilityLabel.text = "" + m_AbilityPercentage + "%";
        m_AbilitySprite.width = fillBarMaxLength * a_per / 100;
    }

    public void SetAccuracyFillBar(int a_per)
    {
        m_AccuracyPercentage = a_per;
        m_AccuracyLabel.text = "" + m_AccuracyPercentage + "%";

        m_AccuracySprite.width =  fillBarMaxLength * a_per / 100;
    }

    public void SetFitnessFillBar(int a_per)
    {
        m_FitnessPercentage = a_per;
        m_FitnessLabel.text = "" + m_FitnessPercentage + "%";
        m_FitnessSprite.width = fillBarMaxLength * a_per / 100;
    }

}
