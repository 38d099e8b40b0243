/*
 * Shows player stats cards as timed popups during a match. Assigning
 * ConditionAtWhichStatsCardsShown is the trigger: its setter runs SetPageVariables, which picks
 * the player ids for that condition and calls FillCardData. FillCardData adds one or two
 * stats-card pages through the UI manager, fills them with player data, places them at their
 * positions with zero scale and starts WaitTillCardIsShown. That coroutine removes both pages
 * after a fixed delay and sets the condition back to NONE, which clears the flags. Two idle
 * coroutines, started and stopped by name, set the idle conditions when a batsman or bowler is
 * still idle after m_IdleTime seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CPlayerStatsOnCardAtActionOrIdle : MBSingleton<CPlayerStatsOnCardAtActionOrIdle>, ISingleton
{
    public enum EConditionAtWhichStatsCardsShown : int {
        NONE = 0,   // using for cross check
        OPENING_BATSMAN_ENTRY = 1,   // Shows Two Card at Game Start
        NEXT_BATSMAN_ENTRY,         // Shows one Card at Game Start
        BATSMAN_EXIT,               // on Batsman Exit
        FIELDER_TAKES_CATCH,        // fielder takes catch
        BATSMAN_IDLE_ALERT_STATE,   // Batsman on the wicket in alert state for more than 5 sec
        BOWLER_IDLE_ALERT_STATE     // Bowler in idle state for more than 5 sec
    }
    [HideInInspector]
    public GameObject m_Card1;         // Striker Playing card
    [HideInInspector]
    public GameObject m_Card2;         // NonStriker Playing Card
    [HideInInspector]
    public CUIPage m_Card1Page;         
    [HideInInspector]
    public CUIPage m_Card2Page;         
    private int m_IdleTime;            // Time period after which we consider batsman is on wicket
    private float m_CardShowTime;       //Time till which card become visible
    private float m_duration;           // total time taken for card Animation
    bool m_IsHideAnimatioCalled;
    public bool batsmanEntryStateforCards ;

    private EConditionAtWhichStatsCardsShown m_ConditionAtWhichStatsCardsShown;
    /// <summary>
    /// Setting any value, even the current one, reruns SetPageVariables, so assigning a card
    /// condition twice adds and fills the pages again and starts a second removal timer.
    /// </summary>
    public EConditionAtWhichStatsCardsShown ConditionAtWhichStatsCardsShown
    {
        get
        {
            return m_ConditionAtWhichStatsCardsShown;
        }
        set
        {
            m_ConditionAtWhichStatsCardsShown = value;
            SetPageVariables();
        }
    }

    /// <summary>
    /// These timings are set here rather than in field initializers, so they hold only after Unity
    /// has run Start; the removal delay in WaitTillCardIsShown is built from m_CardShowTime.
    /// </summary>
    void Start()
    {
        m_IdleTime = 6;         // in sec
        m_CardShowTime = 3.5f;    //total time is 4 sec which is combination of 0.8 sec animation plus some delay  to be visible on screen
        m_duration = 0.8f;  // animation time
    }
    public void OnInstanceCreated()
    {
    }
    /// <summary>
    /// Initialize variable for default values
    /// </summary>
    public void Initialize()
    {
        // Assigning through the property rather than the field makes the NONE case run and reset
        // both flags.
        ConditionAtWhichStatsCardsShown = EConditionAtWhichStatsCardsShown.NONE;
    }
    /// <summary>
    ///  Set variable and call there respective functions
    /// </summary>
     void SetPageVariables()
    {
        switch(ConditionAtWhichStatsCardsShown)
        {
            case EConditionAtWhichStatsCardsShown.NONE:   // using for crosscheck
                m_IsHideAnimatioCalled = false;
                batsmanEntryStateforCards = false;
                break;
            case EConditionAtWhichStatsCardsShown.OPENING_BATSMAN_ENTRY:
                // This is the only case that passes two ids, so it is the only one that fills both
                // cards.
                int strikerID = CGameModuleHandler.Instance.BatsmanModuleHandler.Striker.IGPlayer.m_iID;
                int nonStrikerID = CGameModuleHandler.Instance.BatsmanModuleHandler.NonStriker.IGPlayer.m_iID;
                FillCardData(strikerID, nonStrikerID);
                batsmanEntryStateforCards = false;
                break;
            case EConditionAtWhichStatsCardsShown.NEXT_BATSMAN_ENTRY:
                // If the striker is out, the striker's card is shown; otherwise the non-striker's
                // card is shown.
                if (CGameFSM.Instance.GetStriker().m_IsBatsmanOut)
                    FillCardData(CGameFSM.Instance.GetStriker().IGPlayer.m_iID);
                else
                    FillCardData(CGameFSM.Instance.GetNonStriker().IGPlayer.m_iID);
                batsmanEntryStateforCards = false;
                break;
            case EConditionAtWhichStatsCardsShown.BATSMAN_EXIT:
                // When neither batsman is out, no card is filled and no removal timer starts, so
                // the condition stays BATSMAN_EXIT until it is assigned again.
                if (CGameFSM.Instance.GetStriker().m_IsBatsmanOut)
                    FillCardData(CGameFSM.Instance.GetStriker().IGPlayer.m_iID);
                else if (CGameFSM.Instance.GetNonStriker().m_IsBatsmanOut)
                    FillCardData(CGameFSM.Instance.GetNonStriker().IGPlayer.m_iID);

                batsmanEntryStateforCards = false;
                break;
            case EConditionAtWhichStatsCardsShown.FIELDER_TAKES_CATCH:
                break;
            case EConditionAtWhichStatsCardsShown.BATSMAN_IDLE_ALERT_STATE:
                FillCardData(CStrikerFSM.Instance.Striker.IGPlayer.m_iID);
                batsmanEntryStateforCards = false;
                break;
            case EConditionAtWhichStatsCardsShown.BOWLER_IDLE_ALERT_STATE:
                // With no bowler, nothing is shown and no removal timer starts, so this class does
                // not reset the condition to NONE.
                if(CObjectBehaviourSingleton<CBowlingModuleHandler>.Instance.Bowler != null)
                FillCardData(CObjectBehaviourSingleton<CBowlingModuleHandler>.Instance.Bowler.IGPlayer.m_iID);
                batsmanEntryStateforCards = false;
                break;
            default:
                break;
        }
    }
    /// <summary>
    /// Call in next while showing
    /// </summary>
    /// <param name="m_id1"></param>
    private void FillCardData(int m_id1, int m_id2=0)
    {
        // A second id of 0 selects the single-card path, so a real player id of 0 in that slot
        // would also get only one card. The single card always uses the STATSCARD_PLAYER_2 page
        // and the right-hand position.
        DebugUtils.Log("Opening Batsman Entry", 4, DebugCategory.USER5);
        // to show only on Card for other than opening batsman
        if (m_id2 == 0)
        {
            CObjectBehaviourSingleton<CUIManager>.Instance.AddPage(CUIPage.EUIPageId.STATSCARD_PLAYER_2);
            m_Card2Page = CObjectBehaviourSingleton<CUIManager>.Instance.GetPageByEnum(CUIPage.EUIPageId.STATSCARD_PLAYER_2);
            m_Card2 = m_Card2Page.gameObject;
            // CCardData is added on demand only in this branch; the two-card branch expects both
            // pages to carry it already, because FillDatainCard reads it with GetComponent.
            if(m_Card2.GetComponent<CCardData>()== null)
                m_Card2.AddComponent<CCardData>();
            FillDatainCard(m_Card2,m_Card2Page, m_id1);
        }
        else
        {
            CObjectBehaviourSingleton<CUIManager>.Instance.AddPage(CUIPage.EUIPageId.STATSCARD_PLAYER_2);
            m_Card2Page = CObjectBehaviourSingleton<CUIManager>.Instance.GetPageByEnum(CUIPage.EUIPageId.STATSCARD_PLAYER_2);
            m_Card2 = m_Card2Page.gameObject;
            CObjectBehaviourSingleton<CUIManager>.Instance.AddPage(CUIPage.EUIPageId.STATSCARD_PLAYER_1);
            m_Card1Page = CObjectBehaviourSingleton<CUIManager>.Instance.GetPageByEnum(CUIPage.EUIPageId.STATSCARD_PLAYER_1);
            m_Card1 = m_Card1Page.gameObject;
            // The first id goes to card 1 at x = -320 and the second to card 2 at x = 320.
            FillDatainCard(m_Card1, m_Card1Page, m_id1);
            FillDatainCard(m_Card2, m_Card2Page, m_id2);
        }

        // set card at position
        if (m_Card1 != null)
        {
            m_Card1.transform.localPosition = new Vector3(-320f, m_Card1.transform.localPosition.y, m_Card1.transform.localPosition.z);
            m_Card1.transform.localScale = Vector3.zero;
        }
        if (m_Card2 != null)
        {
            m_Card2.transform.localPosition = new Vector3(320f, m_Card2.transform.localPosition.y, m_Card2.transform.localPosition.z);
            m_Card2.transform.localScale = Vector3.zero;
        }
        // This is started by name; each call starts a new timer, and nothing here stops an earlier
        // one.
        StartCoroutine("WaitTillCardIsShown");
    }

    /// <summary>
    /// Resolves the player data for m_CardId, writes it to the card's CCardData and shows the page;
    /// the card object must already carry CCardData.
    /// </summary>
    public void FillDatainCard(GameObject m_CurrentCard, CUIPage m_CardCUIPage,int m_CardId)
    {
        // fill data in card
        CCardData m_cardData = m_CurrentCard.GetComponent<CCardData>();
        CPlayerData m_Player;


        // World Tour and Multiplayer read the player from the current squad, so the id must be in
        // m_CurrentSquadList; otherwise Find returns null and reading m_Player throws.
        if (CGameFSM.Instance.CurrentGameMode == CGameFSM.EGameMode.WorldTour ||
            CGameFSM.Instance.CurrentGameMode == CGameFSM.EGameMode.Multiplayer)
        {
            var inventoryItem = CGameFSM.Instance.m_CurrentSquadList.Find(delegate(CInventoryItem x)
            {
                return x.m_Player.m_Id == m_CardId;
            });
            m_Player = inventoryItem.m_Player;
        }
        else
        {
            m_Player = Singleton<CMasterTables>.Instance.GetPlayerDataById(m_CardId);
            int playerStatLevel = 0;
            // Other modes build the player from the master tables at a stat level: batting level
            // for batsmen, all-rounders and wicket-keepers, bowling level for bowlers, and 0 for
            // any other type.
            if (m_Player.m_PlayerType == (int)CIGModelPlayer.EPlayerType.batsman || m_Player.m_PlayerType == (int)CIGModelPlayer.EPlayerType.allrounder ||
                m_Player.m_PlayerType == (int)CIGModelPlayer.EPlayerType.WicketKeeper)
            {
                playerStatLevel = m_Player.m_WCBattingLevel;
            }
            else if (m_Player.m_PlayerType == (int)CIGModelPlayer.EPlayerType.bowler)
            {
                playerStatLevel = m_Player.m_WCBowlingLevel;
            }

            // The master-table record is only used to pick the level; the card shows the record
            // returned for that id and level.
            m_Player = Singleton<CUserInventory>.Instance.GetNewPlayerDataFromID(m_CardId, playerStatLevel);
        }
        m_cardData.SetDataToCard(m_Player,0);
        m_CardCUIPage.ShowPage();
    }

    public void HideAnimation()
    {
        // This only clears the entry flag; it does not hide or remove the cards.
        batsmanEntryStateforCards = false; 
    }
    /// <summary>
    /// Call For checking batsman is in idle state for more than 5 sec for Showing stats card
    /// </summary>
    public void CheckBatsmanIsIdleOrBowler(bool batsman = true)
    {
        // The coroutines are started by string name so that StopCouroutineForIdleState can stop
        // them with the same name.
        if (batsman)
            StartCoroutine("OnstrikeBatsmanIsIdle");
        else
            StartCoroutine("OnStrikerBowlerIsIdle");
    }
    /// <summary>
    /// Stop coroutine in between
    /// </summary>
    /// <param name="IsBatsman"></param>
    public void StopCouroutineForIdleState(bool IsBatsman = true)
    {
        if (IsBatsman)
            StopCoroutine("OnstrikeBatsmanIsIdle");
        else
            StopCoroutine("OnStrikerBowlerIsIdle");
    }
    IEnumerator OnstrikeBatsmanIsIdle()
    {
        // The check runs once after the wait; if the striker is running at that moment, no card is
        // shown and the coroutine ends without retrying.
        yield return new WaitForSeconds(m_IdleTime);
        if (CGameModuleHandler.Instance.BatsmanModuleHandler.Striker.ERunningStatus == CBatsmanRunningState.ERunningStatus.NOT_RUNNING)
        {
            DebugUtils.Log("@ Batsman is Idle Session Start", 1, DebugCategory.USER5);
            ConditionAtWhichStatsCardsShown = EConditionAtWhichStatsCardsShown.BATSMAN_IDLE_ALERT_STATE;
        }
        
    }
    IEnumerator OnStrikerBowlerIsIdle()
    {
        yield return new WaitForSeconds(m_IdleTime);
        // The bowler gets the same single check: only a bowling FSM still in BowlingIdleState
        // after the wait triggers the card.
        if (CBowlingFSM.Instance.m_currentState.StateEvent == CBowlingState.EStateEvents.BowlingIdleState)
        {
            DebugUtils.Log("@ Bowler is Idle Session Start", 1, DebugCategory.USER5);
            ConditionAtWhichStatsCardsShown = EConditionAtWhichStatsCardsShown.BOWLER_IDLE_ALERT_STATE;
        }   
    }

    IEnumerator WaitTillCardIsShown()
    {
        float m_delaytime = 1f;
        // The total wait is 1 + m_CardShowTime + 0.5, which comes to 5 seconds with the 3.5 set in
        // Start.
        yield return new WaitForSeconds(m_delaytime + m_CardShowTime + 0.5f);
        RemovePage();
        // Resetting to NONE is what clears m_IsHideAnimatioCalled and batsmanEntryStateforCards.
        ConditionAtWhichStatsCardsShown = EConditionAtWhichStatsCardsShown.NONE;
    }

    public void RemovePage()
    {
        // Both pages are removed even when only one was added.
        CObjectBehaviourSingleton<CUIManager>.Instance.RemovePage(CUIPage.EUIPageId.STATSCARD_PLAYER_1);
        CObjectBehaviourSingleton<CUIManager>.Instance.RemovePage(CUIPage.EUIPageId.STATSCARD_PLAYER_2);
    }

    //coroutine used 
    IEnumerator WaitForAnimationCompletion()
    {
        yield return 0;
    }


}
