/*
 * Builds and runs a sale popup page. Initialize loads and sorts store tab data, reads the sale's
 * texts, end time and offers from SalePopup.Instance, makes sure the inventory holds one purchase
 * flag per offer, and spawns one grid item per shown offer. OnItemPurchased credits a card pack,
 * silver or gold, posts analytics, saves the profile and redraws the bought offer's item.
 * LateUpdate refreshes the countdown each frame, and OnCloseButtonClicked swaps this page for the
 * next one. Grid children are named by offer index, which is how a purchase finds its item again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class CSalePopupUI : CUIPage
{
    public UILabel HeaderText;
    public UILabel SubHeaderText;
    public UILabel DisclaimerText;
    public UILabel StarBurstText;
    public UILabel TimerText;
    public GameObject m_Grid;
    public GameObject m_GridItem;
    private CTabValues m_TabValues;

    /// <summary>
    /// Set by the first page whose Initialize runs; later instances leave it unchanged.
    /// </summary>
    public static CSalePopupUI Instance;

    public List<CTabValues> m_TabValueList = new List<CTabValues>();
    private CStoreUIValues m_StoreUIValue = new CStoreUIValues();
    /// <summary>
    /// Upper bound on grid items; the starting value is replaced in Initialize by the sale's
    /// NumberOfSaleItems.
    /// </summary>
    private int NUMBER_OF_ITEMS_SUPPORTED_ON_SALES_UI = 3;
    private List<IAPProduct> temperoryList;
    private  List<IAPProduct> m_productList_IAP;
    /// <summary>
    /// Reset to zero when the popup is closed.
    /// </summary>
    public static int ImageCount = 0;
    /// <summary>
    /// Sale end time; it is converted to UTC each frame for the countdown label.
    /// </summary>
    private DateTime m_RefreshDate;

    public override void Initialize()
    {
        if (Instance == null)
        {
            Instance = this;
        }

        // Uses the game-wide store values when present.
        m_StoreUIValue = GameFSM.m_StoreUIValue;
        if (m_StoreUIValue == null)
        {
            // Otherwise the tabs are read from file with an empty path into a local object, while
            // the game FSM gets its own fresh, empty CStoreUIValues.
            var storeValues = new CStoreUIValues();
            CGameFSM.Instance.m_StoreUIValue = new CStoreUIValues();
            storeValues.m_TabList = CGameFSM.Instance.m_StoreUIValue.ReadFromFile(string.Empty);
            m_StoreUIValue = storeValues;
        }

        // Tabs are shown in ascending order number, and each tab's contents are sorted the same
        // way, but only when it has any.
        m_TabValueList = m_StoreUIValue.m_TabList.OrderBy(x => x.m_TabOrderNo).ToList();

        for (int i = 0; i < m_TabValueList.Count; i++)
        {
            if (m_TabValueList[i].m_Contents.Count > 0)
            {
                m_TabValueList[i].m_Contents = m_TabValueList[i].m_Contents.OrderBy(x => x.m_ItemOrderNo).ToList();
            }
        }
        
        base.Initialize();
        // Sale settings are read after base.Initialize.
        NUMBER_OF_ITEMS_SUPPORTED_ON_SALES_UI = SalePopup.Instance.NumberOfSaleItems;
        HeaderText.text = SalePopup.Instance.HeaderText.ToUpper();
        SubHeaderText.text = SalePopup.Instance.SubHeaderText;
        DisclaimerText.text = SalePopup.Instance.DisclaimerText;
        StarBurstText.text = SalePopup.Instance.StarBurstTextOnTopBar;
        m_RefreshDate = DateTime.Parse(SalePopup.Instance.EndTime);
     
        // Each stored entry is "index,flag". Offers past the end of the stored list get a flag of
        // 0, so each offer index has an entry. For example, 4 offers with 2 stored entries add
        // "2,0" and "3,0".
        for (int i = 0; i < SalePopup.Instance.Offers.Count; i++)
        {
            if (i > Singleton<CUserInventory>.Instance.OfferDataSales.OfferItems.Count - 1)
            {
                Singleton<CUserInventory>.Instance.OfferDataSales.AddItem(i + "," + 0);
            }
        }

        // With a limit of 3: 2 offers give 2 items and 5 offers give 3. ShowOnlyFirstItemAsImage
        // always gives 1.
        int length = NUMBER_OF_ITEMS_SUPPORTED_ON_SALES_UI;
        if (SalePopup.Instance.ShowOnlyFirstItemAsImage)
            length = 1;
        else if (SalePopup.Instance.Offers.Count < NUMBER_OF_ITEMS_SUPPORTED_ON_SALES_UI)
            length = SalePopup.Instance.Offers.Count;

        for (int i = 0; i < length; i++)
        {
            Transform child = NGUITools.AddChild(m_Grid, m_GridItem).transform;
            // The index becomes the child's name so OnItemPurchased can Find it later.
            child.name = i.ToString();
            SaleItem saleItem = child.GetComponent<SaleItem>();
            // The second field of the entry, 0 or 1, is parsed and passed to SetData as a bool.
            string value = Singleton<CUserInventory>.Instance.OfferDataSales.OfferItems[i].Split(new char[] { ',' })[1];
            saleItem.SetData(SalePopup.Instance.Offers[i], Convert.ToBoolean(int.Parse(value)),i);
        }

        // Cached for price and currency lookups when a purchase comes back.
        m_productList_IAP = Singleton<CInAppManager>.Instance.ProductList_IAP;
    }

    /// <summary>
    /// Draws five cards for a pack. The argument is raised by one and used both as the pack type
    /// for the probability table and as the tier of the guaranteed third card. The other slots pick
    /// a tier by weighted chance, then a random card from it. For example, an argument of 3 gives
    /// pack type 4, so card three is a random tier-4 card.
    /// </summary>
    public List<CPlayerData> GetCardsBasedOnCardPackProbability(int a_currentPackType)
    {
        a_currentPackType = a_currentPackType + 1;
        List<CPlayerData> lstcardsToReturn = new List<CPlayerData>();

        // One card list per tier 0 to 4. Only tiers with a positive probability become candidates
        // in the weighted draw.
        List<CPlayerData>[] allCardsTypeList = new List<CPlayerData>[5];
        List<KeyValuePair<int, double>> RarityForCardPack = new List<KeyValuePair<int, double>>();
        for (int i = 0; i < 5; i++)
        {
            allCardsTypeList[i] = Singleton<CMasterTables>.Instance.GetPlayerDataList(CUserInventory.CardFilter.Tier, i);
            int packProbability = Singleton<CMasterTables>.Instance.EconomyValuesInstance.ProbabilityForCardPack(a_currentPackType)[i];
            if (packProbability > 0)
                RarityForCardPack.Add(new KeyValuePair<int, double>(i, packProbability));
        }

        for (int i = 0; i < 5; i++)
        {
            if (i == 2)
            {                
                // Random.Range with ints excludes the upper bound, so the index stays within 0 to
                // Count - 1.
                lstcardsToReturn.Add(allCardsTypeList[a_currentPackType][UnityEngine.Random.Range(0, allCardsTypeList[a_currentPackType].Count)]);

            }
            else
            {
                int rarityType = CUtilities.ProbabilityGeneratorForCards(RarityForCardPack);
                lstcardsToReturn.Add(allCardsTypeList[rarityType][UnityEngine.Random.Range(0, allCardsTypeList[rarityType].Count)]);
            }
        }

        return lstcardsToReturn;
    }

    /// <summary>
    /// Store callback. Element 0 is the product id, element 1 the success flag, and element 2 an
    /// optional error. The offer is matched by ItemId. Its list index picks both the stored flag
    /// and the grid item named by that index, and the item is redrawn whether or not the purchase
    /// succeeded.
    /// </summary>
    public void OnItemPurchased(object[] a_arrObj)
    {
        DebugUtils.Log("=====store=======>OnItemPurchased : a_object.Length = " + a_arrObj.Length);
        string productId = a_arrObj[0].ToString();
        bool didSucceed = (bool)a_arrObj[1];

        productId = a_arrObj[0].ToString();
        didSucceed = (bool)a_arrObj[1];
        string error = string.Empty;
        // Gives the price and currency code sent with the payment events.
        var selectedIapProduct =
            m_productList_IAP.FirstOrDefault(item => item.productId == productId);
        var svalue = SalePopup.Instance.Offers.FirstOrDefault(x => x.ItemId == productId);
        int index = SalePopup.Instance.Offers.IndexOf(svalue);

        DebugUtils.Log("=====store=======>OnItemPurchased : a_ProductId = " + productId + " : a_DidSucceed = " + didSucceed + " : a_Error = " + error);

        if (didSucceed)
        {
            if (productId == "10100_1")
            {
                List<CPlayerData> allSilverCards = new List<CPlayerData>();
                // Passing 3 makes the guaranteed third card come from tier 4.
                allSilverCards = GetCardsBasedOnCardPackProbability(3);
                GameFSM.UserInventory.AddItemListToInventory(allSilverCards);               
                // Each purchase is reported to two event posters. The first gets price and the
                // second gets priceForAnalytics.
                Singleton<IXVANIAEventPost>.Instance.PostPaymentInfo("card_pack_legendary", "1", selectedIapProduct.price, selectedIapProduct.currencyCode, "db_spin");
                Singleton<CKochavaEventPost>.Instance.PostPaymentInfo("card_pack_legendary", "1", selectedIapProduct.priceForAnalytics, selectedIapProduct.currencyCode, "db_spin");
            }
            else if (productId == "20030_1" || productId == "20020_1" || productId == "20060_1" || productId == "20050_1")
            {
                int silverAmount = 0;

                switch (productId)
                {
                    case "20020_1":// Kit of Silver
                        // Silver amounts come from InAppSilver by position: kit 0, pot 1, box 2,
                        // universe 3.
                        silverAmount = Singleton<CMasterTables>.Instance.EconomyValuesInstance.InAppSilver[0];
                        Singleton<IXVANIAEventPost>.Instance.PostPaymentInfo("kit_of_silver", silverAmount+"", selectedIapProduct.price, selectedIapProduct.currencyCode, "db_spin");
                        Singleton<CKochavaEventPost>.Instance.PostPaymentInfo("kit_of_silver", silverAmount+"", selectedIapProduct.priceForAnalytics, selectedIapProduct.currencyCode, "db_spin");                        
                        break;
                    case "20060_1":// Pot of Silver
                        silverAmount = Singleton<CMasterTables>.Instance.EconomyValuesInstance.InAppSilver[1];
                        Singleton<IXVANIAEventPost>.Instance.PostPaymentInfo("pot_of_silver", silverAmount + "", selectedIapProduct.price, selectedIapProduct.currencyCode, "db_spin");
                        Singleton<CKochavaEventPost>.Instance.PostPaymentInfo("pot_of_silver", silverAmount + "", selectedIapProduct.priceForAnalytics, selectedIapProduct.currencyCode, "db_spin");
                        break;
                    case "20030_1":// Box of Silver
                        silverAmount = Singleton<CMasterTables>.Instance.EconomyValuesInstance.InAppSilver[2];
                        Singleton<IXVANIAEventPost>.Instance.PostPaymentInfo("box_of_silver", silverAmount + "", selectedIapProduct.price, selectedIapProduct.currencyCode, "db_spin");
                        Singleton<CKochavaEventPost>.Instance.PostPaymentInfo("box_of_silver", silverAmount + "", selectedIapProduct.priceForAnalytics, selectedIapProduct.currencyCode, "db_spin");
                        break;
                    case "20050_1":// Universe of Silver
                        silverAmount = Singleton<CMasterTables>.Instance.EconomyValuesInstance.InAppSilver[3];
                        Singleton<IXVANIAEventPost>.Instance.PostPaymentInfo("universe_of_silver", silverAmount + "", selectedIapProduct.price, selectedIapProduct.currencyCode, "db_spin");
                        Singleton<CKochavaEventPost>.Instance.PostPaymentInfo("universe_of_silver", silverAmount + "", selectedIapProduct.priceForAnalytics, selectedIapProduct.currencyCode, "db_spin");
                        break;
                    default:
                        break;
                }

                // Silver is credited through the second argument, the same slot the profile calls
                // Dust.
                CGameFSM.Instance.AddGoldAndDust(0, silverAmount);

                CMainMenuPage.Instance.m_TopBarScriptScript.StartSilverAnimation();
                CMainMenuPage.Instance.m_TopBarScriptScript.SilverCoinHalfAnimationDone();
                // Runs after the credit, so the top bar shows the profile's new totals.
                CMainMenuPage.Instance.m_TopBarScriptScript.InitialiseGoldAndDust(Singleton<CUserInventory>.Instance.UserProfile.Gold, Singleton<CUserInventory>.Instance.UserProfile.Dust);

            }
            else
            {
                // Any other product id lands here. An unlisted id leaves amountToAdd at 0, so no
                // gold is added, but the save and UI refresh below still run.
                int amountToAdd = 0;

                switch (productId)
                {
                    case "10010_1":// Bag of Gold
                        // Gold amounts come from InAppGold by position: bag 0, kit 1, box 2, pot
                        // 3, universe 4.
                        amountToAdd = Singleton<CMasterTables>.Instance.EconomyValuesInstance.InAppGold[0];
                        Singleton<IXVANIAEventPost>.Instance.PostPaymentInfo("bag_of_gold", amountToAdd + "", selectedIapProduct.price, selectedIapProduct.currencyCode, "db_spin");
                        Singleton<CKochavaEventPost>.Instance.PostPaymentInfo("bag_of_gold", amountToAdd + "", selectedIapProduct.priceForAnalytics, selectedIapProduct.currencyCode, "db_spin");
                        break;
                    case "10020_1":// Kit of Gold
                        amountToAdd = Singleton<CMasterTables>.Instance.EconomyValuesInstance.InAppGold[1];
                        Singleton<IXVANIAEventPost>.Instance.PostPaymentInfo("kit_of_gold", amountToAdd + "", selectedIapProduct.price, selectedIapProduct.currencyCode, "db_spin");
                        Singleton<CKochavaEventPost>.Instance.PostPaymentInfo("kit_of_gold", amountToAdd + "", selectedIapProduct.priceForAnalytics, selectedIapProduct.currencyCode, "db_spin");
                        break;
                    case "10030_1":// Box of Gold
                        amountToAdd = Singleton<CMasterTables>.Instance.EconomyValuesInstance.InAppGold[2];
                        Singleton<IXVANIAEventPost>.Instance.PostPaymentInfo("box_of_gold", amountToAdd + "", selectedIapProduct.price, selectedIapProduct.currencyCode, "db_spin");
                        Singleton<CKochavaEventPost>.Instance.PostPaymentInfo("box_of_gold", amountToAdd + "", selectedIapProduct.priceForAnalytics, selectedIapProduct.currencyCode, "db_spin");
                        break;
                    case "10060_1":// Pot of Gold
                        amountToAdd = Singleton<CMasterTables>.Instance.EconomyValuesInstance.InAppGold[3];
                        Singleton<IXVANIAEventPost>.Instance.PostPaymentInfo("pot_of_gold", amountToAdd + "", selectedIapProduct.price, selectedIapProduct.currencyCode, "db_spin");
                        Singleton<CKochavaEventPost>.Instance.PostPaymentInfo("pot_of_gold", amountToAdd + "", selectedIapProduct.priceForAnalytics, selectedIapProduct.currencyCode, "db_spin");
                        break;
                    case "10050_1":// Universe of Gold
                        amountToAdd = Singleton<CMasterTables>.Instance.EconomyValuesInstance.InAppGold[4];
                        Singleton<IXVANIAEventPost>.Instance.PostPaymentInfo("universe_of_gold", amountToAdd + "", selectedIapProduct.price, selectedIapProduct.currencyCode, "db_spin");
                        Singleton<CKochavaEventPost>.Instance.PostPaymentInfo("universe_of_gold", amountToAdd + "", selectedIapProduct.priceForAnalytics, selectedIapProduct.currencyCode, "db_spin");
                        break;
                    default:
                        break;
                }
                CGameFSM.Instance.AddGoldAndDust(amountToAdd, 0);

                CMainMenuPage.Instance.m_TopBarScriptScript.StartGoldAnimation();
                CMainMenuPage.Instance.m_TopBarScriptScript.GoldGlowAnimationHalfDone();
                CMainMenuPage.Instance.m_TopBarScriptScript.InitialiseGoldAndDust(Singleton<CUserInventory>.Instance.UserProfile.Gold, Singleton<CUserInventory>.Instance.UserProfile.Dust);
            }
            // The wait page is pushed before the profile update network call is started.
            CObjectBehaviourSingleton<CUIManager>.Instance.AddPage(CUIPage.EUIPageId.NETWORK_CALLBACK_WAIT, null);
            Singleton<StorageManager>.Instance.UpdateCommonCollection(LoadUpdateNetworkCall.UpdateUserProfile);

            // For one-time offers the stored flag is updated and saved, so the redraw below and
            // later openings see it as bought.
            if (svalue.OneTimePurchase)
            {
                Singleton<CUserInventory>.Instance.OfferDataSales.UpdateItem(index);
                Singleton<StorageManager>.Instance.UpdateCommonCollection(LoadUpdateNetworkCall.UpdateUserSales);
            }

        }
        else
        {
            // The error text and the failure sound happen only when the store passed a third
            // element.
            if (a_arrObj[2] != null)
            {
                error = a_arrObj[2].ToString();
                GameFSM.p_SoundManagerInstance.PlaySound(SoundType.sfx_cricket_cardBattle_insufficient_currency_03);
            }
        }

        // Rebuilds the offer's grid item from the current stored flag for both success and
        // failure.
        SaleItem saleItem = m_Grid.transform.Find(index.ToString()).GetComponent<SaleItem>();
        string value = Singleton<CUserInventory>.Instance.OfferDataSales.OfferItems[index].Split(new char[] { ',' })[1];
        saleItem.SetData(SalePopup.Instance.Offers[index], Convert.ToBoolean(int.Parse(value)), index);
    }

    protected override void OnStart()
    {
        base.OnStart();
    }

    protected override void OnStop()
    {
        base.OnStop();
    }

    public void OnCloseButtonClicked()
    {
        CGameSoundManager.GetSoundManagerInstance().PlaySound(SoundType.old_button_over_effect);

        // Closing removes this page, resets ImageCount, logs the navigation, and opens the next
        // page in that order.
        CObjectBehaviourSingleton<CUIManager>.Instance.RemovePage(CUIPage.EUIPageId.SALES_POPUP);
        ImageCount = 0;
        Singleton<IXVANIAEventPost>.Instance.PostNavigationAction("sale_popup_close", "sale_popup_screen", "main_menu", string.Empty);
        CObjectBehaviourSingleton<CUIManager>.Instance.AddPage(CUIPage.EUIPageId.SUPERSTAR_OF_THE_DAY, null);
    }

    void LateUpdate()
    {
        // Runs every frame and depends on Initialize having set m_RefreshDate.
        TimerText.text = " " + CGameTimer.Instance.GetTimeLeftForDailyBonus(m_RefreshDate.ToUniversalTime());
    }
}
