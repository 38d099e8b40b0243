/*
 * Batsman power tutorial page: sets its page id and starts hidden.
 */
using UnityEngine;

public class FTUE_BATSMAN_POWER_PAGE : CUIPage
{
    public override void Initialize()
    {
        base.Initialize();
        m_PageId = CUIPage.EUIPageId.FTUE_BATSMAN_POWER;
        HidePage();
    }
}
