/// <summary>
/// Multiplayer main menu screen state. Entering adds the MULTIPLAYER page, whose load callback
/// deletes the loading scene and removes the background filler, and exiting removes the page.
/// Cleanup of the launch screens therefore waits until the multiplayer page has loaded.
/// </summary>
public class CMultiplayerMainMenuState : CGameState 
{
    public CMultiplayerMainMenuState()
    {
    }

    public override void Initialize()
    {
        base.Initialize();
        m_stateEvent = StateEvents.MULTI_PLAYER_MAIN_MENU_STATE;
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
        CObjectBehaviourSingleton<CUIManager>.Instance.AddPage(CUIPage.EUIPageId.MULTIPLAYER, OnPageLoaded);
    }

    void destroyUI()
    {
        CObjectBehaviourSingleton<CUIManager>.Instance.RemovePage(CUIPage.EUIPageId.MULTIPLAYER);
    }

    public void OnPageLoaded(CUIPage aPage)
    {
        MBSingleton<CSceneLoadingHandler>.Instance.DeletionOfLoadingScene();
        CObjectBehaviourSingleton<CUIManager>.Instance.RemovePage(CUIPage.EUIPageId.BG_Filler);
    }
}
