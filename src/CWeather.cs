/*
 * Spawns one weather prefab instance on start and destroys it when this component is destroyed.
 */
using UnityEngine;

public class CWeather : MonoBehaviour 
{
	public GameObject m_WeatherPrefab;
	
	private GameObject m_WeatherwObject;

	void Start ()
	{
		m_WeatherwObject = (GameObject )Instantiate(m_WeatherPrefab);
	}
	
	void OnDestroy ()
	{
		Destroy(m_WeatherwObject);
	}
}
