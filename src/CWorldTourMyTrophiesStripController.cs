/*
 * Builds one season's row of trophy boxes: LoadTrophies shows the season name in capitals, adds a
 * box per fixture unless m_AllTrophiesLoaded is set, lays out the grid and resets scrolling.
 */
using UnityEngine;
using System.Collections.Generic;
public class CWorldTourMyTrophiesStripController : CObjectBehaviour
{
	public UILabel m_SeasonName;
	public UIGrid m_GridOfTrophies;
	public GameObject m_Trophy;	
	public List<CWorldTourMyTrophyBoxController> m_ListOfTrophies;
	public bool m_AllTrophiesLoaded;
    public UIScrollView m_ScrollView;
    public Collider m_DragCollider;

    int m_MinimumTrophieCount = 5;
	public void LoadTrophies(string a_SeasonName,List<CFixtures> a_ListOfFixtures,bool a_IsWorldCupTrophy = false)
	{
		string l_season = a_SeasonName.ToUpper ();
		
		m_SeasonName.text = l_season;
		
		if (m_ListOfTrophies == null) 
		{
			m_ListOfTrophies = new List<CWorldTourMyTrophyBoxController>();
		}
		
		for (int i = 0; i < a_ListOfFixtures.Count; i++) 
		{
			if (!m_AllTrophiesLoaded) {

				// A world cup row gets one box, from the first fixture, and then the loop stops.
				if (a_IsWorldCupTrophy)
				{
					m_ListOfTrophies.Add (NGUITools.AddChild(m_GridOfTrophies.gameObject,m_Trophy).GetComponent<CWorldTourMyTrophyBoxController>());
					m_ListOfTrophies [i].UpdateTrophyDetail(a_ListOfFixtures[i],a_IsWorldCupTrophy);
					break;
				}
				else
				{
			
					// Boxes are read back by i, so m_ListOfTrophies has to start empty for each
					// index to match its fixture.
					m_ListOfTrophies.Add (NGUITools.AddChild(m_GridOfTrophies.gameObject,m_Trophy).GetComponent<CWorldTourMyTrophyBoxController>());
					m_ListOfTrophies [i].UpdateTrophyDetail(a_ListOfFixtures[i],a_IsWorldCupTrophy);
				}
			}
		}
		m_GridOfTrophies.Reposition ();
        m_ScrollView.ResetPosition();
        m_GridOfTrophies.Reposition();
        // Dragging is enabled only above five boxes, e.g. six boxes enables it and five disables
        // it.
        if (m_GridOfTrophies.GetChildList().size > m_MinimumTrophieCount)
        {
            m_DragCollider.enabled = true;
        }
        else
        {
            m_DragCollider.enabled = false;
        }
    }
}
