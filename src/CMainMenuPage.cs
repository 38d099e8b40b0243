using UnityEngine;
using System.Collections.Generic;

using System;
using System.Collections;
using com.shephertz.app42.paas.sdk.csharp;



public class CMainMenuPage : CUIPage ,App42CallBack
{
    private CCountDown m_EventsTimer = new CCountDown();

    public GameObject m_LeadrboardButton;
    public GameObject m_DailyObjectivePanel;
    public GameObject m_BuyWorldCupButton;
    public GameObject m_BuyBattingStarButton;
    public GameObject m_multiPlayerButton;
    public CTopBarScript m_TopBarScriptScript;
	public List<UILabel> m_ListDailyObjectivesText;
	public List<UILabel> m_ListDailyObjectivesGoldText;
	public List<UIToggle> m_ListDailyObjectivesCheckMark;
	public UISprite m_RightPullPannelArrow;
	public UISprite m_LeftPullPannelArrow;
    public BoxCollider m_RightPanelActiveCollider;
    public UISprite m_RightPanelActiveSprite;
    public GameObject m_RightPanelLoader;
    public GameObject m_RightPanelLoadingSprite;
    public UILabel m_RightPanelErrorLabel;
    public BoxCollider m_LeftPanelActiveCollider;

    public static CMainMenuPage Instance
    {
        get { return m_Instance; }
    }
    private static CMainMenuPage m_Instance;

    public GameObject m_OfferBadgh_QuickPlay;
    public UILabel m_OfferBadgh_QuickPlayLabel;

    public GameObject m_OfferBadgh_WorldTour;
    public UILabel m_OfferBadgh_WorldTourLabel;

    public GameObject m_OfferBadgh_Store;
    public UILabel m_OfferBadgh_StoreLabel;

    public GameObject m_OfferBadgh_TeamManagement;
    public UILabel m_OfferBadgh_TeamManagementLabel;

    public GameObject m_OfferBadgh_WorldCup;
    public UILabel m_OfferBadgh_WorldCupLabel;

    public GameObject m_OfferBadgh_BattingStar;
    public UILabel m_OfferBadgh_BattingStarLabel;

    public GameObject m_MailBoxNotificationIcon;
    public GameObject m_SyncNotificationIcon;

    public UISprite m_SyncNotification;
    
	//MainMenu Prefab Components
	public BoxCollider FreeSilverButton;
	public UIButton FreeSilverBut;
	public UILabel FreeSilverTimer;
	public GameObject FreeSilverAnim;
    public UILabel RemoveAdsLabel;

    public BoxCollider FreeSilverButton_iOS;
    public UIButton FreeSilverBut_iOS;
    public UILabel FreeSilverTimer_iOS;
    public GameObject FreeSilverAnim_iOS;

    public GameObject RemoveAdButton;
    public GameObject EarnFreeButton;
    public GameObject EarnFreeButton_iOS;

    #region IAP_STORE
    public UILabel WorldCupPrice;
    public UILabel BattingStarPrice;
    #endregion IAP_STORE
    public GameObject InAppTint;

    public UILabel timeLeftToStartLeague;

    private long videoButtonEnableTime;
    [HideInInspector]
    public long STODEanbleTime;

    public GameObject DialyBonusBtn;
    public GameObject HowToPlayBtn;
    public GameObject HowToPlayBigBtn;

    [SerializeField]
    UILabel m_EventsTimerLbl;
    [SerializeField]
    GameObject m_TimerGO;
    [SerializeField]
    UIButton m_EventBtn;
    [SerializeField]
    UIWidget m_ComingSoonParent;
    [SerializeField]
    UIWidget m_ActiveEventParent;

    bool beventStartedMessage;
    bool beventEndedMessage;
    protected override void OnStop()
    {
        base.OnStop();

        m_EventsTimer = null;
    }
    com.shephertz.app42.paas.sdk.csharp.user.UserService userService;


    IEnumerator GoldConvertion()
    {

        com.shephertz.app42.paas.sdk.csharp.App42API.Initialize("YOUR_APP42_API_KEY", "YOUR_APP42_SECRET_KEY");
        userService = com.shephertz.app42.paas.sdk.csharp.App42API.BuildUserService();
        string userName = PlayerPrefs.GetString("loginId", string.Empty);
        string password = PlayerPrefs.GetString("loginPassword", string.Empty);
        string isOnlineLogin = PlayerPrefs.GetString("issueOnLastLogin", string.Empty);
        if (!string.IsNullOrEmpty(userName) && string.IsNullOrEmpty(isOnlineLogin) && !string.IsNullOrEmpty(password) && Singleton<NetworkManager>.Instance.IsOnline)
        {
           userService.AuthenticateWithAdditionalData(userName, password, this);
        }
        yield return null;
        

    }

    #region UserService

    public void OnSuccess(object response)
    {

        com.shephertz.app42.paas.sdk.csharp.user.User app42User = (com.shephertz.app42.paas.sdk.csharp.user.User)response;
        if (!app42User.GetForceClearData())
        {
            string userName = PlayerPrefs.GetString("loginId", string.Empty);

            int oldDust = Singleton<CUserInventory>.Instance.UserProfile.Dust;
            Singleton<CUserInventory>.Instance.UserProfile.AddDust((int)(Singleton<CUserInventory>.Instance.UserProfile.Gold * 1.50f));
            Singleton<CUserInventory>.Instance.BuyInventorySlots(1000);
            Singleton<StorageManager>.Instance.StartSyncToServer(Singleton<StorageManager>.Instance.ReadFromUserData());
            Singleton<StorageManager>.Instance.UpdateCommonCollection(LoadUpdateNetworkCall.UpdateUserProfile);
            userService.UpdateForceClearData(userName, true, this);

            DateTime epochStart = new System.DateTime(1970, 1, 1, 0, 0, 0, System.DateTimeKind.Utc);
            int currentEpochTime = (int)(DateTime.UtcNow - epochStart).TotalSeconds;

            Singleton<IXVANIAEventPost>.Instance.PostGameActions("gold_to_coin", "gold_to_coin", Singleton<CUserInventory>.Instance.UserProfile.Dust + string.Empty, Singleton<CUserInventory>.Instance.UserProfile.Gold + "_" + oldDust + "_" + Singleton<CUserInventory>.Instance.UserProfile.Dust, currentEpochTime + string.Empty, "0");
            PlayerPrefs.SetInt("Gold_migrate", 1);
            m_TopBarScriptScript.UpdateTopBar(true);
        }
    }
    public void OnException(Exception e)
    {
        Debug.Log("System.Exception e......    " + e);
    }

