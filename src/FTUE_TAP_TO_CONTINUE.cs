/*
 * Tap-to-continue page that, when clicked, resumes paused play and clears the tutorial cards.
 */
using UnityEngine;

public class FTUE_TAP_TO_CONTINUE : CUIPage
{
    public override void Initialize()
    {
        base.Initialize();
        m_PageId = CUIPage.EUIPageId.FTUE_TAP_TO_CONTINUE;
        HidePage();
    }

    public void OnClick()
    {
        // Resets the time scale to 1, undoing the freeze each FTUECardManager show method applies,
        // before RemovePage clears the cards.
        Time.timeScale = 1.0f;
        MBSingleton<FTUECardManager>.Instance.RemovePage();
    }

}
