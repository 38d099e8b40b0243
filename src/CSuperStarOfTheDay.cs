/*
 * Shows the superstar-of-the-day offer page. It copies header texts, a refresh time and per-card
 * player, tier and price data from CSuperStarOfTheDayValue.Instance onto labels and card scripts,
 * then counts down to the refresh time every frame. DefaultLogic fills the page once the header
 * text is ready. ConnectionLost decides whether to show a connection-lost panel when the page is
 * opened from the store. While the page is enabled, OnEnable and CheckIfConnectionLost call each
 * other about once a second, and the button handlers remove the page through CUIManager.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class CSuperStarOfTheDay : CUIPage
{
    //declaring btn variables
    public UILabel m_HeaderText, m_Note1, m_Note2, m_Timer;
    public GameObject m_CardGrid;
    public static CSuperStarOfTheDay Instance;
    string a_strJson;
    /// <summary>
    /// Refresh time parsed by DefaultLogic. It stays default(DateTime) until then, and LateUpdate
    /// takes that value as the signal to skip the countdown.
    /// </summary>
    DateTime dt;
    /// <summary>
    /// Card objects are filled by index, so this list must hold at least as many entries as
    /// CardsDetails, each with a CSuperStarOfTheDayCards component.
    /// </summary>
    public List<GameObject> m_Cards;
    public GameObject m_Stod_popup;
    public GameObject m_Warning_popup;
    public GameObject m_ConnectionLost;
    public GameObject m_successfullPopUp;
    public GameObject Timer;
    public GameObject BuySilverBtn;

    public override void Initialize()
    {
        base.Initialize();

        // Set Instance of SotD
        Instance = this;

        // The offer is filled and shown only when online and the values flag is set. Otherwise
        // only the warning popup is hidden, and the other panels keep their state.
        if (Singleton<NetworkManager>.Instance.IsOnline && CGameSettings.isSuperStarOfTheDayValues)
        {
            StartCoroutine(DefaultLogic());
            m_Warning_popup.SetActive(false);
            m_Stod_popup.SetActive(true);
        }
        else
        {
            m_Warning_popup.SetActive(false);
        }

        if (CGameFSM.Instance.CurrentState.m_stateEvent == CGameState.StateEvents.MAINMENU_STATE)
        {
            m_successfullPopUp.SetActive(false);
        }

        StartCoroutine(ConnectionLost());

    }

    /// <summary>
    ///  This checks connection status while opening of the page
    /// </summary>
    /// <returns></returns>
    IEnumerator ConnectionLost()
    {
        // Yields one frame at a time until the state machine exists, because the checks below read
        // its current state.
        while (CGameFSM.Instance == null)
        {
            yield return null;
        }

        //Connection lost popup pop ups while entering from Store

        if (CGameFSM.Instance.CurrentState.m_stateEvent == CGameState.StateEvents.STORE_STATE)
        {
            if (!Singleton<NetworkManager>.Instance.IsOnline || !CGameSettings.isSuperStarOfTheDayValues)
            {
                m_ConnectionLost.SetActive(true);
                yield break;
            }

        }

        if (CGameFSM.Instance.CurrentState.m_stateEvent == CGameState.StateEvents.STORE_STATE)
        {
            m_ConnectionLost.SetActive(false);
            // An empty header means DefaultLogic has not filled the page yet, so the panel stays
            // up until a later pass finds text.
            if (string.IsNullOrEmpty(m_HeaderText.text))
            {
                m_ConnectionLost.SetActive(true);
            }

        }

    }

    /// <summary>
    /// This checks connection status while opening of the page
    /// </summary>
    private void CheckIfConnectionLost()
    {
        // Re-running OnEnable schedules this method again one second later. The check therefore
        // repeats about once a second until OnDisable or the close button cancels the invoke.
        OnEnable();
	    
    }
    /// <summary>
    /// This is invoked each time when the pre fab which has this script is made active
    /// </summary>
	void OnEnable()
	{
        
        StartCoroutine(ConnectionLost());

        Invoke("CheckIfConnectionLost",1.0f);

		if(CGameFSM.Instance.CurrentState.m_stateEvent == CGameState.StateEvents.STORE_STATE)
        {
            // From the store, DefaultLogic starts here only when offline or lacking values, which
            // is the case Initialize skips. It still waits for a header text before filling
            // anything.
            if (!Singleton<NetworkManager>.Instance.IsOnline || !CGameSettings.isSuperStarOfTheDayValues)
            {
                StartCoroutine(DefaultLogic());
            }
        }
	}

    void OnDisable()
    {
        StopCoroutine(ConnectionLost());
         CancelInvoke("CheckIfConnectionLost");
    }

    protected override void OnStart()
    {
        base.OnStart();
    }

    #region ExistingLogic

    /// <summary>
    /// while page opens only default values are fetched
    /// </summary>
    /// <returns></returns>
    IEnumerator DefaultLogic()
    {
        // Polls every frame until the values object has a header text. Instance is read on each
        // pass, so that object must exist by then.
        while (CSuperStarOfTheDayValue.Instance.HeaderText == null)
        {
            yield return null;
        }

        m_HeaderText.text = CSuperStarOfTheDayValue.Instance.HeaderText.ToUpper();
        m_Note1.text = CSuperStarOfTheDayValue.Instance.SubHeaderText;
        m_Note2.text = CSuperStarOfTheDayValue.Instance.DisclaimerText;

        // Parsing uses the current culture's date format. Once dt is set, LateUpdate starts the
        // countdown.
        dt = DateTime.Parse(CSuperStarOfTheDayValue.Instance.RefreshTime);

         // lvl is declared outside the loop, so a tier matching none of the names keeps the
         // previous card's level, or 1 for the first card. For tiers gold and then an unknown one,
         // both cards get level 6.
         int lvl = 1;
        for (int i = 0; i < CSuperStarOfTheDayValue.Instance.CardsDetails.Count; i++)
        {
            // Get the card script
            CSuperStarOfTheDayCards cckScript = m_Cards[i].GetComponent<CSuperStarOfTheDayCards>();

            if (CSuperStarOfTheDayValue.Instance.CardsDetails[i].tier.ToLower() == "legendary")
            {
                lvl = 12;
            }
            else if (CSuperStarOfTheDayValue.Instance.CardsDetails[i].tier.ToLower() == "platinum")
            {
                lvl = 9;
            }
            else if (CSuperStarOfTheDayValue.Instance.CardsDetails[i].tier.ToLower() == "gold")
            {
                lvl = 6;
            }
            else if (CSuperStarOfTheDayValue.Instance.CardsDetails[i].tier.ToLower() == "silver")
            {
                lvl = 3;
            }
            else if (CSuperStarOfTheDayValue.Instance.CardsDetails[i].tier.ToLower() == "bronze")
            {
                lvl = 0;
            }

            cckScript.SetDataToCard(Singleton<CUserInventory>.Instance.GetNewPlayerDataFromID(CSuperStarOfTheDayValue.Instance.CardsDetails[i].playerId, lvl), 0);

            // A discount of zero or less shows only the original price. Otherwise, with original
            // 500 and discount 400, the old label reads "[s]500[/s]" (NGUI strike-through markup)
            // and the current label reads 400.
            if (CSuperStarOfTheDayValue.Instance.CardsDetails[i].discountPrice <= 0)
            {
                cckScript.m_discountObj.SetActive(false);
                cckScript.m_CurrentPrice.text = CSuperStarOfTheDayValue.Instance.CardsDetails[i].originalPrice.ToString();
            }

            else
            {
                cckScript.m_discountObj.SetActive(true);
                cckScript.m_OldPrice.text = "[s]" + CSuperStarOfTheDayValue.Instance.CardsDetails[i].originalPrice.ToString() + "[/s]";
                cckScript.m_CurrentPrice.text = CSuperStarOfTheDayValue.Instance.CardsDetails[i].discountPrice.ToString();
            }
        }

    }

    #endregion ExistingLogic

    override protected void OnStop()
    {
        base.OnStop();
    }

    #region BUTTONHADLERS
    /// <summary>
    ///ON CLICK ON CLOSE BUTTON POPUP WILL CLOSE
    /// </summary>
    public void OnCloseButtonClicked()
	{

        // Cancelling first stops the once-a-second recheck together with the page.
        CancelInvoke("CheckIfConnectionLost");

        CObjectBehaviourSingleton<CUIManager>.Instance.RemovePage(EUIPageId.SUPERSTAR_OF_THE_DAY);

        System.GC.Collect();

        CGameSoundManager.GetSoundManagerInstance().PlaySound(SoundType.old_button_over_effect, 1, 1);


        if (CGameFSM.Instance.CurrentState.m_stateEvent == CGameState.StateEvents.STORE_STATE)
        {
            Singleton<IXVANIAEventPost>.Instance.PostNavigationAction("SOTD_Popup Close", "STORE_STATE", "SOTD_popup", "SOTD_popup");
        }
        else
        {
            Singleton<IXVANIAEventPost>.Instance.PostNavigationAction("SOTD_Popup Close", "MAINMENU_STATE", "SOTD_popup", "SOTD_popup");
        }
	}
    #endregion  BUTTONHANDLERS
    private void LateUpdate()
    {

        if (dt == default(DateTime))
        {
            return;
        }

        bool response;
        // Refreshed every frame once dt is set. A false response means no time is left, so the timer is hidden
        // and the buy button is moved to x = 0.
        m_Timer.text = " " + MBSingleton<CGameTimer>.Instance.GetTimeLeftForSOTD(dt.ToUniversalTime(), out response);

        if (!response)
        {
            Timer.SetActive(false);
            BuySilverBtn.transform.position = new Vector3(0, BuySilverBtn.transform.position.y, BuySilverBtn.transform.position.z);

        }
    }
    public void OnPopOkButtonClicked()
    {
        CObjectBehaviourSingleton<CUIManager>.Instance.RemovePage(EUIPageId.SUPERSTAR_OF_THE_DAY);
        m_Warning_popup.SetActive(false);
        m_Stod_popup.SetActive(true);
        System.GC.Collect();

        // The store state and game mode are set, with the Silver start page chosen, before
        // MainMenuCallBack is called.
        CGameFSM.Instance.m_stateEventCardDeckManagement = CGameState.StateEvents.STORE_STATE;
        CGameFSM.Instance.CurrentGameMode = CGameFSM.EGameMode.Store;
        CGameFSM.Instance.GetStateByTransitionEvent<CStoreState>(CGameState.StateEvents.STORE_STATE).SetDirectlyFor(CStoreState.StartPage.Silver);
        CGameFSM.Instance.MainMenuCallBack();
        
    }

    public void OnPopOkMail()
    {
        m_Warning_popup.SetActive(false);
        CObjectBehaviourSingleton<CUIManager>.Instance.RemovePage(EUIPageId.SUPERSTAR_OF_THE_DAY);
        System.GC.Collect();

        if (CGameFSM.Instance.CurrentState.m_stateEvent == CGameState.StateEvents.STORE_STATE)
        {
            m_Stod_popup.SetActive(true);
        }
    }
	
	    public void OksuccessfullPopUp()
    {
        // Hides the success popup before removing the page, like the other confirm handlers.
        m_successfullPopUp.SetActive(false);
        CObjectBehaviourSingleton<CUIManager>.Instance.RemovePage(EUIPageId.SUPERSTAR_OF_THE_DAY);
        System.GC.Collect();       
    }
}
