using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Tour data asset of the TourDataNew bundle: tour 0 is the World Tour, tour 1 the World Cup.
/// </summary>
public class CToursData : ScriptableObject
{
	public List<CWorldTour> m_lstOfTours;
}
