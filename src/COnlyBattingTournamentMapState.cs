
/// <summary>
/// Game state that shows the only-batting tournament map page while it is active. OnEnter asks the
/// UI manager to add the page, and OnExit removes it. The page-loaded callback then deletes the
/// loading scene and removes the background filler page, so both stay on screen until the map page
/// exists.
/// </summary>
public class COnlyBattingTournamentMapState : CGameState
{
    public COnlyBattingTournamentMapState ()
    {

    }

    public override void Initialize()
    {
        base.Initialize();
        m_stateEvent = CGameState.StateEvents.ONLY_BATTING_TOURNAMENT_MAP_STATE;
    }

    public override void OnEnter()
    {
        base.OnEnter();
        setUpUI();
    }

    public void setUpUI()
    {
        CObjectBehaviourSingleton<CUIManager>.Instance.AddPage(CUIPage.EUIPageId.ONLY_BATTING_TOURNAMENT_MAP_PAGE, OnPageLoaded);
    }

    void destroyUI()
    {
        CObjectBehaviourSingleton<CUIManager>.Instance.RemovePage(CUIPage.EUIPageId.ONLY_BATTING_TOURNAMENT_MAP_PAGE);
    }

    public override void OnExit()
    {
        base.OnExit();
        destroyUI();
    }

    /// <summary>
    /// Runs as the AddPage callback, not inside OnEnter, so the teardown waits for the page load.
    /// </summary>
    public void OnPageLoaded(CUIPage aPage)
    {
        MBSingleton<CSceneLoadingHandler>.Instance.DeletionOfLoadingScene();
        CObjectBehaviourSingleton<CUIManager>.Instance.RemovePage(CUIPage.EUIPageId.BG_Filler);
    }
}
