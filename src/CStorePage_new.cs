using System.Collections;
using System.Collections.Generic;
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;

public class CStorePage_new : CUIPage
{
    public enum EStoreTabId
    {
        CardPack,
        Cards,
        Inventory,
        Gold,
        HotDeals,
        Silver,
        RemoveAds
    }
    public static CStorePage_new Instance;
    public List<GameObject> m_Tabs = new List<GameObject>();
    private string[] m_TabNames = { "HOT DEALS", "CARD PACKS", "CARDS", "INVENTORY", "GOLD", "SILVER" };
    public List<GameObject> m_TabOnButtons = new List<GameObject>();
    public List<UILabel> m_TabLabels = new List<UILabel>();
    public List<CTabValues> m_TabValueList = new List<CTabValues>();
    private List<string> m_TabNameList = new List<string>();
    CStoreUIValues m_StoreUIValue = new CStoreUIValues();
    private bool isFeatureTabAvailble;

    private bool isTierEnable;
    private bool isCountryEnable;

    public UnityEngine.GameObject m_SilverContent;
    public UnityEngine.GameObject m_HotdealContent;
    public UnityEngine.GameObject cardPackContent;
    public UnityEngine.GameObject cardContent;
    public UnityEngine.GameObject inventoryContent;
    public UILabel m_InventorySlot_Price_Label;
    public UnityEngine.GameObject goldContent;
    public UnityEngine.GameObject silverContent;
    public UnityEngine.GameObject RemoveAdsContent;
    public UIGrid m_TabGrid;
    public CTabValues m_CardPackTabValues;
    public CTabValues m_GoldTabValues;
    public CTabValues m_SilverTabValues;

    private int m_TabNo;
    public UnityEngine.GameObject m_GoldButton;
    public UIGrid m_CardPackGrid;
    public UIGrid cardGrid;
    public UIGrid countryGrid;
    public UIGrid tierGrid;
    public UIGrid m_GoldGrid;
    public UIGrid m_SilverGrid;
    public UnityEngine.GameObject tierScrollBar;
    public UnityEngine.GameObject tierScrollBG;
    public UnityEngine.GameObject countryScrollBar;
    public UnityEngine.GameObject countryScrollBG;
    public InfiniteListPopulator cardScrollView;
    public UnityEngine.GameObject m_CountryGridElement;
    public UnityEngine.GameObject m_CardPackObject;
    public UnityEngine.GameObject m_GoldButtonObject;
    public UnityEngine.GameObject m_SilverButtonObject;
    public UILabel selectedCountryLbl;
    public UILabel selectedTierLbl;

    public UnityEngine.GameObject m_BuyConfirmation_PopUp;
    public UnityEngine.GameObject m_Error_PopUp;
    public UnityEngine.GameObject m_PurchaseSuccessed_PopUp;
    public UnityEngine.GameObject m_PlayerDetailPopup;

    public UnityEngine.GameObject m_PurchaseCardPackConfirmationNoThanksButton;
    public UnityEngine.GameObject m_PurchaseCardPackConfirmationNoThanksButton_BG;
    public UnityEngine.GameObject m_PurchaseCardPackConfirmationNoThanksButton_Label;
    public List<UnityEngine.GameObject> m_ButtonList;
    public UnityEngine.GameObject tierScrollerAnchorObject;

    private int m_NoOfCardPacks;
    private int m_NoOfGolds;
    private int m_NoOfSilver;

    public UIWidget m_CardPackContainer;

    public CTopBarScript m_TopBarScriptScript;
    public UILabel m_BackButtonLabel;

    public CInAppPopUpScript m_InAppPopup;
    public List<GameObject> m_ListCardpacks;
    List<GameObject> m_ListGoldButtonObject;
    List<GameObject> m_ListSilverButtonObject;
    public int selectedGoldButtonId;
    public int selectedSilverButtonId;
    private string m_GoldSpriteName;
    // For removeads
    public UnityEngine.GameObject BgMask;
    public UnityEngine.GameObject RemoveAdsButton;
    public UnityEngine.GameObject m_BackButtonContainer;

    public UILabel RemoveAdsLabel;
    //--for sales--
    public UILabel RemoveAdssaleLabel;
    public GameObject RemoveAdsBadgh;

    private int[,] price = null;
    private CCardData m_CardDataToBuyRef;
    private CPlayerData m_PlayerDataToBuyRef;
    private bool m_CardpackOpenState;
    CCardPackContainerScript containerScript;

    public UILabel m_OpenCardPackButtonLabel;

    public EStoreTabId m_SelectedTabId;
    public EStoreTabId m_ErrorTimeTabId;
    private List<IAPProduct> temperoryList;
    private List<IAPProduct> m_productList_IAP;
    private EPurchaseType m_PurchaseType;
    public COfferTagHandler m_OfferTagHandlerScript;
    public int m_currentCardPackSelectedId;
    public int m_currentCardPackSelectedPrice;
    private List<CPlayerData> m_InappCardPackList = new List<CPlayerData>();

    public enum EPurchaseableType
    {
        GOLD,
        SILVER,
        INAPP
    }
    public enum EPurchaseType
    {
        Card,
        CardPacks,
        GoldBox,
        GoldBag,
        GoldPot,
        GoldKit,
        GoldStadium,
        GoldPlanet,
        InventorySlots,

        RemoveAds,
        SilverKit,
        SilverPot,
        SilverBox,
        SilverUniverse,

        SpecialOffer
    }
    public int[] qty
    {
        get
        {
            return Singleton<CMasterTables>.Instance.EconomyValuesInstance.InAppGold;
        }
    }
    public int[] qtysilver
    {
        get
        {
            return Singleton<CMasterTables>.Instance.EconomyValuesInstance.InAppSilver;
        }
    }

    public EPurchaseType PurchaseType
    {
        get
        {
            return m_PurchaseType;
        }
        set
        {
            m_PurchaseType = value;
        }
    }

    public override void Instantiations()
    {
        base.Instantiations();
        price = new int[,] { { 0, Singleton<CMasterTables>.Instance.EconomyValuesInstance.CardPackCost[0] }, { 0, Singleton<CMasterTables>.Instance.EconomyValuesInstance.CardPackCost[1] }, { 0, Singleton<CMasterTables>.Instance.EconomyValuesInstance.CardPackCost[2] }, { 0, Singleton<CMasterTables>.Instance.EconomyValuesInstance.CardPackCost[3] }, { 2, 600 } };
        LoadCountryListButtons();
    }

    protected override void OnStop()
    {
        base.OnStop();
    }

    protected override void OnStart()
    {
        base.OnStart();

        isFromError = false;
        if (CGameSettings.ComingFromResultPage)
        {
            BgMask.SetActive(true);
        }
        else
        {
            BgMask.SetActive(false);
        }
        Debug.Log("CGameSettings.ComingFromResultPage" + CGameSettings.ComingFromResultPage);
        if (Singleton<NetworkManager>.Instance.IsOnline)
        {

            m_StoreUIValue = GameFSM.m_StoreUIValue;
            if (m_StoreUIValue == null)
            {
                m_StoreUIValue = new CStoreUIValues();
                CGameFSM.Instance.m_StoreUIValue = new CStoreUIValues();
                m_StoreUIValue.m_TabList = CGameFSM.Instance.m_StoreUIValue.ReadFromFile("");
            }
        }
        else
        {

            m_StoreUIValue = new CStoreUIValues();
            CGameFSM.Instance.m_StoreUIValue = new CStoreUIValues();
            m_StoreUIValue.m_TabList = CGameFSM.Instance.m_StoreUIValue.ReadFromFile("");
        }
        price = new int[,] { { 0, Singleton<CMasterTables>.Instance.EconomyValuesInstance.CardPackCost[0] }, { 0, Singleton<CMasterTables>.Instance.EconomyValuesInstance.CardPackCost[1] }, { 0, Singleton<CMasterTables>.Instance.EconomyValuesInstance.CardPackCost[2] }, { 0, Singleton<CMasterTables>.Instance.EconomyValuesInstance.CardPackCost[3] }, { 2, 600 } };

        //---for sales---
        if (Singleton<NetworkManager>.Instance.IsOnline)
        {
            if (SalePopup.Instance.IsSalesOn())
            {
                SaleForModes();
            }
            else
            {
                RemoveAdsBadgh.SetActive(false);
            }
        }


        m_ListOfProductStringsGold = new List<string>();
        m_ListOfProductStringsSilver = new List<string>();
        m_ListOfProductStringsGold.Clear();

        m_ListOfProductStringsGold.Add("10010_1"); //bag of gold
        m_ListOfProductStringsGold.Add("10020_1"); //kit of gold
        m_ListOfProductStringsGold.Add("10060_1"); // pot of gold
        m_ListOfProductStringsGold.Add("10030_1"); // box of gold
        m_ListOfProductStringsGold.Add("10050_1"); //universe of gold


        m_ListOfProductStringsSilver.Clear();
        m_ListOfProductStringsSilver.Add("20020_1"); //kit of silver
        m_ListOfProductStringsSilver.Add("20060_1"); // pot of silver
        m_ListOfProductStringsSilver.Add("20030_1"); // box of silver
        m_ListOfProductStringsSilver.Add("20050_1");//universe of silver
        m_productList_IAP = Singleton<CInAppManager>.Instance.ProductList_IAP;
        Instance = this;

        if (CDebugSettings.Instance.RunningForPCBuild)
        {
            NGUITools.SetActive(m_GoldButton, false);
            m_NoOfCardPacks = 4;
        }

        InitialiseTabs();
        InstantiateCardPack();
        StartCoroutine(UpdateCardPackDetails());
        InstantiateGoldButtons();
        InstantiateSilverButtons();
        UpdateGoldButtonDetails();
        UpdateSilverButtonDetails();
        DMOTimePosting();
        selectedTierLbl.text = "ALL TIER";
        selectedCountryLbl.text = "ALL COUNTRY";
        if (CGameSettings.ComingFromResultPage)
        {
            m_BackButtonLabel.text = "BACK";
        }
        else
        {
            m_BackButtonLabel.text = "HOME";
        }
        ShowErrorPopup(false);
        ShowBuyConfirmationPopUp(false);
        containerScript = m_CardPackContainer.gameObject.GetComponent<CCardPackContainerScript>();
        if (m_TopBarScriptScript != null)
        {
            m_TopBarScriptScript.UpdateTopBar();
        }
        m_tierComboValue = -1;
        m_countryComboValue = -1;
        NGUITools.SetActive(m_BackButtonContainer, true);
        if (m_PurchaseCardPackConfirmationNoThanksButton.GetComponent<BoxCollider>() != null)
        {
            m_PurchaseCardPackConfirmationNoThanksButton.GetComponent<BoxCollider>().enabled = true;
        }
        if (m_PurchaseCardPackConfirmationNoThanksButton_BG.GetComponent<UISprite>() != null)
        {
            m_PurchaseCardPackConfirmationNoThanksButton_BG.GetComponent<UISprite>().color = new Color(1f, 1f, 1f, 1f);
        }
        if (m_PurchaseCardPackConfirmationNoThanksButton_Label.GetComponent<UILabel>() != null)
        {
            m_PurchaseCardPackConfirmationNoThanksButton_Label.GetComponent<UILabel>().color = new Color(1f, 1f, 1f, 1f);
        }
        NGUITools.SetActive(m_BuyConfirmation_PopUp, false);
        ActivateOfferTag();
        if (PlayerPrefs.GetInt("remove_ads") == 1)
        {
            RemoveAdsButton.SetActive(false);
        }
        else
        {
            RemoveAdsButton.SetActive(true);
        }
        if (Singleton<NetworkManager>.Instance.IsOnline)
        {
            IAPProduct tempProduct = null;
            if (Singleton<CInAppManager>.Instance.ProductList_IAP != null)
            {
                tempProduct = Singleton<CInAppManager>.Instance.ProductList_IAP.Find(item => item.productId == "30100_1");
            }
            if (tempProduct != null)
            {
                RemoveAdsLabel.text = tempProduct.price;
            }
        }
    }

    public override void Initialize()
    {
        base.Initialize();
        m_PageId = CUIPage.EUIPageId.STORE_PAGE;
    }

