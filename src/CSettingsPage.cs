using UnityEngine;

// Represents the settings page & its UI
public class CSettingsPage : CUIPage
{
	public UIToggle	m_MusicOn;
	public UIToggle	m_MusicOff;
	public UIToggle	m_SFXOn;
	public UIToggle	m_SFXOff;
	
	public UIToggle m_GamePadControlesOn;
	public UIToggle m_GamePadControlesOff;
	
	public UILabel m_MusicLabel;
	public UILabel m_SFXLabel;
	public UILabel m_GamePadControlesLable;
	
	public GameObject m_GamePadControles;
	
	private bool m_AllowGamePadToggle = false;
	public CInAppPopUpScript m_InAppPopupScript;
	public GameObject m_DisabledGamepadToggleButton;
    public GameObject m_InformationPanel;
    public GameObject m_settingPanel;
    public CTopBarScript m_TopBarScriptScript;
    static CSettingsPage m_SettingPage;
    /// <summary>
    /// Restore Purchase.
    /// </summary>
    private enum RestorePurchaseStates
    {
        None=0,
        RestorePurchaseOngoing = 1,
        RestorePurchaseFailed = 2,
        RestorePurchaseCompleted = 3

    }

    /// <summary>
    /// Gets the instance.
    /// </summary>
    /// <value>The instance.</value>
    public static CSettingsPage Instance
    {
        get {
            return m_SettingPage;
        }
    }

	private CGameSoundManager m_SoundManagerInstance;

	private CGameSoundManager p_SoundManagerInstance
	{
		get
		{					
			if( m_SoundManagerInstance != null ) return m_SoundManagerInstance;			
			return m_SoundManagerInstance = CGameSoundManager.GetSoundManagerInstance();
		}
	}
    public GameObject m_RestorePurchaseGameObject;


    private RestorePurchaseStates m_CurrentRestorePurchaseState;
    public override void Initialize()
    {
        base.Initialize();
        m_PageId = EUIPageId.SETTINGS_PAGE;										// SETTING PAGE ID
    }
    protected override void OnStart()                                                   // CALLED WHEN OBJECT IS INSTANTIATED EVERY TIME
    {
        m_SettingPage = this;
        m_CurrentRestorePurchaseState = RestorePurchaseStates.None;
        base.OnStart();

        if (m_TopBarScriptScript != null)
        {
            m_TopBarScriptScript.UpdateTopBar(true);
        }
        m_RestorePurchaseGameObject.SetActive(false);

        SetUpSettingsPage();
    }

    protected override void OnStop()
    {
        base.OnStop();
        m_CurrentRestorePurchaseState = RestorePurchaseStates.None;

    }


    void OnNetworkLost(params System.Object[] args)
    {
        DebugUtils.Log("Network Was Lost");
        if (m_CurrentRestorePurchaseState == RestorePurchaseStates.RestorePurchaseOngoing)
        {
            //Deactivate the Purchase Communication
            m_InAppPopupScript.DeactiveMainHolder();
            CObjectBehaviourSingleton<CUIManager>.Instance.AddPage(EUIPageId.GENERIC_NETWORK_ERROR_POPUP, ShowNetworkError);
            m_CurrentRestorePurchaseState = RestorePurchaseStates.RestorePurchaseFailed;
        }
    }
	
	public void SetUpSettingsPage()
	{
	    if (p_SoundManagerInstance.m_PlayMusic)
		{
			m_MusicOn.value		= true;
			m_MusicOff.value	= false;
			m_MusicLabel.text = "ON";
			p_SoundManagerInstance.m_PlayMusic = true;
		}
		else
		{
			m_MusicOn.value		= false;
			m_MusicOff.value	= true;
			m_MusicLabel.text = "OFF";
			p_SoundManagerInstance.m_PlayMusic = false;	
		}
		if (p_SoundManagerInstance.m_PlaySound)
		{
			m_SFXOn.value		= true;
			m_SFXOff.value		= false;
			m_SFXLabel.text = "ON";
			p_SoundManagerInstance.m_PlaySound = true;
		}
		else
		{
			m_SFXOn.value		= false;
			m_SFXOff.value		= true;	
			m_SFXLabel.text = "OFF";
			p_SoundManagerInstance.m_PlaySound = false;
		}
		
		if(!CDebugSettings.Instance.RunningForPCBuild)
		{
			m_GamePadControles.SetActive(false);
		}
		else
		{
		}
	}
	
	/// <summary>
	/// Effective URLs take their parameters in a posculiar fashion.
	/// Spaces must be represented by "%20" instead of by "+".
	/// WWW.EscapeURL is close, but it uses "+" instead of "%20".
	/// This method replaces those instances with the proper representations.
	/// </summary>
	/// <param name="url">The unescaped URL.</param>
	/// <returns>The properly escaped URL.</returns>
	private string MyEscapeURL (string url)
	{
    	return WWW.EscapeURL(url).Replace("+","%20");
	}
	
