/*
 * Game state for the card deck menu. Initialize tags it with the CardDeckManagementMenu event.
 * OnEnter and OnExit each run the base behaviour first, then ask the UI manager to add the store
 * page with no callback.
 */
using UnityEngine;

public class CCardDeckManagementState : CGameState
{
    public override void Initialize ()
    {
        base.Initialize ();
        m_stateEvent = StateEvents.CardDeckManagementMenu;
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
        CObjectBehaviourSingleton<CUIManager>.Instance.AddPage( CUIPage.EUIPageId.STORE_PAGE,null);
    }

    void destroyUI()
    {
        CObjectBehaviourSingleton<CUIManager>.Instance.AddPage( CUIPage.EUIPageId.STORE_PAGE,null);
    }
}