    private void InitialiseTabs()
    {
        if (Singleton<NetworkManager>.Instance.IsOnline)
        {
            if (GameFSM != null && GameFSM.m_PromoValue != null && GameFSM.m_PromoValue.m_imageURLs.Count != 0 && GameFSM.FTUEManager.GetStatus() == CFTUEManager.eFTUEStatus.Complete)
            {
                if (!(MBSingleton<CGameTimer>.Instance.IsTimePassed(GameFSM.m_PromoValue.m_endTime)))
                {
                    isFeatureTabAvailble = GameFSM.m_PromoValue.m_featuredItem;
                    Singleton<IXVANIAEventPost>.Instance.PostNavigationAction("store_featured_tab_button", "store_main", "store_featured", "store_featured");
                }
                else
                {
                    isFeatureTabAvailble = false;
                }
            }
            else
            {
                isFeatureTabAvailble = false;
            }

        }
        else
        {
            isFeatureTabAvailble = false;
        }
        isFeatureTabAvailble = true;
        m_TabValueList = m_StoreUIValue.m_TabList.OrderBy(x => x.m_TabOrderNo).ToList();
        int iNoOfchild = m_TabValueList.Count;
        bool firstTabInserted = false;
        for (int j = 0; j < m_TabValueList.Count; j++)
        {
            if (m_TabValueList[j].m_Contents.Count > 0)
            {
                m_TabValueList[j].m_Contents = m_TabValueList[j].m_Contents.OrderBy(x => x.m_ItemOrderNo).ToList();
            }
            if (m_TabValueList[j].m_Type == CTabValues.TabType.HotDeals && j != 0 && !firstTabInserted)
            {
                CTabValues tempVal = m_TabValueList[j];
                m_TabValueList.RemoveAt(j);
                m_TabValueList.Insert(0, tempVal);
                Debug.Log("Unity store : tab insert  [j :" + j + "] " + m_TabValueList[j].m_Name);
                firstTabInserted = true;
            }
            if (j > iNoOfchild)
            {
                Debug.Log("Somthing went really wrong in Store ");
                break;
            }
        }
        for (int k = 0; k < m_TabValueList.Count; k++)
        {
            if (m_TabValueList[k].m_Type == CTabValues.TabType.HotDeals)
            {
                m_TabValueList.RemoveAt(k);
            }
        }
        if (isFeatureTabAvailble)
        {
            if (m_SelectedTabId == EStoreTabId.CardPack && GameFSM.FTUEManager.GetStatus() != CFTUEManager.eFTUEStatus.Complete)
            {
                m_SelectedTabId = EStoreTabId.CardPack;
            }
            else
            {
                m_SelectedTabId = EStoreTabId.HotDeals;
            }
        }
        else
        {
            m_SelectedTabId = EStoreTabId.HotDeals;
        }

        for (int j = 0; j < m_Tabs.Count; j++)
        {
            if (j < m_TabValueList.Count)
            {
                continue;
            }
            NGUITools.SetActiveSelf(m_Tabs[j], false);
        }
        if (m_SelectedTabId == EStoreTabId.CardPack && GameFSM.FTUEManager.GetStatus()!=CFTUEManager.eFTUEStatus.Complete)
        {
            m_TabNo = 1;
        }
        else
        {
            m_TabNo = 0;
        }
        SwitchCurrentTab();
    }
    public void OnTabClicked()
    {
        m_LastTabId = m_SelectedTabId;
        int aId = int.Parse(UIButton.current.ToString().Substring(3, 1));
        m_TabNo = aId - 1;
        CGameSoundManager.GetSoundManagerInstance().PlaySound(SoundType.old_button_over_effect, 1f, 1f);
        CTabValues.TabType type = m_TabValueList[m_TabNo].m_Type;

        DebugUtils.Log(type + " m_TabNo ==> " + m_TabValueList[m_TabNo].m_Type, 0, DebugCategory.ALL);
        switch (type)
        {
            case CTabValues.TabType.HotDeals:
                m_SelectedTabId = EStoreTabId.HotDeals;
                break;
            case CTabValues.TabType.Silver:
                m_SelectedTabId = EStoreTabId.Silver;
                StartCoroutine(ResetSilverGrid());
                DebugUtils.Log("Going....");
                break;
            case CTabValues.TabType.CardPack:
                m_SelectedTabId = EStoreTabId.CardPack;
                StartCoroutine(UpdateCardPackDetails());
                break;
            case CTabValues.TabType.Card:
                m_SelectedTabId = EStoreTabId.Cards;
                break;
            case CTabValues.TabType.Inventory:
                m_SelectedTabId = EStoreTabId.Inventory;
                break;
            case CTabValues.TabType.Gold:
                m_SelectedTabId = EStoreTabId.Gold;
                break;
            case CTabValues.TabType.RemoveAds:
                m_SelectedTabId = EStoreTabId.RemoveAds;
                break;
            default:
                m_SelectedTabId = EStoreTabId.CardPack;
                break;
        }
        SwitchCurrentTab();
        Singleton<IXVANIAEventPost>.Instance.PostNavigationAction("Store" + m_SelectedTabId.ToString() + "Button", m_LastTabId.ToString().ToUpper(), m_SelectedTabId.ToString().ToUpper(), "STORE_STATE");
    }

    float m_StartTime;


    void DMOTimePosting()
    {
        m_StartTime = 0;
        m_StartTime = Time.time;
    }


    public void SwitchCurrentTab()
    {
        for (int i = 0; i < m_TabOnButtons.Count; i++)
        {
            if (i == m_TabNo)
            {
                NGUITools.SetActive(m_TabOnButtons[i], true);
                m_TabLabels[i].color = Color.white;
            }
            else
            {
                NGUITools.SetActive(m_TabOnButtons[i], false);
                m_TabLabels[i].color = Color.white;
            }
        }

        string currentTab = m_SelectedTabId.ToString();
        switch (m_SelectedTabId)
        {
            case EStoreTabId.HotDeals:
                SwitchSilver(false);
                SwitchCardPack(false);
                SwitchHotDeal(true);
                SwitchCard(false);
                SwitchInventory(false);
                SwitchGold(false);
                SwitchRemoveAds(false);
                break;
            case EStoreTabId.Silver:
                SwitchCardPack(false);
                SwitchHotDeal(false);
                SwitchCard(false);
                SwitchInventory(false);
                SwitchGold(false);
                SwitchRemoveAds(false);
                SwitchSilver(true);
                UpdateSilverButtonDetails();
                break;
            case EStoreTabId.CardPack:
                SwitchSilver(false);
                SwitchHotDeal(false);
                SwitchCardPack(true);
                SwitchCard(false);
                SwitchInventory(false);
                SwitchGold(false);
                SwitchRemoveAds(false);
                if (containerScript != null)
                {
                    containerScript.ShowCardPackContainer(1);
                }
                break;
            case EStoreTabId.Cards:
                if (isTierEnable)
                {
                    ToggleTierCombo();
                }
                SwitchSilver(false);
                SwitchHotDeal(false);
                SwitchCardPack(false);
                SwitchCard(true);
                SwitchInventory(false);
                SwitchGold(false);
                SwitchRemoveAds(false);
                m_tierComboValue = -1;
                selectedTierLbl.text = "ALL TIER";
                isCountryEnable = true;
                OnCountrySelected(0);
                List<CPlayerData> l_playerDataList = Singleton<CMasterTables>.Instance.GetPlayerDataList(CUserInventory.CardFilter.OnlyInternationalPlayer);
                ClearAndLoadSubTeamDetails(l_playerDataList);

                break;
            case EStoreTabId.Inventory:
                SwitchSilver(false);
                SwitchHotDeal(false);
                SwitchCardPack(false);
                SwitchCard(false);
                SwitchInventory(true);
                SwitchGold(false);
                SwitchRemoveAds(false);
                m_InventorySlot_Price_Label.text = "" + CalculateInventorySlotPrice();
                break;
            case EStoreTabId.Gold:
                SwitchSilver(false);
                SwitchHotDeal(false);
                SwitchCardPack(false);
                SwitchCard(false);
                SwitchInventory(false);
                SwitchRemoveAds(false);
                SwitchGold(true);
                UpdateGoldButtonDetails();
                break;
            case EStoreTabId.RemoveAds:
                SwitchSilver(false);
                SwitchHotDeal(false);
                SwitchCardPack(false);
                SwitchCard(false);
                SwitchInventory(false);
                SwitchGold(false);
                SwitchRemoveAds(true);
                break;
        }
    }
    void SwitchHotDeal(bool flag)
    {
        NGUITools.SetActive(m_HotdealContent, flag);
    }
    void SwitchSilverl(bool flag)
    {
        NGUITools.SetActive(m_SilverContent, flag);
    }
    void SwitchCardPack(bool flag)
    {
        NGUITools.SetActive(cardPackContent, flag);
        DebugUtils.Log("CARDPACK========= " + flag, 3, DebugCategory.ALL);
    }
    void SwitchCard(bool flag)
    {
        NGUITools.SetActive(cardContent, flag);
    }
    void SwitchInventory(bool flag)
    {
        NGUITools.SetActive(inventoryContent, flag);
    }
    void SwitchGold(bool flag)
    {
        NGUITools.SetActive(goldContent, flag);
    }
    void SwitchSilver(bool flag)
    {
        NGUITools.SetActive(silverContent, flag);
    }
    void SwitchRemoveAds(bool flag)
    {
        NGUITools.SetActive(RemoveAdsContent, flag);
    }
    public void SetupInitialPageSetup(EStoreTabId aTab)
    {
        if (!isFeatureTabAvailble && aTab == EStoreTabId.HotDeals)
        {
            return;
        }

        if ((isFeatureTabAvailble) && (aTab == EStoreTabId.CardPack) && !isFromError && GameFSM.FTUEManager.GetStatus() != CFTUEManager.eFTUEStatus.Complete)
        {
            m_SelectedTabId = EStoreTabId.CardPack;
        }
        else
        {
            m_SelectedTabId = aTab;
        }
        switch (m_SelectedTabId)
        {
            case EStoreTabId.Silver:
                m_TabNo = 5;
                break;
            case EStoreTabId.CardPack:
                m_TabNo = 1;
                break;
            case EStoreTabId.Cards:
                m_TabNo = 2;
                break;
            case EStoreTabId.Inventory:
                m_TabNo = 3;
                break;
            case EStoreTabId.Gold:
                m_TabNo = 4;
                break;
            case EStoreTabId.HotDeals:
                m_TabNo = 0;
                break;
        }
        SwitchCurrentTab();
        if (GameFSM.FTUEManager.TestConditions(CFTUEManager.eFTUEStatus.ResultPageDetails, CFTUEManager.eFTUEState.ResultStoreButtonHighlight, CFTUEManager.eFTUEStateStatus.Complete))
        {
            StartCoroutine(FTUEEventRaiseForShowInNextFrame());
        }
    }

    public void OpenCardAnimationDone()
    {
        if (containerScript != null)
        {
            if (containerScript.IsAllCardOpened())
            {
                m_OpenCardPackButtonLabel.text = "CONTINUE";
            }
        }
    }

    public void StoreBackButtonClicked()
    {
        if (GameFSM.FTUEManager.TestConditions(CFTUEManager.eFTUEStatus.ResultPageDetails, CFTUEManager.eFTUEState.StoreCardPackBack, CFTUEManager.eFTUEStateStatus.Executing))
        {
            GameFSM.FTUEManager.EventRaiseForRemoval();
        }
        GameFSM.StoreOnBackButtonClickedCallback();
    }

    public void GoldBuyButtonClicked(int a_id)
    {
        if (!Singleton<NetworkManager>.Instance.IsOnline)
        {
            GameFSM.NetworkErrorPopup("You are not connected to internet kindly check your internet connection");
            return;
        }
        if (m_productList_IAP == null)
        {
            ShowProductListNullPopUp();
            return;
        }

        DebugUtils.Log("=======>Buying Gold with ID " + a_id);
        selectedGoldButtonId = a_id;
        switch (a_id)
        {
            case 0:
                PurchaseType = EPurchaseType.GoldBag;
                break;
            case 1:
                PurchaseType = EPurchaseType.GoldKit;
                break;
            case 2:
                PurchaseType = EPurchaseType.GoldPot;
                break;
            case 3:
                PurchaseType = EPurchaseType.GoldBox;
                break;
            case 4:
                PurchaseType = EPurchaseType.GoldPlanet;
                break;
            default:
                break;
        }
        ShowBuyConfirmationPopUp(true);
    }

