/*
 * Holds per-match reward tables as a ScriptableObject and rolls a reward from them. GetReward
 * finds entries whose difficulty level and match type match. In each one it takes the first
 * probability entry for the result (win, lose, draw or series) and rolls 1 to 100 against its
 * rates. It returns the reward kind with an amount, and Card rewards get their value from
 * GetCardLevel. The copy constructors build new lists and objects at every level, so a copy's
 * tables can change without touching the source.
 */
using UnityEngine;
using System.Collections.Generic;

public class CRewardValues : ScriptableObject
{
    public List<CRewardForMatch> m_ListOfMatch;

    public enum ERewardType
    {
        None,
        Sliver,
        Gold,
        Inventory,
        CardPack,
        Card,
    };

    /// <summary>
    /// Instance does no lazy creation: it returns whatever was last assigned, and null before any
    /// assignment.
    /// </summary>
    private static CRewardValues instance;
    /// <summary>
    /// Kept as a field, so it holds the kind from the most recent roll between calls.
    /// </summary>
    private ERewardType rewardType;

    public CRewardValues(CRewardValues a_RewardValues)
    {
        // The field is still unset at this point in construction, so a new list is created and
        // filled with deep copies of the source's match entries.
        if (m_ListOfMatch == null)
        {
            m_ListOfMatch = new List<CRewardForMatch>();
        }
        foreach (CRewardForMatch match in a_RewardValues.m_ListOfMatch)
        {
            m_ListOfMatch.Add(new CRewardForMatch(match));
        }
    }

    public static CRewardValues Instance
    {
        get
        {
            return instance;
        }
        set
        {
            instance = value;
        }
    }

    public CReturnReward GetReward(CIGTeam.ETeamLevelDifficulty m_MatchLevel,CRewardForMatch.ERewardMatch a_matchType,CProbabilityReward.ERewardType a_MatchStauts)
    {
        // Starts as None with value 0, which is what comes back when no entry matches the level,
        // match type and result.
        CReturnReward returnReward = new CReturnReward();
        returnReward.m_type = ERewardType.None;

        foreach(CRewardForMatch m_CRewardForMatch in m_ListOfMatch)
        {
            // The outer loop does not stop on a match, so if several entries match, the last one
            // that rolls decides the result.
            if(m_CRewardForMatch != null && m_CRewardForMatch.m_Level == m_MatchLevel && m_CRewardForMatch.m_MatchType == a_matchType)
            {
                if(m_CRewardForMatch.m_listOfReward != null)
                {
                    foreach(CProbabilityReward m_CProbabilityReward in m_CRewardForMatch.m_listOfReward)
                    {
                        if(m_CProbabilityReward != null && m_CProbabilityReward.m_Type == a_MatchStauts)
                        {
                            // Integer Random.Range excludes the upper bound, so the roll is 1 to
                            // 100 inclusive.
                            int ramdomRate = Random.Range(1, 101);
                            // The rates work as rising cumulative bounds, not separate
                            // percentages. With silver 40, gold 70, inventory 90, card pack 95 and
                            // card 100, a roll of 55 gives Gold and 93 gives CardPack. A rate of 0
                            // skips that kind.
                            if (m_CProbabilityReward.m_RewardRate.m_iSliverRate > 0 && ramdomRate <= m_CProbabilityReward.m_RewardRate.m_iSliverRate)
                            {
                                rewardType = ERewardType.Sliver;
                            }
                            else if (m_CProbabilityReward.m_RewardRate.m_iGoldRate > 0 &&
                                ramdomRate > m_CProbabilityReward.m_RewardRate.m_iSliverRate &&
                                ramdomRate <= m_CProbabilityReward.m_RewardRate.m_iGoldRate)
                            {
                                rewardType = ERewardType.Gold;
                            }
                            else if (m_CProbabilityReward.m_RewardRate.m_iInventoryRate > 0 &&
                                ramdomRate > m_CProbabilityReward.m_RewardRate.m_iGoldRate &&
                                ramdomRate <= m_CProbabilityReward.m_RewardRate.m_iInventoryRate)
                            {
                                rewardType = ERewardType.Inventory;
                            }
                            else if (m_CProbabilityReward.m_RewardRate.m_iCardPackRate > 0 &&
                                ramdomRate > m_CProbabilityReward.m_RewardRate.m_iInventoryRate &&
                                ramdomRate <= m_CProbabilityReward.m_RewardRate.m_iCardPackRate)
                            {
                                rewardType = ERewardType.CardPack;
                            }
                            else if (m_CProbabilityReward.m_RewardRate.m_iCardRate > 0 &&
                            ramdomRate > m_CProbabilityReward.m_RewardRate.m_iCardPackRate &&
                            ramdomRate <= m_CProbabilityReward.m_RewardRate.m_iCardRate)
                            {
                                rewardType = ERewardType.Card;
                            }
                            else
                            {
                                // Reached when no band holds the roll, for example a roll of 98
                                // when the highest nonzero bound is 95.
                                rewardType = ERewardType.None;
                            }

                            returnReward.m_type = rewardType;

                            switch(rewardType)
                            {
                                case ERewardType.Sliver:
                                    returnReward.m_iValue = m_CProbabilityReward.m_ValueOfReward.m_iSliverReward;
                                    break;
                                case ERewardType.Gold:
                                    returnReward.m_iValue = m_CProbabilityReward.m_ValueOfReward.m_iGoldReward;
                                    break;
                                case ERewardType.Inventory:
                                    returnReward.m_iValue = m_CProbabilityReward.m_ValueOfReward.m_iInventoryReward;
                                    break;
                                case ERewardType.CardPack:
                                    // A card pack returns value 0; only the kind marks it.
                                    returnReward.m_iValue = 0;
                                    break;
                                case ERewardType.Card:
                                    // For a card, the value is an index into m_iCardReward chosen
                                    // by GetCardLevel, not an amount.
                                    returnReward.m_iValue = GetCardLevel(m_CProbabilityReward.m_ValueOfReward.m_iCardReward);
                                    break;
                                case ERewardType.None:
                                    returnReward.m_iValue = 0;
                                    break;
                            }

                            // Leaves the inner loop after the first probability entry whose type
                            // matches the result, so later entries of the same type are ignored.
                            break;
                        }
                    }
                }
            }
        }

        return returnReward;
    }

