/// <summary>
/// Game state for the promotional popup. On exit it removes the promotion popup page; entering does
/// nothing beyond the base class entry.
/// </summary>
public class CPromotionalPopupPageState : CGameState
{
    public CPromotionalPopupPageState()
    {
    }

    public override void Initialize()
    {
        base.Initialize();

        m_stateEvent = CGameState.StateEvents.PROMOTION_POPUP_STATE;
    }


    public override void OnEnter()
    {
        base.OnEnter();
    }

    public override void OnExit()
    {
        base.OnExit();
        destroyUI();
    }

    void destroyUI()
    {
        CObjectBehaviourSingleton<CUIManager>.Instance.RemovePage(CUIPage.EUIPageId.PROMOTION_POPUP_PAGE);
    }
}