    private IEnumerator UpdateCardPackDetails()
    {
        if (m_ListCardpacks.Count != 0)
        {
            string tempCurrencyValue = string.Empty;
            string tempCurrencyValueSecond = string.Empty;
            if (m_productList_IAP != null)
            {
                IAPProduct firstIAPProduct = null;
                IAPProduct secondIAPProduct = null;
                for (int i = 0; i < m_productList_IAP.Count; i++)
                {

                    if (m_productList_IAP[i] != null && m_productList_IAP[i].productId == "10100_1")
                    {
                        firstIAPProduct = m_productList_IAP[i];
                    }

                    secondIAPProduct = m_productList_IAP.FirstOrDefault(item => item.productId == "dum120");

                    if (firstIAPProduct != null && secondIAPProduct != null)
                    {
                        tempCurrencyValue = firstIAPProduct.price;
                        tempCurrencyValueSecond = secondIAPProduct.price;
                        break;
                    }
                }
            }
            else
            {
                DebugUtils.Log("InApp product list is NULL");
                for (int i = 0; i < m_NoOfCardPacks; i++)
                {
                    DebugUtils.Log("i = " + i, 7);
                    if (price[i, 0] == 2)
                    {
                        tempCurrencyValue = string.Empty;
                    }
                }
            }

            for (int i = 0; i < m_ListCardpacks.Count; i++)
            {
                CStoreCardPackPurchase temp = m_ListCardpacks[i].transform.GetComponent<CStoreCardPackPurchase>();
                if (temp != null)
                {
                    if (price[i, 0] == 0)
                    {

                        temp.SetParameters("" + tempCurrencyValueSecond, "" + price[i, 1], true, i, Singleton<CMasterTables>.Instance.EconomyValuesInstance.CardPackUnlockLevel[i], CExperiencePointsSystem.p_ExperiencePointsInstance.GetUserCurrentLevel(), false, m_CardPackTabValues.m_Contents[i]);
                    }
                    else
                    {
                        temp.SetParameters("" + tempCurrencyValueSecond, "" + tempCurrencyValue, false, i, Singleton<CMasterTables>.Instance.EconomyValuesInstance.CardPackUnlockLevel[i], CExperiencePointsSystem.p_ExperiencePointsInstance.GetUserCurrentLevel(), false, m_CardPackTabValues.m_Contents[i]);
                    }
                }
                if (i == 0)
                {
                    temp.gameObject.name = "Cardpack1PurchaseButton";
                }
                m_CardPackGrid.Reposition();
            }
            if (m_CardPackGrid.transform.GetChild(m_ListCardpacks.Count - 1).gameObject == m_ListCardpacks[0] && GameFSM.FTUEManager.GetStatus() == CFTUEManager.eFTUEStatus.Complete)
            {
                m_ListCardpacks.Clear();
                for (int i = 0; i < m_NoOfCardPacks; i++)
                {
                    m_ListCardpacks.Add(m_CardPackGrid.transform.GetChild(i).gameObject);
                    CStoreCardPackPurchase temp = m_ListCardpacks[i].transform.GetComponent<CStoreCardPackPurchase>();
                    if (temp != null)
                    {
                        if (price[i, 0] == 0)
                        {

                            temp.SetParameters("" + tempCurrencyValueSecond, "" + price[i, 1], true, i, Singleton<CMasterTables>.Instance.EconomyValuesInstance.CardPackUnlockLevel[i], CExperiencePointsSystem.p_ExperiencePointsInstance.GetUserCurrentLevel(), false, m_CardPackTabValues.m_Contents[i]);
                        }
                        else
                        {
                            temp.SetParameters("" + tempCurrencyValueSecond, "" + tempCurrencyValue, false, i, Singleton<CMasterTables>.Instance.EconomyValuesInstance.CardPackUnlockLevel[i], CExperiencePointsSystem.p_ExperiencePointsInstance.GetUserCurrentLevel(), false, m_CardPackTabValues.m_Contents[i]);
                        }
                    }
                    m_CardPackGrid.Reposition();
                }
            }
        }
        yield return null;
        m_CardPackGrid.Reposition();
    }

    public void InstantiateCardPack()
    {
        if (m_ListCardpacks != null && m_ListCardpacks.Count > 0)
        {
            return;
        }

        if (CDebugSettings.Instance.RunningForPCBuild)
        {
            NGUITools.SetActive(m_GoldButton, false);
            m_NoOfCardPacks = 4;
        }
        else
        {
            m_CardPackTabValues = m_TabValueList.Find(x => x.m_Type == CTabValues.TabType.CardPack);
            if (m_CardPackTabValues != null)
            {
                m_NoOfCardPacks = m_CardPackTabValues.m_Contents.Count;
                if (m_NoOfCardPacks == 0)
                {
                    DebugUtils.Log("The cardpack list is null....!!!");
                    return;
                }
            }
        }
        m_ListCardpacks = new List<GameObject>();
        SwitchCardPack(true);
        for (int i = 0; i < m_NoOfCardPacks; i++)
        {
            GameObject go = NGUITools.AddChild(m_CardPackGrid.gameObject, m_CardPackObject);
            go.transform.localScale = new Vector3(0.8f, 0.8f, 1);

        }
        m_CardPackGrid.Reposition();
        if (m_ListCardpacks == null)
        {
            DebugUtils.Warning("m_ListCardpacks is null in CStorePage_new.cs");
            return;
        }
        if (m_CardPackGrid == null)
        {
            DebugUtils.Warning("m_ListCardpacks is null in CStorePage_new.cs");
            return;
        }
        for (int i = 0; i < m_NoOfCardPacks; i++)
        {
            if (m_CardPackGrid.GetChild(i) == null)
            {
                DebugUtils.Warning("m_CardPackGrid.GetChild(" + i + ") is null in CStorePage_new.cs");
                continue;
            }
            DebugUtils.Log("CSTOREPAge== CardPackList OBJ " + m_CardPackGrid.GetChild(i).gameObject);
            m_ListCardpacks.Add(m_CardPackGrid.GetChild(i).gameObject);
        }
    }

    public void UpdateGoldButtonDetails()
    {
        if (m_productList_IAP != null)
        {
            for (int i = 0; (i < m_NoOfGolds) && i < m_productList_IAP.Count; i++)
            {
                IAPProduct tempProduct = null;
                IAPProduct tempProductSecond = null;
                if (i == 0)
                {
                    tempProduct = m_productList_IAP.FirstOrDefault(item => item.productId == "10010_1");
                    tempProductSecond = m_productList_IAP.FirstOrDefault(item => item.productId == "dum115");
                }
                else if (i == 1)
                {
                    tempProduct = m_productList_IAP.FirstOrDefault(item => item.productId == "10020_1");
                    tempProductSecond = m_productList_IAP.FirstOrDefault(item => item.productId == "dum116");

                }
                else if (i == 2)
                {
                    tempProduct = m_productList_IAP.FirstOrDefault(item => item.productId == "10060_1");
                    tempProductSecond = m_productList_IAP.FirstOrDefault(item => item.productId == "dum117");
                }
                else if (i == 3)
                {
                    tempProduct = m_productList_IAP.FirstOrDefault(item => item.productId == "10030_1");
                    tempProductSecond = m_productList_IAP.FirstOrDefault(item => item.productId == "dum118");
                }
                else if (i == 4)
                {
                    tempProduct = m_productList_IAP.FirstOrDefault(item => item.productId == "10050_1");
                    tempProductSecond = m_productList_IAP.FirstOrDefault(item => item.productId == "dum119");
                }


                if (tempProduct != null)
                {
                    DebugUtils.Log("product Details ::: Product productId ::: " + tempProduct.productId + " :::: Product Price ::: " + tempProduct.price);
                    CGoldButtonsContents temp = m_ListGoldButtonObject[i].GetComponent<CGoldButtonsContents>();
                    if (temp != null)
                    {
                        string tempCurrencyValue = (tempProduct.price);
                        string tempCurrencyValueSecond = string.Empty;
                        if (tempProductSecond != null)
                        {
                            tempCurrencyValueSecond = (tempProductSecond.price);
                        }
                        temp.SetParameters(i, qty[i], tempCurrencyValueSecond, tempCurrencyValue, m_ListOfProductStringsGold[i], m_GoldTabValues.m_Contents[i], false);
                        EventDelegate goldClicked = new EventDelegate(this, "GoldBuyButtonClicked");
                        goldClicked.parameters[0] = new EventDelegate.Parameter(temp, "m_id");
                        temp.AddEventDelegate(goldClicked);


                    }
                }
            }
        }
        else
        {
            for (int i = 0; i < m_NoOfGolds; i++)
            {
                CGoldButtonsContents temp = m_ListGoldButtonObject[i].GetComponent<CGoldButtonsContents>();
                if (temp != null)
                {
                    temp.SetParameters(i, qty[i], string.Empty, string.Empty, m_ListOfProductStringsGold[i], m_GoldTabValues.m_Contents[i], false);
                    temp.m_id = i;
                    EventDelegate goldClicked = new EventDelegate(this, "GoldBuyButtonClicked");
                    goldClicked.parameters[0] = new EventDelegate.Parameter(temp, "m_id");
                    temp.AddEventDelegate(goldClicked);

                }
            }
            DebugUtils.Log("InApp product list is NULL");

        }
        StartCoroutine(ResetGoldGrid());
    }

    private void InstantiateGoldButtons()
    {
        if (m_ListGoldButtonObject != null && m_ListGoldButtonObject.Count > 0)
        {
            return;
        }

        m_ListGoldButtonObject = new List<GameObject>();

        m_GoldTabValues = m_TabValueList.Find(x => x.m_Type == CTabValues.TabType.Gold);
        m_NoOfGolds = m_GoldTabValues.m_Contents.Count;

        if (m_productList_IAP != null)
        {

            for (int i = 0; (i < m_NoOfGolds) && i < m_productList_IAP.Count; i++)
            {
                GameObject go = NGUITools.AddChild(m_GoldGrid.gameObject, m_GoldButtonObject);
                m_ListGoldButtonObject.Add(go);
            }
        }
        else
        {

            for (int i = 0; i < m_NoOfGolds; i++)
            {
                GameObject go = NGUITools.AddChild(m_GoldGrid.gameObject, m_GoldButtonObject);

                m_ListGoldButtonObject.Add(go);
            }
        }
        StartCoroutine(ResetGoldGrid());
    }

    public void UpdateSilverButtonDetails()
    {
        for (int a = 0; a < m_NoOfSilver; a++)
        {
            CSilverButtonsContents temp1 = m_ListSilverButtonObject[a].GetComponent<CSilverButtonsContents>();
            if (temp1 != null)
            {
                temp1.SetParameters(a, qtysilver[a], string.Empty, "" + qtysilver[a], m_ListOfProductStringsSilver[a], m_SilverTabValues.m_Contents[a], false);

                EventDelegate silverClicked = new EventDelegate(this, "SilverBuyButtonClicked");
                silverClicked.parameters[0] = new EventDelegate.Parameter(temp1, "m_id");
                temp1.AddEventDelegate(silverClicked);
                temp1.m_id = a;
            }
        }
        if (m_productList_IAP != null)
        {

            for (int i = 0; (i < m_NoOfSilver) && i < m_productList_IAP.Count; i++)
            {
                IAPProduct tempProduct = null;
                IAPProduct tempProductSecond = null;
                if (i == 0)
                {
                    tempProduct = m_productList_IAP.FirstOrDefault(item => item.productId == "20020_1");
                    tempProductSecond = m_productList_IAP.FirstOrDefault(item => item.productId == "dum111");
                }
                else if (i == 1)
                {
                    tempProduct = m_productList_IAP.FirstOrDefault(item => item.productId == "20060_1");
                    tempProductSecond = m_productList_IAP.FirstOrDefault(item => item.productId == "dum112");
                }
                else if (i == 2)
                {
                    tempProduct = m_productList_IAP.FirstOrDefault(item => item.productId == "20030_1");
                    tempProductSecond = m_productList_IAP.FirstOrDefault(item => item.productId == "dum113");
                }
                else if (i == 3)
                {
                    tempProduct = m_productList_IAP.FirstOrDefault(item => item.productId == "20050_1");
                    tempProductSecond = m_productList_IAP.FirstOrDefault(item => item.productId == "dum114");
                }

                if (tempProduct != null && m_ListSilverButtonObject!=null && m_ListSilverButtonObject.Count> i)
                {
                    DebugUtils.Log("InApp Unity : [" + i + "] UpdateSilverButtonDetails -- product Details ::: Product productId ::: " + tempProduct.productId + " :::: Product Price ::: " + tempProduct.price);

                    CSilverButtonsContents temp = m_ListSilverButtonObject[i].GetComponent<CSilverButtonsContents>();
                    if (temp != null)
                    {
                        string tempCurrencyValue = (tempProduct.price);
                        string tempCurrencyValueSecond = string.Empty;
                        if (tempProductSecond != null)
                        {
                            tempCurrencyValueSecond = (tempProductSecond.price);
                        }
                        temp.SetParameters(i, qtysilver[i], tempCurrencyValueSecond, tempCurrencyValue, m_ListOfProductStringsSilver[i], m_SilverTabValues.m_Contents[i], false);


                        EventDelegate silverClicked = new EventDelegate(this, "SilverBuyButtonClicked");
                        silverClicked.parameters[0] = new EventDelegate.Parameter(temp, "m_id");
                        temp.AddEventDelegate(silverClicked);
                    }
                }
                else
                {
                    DebugUtils.Log("InApp Unity : [" + i + "]UpdateSilverButtonDetails null");
                }

            }
        }
        else
        {

            for (int i = 0; i < m_NoOfSilver; i++)
            {
                CSilverButtonsContents temp = m_ListSilverButtonObject[i].GetComponent<CSilverButtonsContents>();
                if (temp != null)
                {
                    temp.SetParameters(i, qtysilver[i], string.Empty, string.Empty, m_ListOfProductStringsSilver[i], m_SilverTabValues.m_Contents[i], false);
                    temp.m_id = i;
                    EventDelegate silverClicked = new EventDelegate(this, "SilverBuyButtonClicked");
                    silverClicked.parameters[0] = new EventDelegate.Parameter(temp, "m_id");
                    temp.AddEventDelegate(silverClicked);
                }
            }
        }
        StartCoroutine(ResetSilverGrid());
    }

