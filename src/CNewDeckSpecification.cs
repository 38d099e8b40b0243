/*
 * Shows a country entry in a team selection list: its name, flag, owned player count and one of
 * three state sprites. SetSelected, SetSelectable and SetNonSelectable each activate exactly one
 * of those sprites and hide the other two.
 */
using UnityEngine;

public class CNewDeckSpecification : MonoBehaviour 
{
    public int                  m_id;
    [SerializeField]
    UILabel                     m_CountryName;
    [SerializeField]
    UILabel                     m_TeamAvailablePlayerLabel;
    [SerializeField]
    UISprite                    m_CountryFlagSprite;
    [SerializeField]
    UISprite                    m_CountrySelectableSprite;
    [SerializeField]
    UISprite                    m_CountryNonSelectableSprite;
    [SerializeField]
    UISprite                    m_CountrySelectedSprite;

    private int fillBarMaxLength = 168;

    public void SetTeamNameAndFlag(int a_id)
    {
        m_CountryName.text = CGameSettings.TeamName[a_id, 0];
        // The flag sprite name is the table's flag name with "-flag" appended, so the atlas needs
        // a sprite of that name.
        m_CountryFlagSprite.spriteName = CGameSettings.TeamFlagName[a_id, 0] +"-flag";
    }

    public void SetPlayerCount(int a_playerCount, int a_totalCount)
    {
        // e.g. 5 and 11 display "PLAYER YOU HAVE : 5/11".
        m_TeamAvailablePlayerLabel.text = "PLAYER YOU HAVE : "+ a_playerCount + "/" + a_totalCount;
    }

    public void SetSelected(bool a_arg)
    {
        // Passing false does nothing and the previous state sprite stays, so to change state, call
        // the setter for the new state with true.
        if(a_arg)
        {
            NGUITools.SetActive(m_CountryNonSelectableSprite.gameObject,false);
            NGUITools.SetActive(m_CountrySelectableSprite.gameObject,false);
            NGUITools.SetActive(m_CountrySelectedSprite.gameObject, true);
        }
    }

    public void SetSelectable(bool a_arg)
    {
        if (a_arg)
        {
            NGUITools.SetActive(m_CountryNonSelectableSprite.gameObject, false);
            NGUITools.SetActive(m_CountrySelectableSprite.gameObject, true);
            NGUITools.SetActive(m_CountrySelectedSprite.gameObject, false);
        }
    }

    public void SetNonSelectable(bool a_arg)
    {
        if (a_arg)
        {
            NGUITools.SetActive(m_CountryNonSelectableSprite.gameObject, true);
            NGUITools.SetActive(m_CountrySelectableSprite.gameObject, false);
            NGUITools.SetActive(m_CountrySelectedSprite.gameObject, false);
        }
    }

}