    #endregion
    public void OnMultiplayerButtonClicked()
    {
        OnMultiplayerClick();
    }
    protected override void OnStart()
    {
        base.OnStart();

        m_Instance = this;
        GetRefferences();
        STODEanbleTime =Convert.ToInt64(PlayerPrefs.GetString("SOTD", MBSingleton<CGameTimer>.Instance.serverTimeAdjusted.ToString()));
        PlayerPrefs.SetInt("loadingRms", 2);
        if (PlayerPrefs.GetInt("Gold_migrate") == 0)
        {
            StartCoroutine(GoldConvertion());
        }

        if (CUserProfileRC.Instance.RCProfileData.GetFTUEStatus() == CFTUEManager.eFTUEStatus.Complete)
        {
            PlayerPrefs.SetInt("rms_ftue_batting", 1);
            PlayerPrefs.SetInt("rms_ftue_bowling", 1);
            PlayerPrefs.SetInt("rms_ftue_teammanagement", 1);
        }
        GameFSM.FTUEManager.SetStatus(CUserProfileRC.Instance.RCProfileData.GetFTUEStatus());

		if (Singleton<NetworkManager>.Instance.IsOnline && !CGameSettings.DailyBonusGridOnce)
		{
            if (SalePopup.Instance.IsSalesOn())
            {
                SaleForModes();
            }
            if (SalePopup.Instance.IsSalesOn() && SalePopup.Instance.ShowPopupAtMainMenu)
            {
                CGameSettings.salesPopUpOnce = true;
                CObjectBehaviourSingleton<CUIManager>.Instance.AddPage(CUIPage.EUIPageId.SALES_POPUP, null);
            }
            else if (!CGameSettings.isSuperStarOfTheDay && ConfigData.Instance.SOTDVisible)
            {
                CObjectBehaviourSingleton<CUIManager>.Instance.AddPage(CUIPage.EUIPageId.SUPERSTAR_OF_THE_DAY, null);
                PlayerPrefs.SetString("SOTDTimeSpane", System.DateTime.Now.ToUniversalTime().ToString());


            }

        }
        if (CDebugSettings.Instance.RunningForPCBuild)
        {
            if (m_LeadrboardButton)
            {
                m_LeadrboardButton.SetActive(false);
                m_DailyObjectivePanel.SetActive(false);
            }
                
		}
		else
		{
			m_DailyObjectivePanel.SetActive(true);
		}
		CGameSettings.DailyBonusGridOnce = true;
        CGameSettings.isSuperStarOfTheDay = true;

		m_RightPanelActiveCollider.enabled = false;
		m_RightPanelActiveSprite.enabled = false;
		m_LeftPanelActiveCollider.enabled = false;
        if(CAdsManager.m_Instance != null)
        {
            Debug.Log("show main menu ads");
            CAdsManager.m_Instance.ShowInterstatial("YOUR_ADMOFI_MAIN_MENU_ID");
           
        }

        #region IAP
        // inApp World Cup Purchase button
        if (CGameFSM.Instance.m_IsWorldCupPurchased)
        {
            m_BuyWorldCupButton.SetActive(false);
        }
        else
        {
            m_BuyWorldCupButton.SetActive(true);
        }

        //inAppBuy Batting Star Mode 
       
        if (CGameFSM.Instance.m_IsOnlyBattingPurchased==0)
        {
            m_BuyBattingStarButton.SetActive(true);
        }
        else
        {
            m_BuyBattingStarButton.SetActive(false);
        }

        if (CGameSettings.IS_SHOW_MULTIPLAYER_CARD)
            m_multiPlayerButton.SetActive(true);
        else
            m_multiPlayerButton.SetActive(false);

        if (CCurrentLeagueInformation.Instance.IsShowTimer&&CCurrentLeagueInformation.Instance.NextLeagueTimeSpan != 0)
        {
            timeLeftToStartLeague.gameObject.SetActive(true);
        }
        else if (CGameSettings.isAnyLeagueRunning) {

            timeLeftToStartLeague.gameObject.SetActive(false);
        }
        else
        {
            string txt = "Time Left : " + "00:00";
            timeLeftToStartLeague.text = txt;
        }

        if (CGameFSM.Instance.m_OnlyBattingLevel >= PlayerPrefs.GetInt("OnlyBattingLevel"))
        {
            PlayerPrefs.SetInt("OnlyBattingLevel", CGameFSM.Instance.m_OnlyBattingLevel);
        }

        if (InAppTint != null)
            InAppTint.SetActive(false);
        

        #endregion IAP

        if (m_TopBarScriptScript != null)
        {
            m_TopBarScriptScript.StartAfterMainMenuIsInitialized();
        }
        #region DMOEVENT==> Report_Load_Time
        if (CGameFSM.Instance.IsComingFromNetworkLoading == true)
        {
            DebugUtils.Log("===========Time for MM " + Time.time, 3, DebugCategory.ALL);
            Singleton<IXVANIAEventPost>.Instance.PostTimings("app_launch_to_menu", Time.time, string.Empty, string.Empty);
        }
        #endregion DMOEVENT==> Report_Load_Time
        SetEventTimers();


        #region SYNC_NOTIFICATION
        if (m_SyncNotification != null)
        {
            if (PlayerPrefs.GetInt("LocalChange_" + Singleton<UserManager>.Instance.UserName, 0) >= 2)
            {
               
                m_SyncNotification.color = new Color32(229, 231, 102, 255);//yellow
            }
            else
            {
                m_SyncNotification.color = new Color32(255, 255, 255, 255);//white
            }
        }
        else
        {
        }
        #endregion SYNC_NOTIFICATION
        #region MAIL_NOTIFICATION
        if(m_MailBoxNotificationIcon != null)
        {
            CMail.Instance.PurgeOldMails(true);

            if (CMail.Instance.LstMails.Count > 0)
            {
                m_MailBoxNotificationIcon.SetActive(true);
            }
            else
            {
                m_MailBoxNotificationIcon.SetActive(false);
            }

        }
        else
        {
        }
        #endregion MAIL_NOTIFICATION
        videoButtonEnableTime = System.Convert.ToInt64(PlayerPrefs.GetString("rmsVideoTime", "0"));

        #region IAP RemoveAd
        PlayerPrefs.SetInt("remove_ads", CGameFSM.Instance.m_IsRemoveAdPurchased);
        if (PlayerPrefs.GetInt("remove_ads", 0) == 1)
        {
            RemoveAdButton.SetActive(false);
        }
        else
        {
          
        }
        EarnFreeButton_iOS.SetActive(false);
   

        // for removeAd and World Cup button
        string price = "--";

        if (Singleton<NetworkManager>.Instance.IsOnline)
        {
            IAPProduct removeAd = null;
            IAPProduct worldCup = null;
            IAPProduct battingStarMode = null;

            if (Singleton<CInAppManager>.Instance.ProductList_IAP != null)
            {
                removeAd = Singleton<CInAppManager>.Instance.ProductList_IAP.Find(delegate (IAPProduct item) { return item.productId == "30100_1"; });
            }
            if (removeAd != null)
            {
                RemoveAdsLabel.text = removeAd.price;
            };

            price = "--";

            if (Singleton<CInAppManager>.Instance.ProductList_IAP != null)
            {
                worldCup = Singleton<CInAppManager>.Instance.ProductList_IAP.Find(delegate (IAPProduct item) { return item.productId == "12500_1"; });
                battingStarMode = Singleton<CInAppManager>.Instance.ProductList_IAP.Find(delegate (IAPProduct item) { return item.productId == "30500_1"; });
            }
            if (worldCup != null)
            {
                price = worldCup.price;
                if (battingStarMode != null)
                    BattingStarPrice.text = battingStarMode.price;
            }
            WorldCupPrice.text = price;
        }
        else
        {
            RemoveAdsLabel.text = string.Empty; ;
            WorldCupPrice.text = "--";
            BattingStarPrice.text = "--";
        }

        #endregion
    }
	