    private void InstantiateSilverButtons()
    {
        if (m_ListSilverButtonObject != null && m_ListSilverButtonObject.Count > 0)
        {
            return;
        }

        m_ListSilverButtonObject = new List<GameObject>();

        m_SilverTabValues = m_TabValueList.Find(x => x.m_Type == CTabValues.TabType.Silver);
        m_NoOfSilver = m_SilverTabValues.m_Contents.Count;

        if (m_productList_IAP != null)
        {

            for (int i = 0; (i < m_NoOfSilver) && i < m_productList_IAP.Count; i++)
            {
                GameObject go = NGUITools.AddChild(m_SilverGrid.gameObject, m_SilverButtonObject);
                m_ListSilverButtonObject.Add(go);
            }
        }
        else
        {

            for (int i = 0; i < m_NoOfSilver; i++)
            {

                GameObject go = NGUITools.AddChild(m_SilverGrid.gameObject, m_SilverButtonObject);

                m_ListSilverButtonObject.Add(go);
            }
        }
        StartCoroutine(ResetSilverGrid());

    }

    IEnumerator ResetSilverGrid()
    {
        yield return new WaitForEndOfFrame();
        m_SilverGrid.Reposition();
        DebugUtils.Log("==============On GOLD reset 111===========", 8);
    }

    public void SilverBuyButtonClicked(int a_id)
    {
        if (!Singleton<NetworkManager>.Instance.IsOnline)
        {
            GameFSM.NetworkErrorPopup("You are not connected to internet kindly check your internet connection");
            return;
        }
        CGameSoundManager.GetSoundManagerInstance().PlaySound(SoundType.old_button_over_effect, 1f, 1f);
        Debug.Log("----SilverBuyButtonClicked-------");


        if (m_productList_IAP == null)
        {
            ShowProductListNullPopUp();
            return;
        }
        DebugUtils.Log("=======>Buying Gold with ID " + a_id);
        selectedSilverButtonId = a_id;
        switch (a_id)
        {
            case 0:
                PurchaseType = EPurchaseType.SilverKit;
                break;
            case 1:
                PurchaseType = EPurchaseType.SilverPot;
                break;
            case 2:
                PurchaseType = EPurchaseType.SilverBox;
                break;
            case 3:
                PurchaseType = EPurchaseType.SilverUniverse;
                break;
            default:
                break;
        }
        ShowBuyConfirmationPopUp(true);
    }

    IEnumerator ResetGoldGrid()
    {
        yield return new WaitForEndOfFrame();
        m_GoldGrid.Reposition();
        DebugUtils.Log("==============On GOLD reset 111===========", 8);
    }

    //When Card Pack Button From store Tab is clicked
    public void CardPackButtonClicked(int a_Id, string a_price = "")
    {
        PurchaseType = EPurchaseType.CardPacks;
        m_currentCardPackSelectedId = a_Id;
        m_currentCardPackSelectedPrice = price[a_Id, 1];
        if (!string.IsNullOrEmpty(a_price))
        {
            if (SalePopup.Instance.IsSalesOn())
            {
                m_currentCardPackSelectedPrice = int.Parse(a_price);
            }
        }
        if (price[a_Id, 0] == 0 || price[a_Id, 0] == 1)
        {
            if (Singleton<CUserInventory>.Instance.UserProfile.Dust >= m_currentCardPackSelectedPrice)
            {
                ShowBuyConfirmationPopUp(true);
                m_BuyConfirmation_PopUp.GetComponent<CBuyConfirmationScript>().SetBuyButtonData("" + m_currentCardPackSelectedPrice, CGameConstants.CurrenySprite.Goldbar);
                if (GameFSM.FTUEManager.TestConditions(CFTUEManager.eFTUEStatus.ResultPageDetails, CFTUEManager.eFTUEState.StoreCardPackBuy, CFTUEManager.eFTUEStateStatus.Executing))
                {
                    DebugUtils.Log("========> EventRaiseForRemoval <=========", 1);
                    GameFSM.FTUEManager.EventRaiseForRemoval();
                    CObjectBehaviourSingleton<CUIManager>.Instance.AddPage(EUIPageId.FTUE_BUY_AMATURE_PACK);
                }
            }
            else
            {
                ShowErrorPopupForInsufficientSilver();
            }

        }
        else
        {
            if (Singleton<NetworkManager>.Instance.IsOnline)
            {
                if (m_productList_IAP == null)
                {
                    ShowProductListNullPopUp();
                    return;
                }
                DebugUtils.Log("IN APP PURCHASE EPIC PACK");
                ShowBuyConfirmationPopUp(true);

                IAPProduct tempProduct = m_productList_IAP.FirstOrDefault(item => item.productId == "10100_1");
                string tempCurrencyValue = tempProduct.price;
                m_BuyConfirmation_PopUp.GetComponent<CBuyConfirmationScript>().SetBuyButtonData(tempCurrencyValue, CGameConstants.CurrenySprite.Goldbar);
                m_PurchaseType = EPurchaseType.CardPacks;
            }
            else
            {
                GameFSM.NetworkErrorPopup("You are not connected to internet kindly check your internet connection");
                return;
            }

        }
    }

    public void CardButtonClickedToBuy()
    {
        PurchaseType = EPurchaseType.Card;
        int tempPrice = CCardCDMHandler.selectedCard.getCardData().getPlayerData().CurrentBuyPrice;
        CGameConstants.CurrenySprite tempCurrency = (CGameConstants.CurrenySprite)CCardCDMHandler.selectedCard.getCardData().getPlayerData().m_BuyCurrencyType;
        switch (tempCurrency)
        {
            case CGameConstants.CurrenySprite.Coins:
                if (Singleton<CUserInventory>.Instance.UserProfile.Dust < tempPrice)
                {
                    ShowErrorPopupForInsufficientSilver();
                    return;
                }
                break;
            case CGameConstants.CurrenySprite.Goldbar:
                if (Singleton<CUserInventory>.Instance.UserProfile.Gold < tempPrice)
                {
                    ShowErrorPopupForInsufficientGold();
                    return;
                }
                break;
        }

        ShowBuyConfirmationPopUp(true);
        ShowStoreScroller(false);
    }
    private void ShowNetworkLostPopup(CUIPage aPage)
    {
        CGenericPopupPage lPage = aPage as CGenericPopupPage;
        lPage.ShowPopUp("You are not connected to Internet. Kindly Check your internet Connection", CGenericPopupPage.eMessageType.Error, "Network Lost", CGenericPopupPage.EPopupId.Popup3, CGenericPopupPage.EPopupType.Other);
    }

    public void RemoveAds()
    {
        if (!Singleton<NetworkManager>.Instance.IsOnline)
        {
            CObjectBehaviourSingleton<CUIManager>.Instance.AddPage(EUIPageId.GENERIC_POPUP, ShowNetworkLostPopup);
            return;
        }

        Singleton<CInAppManager>.Instance.PurchaseNonConsumable("30100_1");
    }
    private List<CPlayerData> GetCardsBasedOnCardPackProbability(int a_currentPackType)
    {
        a_currentPackType += 1;

        List<CPlayerData> returnValue = new List<CPlayerData>();
        List<CPlayerData>[] playerWithTierList = new List<CPlayerData>[GameProperties.eTier._SIZE];
        List<KeyValuePair<int, double>> probabilityList = new List<KeyValuePair<int, double>>();

        //For each tier number
        for (int i = 0; i < GameProperties.eTier._SIZE; i++)
        {
            //get the list of card with tier id as i
            playerWithTierList[i] = (Singleton<CMasterTables>.Instance.GetPlayerDataList(CUserInventory.CardFilter.Tier, i, -1, -1, -1));

            int probForGettingCardOfTier = Singleton<CMasterTables>.Instance.EconomyValuesInstance.ProbabilityForCardPack(a_currentPackType)[i];
            if (probForGettingCardOfTier > 0)
            {
                probabilityList.Add(new KeyValuePair<int, double>(i, (double)probForGettingCardOfTier));
            }
        }

        for (int i = 0; i < GameProperties.eTier._SIZE; i++)
        {
            if (i == GameProperties.eTier.GOLD)
            {

                returnValue.Add(playerWithTierList[a_currentPackType][UnityEngine.Random.Range(0, playerWithTierList[a_currentPackType].Count)]);
            }
            else
            {
                int newCardTierType = CUtilities.ProbabilityGeneratorForCards(probabilityList);
                returnValue.Add(playerWithTierList[newCardTierType][UnityEngine.Random.Range(0, playerWithTierList[newCardTierType].Count)]);
            }
        }
        return returnValue;
    }

    #region WHEN STORE BUY BUTTON IS CLICKED

