/*
 * Game state entered between innings that prepares the second innings and hands control to
 * gameplay. OnEnter records the end of the first innings and stamps the elapsed real time for the
 * player's role. It then either takes the user's first team entry as bowler at once, when the
 * batting FTUE condition holds, or opens a batting or bowling order page. The page callbacks pass
 * the choice to BatsmanSelected or BowlerSelected, which set the striker, non-striker and bowler
 * ids in the match score data and switch to gameplay. OnExit removes whichever order page matches
 * the batting flag.
 */
using UnityEngine;

public class CSecondInningEntryState : CGameState
{
    public CSecondInningEntryState()
    {

    }

    public override void Initialize()
    {
        base.Initialize();
        m_stateEvent = CGameState.StateEvents.SECOND_INNING_ENTRY_STATE;
    }

    public override void OnEnter()
    {
        base.OnEnter();
        CDataWDS.OnFirstInningComplete();
        // The stamp is seconds since app start, kept as a string. It goes into the batting field
        // when the player bats and into the bowling field otherwise; for example,
        // realtimeSinceStartup 125.5 is stored as "125.5".
        if (CGameSettings.IsPlayerBatting)
        {
            CGameSettings.playerinningTimimgBatting = UnityEngine.Time.realtimeSinceStartup.ToString();
        }
        else
        {
            CGameSettings.playerinningTimimgBowling = UnityEngine.Time.realtimeSinceStartup.ToString();
        }

        // When this FTUE check passes, no order page is shown. Entry 0 of the user's m_TeamData
        // becomes the bowler, and BowlerSelected requests gameplay at once without consulting
        // IsPlayerBatting.
        if(GameFSM.FTUEManager.TestConditions(CFTUEManager.eFTUEStatus.Batting, CFTUEManager.eFTUEState.BattingEnd, CFTUEManager.eFTUEStateStatus.Complete))
        {
            BowlerSelected(CGameModuleHandler.Instance.MatchScoreManager.m_UserMatchData.m_TeamData[0].ModelPlayer.m_iID);
        }
        else
        {
            // Both selection locations are set before SetUI, so they are already in place when the
            // order page is added.
            CGameSettings.m_BattingOrderSelection = CGameSettings.EOrderSelectionLocation.INNING_START;
            CGameSettings.m_BowlingOrderSelection = CGameSettings.EOrderSelectionLocation.INNING_START;
            SetUI();
        }
        // Runs after either branch, so it also executes when BowlerSelected has already requested
        // the switch to gameplay.
        GameFSM.SetIsInGameCameraSwitched();
    }

    public override void OnExit()
    {
        base.OnExit();
        destroyUI();
    }

    /// <summary>
    /// The page is chosen from IsPlayerBatting. destroyUI reads the same flag, so the flag must not
    /// change while this state is active, or a different page id would be removed.
    /// </summary>
    void SetUI()
    {
        if (CGameSettings.IsPlayerBatting)
        {
            CObjectBehaviourSingleton<CUIManager>.Instance.AddPage(CUIPage.EUIPageId.BATTING_ORDER_SELECTION_PAGE, OnBattingSelectionPageCreated);
        }
        else
        {
            CObjectBehaviourSingleton<CUIManager>.Instance.AddPage(CUIPage.EUIPageId.BOWLING_ORDER_SELECTION_PAGE, OnBowlingSelectionPageCreated);
        }
    }
    void OnBattingSelectionPageCreated(CUIPage page)
    {
        // The 'as' cast gives null if the page is not a CBattingSelectionPage, and the next call
        // would then throw.
        CBattingSelectionPage lPage = page as CBattingSelectionPage;
        lPage.CreateBattingSelectionPlayersGrid(BatsmanSelected);
        if (GameFSM.FTUEManager.TestConditions(CFTUEManager.eFTUEStatus.MainMenuWorldCupMatch, CFTUEManager.eFTUEState.WorldTourSelectBowler, CFTUEManager.eFTUEStateStatus.Complete))
        {
            GameFSM.FTUEManager.EventRaiseForShow();
        }
    }

