/*
 * Shows a team tab button with a flag and label; selecting turns on the selected sprite and makes
 * the label black, while deselecting turns it off and makes the label white.
 */
using UnityEngine;

public class CDeckSprite : MonoBehaviour 
{
    public int m_id;
    public UISprite m_FlagSprite;
    public UILabel m_TeamLabel;
    public UISprite m_SelectedSprite;
    public UISprite m_NonSelectedSprite;

    public void SelectButton()
    {
        NGUITools.SetActive(m_SelectedSprite.gameObject, true);
        NGUITools.SetActive(m_NonSelectedSprite.gameObject, true);
        m_TeamLabel.color = Color.black;
    }

    public void DeSelectButton()
    {
        NGUITools.SetActive(m_SelectedSprite.gameObject, false);
        NGUITools.SetActive(m_NonSelectedSprite.gameObject, true);
        m_TeamLabel.color = Color.white;
    }

}