    public void StoreBuyButtonClicked()
    {
        ShowBuyConfirmationPopUp(false);
        CGameSoundManager.GetSoundManagerInstance().PlaySound(SoundType.old_button_over_effect, 1f, 1f);
        if (PurchaseType != EPurchaseType.GoldBag && PurchaseType != EPurchaseType.GoldBox && PurchaseType != EPurchaseType.GoldKit && PurchaseType != EPurchaseType.GoldPlanet && PurchaseType != EPurchaseType.GoldStadium && PurchaseType != EPurchaseType.GoldPot && PurchaseType != EPurchaseType.CardPacks)
        {
            ShowPurchaseSuccessPopUp(true);
        }
        else if (PurchaseType == EPurchaseType.CardPacks && m_currentCardPackSelectedId != 4)
        {
            ShowPurchaseSuccessPopUp(true);
        }
        DebugUtils.Log(PurchaseType);
        switch (PurchaseType)
        {
            case EPurchaseType.Card:
                CObjectBehaviourSingleton<CUIManager>.Instance.AddPage(EUIPageId.NETWORK_CALLBACK_WAIT);
                CCardData cardData = CCardCDMHandler.selectedCard.getCardData();
                switch ((CGameConstants.CurrenySprite)cardData.getPlayerData().m_BuyCurrencyType)
                {
                    case CGameConstants.CurrenySprite.Coins:

                        Singleton<CUserInventory>.Instance.UserProfile.DeductDust(cardData.getPlayerData().CurrentBuyPrice);
                        m_TopBarScriptScript.StartSilverAnimation();
                        m_TopBarScriptScript.SilverCoinHalfAnimationDone();
                        Singleton<IXVANIAEventPost>.Instance.PostInAppCurrencyInfo("silver", "" + CCardCDMHandler.selectedCard.getCardData().getPlayerData().CurrentBuyPrice, "buy", "durable", "store", "" + Singleton<CUserInventory>.Instance.UserProfile.Dust, "" + Singleton<CUserInventory>.Instance.UserProfile.PlayerLevel, 1, "" + CCardCDMHandler.selectedCard.getCardData().GetId(), "1", "");
                        Debug.Log("Silver:: " + Singleton<CUserInventory>.Instance.UserProfile.Dust);
                        break;
                    case CGameConstants.CurrenySprite.Goldbar:
                        Debug.Log("gold 0:: " + Singleton<CUserInventory>.Instance.UserProfile.Gold);
                        Singleton<CUserInventory>.Instance.UserProfile.DeductGold(cardData.getPlayerData().CurrentBuyPrice);
                        CAchievementAndObjectiveManager.Instance.SetValueChange(CAchievementAndObjectiveManager.eObjectiveEventType.GoldInStore, cardData.getPlayerData().CurrentBuyPrice);
                        Debug.Log("gold 1:: " + Singleton<CUserInventory>.Instance.UserProfile.Gold);
                        m_TopBarScriptScript.StartGoldAnimation();
                        Singleton<IXVANIAEventPost>.Instance.PostInAppCurrencyInfo("gold", "" + CCardCDMHandler.selectedCard.getCardData().getPlayerData().CurrentBuyPrice, "buy", "durable", "store", "" + Singleton<CUserInventory>.Instance.UserProfile.Gold, "" + Singleton<CUserInventory>.Instance.UserProfile.PlayerLevel, 1, "" + CCardCDMHandler.selectedCard.getCardData().GetId(), "1", "");
                        break;
                }
                CAchievementAndObjectiveManager.Instance.SetValueChange(CAchievementAndObjectiveManager.eObjectiveEventType.Store, EPurchaseType.Card, cardData.getPlayerData().m_Tier);
                if (CAchievementAndObjectiveManager.Instance.ClaimAllJustCompletedObjectives())
                {
                    Singleton<StorageManager>.Instance.IsComingForObjectivesAndAchievments = true;
                }
                Singleton<CUserInventory>.Instance.BuyItem(cardData.GetId());

                m_TopBarScriptScript.StartInventorySlotAnimation(true);
                break;
            case EPurchaseType.CardPacks:

                CObjectBehaviourSingleton<CUIManager>.Instance.RemovePage(EUIPageId.FTUE_BUY_AMATURE_PACK);
                if (m_currentCardPackSelectedId == 4)
                {
                    m_InAppPopup.WaitForInAppResponse("10100_1", string.Empty);
                    if (Singleton<CInAppManager>.Instance != null)
                    {
                        Singleton<CInAppManager>.Instance.PurchaseConsumable("10100_1");
                    }
                }
                else
                {
                    List<CPlayerData> tempNewCardList = GetCardsBasedOnCardPackProbability(m_currentCardPackSelectedId);

                    if (CGameFSM.Instance.FTUEManager.TestConditions(CFTUEManager.eFTUEStatus.ResultPageDetails, CFTUEManager.eFTUEState.StoreCardPackBuy, CFTUEManager.eFTUEStateStatus.Complete))
                    {
                    }
                    else
                    {
                        CObjectBehaviourSingleton<CUIManager>.Instance.AddPage(EUIPageId.NETWORK_CALLBACK_WAIT);
                    }
                    containerScript = m_CardPackContainer.gameObject.GetComponent<CCardPackContainerScript>();
                    containerScript.SetPlayerList(tempNewCardList);
                    Singleton<CUserInventory>.Instance.UserProfile.DeductDust(m_currentCardPackSelectedPrice);
                    string str = string.Empty;
                    for (int i = 0; i < tempNewCardList.Count; i++)
                    {
                        str = str + tempNewCardList[i].m_Id + "_" + tempNewCardList[i].m_Tier + "_";
                    }

                    str = str.Substring(0, str.Length - 1);
                    Debug.Log("str is===" + str);
                    if (m_currentCardPackSelectedId == 0)
                    {
                        Singleton<IXVANIAEventPost>.Instance.PostInAppCurrencyInfo("gold", "" + m_currentCardPackSelectedPrice, "buy", "durable", "store", "" + Singleton<CUserInventory>.Instance.UserProfile.Gold, "" + Singleton<CUserInventory>.Instance.UserProfile.PlayerLevel, 0, "card_pack_bronze", "1", str);
                    }
                    else if (m_currentCardPackSelectedId == 1)
                    {
                        Singleton<IXVANIAEventPost>.Instance.PostInAppCurrencyInfo("gold", "" + m_currentCardPackSelectedPrice, "buy", "durable", "store", "" + Singleton<CUserInventory>.Instance.UserProfile.Gold, "" + Singleton<CUserInventory>.Instance.UserProfile.PlayerLevel, 0, "card_pack_silver", "1", str);
                    }
                    else if (m_currentCardPackSelectedId == 2)
                    {
                        Singleton<IXVANIAEventPost>.Instance.PostInAppCurrencyInfo("gold", "" + m_currentCardPackSelectedPrice, "buy", "durable", "store", "" + Singleton<CUserInventory>.Instance.UserProfile.Gold, "" + Singleton<CUserInventory>.Instance.UserProfile.PlayerLevel, 0, "card_pack_gold", "1", str);
                    }
                    else if (m_currentCardPackSelectedId == 3)
                    {
                        Singleton<IXVANIAEventPost>.Instance.PostInAppCurrencyInfo("gold", "" + m_currentCardPackSelectedPrice, "buy", "durable", "store", "" + Singleton<CUserInventory>.Instance.UserProfile.Gold, "" + Singleton<CUserInventory>.Instance.UserProfile.PlayerLevel, 0, "card_pack_legendary", "1", str);
                    }

                    CAchievementAndObjectiveManager.Instance.SetValueChange(CAchievementAndObjectiveManager.eObjectiveEventType.GoldInStore, m_currentCardPackSelectedPrice);
                    CAchievementAndObjectiveManager.Instance.SetValueChange(CAchievementAndObjectiveManager.eObjectiveEventType.Store, EPurchaseType.CardPacks);
                    if (CAchievementAndObjectiveManager.Instance.ClaimAllJustCompletedObjectives())
                    {
                        Singleton<StorageManager>.Instance.IsComingForObjectivesAndAchievments = true;
                    }
                    GameFSM.UserInventory.AddItemListToInventory(tempNewCardList);
                    m_CardpackOpenState = false;
                    m_TopBarScriptScript.StartSilverAnimation();
                    m_TopBarScriptScript.SilverCoinHalfAnimationDone();
                    m_TopBarScriptScript.InitialiseGoldAndDust(Singleton<CUserInventory>.Instance.UserProfile.Gold, Singleton<CUserInventory>.Instance.UserProfile.Dust);
                    if (SalePopup.Instance.IsSalesOn())
                    {
                        //------------for mode sales-----------------
                        string productId = string.Empty;
                        if (m_currentCardPackSelectedId == 0)
                        {
                            productId = "AMATEUR PACK";
                        }
                        else if (m_currentCardPackSelectedId == 1)
                        {
                            productId = "PRO PACK";
                        }
                        else if (m_currentCardPackSelectedId == 2)
                        {
                            productId = "PREMIER PACK";
                        }
                        else if (m_currentCardPackSelectedId == 3)
                        {
                            productId = "SUPER PACK";
                        }
                        Offer tempOffer = SalePopup.Instance.Offers.FirstOrDefault(x => x.CardPackId == productId);
                        if (tempOffer != null)
                        {
                            if (tempOffer.OneTimePurchase)
                            {
                                int l_index = SalePopup.Instance.Offers.IndexOf(tempOffer);
                                Singleton<CUserInventory>.Instance.OfferDataSales.UpdateItem(l_index);
                                Singleton<StorageManager>.Instance.UpdateCommonCollection(LoadUpdateNetworkCall.UpdateUserSales);
                            }
                        }
                    }
                }
                break;
            case EPurchaseType.GoldBag:
                ShowPurchaseSuccessPopUp(false);
                m_InAppPopup.WaitForInAppResponse("10010_1", m_GoldSpriteName);
                if (Singleton<CInAppManager>.Instance != null)
                {
                    Singleton<CInAppManager>.Instance.PurchaseConsumable("10010_1");
                }
                break;
            case EPurchaseType.GoldBox:
                ShowPurchaseSuccessPopUp(false);
                m_InAppPopup.WaitForInAppResponse("10030_1", m_GoldSpriteName);
                if (Singleton<CInAppManager>.Instance != null)
                {
                    Singleton<CInAppManager>.Instance.PurchaseConsumable("10030_1");
                }
                break;
            case EPurchaseType.GoldKit:
                ShowPurchaseSuccessPopUp(false);
                m_InAppPopup.WaitForInAppResponse("10020_1", m_GoldSpriteName);
                if (Singleton<CInAppManager>.Instance != null)
                {
                    Singleton<CInAppManager>.Instance.PurchaseConsumable("10020_1");
                }
                break;
            case EPurchaseType.GoldPlanet:
                ShowPurchaseSuccessPopUp(false);
                m_InAppPopup.WaitForInAppResponse("10050_1", m_GoldSpriteName);
                if (Singleton<CInAppManager>.Instance != null)
                {
                    Singleton<CInAppManager>.Instance.PurchaseConsumable("10050_1");
                }
                break;
            case EPurchaseType.GoldPot:
                ShowPurchaseSuccessPopUp(false);
                m_InAppPopup.WaitForInAppResponse("10060_1", m_GoldSpriteName);
                if (Singleton<CInAppManager>.Instance != null)
                {
                    Singleton<CInAppManager>.Instance.PurchaseConsumable("10060_1");
                }
                break;
            case EPurchaseType.GoldStadium:
                ShowPurchaseSuccessPopUp(false);
                m_InAppPopup.WaitForInAppResponse("10040_1", m_GoldSpriteName);
                if (Singleton<CInAppManager>.Instance != null)
                {
                    Singleton<CInAppManager>.Instance.PurchaseConsumable("10040_1");
                }
                break;
            case EPurchaseType.InventorySlots:

                int slotPrice = CalculateInventorySlotPrice();
                Singleton<CUserInventory>.Instance.UserProfile.DeductGold(slotPrice);

                m_TopBarScriptScript.StartGoldAnimation();
                CAchievementAndObjectiveManager.Instance.SetValueChange(CAchievementAndObjectiveManager.eObjectiveEventType.GoldInStore, slotPrice);
                if (CAchievementAndObjectiveManager.Instance.ClaimAllJustCompletedObjectives())
                {
                    Singleton<StorageManager>.Instance.IsComingForObjectivesAndAchievments = true;
                }
                Singleton<CUserInventory>.Instance.BuyInventorySlots(20);
                Singleton<IXVANIAEventPost>.Instance.PostInAppCurrencyInfo("gold", "" + Singleton<CMasterTables>.Instance.GetInventorySlotPrice(Singleton<CUserInventory>.Instance.Inventory.PurchasedInventorySlotCount - 1), "buy", "durable", "store", "" + Singleton<CUserInventory>.Instance.UserProfile.Gold, "" + Singleton<CUserInventory>.Instance.UserProfile.PlayerLevel, 2, "inventory_slot_" + Singleton<CUserInventory>.Instance.Inventory.PurchasedInventorySlotCount, "1", "");
                m_TopBarScriptScript.StartInventorySlotAnimation(false);
                m_TopBarScriptScript.InitialiseInventryCount(Singleton<CUserInventory>.Instance.GetInventoryItemCount(), Singleton<CUserInventory>.Instance.GetInventorySlots());
                CalculateInventorySlotPrice();
                break;
            case EPurchaseType.RemoveAds:
                ShowPurchaseSuccessPopUp(false);
                m_InAppPopup.WaitForInAppResponse("30100_1", string.Empty);
                if (Singleton<CInAppManager>.Instance != null)
                {
                    Singleton<CInAppManager>.Instance.PurchaseNonConsumable("30100_1");
                }
                break;

            case EPurchaseType.SilverKit:
                ShowPurchaseSuccessPopUp(false);
                m_InAppPopup.WaitForInAppResponse("20020_1", m_GoldSpriteName);
                if (Singleton<CInAppManager>.Instance != null)
                {
                    Singleton<CInAppManager>.Instance.PurchaseConsumable("20020_1");
                }
                break;
            case EPurchaseType.SilverPot:
                ShowPurchaseSuccessPopUp(false);
                m_InAppPopup.WaitForInAppResponse("20060_1", m_GoldSpriteName);
                if (Singleton<CInAppManager>.Instance != null)
                {
                    Singleton<CInAppManager>.Instance.PurchaseConsumable("20060_1");
                }
                break;
            case EPurchaseType.SilverBox:
                ShowPurchaseSuccessPopUp(false);
                m_InAppPopup.WaitForInAppResponse("20030_1", m_GoldSpriteName);
                if (Singleton<CInAppManager>.Instance != null)
                {
                    Singleton<CInAppManager>.Instance.PurchaseConsumable("20030_1");
                }
                break;
            case EPurchaseType.SilverUniverse:
                ShowPurchaseSuccessPopUp(false);
                m_InAppPopup.WaitForInAppResponse("20050_1", m_GoldSpriteName);
                if (Singleton<CInAppManager>.Instance != null)
                {
                    Singleton<CInAppManager>.Instance.PurchaseConsumable("20050_1");
                }
                break;

        }




    }

