/*
 * MonoBehaviour that exposes a Transform field; its per-frame update does nothing.
 */
using UnityEngine;

public class CBallFollow : MonoBehaviour {

    public Transform m_transform;
	
	void Update () {
	}
}
