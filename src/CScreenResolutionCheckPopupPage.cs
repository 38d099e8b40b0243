using UnityEngine;

// Popup warning about devices below the recommended specification
public class CScreenResolutionCheckPopupPage : CUIPage
{
    public UILabel m_Message;
	public override void Initialize()
	{
	    base.Initialize();
		// OnOkClicked removes the popup by this id, so changing it here means changing the
		// RemovePage call as well.
		m_PageId	= EUIPageId.SCREEN_RESOLUTION_CHECK_POPUP;										// SETTING PAGE ID
	}
	
	protected override void OnStart()													// CALLED WHEN OBJECT IS INSTANTIATED EVERY TIME
	{
		base.OnStart ();
		// The message is set on every OnStart instead of once in Initialize, so it is written
		// again each time the popup is shown.
		m_Message.text = "The game is optimized for Quad core ARM 7 Devices with Android 4.2 and above. There might be visual and functional discrepancies on lower devices.";
	}
	
	public void OnOkClicked()
	{
        CObjectBehaviourSingleton<CUIManager>.Instance.RemovePage(EUIPageId.SCREEN_RESOLUTION_CHECK_POPUP);
	}
}
