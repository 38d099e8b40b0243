/*
 * Pause button page that registers its page ID and passes clicks straight to CGameFSM's pause
 * handler.
 */
using UnityEngine;


public class CPauseButtonPage : CUIPage
{
    public override void Initialize()
    {
        base.Initialize();
        this.m_PageId = EUIPageId.PAUSE_BUTTON;
    }

	protected override void OnStart()
	{
		base.OnStart ();
	}
    public void OnPauseButtonClicked()
    {
        CGameFSM.Instance.OnPauseButtonClicked();
    }
}
