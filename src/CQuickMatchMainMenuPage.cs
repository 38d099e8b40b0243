/*
 * Quick match menu page. Each button handler plays a click sound and then hands control to the
 * matching GameFSM method, so all navigation is left to the state machine. The back button plays a
 * different sound from the mode buttons.
 */
using UnityEngine;

public class CQuickMatchMainMenuPage : CUIPage
{
    /// <summary>
    /// Registers this page under QUICK_MATCH_PAGE after base initialization.
    /// </summary>
    public override void Initialize()
    {
        base.Initialize();
        m_PageId = CUIPage.EUIPageId.QUICK_MATCH_PAGE;
    }


    public void BackButtonPressed()
    {
		CGameSoundManager.GetSoundManagerInstance().PlaySound(
			SoundType.sfx_cricket_procricket_button_press1_03, 1.0f, 1.0f
			);
        GameFSM.QuickMatcheBackButtonPressed();
    }

    public void ODIButtonPressed()
    {
        CGameSoundManager.GetSoundManagerInstance().PlaySound(SoundType.old_button_over_effect, 1.0f, 1.0f);
        GameFSM.QuickMatchODIButonPressed();
    }


	public void BowlOutButtonPressed()
	{
		CGameSoundManager.GetSoundManagerInstance().PlaySound(SoundType.old_button_over_effect, 1.0f, 1.0f);
		GameFSM.QuickMatchMainMenuPageBowlOutButtonPressed();
	}


	public void SuperOverButtonPressed()
	{
		CGameSoundManager.GetSoundManagerInstance().PlaySound(SoundType.old_button_over_effect, 1.0f, 1.0f);
		GameFSM.QuickMatchSuperOverButtonPressed();
	}

    public void NetsButtonClicked()
    {
        CGameSoundManager.GetSoundManagerInstance().PlaySound(SoundType.old_button_over_effect, 1.0f, 1.0f);
        GameFSM.QuickMatchNetsButtonClicked();
    }

    public void DailyObjectiveKeyPressed()
    {
        CGameSoundManager.GetSoundManagerInstance().PlaySound(SoundType.old_button_over_effect, 1.0f, 1.0f);
        GameFSM.QuickMatchDailyObjectiveKeyPressed();
    }

    /// <summary>
    /// Forwards straight to the base implementation.
    /// </summary>
    public override void DownloadingComplete()
    {
        base.DownloadingComplete();
    }
}
