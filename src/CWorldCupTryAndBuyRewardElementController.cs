/*
 * Shows one World Cup reward inside a grid cell of the try-and-buy page. SetTryAndBuyReward
 * switches on the reward type, sets the label text and makes one icon object active while it
 * deactivates the others. For card rewards, CheckPlayerTier turns the numeric value into a tier
 * name.
 */
using UnityEngine;

public class CWorldCupTryAndBuyRewardElementController : CObjectBehaviour
{
    public UILabel m_TextToDisplay;
    public GameObject m_Card;
    public GameObject m_CardPack;
    public GameObject m_CardPackSilver;
    public GameObject m_CardPackGold;
    public GameObject m_CardPackPlatinum;
    public GameObject m_CardPackLegendary;
    public GameObject m_CardPackEpic;
    public GameObject m_Silver;
    public GameObject m_Gold;
    public GameObject m_Inventory;

    /// <summary>
    /// Each handled case sets every icon object's active state, so a reused element keeps no icon
    /// from an earlier reward. The CardPack case leaves the label text as it was, and unhandled
    /// types change nothing.
    /// </summary>
    public void SetTryAndBuyReward(CReturnReward a_ReceivedReward)
    {
        DebugUtils.Log("222 SetUpRewards : reward.m_type = " + a_ReceivedReward.m_type + " : reward.m_iValue = " + a_ReceivedReward.m_iValue);
        switch (a_ReceivedReward.m_type)
        {
            case CRewardValues.ERewardType.Card:
                // The label reads as the tier followed by " Card", e.g. "Gold Card". An unmatched
                // tier gives the label " Card".
                string tier = string.Format("{0} Card", CheckPlayerTier(a_ReceivedReward.m_iValue));
                m_TextToDisplay.text = tier;
                m_Card.SetActive(true);
                m_CardPack.SetActive(false);
                m_CardPackSilver.SetActive(false);
                m_CardPackGold.SetActive(false);
                m_CardPackPlatinum.SetActive(false);
                m_CardPackLegendary.SetActive(false);
                m_CardPackEpic.SetActive(false);
                m_Silver.SetActive(false);
                m_Gold.SetActive(false);
                m_Inventory.SetActive(false);
                break;
            case CRewardValues.ERewardType.CardPack:
                m_Card.SetActive(false);
                m_CardPack.SetActive(true);
                m_CardPackSilver.SetActive(false);
                m_CardPackGold.SetActive(false);
                m_CardPackPlatinum.SetActive(false);
                m_CardPackLegendary.SetActive(false);
                m_CardPackEpic.SetActive(false);
                m_Silver.SetActive(false);
                m_Gold.SetActive(false);
                m_Inventory.SetActive(false);
                break;
            case CRewardValues.ERewardType.Sliver:
                m_TextToDisplay.text = a_ReceivedReward.m_iValue.ToString() + " Silver";
                m_Card.SetActive(false);
                m_CardPack.SetActive(false);
                m_CardPackSilver.SetActive(false);
                m_CardPackGold.SetActive(false);
                m_CardPackPlatinum.SetActive(false);
                m_CardPackLegendary.SetActive(false);
                m_CardPackEpic.SetActive(false);
                m_Silver.SetActive(true);
                m_Gold.SetActive(false);
                m_Inventory.SetActive(false);
                break;
            case CRewardValues.ERewardType.Gold:
                m_TextToDisplay.text = a_ReceivedReward.m_iValue.ToString() + " Gold";
                m_Card.SetActive(false);
                m_CardPack.SetActive(false);
                m_CardPackSilver.SetActive(false);
                m_CardPackGold.SetActive(false);
                m_CardPackPlatinum.SetActive(false);
                m_CardPackLegendary.SetActive(false);
                m_CardPackEpic.SetActive(false);
                m_Silver.SetActive(false);
                m_Gold.SetActive(true);
                m_Inventory.SetActive(false);
                break;
            case CRewardValues.ERewardType.Inventory:
                m_TextToDisplay.text = a_ReceivedReward.m_iValue.ToString() + " Inventory";
                m_Card.SetActive(false);
                m_CardPack.SetActive(false);
                m_CardPackSilver.SetActive(false);
                m_CardPackGold.SetActive(false);
                m_CardPackPlatinum.SetActive(false);
                m_CardPackLegendary.SetActive(false);
                m_CardPackEpic.SetActive(false);
                m_Silver.SetActive(false);
                m_Gold.SetActive(false);
                m_Inventory.SetActive(true);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Maps a card value to a tier name. Values whose band falls outside 0–4 return an empty
    /// string.
    /// </summary>
    private string CheckPlayerTier(int a_Val)
    {
        string playerTier = string.Empty; ;
        // Integer division groups values in threes offset by one. For example, 0–1 give 0
        // (Bronze), 2–4 give 1 (Silver), 5–7 give 2 (Gold), and 14 gives 15/3 = 5, which matches
        // no case.
        switch ((a_Val + 1) / 3)
        {
            case 0:
                playerTier = "Bronze";
                break;
            case 1:
                playerTier = "Silver";
                break;
            case 2:
                playerTier = "Gold";
                break;
            case 3:
                playerTier = "Platinum";
                break;
            case 4:
                playerTier = "Legendary";
                break;
        }

        return playerTier;
    }
}
