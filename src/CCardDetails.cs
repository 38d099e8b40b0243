/*
 * Wraps a card's button so callers can attach click handlers to it and get the component back.
 */
using UnityEngine;

public class CCardDetails : CObjectBehaviour 
{
	public UIButton m_ThisButton;

	public CCardDetails p_ThisCardDetils {
		get {
			return this;
		}
	}

	public void AddEventDelegate(EventDelegate aEventDelegate)
	{
			m_ThisButton.onClick.Add(aEventDelegate);
	}
}
