/*
 * A UI page whose only setup is tagging itself with the BG_Filler page id.
 */
using UnityEngine;


public class CBG_Filler_Page : CUIPage {

	public  CBG_Filler_Page( ) {
	
	}

	public override void Initialize ( ) {
	
		base.Initialize();	
		m_PageId = EUIPageId.BG_Filler;
	
	}

}
