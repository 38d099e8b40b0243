/*
 * Batsman elevation tutorial page. It exposes the Speed, Kph and kphcounter label objects that
 * FTUECardManager rewrites, and it starts hidden.
 */
using UnityEngine;

public class FTUE_BATSMAN_ELEVATION_PAGE : CUIPage
{
    public GameObject Speed;
    public GameObject Kph;
    public GameObject kphcounter;
    public override void Initialize()
    {
        base.Initialize();
        m_PageId = CUIPage.EUIPageId.FTUE_BATSMAN_ELEVATION;
        HidePage();
    }
}