	/// <summary>
	/// Support send email callback.
	/// Sends a pre-addressed and pre-populated email to 
	/// the player's email client of choice.
	/// </summary>
	public void SupportSendEmail()
	{
		string email 			= "support@game-help.example";
		string strDeviceModel 	= SystemInfo.deviceModel;
		string strSystemInfo 	= SystemInfo.operatingSystem;
		string strPlayerUserName = PlayerPrefs.GetString("loginId",string.Empty);
		string strEmail 			= PlayerPrefs.GetString("loginEmail",string.Empty);
		string strGameVersion 		= Application.version;
		string subject 			= MyEscapeURL("ICC Pro Cricket Support : "+strPlayerUserName);
		string body 			= MyEscapeURL("Kindly do not edit any of the following fields\r\nName(Optional) :\r\nUserName : "+strPlayerUserName+
		                                                               		"\r\nRegistered Email Id : "+strEmail+"\r\nDevice Model : "+strDeviceModel+
		                                                               		"\r\nOperating System : "+strSystemInfo+
		                                                               		"\r\nGame Version : "+strGameVersion+
		                                                               		"\r\nType Issue Here:\r\n\r\n\r\n\r\n");  
        Application.OpenURL("mailto:" + email + "?subject=" + subject + "&body=" + body);
		CGameFSM.Instance.SoundManager.PlaySound(SoundType.old_button_over_effect,1.0f,1.0f);
		
		Singleton<IXVANIAEventPost>.Instance.PostNavigationAction(	"contact_us_button","MAINMENU_STATE",
																				"contact_us","contact_us");
	}
	
	protected override void OnGameUpdate(float a_fDeltaTime)												// CALLED WHEN OBJECT IS INSTANTIATED EVERY FRAME
	{
		base.OnGameUpdate (a_fDeltaTime);
	}
	public void MusicOnOff()
	{
		m_MusicOn.value = m_MusicOff.value;
		m_MusicOff.value = !m_MusicOn.value;
		if(m_MusicOn.value)
		{
			p_SoundManagerInstance.m_PlayMusic = true;
			m_MusicLabel.text = "ON";
			p_SoundManagerInstance.PlayBackgroundMusic();
		}
		else
		{
			p_SoundManagerInstance.m_PlayMusic = false;
			m_MusicLabel.text = "OFF";
			p_SoundManagerInstance.StopBackgroundMusic();
		}
		
	}
	public void SFXOnOff()
	{
		m_SFXOn.value = m_SFXOff.value;
		m_SFXOff.value = !m_SFXOn.value;
		if(m_SFXOn.value)
		{
			p_SoundManagerInstance.m_PlaySound = true;
			m_SFXLabel.text = "ON";
			p_SoundManagerInstance.PlaySound(SoundType.old_button_over_effect,1.0f,1.0f);
		}
		else
		{
			p_SoundManagerInstance.m_PlaySound = false;
			m_SFXLabel.text = "OFF";
		}
		
	}
	
	public void GamePadControlesOnOff()
	{
		if(!m_AllowGamePadToggle)
		{
			return;	
		}
		m_GamePadControlesOn.value = m_GamePadControlesOff.value;
		m_GamePadControlesOff.value = !m_GamePadControlesOn.value;
				
		if(m_GamePadControlesOn.value)
		{		
			m_GamePadControlesLable.text = "ON";
			PlayerPrefs.SetString("ShowGamePadControles","true");
			CGameSettings.m_ShowGamePadControls = true;
		}
		else
		{			
			m_GamePadControlesLable.text = "OFF";
			PlayerPrefs.SetString("ShowGamePadControles","false");
			CGameSettings.m_ShowGamePadControls = false;
		}
	}

    public void OnToggleMusicClicked()
    {
        p_SoundManagerInstance.PlaySound(SoundType.old_button_over_effect, 1.0f, 1.0f);
        CGameSettings.IsMusicToggleOn = !CGameSettings.IsMusicToggleOn;
        p_SoundManagerInstance.ToggleMusic();
    }
	
