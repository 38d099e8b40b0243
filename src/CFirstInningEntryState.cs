/*
 * Game state that starts the first inning. On entry it records the start time for the player's
 * role and resets per-match achievement values. During the splash tutorial it picks the opening
 * batsmen directly; otherwise it shows the batting or bowling order page. The page callbacks
 * BatsmanSelected and BowlerSelected write the chosen player ids into the user and opponent match
 * data, sort the other side and let it fill in its roles, then switch to gameplay. Tutorial
 * prompts are shown when a page is created and removed when a selection is made.
 */
using UnityEngine;
using System.Xml.Serialization;

/// <summary>
/// First Inning Entry State
/// Lets the player pick the batting or bowling order before the first inning starts,
/// then switches to gameplay.
/// </summary>
public class CFirstInningEntryState : CGameState
{
    public CFirstInningEntryState():base()
    {
   
    }
    public override void Initialize()
    {
        base.Initialize();

        m_stateEvent = CGameState.StateEvents.FIRST_INNING_ENTRY_STATE;
    }
    public override void OnEnter()
    {
        base.OnEnter();

        if (CGameSettings.IsPlayerBatting)
        {
            // Stored as the text form of the seconds since startup at inning entry.
            CGameSettings.playerinningTimimgBatting = Time.realtimeSinceStartup.ToString();
        }
        else
        {
            CGameSettings.playerinningTimimgBowling = Time.realtimeSinceStartup.ToString();
        }
      
        CAchievementAndObjectiveManager.Instance.ResetValuesAfterMatchEnd();
        // During the splash tutorial no selection page is shown: list entries 0 and 1 become
        // striker and non-striker, and gameplay starts at once.
        if (CGameFSM.Instance.FTUEManager.GetStatus() == CFTUEManager.eFTUEStatus.Splash)
        {
            BatsmanSelected(0, 1);
        }
        else
        {
            // Both order selections are marked as happening at inning start before the page is
            // shown.
            CGameSettings.m_BattingOrderSelection = CGameSettings.EOrderSelectionLocation.INNING_START;
            CGameSettings.m_BowlingOrderSelection = CGameSettings.EOrderSelectionLocation.INNING_START;
            SetUI();
        }
        GameFSM.SetIsInGameCameraSwitched();
		
		CDataWDS.OnFirstIningStart();
    }

    public override void OnExit()
    {
        base.OnExit();
        destroyUI();
    }

    private void SetUI()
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

    private void OnBattingSelectionPageCreated(CUIPage page)
    {
        CBattingSelectionPage pcBattingPage = page as CBattingSelectionPage;
        // The grid reports the chosen pair back through BatsmanSelected.
        pcBattingPage.CreateBattingSelectionPlayersGrid(BatsmanSelected);

        #region TutorialRegion_JAN_30 - Player has selected Bowler continue Batting
        // Shows the batting prompt only once the bowler-selection step is complete.
        if (GameFSM.FTUEManager.TestConditions(CFTUEManager.eFTUEStatus.MainMenuWorldCupMatch, CFTUEManager.eFTUEState.WorldTourSelectBowler, CFTUEManager.eFTUEStateStatus.Complete))
        {
            GameFSM.FTUEManager.EventRaiseForShow();
        }
        #endregion
    }

