using UnityEngine;

// Stadium view page with a skip option
public class CStadiumViewPage : CUIPage
{
	/// <summary>
	/// Only forwards the skip to GameFSM; the page holds no state of its own.
	/// </summary>
	void OnClickSkip()
	{
		GameFSM.StadiumViewClickSkipCallback();
	}
}
