/*
 * Two UI pages that differ only in the page id each sets after base initialization:
 * STATSCARD_PLAYER_1 or STATSCARD_PLAYER_2.
 */
using UnityEngine;

public class PlayerStatsCard1 : CUIPage
{
    public override void Initialize()
    {
        base.Initialize();
        m_PageId = EUIPageId.STATSCARD_PLAYER_1;
    }
}

public class PlayerStatsCard2 : CUIPage
{
    public override void Initialize()
    {
        base.Initialize();
        m_PageId = EUIPageId.STATSCARD_PLAYER_2;
    }
}
