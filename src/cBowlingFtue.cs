/*
 * FTUE bowling lesson page, the counterpart of the batting page. Its buttons play a sound, remove
 * this page, add the batting or team management page, and post where the player went. Skip/back
 * closes lesson pages and then either shows the score card on the results page, starts gameplay,
 * or returns to HOW_TO_PLAY, depending on the state and mode.
 */
using UnityEngine;

public class cBowlingFtue : CUIPage
{
    public override void Initialize()
    {
        base.Initialize();
        m_PageId = CUIPage.EUIPageId.FTUE_BOWLING;
    }

    #region Button Events

    public void onClickLearnBat()
    {
        CGameSoundManager.GetSoundManagerInstance().PlaySound(SoundType.old_button_over_effect);
        CObjectBehaviourSingleton<CUIManager>.Instance.RemovePage(CUIPage.EUIPageId.FTUE_BOWLING);
        // Going to batting posts both a game action for the batting screen and a navigation action
        // from bowling to batting. The team management button posts only the navigation action.
        Singleton<IXVANIAEventPost>.Instance.PostGameActions("ftue", "2_batting_screen", string.Empty,
                                                                   string.Empty, "0", "0");
        CObjectBehaviourSingleton<CUIManager>.Instance.AddPage(CUIPage.EUIPageId.FTUE_BATTING, null);
        Singleton<IXVANIAEventPost>.Instance.PostNavigationAction("FTUE", "1_bowling_screen",
                                                               "2_batting_screen", string.Empty);
    }

    public void onClickLearnTeamManagement()
    {
        CGameSoundManager.GetSoundManagerInstance().PlaySound(SoundType.old_button_over_effect);
        CObjectBehaviourSingleton<CUIManager>.Instance.RemovePage(CUIPage.EUIPageId.FTUE_BOWLING);
        CObjectBehaviourSingleton<CUIManager>.Instance.AddPage(CUIPage.EUIPageId.FTUE_TEAMMANAGEMENT, null);
        Singleton<IXVANIAEventPost>.Instance.PostNavigationAction("FTUE", "1_bowling_screen",
                                                               "3_cards_screen", string.Empty);
    }

    public void onClickButtonSkip_Back()
    {
        CGameSoundManager.GetSoundManagerInstance().PlaySound(SoundType.old_button_over_effect);

        // This is checked first: in WORLD_TOUR_RESULTS_STATE the game mode is not looked at, and
        // all three lesson pages are removed before the score card panel is shown.
        if (CGameFSM.Instance.CurrentState.TransitionEvent == CGameState.StateEvents.WORLD_TOUR_RESULTS_STATE)
        {
            CObjectBehaviourSingleton<CUIManager>.Instance.RemovePage(CUIPage.EUIPageId.FTUE_TEAMMANAGEMENT);
            CObjectBehaviourSingleton<CUIManager>.Instance.RemovePage(CUIPage.EUIPageId.FTUE_BATTING);
            CObjectBehaviourSingleton<CUIManager>.Instance.RemovePage(CUIPage.EUIPageId.FTUE_BOWLING);
            CWorldTourAndCupResultsPage.instance.showPanelScoreCard();
        }
        else
        {
            // Outside HowToPlay, only this page is removed before the FSM starts gameplay and the
            // player stats card page is removed. In HowToPlay, both lesson pages are removed and
            // HOW_TO_PLAY is added.
            if (CGameFSM.Instance.CurrentGameMode != CGameFSM.EGameMode.HowToPlay)
            {
                CObjectBehaviourSingleton<CUIManager>.Instance.RemovePage(CUIPage.EUIPageId.FTUE_BOWLING);
                CGameFSM.Instance.GamePlayStartHandler();
                MBSingleton<CPlayerStatsOnCardAtActionOrIdle>.Instance.RemovePage();
                // To call game page
            }
            else
            {
                CObjectBehaviourSingleton<CUIManager>.Instance.RemovePage(CUIPage.EUIPageId.FTUE_BATTING);
                CObjectBehaviourSingleton<CUIManager>.Instance.RemovePage(CUIPage.EUIPageId.FTUE_BOWLING);
                CObjectBehaviourSingleton<CUIManager>.Instance.AddPage(CUIPage.EUIPageId.HOW_TO_PLAY, null);

                // To call How to play page
            }
        }
        #endregion
    }
}
