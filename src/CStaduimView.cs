/*
 * Spawns a copy of the assigned prefab on Start and destroys that copy when this component is
 * destroyed.
 */
using UnityEngine;

public class CStaduimView : MonoBehaviour
{

	public GameObject m_StaduimViewPrefab;
	private GameObject m_StaduimViewObject;
	// Use this for initialization
	void Start ()
	{
		m_StaduimViewObject = GameObject.Instantiate(m_StaduimViewPrefab) as GameObject;
	}
	
	void OnDestroy()
	{
		Destroy(m_StaduimViewObject);
		
	}
}
