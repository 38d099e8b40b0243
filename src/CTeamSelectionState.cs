/*
 * Game state for choosing the opponent and match location that adds that page on entry and removes
 * it on exit. When the page has loaded, the callback deletes the loading scene and removes the
 * background filler page, so both stay up until the selection page is ready.
 */
using UnityEngine;

public class CTeamSelectionState : CGameState
{
    public CTeamSelectionState()
    {

    }

    public override void Initialize()
    {
        base.Initialize();
        m_stateEvent = CGameState.StateEvents.TEAMSELECTION_STATE;
    }

    public override void OnEnter()
    {
        base.OnEnter();
        setUpUI();

    }

    public void setUpUI()
    {
        CObjectBehaviourSingleton<CUIManager>.Instance.AddPage(CUIPage.EUIPageId.OPPONENT_SELECTION_AND_LOCATION_PAGE, OnPageLoaded);
    }

    void destroyUI()
    {
        CObjectBehaviourSingleton<CUIManager>.Instance.RemovePage(CUIPage.EUIPageId.OPPONENT_SELECTION_AND_LOCATION_PAGE);
    }

    public override void OnExit()
    {
        base.OnExit();
        destroyUI();
    }

    public void OnPageLoaded( CUIPage aPage )
    {
        MBSingleton<CSceneLoadingHandler>.Instance.DeletionOfLoadingScene();
        CObjectBehaviourSingleton<CUIManager>.Instance.RemovePage( CUIPage.EUIPageId.BG_Filler );
    }
}