	public void OnRestorePurchaseClicked()
	{
		DebugUtils.Log("OnRestorePurchaseClicked BUTTON CLICKED !!!!");
		if(Singleton<NetworkManager>.Instance.IsOnline && Singleton<UserManager>.Instance.IsLoggedin)	 
		{
			DebugUtils.Log("OnRestorePurchaseClicked BUTTON CLICKED WaitForInAppResponse !!!!");
			m_InAppPopupScript.WaitForInAppResponse("12500_1", string.Empty);

			if(Singleton<CInAppManager>.Instance != null)
			{
				DebugUtils.Log("OnRestorePurchaseClicked BUTTON CLICKED RestoreTransaction !!!!");
				Singleton<CInAppManager>.Instance.RestoreTransaction();
				m_CurrentRestorePurchaseState = RestorePurchaseStates.RestorePurchaseOngoing;
			}
			else
			{
				m_InAppPopupScript.ErrorInAppResponse("Could not complete transaction. Please try later.");
			}
		}
		else if(Singleton<NetworkManager>.Instance.IsOnline && !Singleton<UserManager>.Instance.IsLoggedin) 
		{
			CGameFSM.Instance.CurrentGameMode = CGameFSM.EGameMode.None;
			CGameFSM.Instance.CheckIfLoggedInOrNot(true);
		}
		else
		{
			CObjectBehaviourSingleton<CUIManager>.Instance.AddPage(EUIPageId.GENERIC_NETWORK_ERROR_POPUP, ShowNetworkError);
		}
        p_SoundManagerInstance.PlaySound(SoundType.old_button_over_effect, 1.0f, 1.0f);
    }
    public void OnGooglePlusClick()
    {
        DebugUtils.Log("Google Plus BUTTON PRESSED ON SETTINGS PAGE !!!");
    }
    public void OnFaceBookPlusClick()
    {
        DebugUtils.Log("Facebook BUTTON PRESSED ON SETTINGS PAGE !!!");
        GameFSM.OnSettingsFaceBookButtonClick();

    }



    public void OnNextButtonPressed()
    {
        DebugUtils.Log("NEXT BUTTON PRESSED ON SETTINGS PAGE !!!");
    }

    public void OnBackButtonPressed()
    {
        DebugUtils.Log("BACK BUTTON PRESSED ON SETTINGS PAGE !!!");
        GameFSM.OnSettingsButtonBack();
    }


    public void OnRestorePurchasedResponse(object[] a_arrObj)
    {

        if (m_CurrentRestorePurchaseState == RestorePurchaseStates.RestorePurchaseOngoing)
        {
            DebugUtils.Log("OnRestorePurchasedResponse 111 Called");
            string strID = string.Empty;
            bool bStatus = false;
            string strErrorMsg = string.Empty;
            if (a_arrObj.Length >= 2)
            {
                strID = a_arrObj[0].ToString();
                bStatus = (bool)a_arrObj[1];
            }
        }
    }

    void UnlockWorldCupMode()
    {
        CGameFSM.Instance.m_IsWorldCupPurchased = true;
        Singleton<StorageManager>.Instance.UpdateGameCollection(LoadUpdateNetworkCall.UpdateUserWorldCUPDataRC, true);
    }

    public void ShowNetworkError(CUIPage a_Page)
    {
        CGenericNetworkErropPopupupPage networkErrorPopup = a_Page as CGenericNetworkErropPopupupPage;
        networkErrorPopup.ShowPopUp("Internet Connectivity Lost, Please go online to restore purchase", CGenericNetworkErropPopupupPage.eMessageType.Error,
                                    "Internet Connectivity Lost", false);
        networkErrorPopup.m_OkButton.SetActive(false);
        networkErrorPopup.m_RetryButton.SetActive(true);
    }

    public void ShowNotLogInError(CUIPage a_Page)
    {
        CGenericNetworkErropPopupupPage networkErrorPopup = a_Page as CGenericNetworkErropPopupupPage;
        networkErrorPopup.ShowPopUp("You are currently not logged in, Please login to restore purchase", CGenericNetworkErropPopupupPage.eMessageType.Error,
                                    "Not Logged In", false);
        networkErrorPopup.m_RetryButton.SetActive(false);
    }

    public void OnSimulateButtonClicked()
    {
        CCameraSetting.m_SwitchInGameCamera = !CCameraSetting.m_SwitchInGameCamera;
        // Player Pref to know if the player is switching
        if (CCameraSetting.m_SwitchInGameCamera)
            PlayerPrefs.SetInt("PlayerHasSwitchedInGameCamera", 1);
        else
            PlayerPrefs.SetInt("PlayerHasSwitchedInGameCamera", 0);

        CObjectBehaviourSingleton<CCameraModuleHandler>.Instance.SetCamera();
        GameFSM.OnSimulateButtonClicked();
    }
    public void OnInformationClick( )
    {
        Debug.Log("Information clicked!");
        m_settingPanel.SetActive(false);
        m_InformationPanel.SetActive(true);
        CGameFSM.Instance.SoundManager.PlaySound(SoundType.old_button_over_effect, 1.0f, 1.0f);
    }

    public void OnBackButtonInInformation(  )
    {
        m_settingPanel.SetActive(true);
        m_InformationPanel.SetActive(false);
        CGameFSM.Instance.SoundManager.PlaySound(SoundType.sfx_cricket_procricket_button_press1_03, 1.0f, 1.0f);
    }
}