    public void InventoryBuyButtonClicked()
    {
        PurchaseType = EPurchaseType.InventorySlots;


        if (Singleton<CUserInventory>.Instance.UserProfile.Gold >= CalculateInventorySlotPrice())
        {
            GameFSM.p_SoundManagerInstance.PlaySound(SoundType.sfx_cricket_cardBattle_inventory_slot_02, 1f, 1f);
            ShowBuyConfirmationPopUp(true);
        }
        else
        {
            ShowErrorPopupForInsufficientGold();
        }
    }

    //BACK BUTTOB IN CONFIRMATION POPUP
    public void BuyCancelButtonClicked()
    {
        ShowBuyConfirmationPopUp(false);
        CGameSoundManager.GetSoundManagerInstance().PlaySound(SoundType.old_button_over_effect, 1f, 1f);
        CObjectBehaviourSingleton<CUIManager>.Instance.AddPage(CUIPage.EUIPageId.CROSS_PROMOTION_PAGE);
        if (PurchaseType == EPurchaseType.Card)
        {
            ShowStoreScroller(true);
        }
        else if (PurchaseType == EPurchaseType.InventorySlots && CGameFSM.Instance.m_stateEventCardDeckManagement == CGameState.StateEvents.CardDeckManagementMenu)
        {
            ShowStoreScroller(true);
        }
    }

    //On clicking BUY CARD PACK
    public void ShowCardPackFromInAppPurchase()
    {
        if (m_PurchaseType == EPurchaseType.CardPacks)
        {
            m_InappCardPackList = GetCardsBasedOnCardPackProbability(m_currentCardPackSelectedId - 1);
            GameFSM.UserInventory.AddItemListToInventory(m_InappCardPackList);
            containerScript.SetPlayerList(m_InappCardPackList);
            containerScript.ShowCardPackContainer(2);
            CObjectBehaviourSingleton<CUIManager>.Instance.RemovePage(CUIPage.EUIPageId.CROSS_PROMOTION_PAGE);
            if (m_PokktButton != null)
            {
                m_PokktButton.SetActive(false);
            }
            m_OpenCardPackButtonLabel.text = "OPEN ALL";
            m_CardpackOpenState = true;
            NGUITools.SetActive(m_BackButtonContainer, false);

            if (m_currentCardPackSelectedId == 4 && SalePopup.Instance.IsSalesOn())
            {
                Offer tempOffer = SalePopup.Instance.Offers.FirstOrDefault(x => x.ItemId == "10100_1");

                if (tempOffer != null && tempOffer.OneTimePurchase)
                {
                    int l_index = SalePopup.Instance.Offers.IndexOf(tempOffer);
                    Singleton<CUserInventory>.Instance.OfferDataSales.UpdateItem(l_index);
                    Singleton<StorageManager>.Instance.UpdateCommonCollection(LoadUpdateNetworkCall.UpdateUserSales);
                }
            }
        }
        else
        {
            CObjectBehaviourSingleton<CUIManager>.Instance.AddPage(CUIPage.EUIPageId.CROSS_PROMOTION_PAGE);
        }

    }

    //While purchase Success Continue is clicked
    public void PurchaseSuccessContinueButtonClicked()
    {

        ShowPurchaseSuccessPopUp(false);
        if (PurchaseType == EPurchaseType.CardPacks)
        {
            containerScript.ShowCardPackContainer(2);
            m_OpenCardPackButtonLabel.text = "OPEN ALL";
            m_CardpackOpenState = true;
            NGUITools.SetActive(m_BackButtonContainer, false);
        }
        else if (PurchaseType == EPurchaseType.Card)
        {
            CObjectBehaviourSingleton<CUIManager>.Instance.AddPage(CUIPage.EUIPageId.CROSS_PROMOTION_PAGE);
            ShowStoreScroller(true);
        }
        else if (PurchaseType == EPurchaseType.InventorySlots)
        {
            CObjectBehaviourSingleton<CUIManager>.Instance.AddPage(CUIPage.EUIPageId.CROSS_PROMOTION_PAGE);
            m_InventorySlot_Price_Label.text = "" + CalculateInventorySlotPrice();
            if (isFromError)
            {
                m_SelectedTabId = m_ErrorTimeTabId;
                SetupInitialPageSetup(m_SelectedTabId);
            }
        }
    }

    public void OpenAllCards()
    {

        if (containerScript != null)
        {
            if (containerScript.IsAllCardOpened() && GameFSM.FTUEManager.TestConditions(CFTUEManager.eFTUEStatus.ResultPageDetails, CFTUEManager.eFTUEState.StoreCardPackBuy, CFTUEManager.eFTUEStateStatus.Complete))
            {
                DebugUtils.Log("CARD PACK ENABLED STORE");
                containerScript.ShowCardPackContainer(1);
                NGUITools.SetActive(m_BackButtonContainer, true);
                GameFSM.FTUEManager.EventRaiseForShow();
            }
            else if (containerScript.IsAllCardOpened())
            {
                m_CardpackOpenState = false;
                SwitchCardPack(true);
                GameFSM.CurrentGameMode = CGameFSM.EGameMode.ManageTeam;
                GameFSM.TransitionTo(CGameState.StateEvents.TEAMMANAGEMENT_STATE, false);
            }
            else
            {
                containerScript.OpenAllCards();
                DebugUtils.Log("OPENING ALL CARDS");
                NGUITools.SetActive(m_BackButtonContainer, false);
            }

        }
    }
    public int CalculateInventorySlotPrice()
    {
        int tempPrice = Singleton<CMasterTables>.Instance.GetInventorySlotPrice(Singleton<CUserInventory>.Instance.Inventory.PurchasedInventorySlotCount);
        m_BuyConfirmation_PopUp.GetComponent<CBuyConfirmationScript>().SetBuyButtonData("" + tempPrice, CGameConstants.CurrenySprite.Goldbar);
        return tempPrice;
    }


    public void NoInventoryBurnCardsButtonClicked()
    {
    }

    public void PopUpErrorCancelButtonClicked()
    {
        ShowErrorPopup(false);
        if (PurchaseType == EPurchaseType.Card)
        {
            ShowStoreScroller(true);
        }
    }
    public void ShowErrorPopup(bool a_arg, bool a_burn = false, bool a_gold = false, bool a_slot = false, string a_Msg = null, string a_Title = null, bool a_silver = false)
    {
        GameFSM.p_SoundManagerInstance.PlaySound(SoundType.sfx_cricket_cardBattle_insufficient_currency_03, 1f, 1f);
        NGUITools.SetActive(m_Error_PopUp.gameObject, a_arg);
        if (a_arg)
        {
            CObjectBehaviourSingleton<CUIManager>.Instance.RemovePage(CUIPage.EUIPageId.CROSS_PROMOTION_PAGE);
            CPopUpErrorScript temp = m_Error_PopUp.gameObject.GetComponent<CPopUpErrorScript>();
            if (temp != null)
            {
                temp.ShowBurnCardPopUpError(a_burn);
                temp.ShowBuyGoldPopUpError(a_gold);
                temp.ShowBuyInventoryPopUpError(a_slot);
                temp.SetErrorMessage(a_Msg);
                temp.SetErrorTitle(a_Title);
                temp.ShowLackOfSilverError(a_silver);
            }
        }
        else
        {
            CObjectBehaviourSingleton<CUIManager>.Instance.AddPage(CUIPage.EUIPageId.CROSS_PROMOTION_PAGE);
        }
    }

    public void BurnCardpopUpError()
    {
        ShowErrorPopup(false);
        GameFSM.m_stateEventCardDeckManagement = CGameState.StateEvents.TEAMMANAGEMENT_STATE;
        GameFSM.CurrentGameMode = CGameFSM.EGameMode.ManageTeam;
        GameFSM.MainMenuCallBack();
    }

    public void BuyGoldPopUpError()
    {
        ShowErrorPopup(false);
        AddGoldButtonClicked();
    }

    public void BuyInventorySlotPopUpError()
    {
        ShowErrorPopup(false);
        AddInventoryButtonClicked();
    }

    public void UpdateTopBar()
    {
        if (m_TopBarScriptScript != null)
        {
            m_TopBarScriptScript.UpdateTopBar();
        }
    }
    #endregion
    #region Error Popup
    public void ShowErrorPopupForInsufficientGold()
    {
        if (CDebugSettings.Instance.RunningForPCBuild)
        {
            ShowErrorPopup(true, false, false, false, "YOU DO NOT HAVE ENOUGH GOLD. PLEASE PLAY MORE MATCHES TO GET GOLD REWARDS.", "INSUFFICIENT GOLD");
        }
        else
        {
            ShowErrorPopup(true, false, true, false, "YOU DO NOT HAVE ENOUGH GOLD. PLEASE TRY TO BUY SOME GOLD.", "INSUFFICIENT GOLD");
        }
        Singleton<IXVANIAEventPost>.Instance.PostPageView("insufficient_gold", "store_" + CExperiencePointsSystem.p_ExperiencePointsInstance.GetUserCurrentLevel());
        m_ErrorTimeTabId = m_SelectedTabId;
        isFromError = true;
    }

    public void ShowErrorPopupForInsufficientSilver()
    {
        ShowErrorPopup(true, false, false, false, "YOU DO NOT HAVE ENOUGH SILVER. GET MORE SILVER BY SELLING SOME CARDS.", "INSUFFICIENT SILVER", true);
        m_ErrorTimeTabId = m_SelectedTabId;
        isFromError = true;
    }

    public void ShowErrorPopupForInsufficientInventorySlots()
    {
        ShowErrorPopup(true, true, false, true, "YOU HAVE INSUFFICIENT INVENTORY SPACE TO HOLD ALL THESE CARDS. BUY MORE SPACE FROM THE STORE.", "INSUFFICIENT SLOT", false);
        Singleton<IXVANIAEventPost>.Instance.PostPageView("insufficient_slots", "store_" + CExperiencePointsSystem.p_ExperiencePointsInstance.GetUserCurrentLevel());
        m_ErrorTimeTabId = m_SelectedTabId;
        isFromError = true;
    }
    #endregion

    public void OnCloseButtonClicked()
    {
        ShowErrorPopup(false);
        ShowPlayerDetailPopup(false);
    }

    public void OnTapAndHoldButton(int c_id)
    {
        ShowPlayerDetailPopup(true);
    }

    private void ShowPlayerDetailPopup(bool flag)
    {
        if (flag)
        {
            CObjectBehaviourSingleton<CUIManager>.Instance.RemovePage(CUIPage.EUIPageId.CROSS_PROMOTION_PAGE);
            if (m_PokktButton != null)
            {
                m_PokktButton.SetActive(false);
            }
        }
        else
        {
            CObjectBehaviourSingleton<CUIManager>.Instance.AddPage(CUIPage.EUIPageId.CROSS_PROMOTION_PAGE);
        }
        ShowStoreScroller(!flag);
        m_PlayerDetailPopup.SetActive(flag);
    }

