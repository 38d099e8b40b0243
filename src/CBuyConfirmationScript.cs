/*
 * Shows a purchase-confirmation dialog whose body is one or more sub-popups (card, gold, silver,
 * card packs, inventory, remove-ads), switched on and off together by EnableComponents. The card
 * sub-popup is filled from the static CCardCDMHandler.selectedCard, so a card must be selected
 * through that handler before the card view is enabled. Gold and silver updates read balances from
 * the CUserInventory singleton. SetBuyButtonData reads the purchase type on
 * CStorePage_new.Instance to decide whether the buy button shows an in-app price or an in-game
 * currency price with an icon; when no store page exists, it sets the price only in the
 * team-management state.
 */
using System;
using UnityEngine;

public class CBuyConfirmationScript : MonoBehaviour
{
    [SerializeField]
    public GameObject m_CardPopup;
    /// <summary>
    /// Card view that EnableCard fills with the selected card's player data.
    /// </summary>
    public CCardData m_CardContent;
    public UILabel m_CardNameLabel;

    [SerializeField]
    public GameObject m_GoldPopup;
    public GameObject m_SilverPopup;
    public CGoldButtonsContents m_GoldContent;
    public CSilverButtonsContents m_SilverContent;
    public UILabel m_GoldLable;
    public UILabel m_SilverLable;

    [SerializeField]
    public GameObject m_CardPacksPopup;
    public CStoreCardPackPurchase m_CardpackContent;

    [SerializeField]
    public GameObject m_Inventory;
    public UILabel m_InvTotalLabel;
    public UILabel m_InvFreeLabel;


    /// <summary>
    /// Price label for purchases paid in game currency; it is shown instead of m_InAppPrice.
    /// </summary>
    public UILabel m_BuyConfirmationPrice;
    #region     IAP Store

    /// <summary>
    /// Price label for purchases priced as in-app store items; SetBuyButtonData shows exactly one
    /// of this label and m_BuyConfirmationPrice.
    /// </summary>
    public UILabel m_InAppPrice;
    public UISprite m_BuyCurrencySprite;
    public UI2DSprite m_NoThanksSprite;
    /// <summary>
    /// Coin icon beside the price; SetBuyButtonData turns it on first and hides it again for in-app
    /// and silver purchases.
    /// </summary>
    public UI2DSprite m_CoinSprite;
    public UIButton m_NoThanksButton;
    #endregion

    [SerializeField]
    public GameObject m_RemoveAdPopup;

    #region     Util function

    /// <summary>
    /// Each sub-popup is set from its own flag, so a call that passes only a_Card hides all the
    /// others; e.g. EnableComponents(false, a_Gold: true) leaves only the gold popup visible. Only
    /// the first four flags are written to the log.
    /// </summary>
    public void EnableComponents(bool a_Card, bool a_Gold = false, bool a_Pack = false, bool a_Inven = false, bool a_ads = false, bool a_Silver = false)
    {
        EnableCard(a_Card);
        EnableGold(a_Gold);
        EnableCardPacks(a_Pack);
        EnableInventory(a_Inven);
        EnableRemoveAds(a_ads);
        EnableSilver(a_Silver);

        DebugUtils.Log("a_Card " + a_Card + " a_Gold " + a_Gold + " a_Pack " + a_Pack + " a_Inven " + a_Inven);


        // Each call puts the No Thanks button back into its Hover state and re-enables its
        // collider, so it can be clicked again whenever the dialog is reconfigured.
        if (m_NoThanksButton != null)
        {
            m_NoThanksButton.SetState(UIButtonColor.State.Hover, true);
        }

        if (m_NoThanksButton != null && m_NoThanksButton.GetComponent<Collider>() != null)
        {
            m_NoThanksButton.GetComponent<Collider>().enabled = true;
        }
    }
    public void UpdateGoldElements(CGoldButtonsContents a_GoldContent)
    {
        // In the team-management state the gold content is not refreshed at all, and the label
        // keeps its old text.
        if (CGameFSM.Instance.CurrentState.m_stateEvent == CGameState.StateEvents.TEAMMANAGEMENT_STATE)
        {
            DebugUtils.Warning("State is TeamManagement and updating gold purchase!!!");
            return;
        }
        if (m_GoldContent == null)
        {
            DebugUtils.Warning("m_GoldContent is null stop !!!");
            return;
        }
        // a_GoldContent.m_id indexes both the InAppGold economy table and the store page's gold
        // tab contents, so it must be a valid index in both, and CStorePage_new.Instance must
        // exist here.
        m_GoldContent.SetParameters(a_GoldContent.m_id, Singleton<CMasterTables>.Instance.EconomyValuesInstance.InAppGold[a_GoldContent.m_id], "", "", CStorePage_new.Instance.m_GoldTabValues.m_Contents[a_GoldContent.m_id], true);
        if (m_GoldLable == null)
        {
            DebugUtils.Warning("m_GoldLable is null stop !!!");
            return;
        }
        // Shows the user's current Gold balance after the content is refreshed; this step is
        // skipped when m_GoldContent is null.
        m_GoldLable.text = "" + Singleton<CUserInventory>.Instance.UserProfile.Gold;
    }
    public void UpdateSilverElements(CSilverButtonsContents a_SilverContent)
    {
        if (CGameFSM.Instance.CurrentState.m_stateEvent == CGameState.StateEvents.TEAMMANAGEMENT_STATE)
        {
            DebugUtils.Warning("State is TeamManagement and updating gold purchase!!!");
            return;
        }
        if (m_SilverContent == null)
        {
            DebugUtils.Warning("m_GoldContent is null stop !!!");
            return;
        }
        if (m_SilverLable == null)
        {
            DebugUtils.Warning("m_GoldLable is null stop !!!");
            return;
        }
        // The silver label shows the Dust balance.
        m_SilverLable.text = "" + Singleton<CUserInventory>.Instance.UserProfile.Dust;
    }
    #endregion


