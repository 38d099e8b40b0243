/*
 * ScriptableObject asset holding the XP table list that CLevelingModule reads.
 */
using UnityEngine;
using System.Collections.Generic;

public class CXpDataHolder : ScriptableObject 
{
	public List<CXp> m_lstXpObjects;
	
	public CXpDataHolder(List<CXp> a_lstXpObjects)
	{
		m_lstXpObjects = a_lstXpObjects;
	}
	
}
