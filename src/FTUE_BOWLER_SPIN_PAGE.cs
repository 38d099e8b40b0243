/*
 * Bowler spin tutorial page. It holds the arrow, dot and angle objects that FTUECardManager moves
 * under PitchParent while the card shows, and it starts hidden.
 */
using UnityEngine;

public class FTUE_BOWLER_SPIN_PAGE : CUIPage
{
    public GameObject DotPage;
    public GameObject Arrow2;
    public GameObject Angle;
    public GameObject PitchParent;
    
    public override void Initialize()
    {
        base.Initialize();
        m_PageId = CUIPage.EUIPageId.FTUE_BOWLER_SPIN;
        HidePage();
    }
}
