/*
 * A UI page that exposes the pause button; Initialize adds nothing to the base setup.
 */
using UnityEngine;

public class CIngameHud : CUIPage
{

	public UIButton m_pauseButton;

	public override void Initialize ()
	{
		base.Initialize ();
	}                                                                                        
}
