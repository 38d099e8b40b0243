/*
 * On Awake, instantiates each listed prefab, as an NGUI child of m_ParentObject when one is set
 * and otherwise as a root object. It then moves the parent to the origin and destroys its own
 * GameObject.
 */
using UnityEngine;
using System.Collections.Generic;

public class CSceneInstantiator : MonoBehaviour
{
    public GameObject m_ParentObject;
    public List<GameObject> m_ObjectToInstantiates;
    public List<GameObject> m_ObjectToInstantiates_onInit;

    void Awake()
    {
        foreach (GameObject theObject in m_ObjectToInstantiates)
        {
            if (m_ParentObject != null)
                NGUITools.AddChild(m_ParentObject, theObject);
            else
                Instantiate(theObject);
        }
        if (m_ParentObject != null)
            m_ParentObject.transform.position = Vector3.zero;
        Destroy(this.gameObject);
    }
}
