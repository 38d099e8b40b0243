/*
 * Works out the reward for a finished match or series. Most entry points map the outcome to a
 * difficulty and result and call GetRewards. GetRewards asks m_RewardValues for a reward type and
 * value, then fills the shared amount, card-count and player-list fields, drawing cards through
 * GetRandomFivePlayer or GetCardsBasedOnCardPackProbability. The entry point then copies those
 * fields into a new Rewards object, exposed as MatchReward or SeriesReward until reset or
 * replaced; SetFTUERewards skips GetRewards and builds its card reward directly. Every path writes
 * the same fields, so each snapshot has to be taken straight after its own generation step, before
 * another call overwrites them.
 */
using UnityEngine;
using System.Collections.Generic;

/**
 * @brief to get data from sheet with class & show in page
 * @return store data from sheet   <types, data , type of msg >
 */
public class Rewards
{
    /// <summary>
    /// A Rewards object is a snapshot of CRewardSystem's fields. m_Type tells the reader whether
    /// the amounts or the player list is the real reward; None means nothing was granted.
    /// </summary>
    public CRewardValues.ERewardType m_Type;
    public int m_GoldAmt;
    public int m_SilverAmt;
    public int m_InventoryAmt;
    /// <summary>
    /// This is the same list object the system built (the five random cards or the card-pack draw),
    /// not a copy; the system replaces it with a new list on each generation.
    /// </summary>
    public List<CPlayerData> m_PlayerDataList;
    /// <summary>
    /// How many of the listed cards the player may pick: 1 or 2 from GetRandomFivePlayer, 5 for a
    /// card pack, 2 from SetFTUERewards. These match the 1, 2 and 5 cases that
    /// CRewardSelectionPage.RewardSelectionShow labels.
    /// </summary>
    public int m_NoOfPlayersToSelect;
   
}

/// <summary>
/// A singleton with a private constructor, so callers reach it through
/// Singleton&lt;CRewardSystem&gt;; its state lives across matches.
/// </summary>
public class CRewardSystem : Singleton<CRewardSystem>, ISingleton
{
    /// <summary>
    /// Set only when GetRewards runs for a World Tour reward and the whole fixture chain is
    /// non-null; otherwise both flags keep the values from the last call that set them.
    /// </summary>
    bool isPreviousWon = false;
    bool isReplay = false;
    public bool m_IsRewardWon = false; // checks whether current match is first won match of tour

    private int m_GoldRewardAmt;
    private int m_SilverRewardAmt;
    private int m_InvSlotRewardAmt;
    private int m_NoOfcardsToReward;
    private List<CPlayerData> m_PlayerList;
    /// <summary>
    /// level and tier are scratch values for GetRandomFivePlayer, with tier = level / 3; cardPack
    /// is the pack index chosen in GetRewards.
    /// </summary>
    private int level;
    private int tier;
    private int cardPack;
    /// <summary>
    /// Starts as None, so a snapshot taken before any reward is generated carries no reward.
    /// </summary>
    private CRewardValues.ERewardType m_CurrentRewardType = CRewardValues.ERewardType.None;

    private Rewards m_oSeries;
    private Rewards m_oMatch;
    private Rewards m_oFTUEMatch;
    /* Constructor */
    private CRewardSystem()
    {
        
    }

    // Properties  
    private int GoldRewardAmount
    {
        get
        {
            return m_GoldRewardAmt;
        }
    }

    private int SilverRewardAmount
    {
        get
        {
            return m_SilverRewardAmt;
        }
    }

    private int InvSlotRewardAmount
    {
        get
        {
            return m_InvSlotRewardAmt;
        }
    }

    private int NoOfCardsToReward
    {
        get
        {
            return m_NoOfcardsToReward;
        }
    }

    private List<CPlayerData> PlayerList
    {
        get
        {
            return m_PlayerList;
        }
    }

    private CRewardValues.ERewardType CurrentRewardType
    {
        get
        {
            return m_CurrentRewardType;
        }
    }
    
    #region ADDITIONAL_METHODS
    /// <summary>
    /// Hook required by ISingleton; nothing is prepared here because every reward is built when a
    /// result method is called.
    /// </summary>
    public void OnInstanceCreated()
    {

    }

    #endregion

