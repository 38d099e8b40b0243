/*
 * Game state registered under the card deck management event that shows the store page while
 * current. OnEnter adds the page after the base entry, and OnExit removes the same page after the
 * base exit.
 */
using UnityEngine;
using System.Xml.Serialization;

/// <summary>
/// Card Deck Management State
/// Shows the store page while this state is active.
/// </summary>
public class CCradDeckManagementState : CGameState
{
    public CCradDeckManagementState():base()
    {
   
    }
    public override void Initialize()
    {
        base.Initialize();

        m_stateEvent = CGameState.StateEvents.CardDeckManagementMenu;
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
        // No page-created callback is passed, so the state keeps no reference to the page.
        CObjectBehaviourSingleton<CUIManager>.Instance.AddPage(CUIPage.EUIPageId.STORE_PAGE, null);
    }
    private void destroyUI()
    {
        CObjectBehaviourSingleton<CUIManager>.Instance.RemovePage(CUIPage.EUIPageId.STORE_PAGE);
    }
}
