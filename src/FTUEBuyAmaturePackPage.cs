/*
 * UI page that sets its id to FTUE_BUY_AMATURE_PACK on initialization.
 */
using UnityEngine;

public class FTUEBuyAmaturePackPage : CUIPage
{

    public override void Initialize()
    {
        base.Initialize();
        m_PageId = CUIPage.EUIPageId.FTUE_BUY_AMATURE_PACK;
    }
}