    /// <summary>
    /// Draws five cards for a pack. Slot 2 always comes from tier a_currentPackType + 1. The other
    /// four slots take a tier chosen by CUtilities.ProbabilityGeneratorForCards from the pack's
    /// per-tier weights, then a random player within that tier.
    /// </summary>
    private List<CPlayerData> GetCardsBasedOnCardPackProbability(int a_currentPackType)
    {
        // Shifts the pack index by one, so GetRewards' range 0..3 maps to tiers 1..4. For example,
        // cardPack 2 reads ProbabilityForCardPack(3) and fills slot 2 from playerTier[3].
        a_currentPackType += 1;
        List<CPlayerData> tempCards = new List<CPlayerData>();
        // One player list for each of the five tiers 0..4, loaded up front so each slot can index
        // into it.
        List<CPlayerData>[] playerTier = new List<CPlayerData>[5];
        List<KeyValuePair<int, double>> probabilities = new List<KeyValuePair<int, double>>();
        for (int index = 0; index < 5; index++)
        {
            playerTier[index] = CMasterTables.Instance.GetPlayerDataList(
                CUserInventory.CardFilter.Tier, index);
            int currentProbability = CMasterTables.Instance.EconomyValuesInstance.ProbabilityForCardPack(a_currentPackType)[index];
            // Tiers with a weight of zero are left out, so the generator cannot return them.
            if (currentProbability > 0)
            {
                probabilities.Add(new KeyValuePair<int, double>(index, currentProbability));
            }
        }

        for (int i = 0; i < 5; i++)
        {
            // The middle card is the pack's guaranteed card from the pack's own tier.
            if (i == 2)
            {
                tempCards.Add(playerTier[a_currentPackType][Random.Range(0, playerTier[a_currentPackType].Count)]);
            }
            else
            {
                int tier = CUtilities.ProbabilityGeneratorForCards(probabilities);
                tempCards.Add(playerTier[tier][Random.Range(0, playerTier[tier].Count)]);
            }
        }

        return tempCards;
    }

    /// <summary>
    /// this function generates the car with random level based on the match played 
    /// </summary>
    private void GetRandomFivePlayer(int lvl = 0, bool a_cheat = false)
    {
        List<CPlayerData> Players = new List<CPlayerData>();
        int a_index = 0;
        // Once this FTUE step is complete, the reward is fixed: level 2 and tier 0, with one
        // random player copied five times at level 2 rather than five different cards.
        if (CGameFSM.Instance.FTUEManager.TestConditions(CFTUEManager.eFTUEStatus.MainMenuWorldCupMatch, CFTUEManager.eFTUEState.MainMenuWorldTourEnd, CFTUEManager.eFTUEStateStatus.Complete))
        {
            lvl = 2;
            tier = lvl / 3;
            level = lvl;

            List<CPlayerData> tiers = CMasterTables.Instance.GetPlayerDataList(
            CUserInventory.CardFilter.Tier, tier);

            int randomIndex = 0;
            // Chosen once, outside the loop, so all five entries share the same source player.
            randomIndex = UnityEngine.Random.Range(0, tiers.Count);
            for (int count = 0; count < 5; ++count)
            {


                CPlayerData playerData = new CPlayerData(tiers[randomIndex], level);

                Players.Add(playerData);
            }
        }
        else
        {
            do
            {
                //  calcualte tier as per level.

                tier = lvl / 3;
                // Example: lvl 7 gives tier 2 and level 7; lvl 2 gives tier 0.
                level = lvl;

                List<CPlayerData> tiers = CMasterTables.Instance.GetPlayerDataList(
                    CUserInventory.CardFilter.Tier, tier);

                int randomIndex = 0;
                
                randomIndex = UnityEngine.Random.Range(0, tiers.Count);

                // When the tier has no players, no cards are made. The reward becomes 30 gold, and
                // a_index = 5 together with break ends the loop with Players left empty.
                if (tiers.Count == 0)       //Happens because random.count should be inclusive
                {

                    m_CurrentRewardType = CRewardValues.ERewardType.Gold;
                    m_GoldRewardAmt = 30;
                    DebugUtils.Log("Gold Rewarded : " + m_GoldRewardAmt);
                    a_index = 5;
                    break;
                }

                // Each player appears only once until the tier's players are all dealt; a tier with
                // fewer than five players then deals them again, so the loop always reaches five.
                if (Players.Exists(aPlayer => aPlayer.m_Id == tiers[randomIndex].m_Id) == false || Players.Count >= tiers.Count)
                {

                    Players.Add(new CPlayerData(tiers[randomIndex]));
                    // Difference between the reward level and the card's own level. For example,
                    // reward level 7 on a card at level 6 adds 1 to both batting and bowling
                    // levels.
                    int differnceLvl = level - tiers[randomIndex].CurrentLevel;
                    UnityEngine.Debug.Log("======REWARD===== Level : " + level + " tier : " + tier + " Pl Level : " + tiers[randomIndex].CurrentLevel + " Name : " + tiers[randomIndex].m_DisplayName);
                    // Adds the level difference to the card's own copy, so the master table keeps
                    // its levels.
                    Players[a_index].m_BattingLevel += differnceLvl;
                    Players[a_index].m_BowlingLevel += differnceLvl;
                    // a_index only advances when a card is added, so skipped duplicate draws make
                    // the loop draw again.
                    a_index++;
                }

            } while (a_index < 5);
        }
        // The list is stored even on the gold fallback, where it is empty.
        m_PlayerList = Players;
        // The number of picks depends on the game mode: 2 in World Tour and 1 otherwise.
        if (CGameFSM.Instance.CurrentGameMode == CGameFSM.EGameMode.WorldTour)
        {
            m_NoOfcardsToReward = 2;
        }
        else
        {
            m_NoOfcardsToReward = 1;
        }

        // During the result-page FTUE, two picks are always allowed, overriding the mode rule
        // above.
        if (CGameFSM.Instance.FTUEManager.GetStatus() == CFTUEManager.eFTUEStatus.ResultPageDetails)
        {
            m_NoOfcardsToReward = 2;
        }
    }

