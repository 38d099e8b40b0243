using UnityEngine;

/// <summary>
/// The stadium of a match. It hands itself to the in-game module while it exists, and turns round
/// when an over is complete so play continues from the other end.
/// </summary>
public class CStadiumControl : MonoBehaviour
{
	void Start()
	{
		if (CGameModuleHandler.Instance != null)
		{
			CGameModuleHandler.Instance.SetStadium(this);
		}
	}

	void OnDestroy()
	{
		if (CGameModuleHandler.Instance != null)
		{
			CGameModuleHandler.Instance.RemoveStadium();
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
