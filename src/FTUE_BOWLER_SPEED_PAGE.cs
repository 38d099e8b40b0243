/*
 * Bowler speed tutorial page: sets its page id and starts hidden.
 */
using UnityEngine;

public class FTUE_BOWLER_SPEED_PAGE : CUIPage
{
    public override void Initialize()
    {
        base.Initialize();
        m_PageId = CUIPage.EUIPageId.FTUE_BOWLER_SPEED;
        HidePage();
    }
}