    /// <summary>
    /// The two arguments are positions in the user's m_TeamData and are converted to player ids;
    /// indexes 2 and 0 make m_TeamData[2] the striker and m_TeamData[0] the non-striker. The
    /// opponent team is then sorted by bowling data before the bowling AI picks its bowler, so the
    /// AI works on the sorted list.
    /// </summary>
    void BatsmanSelected(int aStrikerIndexInList, int aNonStrikerIndexInList)
    {
        if(GameFSM.FTUEManager.TestConditions(CFTUEManager.eFTUEStatus.MainMenuWorldCupMatch, CFTUEManager.eFTUEState.WorldTourBattingOrder, CFTUEManager.eFTUEStateStatus.Executing))
        {
            GameFSM.FTUEManager.EventRaiseForRemoval();
        }
        GameModuleHandler.MatchScoreManager.m_UserMatchData.m_CurrentStrikerId = GameModuleHandler.MatchScoreManager.m_UserMatchData.m_TeamData[aStrikerIndexInList].ModelPlayer.m_iID;
        GameModuleHandler.MatchScoreManager.m_UserMatchData.m_CurrentNonStrikerId = GameModuleHandler.MatchScoreManager.m_UserMatchData.m_TeamData[aNonStrikerIndexInList].ModelPlayer.m_iID;

        CObjectBehaviourSingleton<CBowlingModuleHandler>.Instance.SortTeamByBowlingData(GameModuleHandler.MatchScoreManager.m_OpponentMatchData);
        CObjectBehaviourSingleton<CBowlingModuleHandler>.Instance.BowlingAI.GetAIBowlerSelection(GameModuleHandler.MatchScoreManager.m_OpponentMatchData);
        MBSingleton<CSceneLoadingHandler>.Instance.SwitchToGamePlay();
    }

    public void OnBowlingSelectionPageCreated(CUIPage aPage)
    {
        CBowlingSelectionPage lPage = aPage as CBowlingSelectionPage;
        lPage.FillData(CGameModuleHandler.Instance.MatchScoreManager.m_UserMatchData,BowlerSelected);
        if (GameFSM.FTUEManager.TestConditions(CFTUEManager.eFTUEStatus.MainMenuWorldCupMatch, CFTUEManager.eFTUEState.WorldTourSelectTeamForMatch, CFTUEManager.eFTUEStateStatus.Complete))
        {
            GameFSM.FTUEManager.EventRaiseForShow();
        }
    }

    /// <summary>
    /// aId is a player id, not a list index. The opponent team is sorted by batting data, and its
    /// entries 0 and 1 become striker and non-striker, so the opponent needs at least two players.
    /// </summary>
    public void BowlerSelected(int aId)
    {
        if(GameFSM.FTUEManager.TestConditions(CFTUEManager.eFTUEStatus.MainMenuWorldCupMatch, CFTUEManager.eFTUEState.WorldTourSelectBowler, CFTUEManager.eFTUEStateStatus.Executing))
        {
            GameFSM.FTUEManager.EventRaiseForRemoval();
        }
        GameModuleHandler.MatchScoreManager.m_UserMatchData.m_CurrentBowlerId = aId;
        GameModuleHandler.BatsmanModuleHandler.SortTeamByBattingData(GameModuleHandler.MatchScoreManager.m_OpponentMatchData);
        GameModuleHandler.MatchScoreManager.m_OpponentMatchData.m_CurrentStrikerId = GameModuleHandler.MatchScoreManager.m_OpponentMatchData.m_TeamData[0].ModelPlayer.m_iID;
        GameModuleHandler.MatchScoreManager.m_OpponentMatchData.m_CurrentNonStrikerId = GameModuleHandler.MatchScoreManager.m_OpponentMatchData.m_TeamData[1].ModelPlayer.m_iID;
        MBSingleton<CSceneLoadingHandler>.Instance.SwitchToGamePlay();
    }

    void destroyUI()
    {
        CObjectBehaviourSingleton<CUIManager>.Instance.RemovePage(CGameSettings.IsPlayerBatting ? CUIPage.EUIPageId.BATTING_ORDER_SELECTION_PAGE : CUIPage.EUIPageId.BOWLING_ORDER_SELECTION_PAGE);
    }
}
