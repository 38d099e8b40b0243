/*
 * Shows one XP event row as count times per-event points, plus their product.
 */
using UnityEngine;

public class CExpEventsStripData : CObjectBehaviour
{
	public UILabel m_XpEventName;
	public UILabel m_EventCountText;
	public UILabel m_TotalEventXpPointsText;

	public int m_EventCount;
	public int m_PerEventPoints;
	public int m_TotalEventXpPoints;

	public void UpdateStripData()
	{
		// For 3 events at 50 points this gives "3x50" and "150XP".
		m_EventCountText.text = string.Format("{0}x{1}",m_EventCount,m_PerEventPoints);
		m_TotalEventXpPoints = m_PerEventPoints * m_EventCount;
		m_TotalEventXpPointsText.text = string.Format("{0}XP",m_TotalEventXpPoints);
	}
}
