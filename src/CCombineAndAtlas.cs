using UnityEngine;

/// <summary>
/// Swaps a player's separate body part meshes for the combined, atlased model made for that
/// player, when one is shipped under Resources "CombinedMeshes/" + m_strFolderName. The player sets
/// m_strFolderName (its name) before DoStart. With no combined model the parts stay as they are.
/// </summary>
public class CCombineAndAtlas : MonoBehaviour
{
	public string m_strFolderName;
	private GameObject m_CombinedObject;

	public void DoStart()
	{
		if (m_CombinedObject != null || string.IsNullOrEmpty(m_strFolderName))
		{
			return;
		}
		GameObject l_Prefab = Resources.Load("CombinedMeshes/" + m_strFolderName) as GameObject;
		if (l_Prefab == null)
		{
			return;
		}
		foreach (SkinnedMeshRenderer l_Renderer in GetComponentsInChildren<SkinnedMeshRenderer>(true))
		{
			l_Renderer.enabled = false;
		}
		m_CombinedObject = (GameObject)Instantiate(l_Prefab);
		m_CombinedObject.transform.parent = transform;
		m_CombinedObject.transform.localPosition = Vector3.zero;
		m_CombinedObject.transform.localRotation = Quaternion.identity;
	}
}