    /// <summary>
    /// Public so it can be called alone; with arg true it needs CCardCDMHandler.selectedCard to be
    /// set, and it shows the player's display name in upper case.
    /// </summary>
    public void EnableCard(bool arg)
    {
        NGUITools.SetActive(m_CardPopup.gameObject, arg);
        if (arg == true)
        {
            m_CardContent.SetDataToCard( CCardCDMHandler.selectedCard.getCardData().getPlayerData(), 0 );
            m_CardNameLabel.text = CCardCDMHandler.selectedCard.getCardData().getPlayerData().m_DisplayName.ToUpper();
        }
    }

    void EnableGold(bool arg)
    {
        NGUITools.SetActive(m_GoldPopup, arg);
    }

    void EnableSilver(bool arg)
    {
        NGUITools.SetActive(m_SilverPopup, arg);
    }

    void EnableCardPacks(bool arg)
    {
        NGUITools.SetActive(m_CardPacksPopup, arg);
        if (arg == true)
        {

        }
    }

    void EnableInventory(bool arg)
    {
        NGUITools.SetActive(m_Inventory, arg);
        if (arg == true)
        {

            // Total and free slot counts are read fresh each time the inventory view is enabled.
            m_InvTotalLabel.text = "" + Singleton<CUserInventory>.Instance.GetInventorySlots();
            m_InvFreeLabel.text = "" + Singleton<CUserInventory>.Instance.GetEmptyInventorySlots();
        }
    }

    void EnableRemoveAds(bool arg)
    {
        NGUITools.SetActive(m_RemoveAdPopup, arg);
    }


    /// <summary>
    /// Chooses between the two price labels from the store's current purchase type; when there is
    /// no store page and the team-management state is not active, the labels are left unchanged.
    /// </summary>
    public void SetBuyButtonData(string aValue = "", CGameConstants.CurrenySprite aSprite = CGameConstants.CurrenySprite.Goldbar)
    {
        if(m_CoinSprite != null){
            NGUITools.SetActive(m_CoinSprite.gameObject, true);
        }

        if (CStorePage_new.Instance != null)
        {
            // These gold purchase types, and the card pack whose selected id is 4, are shown as
            // in-app prices: aValue goes to m_InAppPrice, and both the currency label and the coin
            // icon are hidden, so aSprite is not used.
            if (CStorePage_new.Instance.PurchaseType == CStorePage_new.EPurchaseType.GoldBag
            || CStorePage_new.Instance.PurchaseType == CStorePage_new.EPurchaseType.GoldBox
            || CStorePage_new.Instance.PurchaseType == CStorePage_new.EPurchaseType.GoldKit
            || CStorePage_new.Instance.PurchaseType == CStorePage_new.EPurchaseType.GoldPlanet
            || CStorePage_new.Instance.PurchaseType == CStorePage_new.EPurchaseType.GoldStadium
            || CStorePage_new.Instance.PurchaseType == CStorePage_new.EPurchaseType.GoldPot
            || (CStorePage_new.Instance.PurchaseType == CStorePage_new.EPurchaseType.CardPacks && CStorePage_new.Instance.m_currentCardPackSelectedId == 4))
            {
                NGUITools.SetActive(m_InAppPrice.gameObject, true);
                NGUITools.SetActive(m_BuyConfirmationPrice.gameObject, false);

                m_InAppPrice.text = aValue;

                if(m_CoinSprite != null){
                    NGUITools.SetActive(m_CoinSprite.gameObject, false);
                }
            }
            else
            {
                NGUITools.SetActive(m_InAppPrice.gameObject, false);
                NGUITools.SetActive(m_BuyConfirmationPrice.gameObject, true);
                m_BuyConfirmationPrice.text = aValue;
                // The sprite name comes from the enum's name and may be overridden below: e.g.
                // PurchaseType SilverKit with the default Goldbar first sets "Goldbar", then
                // replaces it with "Coins" and hides the coin icon. RemoveAds clears the name, so
                // no currency icon is drawn.
                m_BuyCurrencySprite.spriteName = aSprite.ToString();
                if (CStorePage_new.Instance.PurchaseType == CStorePage_new.EPurchaseType.RemoveAds)
                {
                    m_BuyCurrencySprite.spriteName = "";
                }
                else if (CStorePage_new.Instance.PurchaseType == CStorePage_new.EPurchaseType.SilverBox
                || CStorePage_new.Instance.PurchaseType == CStorePage_new.EPurchaseType.SilverKit
                || CStorePage_new.Instance.PurchaseType == CStorePage_new.EPurchaseType.SilverPot
                || CStorePage_new.Instance.PurchaseType == CStorePage_new.EPurchaseType.SilverUniverse)
                {
                    m_BuyCurrencySprite.spriteName = "Coins";
                    if (m_CoinSprite != null)
                    {
                        NGUITools.SetActive(m_CoinSprite.gameObject, false);
                    }
                }
            }
        }
        else if (CGameFSM.Instance.CurrentState.m_stateEvent == CGameState.StateEvents.TEAMMANAGEMENT_STATE)
        {
            // Without a store page, the team-management screen always uses the currency price and
            // sprite, and the currency sprite object is explicitly activated.
            NGUITools.SetActive(m_BuyCurrencySprite.gameObject, true);
            NGUITools.SetActive(m_InAppPrice.gameObject, false);
            NGUITools.SetActive(m_BuyConfirmationPrice.gameObject, true);
            m_BuyConfirmationPrice.text = aValue;
            m_BuyCurrencySprite.spriteName = aSprite.ToString();
        }
    }
}