    public Rewards SeriesReward
    {
        get
        {
            return m_oSeries;
        }
    }

    public Rewards MatchReward
    {
        get
        {
            return m_oMatch;
        }
    }

    public Rewards FTUEMatchReward
    {
        get
        {
            return m_oFTUEMatch;
        }
    }

    /// <summary>
    /// Builds the tutorial match reward: random level-0 cards (level 2 after that FTUE step is
    /// complete), with two to pick. The amount fields keep their defaults.
    /// </summary>
    public void SetFTUERewards()
    {
        GetRandomFivePlayer(0);

        m_oMatch = new Rewards();
        m_oMatch.m_Type = CRewardValues.ERewardType.Card;
        m_oMatch.m_PlayerDataList = PlayerList;
        m_oMatch.m_NoOfPlayersToSelect = 2;
    }

    /// <summary>
    /// Runs GetRewards for the World Cup over difficulties 0..14 and again over 0..3, each for WIN,
    /// DRAW and LOSE, which is 57 calls. Each call overwrites the shared fields, so only the last
    /// call's values remain, and any output comes from logging inside GetRewards.
    /// </summary>
    public void printRewardValues()
    {
        CIGTeam.ETeamLevelDifficulty i_eTeamLevelDifficulty = CGameFSM.Instance.TeamData.GetTeamByID(11).m_eTeamLevelDifficulty;
        for (int i = 0; i < 15; i++)
        {
            i_eTeamLevelDifficulty = (CIGTeam.ETeamLevelDifficulty)i; ;
            GetRewards(i_eTeamLevelDifficulty, CRewardForMatch.ERewardMatch.WorldCup, CProbabilityReward.ERewardType.WIN);
            GetRewards(i_eTeamLevelDifficulty, CRewardForMatch.ERewardMatch.WorldCup, CProbabilityReward.ERewardType.DRAW);
            GetRewards(i_eTeamLevelDifficulty, CRewardForMatch.ERewardMatch.WorldCup, CProbabilityReward.ERewardType.LOSE);
        }

        for (int i = 0; i < 4; i++)
        {
            i_eTeamLevelDifficulty = (CIGTeam.ETeamLevelDifficulty)i; ;
            GetRewards(i_eTeamLevelDifficulty, CRewardForMatch.ERewardMatch.WorldCup, CProbabilityReward.ERewardType.WIN);
            GetRewards(i_eTeamLevelDifficulty, CRewardForMatch.ERewardMatch.WorldCup, CProbabilityReward.ERewardType.DRAW);
            GetRewards(i_eTeamLevelDifficulty, CRewardForMatch.ERewardMatch.WorldCup, CProbabilityReward.ERewardType.LOSE);
        }
    }

