/*
 * Fills the popup's heading and message, then shows exactly one of its two OK buttons: the warning
 * one when warning is true, otherwise the gift one.
 */
using UnityEngine;

public class CSuperStarOfTheDayMessagePopUp : MonoBehaviour {

	public UILabel m_HeadingText;
	public UILabel m_MessageText;

	public GameObject m_warningOk;
	public GameObject m_giftOk;

	public void SetInformation(bool warning,string heading, string msg)
	{
		m_HeadingText.text = heading;
		m_MessageText.text = msg;
		if (warning) {
			m_warningOk.SetActive (true);
			m_giftOk.SetActive (false);
		} else {
			m_warningOk.SetActive (false);
			m_giftOk.SetActive (true);
		}
	}
}
