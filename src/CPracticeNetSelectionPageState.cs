/*
 * Game state for the practice nets settings screen. Entering adds PRACTICE_NETS_SETTINGS_PAGE
 * through CUIManager and switches the FSM's game mode to Nets. Exiting removes the same page.
 */
#region NameSpaces
using UnityEngine;
#endregion
public class CPracticeNetSelectionPageState : CGameState
{
    #region Constructor_Destructor

    public CPracticeNetSelectionPageState() {}

    #endregion

    #region CGameStateOverRide

    public override void Initialize()
    {
        base.Initialize();
        m_stateEvent = StateEvents.PRACTICE_NETS_SETTINGS_PAGE_STATE;
    }

    public override void OnEnter()
    {
        base.OnEnter();
        setUpUI();
        // The mode is set on every entry, after the page has been requested.
        GameFSM.CurrentGameMode = CGameFSM.EGameMode.Nets;
    }

    public override void OnExit()
    {
        base.OnExit();
        destroyUI();
    }
    #endregion

    #region UI

    public void setUpUI()
    {
        CObjectBehaviourSingleton<CUIManager>.Instance.AddPage(CUIPage.EUIPageId.PRACTICE_NETS_SETTINGS_PAGE, null);
    }

    void destroyUI()
    {
        CObjectBehaviourSingleton<CUIManager>.Instance.RemovePage(CUIPage.EUIPageId.PRACTICE_NETS_SETTINGS_PAGE);
    }


    #endregion
}
