/*
 * Drives one card in the team and inventory screens: it holds the card's inventory item, starts
 * and completes upgrade, train and sell processes through the CUserInventory singleton, and
 * overlays a progress bar with a countdown while a process runs. ShowProcessing is the shared
 * refresh step, called when a process starts, when it completes, and on each LateUpdate while a
 * process is active. It also computes the instant-finish cost stored in
 * m_currentGoldDeviationForInstant, which ProcessInstantlyClicked later charges in Dust, so the
 * charge reflects the last refresh. Selecting a card stores it in the static selectedCard, which
 * other screens such as the buy confirmation dialog read.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class CCardCDMHandler : MonoBehaviour
{   
	/// <summary>
	/// Static, so every card shares it; whichever card last ran OnSelectedThis is the one used.
	/// </summary>
	public static CCardCDMHandler selectedCard;		// This signifies if that card is selected
	public static long	selectedCard01ID;
	public static long	selectedCard02ID;	
	
	private CInventoryItem m_inventoryItem;
	public CCardData m_carddata;

    //UpgradeTime
    public GameObject           m_processingObject;
    public UILabel              m_deviationGoldLabel;
    public UILabel              m_processingLabel;
    public GameObject           m_InventorySlot;
    public GameObject           m_BuyInventorySlot;
    /// <summary>
    /// Instant-finish cost that ShowProcessing sets from the remaining time; it keeps its default
    /// of 0 until ShowProcessing has run with an inventory item.
    /// </summary>
    private int                 m_currentGoldDeviationForInstant;
	public UISlider  			m_ProgressBar;
	//UpgradeTime

    #region getter Setter functions:

    public CInventoryItem getInventoryItem()
    {
        return m_inventoryItem;
    }

    /// <summary>
    /// The selection branch only logs when CCardData is missing; when a_prevSelectedList is given,
    /// a_m_inventoryItem must not be null, because its placeholder id is read.
    /// </summary>
    public void setInventoryItem(CInventoryItem a_m_inventoryItem, List<long> a_prevSelectedList = null)
    {
        m_inventoryItem = a_m_inventoryItem;

        #region Selection Logik
        if (a_prevSelectedList != null)
        {

            CCardData a_cd = gameObject.GetComponent<CCardData>();

            if (a_cd == null)
            {
            	DebugUtils.Log("a_cd is null ", 8, DebugCategory.ALL); 
            }

            if (!a_prevSelectedList.Contains(m_inventoryItem.m_PlaceHolderId))
            {
                if (a_cd != null)
                {
                }
            }
            else if (a_cd != null)
            {
            }
        }
        #endregion
    }

    public CCardData getCardData()
    {
        if (m_carddata == null)
            m_carddata = GetComponent<CCardData>();
        return m_carddata;
    }

    public GameObject getGameObject()
    {
        return gameObject;
    }

    #endregion

	
	// Use this for initialization
	void Start() 
	{
        // NOTE: Incase this card is being shown in TeamManagmentUI or in Store UI we donont want a click event..

        if (CGameFSM.Instance != null && CGameFSM.Instance.CurrentState.m_stateEvent != CGameState.StateEvents.TEAMMANAGEMENT_STATE && CGameFSM.Instance.CurrentState.m_stateEvent != CGameState.StateEvents.STORE_STATE && CGameFSM.Instance.CurrentState.m_stateEvent != CGameState.StateEvents.WORLD_TOUR_TEAM_SELECT_STATE)
        {}
             
        // The state check above has no body, so caching CCardData is the only work done here.
        m_carddata = GetComponent<CCardData>();
	}

    void LateUpdate()
    {
        // && binds tighter than ||, so this runs when the team management page exists, when the
        // game is in the world-tour team select state, or when CGameSettings.trainCardtimer is
        // set.
        if (CTeamManagementNewPage.Instance != null || (CGameFSM.Instance != null && CGameFSM.Instance.CurrentState != null && CGameFSM.Instance.CurrentState.m_stateEvent == CGameState.StateEvents.WORLD_TOUR_TEAM_SELECT_STATE || CGameSettings.trainCardtimer == true))
        {
            if (getInventoryItem() != null)
            {
                if (getInventoryItem().m_process != CUserInventory.CardProcessor.None || CGameSettings.trainCardtimer)
                {
                    // trainCardtimer forces one refresh even after the process has ended: e.g.
                    // with m_process None and the flag true, the flag is cleared and
                    // ShowProcessing(None) hides the overlay, after which nothing is redrawn until
                    // another process starts.
                    if (getInventoryItem().m_process == CUserInventory.CardProcessor.None && CGameSettings.trainCardtimer == true)
                        CGameSettings.trainCardtimer = false;
                        
                    ShowProcessing(getInventoryItem().m_process);
                }
            }
        }
    }
    
	public void OnSelectedThis()
	{
		// The placeholder id is saved in the static selectedCard01ID only when the card has an
		// inventory item; otherwise the previous id stays.
		selectedCard = this;
		// The world-tour team select screen plays a different selection sound.
		if(CGameFSM.Instance.CurrentState.m_stateEvent != CGameState.StateEvents.WORLD_TOUR_TEAM_SELECT_STATE)
			CGameFSM.Instance.p_SoundManagerInstance.PlaySound (SoundType.sfx_cricket_cardBattle_card_select_01, 1, 1);
		else
			CGameFSM.Instance.p_SoundManagerInstance.PlaySound (SoundType.sfx_cricket_cardBattle_tab_select_03, 1, 1);

        
        if (selectedCard.getInventoryItem() != null)
            selectedCard01ID = selectedCard.getInventoryItem().m_PlaceHolderId;

	}
    #region  card processing functionality
    public void StartProcessingCard(CUserInventory.CardProcessor a_process, long a_placeholderID01, long a_placeholderID02 = -1)
    {
        // The inventory is updated first, then the card display is rebuilt from the item found by
        // a_placeholderID01, so that lookup must return an item.
        Singleton<CUserInventory>.Instance.ProcessInventory(a_process, a_placeholderID01, a_placeholderID02);
        if (gameObject != null)
        {
        gameObject.GetComponent<CCardData>().SetDataToCard( Singleton<CUserInventory>.Instance.GetInventoryItemByPlaceholderId(a_placeholderID01).m_Player , 0);
        }
        
        
        switch (a_process)
        { 
            case CUserInventory.CardProcessor.Upgrade:
				// Notifications announce the next tier or base level (current plus 1) and fire
				// after the seconds left until the item's end timestamp; other process types
				// schedule none.
				CLocalNotificationManager.p_GetInstance.NotifyUpgradedToTier(getInventoryItem().m_Player.m_DisplayName, getInventoryItem().m_Player.m_Tier + 1, MBSingleton<CGameTimer>.Instance.GetSecondsRemainingLeft(getInventoryItem().m_endTimeStamp), getInventoryItem().m_Player.m_Id);
                break;
            case CUserInventory.CardProcessor.Train:
                CLocalNotificationManager.p_GetInstance.NotifyPlayerTrainingCompleted(getInventoryItem().m_Player.m_DisplayName, getInventoryItem().m_Player.p_BaseLevel + 1, MBSingleton<CGameTimer>.Instance.GetSecondsRemainingLeft(getInventoryItem().m_endTimeStamp), getInventoryItem().m_Player.m_Id);
                break;
            default:
                break;
        }


        ShowProcessing(a_process);       
        if (CGameFSM.Instance.FTUEManager.GetStatus() == CFTUEManager.eFTUEStatus.ResultPageDetails)
        {
            // During the ResultPageDetails tutorial step, the processing overlays of these three
            // named cards stop forwarding drags to the scroll view; every other case re-enables
            // dragging.
            if (transform.name == "MyTeamUpgradableCard1" || transform.name == "MyTeamUpgradableCard2" || transform.name == "MyTeamCardOne")
            {
                if (m_processingObject != null)
                    m_processingObject.GetComponent<UIDragScrollView>().enabled = false;
            }
            else
            {
                m_processingObject.GetComponent<UIDragScrollView>().enabled = true;
            }
        }
        else
        {
            m_processingObject.GetComponent<UIDragScrollView>().enabled = true;
        }

        //Game Event Tracking
        Singleton<IXVANIAEventPost>.Instance.PostGameActions("card", a_process.ToString(), "" + getInventoryItem().m_Player.m_Id, "" + getInventoryItem().m_Player.CurrentLevel,
                                                           "" + Singleton<CUserInventory>.Instance.UserProfile.PlayerLevel, "0");
        //Game Event Tracking
    }

    public void CompleteProcessingCard(long a_placeholderID)
    {
        // The false argument is passed through to CUserInventory unchanged; the overlay is hidden
        // afterwards.
        CGameFSM.Instance.UserInventory.ProcessInventoryComplete(a_placeholderID, false);
        ShowProcessing(CUserInventory.CardProcessor.None);
    }
    #endregion
    
	public void ProcessInstantlyClicked()
	{
		// In either instant-finish tutorial step, the tutorial prompt is removed and a re-show is
		// scheduled on the team management page before the purchase itself is checked.
		if(CGameFSM.Instance.FTUEManager.TestConditions(CFTUEManager.eFTUEStatus.ResultPageDetails,
		                                                CFTUEManager.eFTUEState.ManageTrainInstant,CFTUEManager.eFTUEStateStatus.Executing) 
		   							||
		   	CGameFSM.Instance.FTUEManager.TestConditions(CFTUEManager.eFTUEStatus.ResultPageDetails,
		                                                CFTUEManager.eFTUEState.ManageCardUpgradeInstant,CFTUEManager.eFTUEStateStatus.Executing) 
		                                                )
		{
			CGameFSM.Instance.p_SoundManagerInstance.PlaySound (SoundType.sfx_cricket_cardBattle_panel_slide_01, 1, 1);
			CGameFSM.Instance.FTUEManager.EventRaiseForRemoval();
			m_processingObject.GetComponent<UIDragScrollView>().enabled = true;       
			CTeamManagementNewPage.Instance.StartCoroutine(CTeamManagementNewPage.Instance.FTUEEventRaiseForShowAfterDelay(0.0001f));
		}

        // The cost is compared with Dust and deducted from it; if the balance is too small,
        // nothing changes and an insufficient-silver popup is shown.
        if (Singleton<CUserInventory>.Instance.UserProfile.Dust >= m_currentGoldDeviationForInstant)
        {
            
            // Track Event
            String eventID = string.Empty;
            String buyCase = string.Empty;
            // eventID and buyCase label the process type for tracking; for Burn, buyCase stays
            // empty.
            if (getInventoryItem().m_process == CUserInventory.CardProcessor.Burn )
            {
                eventID = "sell";
            }
            else if (getInventoryItem().m_process == CUserInventory.CardProcessor.Train)
            {
                eventID = "train";
                buyCase = "skip_train";
            }
            else if (getInventoryItem().m_process == CUserInventory.CardProcessor.Upgrade)
            {
                eventID = "upgrade";
                buyCase = "skip_upgrade";
            }
            // Track Events

            CompleteProcessingCard(getInventoryItem().m_PlaceHolderId);
            MBSingleton<CGameTimer>.Instance.RemoveItemFromProcess(getInventoryItem(), true);
            DebugUtils.Log("Gold button clicked instant************");
            CLocalNotificationManager.p_GetInstance.CancelAllNotifications(getInventoryItem().m_Player.m_Id);
            Singleton<CUserInventory>.Instance.UserProfile.DeductDust(m_currentGoldDeviationForInstant);

            // The top bar is refreshed only outside these game modes, through
            // CTeamManagementNewPage.Instance.
            if (CGameFSM.Instance.CurrentGameMode != CGameFSM.EGameMode.WorldCup
                && CGameFSM.Instance.CurrentGameMode != CGameFSM.EGameMode.WorldTour
                && CGameFSM.Instance.CurrentGameMode != CGameFSM.EGameMode.OnlyBatting
				&& CGameFSM.Instance.CurrentGameMode != CGameFSM.EGameMode.Multiplayer
				&& CGameFSM.Instance.CurrentGameMode != CGameFSM.EGameMode.QuickMatch)
            {
                CTeamManagementNewPage.Instance.m_TopBarScriptScript.InitialiseGoldAndDust(Singleton<CUserInventory>.Instance.UserProfile.Gold, Singleton<CUserInventory>.Instance.UserProfile.Dust);
            }

            // The updated inventory and profile are saved through StorageManager; a wait page is
            // added unless the game runs as the PC build or loads only from local data.
            Singleton<StorageManager>.Instance.UpdateCommonCollection(LoadUpdateNetworkCall.UpdateInventoryAndUserProfile);

            if (!CDebugSettings.Instance.RunningForPCBuild && !CDebugSettings.Instance.m_bLoadOnlyFromLocal)
                 CObjectBehaviourSingleton<CUIManager>.Instance.AddPage(CUIPage.EUIPageId.NETWORK_CALLBACK_WAIT, null);

            //Track Timings Event            
            Singleton<IXVANIAEventPost>.Instance.PostTimings(buyCase, MBSingleton<CGameTimer>.Instance.GetSecondsRemainingLeft(getInventoryItem().m_endTimeStamp), "card", "" + getInventoryItem().m_Player.m_Id);

            // Cost Event
            Singleton<IXVANIAEventPost>.Instance.PostInAppCurrencyInfo("silver", "" + m_currentGoldDeviationForInstant, "time_skipped", "consumable", buyCase, "" + Singleton<CUserInventory>.Instance.UserProfile.Gold, "" + Singleton<CUserInventory>.Instance.UserProfile.PlayerLevel, 1, "" + getInventoryItem().m_Player.m_Id, "1", "" + getInventoryItem().m_Player.CurrentLevel);
            CGameFSM.Instance.p_SoundManagerInstance.PlaySound (SoundType.sfx_cricket_cardBattle_panel_slide_01, 1, 1);
        }
        // Popup to buy Silver
        else
        {
            CTeamManagementNewPage.Instance.ShowErrorPopupForInsufficientSilver();
        }
    }

	/// <summary>
	/// Waits one frame before raising the tutorial show event.
	/// </summary>
	IEnumerator ShowFTUEScreenAfterProcessInstantClicked()
	{
		yield return null;		
		CGameFSM.Instance.FTUEManager.EventRaiseForShow();		
	}

    public void setAsCard()
    {
        // Hides both slot objects so the object shows only the card.
        m_InventorySlot.SetActive(false);
        m_BuyInventorySlot.SetActive(false);
    }

    public void ShowProcessing(CUserInventory.CardProcessor a_process)
    {
        // The overlay is activated first so the label and progress bar can be updated; the None
        // case below turns it off again.
        if (!m_processingObject.gameObject.activeInHierarchy)
        {
            m_processingObject.gameObject.SetActive(true);
        }

        switch (a_process)
        { 
            case CUserInventory.CardProcessor.None:
                 m_processingObject.gameObject.SetActive(false);
                 break;
            case CUserInventory.CardProcessor.Upgrade:
                 m_processingLabel.text = "Upgrading ";
                 if (CGameFSM.Instance.FTUEManager.GetStatus() == CFTUEManager.eFTUEStatus.ResultPageDetails)
                 { 
					// While upgrading in the ResultPageDetails tutorial step, dragging from the
					// overlay is disabled.
					UIDragScrollView l_DragScroller = m_processingObject.GetComponent<UIDragScrollView>();
					if (l_DragScroller != null)
                        l_DragScroller.enabled = false;
                 }
                break;
            case CUserInventory.CardProcessor.Train:
                m_processingLabel.text = "Training ";
                break;
            case CUserInventory.CardProcessor.Burn:
                m_processingLabel.text = "Selling ";
                break;
        }

        
        if (getInventoryItem() != null)
        {
			// Progress comes from the start and end timestamps; the time left is then appended
			// after the process label set above, e.g. "Training " followed by the remaining time.
			float l_progressValue = MBSingleton<CGameTimer>.Instance.GetProgressValue(getInventoryItem().m_startTimeStamp, getInventoryItem().m_endTimeStamp);
			m_ProgressBar.value = l_progressValue;
            
            // The instant cost is looked up from the remaining time in minutes (seconds divided by
            // 60) and shown on the gold label when that label is present.
            m_currentGoldDeviationForInstant = Singleton<CMasterTables>.Instance.EconomyValuesInstance.GetGoldDeviation((MBSingleton<CGameTimer>.Instance.GetSecondsRemainingLeft(getInventoryItem().m_endTimeStamp) / 60));
            m_processingLabel.text += "" + MBSingleton<CGameTimer>.Instance.GetTimeLeft(getInventoryItem().m_endTimeStamp);
			if(m_deviationGoldLabel != null)
			{
				m_deviationGoldLabel.text = "" + m_currentGoldDeviationForInstant;
			}
        }
    }
}