    public void ShowBuyConfirmationPopUp(bool a_arg)
    {
        if (m_PurchaseCardPackConfirmationNoThanksButton_BG.GetComponent<UISprite>() != null)
        {
            m_PurchaseCardPackConfirmationNoThanksButton_BG.GetComponent<UISprite>().color = new Color(1f, 1f, 1f, 1f);
        }
        if (m_PurchaseCardPackConfirmationNoThanksButton_Label.GetComponent<UILabel>() != null)
        {
            m_PurchaseCardPackConfirmationNoThanksButton_Label.GetComponent<UILabel>().color = new Color(1f, 1f, 1f, 1f);
        }
        NGUITools.SetActive(m_BuyConfirmation_PopUp.gameObject, a_arg);
        CBuyConfirmationScript temp = m_BuyConfirmation_PopUp.GetComponent<CBuyConfirmationScript>();
        if (CCardCDMHandler.selectedCard != null)
        {
            m_BuyConfirmation_PopUp.GetComponent<CBuyConfirmationScript>().SetBuyButtonData("" + CCardCDMHandler.selectedCard.getCardData().getPlayerData().CurrentBuyPrice, (CGameConstants.CurrenySprite)CCardCDMHandler.selectedCard.getCardData().getPlayerData().m_BuyCurrencyType);
        }

        if (a_arg)
        {
            CObjectBehaviourSingleton<CUIManager>.Instance.RemovePage(CUIPage.EUIPageId.CROSS_PROMOTION_PAGE);

            if (m_PokktButton != null)
            {
                m_PokktButton.SetActive(false);
            }

            if (PurchaseType == EPurchaseType.Card)
            {
                ShowStoreScroller(false);
                if (temp != null)
                {
                    temp.EnableComponents(true);
                }
            }
            else if (PurchaseType == EPurchaseType.CardPacks)
            {
                if (temp != null)
                {
                    temp.EnableComponents(false, false, true);
                }
                if (GameFSM.FTUEManager.GetStatus() == CFTUEManager.eFTUEStatus.ResultPageDetails)
                {
                    if (m_PurchaseCardPackConfirmationNoThanksButton.GetComponent<BoxCollider>() != null)
                    {
                        m_PurchaseCardPackConfirmationNoThanksButton.GetComponent<BoxCollider>().enabled = false;
                    }
                    if (m_PurchaseCardPackConfirmationNoThanksButton_BG.GetComponent<UISprite>() != null)
                    {
                        m_PurchaseCardPackConfirmationNoThanksButton_BG.GetComponent<UISprite>().color = new Color(0.259f, 0.259f, 0.259f, 1f);
                    }
                    if (m_PurchaseCardPackConfirmationNoThanksButton_Label.GetComponent<UILabel>() != null)
                    {
                        m_PurchaseCardPackConfirmationNoThanksButton_Label.GetComponent<UILabel>().color = new Color(0.259f, 0.259f, 0.259f, 1f);
                    }
                }
            }
            else if (PurchaseType == EPurchaseType.InventorySlots)
            {
                if (temp != null)
                {
                    temp.EnableComponents(false, false, false, true);
                    m_BuyConfirmation_PopUp.GetComponent<CBuyConfirmationScript>().SetBuyButtonData("" + CalculateInventorySlotPrice(), CGameConstants.CurrenySprite.Goldbar);
                }
            }
            else if (PurchaseType == EPurchaseType.GoldBag || PurchaseType == EPurchaseType.GoldBox || PurchaseType == EPurchaseType.GoldKit || PurchaseType == EPurchaseType.GoldPlanet || PurchaseType == EPurchaseType.GoldStadium || PurchaseType == EPurchaseType.GoldPot)
            {
                if (temp != null)
                {
                    temp.EnableComponents(false, true);
                    CGoldButtonsContents bugPopupData = m_ListGoldButtonObject[selectedGoldButtonId].GetComponent<CGoldButtonsContents>();
                    temp.UpdateGoldElements(bugPopupData);
                    m_GoldSpriteName = bugPopupData.GoldSpriteName[selectedGoldButtonId];
                    DebugUtils.Log("PRICE TAG======> " + bugPopupData.M_PriceLabel.text);
                    m_BuyConfirmation_PopUp.GetComponent<CBuyConfirmationScript>().SetBuyButtonData(bugPopupData.M_PriceLabel.text, CGameConstants.CurrenySprite.Goldbar);
                }
            }
            else if (PurchaseType == EPurchaseType.SilverBox || PurchaseType == EPurchaseType.SilverKit || PurchaseType == EPurchaseType.SilverPot || PurchaseType == EPurchaseType.SilverUniverse)
            {
                if (temp != null)
                {
                    temp.EnableComponents(false, false, false, false, false,true);
                    CSilverButtonsContents bugPopupData = m_ListSilverButtonObject[selectedSilverButtonId].GetComponent<CSilverButtonsContents>();
                    temp.UpdateSilverElements(bugPopupData);
                    m_GoldSpriteName = bugPopupData.SilverSpriteName[selectedSilverButtonId];
                    DebugUtils.Log("PRICE TAG======> " + bugPopupData.M_PriceLabel.text);
                    m_BuyConfirmation_PopUp.GetComponent<CBuyConfirmationScript>().SetBuyButtonData(bugPopupData.M_PriceLabel.text, CGameConstants.CurrenySprite.Goldbar);
                }
            }

        }
    }

    public void ShowPurchaseSuccessPopUp(bool a_arg)
    {
        NGUITools.SetActive(m_PurchaseSuccessed_PopUp.gameObject, a_arg);
        if (a_arg)
        {
            CPurchaseSuccessfullScript temp = m_PurchaseSuccessed_PopUp.GetComponent<CPurchaseSuccessfullScript>();
            if (temp != null)
            {
                temp.m_OkButtonLabel.text = "OK";
                string A_tempString = string.Empty;
                switch (PurchaseType)
                {
                    case EPurchaseType.GoldBag:
                        A_tempString = "BAG OF GOLD";
                        break;
                    case EPurchaseType.GoldBox:
                        A_tempString = "BOX OF GOLD";
                        break;
                    case EPurchaseType.GoldKit:
                        A_tempString = "KIT OF GOLD";
                        break;
                    case EPurchaseType.GoldPot:
                        A_tempString = "POT OF GOLD";
                        break;
                    case EPurchaseType.GoldPlanet:
                        A_tempString = "UNIVERSE OF GOLD";
                        break;
                    case EPurchaseType.Card:
                        A_tempString = CCardCDMHandler.selectedCard.getCardData().getPlayerData().m_DisplayName;
                        break;
                    case EPurchaseType.InventorySlots:
                        A_tempString = "Inventory Slots";
                        break;
                    case EPurchaseType.CardPacks:
                        switch (m_currentCardPackSelectedId)
                        {
                            case 0:
                                A_tempString = "AMATEUR PACK";
                                break;
                            case 1:
                                A_tempString = "PRO PACK";
                                break;
                            case 2:
                                A_tempString = "PREMIER PACK";
                                break;
                            case 3:
                                A_tempString = "SUPER PACK";
                                break;
                            case 4:
                                A_tempString = "EPIC PACK";
                                break;
                        }
                        break;
                    case EPurchaseType.SilverBox:
                        A_tempString = "BOX OF SILVER";
                        break;
                    case EPurchaseType.SilverKit:
                        A_tempString = "KIT OF SILVER";
                        break;
                    case EPurchaseType.SilverPot:
                        A_tempString = "POT OF SILVER";
                        break;
                    case EPurchaseType.SilverUniverse:
                        A_tempString = "UNIVERSE OF SILVER";
                        break;
                }

                temp.ShowPurchaseSuccessfulPopup(A_tempString);
            }
        }
    }

    public void ShowStoreScroller(bool a_arg)
    {

        NGUITools.SetActive(cardGrid.gameObject, a_arg);
    }

    //Only Team Management State
    public void SetBuyPlayerData(CPlayerData a_PlayerData, CCardData a_CardData)
    {
        m_PlayerDataToBuyRef = a_PlayerData;
        m_CardDataToBuyRef = a_CardData;
    }

    public void OnTierSelected()
    {
        string temp = UIButton.current.ToString();
        string temp2 = temp.Remove(temp.Length - 11);
        ToggleTierCombo();
        selectedTierLbl.text = temp2.ToUpper();

        List<CPlayerData> l_playerDataList = new List<CPlayerData>();

        switch (temp2)
        {
            case "All":
                m_tierComboValue = -1;
                selectedTierLbl.text = "ALL TIER";
                break;
            case "Bronze":
                m_tierComboValue = 0;
                break;
            case "Silver":
                m_tierComboValue = 1;
                break;
            case "Gold":
                m_tierComboValue = 2;
                break;
            case "Platinum":
                m_tierComboValue = 3;
                break;
            case "Legendary":
                m_tierComboValue = 4;
                break;
            default:
                break;
        }
        l_playerDataList = Singleton<CMasterTables>.Instance.GetPlayerDataList(CUserInventory.CardFilter.TeamTier, m_countryComboValue, m_tierComboValue, -1, -1);
        ClearAndLoadSubTeamDetails(l_playerDataList);
    }

    public void ToggleTierCombo()
    {
        isTierEnable = !isTierEnable;
        tierScrollBar.SetActive(isTierEnable);
        tierScrollBG.SetActive(isTierEnable);
    }

    public void OnCountrySelected(int c_id)
    {
        ToggleCountryCombo();
        List<CPlayerData> l_playerDataList = new List<CPlayerData>();
        if (c_id == 0)
        {
            selectedCountryLbl.text = "ALL COUNTRY";
        }
        else
        {
            selectedCountryLbl.text = CGameSettings.TeamName[c_id - 1, (int)CGameSettings.TeamInfoSet.Name];
        }
        m_countryComboValue = c_id - 1;
        if (m_countryComboValue >= 0)
        {
            m_countryComboValue += 1;
        }
        l_playerDataList = Singleton<CMasterTables>.Instance.GetPlayerDataList(CUserInventory.CardFilter.TeamTier, m_countryComboValue, m_tierComboValue, -1, -1);
        ClearAndLoadSubTeamDetails(l_playerDataList);
    }

    public void ToggleCountryCombo()
    {


        isCountryEnable = !isCountryEnable;
        countryScrollBar.SetActive(isCountryEnable);
        countryScrollBG.SetActive(isCountryEnable);
    }

    private void ClearAndLoadSubTeamDetails(List<CPlayerData> p_list)
    {
        cardScrollView.CreateCardList(p_list);
    }

    public List<CCountryName> m_CountryNamesList;

    private void LoadCountryListButtons()
    {
        if (m_CountryNamesList == null)
        {
            m_CountryNamesList = new List<CCountryName>();
        }
        m_CountryNamesList.Add(NGUITools.AddChild(countryGrid.gameObject, m_CountryGridElement).GetComponent<CCountryName>());
        for (int i = 0; i < CGameSettings.TOTAL_TEAMS; i++)
        {
            m_CountryNamesList.Add(NGUITools.AddChild(countryGrid.gameObject, m_CountryGridElement).GetComponent<CCountryName>());
        }
        UpdateCountryData();
    }
    public List<CTierName> m_TierNamesList;

    private void UpdateCountryData()
    {
        for (int i = 0; i < m_CountryNamesList.Count; i++)
        {
            if (i == 0)
            {
                m_CountryNamesList[i].c_name.text = "ALL";
            }
            else
            {
                m_CountryNamesList[i].c_name.text = CGameSettings.TeamName[i - 1, (int)CGameSettings.TeamInfoSet.Name];
            }
            m_CountryNamesList[i].c_id = i;
            EventDelegate countrySelected = new EventDelegate(this, "OnCountrySelected");
            countrySelected.parameters[0] = new EventDelegate.Parameter(m_CountryNamesList[i], "c_id");
            m_CountryNamesList[i].AddEventDelegate(countrySelected);
        }
    }

    private void UpdateTierData()
    {
        for (int i = 0; i < m_TierNamesList.Count; i++)
        {
            EventDelegate tierSelected = new EventDelegate(this, "OnTierSelected");
            tierSelected.parameters[0] = new EventDelegate.Parameter(m_TierNamesList[i], "t_name");
            m_TierNamesList[i].AddEventDelegate(tierSelected);
        }
    }

    private CStorePage_new.EStoreTabId m_LastTabId;

    public void AddGoldButtonClicked()
    {
        if (m_SelectedTabId != CStorePage_new.EStoreTabId.Gold)
        {
            SetupInitialPageSetup(CStorePage_new.EStoreTabId.Gold);
        }


    }

