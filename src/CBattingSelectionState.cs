/// <summary>
/// State in which the player sets the batting order at a fall of wicket. OnEnter opens the
/// batting-order selection page and marks the selection location as FALL_OF_WICKET. Once the page
/// is created, its player grid is built with a callback that forwards the two chosen list indices
/// to the game FSM. An FTUE show event is also raised once the world-tour select-bowler step is
/// complete. OnExit removes the page.
/// </summary>
public class CBattingSelectionState : CInGameState
{
    #region Inherited_Methods

    public override void Initialize()
    {
        base.Initialize();
        m_stateEvent = StateEvents.BattingSelectionState;
    }

    public override void OnEnter()
    {
        base.OnEnter();
        CObjectBehaviourSingleton<CUIManager>.Instance.AddPage(CUIPage.EUIPageId.BATTING_ORDER_SELECTION_PAGE, OnPageCreated);

        CGameSettings.m_BattingOrderSelection = CGameSettings.EOrderSelectionLocation.FALL_OF_WICKET;
    }

    private void OnPageCreated(CUIPage page)
    {
        CBattingSelectionPage battingPage = page as CBattingSelectionPage;
        battingPage.CreateBattingSelectionPlayersGrid(NextCallBackReciver);

        if (GameFSM.FTUEManager.TestConditions(CFTUEManager.eFTUEStatus.MainMenuWorldCupMatch, CFTUEManager.eFTUEState.WorldTourSelectBowler, CFTUEManager.eFTUEStateStatus.Complete))
        {
            GameFSM.FTUEManager.EventRaiseForShow();
        }
    }

    private void NextCallBackReciver(int aFirstIndexInList, int aSecondIndexInList)
    {
        GameFSM.BattingSelectionNextButtonClicked(aFirstIndexInList, aSecondIndexInList);        
    }

    public override void OnExit()
    {
        base.OnExit();
        CObjectBehaviourSingleton<CUIManager>.Instance.RemovePage(CUIPage.EUIPageId.BATTING_ORDER_SELECTION_PAGE);
    }
    #endregion
}