    public void GetRewardWorldTourMatch(CWorldTourTeam.EMatchStatus matchStatus)
    {
        CIGTeam i_pOppositionTeam = CGameFSM.Instance.TeamData.GetTeamByID(CGameFSM.Instance.OppositionTeamID);
        CProbabilityReward.ERewardType i_eRewardType = CProbabilityReward.ERewardType.WIN;

        // Any status other than WIN or DRAW counts as a loss.
        if (matchStatus == CWorldTourTeam.EMatchStatus.WIN)
        {
            i_eRewardType = CProbabilityReward.ERewardType.WIN;
        }
        else if (matchStatus == CWorldTourTeam.EMatchStatus.DRAW)
        {
            i_eRewardType = CProbabilityReward.ERewardType.DRAW;
        }
        else
        {
            i_eRewardType = CProbabilityReward.ERewardType.LOSE;
        }

        // A missing opposition team falls back to Level1 difficulty, so a reward is still
        // produced.
        if (i_pOppositionTeam == null)
        {
            DebugUtils.Log("Oppsition Team is NULL Please check...........");
            GetRewards(CIGTeam.ETeamLevelDifficulty.Level1, CRewardForMatch.ERewardMatch.WorldTour, i_eRewardType);
        }
        else
        {
            GetRewards(i_pOppositionTeam.m_eTeamLevelDifficulty, CRewardForMatch.ERewardMatch.WorldTour, i_eRewardType);
        }

        // A new object each time, so a caller still holding the previous MatchReward keeps its old
        // values.
        m_oMatch = new Rewards();
        m_oMatch.m_Type = CurrentRewardType;
        m_oMatch.m_GoldAmt = GoldRewardAmount;
        m_oMatch.m_SilverAmt = SilverRewardAmount;
        m_oMatch.m_PlayerDataList = PlayerList;
        m_oMatch.m_InventoryAmt = InvSlotRewardAmount;
        m_oMatch.m_NoOfPlayersToSelect = NoOfCardsToReward;

        UnityEngine.Debug.Log("-----SILVER REWARD----" + SilverRewardAmount);
    }
    public void GetRewardWorldTourSeries()
    {
        // As in the match version, a missing opposition team falls back to Level1 difficulty.
        CIGTeam i_pOppositionTeam = CGameFSM.Instance.TeamData.GetTeamByID(CGameFSM.Instance.OppositionTeamID);
        CProbabilityReward.ERewardType i_eRewardType = CProbabilityReward.ERewardType.SERIES;

        GetRewards(i_pOppositionTeam == null ? CIGTeam.ETeamLevelDifficulty.Level1 : i_pOppositionTeam.m_eTeamLevelDifficulty, CRewardForMatch.ERewardMatch.WorldTour,
            i_eRewardType);

        m_oSeries = new Rewards();
        m_oSeries.m_Type = CurrentRewardType;
        m_oSeries.m_GoldAmt = GoldRewardAmount;
        m_oSeries.m_SilverAmt = SilverRewardAmount;
        m_oSeries.m_PlayerDataList = PlayerList;
        m_oSeries.m_InventoryAmt = InvSlotRewardAmount;
        m_oSeries.m_NoOfPlayersToSelect = NoOfCardsToReward;

        UnityEngine.Debug.Log("-----SILVER REWARD SER----" + SilverRewardAmount);
    }
    public void GetRewardWorldCupMatch(CWorldTourTeam.EMatchStatus matchStatus)
    {
        CProbabilityReward.ERewardType i_eRewardType;

        if (matchStatus == CWorldTourTeam.EMatchStatus.WIN)
        {
            i_eRewardType = CProbabilityReward.ERewardType.WIN;
        }
        else if (matchStatus == CWorldTourTeam.EMatchStatus.DRAW)
        {
            i_eRewardType = CProbabilityReward.ERewardType.DRAW;
        }
        else
        {
            i_eRewardType = CProbabilityReward.ERewardType.LOSE;
        }

        // In the World Cup, difficulty comes from the number of matches played: 8 gives Level4, 7
        // gives Level3, 6 gives Level2, and anything else gives Level1.
        CIGTeam.ETeamLevelDifficulty i_eTeamLevelDifficulty;
        // Hackery to get opposition team in worldCup.

        if (CGameFSM.Instance.m_UserNoOfMatchecsPlayed == 8)
        {
            i_eTeamLevelDifficulty = CIGTeam.ETeamLevelDifficulty.Level4;
        }
        else if (CGameFSM.Instance.m_UserNoOfMatchecsPlayed == 7)
        {
            i_eTeamLevelDifficulty = CIGTeam.ETeamLevelDifficulty.Level3;
        }
        else if (CGameFSM.Instance.m_UserNoOfMatchecsPlayed == 6)
        {
            i_eTeamLevelDifficulty = CIGTeam.ETeamLevelDifficulty.Level2;
        }
        else
        {
            i_eTeamLevelDifficulty = CIGTeam.ETeamLevelDifficulty.Level1;
        }

        GetRewards(i_eTeamLevelDifficulty, CRewardForMatch.ERewardMatch.WorldCup, i_eRewardType);
        m_oMatch = new Rewards();
        m_oMatch.m_Type = CurrentRewardType;
        m_oMatch.m_GoldAmt = GoldRewardAmount;
        m_oMatch.m_SilverAmt = SilverRewardAmount;
        m_oMatch.m_PlayerDataList = PlayerList;
        m_oMatch.m_InventoryAmt = InvSlotRewardAmount;
        m_oMatch.m_NoOfPlayersToSelect = NoOfCardsToReward;


    }
    public void GetRewardWorldCupSeries(CWorldTourTeam.EMatchStatus matchStatus)
    {
        

        // Series rewards in the World Cup always use the SERIES result at Level4 difficulty.
        CProbabilityReward.ERewardType i_eRewardType = CProbabilityReward.ERewardType.SERIES;

        CIGTeam.ETeamLevelDifficulty i_eTeamLevelDifficulty = CIGTeam.ETeamLevelDifficulty.Level4;

        GetRewards(i_eTeamLevelDifficulty, CRewardForMatch.ERewardMatch.WorldCup, i_eRewardType);

        m_oSeries = new Rewards();
        m_oSeries.m_Type = CurrentRewardType;
        m_oSeries.m_GoldAmt = GoldRewardAmount;
        m_oSeries.m_SilverAmt = SilverRewardAmount;
        m_oSeries.m_PlayerDataList = PlayerList;
        m_oSeries.m_InventoryAmt = InvSlotRewardAmount;
        m_oSeries.m_NoOfPlayersToSelect = NoOfCardsToReward;

    }

