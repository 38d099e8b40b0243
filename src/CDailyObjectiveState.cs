/*
 * Game state that shows the daily objective page while current. OnEnter adds the page after the
 * base entry, and OnExit removes it after the base exit.
 */
using UnityEngine;
using System.Xml.Serialization;

/// <summary>
/// CDailyObjective Start State
/// Shows the daily objective page while this state is active.
/// </summary>
public class CDailyObjectiveState : CGameState
{
    public CDailyObjectiveState():base()
    {
   
    }
    public override void Initialize()
    {
        base.Initialize();

        m_stateEvent = CGameState.StateEvents.DAILY_OBJECTIVE_STATE;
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
        // Passes no callback, so the state holds no reference to the page.
        CObjectBehaviourSingleton<CUIManager>.Instance.AddPage(CUIPage.EUIPageId.DAILY_OBJECTIVE_PAGE, null);
    }
    private void destroyUI()
    {
        CObjectBehaviourSingleton<CUIManager>.Instance.RemovePage(CUIPage.EUIPageId.DAILY_OBJECTIVE_PAGE);
    }
}