    public int GetCardLevel(List<int> m_iLvl)
    {
        // Copies the list first, so converting it to running totals below does not alter the
        // caller's reward table.
        m_iLvl = new List<int>(m_iLvl);
        int cnt = 0;
        // Integer Range excludes 100, so this roll is 1 to 99.
        int soll = UnityEngine.Random.Range(1, 100);
        int num = 0;
        int prevrang = 0;
        int k = 0;
        // Turns weights into running totals: 50, 30, 20 becomes 50, 80, 100.
        foreach (int pp in m_iLvl.ToArray())
        {
            prevrang = prevrang + pp;
            m_iLvl[k] = prevrang;
            k++;
        }

        // The loop stops before the last index and the second test picks the next index, so the
        // last level is reachable and any roll past all totals gives 0. With totals 50, 80, 100 a
        // roll of 90 gives index 2.
        for (cnt = 0; cnt < m_iLvl.Count - 1; cnt++)
        {
            // A roll at or under the current total picks that index; with totals 50, 80, 100 a
            // roll of 30 returns 0.
            if (m_iLvl[cnt] >= soll)
            {
                num = cnt;
                return num;
            }
            if (m_iLvl[cnt] > 0 && m_iLvl[cnt] < soll && soll <= m_iLvl[cnt + 1])
            {
                num = cnt + 1;
                break;
            }
        }

        // An empty or one-item list skips the loop and returns 0.
        return num;
    }
}

/// <summary>
/// Result of GetReward: the reward kind and its amount, or a card level index when the kind is
/// Card.
/// </summary>
public class CReturnReward
{
    public CRewardValues.ERewardType m_type;
    public int m_iValue;  
}

[System.Serializable]
public class CRewardForMatch
{
    public enum ERewardMatch
    {
        WorldTour,
        WorldCup,
    }

    public ERewardMatch m_MatchType;
    public CIGTeam.ETeamLevelDifficulty m_Level;
    public List<CProbabilityReward> m_listOfReward;

    public CRewardForMatch(CRewardForMatch a_RewardForMatch)
    {
        m_MatchType = a_RewardForMatch.m_MatchType;
        m_Level = a_RewardForMatch.m_Level;

        if(m_listOfReward == null)
        {
            m_listOfReward = new List<CProbabilityReward>();
        }

        foreach(CProbabilityReward CReward in a_RewardForMatch.m_listOfReward)
        {
            m_listOfReward.Add(new CProbabilityReward(CReward));
        }
    }
}

[System.Serializable]
public class CProbabilityReward
{
    public enum ERewardType
    {
        WIN,
        LOSE,
        DRAW,
        SERIES,
    }

    public ERewardType m_Type;
    public CRateOfReward m_RewardRate;
    public CValueOfReward m_ValueOfReward;

    public CProbabilityReward(CProbabilityReward a_ProbabilityReward)
    {
        m_Type = a_ProbabilityReward.m_Type;
        m_RewardRate = new CRateOfReward(a_ProbabilityReward.m_RewardRate);
        m_ValueOfReward = new CValueOfReward(a_ProbabilityReward.m_ValueOfReward);
    }
}

[System.Serializable]
public class CRateOfReward
{
    public int m_iSliverRate;
    public int m_iGoldRate;
    public int m_iInventoryRate;
    public int m_iCardPackRate;
    public int m_iCardRate;

    public CRateOfReward(CRateOfReward a_RateOfReward)
    {
        m_iSliverRate = a_RateOfReward.m_iSliverRate;
        m_iGoldRate = a_RateOfReward.m_iGoldRate;
        m_iInventoryRate = a_RateOfReward.m_iInventoryRate;
        m_iCardPackRate = a_RateOfReward.m_iCardPackRate;
        m_iCardRate = a_RateOfReward.m_iCardRate;
    }
}

[System.Serializable]
public class CValueOfReward
{
    public int m_iSliverReward;
    public int m_iGoldReward;
    public int m_iInventoryReward;

    public List<int> m_iCardReward;

    public CValueOfReward(CValueOfReward a_ValueOfReward)
    {
        m_iSliverReward = a_ValueOfReward.m_iSliverReward;
        m_iGoldReward = a_ValueOfReward.m_iGoldReward;
        m_iInventoryReward = a_ValueOfReward.m_iInventoryReward;

        if(m_iCardReward == null)
        {
            m_iCardReward = new List<int>();
        }

        // Copies the card weights one by one, so edits to the copy's list leave the source's list
        // unchanged.
        foreach(int CardReward in  a_ValueOfReward.m_iCardReward)
        {
            m_iCardReward.Add(CardReward);
        }
    }
}
