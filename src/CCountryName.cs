/*
 * Holds a country's label, button and id, and lets callers attach click handlers to that button.
 */
using UnityEngine;

public class CCountryName : MonoBehaviour {

	public UILabel c_name;
	public UIButton m_ThisButton;
	public int c_id;


	public void CountrySelected()
	{
	}

    public void AddEventDelegate(EventDelegate aEventDelegate)
    {
        m_ThisButton.onClick.Add(aEventDelegate);
    }

}
