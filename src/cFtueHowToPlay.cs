/*
 * How-to-play menu page that opens one FTUE lesson page (batting, bowling or team management) or
 * goes back to the main menu. Each lesson button removes this page and the other lesson pages it
 * names before adding the chosen one, then posts a game action naming that screen.
 */
using UnityEngine;

public class cFtueHowToPlay : CUIPage
{
    public override void Initialize()
    {
        base.Initialize();
        m_PageId = CUIPage.EUIPageId.HOW_TO_PLAY;
    }

    #region Button Events

    public void onClickLearnBowl()
    {
        CObjectBehaviourSingleton<CUIManager>.Instance.RemovePage(CUIPage.EUIPageId.HOW_TO_PLAY);
        // The batting page is removed so that only the bowling lesson stays open. In HowToPlay
        // mode, the lesson pages' skip/back returns here by adding HOW_TO_PLAY again.
        CObjectBehaviourSingleton<CUIManager>.Instance.RemovePage(CUIPage.EUIPageId.FTUE_BATTING);
        CObjectBehaviourSingleton<CUIManager>.Instance.AddPage(CUIPage.EUIPageId.FTUE_BOWLING, null);
        Singleton<IXVANIAEventPost>.Instance.PostGameActions("ftue", "1_bowling_screen", string.Empty,
                                                               string.Empty, "0", "0");
    }

    public void onClickLearnBat()
    {
        CObjectBehaviourSingleton<CUIManager>.Instance.RemovePage(CUIPage.EUIPageId.HOW_TO_PLAY);
        CObjectBehaviourSingleton<CUIManager>.Instance.RemovePage(CUIPage.EUIPageId.FTUE_BOWLING);
        CObjectBehaviourSingleton<CUIManager>.Instance.AddPage(CUIPage.EUIPageId.FTUE_BATTING, null);
        Singleton<IXVANIAEventPost>.Instance.PostGameActions("ftue", "2_batting_screen", string.Empty,
                                                               string.Empty, "0", "0");
    }

    public void onClickLearnTeamManagement()
    {
        CObjectBehaviourSingleton<CUIManager>.Instance.RemovePage(CUIPage.EUIPageId.HOW_TO_PLAY);
        CObjectBehaviourSingleton<CUIManager>.Instance.RemovePage(CUIPage.EUIPageId.FTUE_BOWLING);
        CObjectBehaviourSingleton<CUIManager>.Instance.RemovePage(CUIPage.EUIPageId.FTUE_BATTING);
        CObjectBehaviourSingleton<CUIManager>.Instance.AddPage(CUIPage.EUIPageId.FTUE_TEAMMANAGEMENT, null);
        // These screen names match the ones the batting and bowling pages use in their own posts.
        Singleton<IXVANIAEventPost>.Instance.PostGameActions("ftue", "3_cards_screen", string.Empty,
                                                               string.Empty, "0", "0");
    }

    public void onClickButtonSkip_Back()
    {
        // Skip/back swaps this page for MAIN_MENU_PAGE without posting an action.
        CObjectBehaviourSingleton<CUIManager>.Instance.RemovePage(CUIPage.EUIPageId.HOW_TO_PLAY);
        CObjectBehaviourSingleton<CUIManager>.Instance.AddPage(CUIPage.EUIPageId.MAIN_MENU_PAGE, null);
    }

    #endregion
}
