using UnityEngine;

// Popup offering the player to remove ads
public class CRemoveAdsPopUp : CUIPage
{
	protected override void OnStop ()
	{
		Debug.Log("Stop");
		base.OnStop ();
	}                                                           // CALLED WHEN OBJECT IS INSTANTIATED ONCE

	public override void Initialize()
	{
		Debug.Log("Initialize");
		base.Initialize();
		// The page id is set after base.Initialize, and NoThanks removes the page by this same id,
		// so the two must stay in step.
		m_PageId	= EUIPageId.REMOVE_ADS;										// SETTING PAGE ID
	}

	protected override void OnStart()													// CALLED WHEN OBJECT IS INSTANTIATED EVERY TIME
	{
		Debug.Log("OnStart");
		base.OnStart ();
		
	}
	public void NoThanks()
	{
		CObjectBehaviourSingleton<CUIManager>.Instance.RemovePage(EUIPageId.REMOVE_ADS);
	}	
	public void Buy()
	{
	}
	
}
