/*
 * Describes one card reward as serializable data: a quantity with a probability, plus a player
 * type, tier, team, card ID and card level, each of the last five defaulting to -1. The full
 * constructor sets all of them at once. InitCardForReward then overwrites the card level with a
 * value derived from the tier. When the card ID is 0, it also asks CRewardsHandler.GetCard for a
 * card at that level.
 */
using System;

[Serializable]
public class RewardCards
{

    [UnityEngine.SerializeField]
    private RewardProbability m_RewardValue = new RewardProbability();

    [UnityEngine.SerializeField]
    private int m_PlayerType = -1;

    [UnityEngine.SerializeField]
    private int m_PlayerTier = -1;

    [UnityEngine.SerializeField]
    private int m_Team = -1;

    [UnityEngine.SerializeField]
    private int m_CardID = -1;

    [UnityEngine.SerializeField]
    private int m_CardLevel = -1;

    #region properties

    public RewardProbability RewardValue
    {
        get { return m_RewardValue; }
        set { m_RewardValue = value; }
    }

    public int PlayerType
    {
        get { return m_PlayerType; }
        set { m_PlayerType = value; }
    }

    public int PlayerTier
    {
        get { return m_PlayerTier; }
        set { m_PlayerTier = value; }
    }

    public int Team
    {
        get { return m_Team; }
        set { m_Team = value; }
    }

    public int CardID
    {
        get { return m_CardID; }
        set { m_CardID = value; }
    }


    public int CardLevel
    {
        get { return m_CardLevel;}
        set { m_CardLevel  = value;}
    }

    #endregion


    #region Ctor
    public RewardCards()
    {

    }

    /// <summary>
    /// Wraps quantity and probability in a new RewardProbability, replacing the default one created
    /// by the field initializer.
    /// </summary>
    public RewardCards(int aQuantity , float aProbability , int aPlayerType , int aTier , int aTeam , int aCardId,int a_cardLevel)
    {
        m_RewardValue = new RewardProbability(aQuantity , aProbability);
        m_PlayerType = aPlayerType;
        m_PlayerTier = aTier;
        m_Team = aTeam;
        m_CardID = aCardId;
        m_CardLevel = a_cardLevel;

    }
    #endregion

    #region override_methods
    public override string ToString()
    {
        return string.Format("[RewardCards: RewardValue={0}, PlayerType={1}, PlayerTier={2}, Team={3}, CardID={4}, cardLevel:{5}]",
          RewardValue, PlayerType, PlayerTier, Team, CardID, CardLevel);
    }

    /// <summary>
    /// Casts the tier to CGameConstants.CardType and maps bronze, silver, gold, platinum and
    /// legendary to player levels 1, 4, 7, 10 and 13; a silver tier, for example, sets CardLevel to
    /// the int of Level4. Any other tier, including the default -1, falls through the switch and
    /// writes 0.
    /// </summary>
    public void InitCardForReward()
    {
        int a_cardLevelEnum = 0;
        switch ((CGameConstants.CardType)m_PlayerTier)
        {
            case CGameConstants.CardType.CARD_TYPE_BRONZE:
                {
                    a_cardLevelEnum = EnumExtensions.ToInt(CIGModelPlayer.EPlayerLevel.Level1);
                }
                break;
            case CGameConstants.CardType.CARD_TYPE_SILVER:
                {
                    a_cardLevelEnum = EnumExtensions.ToInt(CIGModelPlayer.EPlayerLevel.Level4);
                }
                break;
            case CGameConstants.CardType.CARD_TYPE_GOLD:
                {
                    a_cardLevelEnum = EnumExtensions.ToInt(CIGModelPlayer.EPlayerLevel.Level7);
                }
                break;
            case CGameConstants.CardType.CARD_TYPE_PLATINUM:
                {
                    a_cardLevelEnum = EnumExtensions.ToInt(CIGModelPlayer.EPlayerLevel.Level10);
                }
                break;
            case CGameConstants.CardType.CARD_TYPE_LEGENDARY:
                {
                    a_cardLevelEnum = EnumExtensions.ToInt(CIGModelPlayer.EPlayerLevel.Level13);
                }
                break;
        }
        CardLevel = a_cardLevelEnum;
        // Only an ID of exactly 0 triggers the lookup. A card built with the parameterless
        // constructor keeps its -1 ID and is never looked up.
        if (CardID == 0)
        {
            CardID = CRewardsHandler.GetCard(a_cardLevelEnum);
        } 
    }
    #endregion
}
