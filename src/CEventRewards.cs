/*
 * Holds one block of event rewards: currency entries with an amount and probability, one
 * inventory-slot reward, card-pack rewards and card-specific misc items, all stored in
 * Unity-serialized fields. Callers fill the block with AddCurrency and SetMiscItems and read it
 * back through GetCurrency, GetCurrencyProbability and the misc-item getters. Reset empties the
 * three lists but leaves the inventory slot as it is. The properties hand out the lists
 * themselves, so edits made through them change this object.
 */
using System;
using System.Collections.Generic;
/// <summary>
/// Class to hold all rewards which has been achieved or to be achieved.
/// Single rewards block to handle the rewards by the player.
/// </summary>
[Serializable]
public class CEventRewards {


    [UnityEngine.SerializeField] private List<CCurrencyType> m_Currency = new List<CCurrencyType>();

    [UnityEngine.SerializeField] private RewardProbability m_InventorySlot = new RewardProbability();

    [UnityEngine.SerializeField] private List<RewardProbability> m_CardPacks = new List<RewardProbability>();

    [UnityEngine.SerializeField] private List<RewardCards> m_MiscItems = new List<RewardCards>();

    #region ctor
    public CEventRewards()
    {

    }
    #endregion

    #region override_methods
    public override string ToString()
    {
        return string.Format("[CEventRewards: InventorySlot={0} , Currency :{1} , CardPacks:{2} , Misc :{3} ]" , 
            m_InventorySlot ,
            m_Currency.ToText() ,
            m_CardPacks.ToText() ,
            m_MiscItems.ToText());
    }

    /// <summary>
    /// True for any non-null instance, so callers can write if (rewards) as a null test; an empty
    /// reward block still converts to true.
    /// </summary>
    public static implicit operator bool(CEventRewards obj)
    {
        return !object.ReferenceEquals(obj , null);
    }
    #endregion

    #region methodss
    public void Reset()
    {
        this.m_Currency.Clear();
        this.m_CardPacks.Clear();
        this.m_MiscItems.Clear();
    }

    public void AddCurrency(GameCurrency currency , int value , float aProbability)
    {
        m_Currency.Add(new CCurrencyType(currency , value , aProbability));
    }

    /// <summary>
    /// Adds up the Value of every entry of the given currency, so gold entries of 50 and 30 give
    /// 80; gives 0 when none match.
    /// </summary>
    public int GetCurrency(GameCurrency currencyType)
    {
        int result = 0;
        for (int i = 0; i < m_Currency.Count; i++)
        {
            if (currencyType == m_Currency[i].Currency)
            {
                result += m_Currency[i].Value;
            }
        }
        return result;
    }

    /// <summary>
    /// Takes the probability of only the first matching entry and does not combine them: gold (50,
    /// 0.5) then gold (30, 0.2) gives 0.5, while GetCurrency gives 80. Gives 0 when none match.
    /// </summary>
    public float GetCurrencyProbability(GameCurrency currencyType)
    {
        float result = 0;
        for (int i = 0; i < m_Currency.Count; i++)
        {
            if (currencyType == m_Currency[i].Currency)
            {
                result = m_Currency[i].Probability;
                break;
            }
        }
        return result;
    }

    public void SetMiscItems(RewardCards cardPack)
    {
        m_MiscItems.Add(cardPack);
    }

    /// <summary>
    /// Skips null or empty lists, whereas the single-item overload adds whatever it is given.
    /// </summary>
    public void SetMiscItems(List<RewardCards> cardPack)
    {
        if (cardPack != null && cardPack.Count > 0)
        {
            m_MiscItems.AddRange(cardPack);
        }
    }

    public List<RewardCards> GetMiscItems()
    {
        return m_MiscItems;
    }

    public int GetMiscItemCount()
    {
        return m_MiscItems.Count;
    }
    #endregion

    #region properties
    public List<CCurrencyType> Currency
    {
        get { return m_Currency; }
        set { m_Currency = value; }
    }

    public RewardProbability InventorySlot
    {
        get { return m_InventorySlot; }
        set { m_InventorySlot = value; }
    }

    public List<RewardProbability> CardPacks
    {
        get { return m_CardPacks; }
        set { m_CardPacks = value; }
    }

    public List<RewardCards> MiscItems
    {
        get { return m_MiscItems; }
        set { m_MiscItems = value; }
    }
    #endregion
}
