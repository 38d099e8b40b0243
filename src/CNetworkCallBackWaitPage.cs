/*
 * Page with no behaviour of its own beyond its NETWORK_CALLBACK_WAIT id.
 */
using UnityEngine;

public class CNetworkCallBackWaitPage : CUIPage 
{

    public CNetworkCallBackWaitPage() 
	{

	}

    public override void Initialize()
	{
		base.Initialize();

        m_PageId = CUIPage.EUIPageId.NETWORK_CALLBACK_WAIT;

    }
}
