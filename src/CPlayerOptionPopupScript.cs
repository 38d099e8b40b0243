/*
 * Fills the card-option popup for the selected card when it is enabled: training time, cost and
 * per-stat gains, sell value and upgrade time, all looked up by the card's current level.
 * TestDisabler then runs on the stored player data to decide whether the upgrade and train actions
 * are blocked and which blocking text shows.
 */
using UnityEngine;
using System.Collections.Generic;
public class CPlayerOptionPopupScript : MonoBehaviour
{
    #region TrainLabels
    public UILabel m_TrainCostlabel;
    public UI2DSprite m_TrainCostType;

    public UILabel m_TrainTimeLabel;
    public UILabel m_TrainIncreamentValue1;
    public UILabel m_TrainIncreamentValue2;
    public UILabel m_TrainIncreamentValue3;
    public UILabel m_TrainIncreamentValue4;
    
    #endregion
    #region Sell Info
    public UILabel m_SellGainLabel;
    public UILabel m_SellTimeLabel;
    
    #endregion
    #region Upgrade Info
    public UILabel m_UpgradeTimeLabel;
    #endregion
    
    public UILabel m_UpgradeDisablerLabel;

    public GameObject m_UpgradeDisabler;
    public GameObject m_TrainDisabler;
    public GameObject m_TrainDisablerText;

    public CCardData m_PlayerOptionCard;
    public GameObject m_UpgradeText;
    public GameObject m_TrainText;

    /// <summary>
    /// Player data saved by OnEnable for TestDisabler; it is replaced only when the selected card
    /// has player data.
    /// </summary>
    private CPlayerData cpData;
    // Use this for initialization
    private void OnEnable()
    {
        DebugUtils.Log("PLAYER OPTION POPUP", 1);
        CPlayerData riPD;
        riPD = CCardCDMHandler.selectedCard.getCardData().getPlayerData();
        // On null data the popup keeps its previous labels and TestDisabler is not run.
        if (riPD == null)
        {
            DebugUtils.Log("Player data is null...!!!");
            return;
        }
        cpData = riPD;
        m_PlayerOptionCard.SetDataToCard(riPD);
        int level = riPD.CurrentLevel;

        // The level indexes the economy tables directly, so those tables need an entry for every
        // level a card can reach.
        m_TrainTimeLabel.text = MBSingleton<CGameTimer>.Instance.GetTimeString(Singleton<CMasterTables>.Instance.GetTrainTime(level));
        m_TrainCostlabel.text = string.Empty + Singleton<CMasterTables>.Instance.EconomyValuesInstance.CostToTrain[level];
        m_TrainCostType.sprite2D.name = CGameConstants.CurrenySprite.Coins.ToString();
        
        if (riPD.m_PlayerType == 0 || riPD.m_PlayerType == 2 || riPD.m_PlayerType == 3)  // 0,2 and 3 are batsmen type.
        {
            m_TrainIncreamentValue1.text = "+"+riPD.m_BattingPowerFactor;
            m_TrainIncreamentValue2.text = "+"+riPD.m_BattingAccuracyFactor;
            m_TrainIncreamentValue3.text = "+"+riPD.m_BattingAbilityFactor;
            m_TrainIncreamentValue4.text = "+"+riPD.m_BattingElevationFactor;
        }
        else if (riPD.m_PlayerType == 1) // Type 1 is bowler. So don't show batting factors.
        {
            m_TrainIncreamentValue1.text = "+" + riPD.m_BowlingPowerFactor;
            m_TrainIncreamentValue2.text = "+" + riPD.m_BowlingAccuracyFactor;
            m_TrainIncreamentValue3.text = "+" + riPD.m_BowlingAbilityFactor;
            // Bowlers have only three training factors, so the fourth gain label is set to "+0".
            m_TrainIncreamentValue4.text = "+" + 0;
        }
        
        m_SellGainLabel.text = string.Empty + Singleton<CMasterTables>.Instance.EconomyValuesInstance.CardSellValue[level];


        // Upgrade time is filled only at levels where level plus one is a multiple of 3, such as
        // 2, 5, 8, 11 and 14; at other levels the label keeps its earlier text.
        if ((level + 1) % 3 == 0)
        {
            m_UpgradeTimeLabel.text = MBSingleton<CGameTimer>.Instance.GetTimeString(Singleton<CMasterTables>.Instance.GetUpgradeTime(level));
        }

        TestDisabler();
    }

    private void TestDisabler()
    {

        long placeHolderId = CCardCDMHandler.selectedCard.getInventoryItem().m_PlaceHolderId;

        List<CInventoryItem> upList = new List<CInventoryItem>();

        // Collects the upgrade-filtered inventory items that share the selected card's placeholder
        // id.
        foreach (var cii in CGameFSM.Instance.UserInventory.GetUserInventoryList(CUserInventory.CardFilter.Upgrade, placeHolderId, -1))
        {
            upList.Add(cii);
        }
        


        // Upgrade is offered only with at least one such item, a tier below 4 and a level on a
        // multiple-of-3 boundary; for example, tier 1 at level 5 with one item qualifies.
        if (upList != null && upList.Count >= 1 && cpData.m_Tier < 4 && ((cpData.CurrentLevel + 1) % 3 == 0))
        {
            m_UpgradeDisabler.SetActive(false);
            m_UpgradeText.SetActive(true);
        }
        else
        {
            m_UpgradeDisabler.SetActive(true);
            m_UpgradeText.SetActive(false);
            
            if (cpData.m_Tier >= 4)
            {
                m_UpgradeDisablerLabel.text = "Maximum level reached. You cannot Upgrade this card further.";
            }
            else
            {
                // The required level is (tier + 1) × 3, so a tier 1 card asks for Level 6 cards.
                m_UpgradeDisablerLabel.text = "You need to have two Level " + ((cpData.m_Tier + 1) * 3) + " cards of this player to upgrade it.";
            }
        }

        // Training is blocked at the same boundary levels where upgrading can open; at level 14
        // the extra blocking text is hidden.
        if ((cpData.CurrentLevel + 1) % 3 == 0)
        {
            NGUITools.SetActive(m_TrainDisabler, true);
            NGUITools.SetActive(m_TrainText, false);
            if (cpData.CurrentLevel == 14)
            {
                NGUITools.SetActive(m_TrainDisablerText, false);
            }
            else
            {
                NGUITools.SetActive(m_TrainDisablerText, true);
            }
        }
        else
        {
            NGUITools.SetActive(m_TrainDisabler, false);
            NGUITools.SetActive(m_TrainText, true);
        }
    }
}