	public override void Initialize()
    {
        base.Initialize();
        m_PageId = CUIPage.EUIPageId.MAIN_MENU_PAGE;
        if (CGameSettings.CurrentResolution == CGameSettings.EResolution.Res_16_9)
        {
        }
        else if (CGameSettings.CurrentResolution == CGameSettings.EResolution.Res_4_3)
        {
        }
    }
    
	public void OnCareerModeClick()
	{
        GameFSM.m_stateEventCardDeckManagement = CGameState.StateEvents.CardDeckManagementMenu;
        GameFSM.CurrentGameMode = CGameFSM.EGameMode.CardDeckManagement;
        GameFSM.MainMenuCallBack();
	}
	
	public void OnWorldTourClick()
	{
        if (!Singleton<NetworkManager>.Instance.IsOnline)
        {
        }
		GameFSM.CurrentGameMode = CGameFSM.EGameMode.WorldTour;
		GameFSM.MainMenuCallBack();
	}
    public void onClickFreeGold()
    {
    }
	public void OnWorldCupButtonClicked()
    {
        if (!Singleton<NetworkManager>.Instance.IsOnline)
        {
            CGameFSM.Instance.p_SoundManagerInstance.PlaySound(SoundType.old_button_over_effect);
            CObjectBehaviourSingleton<CUIManager>.Instance.AddPage(CUIPage.EUIPageId.GENERIC_POPUP, ShowNetworkLostPopup);
            return;
        }
        if (GameFSM.FTUEManager.TestConditions(CFTUEManager.eFTUEStatus.MainMenuWorldCupMatch, CFTUEManager.eFTUEState.MultipleModeHighlight, CFTUEManager.eFTUEStateStatus.Executing))
        {
            GameFSM.CurrentGameMode = CGameFSM.EGameMode.WorldCup;
            GameFSM.MainMenuCallBack();
        }
        else if (CGameFSM.Instance.m_IsWorldCupPurchased == false)
        {
            if (Singleton<NetworkManager>.Instance.IsOnline && Singleton<UserManager>.Instance.IsLoggedin)
            {
                if (Singleton<CInAppManager>.Instance != null)
                {
                    if (InAppTint != null)
                    {
                    }
                    Singleton<CInAppManager>.Instance.PurchaseNonConsumable("12500_1");
                }
            }
            else
            {
                CObjectBehaviourSingleton<CUIManager>.Instance.AddPage(CUIPage.EUIPageId.GENERIC_POPUP, ShowNetworkLostPopup);
            }
        }
        else
        {
            GameFSM.CurrentGameMode = CGameFSM.EGameMode.WorldCup;
            GameFSM.MainMenuCallBack();
        }
    }
    public void UnlockWorldCupMode()
    {
        CGameFSM.Instance.m_IsWorldCupPurchased = true;
        m_BuyWorldCupButton.SetActive(false);
        Singleton<StorageManager>.Instance.UpdateGameCollection(LoadUpdateNetworkCall.UpdateUserWorldCUPDataRC, true);
        Singleton<StorageManager>.Instance.StartSyncToServer(Singleton<StorageManager>.Instance.ReadFromUserData());
    }
    public void OnWorldCupPurchased(object[] a_arrObj)
    {
        DebugUtils.Log("OnWorldCupPurchased", 9);
        string l_strProductId = a_arrObj[0].ToString();
        bool l_bSucceed = (bool)a_arrObj[1];
        string l_strError = string.Empty;
        DebugUtils.Log("============>OnItemPurchased : a_ProductId = " + l_strProductId
            + " : a_DidSucceed = " + l_bSucceed + " : a_Error = " + l_strError, 0, DebugCategory.ALL);
        if (l_bSucceed == true)
        {
            if (l_strProductId == "12500_1")
            {
                #region DMOEVENT====>World_Cup_Purchase

                UnlockWorldCupMode();

                IAPProduct product = null;

                if (Singleton<CInAppManager>.Instance.ProductList_IAP != null)
                {
                    product = Singleton<CInAppManager>.Instance.ProductList_IAP.Find(delegate (IAPProduct item) { return item.productId == l_strProductId; });
                }
                if (product != null)
                {
                    Singleton<IXVANIAEventPost>.Instance.PostPaymentInfo("WorldCup_Mode", "1", product.price, product.currencyCode, "worldcup");
                    Singleton<CKochavaEventPost>.Instance.PostPaymentInfo("WorldCup_Mode", "1", product.priceForAnalytics, product.currencyCode, "worldcup");
                }
                #endregion DMOEVENT
            }
            
        }
        else
        {
            if (a_arrObj[2] != null)
            {
                l_strError = a_arrObj[2].ToString();
            }
        }
        if (InAppTint != null)
            InAppTint.SetActive(false);
    }
    
