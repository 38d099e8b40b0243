/// <summary>
/// Batting phase state in which the player faces the ball. OnEnter deletes any previous bowling
/// marker, shows the batting control page and pause button, marks the bowler as no longer bowling,
/// drops the running control page, and adds the attribute tweak page when the debug cheat is on. It
/// then reloads the bowling marker into m_marker. Unless the FTUE batting bounce-position step is
/// executing, it disables the marker adjustment, hides its mesh and turns off the second marker. It
/// also starts the score HUD tween. OnExit removes the control and pause pages, deletes the marker
/// again and clears m_marker.
/// </summary>
public class CBattingControlState : CInGameState
{
    #region INHERITED METHODS

    public override void Initialize()
    {
        base.Initialize();
        m_stateEvent = StateEvents.BattingControlState;
    }

    public override void OnEnter()
    {
        base.OnEnter();

        CGameFSM.Instance.DeleteBowlingMarker();
        CObjectBehaviourSingleton<CUIManager>.Instance.AddPage(CUIPage.EUIPageId.BATTING_CONTROL_PAGE, null);
        GameFSM.ShowPauseButton();
        CGameFSM.Instance.isBowlerbowlling = false;

        CObjectBehaviourSingleton<CUIManager>.Instance.RemovePage(CUIPage.EUIPageId.RUNNING_CONTROL_PAGE);

        if (CDebugSettings.Instance.IsAttributeEditCheatOn)
        {
            CObjectBehaviourSingleton<CUIManager>.Instance.AddPage(CUIPage.EUIPageId.TWEAKABLE_ATTRIBUTES, null);
        }

        m_marker = CGameFSM.Instance.LoadBowlingMarker();

        if (m_marker != null)
        {
            CMarkerAdjustment markerAdjustment = CGameFSM.Instance.GetMarkerObject();

            if (markerAdjustment != null)
            {
                if (!GameFSM.FTUEManager.TestConditions(CFTUEManager.eFTUEStatus.Batting, CFTUEManager.eFTUEState.BattingBallBouncePosition, CFTUEManager.eFTUEStateStatus.Executing))
                {
                    markerAdjustment.enabled = false;
                    markerAdjustment.SetMarKerMeshRendererActive(false);
                    CGameModuleHandler.Instance.SetEnableSecondMarker(false);
                }
            }
        }

        CInGameScoreHudPage scoreHudPage = GameFSM.GameUIManager.GetPageByEnum(CUIPage.EUIPageId.INGAME_SCORE_HUD_PAGE) as CInGameScoreHudPage;
        if (scoreHudPage != null)
        {
            scoreHudPage.EnableTweenAnimation();
        }
    }

    public override void OnExit()
    {
        base.OnExit();

        CObjectBehaviourSingleton<CUIManager>.Instance.RemovePage(CUIPage.EUIPageId.BATTING_CONTROL_PAGE);
        CObjectBehaviourSingleton<CUIManager>.Instance.RemovePage(CUIPage.EUIPageId.PAUSE_BUTTON);
        CGameFSM.Instance.DeleteBowlingMarker();
        m_marker = null;
    }
    #endregion
	
    #region PRIVATE_VARIABLES
    private UnityEngine.GameObject m_marker;

    #endregion PRIVATE_VARIABLES
}
