/*
 * Picks one tip to show on the tour cup results panel and fills its heading, text and card
 * widgets. LoadInitialDetails builds the card lists and finds the ongoing fixture, then calls
 * LoadEndResultsScreen. That method runs TestCondition for indices 0 to 4 and stops at the first
 * that reports a condition. It then renders that condition, or a generic batting or bowling tip
 * when none is found. The generic tip comes from LoadAGenericCondition, which calls loadBatsman
 * and loadBowler. Those loaders return their card through their return value and leave the message
 * parts in shared Temp fields and boolSelectedStrongestCard, which LoadAGenericCondition reads
 * right after.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class CWorldTourCupScoreCardPanelControler : CObjectBehaviour
{
    /// <summary>
    /// Tip kinds, in the order TestCondition checks them. none means no specific condition applied,
    /// and the panel then falls back to the generic attribute tip.
    /// </summary>
    public enum ConditionIs
    {
        none = 0,
        TourUnlocked,
        LowInventory,
        NewCardPackUnlocked,
        DuplicateCard,
        NextMatchDifficult,
    }

    /// <summary>
    /// Written by each TestCondition call, which resets it to none first. After the loop in
    /// LoadEndResultsScreen it holds the first condition found, and the switch there branches on
    /// it.
    /// </summary>
    public ConditionIs m_CurrentConditionIs;

    public UILabel m_NextMatchName;
    public UILabel m_NextMatchLevel;
    public UILabel m_InfoText;
    public UILabel m_InfoText2;
    public CCardData m_CardDataScriptInstance;
    public CStoreCardPackPurchase m_CardPackScriptInstace;
    public GameObject m_SmallCard;
    public GameObject m_CardPack;

    int a_CurrentSeasonIndex = -1;
    int a_CurrentFixtureIndex = -1;
    public CSeason m_CurrentSeason = null;
    public CFixtures m_CurrentFixture = null;

    /// <summary>
    /// The saved lineup, rebuilt in LoadInitialDetails. The condition checks and card loaders below
    /// read m_ListOfTotalInventoryCards instead.
    /// </summary>
    public List<CInventoryItem> m_ListOfSelectedPlayerInventory;
    /// <summary>
    /// Every inventory card. CheckForDuplicateCards, loadBatsman and loadBowler all scan this list,
    /// so it must be filled before LoadEndResultsScreen runs.
    /// </summary>
    public List<CInventoryItem> m_ListOfTotalInventoryCards;
    public int m_MaxPlayerCount;
    public int m_MaxConditionsToTestCount;
    private int m_CardIndex;

    public CInventoryItem m_InventoryItem;

    /// <summary>
    /// Exclusive level cap in the loader filters. A card at level 14 or above is never suggested
    /// for training.
    /// </summary>
    int m_MaxLevel = 14;

    /// <summary>
    /// This field, TempAttributeName and TempAttributeValue are written by whichever loader ran
    /// last and then formatted into m_InfoText2 by LoadAGenericCondition. When loadBatsman returns
    /// null and loadBowler runs, the bowler values replace the batting ones.
    /// </summary>
    string TempInfoMessageAttributeName = string.Empty;
    /// <summary>
    /// True when the loader took the highest-ranked card for the chosen stat, false when it took
    /// the lowest. LoadAGenericCondition uses it to choose between the "weakest" message and the
    /// "strongest" messages.
    /// </summary>
    private bool boolSelectedStrongestCard;
    string TempAttributeName = string.Empty;
    int TempAttributeValue;

    /// <summary>
    /// Entry point. It caps the lineup at 11 and the condition checks at 5. It holds no card and
    /// hides both card widgets until a condition chooses one, rebuilds the selected lineup from
    /// saved PlayerPrefs, and then renders the tip.
    /// </summary>
    public void LoadInitialDetails()
    {
        m_MaxPlayerCount = 11;
        m_MaxConditionsToTestCount = 5;
        m_SmallCard.SetActive(false);
        m_CardPack.SetActive(false);
        m_CurrentConditionIs = ConditionIs.none;
        m_InventoryItem = null;
        m_ListOfTotalInventoryCards = Singleton<CUserInventory>.Instance.GetUserInventoryList(CUserInventory.CardFilter.None, -1, -1);
        m_ListOfSelectedPlayerInventory = new List<CInventoryItem>();

        // Each of the 11 slot keys is compared with every inventory card, so cards are added in
        // slot order. If two inventory entries share a placeholder id, both are added.
        for (int i = 0; i < m_MaxPlayerCount; i++)
        {
            for (int j = 0; j < m_ListOfTotalInventoryCards.Count; j++)
            {
                if (PlayerPrefs.HasKey("Selected_Player_Inventory_ID_" + i))
                {
                    // The saved value is stored as a string and parsed as a long for the
                    // comparison with m_PlaceHolderId. long.Parse throws if the stored text is not
                    // a valid integer.
                    if (long.Parse(PlayerPrefs.GetString("Selected_Player_Inventory_ID_" + i)) == m_ListOfTotalInventoryCards[j].m_PlaceHolderId)
                    {
                        DebugUtils.Log(" Adding m_ListOfSelectedPlayerInventory ");
                        m_ListOfSelectedPlayerInventory.Add(m_ListOfTotalInventoryCards[j]);
                    }
                }
            }
        }

        // When no saved id matches, for example on first play or after the saved cards were
        // removed, the first 11 non-null inventory cards become the lineup.
        if (m_ListOfSelectedPlayerInventory.Count == 0)
        {
            for (int j = 0; j < m_MaxPlayerCount && j < m_ListOfTotalInventoryCards.Count; j++)
            {
                if (m_ListOfTotalInventoryCards[j] != null)
                {
                    DebugUtils.Log(" 222 Adding m_ListOfSelectedPlayerInventory ");
                    m_ListOfSelectedPlayerInventory.Add(m_ListOfTotalInventoryCards[j]);
                }
            }
        }

        // With no ongoing season, m_CurrentFixture stays null. Condition 0 then never fires, so
        // the TourUnlocked branch, which dereferences the fixture, is never reached.
        if (CGameFSM.Instance.CurrentTourData.Tour.OnGoingSeason != null)
        {
            m_CurrentSeason = CGameFSM.Instance.CurrentTourData.Tour.OnGoingSeason;
            a_CurrentSeasonIndex = m_CurrentSeason.m_iID;
            m_CurrentFixture = m_CurrentSeason.OnGoingFixture;
        }

        // Must run after the lists and fixture are set, because every condition test and card
        // loader reads them.
        LoadEndResultsScreen();
    }

    void LoadEndResultsScreen()
    {
        int j = 0;
        // Priority follows the index. For example, a win that unlocked one season with 3 empty
        // slots left shows TourUnlocked, and the low-inventory test never runs.
        while (j < m_MaxConditionsToTestCount)
        {
            if (TestCondition(j) != ConditionIs.none)
            {
                break;
            }
            else
            {
                j++;
            }
        }

        // Every branch writes the heading into CGameSettings.m_CondtionHeadingText. Only the none
        // branch can set m_TourCupResultsPanelCheckGenericCondtion to true.
        switch (m_CurrentConditionIs)
        {
            case ConditionIs.TourUnlocked:
                
                m_NextMatchName.text = "New Tour";
                CGameSettings.m_CondtionHeadingText = m_NextMatchName.text;

                m_SmallCard.SetActive(true);
                m_CardPack.SetActive(false);

                // Two or more unlocked seasons get the plural wording and exactly one gets the
                // singular. The outer check repeats the TestCondition rule, so one of the two
                // always applies here.
                if (m_CurrentFixture.m_bJustCompletedResult == CFixtures.EFixtureCompletedStatus.WIN && m_CurrentFixture.m_lstOfSeasonUnlock.Count > 0)
                {
                    if (m_CurrentFixture.m_lstOfSeasonUnlock.Count >= 2)
                    {
                        m_InfoText.text = "You've unlocked new tours. The next tours will be tougher, upgrade your team with better players from the Store to be competitive.";
                    }
                    else if (m_CurrentFixture.m_lstOfSeasonUnlock.Count > 0 && m_CurrentFixture.m_lstOfSeasonUnlock.Count < 2)
                    {
                        m_InfoText.text = "You've unlocked a new tour. The next tour will be tougher, upgrade your team with better players from the Store to be competitive.";
                    }
                }

                // Marks that a specific condition is shown rather than the stored generic tip.
                CGameSettings.m_TourCupResultsPanelCheckGenericCondtion = false;
                m_InfoText.alignment = NGUIText.Alignment.Center;
                m_InfoText2.gameObject.SetActive(false);
                m_InfoText.gameObject.SetActive(true);


                // LoadAGenericCondition also rewrites m_NextMatchName, m_NextMatchLevel and
                // m_InfoText2. The heading saved to CGameSettings above keeps "New Tour", while
                // the label itself ends with the generic heading.
                m_InventoryItem = LoadAGenericCondition();
                if (m_InventoryItem != null)
                {
                    m_CardDataScriptInstance.SetDataToCard(m_InventoryItem.m_Player, 0);
                }

                break;
            // Shows text only. Both card widgets stay hidden.
            case ConditionIs.LowInventory:
                m_NextMatchName.text = "Low Inventory Space";
                CGameSettings.m_CondtionHeadingText = m_NextMatchName.text;

                m_SmallCard.SetActive(false);
                m_CardPack.SetActive(false);
                m_InfoText.text = "You are running out of inventory space, buy more inventory slots from the Store to hold more cards.";
                CGameSettings.m_TourCupResultsPanelCheckGenericCondtion = false;
                m_InfoText.alignment = NGUIText.Alignment.Center;
                m_InfoText2.gameObject.SetActive(false);
                m_InfoText.gameObject.SetActive(true);

                break;
            case ConditionIs.NewCardPackUnlocked:
                m_NextMatchName.text = "New Card Pack";
                CGameSettings.m_CondtionHeadingText = m_NextMatchName.text;

                m_SmallCard.SetActive(false);
                m_CardPack.SetActive(true);
                // SetParameters fills the pack widget, and the next line reads its
                // m_PackTypeLabel, so this call must come first.
                m_CardPackScriptInstace.SetParameters(string.Empty, "00",false, m_CardIndex, m_CardIndex, CExperiencePointsSystem.p_ExperiencePointsInstance.GetUserCurrentLevel(),false, null);
                m_InfoText2.text = string.Format("You've unlocked {0}. Buy the pack from the Store to improve your team strength.", m_CardPackScriptInstace.m_PackTypeLabel.text);
                CGameSettings.m_TourCupResultsPanelCheckGenericCondtion = false;
                m_InfoText.gameObject.SetActive(false);
                m_InfoText2.gameObject.SetActive(true);

                break;
            case ConditionIs.DuplicateCard:
                m_NextMatchName.text = "Upgrade Players";
                CGameSettings.m_CondtionHeadingText = m_NextMatchName.text;

                m_SmallCard.SetActive(true);
                m_CardPack.SetActive(false);
                // m_InventoryItem here is the card CheckForDuplicateCards returned inside
                // TestCondition(3). This branch is only chosen when that card is non-null.
                if (m_InventoryItem != null)
                {
                    m_CardDataScriptInstance.SetDataToCard(m_InventoryItem.m_Player, 0);
                }

                string TempCardType = string.Empty;
                // The card type is read from the widget after SetDataToCard, so it matches the
                // duplicate card shown.
                switch (m_CardDataScriptInstance.cardType)
                {
                    case CGameConstants.CardType.CARD_TYPE_BRONZE:
                        TempCardType = "BRONZE";
                        break;
                    case CGameConstants.CardType.CARD_TYPE_SILVER:
                        TempCardType = "SILVER";
                        break;
                    case CGameConstants.CardType.CARD_TYPE_GOLD:
                        TempCardType = "GOLD";
                        break;
                    case CGameConstants.CardType.CARD_TYPE_PLATINUM:
                        TempCardType = "PLATINUM";
                        break;
                    case CGameConstants.CardType.CARD_TYPE_LEGENDARY:
                        TempCardType = "LEGENDARY";
                        break;
                    // An unlisted card type leaves the name empty, and the message then has a
                    // double space where the type would be.
                    default:
                        TempCardType = string.Empty;
                        break;
                }

                // The player name also comes from the card widget, so it reflects the duplicate card
                // found by CheckForDuplicateCards.
                m_InfoText2.text = string.Format("You have two {0} {1} cards in your inventory. Go to Manage Team and upgrade them now.", m_CardDataScriptInstance.m_PlayerNameLabel.text, TempCardType);
                CGameSettings.m_TourCupResultsPanelCheckGenericCondtion = false;
                m_InfoText.gameObject.SetActive(false);
                m_InfoText2.gameObject.SetActive(true);

                break;
            case ConditionIs.NextMatchDifficult:
                m_NextMatchName.text = "Next Match (team name) (difficulty)";
                CGameSettings.m_CondtionHeadingText = m_NextMatchName.text;

                m_SmallCard.SetActive(true);
                m_CardPack.SetActive(false);
                // As in TourUnlocked, LoadAGenericCondition replaces the heading label text after
                // the heading was saved to CGameSettings.
                m_InventoryItem = LoadAGenericCondition();
                if (m_InventoryItem != null)
                {
                    m_CardDataScriptInstance.SetDataToCard(m_InventoryItem.m_Player, 0);
                }
                m_InfoText.text = "Your next match is of greater difficulty. Improve your exisiting team for a better chance at winning that match.";
                CGameSettings.m_TourCupResultsPanelCheckGenericCondtion = false;
                m_InfoText.alignment = NGUIText.Alignment.Center;
                m_InfoText2.gameObject.SetActive(false);
                m_InfoText.gameObject.SetActive(true);

                break;
            case ConditionIs.none:

                m_SmallCard.SetActive(true);
                m_CardPack.SetActive(false);
                // Fallback when no condition was found. The card and the info text that
                // LoadAGenericCondition produced are saved to CGameSettings so another screen can
                // show the same tip.
                m_InventoryItem = LoadAGenericCondition();
                if (m_InventoryItem != null)
                {
                    CGameSettings.m_GenericCondtionInventoryCard = m_InventoryItem;
                    // m_InfoText2 is read after LoadAGenericCondition has written it, so the
                    // stored text matches the shown card.
                    CGameSettings.m_GenericCondtionInfoText = m_InfoText2.text;
                    // When no card is found, this flag and the stored text stay as they were
                    // before the call.
                    CGameSettings.m_TourCupResultsPanelCheckGenericCondtion = true;

                    CGameSettings.m_CondtionHeadingText = m_NextMatchName.text;
                    CGameSettings.m_CondtionSubHeadingText = m_NextMatchLevel.text;
                }

                if (m_InventoryItem != null)
                {
                    m_CardDataScriptInstance.SetDataToCard(m_InventoryItem.m_Player, 0);
                }
                m_InfoText.gameObject.SetActive(false);
                m_InfoText2.gameObject.SetActive(true);

                break;
        }
    }

    #region ConditionTesting

    /// <summary>
    /// Maps a check index to a condition. Indices 0, 1 and 3 are the ones that can set a value. Any
    /// index outside 0 to 4 falls through and returns none.
    /// </summary>
    ConditionIs TestCondition(int a_ConditionNo)
    {
        // Resetting first means a check that does not match returns none, and that lets the loop
        // in LoadEndResultsScreen move on.
        m_CurrentConditionIs = ConditionIs.none;
        switch (a_ConditionNo)
        {
            case 0:
                if (m_CurrentFixture != null)
                {
                    if (m_CurrentFixture.m_bJustCompletedResult == CFixtures.EFixtureCompletedStatus.WIN && m_CurrentFixture.m_lstOfSeasonUnlock.Count > 0)
                    {
                        m_CurrentConditionIs = ConditionIs.TourUnlocked;
                    }
                }
                break;
            case 1:
                // Fires at 5 or fewer free slots, so 5 triggers the tip and 6 does not.
                if (Singleton<CUserInventory>.Instance.GetEmptyInventorySlots() <= 5)
                {
                    m_CurrentConditionIs = ConditionIs.LowInventory;
                }
                break;
            // Indices 2 and 4 set nothing and return none.
            case 2:
                break;
            case 3:
                // Besides picking the condition, this overwrites m_InventoryItem. The
                // DuplicateCard branch of LoadEndResultsScreen then shows this card.
                m_InventoryItem = CheckForDuplicateCards();
                if (m_InventoryItem != null)
                {
                    m_CurrentConditionIs = ConditionIs.DuplicateCard;
                }
                break;
            case 4:
                break;
        }

        return m_CurrentConditionIs;
    }

    /// <summary>
    /// Looks for two different inventory entries of the same player at the same level, where that
    /// level is an upgrade point and at least one of the two is not tier 4. It returns the j entry
    /// of a matching pair, or null if no pair matches. The cost is quadratic in inventory size.
    /// </summary>
    CInventoryItem CheckForDuplicateCards()
    {
        CInventoryItem tempInventoryItem = null;

        for (int i = 0; i < m_ListOfTotalInventoryCards.Count; i++)
        {
            for (int j = 0; j < m_ListOfTotalInventoryCards.Count; j++)
            {
                // Skips comparing an entry with itself. Two distinct entries are needed for a
                // duplicate.
                if(i != j)
                if (m_ListOfTotalInventoryCards[i].m_Player.m_Id == m_ListOfTotalInventoryCards[j].m_Player.m_Id)
                {
                        if (m_ListOfTotalInventoryCards[i].m_Player.CurrentLevel == m_ListOfTotalInventoryCards[j].m_Player.CurrentLevel)
                        {
                            // Upgrade points are the levels one below a multiple of three: 2, 5,
                            // 8, 11, 14 and so on. For example, level 5 gives 6 % 3 == 0 and
                            // qualifies, while level 4 gives 5 % 3 == 2 and does not.
                            if((m_ListOfTotalInventoryCards[i].m_Player.CurrentLevel + 1) % 3 == 0)
                            {
                                // The pair is rejected only when both cards are tier 4. One tier-4
                                // card with a lower-tier duplicate still qualifies.
                                if (m_ListOfTotalInventoryCards[i].m_Player.m_Tier != 4 
                                    || m_ListOfTotalInventoryCards[j].m_Player.m_Tier != 4)
                                {
                                    tempInventoryItem = m_ListOfTotalInventoryCards[j];
                                    // The break leaves only the inner loop. Later i values can
                                    // still overwrite the result, so the returned card comes from
                                    // the last i that has a matching j.
                                    break;
                                }
                            }
                        }
                    }
            }
        }

        return tempInventoryItem;
    }

    /// <summary>
    /// Picks batting or bowling at random and falls back to the other side when the first side has
    /// no eligible card. It then builds m_InfoText2 and the heading from the shared fields the
    /// loader left behind. It returns null only when neither side has an eligible card, and in that
    /// case the text labels are left unchanged except for m_NextMatchLevel, which the loaders
    /// always set.
    /// </summary>
    CInventoryItem LoadAGenericCondition()
    {
        // Range with int bounds excludes the upper bound, so TempIndex is 0 or 1: 0 means batsman
        // first and 1 means bowler first.
        int TempIndex = UnityEngine.Random.Range(0, 2);
        CInventoryItem TempCardInstance = null;
        if (TempIndex < 1)
        {
            TempCardInstance = loadBatsman();
            if (TempCardInstance == null)
                TempCardInstance = loadBowler();
        }
        else if (TempIndex >= 1)
        {
            TempCardInstance = loadBowler();
            if (TempCardInstance == null)
                TempCardInstance = loadBatsman();
        }

        if (TempCardInstance != null)
        {
            DebugUtils.Log("3 - Step 1");
            if (!boolSelectedStrongestCard)
            {
                // Argument indices are reordered in the format. With name "Skill" and value 42,
                // "{3} {2}" reads "with 42 Skill".
                m_InfoText2.text = TempInfoMessageAttributeName + string.Format(" Your weakest {0} card is {1} with {3} {2}. You can replace this card with a better card obtained from the Store.",
                                                                                TempAttributeName, TempCardInstance.m_Player.m_PlayerName, TempAttributeName, TempAttributeValue);
                m_NextMatchName.text = "Buy a Card Pack";
            }
            else if (((TempCardInstance.m_Player.CurrentLevel + 1) % 3) == 0 && TempCardInstance.m_Player.CurrentLevel < 14)
            {
                m_InfoText2.text = TempInfoMessageAttributeName + string.Format(" Your strongest {0} card is {1} with {4} {2}. You can increase his {3} by upgrading him.",
                                                                                TempAttributeName, TempCardInstance.m_Player.m_PlayerName, TempAttributeName, TempAttributeName, TempAttributeValue);
                m_NextMatchName.text = "Upgrade Players";
            }
            else
            {
                m_InfoText2.text = TempInfoMessageAttributeName + string.Format(" Your strongest trainable {0} card is {1} with {4} {2}. You can increase his {3} by training him.",
                                                                                TempAttributeName, TempCardInstance.m_Player.m_PlayerName, TempAttributeName, TempAttributeName, TempAttributeValue);
                m_NextMatchName.text = "Train Players";
            }
        }
        return TempCardInstance;
    }

    /// <summary>
    /// Sums four batting stats over eligible batting cards and chooses the team's weakest or
    /// strongest stat by total. It then returns the highest- or lowest-ranked card for that stat
    /// and fills the shared message fields. It returns null when the inventory is empty or no card
    /// passes the filter.
    /// </summary>
    CInventoryItem loadBatsman()
    {
        List<CInventoryItem> filterdInventoryUnitList = new List<CInventoryItem>();
        int TempIndex = UnityEngine.Random.Range(0, 2);
        int TempIndex2 = UnityEngine.Random.Range(0, 2);
        bool TempBool = false;
        int[] TempValues = new int[4];
        int TempHolder = 0;
        int TempPosHolder = 0;
        CInventoryItem TempCardInstance = null;
        // Set before any check, so the sub-heading reads batting even when this returns null. A
        // following loadBowler call then replaces it.
        m_NextMatchLevel.text = "Improve Your Batting";

        // With a null or empty list the switch is skipped, and the Temp fields and
        // boolSelectedStrongestCard keep their earlier values.
        if (m_ListOfTotalInventoryCards != null && m_ListOfTotalInventoryCards.Count > 0)
        {
            DebugUtils.Log("1 - Step 1");
            foreach (CInventoryItem iUnit in m_ListOfTotalInventoryCards)
            {
                DebugUtils.Log("1 - Step 2");
                // A card is eligible when it is below the level cap, not already in a Train
                // process, and not at an upgrade point. For example, level 3 passes, while level 5
                // (6 % 3 == 0) is excluded.
                if (iUnit.m_Player.CurrentLevel < m_MaxLevel && iUnit.m_process != CUserInventory.CardProcessor.Train && (iUnit.m_Player.CurrentLevel + 1)%3 != 0)
                {
                    DebugUtils.Log("1 - Step 3");
                    // Player types 0, 2 and 3 count as batting cards here. The bowler loader takes
                    // type 1.
                    if (((iUnit.m_Player.m_PlayerType == 0)
                    || (iUnit.m_Player.m_PlayerType == 2)
                    || (iUnit.m_Player.m_PlayerType == 3)))
                    {
                        DebugUtils.Log("1 - Step 4");
                        TempValues[0] = TempValues[0] + iUnit.m_Player.p_CurrentBattingAccuracy;
                        TempValues[1] = TempValues[1] + iUnit.m_Player.p_CurrentBattingAbility;
                        TempValues[2] = TempValues[2] + iUnit.m_Player.p_CurrentBattingElevation;
                        TempValues[3] = TempValues[3] + iUnit.m_Player.p_CurrentBattingPower;


                        filterdInventoryUnitList.Add(iUnit);
                    }
                }
            }

            // TempBool decides whether the team's weakest total (true) or strongest total (false)
            // names the attribute. It is drawn independently of TempIndex2, which decides the
            // card, so a weakest-attribute message can come with the strongest card.
            if (TempIndex < 1)
            {
                TempBool = true;
                TempHolder = Mathf.Min(Mathf.Min(Mathf.Min(TempValues[0], TempValues[1]), TempValues[2]), TempValues[3]);
            }
            else
            {
                TempBool = false;
                TempHolder = Mathf.Max(Mathf.Max(Mathf.Max(TempValues[0], TempValues[1]), TempValues[2]), TempValues[3]);
            }
            
            // Ties go to the lowest index. With totals {30, 30, 50, 40} and the minimum chosen,
            // index 0 (Skill) is picked. When no card was eligible, every total is 0 and Skill is
            // picked, but the filtered list is empty, so the card is null.
            for (int i = 0; i < 4; i++)
            {
                if (TempValues[i] == TempHolder)
                {
                    TempPosHolder = i;
                    break;
                }
            }

            switch (TempPosHolder)
            {
                // Index 0 is the sum of p_CurrentBattingAccuracy, and the card here is ranked by
                // the same stat. Index 1 below uses p_CurrentBattingAbility for both.
                case 0:   //Highest Skill or Lowest Skill

                    // TempIndex2 is 0 or 1. With 0 the card with the highest value of this stat is
                    // chosen, and with 1 the lowest. OrderBy is stable, so ties keep inventory
                    // order.
                    if (TempIndex2 < 1)
                    {
                        boolSelectedStrongestCard = true;
                        DebugUtils.Log("1 - Step 5");
                        TempCardInstance = filterdInventoryUnitList.OrderByDescending(x => x.m_Player.p_CurrentBattingAccuracy).FirstOrDefault();
                    }
                    else
                    {
                        boolSelectedStrongestCard = false;
                        DebugUtils.Log("1 - Step 6");
                        TempCardInstance = filterdInventoryUnitList.OrderBy(x => x.m_Player.p_CurrentBattingAccuracy).FirstOrDefault();
                    }

                    if (TempBool)
                    {
                        TempInfoMessageAttributeName = "Your teams weakest batting attribute is 'Skill'. Skill determines the range of shots a batsman can play accurately.";
                    }
                    else
                    {
                        TempInfoMessageAttributeName = "Your teams strongest batting attribute is 'Skill'. Skill determines the range of shots a batsman can play accurately.";
                    }

                    TempAttributeName = "Skill";

                    // On a null card TempAttributeValue keeps its earlier value.
                    // LoadAGenericCondition does not format it in that case.
                    if (TempCardInstance != null)
                    {
                        TempAttributeValue = TempCardInstance.m_Player.p_CurrentBattingAccuracy;
                    }

                    break;
                case 1:                        //Highest Timing or Lowest Timing

                    if (TempIndex2 < 1)
                    {
                        boolSelectedStrongestCard = true;
                        DebugUtils.Log("1 - Step 7");
                        TempCardInstance = filterdInventoryUnitList.OrderByDescending(x => x.m_Player.p_CurrentBattingAbility).FirstOrDefault();
                    }
                    else
                    {
                        boolSelectedStrongestCard = false;
                        DebugUtils.Log("1 - Step 8");
                        TempCardInstance = filterdInventoryUnitList.OrderBy(x => x.m_Player.p_CurrentBattingAbility).FirstOrDefault();
                    }

                    if (TempBool)
                    {
                        TempInfoMessageAttributeName = "Your teams weakest batting attribute is 'Timing'. Timing determines the batsman's ability to play well timed strokes.";
                    }
                    else
                    {
                        TempInfoMessageAttributeName = "Your teams strongest batting attribute is 'Timing'. Timing determines the batsman's ability to play well timed strokes.";
                    }

                    TempAttributeName = "Timing";

                    if (TempCardInstance != null)
                    {
                        TempAttributeValue = TempCardInstance.m_Player.p_CurrentBattingAbility;
                    }
                    break;
                case 2:                        //Highest Elevation or Lowest Elevation

                    if (TempIndex2 < 1)
                    {
                        boolSelectedStrongestCard = true;
                        DebugUtils.Log("1 - Step 9");
                        TempCardInstance = filterdInventoryUnitList.OrderByDescending(x => x.m_Player.p_CurrentBattingElevation).FirstOrDefault();
                    }
                    else
                    {
                        boolSelectedStrongestCard = false;
                        DebugUtils.Log("1 - Step 10");
                        TempCardInstance = filterdInventoryUnitList.OrderBy(x => x.m_Player.p_CurrentBattingElevation).FirstOrDefault();
                    }

                    if (TempBool)
                    {
                        TempInfoMessageAttributeName = "Your teams weakest batting attribute is 'Elevation'. Elevation determines the batsman's ability to play lofted shots.";
                    }
                    else
                    {
                        TempInfoMessageAttributeName = "Your teams strongest batting attribute is 'Elevation'. Elevation determines the batsman's ability to play lofted shots.";
                    }

                    TempAttributeName = "Elevation";

                    if (TempCardInstance != null)
                    {
                        TempAttributeValue = TempCardInstance.m_Player.p_CurrentBattingElevation;
                    }
                    break;

                case 3:			//Highest Power or Lowest Power
                    if (TempIndex2 < 1)
                    {
                        boolSelectedStrongestCard = true;
                        DebugUtils.Log("1 - Step 11");
                        TempCardInstance = filterdInventoryUnitList.OrderByDescending(x => x.m_Player.p_CurrentBattingPower).FirstOrDefault();
                    }
                    else
                    {
                        boolSelectedStrongestCard = false;
                        DebugUtils.Log("1 - Step 12");
                        TempCardInstance = filterdInventoryUnitList.OrderBy(x => x.m_Player.p_CurrentBattingPower).FirstOrDefault();
                    }

                    if (TempBool)
                    {
                        TempInfoMessageAttributeName = "Your teams weakest batting attribute is 'Power'. Power determines how far a batsman's shot travels.";
                    }
                    else
                    {
                        TempInfoMessageAttributeName = "Your teams strongest batting attribute is 'Power'. Power determines how far a batsman's shot travels.";
                    }

                    TempAttributeName = "Power";
                    if (TempCardInstance != null)
                    {
                        TempAttributeValue = TempCardInstance.m_Player.p_CurrentBattingPower;
                    }
                    break;
            }
        }
        // Returns null when no eligible batting card exists. The message fields may still have
        // been rewritten above.
        return TempCardInstance;
    }

    /// <summary>
    /// Same scheme as loadBatsman with three bowling stats over type 1 cards. Index 0 is ability
    /// (Swing/Spin), 1 is accuracy and 2 is power (Speed).
    /// </summary>
    CInventoryItem loadBowler()
    {
        List<CInventoryItem> filterdInventoryUnitList = new List<CInventoryItem>();
        int[] TempValues = new int[3];
        int TempIndex = UnityEngine.Random.Range(0, 2);

        bool TempBool = false;
        int TempHolder = 0;
        int TempPosHolder = 0;
        int TempIndex2 = UnityEngine.Random.Range(0, 2);
        CInventoryItem TempCardInstance = null;

        // Always overwrites the sub-heading, including when this runs as the fallback after
        // loadBatsman.
        m_NextMatchLevel.text = "Improve Your Bowling";

        if (m_ListOfTotalInventoryCards != null && m_ListOfTotalInventoryCards.Count > 0)
        {
            DebugUtils.Log("2 - Step 1");
            foreach (CInventoryItem iUnit in m_ListOfTotalInventoryCards)
            {
                DebugUtils.Log("2 - Step 2");
                if (iUnit.m_Player.CurrentLevel < m_MaxLevel && iUnit.m_process != CUserInventory.CardProcessor.Train && (iUnit.m_Player.CurrentLevel + 1) % 3 != 0)
                {
                    DebugUtils.Log("2 - Step 3");
                    // Only player type 1 counts as a bowler here.
                    if (iUnit.m_Player.m_PlayerType == 1)
                    {
                        DebugUtils.Log("2 - Step 4");
                        TempValues[0] = TempValues[0] + iUnit.m_Player.p_CurrentBowlingAbility;
                        TempValues[1] = TempValues[1] + iUnit.m_Player.p_CurrentBowlingAccuracy;
                        TempValues[2] = TempValues[2] + iUnit.m_Player.p_CurrentBowlingPower;
                        filterdInventoryUnitList.Add(iUnit);
                    }
                }
            }

            // TempIndex chooses between the weakest and strongest team total. For example, totals
            // {20, 35, 35} with the maximum chosen pick index 1, Accuracy, because the first match
            // wins.
            if (TempIndex < 1)
            {
                TempBool = true;
                TempHolder = Mathf.Min(Mathf.Min(TempValues[0], TempValues[1]), TempValues[2]);
            }
            else
            {
                TempBool = false;
                TempHolder = Mathf.Max(Mathf.Max(TempValues[0], TempValues[1]), TempValues[2]);
            }

            // Searches three totals only, matching the array size for bowling stats.
            for (int i = 0; i < 3; i++)
            {
                if (TempValues[i] == TempHolder)
                {
                    TempPosHolder = i;
                    break;
                }
            }

            switch (TempPosHolder)
            {
                case 0:           //Highest BBC Ability or Lowest BBC Ability

                    // Card choice by this stat. The descending order gives the strongest card, and
                    // the ascending order gives the weakest.
                    if (TempIndex2 < 1)
                    {
                        boolSelectedStrongestCard = true;
                        DebugUtils.Log("2 - Step 5");
                        TempCardInstance = filterdInventoryUnitList.OrderByDescending(x => x.m_Player.p_CurrentBowlingAbility).FirstOrDefault();
                    }
                    else
                    {
                        boolSelectedStrongestCard = false;
                        DebugUtils.Log("2 - Step 6");
                        TempCardInstance = filterdInventoryUnitList.OrderBy(x => x.m_Player.p_CurrentBowlingAbility).FirstOrDefault();
                    }

                    if (TempBool)
                    {
                        TempInfoMessageAttributeName = "Your teams weakest bowling attribute is 'Swing/Spin'. Swing/ Spin determines the degree of swing for seamers and the degree of turn your bowlers can achieve.";
                    }
                    else
                    {
                        TempInfoMessageAttributeName = "Your teams strongest bowling attribute is 'Swing/Spin'. Swing/ Spin determines the degree of swing for seamers and the degree of turn your bowlers can achieve.";
                    }

                    TempAttributeName = "Swing/Spin";
                    if (TempCardInstance != null)
                    {
                        TempAttributeValue = TempCardInstance.m_Player.p_CurrentBowlingAbility;
                    }
                    break;
                case 1:                   // Highest BBC Accuracy or Lowest BBC Accuracy

                    if (TempIndex2 < 1)
                    {
                        boolSelectedStrongestCard = true;
                        DebugUtils.Log("2 - Step 7");
                        TempCardInstance = filterdInventoryUnitList.OrderByDescending(x => x.m_Player.p_CurrentBowlingAccuracy).FirstOrDefault();
                    }
                    else
                    {
                        boolSelectedStrongestCard = false;
                        DebugUtils.Log("2 - Step 8");
                        TempCardInstance = filterdInventoryUnitList.OrderBy(x => x.m_Player.p_CurrentBowlingAccuracy).FirstOrDefault();
                    }

                    // As in the other cases, the flag that LoadAGenericCondition reads follows
                    // TempIndex2, the card choice.
                    if (TempBool)
                    {
                        TempInfoMessageAttributeName = "Your teams weakest bowling attribute is 'Accuracy'. Accuracy determines the level of precision your bowlers can achieve while pitching the ball .";
                    }
                    else
                    {
                        TempInfoMessageAttributeName = "Your teams strongest bowling attribute is 'Accuracy'. Accuracy determines the level of precision your bowlers can achieve while pitching the ball .";
                    }

                    TempAttributeName = "Accuracy";
                    if (TempCardInstance != null)
                    {
                        TempAttributeValue = TempCardInstance.m_Player.p_CurrentBowlingAccuracy;
                    }
                    break;
                case 2:               // Highest BBC Power or Lowest BBC Power

                    if (TempIndex2 < 1)
                    {
                        boolSelectedStrongestCard = true;
                        DebugUtils.Log("2 - Step 9");
                        TempCardInstance = filterdInventoryUnitList.OrderByDescending(x => x.m_Player.p_CurrentBowlingPower).FirstOrDefault();
                    }
                    else
                    {
                        boolSelectedStrongestCard = false;
                        DebugUtils.Log("2 - Step 10");
                        TempCardInstance = filterdInventoryUnitList.OrderBy(x => x.m_Player.p_CurrentBowlingPower).FirstOrDefault();
                    }

                    if (TempBool)
                    {
                        TempInfoMessageAttributeName = "Your teams weakest bowling attribute is 'Speed'. Speed determines the pace of bowlers delivery.";
                    }
                    else
                    {
                        TempInfoMessageAttributeName = "Your teams strongest bowling attribute is 'Speed'. Speed determines the pace of bowlers delivery.";
                    }

                    TempAttributeName = "Speed";

                    // The value shown in the message is the chosen card's own power, not the team
                    // total used to pick the attribute.
                    if (TempCardInstance != null)
                    {
                        TempAttributeValue = TempCardInstance.m_Player.p_CurrentBowlingPower;
                    }
                    break;
            }
        }
        // Returns null when no eligible bowler exists, and LoadAGenericCondition then tries
        // loadBatsman if it has not run yet.
        return TempCardInstance;
    }

    #endregion
}