    public void OnManageTeamClick()
    {
        GameFSM.CurrentGameMode = CGameFSM.EGameMode.ManageTeam;
        GameFSM.MainMenuCallBack();
	}
    public void OnMultiplayerClick()
    {
        if (!Singleton<NetworkManager>.Instance.IsOnline)
        {
            CGameFSM.Instance.p_SoundManagerInstance.PlaySound(SoundType.old_button_over_effect);
            CObjectBehaviourSingleton<CUIManager>.Instance.AddPage(CUIPage.EUIPageId.GENERIC_POPUP, ShowNetworkLostPopup);
            return;
        }

        GameFSM.CurrentGameMode = CGameFSM.EGameMode.Multiplayer;
        GameFSM.MainMenuCallBack();
        Singleton<IXVANIAEventPost>.Instance.PostNavigationAction("main_menu_multiplayer", "main_menu", "multi_player_screen","");
        CObjectBehaviourSingleton<CUIManager>.Instance.AddPage(CUIPage.EUIPageId.MULTIPLAYER, null);
    }
    public void OnOnlyBattingMatch()
    {

        if (CGameFSM.Instance.m_IsOnlyBattingPurchased==0)
        {
            if (Singleton<NetworkManager>.Instance.IsOnline && Singleton<UserManager>.Instance.IsLoggedin)
            {
                if (Singleton<CInAppManager>.Instance != null)
                {
                    if (InAppTint != null)
                    {
                    }
                    Singleton<CInAppManager>.Instance.PurchaseNonConsumable("30500_1");
                }
            }
            else
            {
                CGameFSM.Instance.p_SoundManagerInstance.PlaySound(SoundType.old_button_over_effect);
                CObjectBehaviourSingleton<CUIManager>.Instance.AddPage(CUIPage.EUIPageId.GENERIC_POPUP, ShowNetworkLostPopup);
            }

        }
        else
        {

            GameFSM.CurrentGameMode = CGameFSM.EGameMode.OnlyBatting;
            CGameSoundManager.GetSoundManagerInstance().PlaySound(SoundType.old_button_over_effect);
            GameFSM.OnlyBattingButonPressed();
        }
    }
    public void OnClickQuickMatch()
    {
        GameFSM.CurrentGameMode = CGameFSM.EGameMode.QuickMatch;
        CGameSoundManager.GetSoundManagerInstance().PlaySound(SoundType.old_button_over_effect);
        GameFSM.QuickMatchODIButonPressed();
    }
    public void OnStoreButtonClicked() {
        GameFSM.m_stateEventCardDeckManagement = CGameState.StateEvents.STORE_STATE;
        GameFSM.CurrentGameMode = CGameFSM.EGameMode.Store;
        CGameFSM.Instance.GetStateByTransitionEvent<CStoreState>(CGameState.StateEvents.STORE_STATE).SetDirectlyFor(CStoreState.StartPage.Silver);
        GameFSM.MainMenuCallBack();
    }
    public void OnSimulateButtonClicked()
    {
        CCameraSetting.m_SwitchInGameCamera = CCameraSetting.m_SwitchInGameCamera ? false : true;
        if (CCameraSetting.m_SwitchInGameCamera == true)
        {
            PlayerPrefs.SetInt("PlayerHasSwitchedInGameCamera", 1);
        }
        else
        {
            PlayerPrefs.SetInt("PlayerHasSwitchedInGameCamera", 0);
        }
        CObjectBehaviourSingleton<CCameraModuleHandler>.Instance.SetCamera();
        base.GameFSM.OnSimulateButtonClicked();
    }
    
    public void OnDailyObjectiveClicked()
    {
        GameFSM.CurrentGameMode = CGameFSM.EGameMode.DailyObjective;
        GameFSM.MainMenuCallBack();
    }

    public void SettingsButtonClicked()
    { base.GameFSM.OnSettingsClicked(); }

    public void SyncButtonClicked()
    {
        base.GameFSM.OnSyncClicked();
        Singleton<IXVANIAEventPost>.Instance.PostNavigationAction("SyncButton", "MAINMENU_STATE", "sync_popup", "sync_popup");
    }

