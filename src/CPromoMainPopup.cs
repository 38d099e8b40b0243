/*
 * Shows the main promotion popup: header, a live countdown, a price button and the campaign image.
 * LoadPopup must be called first. It binds the child widgets by name, creates the URL list and
 * then resets the data, which starts LoadDetails. LoadDetails picks the price display from the
 * campaign's offer type and store element, then loads the image once into the purchase handler's
 * m_OfferTexture for reuse. While m_StartTimer is set, FixedUpdate keeps the countdown current;
 * OnStop clears that flag.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public class CPromoMainPopup : CObjectBehaviour
{
    public UILabel m_HeaderLabel;
    public UILabel m_InfoLabel;
    public UILabel m_ButtonLabelGoldCurrency;
    public UILabel m_ButtonLabelRealCurrency;

    public UITexture m_OneTexture;
    public GameObject m_Loader;
    public GameObject m_OneTextureObject;

    /// <summary>
    /// Created in LoadPopup and cleared in ClearAndResetData, so it must exist before the reset
    /// runs.
    /// </summary>
    private List<string> m_Urls;
    private bool is3Textures = false;
    private string m_HeaderText = string.Empty;
    private string m_InfoText = string.Empty;
    private string m_ButtonText = string.Empty;

    private PromoCampaign m_PromoCampaignValues;
    /// <summary>
    /// Gates the countdown refresh in FixedUpdate; it is set once the popup is loaded and cleared
    /// in OnStop.
    /// </summary>
    private bool m_StartTimer = false;

    private List<IAPProduct> m_productList_IAP;

    /// <summary>
    /// The order of steps matters: the widgets must be bound and m_Urls created before
    /// ClearAndResetData writes labels and clears the list. The timer flag comes last, so
    /// FixedUpdate writes to the label only after it is bound.
    /// </summary>
    public void LoadPopup()
    {
        OnStart();

        GetReferences();
        
        m_Urls = new List<string>();

        ClearAndResetData();

        m_StartTimer = true;
    }

    protected override void OnStop()
    {
        base.OnStop();
        m_StartTimer = false;
    }

    /// <summary>
    /// Replaces any inspector-assigned widgets with the children of the same name, including
    /// inactive ones.
    /// </summary>
    private void GetReferences()
    {
        m_HeaderLabel = GetComponentInChildren<UILabel>("Header");
        m_InfoLabel = GetComponentInChildren<UILabel>("Timer_Text");
        m_ButtonLabelGoldCurrency = GetComponentInChildren<UILabel>("Button_Label_Price_GoldCurrency");
        m_ButtonLabelRealCurrency = GetComponentInChildren<UILabel>("Button_Label_Price_RealCurrency");

        m_OneTexture = GetComponentInChildren<UITexture>("Texture1_MainImage");
        m_Loader = GetComponentInChildren<UIWidget>("Loading_Profile_Details").gameObject;
        m_OneTextureObject = GetComponentInChildren<Transform>("One_texture_Container").gameObject;
    }

    /// <summary>
    /// Returns the first child component of type T whose GameObject has the exact given name,
    /// searching inactive children too. It returns null if no child matches.
    /// </summary>
    T GetComponentInChildren<T>(string a_strGOName) where T : Component
    {
        T lObject = gameObject.GetComponentsInChildren<T>(true).FirstOrDefault(item => item.gameObject.name == a_strGOName);
        DebugUtils.Assert(lObject != null || lObject != null, string.Format("Could not find the component {0} with name {1} in the hierarchy", typeof(T), a_strGOName));
        return lObject;
    }

    /// <summary>
    /// Returns early with no loading when the game state machine is missing, so the labels and
    /// loader keep their old state. The info label shows the time left until the campaign end time
    /// rather than the stored description.
    /// </summary>
    private void ClearAndResetData()
    {
        if (CGameFSM.Instance != null)
        {
            m_PromoCampaignValues = CGameFSM.Instance.m_PromoValue;
        }
        else
        {
            return;
        }

        m_OneTexture.mainTexture = null;
        m_Urls.Clear();

        m_HeaderText = m_PromoCampaignValues.m_header;
        m_InfoText = m_PromoCampaignValues.m_description;

        m_HeaderLabel.text = m_HeaderText;
        m_InfoLabel.text = MBSingleton<CGameTimer>.Instance.GetTimeLeftForPromoNew(CGameFSM.Instance.endTime);
        NGUITools.SetActive(m_OneTextureObject, true);
        
        NGUITools.SetActive(m_Loader, true);
        
        // The image URLs come from the campaign; LoadDetails runs its price setup right away and
        // only yields once it reaches the URL loop.
        StartCoroutine(LoadDetails(m_PromoCampaignValues.m_imageURLs));
    }
    
    /// <summary>
    /// Runs in two stages: first it sets the price button from the offer type, then it loads the
    /// images. A GOLD_STADIUM element, or any unlisted element, leaves the price labels unchanged.
    /// An empty URL list hides the loader as soon as the price step is done.
    /// </summary>
    private IEnumerator LoadDetails(List<string> a_Urls)
    {
        m_productList_IAP = Singleton<CInAppManager>.Instance.ProductList_IAP;
        

        int i = 0;

        m_HeaderLabel.text = m_HeaderText;
        m_InfoLabel.text = MBSingleton<CGameTimer>.Instance.GetTimeLeftForPromoNew(CGameFSM.Instance.endTime);

        PromoCampaign m_PromoCampaignValues = CGameFSM.Instance.m_PromoValue;

        if (m_PromoCampaignValues != null)
        {
            switch (m_PromoCampaignValues.m_WhichOfferType)
            {
                case PromoCampaign.OfferType.GOLD:
                    DebugUtils.Log("Gold Offer Redirect to InAppPurchase");
                    switch (m_PromoCampaignValues.m_WhichStoreElement)
                    {
                        case PromoCampaign.StoreElement.GOLD_BAG:
                            // Gold store elements map to indices 0 to 4 in this order: bag 0, kit
                            // 1, pot 2, box 3 and planet 4. This matches the button ids in the
                            // buy-gold popup.
                            UpdatedButtonPriceForGoldInApp(0);
                            break;
                        case PromoCampaign.StoreElement.GOLD_KIT:
                            UpdatedButtonPriceForGoldInApp(1);
                            break;
                        case PromoCampaign.StoreElement.GOLD_BOX:
                            UpdatedButtonPriceForGoldInApp(3);
                            break;
                        case PromoCampaign.StoreElement.GOLD_STADIUM:
                            break;
                        case PromoCampaign.StoreElement.GOLD_POT:
                            UpdatedButtonPriceForGoldInApp(2);
                            break;
                        case PromoCampaign.StoreElement.GOLD_PLANET:
                            UpdatedButtonPriceForGoldInApp(4);
                            break;
                        default:
                            break;
                    }
                    break;

                case PromoCampaign.OfferType.INVENTORY:
                    DebugUtils.Log("Inventory Offer Check Gold before purchasing");
                    UpdatedButtonPriceForInventory();
                    break;

                case PromoCampaign.OfferType.CARDPACK:
                    DebugUtils.Log("CardPack Offer Check Gold and Inventory before purchasing");
                    switch (m_PromoCampaignValues.m_WhichStoreElement)
                    {
                        case PromoCampaign.StoreElement.CARDPACK_BRONZE:
                            // Card packs map bronze to legendary onto indices 0 to 4; only
                            // legendary can show a store price.
                            UpdatedButtonPriceForCardPackInApp(0);
                            break;
                        case PromoCampaign.StoreElement.CARDPACK_SILVER:
                            UpdatedButtonPriceForCardPackInApp(1);
                            break;
                        case PromoCampaign.StoreElement.CARDPACK_GOLD:
                            UpdatedButtonPriceForCardPackInApp(2);
                            break;
                        case PromoCampaign.StoreElement.CARDPACK_PLATINUM:
                            UpdatedButtonPriceForCardPackInApp(3);
                            break;
                        case PromoCampaign.StoreElement.CARDPACK_LEGENDARY:
                            UpdatedButtonPriceForCardPackInApp(4);
                            break;
                    }
                    break;
                default:
                    break;
            }
        }

        // Null or empty URLs are skipped with a warning, so one bad entry does not stop the others
        // from loading.
        foreach (string url in a_Urls)
        {
            if (string.IsNullOrEmpty(url))
            {
                DebugUtils.Warning("Invalid url :<start>" + url + "<end>");
                continue;
            }

            WWW www = new WWW(url);
            // The texture is cached on the purchase handler. Only the first load waits for the
            // download; later URLs, and later openings of the popup, reuse the cached texture
            // after a single frame.
            if (MBSingleton<CDynamicPopupPurchaseHandler>.Instance.m_OfferTexture == null)
            {
                yield return www;
                MBSingleton<CDynamicPopupPurchaseHandler>.Instance.m_OfferTexture = www.texture;
            }
            else
            {
                yield return null;
            }
            m_OneTexture.mainTexture = MBSingleton<CDynamicPopupPurchaseHandler>.Instance.m_OfferTexture;
            i++;
        }
        NGUITools.SetActive(m_Loader, false);
    }

    /// <summary>
    /// Refreshes the countdown text every physics step while the popup is active. It checks first
    /// that the timer, the label and the state machine all exist.
    /// </summary>
    void FixedUpdate()
    {
        if (m_StartTimer && MBSingleton<CGameTimer>.Instance != null)
        {
            if (m_InfoLabel != null)
            {
                if (CGameFSM.Instance != null)
                    m_InfoLabel.text = MBSingleton<CGameTimer>.Instance.GetTimeLeftForPromoNew(CGameFSM.Instance.endTime);
            }
        }
    }

    /// <summary>
    /// Maps indices 0 to 4 to fixed store product ids. If a product is found, its store price
    /// appears on the real-currency label and the gold label is hidden. If no list or no product is
    /// found, both labels stay as they were.
    /// </summary>
    private void UpdatedButtonPriceForGoldInApp(int a_ProductID)
    {
        m_productList_IAP = Singleton<CInAppManager>.Instance.ProductList_IAP;
        if (m_productList_IAP != null)
        {
            IAPProduct productItem = null;
            if (a_ProductID == 0)
            {
                productItem = m_productList_IAP.FirstOrDefault(item => item.productId == "10010_1");
            }
            else if (a_ProductID == 1)
            {
                productItem = m_productList_IAP.FirstOrDefault(item => item.productId == "10020_1");
            }
            else if (a_ProductID == 2)
            {
                productItem = m_productList_IAP.FirstOrDefault(item => item.productId == "10060_1");
            }
            else if (a_ProductID == 3)
            {
                productItem = m_productList_IAP.FirstOrDefault(item => item.productId == "10030_1");
            }
            else if (a_ProductID == 4)
            {
                productItem = m_productList_IAP.FirstOrDefault(item => item.productId == "10050_1");
            }

            if (productItem != null)
            {
                string lstrPrice = productItem.price;
                NGUITools.SetActive(m_ButtonLabelGoldCurrency.gameObject, false);
                NGUITools.SetActive(m_ButtonLabelRealCurrency.gameObject, true);
                m_ButtonLabelRealCurrency.text = lstrPrice;
            }
        }
    }

    /// <summary>
    /// Index 4, when the store list holds more than 4 entries, shows the store price of a fixed
    /// product on the real-currency label. Other indices show column 1 of the price table on the
    /// gold label; for example, silver (1) shows price[1,1]. With no store list, the table price
    /// appears on the real-currency label instead.
    /// </summary>
    private void UpdatedButtonPriceForCardPackInApp(int a_ProductID)
    {
        string lstrPrice = string.Empty;

        m_productList_IAP = Singleton<CInAppManager>.Instance.ProductList_IAP;
        if (m_productList_IAP != null)
        {
            IAPProduct productItem = null;
            if (a_ProductID == 4 && m_productList_IAP.Count > a_ProductID && m_productList_IAP[a_ProductID] != null)
            {
                productItem = m_productList_IAP.FirstOrDefault(item => item.productId == "10100_1");
                if (productItem != null)
                {
                    lstrPrice = productItem.price;
                }
                NGUITools.SetActive(m_ButtonLabelGoldCurrency.gameObject, false);
                NGUITools.SetActive(m_ButtonLabelRealCurrency.gameObject, true);
                m_ButtonLabelRealCurrency.text = lstrPrice;
            }
            else
            {
                lstrPrice = MBSingleton<CDynamicPopupPurchaseHandler>.Instance.price[a_ProductID, 1].ToString();
                NGUITools.SetActive(m_ButtonLabelGoldCurrency.gameObject, true);
                NGUITools.SetActive(m_ButtonLabelRealCurrency.gameObject, false);
                m_ButtonLabelGoldCurrency.text = lstrPrice;
            }
        }
        else
        {
            DebugUtils.Log("InApp product list is NULL");
            lstrPrice = MBSingleton<CDynamicPopupPurchaseHandler>.Instance.price[a_ProductID, 1].ToString();
            NGUITools.SetActive(m_ButtonLabelGoldCurrency.gameObject, false);
            NGUITools.SetActive(m_ButtonLabelRealCurrency.gameObject, true);
            m_ButtonLabelRealCurrency.text = lstrPrice;
        }
    }

    /// <summary>
    /// Shows the next inventory slot price on the gold label, since slots are bought with gold.
    /// </summary>
    public void UpdatedButtonPriceForInventory()
    {
        int RequiredPrice = Singleton<CMasterTables>.Instance.GetInventorySlotPrice(Singleton<CUserInventory>.Instance.Inventory.PurchasedInventorySlotCount);
        NGUITools.SetActive(m_ButtonLabelGoldCurrency.gameObject, true);
        NGUITools.SetActive(m_ButtonLabelRealCurrency.gameObject, false);
        m_ButtonLabelGoldCurrency.text = RequiredPrice.ToString();
    }
}
