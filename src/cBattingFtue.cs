/*
 * FTUE batting lesson page whose buttons move between the lesson pages. Moving to bowling or team
 * management plays a button sound, removes this page, adds the other page and posts a navigation
 * action naming both screens. Skip/back closes lesson pages differently depending on whether the
 * FSM is in the World Tour results state, in HowToPlay mode, or elsewhere.
 */
using UnityEngine;

public class cBattingFtue : CUIPage
{
    public override void Initialize()
    {
        base.Initialize();
        m_PageId = CUIPage.EUIPageId.FTUE_BATTING;
    }

    #region Button Events

    public void onClickLearnBowl()
    {
        CGameSoundManager.GetSoundManagerInstance().PlaySound(SoundType.old_button_over_effect);
        CObjectBehaviourSingleton<CUIManager>.Instance.RemovePage(CUIPage.EUIPageId.FTUE_BATTING);
        // This posts the move from the batting screen to the bowling screen, using the same screen
        // names as the bowling and how-to-play pages.
        Singleton<IXVANIAEventPost>.Instance.PostNavigationAction("FTUE", "2_batting_screen",
                                                               "1_bowling_screen", string.Empty);
        CObjectBehaviourSingleton<CUIManager>.Instance.AddPage(CUIPage.EUIPageId.FTUE_BOWLING, null);
    }

    public void onClickLearnTeamManagement()
    {
        CGameSoundManager.GetSoundManagerInstance().PlaySound(SoundType.old_button_over_effect);
        CObjectBehaviourSingleton<CUIManager>.Instance.RemovePage(CUIPage.EUIPageId.FTUE_BATTING);
        CObjectBehaviourSingleton<CUIManager>.Instance.AddPage(CUIPage.EUIPageId.FTUE_TEAMMANAGEMENT, null);
        Singleton<IXVANIAEventPost>.Instance.PostNavigationAction("FTUE", "2_batting_screen",
                                                               "3_cards_screen", string.Empty);
    }


    public void onClickButtonSkip_Back()
    {
        Debug.Log("game mode ------" + CGameFSM.Instance.CurrentGameMode.ToString());
        CGameSoundManager.GetSoundManagerInstance().PlaySound(SoundType.old_button_over_effect);
        // From the results state, all three lesson pages are removed and the results page's score
        // card panel is shown, with no state transition.
        if (CGameFSM.Instance.CurrentState.TransitionEvent == CGameState.StateEvents.WORLD_TOUR_RESULTS_STATE)
        {
            CObjectBehaviourSingleton<CUIManager>.Instance.RemovePage(CUIPage.EUIPageId.FTUE_TEAMMANAGEMENT);
            CObjectBehaviourSingleton<CUIManager>.Instance.RemovePage(CUIPage.EUIPageId.FTUE_BATTING);
            CObjectBehaviourSingleton<CUIManager>.Instance.RemovePage(CUIPage.EUIPageId.FTUE_BOWLING);
            CWorldTourAndCupResultsPage.instance.showPanelScoreCard();
        }
        else
        {
            // Outside HowToPlay mode, skipping starts gameplay through the FSM and removes the
            // player stats card page. In HowToPlay mode, both lesson pages are removed and the
            // HOW_TO_PLAY page is added back.
            if (CGameFSM.Instance.CurrentGameMode != CGameFSM.EGameMode.HowToPlay)
            {
                CObjectBehaviourSingleton<CUIManager>.Instance.RemovePage(CUIPage.EUIPageId.FTUE_BATTING);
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
