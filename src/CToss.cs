/*
 * Spawns a copy of m_TossPrefab on start and destroys that copy when this component is destroyed.
 */
using UnityEngine;

public class CToss : MonoBehaviour 
{
    public GameObject m_TossPrefab;
    private GameObject m_TossObject;

	// Use this for initialization
	void Start () {

        m_TossObject = GameObject.Instantiate(m_TossPrefab);
        
	}
	
    void OnDestroy()
    {
        Destroy(m_TossObject);
    }

}