    public void ToggleMailBox()
    {
    }

    public void OnMailBoxClicked()
    {
        base.GameFSM.OnMailBoxClicked();
    }

	public void InfoButtonClicked()
	{
        base.GameFSM.OnInfoClicked();
	}
    #region newhotstar
    public void Hotstar()
    {
        Application.OpenURL("https://content-api.hotstar.com/prod/cricketvideolist?contentid=12986");
    }
    #endregion newhotstar
    public void SupportSendEmail()
    {
        string l_strEmail = "support@game-support.example";


        string l_strDeviceModel = SystemInfo.deviceModel;

        string l_strOsVersion = SystemInfo.operatingSystem;

        string l_strPlayerId = PlayerPrefs.GetString("loginId", string.Empty);

        string l_strPlayerRegEmail = PlayerPrefs.GetString("loginEmail", string.Empty);

        string l_gameVersion = StorageManager.NewVersion;

        string l_strSubject = MyEscapeURL("SYTAREX Pro Cricket Support : " + l_strPlayerId);

        string l_strBody = MyEscapeURL("Kindly do not edit any of the following fields\r\nName(Optional) :\r\nUserName : " + l_strPlayerId + "\r\nRegistered Email Id : " + l_strPlayerRegEmail + "\r\nDevice Model : " + l_strDeviceModel + "\r\nOperating System : " + l_strOsVersion + "\r\nGame Version : " + l_gameVersion + "\r\nType Issue Here:" + "\r\n\r\n\r\n\r\n");



        Application.OpenURL("mailto:" + l_strEmail + "?subject=" + l_strSubject + "&body=" + l_strBody);
        Singleton<IXVANIAEventPost>.Instance.PostNavigationAction("contact_us_button", "MAINMENU_STATE", "contact_us", "contact_us");

    }

    private string MyEscapeURL(string url)
    {
        return WWW.EscapeURL(url).Replace("+", "%20");
    }
   
	public void FreeGold()
	{
        Singleton<IXVANIAEventPost>.Instance.PostAdPlacementAction("video_button_click", "new_pro_incent");
         base.GameFSM.p_SoundManagerInstance.PlaySound(SoundType.old_button_over_effect);
        if (CAdsManager.m_Instance.incetiveVideoAdsLoaded1)
        {
            #region Hidding FreeSilver as now new ads added and we are giving silver in any case
            videoButtonEnableTime = MBSingleton<CGameTimer>.Instance.serverTimeAdjusted + long.Parse(CGameFSM.Instance.m_promotionalValues.aGetSilverRewardPoints.m_TimeSpan);
            PlayerPrefs.SetString("rmsVideoTime", string.Empty + videoButtonEnableTime);
            #endregion Hidding FreeSilver as now new ads added and we are giving silver in any case
            if (Application.platform == RuntimePlatform.OSXEditor || Application.platform == RuntimePlatform.WindowsEditor)
            {
                Singleton<CUserInventory>.Instance.UserProfile.AddDust(int.Parse(CGameFSM.Instance.m_promotionalValues.aGetSilverRewardPoints.m_Currency));
                Singleton<StorageManager>.Instance.UpdateCommonCollection(LoadUpdateNetworkCall.UpdateUserProfile);
                m_TopBarScriptScript.InitialiseGoldAndDust(Singleton<CUserInventory>.Instance.UserProfile.Gold, Singleton<CUserInventory>.Instance.UserProfile.Dust);
                m_TopBarScriptScript.StartSilverAnimation();
            }
            else
               CAdsManager.m_Instance.ShowInterstatial("YOUR_ADMOFI_INCENTIVE_ID");
            
        }
        else
        {
            CObjectBehaviourSingleton<CUIManager>.Instance.AddPage(CUIPage.EUIPageId.GENERIC_POPUP, OnInternetConnectionLost);
        }
    }

    public void OnInternetConnectionLost(CUIPage aPage)
    {
        CGenericPopupPage l_pCPageBase = aPage as CGenericPopupPage;
        l_pCPageBase.ShowPopUp("Ads not available", CGenericPopupPage.eMessageType.Error, "NO ADS", CGenericPopupPage.EPopupId.Popup1, CGenericPopupPage.EPopupType.Other);
        CGameFSM.Instance.HideHintText();
    }

    void LateUpdate()
	{
        if (CCurrentLeagueInformation.Instance.IsShowTimer&&CCurrentLeagueInformation.Instance.NextLeagueTimeSpan != 0)
        {
            string txt = "Time Left : " + MBSingleton<CGameTimer>.Instance.GetTimeLeft(CCurrentLeagueInformation.Instance.NextLeagueTimeSpan);
            timeLeftToStartLeague.text = txt;                       
        }
        if (MBSingleton<CGameTimer>.Instance != null && CGameFSM.Instance != null)
        {
            if (videoButtonEnableTime > MBSingleton<CGameTimer>.Instance.serverTimeAdjusted)
            {
                FreeSilverTimer.text = MBSingleton<CGameTimer>.Instance.GetTimeLeftNormal(videoButtonEnableTime);
                FreeSilverBut.defaultColor = new Color32(0, 0, 0, 100);
                FreeSilverButton.enabled = false;
                FreeSilverTimer.gameObject.SetActive(true);
                FreeSilverAnim.SetActive(true);
            }
            else
            {
                FreeSilverTimer.gameObject.SetActive(false);
                FreeSilverBut.defaultColor = new Color32(255, 255, 255, 0);
                FreeSilverButton.enabled = true;
                FreeSilverAnim.SetActive(false);
            }
        }
    }

