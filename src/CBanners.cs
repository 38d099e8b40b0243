/*
 * Holds an inspector-filled list of banner objects.
 */
using UnityEngine;
using System.Collections.Generic;

public class CBanners : MonoBehaviour {

	public List<CBannerObject> m_ListOfBanners;
}