    public void AddInventoryButtonClicked()
    {
        if (m_SelectedTabId != CStorePage_new.EStoreTabId.Inventory)
        {
            SetupInitialPageSetup(CStorePage_new.EStoreTabId.Inventory);
        }


    }
    bool isFromError = false;
    bool m_ProductListGotFromStore = false;
    public void OnItemPurchased(object[] a_arrObj)
    {
        DebugUtils.Log("=====store=======>OnItemPurchased : a_object.Length = " + a_arrObj.Length);
        string m_ProductId = string.Empty;
        m_ProductId = a_arrObj[0].ToString();
        bool m_DidSucceed = (bool)a_arrObj[1];
        //--for purchase update
        if (SalePopup.Instance.IsSalesOn())
        {
            Offer tempOffer = SalePopup.Instance.Offers.FirstOrDefault(x => x.ItemId == m_ProductId);
            if (tempOffer != null && tempOffer.OneTimePurchase)
            {
                int l_index = SalePopup.Instance.Offers.IndexOf(tempOffer);
                Singleton<CUserInventory>.Instance.OfferDataSales.UpdateItem(l_index);
                Singleton<StorageManager>.Instance.UpdateCommonCollection(LoadUpdateNetworkCall.UpdateUserSales);
            }
        }
        string m_Error = string.Empty;
        IAPProduct tempProduct = m_productList_IAP.FirstOrDefault(item => item.productId == m_ProductId);
        DebugUtils.Log("=====store=======>OnItemPurchased : a_ProductId = " + m_ProductId + " : a_DidSucceed = " + m_DidSucceed + " : a_Error = " + m_Error);
        if (m_DidSucceed)
        {
            if (m_ProductId == "30100_1")
            {
            }

            else if (m_ProductId == "20030_1" || m_ProductId == "20020_1" || m_ProductId == "20060_1" || m_ProductId == "20050_1")
            {
                int numSilver = Singleton<CMasterTables>.Instance.EconomyValuesInstance.InAppSilver[selectedSilverButtonId];
                DebugUtils.Log("=====store=======>selectedSilverButtonId :  " + selectedSilverButtonId + "  numSilver = " + numSilver);
                CGameFSM.Instance.AddGoldAndDust(0, numSilver);
                m_TopBarScriptScript.StartSilverAnimation();
                m_TopBarScriptScript.SilverCoinHalfAnimationDone();
                m_TopBarScriptScript.InitialiseGoldAndDust(Singleton<CUserInventory>.Instance.UserProfile.Gold, Singleton<CUserInventory>.Instance.UserProfile.Dust);
                UpdateSilverButtonDetails();
                switch (selectedSilverButtonId)
                {
                    case 0:
                        m_InAppPopup.InAppResponsePositive("Kit of silver");
                        Singleton<IXVANIAEventPost>.Instance.PostPaymentInfo("kit_of_silver", "" + qtysilver[selectedSilverButtonId], tempProduct.price, tempProduct.currencyCode, "silver");
                        Singleton<CKochavaEventPost>.Instance.PostPaymentInfo("kit_of_silver", "" + qtysilver[selectedSilverButtonId], tempProduct.priceForAnalytics, tempProduct.currencyCode, "silver");
                        break;
                    case 1:
                        m_InAppPopup.InAppResponsePositive("Pot of silver");
                        Singleton<IXVANIAEventPost>.Instance.PostPaymentInfo("pot_of_silver", "" + qtysilver[selectedSilverButtonId], tempProduct.price, tempProduct.currencyCode, "silver");
                        Singleton<CKochavaEventPost>.Instance.PostPaymentInfo("pot_of_silver", "" + qtysilver[selectedSilverButtonId], tempProduct.priceForAnalytics, tempProduct.currencyCode, "silver");

                        break;
                    case 2:
                        m_InAppPopup.InAppResponsePositive("Box of silver");
                        Singleton<IXVANIAEventPost>.Instance.PostPaymentInfo("box_of_silver", "" + qtysilver[selectedSilverButtonId], tempProduct.price, tempProduct.currencyCode, "silver");
                        Singleton<CKochavaEventPost>.Instance.PostPaymentInfo("box_of_silver", "" + qtysilver[selectedSilverButtonId], tempProduct.priceForAnalytics, tempProduct.currencyCode, "silver");
                        break;
                    case 3:
                        m_InAppPopup.InAppResponsePositive("Universe of silver");
                        Singleton<IXVANIAEventPost>.Instance.PostPaymentInfo("universe_of_silver", "" + qtysilver[selectedSilverButtonId], tempProduct.price, tempProduct.currencyCode, "silver");
                        Singleton<CKochavaEventPost>.Instance.PostPaymentInfo("universe_of_silver", "" + qtysilver[selectedSilverButtonId], tempProduct.priceForAnalytics, tempProduct.currencyCode, "silver");
                        break;
                }

                if (isFromError)
                {
                    m_SelectedTabId = m_ErrorTimeTabId;
                    SetupInitialPageSetup(m_SelectedTabId);
                }
            }
            else if (m_ProductId == "10100_1")
            {
                m_InAppPopup.InAppResponsePositive("Epic Cardpack");
                CObjectBehaviourSingleton<CUIManager>.Instance.RemovePage(CUIPage.EUIPageId.CROSS_PROMOTION_PAGE);
                Singleton<StorageManager>.Instance.IsStoringInAppPurcahseData = true;
                CObjectBehaviourSingleton<CUIManager>.Instance.AddPage(CUIPage.EUIPageId.NETWORK_CALLBACK_WAIT);
                Singleton<StorageManager>.Instance.UpdateCommonCollection(LoadUpdateNetworkCall.UpdateUserProfile);
                Singleton<IXVANIAEventPost>.Instance.PostPaymentInfo("card_pack_epic", "1", tempProduct.price, tempProduct.currencyCode, "cardpack");
                Singleton<CKochavaEventPost>.Instance.PostPaymentInfo("card_pack_epic", "1", tempProduct.priceForAnalytics, tempProduct.currencyCode, "cardpack");
            }
            else
            {
                int numGold = Singleton<CMasterTables>.Instance.EconomyValuesInstance.InAppGold[selectedGoldButtonId];
                DebugUtils.Log("=====store=======>selectedGoldButtonId :  " + selectedGoldButtonId + "  numGold = " + numGold);
                CGameFSM.Instance.AddGoldAndDust(numGold, 0);
                m_TopBarScriptScript.StartGoldAnimation();
                m_TopBarScriptScript.GoldGlowAnimationHalfDone();
                m_TopBarScriptScript.InitialiseGoldAndDust(Singleton<CUserInventory>.Instance.UserProfile.Gold, Singleton<CUserInventory>.Instance.UserProfile.Dust);
                switch (selectedGoldButtonId)
                {
                    case 0:
                        m_InAppPopup.InAppResponsePositive("Bag of gold");
                        Singleton<IXVANIAEventPost>.Instance.PostPaymentInfo("bag_of_gold", "" + qty[selectedGoldButtonId], tempProduct.price, tempProduct.currencyCode, "gold");
                        Singleton<CKochavaEventPost>.Instance.PostPaymentInfo("bag_of_gold", "" + qty[selectedGoldButtonId], tempProduct.priceForAnalytics, tempProduct.currencyCode, "gold");
                        break;
                    case 1:
                        m_InAppPopup.InAppResponsePositive("Kit of gold");
                        Singleton<IXVANIAEventPost>.Instance.PostPaymentInfo("kit_of_gold", "" + qty[selectedGoldButtonId], tempProduct.price, tempProduct.currencyCode, "gold");
                        Singleton<CKochavaEventPost>.Instance.PostPaymentInfo("kit_of_gold", "" + qty[selectedGoldButtonId], tempProduct.priceForAnalytics, tempProduct.currencyCode, "gold");
                        break;
                    case 3:
                        m_InAppPopup.InAppResponsePositive("Box of gold");
                        Singleton<IXVANIAEventPost>.Instance.PostPaymentInfo("box_of_gold", "" + qty[selectedGoldButtonId], tempProduct.price, tempProduct.currencyCode, "gold");
                        Singleton<CKochavaEventPost>.Instance.PostPaymentInfo("box_of_gold", "" + qty[selectedGoldButtonId], tempProduct.priceForAnalytics, tempProduct.currencyCode, "gold");
                        break;
                    case 2:
                        m_InAppPopup.InAppResponsePositive("Pot of gold");
                        Singleton<IXVANIAEventPost>.Instance.PostPaymentInfo("pot_of_gold", "" + qty[selectedGoldButtonId], tempProduct.price, tempProduct.currencyCode, "gold");
                        Singleton<CKochavaEventPost>.Instance.PostPaymentInfo("pot_of_gold", "" + qty[selectedGoldButtonId], tempProduct.priceForAnalytics, tempProduct.currencyCode, "gold");
                        break;
                    case 4:
                        m_InAppPopup.InAppResponsePositive("Universe of gold");
                        Singleton<IXVANIAEventPost>.Instance.PostPaymentInfo("universe_of_gold", "" + qty[selectedGoldButtonId], tempProduct.price, tempProduct.currencyCode, "gold");
                        Singleton<CKochavaEventPost>.Instance.PostPaymentInfo("universe_of_gold", "" + qty[selectedGoldButtonId], tempProduct.priceForAnalytics, tempProduct.currencyCode, "gold");
                        break;
                }
                UpdateGoldButtonDetails();
                if (isFromError)
                {
                    m_SelectedTabId = m_ErrorTimeTabId;
                    SetupInitialPageSetup(m_SelectedTabId);
                }
            }
            Singleton<StorageManager>.Instance.IsStoringInAppPurcahseData = true;
            CObjectBehaviourSingleton<CUIManager>.Instance.AddPage(CUIPage.EUIPageId.NETWORK_CALLBACK_WAIT);
            Singleton<StorageManager>.Instance.UpdateCommonCollection(LoadUpdateNetworkCall.UpdateUserProfile);
        }
        else
        {
            if (a_arrObj[2] != null)
            {
                m_Error = a_arrObj[2].ToString();
                m_InAppPopup.ErrorInAppResponse(m_Error);
                GameFSM.p_SoundManagerInstance.PlaySound(SoundType.sfx_cricket_cardBattle_insufficient_currency_03, 1f, 1f);
            }
        }
    }

    public void OpenProfilePage()
    {
        GameFSM.OpenProfilePageClicked();
    }

    private IEnumerator FTUEEventRaiseForShowInNextFrame()
    {
        yield return new WaitForEndOfFrame();
        GameFSM.FTUEManager.EventRaiseForShow();
    }

    private void ShowProductListNullPopUp()
    {
        CObjectBehaviourSingleton<CUIManager>.Instance.AddPage(CUIPage.EUIPageId.GENERIC_POPUP, ProductListNullPopup);

    }
    public void ProductListNullPopup(CUIPage a_page)
    {
        string Message = "Could not fetch product detail. Please try again later.";
        string Title = "CONNECTION LOST";
        CGenericPopupPage popup = a_page as CGenericPopupPage;
        popup.ShowPopUp(Message, CGenericPopupPage.eMessageType.Info, Title, CGenericPopupPage.EPopupId.PopUp4, CGenericPopupPage.EPopupType.Other);
        popup.m_CancleButton.SetActive(false);
    }

    public void ActivateOfferTag()
    {
        PromoCampaign.StoreLink tempLink = CGameFSM.Instance.m_PromoValue.m_buttonActionForStore;
        switch (tempLink)
        {
            case PromoCampaign.StoreLink.STORE_INVENTORY:
                m_OfferTagHandlerScript.ActivateOfferTag();
                m_OfferTagHandlerScript.UpdateOfferTextElements();
                break;
            default:
                m_OfferTagHandlerScript.DeactivateOfferTag();
                break;
        }
    }

    public void SaleForModes()
    {
        for (int i = 0; i < SalePopup.Instance.Modes.Count; i++)
        {
            if (SalePopup.Instance.Modes[i].ProductName == "NoAds" && SalePopup.Instance.Modes[i].IsSaleOn)
            {
                RemoveAdsBadgh.SetActive(true);
                RemoveAdssaleLabel.text = SalePopup.Instance.Modes[i].DiscountPercentageText;
            }
        }
    }

    public GameObject m_PokktButton;

    public void PokktButtonClicked()
    {
#if UNITY_EDITOR
        PokktManager.OpenWall();
#endif
        if (!MBSingleton<PokktHandler>.Instance.IsOfferWallAvailable())
        {
            if (!Singleton<NetworkManager>.Instance.IsOnline)
            {
                GameFSM.SetGenericPopupForLossOfInternetConnectivity();
            }
            return;
        }
        if (!Singleton<NetworkManager>.Instance.IsOnline)
        {
            GameFSM.SetGenericPopupForLossOfInternetConnectivity();
        }
        else
        {
            MBSingleton<PokktHandler>.Instance.GetOfferWall();
        }
    }
    // test methods
    #region test methods
    public bool IsBuyConfirmationPopupActive()
    {
        return NGUITools.GetActive(m_BuyConfirmation_PopUp);
    }
    public bool IsPurchaseSuccessPopupActive()
    {
        return NGUITools.GetActive(m_PurchaseSuccessed_PopUp);
    }
    public bool IsErrorPopupActive()
    {
        return NGUITools.GetActive(m_Error_PopUp);
    }

    public bool IsPlayerDetailPopupActive()
    {
        return m_PlayerDetailPopup.activeSelf;
    }

    public void SetBuyConfirmationPopupActive(bool active)
    {
        BuyCancelButtonClicked();
    }
    public void SetPurchaseSuccessPopupActive(bool active)
    {
        NGUITools.SetActive(m_PurchaseSuccessed_PopUp, active);
    }
    public void SetErrorPopupActive(bool active)
    {
        NGUITools.SetActive(m_Error_PopUp, active);
    }
    public void SetPlayerDetailPopupActive(bool active)
    {
        m_PlayerDetailPopup.SetActive(active);
    }
    public void Test1(UILabel lbl)
    {
        if (lbl.text == "Hello")
        {
            lbl.text = "Hi";
        }
        else
        {
            lbl.text = "Hello";
        }
    }
    public void Test2(UILabel lbl)
    {
        if (lbl.text == "1")
        {
            lbl.text = "2";
        }
        else
        {
            lbl.text = "1";
        }
    }
    #endregion

    public List<string> m_ListOfProductStringsGold;  // To store the full list of product names
    public List<string> m_ListOfProductStringsSilver;
    private int m_tierComboValue;
    private int m_countryComboValue;
    private string[,] Title;
}
