/*
 * Team naming screen state. Entering adds the name-your-team page, and when it is created the
 * state loads its logos, listens for the Next button and advances the FTUE if the open-all-cards
 * step is complete. Next only raises FTUE removal while the logo selection step is executing.
 * Exiting removes the page.
 */
using UnityEngine;


public class CNameYourTeamState : CGameState
{
    /// <summary>
    /// Fifteen generic team logo identifiers, GenericLogo_1 to GenericLogo_15, with underlying
    /// values 0 to 14.
    /// </summary>
    public enum EnumTeamLogos
    {
        GenericLogo_1,
        GenericLogo_2,
        GenericLogo_3,
        GenericLogo_4,
        GenericLogo_5,
        GenericLogo_6,
        GenericLogo_7,
        GenericLogo_8,
        GenericLogo_9,
        GenericLogo_10,
        GenericLogo_11,
        GenericLogo_12,
        GenericLogo_13,
        GenericLogo_14,
        GenericLogo_15
    }

    public CNameYourTeamState()
    {
    }

    public override void Initialize()
    {
        base.Initialize();
        m_stateEvent = StateEvents.NAME_YOUR_TEAM_STATE;
    }

    public override void OnEnter()
    {
        base.OnEnter();
        setUpUI();
    }

    public override void OnExit()
    {
        base.OnExit();
        destroyUI();
    }

    public void setUpUI()
    {
        CObjectBehaviourSingleton<CUIManager>.Instance.AddPage(CUIPage.EUIPageId.NAME_YOUR_TEAM_PAGE, OnPageCreated);
    }

    private void OnPageCreated(CUIPage a_Page)
    {
        // Takes the page component from the created page object and wires up the logos and the
        // Next handler before any FTUE prompt is raised.
        CNameYourTeamPage l_NameYourTeamPage = a_Page.GetComponent<CNameYourTeamPage>();

        l_NameYourTeamPage.LoadLogos();
        l_NameYourTeamPage.RegisterForNextButtonClick(OnNextButtonClicked);

        //Register this event for F.T.U.E
        if (GameFSM.FTUEManager.TestConditions(CFTUEManager.eFTUEStatus.MainMenuWorldCupMatch, CFTUEManager.eFTUEState.WorldTourOpenAllCards, CFTUEManager.eFTUEStateStatus.Complete))
        {
            GameFSM.FTUEManager.EventRaiseForShow();
        }
    }

    void destroyUI()
    {
        CObjectBehaviourSingleton<CUIManager>.Instance.RemovePage(CUIPage.EUIPageId.NAME_YOUR_TEAM_PAGE);
    }

    private void OnNextButtonClicked(int a_SelectedLogoId)
    {
        if (GameFSM.FTUEManager.TestConditions(CFTUEManager.eFTUEStatus.MainMenuWorldCupMatch, CFTUEManager.eFTUEState.WorldTourSelectTeamLogo, CFTUEManager.eFTUEStateStatus.Executing))
        {
            GameFSM.FTUEManager.EventRaiseForRemoval();
        }
    }
}
