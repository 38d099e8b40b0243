/*
 * Builds a list of objective and achievement rows with a gold total. Call UpdateDailyObjs first,
 * because it starts a fresh combined list, then UpdateAchievements, which appends to that list,
 * then UpdatePanel to create the rows and sum their gold. StartAnimation then counts the total
 * label down to zero. M_TempCombinedList and m_TempGold carry state between these calls.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/**
* CWorldTourCupAchivAddDailyObjPanelControler.cs
* 
* @Purpose: World Tour Cup Panel Controller script for Daily Objectives and Achievments
*
* @Created: 2014/04/02
* 
**/

public class CWorldTourCupAchivAndDailyObjPanelControler : CObjectBehaviour 
{
	public UIGrid m_GridStripsHolder;
	public GameObject m_Strips;
	public UILabel m_TotalGold;
	private int m_TempGold;

	public List<CObjectiveNode> M_TempCombinedList;
	public UILabel m_PanelHeadingText;

	public void UpdateDailyObjs(List<CObjectiveNode> m_ListOfDailyObjectives)
	{
		// Replacing the list here drops entries from any earlier round, so this has to run before
		// UpdateAchievements.
		M_TempCombinedList = new List<CObjectiveNode>();

		if (m_ListOfDailyObjectives != null && m_ListOfDailyObjectives.Count > 0)
		{
			// The heading is set only when daily objectives are passed in; otherwise
			// UpdateAchievements chooses it.
			m_PanelHeadingText.text = "OBJECTIVES";
			for (int i = 0; i < m_ListOfDailyObjectives.Count; i++)
			{
				if (m_ListOfDailyObjectives[i] != null)
				{
					M_TempCombinedList.Add(m_ListOfDailyObjectives[i]);
				}
			}
		}
	}

	public void UpdateAchievements( List<CObjectiveNode> m_ListOfAchievements)
	{
		// An empty combined list means no daily objective was kept, so the heading becomes
		// "ACHIEVEMENTS" even when no achievements are passed either.
		if (  M_TempCombinedList == null || M_TempCombinedList.Count <= 0)
		{
			M_TempCombinedList = new List<CObjectiveNode>( );
			m_PanelHeadingText.text = "ACHIEVEMENTS";
		}

		else if (m_ListOfAchievements != null && m_ListOfAchievements.Count > 0)
		{
			m_PanelHeadingText.text = "ACHIEVEMENTS AND OBJECTIVES";
		}

		if (m_ListOfAchievements != null && m_ListOfAchievements.Count > 0)
		{
			for (int i = 0; i < m_ListOfAchievements.Count; i++)
			{
				if (m_ListOfAchievements[i] != null)
				{
					M_TempCombinedList.Add(m_ListOfAchievements[i]);
				}
			}
		}
	}
	public void UpdatePanel()
	{
		// Resetting here makes the total count only the rows built in this call.
		m_TempGold = 0;
		m_TotalGold.text = string.Empty;
		List<CWorldTourCupAchievementsDailyObjStrip> tempStripInstances = new List<CWorldTourCupAchievementsDailyObjStrip>();
		if (M_TempCombinedList != null && M_TempCombinedList.Count > 0)
		{
			for (int i = 0; i < M_TempCombinedList.Count; i++)
			{	
				if (M_TempCombinedList[i] != null)
				{
					// Each non-null node gets a new child of the grid made from the m_Strips
					// prefab.
					GameObject tempStripBase = NGUITools.AddChild(m_GridStripsHolder.gameObject, m_Strips);
					tempStripInstances.Add(tempStripBase.GetComponent<CWorldTourCupAchievementsDailyObjStrip>());
					
					tempStripInstances[i].UpdateStripData(M_TempCombinedList[i]);
				}
			}
		}

		for (int i = 0; i < tempStripInstances.Count; i++)
		{
			// Gold is read back from each row, so rows worth 5 and 10 give a label of "15".
			m_TempGold+=tempStripInstances[i].M_iGold;
			m_TotalGold.text  = m_TempGold.ToString();
		}
		// Lays out the newly added children in the grid.
		m_GridStripsHolder.Reposition();
	}

	public void StartAnimation()//animation done
	{
		// Uses m_TempGold as it is now, so call this after UpdatePanel.
		StartCoroutine( StartNumberAnimation(m_TotalGold,m_TempGold) );
	}
	private IEnumerator StartNumberAnimation(UILabel a_Label,int a_Value)
	{
		yield return new WaitForSeconds(1.0f);
		float totalTime = 0.6f;
		float counter = 0.0f;
		while( counter < totalTime)
		{
			int no = a_Value;
			// After a one-second wait the value falls linearly to 0 over 0.6 s, so with 100 and a
			// counter of 0.3 the label shows 50.
			no = (int)Mathf.Lerp(a_Value, 0, (counter / totalTime));
			a_Label.text = no.ToString();
			counter += Time.fixedDeltaTime;
			yield return null;
		}
		// The loop can end before the lerp reaches 0, so the final text is set directly.
		a_Label.text = "0";
	}
}
