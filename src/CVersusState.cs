/*
 * Game state for the team strength versus screen. On entry it resets the coach buff data and then
 * adds the versus page, and on exit it removes that page.
 */
using UnityEngine;

public class CVersusState : CGameState
{
    public CVersusState()
    {

    }

    public override void Initialize()
    {
        base.Initialize();
        m_stateEvent = CGameState.StateEvents.TEAM_STRENGTH_VERSUS_STATE;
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
  
    private void setUpUI()
    {
        // CCoachBuff.Reset runs on every entry, before the versus page is added.
        CCoachBuff.Reset();
        CObjectBehaviourSingleton<CUIManager>.Instance.AddPage(CUIPage.EUIPageId.VERSUS_SCREEN, null);    
    }

    private void destroyUI()
    {
        CObjectBehaviourSingleton<CUIManager>.Instance.RemovePage(CUIPage.EUIPageId.VERSUS_SCREEN);
    }
}
