/*
 * Bowler accuracy tutorial page. FTUECardManager places its Arrow2 over the pitch marker, and the
 * page starts hidden.
 */
using UnityEngine;

public class FTUE_BOWLER_ACCURACY_PAGE : CUIPage
{
    public GameObject Arrow2;
    public override void Initialize()
    {
        base.Initialize();
        m_PageId = CUIPage.EUIPageId.FTUE_BOWLER_ACCURACY;
        HidePage();
    }
}
