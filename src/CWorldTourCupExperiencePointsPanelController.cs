/*
 * Makes one experience strip for each batting entry and then each bowling entry, and fills each
 * strip from its entry. It adds up the strips' totals into a label and passes the sum to the
 * experience-points system. StartAnimation later counts that label down from m_TempTotalExps.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

/**
* CWorldTourCupExperiencePointsPanelController.cs
* 
* @Purpose: Experience Points panel controller script
*
* @Created: 2014/04/02
* 
**/
public class CWorldTourCupExperiencePointsPanelController : CObjectBehaviour 
{
	public GameObject m_GridExpStripsHolder;
	public GameObject m_ExpStrips;
	public UILabel m_TotalExps;
	private int m_TempTotalExps;
	
	public void UpdateExpPointsPanel(Dictionary<e_EventTypes,CEventDetailsHolder> a_DictionaryBattings,Dictionary<e_EventTypes,CEventDetailsHolder>a_DictionaryBowling)
	{
		List<CWorldTourCupExpPointsStrip> tempStripInstances = new List<CWorldTourCupExpPointsStrip>();
		List<CEventDetailsHolder> tempDetailedList = new List<CEventDetailsHolder>();
		
		Debug.Log("a_DictionaryBattings.Count-" + a_DictionaryBattings.Count);

		// ElementAt walks the dictionary in its enumeration order, so rows appear in that order,
		// with batting rows ahead of bowling rows.
		for (int i = 0; i < a_DictionaryBattings.Count; i++)
		{
			tempStripInstances.Add(NGUITools.AddChild(m_GridExpStripsHolder, m_ExpStrips).GetComponent<CWorldTourCupExpPointsStrip>());
			tempDetailedList.Add(a_DictionaryBattings.ElementAt(i).Value);
		}
		Debug.Log("------- a_DictionaryBowling.Count----------" + a_DictionaryBowling.Count);
		for (int i = 0; i < a_DictionaryBowling.Count; i++)
		{
			tempStripInstances.Add(NGUITools.AddChild(m_GridExpStripsHolder, m_ExpStrips).GetComponent<CWorldTourCupExpPointsStrip>());
			tempDetailedList.Add(a_DictionaryBowling.ElementAt(i).Value);
		}
		
		// Strips and details were appended side by side, so index j matches each strip with its
		// entry.
		for (int j =0; j < tempDetailedList.Count; j++)
		{
			Debug.Log("------- i am for loop----------");
			
			tempStripInstances[j].UpdateStripData(tempDetailedList[j]);
			// The field is a running sum, so totals of 60 and 40 add 100 to it.
			m_TempTotalExps += tempStripInstances[j].M_TotalEventXpPoints;
			m_TotalExps.text = m_TempTotalExps.ToString();
			Debug.Log("------HERE --------" + m_TempTotalExps.ToString());
		}
		
		m_TotalExps.text = m_TempTotalExps.ToString();
		
		// The summed value is stored on the experience singleton as the user's previous experience
		// points.
		CExperiencePointsSystem.p_ExperiencePointsInstance.m_UserPreviousExperiencePoints = m_TempTotalExps;
	}

	
	public void StartAnimation()
	{
		// Reads m_TempTotalExps when called, so run this after UpdateExpPointsPanel.
		StartCoroutine( StartNumberAnimation(m_TotalExps,m_TempTotalExps) );
	}
	private IEnumerator StartNumberAnimation(UILabel a_Label,int a_Value)
	{
		yield return new WaitForSeconds(1.0f);
		float totalTime = 0.6f;
		float counter = 0.0f;
		while( counter < totalTime)
		{
			int no = a_Value;
			// After one second the label drops linearly from the value to 0 over 0.6 s and is then
			// set to "0".
			no = (int)Mathf.Lerp(a_Value, 0, (counter / totalTime));
			a_Label.text = no.ToString();
			counter += Time.fixedDeltaTime;
			yield return null;
		}
		a_Label.text = "0";
	} 
}
