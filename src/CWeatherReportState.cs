/*
 * Game state that shows the weather report page while it is active. OnEnter adds the page through
 * the UI manager without a load callback, and OnExit removes the same page id after the base exit
 * has run.
 */
using UnityEngine;

public class CWeatherReportState : CGameState
{
    public CWeatherReportState()
    {

    }

    public override void Initialize()
    {
        base.Initialize();
        m_stateEvent = CGameState.StateEvents.WEATHER_REPORT_STATE;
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
        CObjectBehaviourSingleton<CUIManager>.Instance.AddPage(CUIPage.EUIPageId.WEATHER_REPORT_PAGE, null);      
    }

    void destroyUI()
    {
        CObjectBehaviourSingleton<CUIManager>.Instance.RemovePage(CUIPage.EUIPageId.WEATHER_REPORT_PAGE);
    }

    public void GetWeatherReport()
    {

    }

}
