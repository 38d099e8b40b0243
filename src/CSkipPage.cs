using UnityEngine;

// Page with a skip button
public class CSkipPage : CUIPage
{
    public override void Initialize()
	{
		base.Initialize();
		m_PageId	= EUIPageId.SKIP;										// SETTING PAGE ID
 	}


    /// <summary>
    /// Only forwards the click to GameFSM; the page keeps no skip state of its own.
    /// </summary>
    public void OnSkipButtonClick()
    {
        GameFSM.OnSkipButtonClick();

    }


}
