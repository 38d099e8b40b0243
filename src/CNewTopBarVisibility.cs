using UnityEngine;

/// <summary>
/// Shows or hides the bar by toggling only its children, so this object stays active.
/// </summary>
public class CNewTopBarVisibility : MonoBehaviour {
	
	/// <summary>
	/// Shows the topbar
	/// </summary>
	public void ShowTopBar ()
	{
		NGUITools.SetActiveChildren (this.gameObject, true);
	}
	
	
	/// <summary>
	/// Hides the topbar
	/// </summary>
	public void HideTopBar ()
	{
		NGUITools.SetActiveChildren (this.gameObject, false);
	}

	
}