    public void RightPannelOpenedClosed()
    {
        CGameFSM.Instance.p_SoundManagerInstance.PlaySound(SoundType.sfx_cricket_inGame_bowling_gesture_swipe_01);
        if (m_RightPullPannelArrow.flip != UIBasicSprite.Flip.Nothing)
        {
            m_RightPullPannelArrow.flip = UIBasicSprite.Flip.Nothing;
            m_RightPanelActiveCollider.enabled = false;
            m_RightPanelActiveSprite.enabled = false;
            CObjectBehaviourSingleton<CUIManager>.Instance.AddPage(CUIPage.EUIPageId.CROSS_PROMOTION_PAGE, null);
        }
        else
        {
            m_RightPullPannelArrow.flip = UIBasicSprite.Flip.Horizontally;
			m_RightPanelActiveCollider.enabled = true;
			m_RightPanelActiveSprite.enabled = true;
			m_RightPanelActiveCollider.size = new Vector3(Screen.width * 5, Screen.height * 5, 0);
            CObjectBehaviourSingleton<CUIManager>.Instance.RemovePage(CUIPage.EUIPageId.CROSS_PROMOTION_PAGE);
            StartCoroutine(CheckForDailyObjectivePanel());
        }
    }

    IEnumerator CheckForDailyObjectivePanel()
    {
        NGUITools.SetActive(m_RightPanelLoader, true);
        NGUITools.SetActive(m_RightPanelLoadingSprite, true);
        NGUITools.SetActive(m_RightPanelErrorLabel.gameObject, false);
        
        yield return new WaitForSeconds(2);
        if(Singleton<NetworkManager>.Instance.IsOnline)
        {
            NGUITools.SetActive(m_RightPanelLoader, false);
        }
        else
        {
            NGUITools.SetActive(m_RightPanelLoadingSprite, false);
            NGUITools.SetActive(m_RightPanelErrorLabel.gameObject, true);
            m_RightPanelErrorLabel.text = "You need to be online to complete daily objective.";
        }
    }

	public void LeftPannelOpenedClosed()
	{
        CGameFSM.Instance.p_SoundManagerInstance.PlaySound(SoundType.sfx_cricket_inGame_bowling_gesture_swipe_01);
        if (m_LeftPullPannelArrow.flip == UIBasicSprite.Flip.Horizontally)
		{
            m_LeftPullPannelArrow.flip = UIBasicSprite.Flip.Nothing;
			m_LeftPanelActiveCollider.enabled = true;
            m_LeftPanelActiveCollider.size = new Vector3(Screen.width, Screen.height, 0);
		}
		else
		{
            m_LeftPullPannelArrow.flip = UIBasicSprite.Flip.Horizontally;
			m_LeftPanelActiveCollider.enabled = false;
		}
    }

    internal void SetUpMainMenu(CObjectiveAndAchievementSaveData cObjectiveAndAchievementSaveData, List<CObjectiveNode> aObjectiveList)
    {
        if (m_TopBarScriptScript != null)
        {
            m_TopBarScriptScript.UpdateTopBar(true);
        }
        UpdateDailyObjectives(cObjectiveAndAchievementSaveData, aObjectiveList);
    }

    public void UpdateDailyObjectives(CObjectiveAndAchievementSaveData cObjectiveAndAchievementSaveData, List<CObjectiveNode> aObjectiveList)
	{
        DebugUtils.Log("Updating daily objectives in main menu", 5, DebugCategory.USER4);
        for(int i = 0; i < aObjectiveList.Count; i++)
		{
			m_ListDailyObjectivesText[i].text = aObjectiveList[i].m_ObjectiveName;
			m_ListDailyObjectivesGoldText[i].text = aObjectiveList[i].m_RewardHardCurrency.ToString();

            if (cObjectiveAndAchievementSaveData.m_DailyObjectiveDataToBeSaved.ContainsKey(aObjectiveList[i].m_ObjectiveId))
            {
                switch (cObjectiveAndAchievementSaveData.m_DailyObjectiveDataToBeSaved[aObjectiveList[i].m_ObjectiveId])
                {
                    case CAchievementAndObjectiveManager.eObjectiveStatus.NotCompleted:
                        {
                            m_ListDailyObjectivesCheckMark[i].value = false;
                        }
                        break;
                    case CAchievementAndObjectiveManager.eObjectiveStatus.Claimed:
                        {
                            m_ListDailyObjectivesCheckMark[i].value = true;
                        }
                        break;
                    case CAchievementAndObjectiveManager.eObjectiveStatus.Completed:
                        {
                            m_ListDailyObjectivesCheckMark[i].value = true;
                        }
                        break;
                    case CAchievementAndObjectiveManager.eObjectiveStatus.JustCompleted:
                        {
                            m_ListDailyObjectivesCheckMark[i].value = false;
                        }
                        break;
                }
            }

            
		}
	}

    public void OpenProfilePage()
    {
        GameFSM.OpenProfilePageClicked();
    }

    public void OnLeaderBoardClicked()
    {
        GameFSM.OnLeaderBoardClicked();
    }

    public void OnAchievementsClicked()
    {
        GameFSM.OnAchievementsClicked();
    }
    public void CoinAddButtonClicked()
    {
        GameFSM.m_stateEventCardDeckManagement = CGameState.StateEvents.STORE_STATE;
        GameFSM.CurrentGameMode = CGameFSM.EGameMode.Store;
        GameFSM.GetStateByTransitionEvent<CStoreState>(CGameState.StateEvents.STORE_STATE).SetDirectlyFor(CStoreState.StartPage.Gold);
        GameFSM.MainMenuCallBack();
    }
    public void InventoryAddButtonClicked()
    {
        GameFSM.m_stateEventCardDeckManagement = CGameState.StateEvents.STORE_STATE;
        GameFSM.CurrentGameMode = CGameFSM.EGameMode.Store;
        GameFSM.GetStateByTransitionEvent<CStoreState>(CGameState.StateEvents.STORE_STATE).SetDirectlyFor(CStoreState.StartPage.Inventory);
        GameFSM.MainMenuCallBack();
    }

