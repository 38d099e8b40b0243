using UnityEngine;
using System.Xml.Serialization;

/// <summary>
/// Credits And Info State
/// Shows the credits and info page while this state is active.
/// </summary>
public class CCreditsAndInfoState : CGameState
{
    public CCreditsAndInfoState():base()
    {
   
    }
    public override void Initialize()
    {
        base.Initialize();

        m_stateEvent = CGameState.StateEvents.CREDITS_AND_INFO_STATE;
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
        CObjectBehaviourSingleton<CUIManager>.Instance.AddPage(CUIPage.EUIPageId.CREDITS_INFO_PAGE, null);
    }
    private void destroyUI()
    {
        CObjectBehaviourSingleton<CUIManager>.Instance.RemovePage(CUIPage.EUIPageId.CREDITS_INFO_PAGE);
    }
}
