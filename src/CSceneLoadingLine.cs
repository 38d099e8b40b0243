/*
 * Stretches a loading line texture across the screen width to match the progress of the scene
 * handler's latest async operation.
 */
using UnityEngine;

public class CSceneLoadingLine : MonoBehaviour {
	
	private UITexture m_lineTexture;
	private float m_maxWidth;
	private AsyncOperation aOp = null;
	
	// Use this for initialization
	void Awake () {
		m_lineTexture = GetComponent<UITexture>();
		m_maxWidth = Screen.width;
	}

	void Update ()
	{
		aOp = MBSingleton<CSceneLoadingHandler>.Instance.aOp;
		if(aOp != null) {
			UpdateLineLength(aOp.progress);
		}
	}
	
	private void UpdateLineLength (float aValue)
	{
		// The width is the screen width times progress, with a minimum of 2; a 1080-wide screen at
		// 0.5 gives 540.
		m_lineTexture.width = (int)(m_maxWidth * aValue > 2.0f ? m_maxWidth * aValue : 2.0f);
		transform.position = new Vector3 (0.0f, transform.position.y, transform.position.z);
	}
}
