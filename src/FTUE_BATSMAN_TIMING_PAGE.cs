/*
 * Batsman timing tutorial page. Initialize turns Yellow_Box off, so Yellow_Box must be assigned,
 * and then hides the page.
 */
using UnityEngine;

public class FTUE_BATSMAN_TIMING_PAGE : CUIPage
{
    public GameObject Yellow_Box;
    public override void Initialize()
    {
        base.Initialize();
        m_PageId = CUIPage.EUIPageId.FTUE_BATSMAN_TIMING;
        Yellow_Box.SetActive(false);
        HidePage();
    }
}
