/*
 * Unity component holding an inspector-editable list of prefab GameObject references.
 */
using UnityEngine;
using System.Collections.Generic;

public class CPrefabAssets : MonoBehaviour 
{
	public List<GameObject> m_ListPrefabs;
}