    public void OnClearPlayerPrefsClicked()
    {
        PlayerPrefs.DeleteAll();
    }

    public void OnClearCacheClicked()
    {
       string[] l_strCachedPaths = System.IO.Directory.GetFiles(Application.persistentDataPath);
        foreach (string l_strFilePath in l_strCachedPaths)
        {
            System.IO.File.Delete(l_strFilePath);
        }
    }

    public void OnNetworkErrorOkClicked()
    {
    }

    public void OnNetworkErrorCancelClicked()
    {
      
    }
    private void ShowNetworkLostPopup(CUIPage aPage)
    {
        CGenericPopupPage l_pCPageBase = aPage as CGenericPopupPage;
        l_pCPageBase.ShowPopUp("You are not connected to Internet. Kindly Check your internet Connection", CGenericPopupPage.eMessageType.Error, "Network Lost", CGenericPopupPage.EPopupId.Popup3, CGenericPopupPage.EPopupType.Other);

    }
    public void SaleForModes()
    {
        for(int i = 0; i < SalePopup.Instance.Modes.Count; i++)
        {
            if(SalePopup.Instance.Modes[i].ProductName== "WorldCupMode" && SalePopup.Instance.Modes[i].IsSaleOn == true && CGameFSM.Instance.m_IsWorldCupPurchased != true)
            {
                m_OfferBadgh_WorldCup.SetActive(true);
                m_OfferBadgh_WorldCupLabel.text = SalePopup.Instance.Modes[i].DiscountPercentageText;
            }
            else if (SalePopup.Instance.Modes[i].ProductName== "BattingStar" && SalePopup.Instance.Modes[i].IsSaleOn == true && CGameFSM.Instance.m_IsOnlyBattingPurchased == 0)
            {
                m_OfferBadgh_BattingStarLabel.text = SalePopup.Instance.Modes[i].DiscountPercentageText;
                m_OfferBadgh_BattingStar.SetActive(true);
            }
        }
    }
    public void ActivateOfferTag()
    {
        if (CGameFSM.Instance.m_PromoValue != null && CGameFSM.Instance.m_PromoValue.m_isenabled == true)
        {
            m_OfferBadgh_QuickPlay.SetActive(false);
            m_OfferBadgh_WorldTour.SetActive(false);
            m_OfferBadgh_Store.SetActive(true);
            m_OfferBadgh_StoreLabel.text = CGameFSM.Instance.m_PromoValue.m_mainMenuStoreStickerText;
            m_OfferBadgh_TeamManagement.SetActive(false);
            m_OfferBadgh_WorldCup.SetActive(false);
            if (CGameFSM.Instance.m_PromoValue.m_startTime != "00/00/00,00:00:00" && CGameFSM.Instance.m_PromoValue.m_endTime != "00/00/00,00:00:00")
            {
                if (MBSingleton<CGameTimer>.Instance.IsTimePassed(CGameFSM.Instance.m_PromoValue.m_endTime))
                {
                    m_OfferBadgh_Store.SetActive(false);
                }
            }
            else
            {
                if (CGameFSM.Instance.m_PromoValue.m_availableItems <= 0 && CGameFSM.Instance.m_PromoValue.m_remainingItems <= 0)
                {
                    m_OfferBadgh_Store.SetActive(false);
                }
            }
        }
        else
        {
            m_OfferBadgh_QuickPlay.SetActive(false);
            m_OfferBadgh_WorldTour.SetActive(false);
            m_OfferBadgh_Store.SetActive(false);
            m_OfferBadgh_TeamManagement.SetActive(false);
            m_OfferBadgh_WorldCup.SetActive(false);
        }
    }

