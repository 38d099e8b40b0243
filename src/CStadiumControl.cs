using System.Collections;
using UnityEngine;

/// <summary>
/// The stadium of a match. It hands itself to the in-game module once that module is up, and
/// turns round when an over is complete so play continues from the other end.
/// </summary>
public class CStadiumControl : MonoBehaviour
{
	private CInGameModuleHandler m_InGameModuleHandler;

	IEnumerator Start()
	{
		while (m_InGameModuleHandler == null)
		{
			m_InGameModuleHandler = (CInGameModuleHandler)Object.FindObjectOfType(typeof(CInGameModuleHandler));
			if (m_InGameModuleHandler == null)
			{
				yield return null;
			}
		}
		m_InGameModuleHandler.SetStadium(this);
	}

	void OnDestroy()
	{
		if (m_InGameModuleHandler != null)
		{
			m_InGameModuleHandler.RemoveStadium();
		}
	}

	/// <summary>
	/// Turns the stadium about the vertical axis by a_fDegrees.
	/// </summary>
	public void RotateStadium(float a_fDegrees)
	{
		transform.rotation = Quaternion.Euler(0f, a_fDegrees, 0f) * transform.rotation;
	}
}