    public void ResetMatchReward()
    {
        // Clearing to null lets readers of MatchReward tell that no match reward is pending.
        m_oMatch = null;
    }

    public void ResetSeriesReward()
    {
        m_oSeries = null;
    }

    /**
     * @brief Gets the Reward for the Match Win / Draw / Loss. so that the player can select the award
     *
     * @param type which type of Match
     * @param result won / draw / loss
     * 

     */
    public void GetRewards(CIGTeam.ETeamLevelDifficulty m_Difficulty, CRewardForMatch.ERewardMatch m_type,
        CProbabilityReward.ERewardType m_result)
    {
        // Replay state is only refreshed for a World Tour reward while World Tour mode has a fully
        // set ongoing fixture and selected opponent.
        if (m_type == CRewardForMatch.ERewardMatch.WorldTour && (CGameFSM.Instance.CurrentGameMode == CGameFSM.EGameMode.WorldTour && CGameFSM.Instance.CurrentTourData != null
                && CGameFSM.Instance.CurrentTourData.Tour != null
                && CGameFSM.Instance.CurrentTourData.Tour.OnGoingSeason != null
                && CGameFSM.Instance.CurrentTourData.Tour.OnGoingSeason.OnGoingFixture != null
                && CGameFSM.Instance.CurrentTourData.Tour.OnGoingSeason.OnGoingFixture.m_selectedOpponentTeam != null))
        {
            // A status other than NotPlayed means this fixture was played before, so the current
            // match is a replay.
            if (CGameFSM.Instance.CurrentTourData.Tour.OnGoingSeason.OnGoingFixture.m_selectedOpponentTeam.m_MatchStatus == CWorldTourTeam.EMatchStatus.NotPlayed)
            {
                
                isReplay = false;
            }
            else
            {
                
                isReplay = true;
            }
            if (CGameFSM.Instance.CurrentTourData.Tour.OnGoingSeason.OnGoingFixture.m_selectedOpponentTeam.m_MatchStatus == CWorldTourTeam.EMatchStatus.WIN)
            {
                isPreviousWon = true;
            }
            else
            {
                isPreviousWon = false;
            }
        }

        // A reward is granted unless this is a World Tour replay of a fixture already won. World
        // Cup mode and SERIES results are always rewarded. For example, a fixture with status WIN
        // gives isReplay and isPreviousWon both true, so a World Tour match result returns early
        // with type None.
        if (!isReplay || (isReplay && !isPreviousWon) || CGameFSM.Instance.CurrentGameMode == CGameFSM.EGameMode.WorldCup || m_result == CProbabilityReward.ERewardType.SERIES)
        {
            m_IsRewardWon = true;
        }
        else
        {
            m_IsRewardWon = false;
            m_CurrentRewardType = CRewardValues.ERewardType.None;
            // The early return leaves the amounts and player list from the previous reward in
            // place; only the None type marks the result as empty.
            return;
        }

        // Probability

        CReturnReward iReturnReward = CGameFSM.Instance.m_RewardValues.GetReward(m_Difficulty,
                                                                                        m_type,
                                                                                      m_result);

        // Set before the switch because the Card path can change it to Gold when its tier is
        // empty.
        m_CurrentRewardType = iReturnReward.m_type;

        switch (iReturnReward.m_type)
        {
            case CRewardValues.ERewardType.Card:
                DebugUtils.Log("==========REWARD========== LEVEL : " + iReturnReward.m_iValue, 3);
                // For a Card reward, m_iValue is the card level, which GetRandomFivePlayer turns
                // into tier level / 3.
                GetRandomFivePlayer(iReturnReward.m_iValue);
                break;
            case CRewardValues.ERewardType.CardPack:
                int currentPlayerLevel = CExperiencePointsSystem.p_ExperiencePointsInstance.GetUserCurrentLevel();
                int[] packTypeNeeded = 
                    CMasterTables.Instance.EconomyValuesInstance.CardPackUnlockLevel;
                // The pack is chosen by the user's level against the unlock thresholds in entries
                // 1..3; entry 0 is not read. For example, with thresholds 5, 10 and 20, a level-12
                // user gets cardPack 2.
                if (currentPlayerLevel < packTypeNeeded[1])
                {
                    cardPack = 0;
                }
                else if (currentPlayerLevel >= packTypeNeeded[1] && 
					currentPlayerLevel < packTypeNeeded[2])
                {
                    cardPack = 1;
                }
                else if (currentPlayerLevel >= packTypeNeeded[2] &&
					currentPlayerLevel < packTypeNeeded[3])
                {
                    cardPack = 2;
                }
                else if (currentPlayerLevel >= packTypeNeeded[3])
                {
                    cardPack = 3;
                }
                List<CPlayerData> newCardList = GetCardsBasedOnCardPackProbability(cardPack);
                m_CurrentRewardType = CRewardValues.ERewardType.CardPack;
                // A pack gives all five cards, which is the case where the selection page shows
                // its open-all button.
                m_NoOfcardsToReward = 5;
                m_PlayerList = newCardList;
                break;
            case CRewardValues.ERewardType.Gold:
                m_GoldRewardAmt = iReturnReward.m_iValue;
                break;
            // The Sliver value is the silver amount read by SilverRewardAmount.
            case CRewardValues.ERewardType.Sliver:
                m_SilverRewardAmt = iReturnReward.m_iValue;
                break;
            case CRewardValues.ERewardType.Inventory:
                m_InvSlotRewardAmt = iReturnReward.m_iValue;
                break;
            case CRewardValues.ERewardType.None:
                break;
        }
        // Only a gold reward, or a card reward that fell back to 30 gold, keeps its gold amount;
        // every other type carries none, since m_iValue is then a level, silver or slot count.
        m_GoldRewardAmt = m_CurrentRewardType == CRewardValues.ERewardType.Gold ? m_GoldRewardAmt : 0;
    }
}
