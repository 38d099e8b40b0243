using UnityEngine;

/**
* CWorldTourCupRewardsPanelControler.cs
* 
* @Purpose: World Tour Cup Reward Panel Controller Script
*
* @Created: 2014/04/02
* 
**/

public class CWorldTourCupRewardsPanelControler : CObjectBehaviour 
{
	/// <summary>
	/// Handler for the claim button; clicking it has no effect here.
	/// </summary>
	public void OnClaimRewardClicked()
	{
	}
}
