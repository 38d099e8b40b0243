/*
 * A generic popup page that registers under the trophy-unlock page id.
 */
using UnityEngine;

public class CTrophyUnlockPopup : CGenericPopupPage
{
	public override void Initialize ()
	{
		base.Initialize ();
		// Set after base.Initialize, so it replaces the GENERIC_POPUP id the base class assigns.
		m_PageId = CUIPage.EUIPageId.TROPHY_UNLOCK_POPUP;
	}
}
