/*
 * Fills the daily bonus popup's coin label and, when present, a ticket label.
 */
using UnityEngine;

public class CDailyBonusPopUpValues : MonoBehaviour 
{
	public UILabel m_Coins;
	public UILabel m_Freeticket;

	public void SetParameter(string coins)
	{
		m_Coins.text = coins;
		if(m_Freeticket != null)
		{
			m_Coins.text = "x" + coins;

			// For example, "3" shows "x3" and "FREE TICKETS", while "1" shows "FREE TICKET".
			if(int.Parse(coins) > 1)
			{
				m_Freeticket.text = "FREE TICKETS";
			}
			else
			{
				m_Freeticket.text = "FREE TICKET";
			}
		}
	}
}
