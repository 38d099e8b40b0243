/*
 * Game state that shows the achievements page. Initialize tags the state with its event id.
 * OnEnter runs the base entry and then adds the page, and OnExit runs the base exit and then
 * removes it, so the page exists only while this state is current.
 */
using UnityEngine;
using System.Xml.Serialization;

/// <summary>
/// Achievements State
/// Shows the achievements page while this state is active.
/// </summary>
public class CAchievementsState : CGameState
{
    public CAchievementsState():base()
    {
   
    }
    public override void Initialize()
    {
        base.Initialize();

        m_stateEvent = CGameState.StateEvents.ACHIEVEMENTS_STATE;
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
        CObjectBehaviourSingleton<CUIManager>.Instance.AddPage(CUIPage.EUIPageId.ACHIEVEMENTS_PAGE, null);
    }
    private void destroyUI()
    {
        CObjectBehaviourSingleton<CUIManager>.Instance.RemovePage(CUIPage.EUIPageId.ACHIEVEMENTS_PAGE);
    }
    #region CUI Page Callback
    private void OnPageLoaded(CUIPage aPage)
    {

    }
    #endregion

}
