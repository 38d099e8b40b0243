using UnityEngine;

public class CPlayerDragDrop : UIDragDropItem {

	public GameObject prefab;
	public Transform parent;
	public CPlayerDragDrop()
	{
		
	}


	protected override void OnDragDropStart ()
	{
		// Remembers the original parent when the drag starts.
		parent = transform.parent;
		base.OnDragDropStart ();
	}
	
	
	/// <summary>
	/// Any release toggles the player between the playing eleven and the substitutes, whatever
	/// surface the card lands on.
	/// </summary>
	protected override void OnDragDropRelease (GameObject surface)
	{
		CPlayerInfo td = UICamera.currentTouch.dragged.GetComponent<CPlayerInfo>();
		CPlayer player = CGameSettings.PlayersList[td.PlayerID];
		if(player.Area == CPlayer.EArea.Playing11)
			player.Area = CPlayer.EArea.Substitute;
		else
			player.Area = CPlayer.EArea.Playing11;
		
		UIDragScrollView scrollView = NGUITools.FindInParents<UIDragScrollView>(UICamera.hoveredObject);
		// Turns off the drag scroll view under the drop point while the release is handled so the
		// release does not also scroll the list.
		if (scrollView != null) scrollView.enabled = false;		
		base.OnDragDropRelease (surface);
		if (scrollView != null) scrollView.enabled = true;
	}
	
}
