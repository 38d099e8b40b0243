/*
 * Spins its object about the world Y axis by m_speed degrees every frame, so the speed depends on
 * frame rate.
 */
using UnityEngine;

public class CRotateBody : MonoBehaviour {

    private Transform m_transform;
    public float m_speed;

    void Awake() {
        m_transform = transform;
    }

	void Start () {
            
    }
	
    void Update() {
        Vector3 a = m_transform.rotation.eulerAngles;
        a.y += m_speed;
        m_transform.rotation = Quaternion.Euler(a);
     }
}