    protected override void OnGameUpdate(float a_fDeltaTime)
    {
        base.OnGameUpdate(a_fDeltaTime);

        if (m_EventsTimerLbl && m_EventsTimerLbl.gameObject.activeSelf &&
    m_EventsTimer.IsEnabled)
            m_EventsTimerLbl.text = m_EventsTimer.Output;
        #region SYNC_NOTIFICATION
        if (m_SyncNotification != null)
        {
            if (PlayerPrefs.GetInt("LocalChange_" + Singleton<UserManager>.Instance.UserName, 0) >= 2)
            {
                m_SyncNotification.color = new Color32(229, 231, 102, 255);//yellow
            }
            else
            {
                m_SyncNotification.color = new Color32(255, 255, 255, 255);//white
            }
        }
        else
        {
        }
        #endregion SYNC_NOTIFICATION
        #region MAIL_NOTIFICATION
        if (m_MailBoxNotificationIcon != null)
        {
            if (CMail.Instance.LstMails.Count > 0)
            {
                if (!m_MailBoxNotificationIcon.activeSelf)
                {
                    m_MailBoxNotificationIcon.SetActive(true);
                }
            }
            else
            {
                if (m_MailBoxNotificationIcon.activeSelf)
                {
                    m_MailBoxNotificationIcon.SetActive(false);
                }
            }
        }
        else
        {
        }
        #endregion MAIL_NOTIFICATION

    }
    public void OnClickEventsBtn()
    {
    }
    void GetRefferences()
    {
        m_ComingSoonParent = gameObject.FindComponentsInChildren<UIWidget>("ComingSoonParent");
        m_ActiveEventParent = gameObject.FindComponentsInChildren<UIWidget>("ActiveEventParent");
    }
    public void SetComingSoon()
    {
        if (m_ComingSoonParent)
            m_ComingSoonParent.gameObject.SetActive(true);

        if (m_ActiveEventParent)
            m_ActiveEventParent.gameObject.SetActive(false);
        UISprite wone_lock_icon = gameObject.FindComponentsInChildren<UISprite>("spr_LockIcon");
        if (wone_lock_icon)
            wone_lock_icon.gameObject.SetActive(false);
        m_TimerGO.gameObject.SetActive(false);
        m_EventsTimerLbl.gameObject.SetActive(false);

        if (m_EventsTimerLbl)
            m_EventsTimerLbl.text = string.Empty;
    }
    void SetEventOn()
    {
        if (m_ComingSoonParent)
            m_ComingSoonParent.gameObject.SetActive(false);
        if (m_ActiveEventParent)
            m_ActiveEventParent.gameObject.SetActive(true);
    }
    void SetEventTimers()
    {
        bool fteUnlocked = GameFSM.FTUEManager.GetStatus() == CFTUEManager.eFTUEStatus.Complete;
        if (m_EventsTimer == null)
            m_EventsTimer = new CCountDown();
        CEventsManager emngr = MBSingleton<CEventsManager>.Instance;
        int index = emngr.GetFirstEventID();
        UISprite wone_lock_icon = gameObject.FindComponentsInChildren<UISprite>("spr_LockIcon");
        UILabel wone_lock_text = gameObject.FindComponentsInChildren<UILabel>("Clock_time");
        if (fteUnlocked && emngr.IsEventAvailable())
        {
            DebugUtils.Log(" event available  ", 12, DebugCategory.EVENTS);
            m_EventBtn.isEnabled = true;
            m_TimerGO.gameObject.SetActive(true);
            m_EventsTimerLbl.gameObject.SetActive(true);

            DateTime? eventStart = emngr.GetStartTime(index);
            long longtimenow = MBSingleton<CGameTimer>.Instance.serverTimeAdjusted;
            DateTime now = CTimeStampConversion.ConvertFromUnixTimestamp(longtimenow);
            DateTime output_now = now;
            DebugUtils.Log("NOW:" + output_now + "  ST:" + longtimenow, 11, DebugCategory.EVENTS);
            if (eventStart != null)
            {
                DebugUtils.Log(" Evet Now: " + output_now + " start:" + eventStart.Value, 12, DebugCategory.EVENTS);
                TimeSpan timeSpan = eventStart.Value - output_now;
                DebugUtils.Log(" Timespan:: " + timeSpan + ":" + timeSpan.TotalMilliseconds, 12, DebugCategory.EVENTS);
                if (timeSpan.TotalMilliseconds > 0)
                {
                    DebugUtils.Log(" Evet not started", 12, DebugCategory.EVENTS);
                    if (wone_lock_text)
                        wone_lock_text.text = "Starts in :";
                    m_EventsTimer.StartTimer(eventStart.Value, output_now);
                    m_EventsTimer.m_Callback = EventStarted;
                }
                else
                {
                    if (wone_lock_text)
                        wone_lock_text.text = "Ends in :";
                    DateTime eventEnd = emngr.GetEndTime(index);
                    DebugUtils.Log(" Event end timespan : " + (eventEnd - output_now), 12, DebugCategory.EVENTS);
                    m_EventsTimer.StartTimer(eventEnd, output_now);
                    m_EventsTimer.m_Callback = EventEnded;
                    DebugUtils.Log(" Event end time : " + eventEnd, 12, DebugCategory.EVENTS);
                }

                if (wone_lock_icon)
                    wone_lock_icon.gameObject.SetActive(false);
                SetEventOn();
            }
            else
            {
                if (wone_lock_icon)
                    wone_lock_icon.gameObject.SetActive(false);

                DebugUtils.Log("Event start time is no there ", 12,DebugCategory.EVENTS);
                SetComingSoon();
            }
        }
        else
        {
            DebugUtils.Log(" Evet not there : ", 12, DebugCategory.EVENTS);

            SetComingSoon();
        }
    }

    void EventStarted()
    {
        beventStartedMessage = true;
    }

    void EventEnded()
    {
        beventEndedMessage = true;
    }

    void DoEventEnd()
    {

    }

    protected override void OnFixGameUpdate(float a_fDeltaTime)
    {
        base.OnFixGameUpdate(a_fDeltaTime);

        if (beventEndedMessage)
        {
            beventEndedMessage = false;
            DoEventEnd();
        }
        if (beventStartedMessage)
        {
            beventStartedMessage = false;
            SetEventTimers();
        }
    }

    public void RemoveAds()
    {
        Singleton<CInAppManager>.Instance.PurchaseNonConsumable("30100_1");
    }
    public void WdsButtonClicked()
    {
        CObjectBehaviourSingleton<CUIManager>.Instance.RemovePage(CUIPage.EUIPageId.MAIN_MENU_PAGE);
        CObjectBehaviourSingleton<CUIManager>.Instance.AddPage(CUIPage.EUIPageId.WDS_ENTRY_STATE,null);
    }
    public void DailyBonus()
    {
        if (!Singleton<NetworkManager>.Instance.IsOnline || !CGameSettings.isDailyBonusGridLoaded)
        {
            CObjectBehaviourSingleton<CUIManager>.Instance.AddPage(CUIPage.EUIPageId.GENERIC_POPUP, ShowNetworkLostPopup);
            return;
        }
        CGameSettings.isDailyBonusFromMainMenu = true;
        CObjectBehaviourSingleton<CUIManager>.Instance.AddPage(CUIPage.EUIPageId.DAILY_BONUS_GRID, null);
    }
    public void HowToPlayButtonClicked()
    {
        //FTUE
        CGameFSM.Instance.CurrentGameMode = CGameFSM.EGameMode.HowToPlay;
        CObjectBehaviourSingleton<CUIManager>.Instance.RemovePage(CUIPage.EUIPageId.MAIN_MENU_PAGE);
        CObjectBehaviourSingleton<CUIManager>.Instance.AddPage(CUIPage.EUIPageId.HOW_TO_PLAY, null);
        Singleton<IXVANIAEventPost>.Instance.PostNavigationAction("FTUE_main_menu", "main_menu", "FTUE_screen", "");
    }
}
