/*
 * Spawns the player card prefab under the game's UI root at unit scale on Start, and destroys that
 * instance when this component is destroyed.
 */
using UnityEngine;

public class CplayerCard : MonoBehaviour
{
    public GameObject m_playerCardPrefab;
    GameObject m_playerCardInstance;

	void Start () 
    {
        m_playerCardInstance = (GameObject)Instantiate(m_playerCardPrefab);
        m_playerCardInstance.transform.parent = CGameFSM.Instance.UIRoot.transform;
        m_playerCardInstance.transform.localScale = new Vector3(1, 1, 1);

	}

    void OnDestroy()
    {
        Destroy(m_playerCardInstance);
    }
}