    /// <summary>
    /// The arguments are positions in m_TeamData, not player ids, and each is mapped to that model
    /// player's id. For example, (0, 1) makes the first listed player the striker and the second
    /// the non-striker.
    /// </summary>
    private void BatsmanSelected(int aStrikerIndexInList, int aNonStrikerIndexInList)
    {
        #region TutorialRegion_JAN_30 - Player has selected Bowler continue Batting
        if (GameFSM.FTUEManager.TestConditions(CFTUEManager.eFTUEStatus.MainMenuWorldCupMatch, CFTUEManager.eFTUEState.WorldTourBattingOrder, CFTUEManager.eFTUEStateStatus.Executing))
        {
            GameFSM.FTUEManager.EventRaiseForRemoval();
        }
        #endregion

        GameModuleHandler.MatchScoreManager.m_UserMatchData.m_CurrentStrikerId = GameModuleHandler.MatchScoreManager.m_UserMatchData.m_TeamData[aStrikerIndexInList].ModelPlayer.m_iID;
        GameModuleHandler.MatchScoreManager.m_UserMatchData.m_CurrentNonStrikerId = GameModuleHandler.MatchScoreManager.m_UserMatchData.m_TeamData[aNonStrikerIndexInList].ModelPlayer.m_iID;
        // The opponent bowls, so its team is sorted by bowling data before the AI picks a bowler
        // from it.
        CObjectBehaviourSingleton<CBowlingModuleHandler>.Instance.SortTeamByBowlingData(GameModuleHandler.MatchScoreManager.m_OpponentMatchData);
        CObjectBehaviourSingleton<CBowlingModuleHandler>.Instance.BowlingAI.GetAIBowlerSelection(GameModuleHandler.MatchScoreManager.m_OpponentMatchData);

        // Runs after the user's pair is stored and the AI bowler selection has run.
        MBSingleton<CSceneLoadingHandler>.Instance.SwitchToGamePlay();
    }

    public void OnBowlingSelectionPageCreated(CUIPage aPage)
    {
        CBowlingSelectionPage pcBowlingPage = aPage as CBowlingSelectionPage;
        // The page reports the chosen bowler back through BowlerSelected.
        pcBowlingPage.FillData(CGameModuleHandler.Instance.MatchScoreManager.m_UserMatchData, BowlerSelected);

        #region TutorialRegion_JAN_30 - Player has selected Batsman continue Bowling
        if (GameFSM.FTUEManager.TestConditions(CFTUEManager.eFTUEStatus.MainMenuWorldCupMatch, CFTUEManager.eFTUEState.WorldTourSelectTeamForMatch, CFTUEManager.eFTUEStateStatus.Complete))
        {
            GameFSM.FTUEManager.EventRaiseForShow();
        }
        #endregion
    }

    /// <summary>
    /// aId is a player id and is stored as is, unlike the list indices BatsmanSelected receives.
    /// </summary>
    public void BowlerSelected(int aId)
    {
        #region TutorialRegion_JAN_30 - Player has selected Batsman continue Bowling
        if (GameFSM.FTUEManager.TestConditions(CFTUEManager.eFTUEStatus.MainMenuWorldCupMatch, CFTUEManager.eFTUEState.WorldTourSelectBowler, CFTUEManager.eFTUEStateStatus.Executing))
        {
            GameFSM.FTUEManager.EventRaiseForRemoval();
        }
        #endregion

        GameModuleHandler.MatchScoreManager.m_UserMatchData.m_CurrentBowlerId = aId;
        // The opponent bats, so its team is sorted by batting data, and the first two entries
        // after sorting become striker and non-striker.
        GameModuleHandler.BatsmanModuleHandler.SortTeamByBattingData(GameModuleHandler.MatchScoreManager.m_OpponentMatchData);
        GameModuleHandler.MatchScoreManager.m_OpponentMatchData.m_CurrentStrikerId = GameModuleHandler.MatchScoreManager.m_OpponentMatchData.m_TeamData[0].ModelPlayer.m_iID;
        GameModuleHandler.MatchScoreManager.m_OpponentMatchData.m_CurrentNonStrikerId = GameModuleHandler.MatchScoreManager.m_OpponentMatchData.m_TeamData[1].ModelPlayer.m_iID;

        MBSingleton<CSceneLoadingHandler>.Instance.SwitchToGamePlay();
    }

    private void destroyUI()
    {
        // Chooses the page by the same IsPlayerBatting test that SetUI uses.
        CObjectBehaviourSingleton<CUIManager>.Instance.RemovePage((CGameSettings.IsPlayerBatting) ? CUIPage.EUIPageId.BATTING_ORDER_SELECTION_PAGE : CUIPage.EUIPageId.BOWLING_ORDER_SELECTION_PAGE);
    }
}
