/*
 * Fills one experience row. Three known event keys get fixed display names; any other key is shown
 * with its underscores turned into spaces. The row's total is the points per event times the
 * number of occurrences.
 */
using UnityEngine;
/**
* CWorldTourCupExpPointsStrip.cs
* 
* @Purpose: World Tour Cup Experience Points Strip Script
*
* @Created: 2014/04/02
* 
**/
public class CWorldTourCupExpPointsStrip : CObjectBehaviour
{
	public UILabel m_XpEventName;
	public UILabel m_TotalEventXpPointsText;

	private int m_EventCount;
	private int m_PerEventPoints;
	private int m_TotalEventXpPoints;

	public int M_TotalEventXpPoints{get{ return m_TotalEventXpPoints;}}

	public void UpdateStripData(CEventDetailsHolder a_ExpPointsDetails)
	{
		if (a_ExpPointsDetails.m_EventName == "BattingHatrick")
		{
			m_XpEventName.text = "Boundary Hat-trick";
		}
		else if (a_ExpPointsDetails.m_EventName == "BowlingHatrick")
		{
			m_XpEventName.text = "Bowling Hat-trick";
		}

		else if (a_ExpPointsDetails.m_EventName == "Wicket_Hatrick")
		{
			m_XpEventName.text = "Wicket Hat-trick";

		}

		else{

			// Any key other than the three above reaches here unchanged except for underscores.
			m_XpEventName.text = StringFilter(a_ExpPointsDetails.m_EventName);
		}
			// For example, 20 points per event and a count of 3 give 60, shown as "60XP".
			m_TotalEventXpPoints = a_ExpPointsDetails.m_EventPoints * a_ExpPointsDetails.m_EventCount;
			m_TotalEventXpPointsText.text = string.Format("{0}XP", m_TotalEventXpPoints);
	}

	private string StringFilter(string a_Str)
	{
		a_Str = a_Str.Replace("_", " ");
		return a_Str;
	}
}
