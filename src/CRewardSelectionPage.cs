using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/**
 * @brief To get Card reward Selection handle at end of Every match
 */
public class CRewardSelectionPage : MonoBehaviour
{
    /// <summary>
    /// Set in OnEnable, so Instance stays null until the page has been enabled once. After that it
    /// keeps pointing at the last instance enabled.
    /// </summary>
    private static CRewardSelectionPage instance = null;
    public static CRewardSelectionPage Instance
    {
        get { return instance; }
    }

    #region PUBLIC_VARIABLES
    public GameObject m_openAllButton;

    public GameObject thisPopup;
    public UILabel m_headingLabel;
    public UILabel m_BottomLabel;
    public CWorldTourAndCupResultsPage m_TourCupResultInstance;


    public List<CCardData> m_lstUISelectionCards = new List<CCardData>();
    public List<CPlayerData> m_lstSelectedPlayerCards = new List<CPlayerData>();

    /// <summary>
    /// Indexed by the same id as m_lstUISelectionCards and the reward player list, so all three
    /// must stay in the same order.
    /// </summary>
    public List<CFlipCard> m_lstFlipCards = new List<CFlipCard>();
    #endregion

    #region PRIVATE_VARIABLES

    private UIGrid m_grid;

    private List<CPlayerData> m_lstRewardPlayers = new List<CPlayerData>();

    private int m_selectableCount;

    private bool m_isClosing = false;
    /// <summary>
    /// Only GetRefrences sets this, so the grid lookup runs at most once per instance.
    /// </summary>
    private bool m_hasRefrences = false;
    #endregion;

    #region UNITY_CALLBACKS
    /// <summary>
    /// reward card get reset on every time its enabled.
    /// </summary>
    void OnEnable()
    {
        instance = this;
        // Clears leftovers from the last reward, so a new show never counts picks from an earlier
        // popup.
        m_lstRewardPlayers.Clear();
        m_lstSelectedPlayerCards.Clear();
        m_selectableCount = 0;
        m_isClosing = false;
        // to set all card face down
        for (int id = 0; id < m_lstFlipCards.Count; id++)
        {
            m_lstFlipCards[id].FaceDown();
        }
    }
    #endregion
    #region PRIVATE_METHODS
    private void GetRefrences()
    {
        if (!m_hasRefrences)
        {
            m_grid = GetComponentInChildren<UIGrid>();
            if (m_grid)
            {
                // Passing true includes inactive children, so cards hidden at that moment still
                // get their list slot.
                m_lstUISelectionCards = m_grid.GetComponentsInChildren<CCardData>(true).ToList();
                m_lstFlipCards = m_grid.GetComponentsInChildren<CFlipCard>(true).ToList();
            }
            m_hasRefrences = true;
        }
    }
    #endregion

    #region PUBLIC_METHODS

    /// <summary>
    /// This method is called before entering the page
    /// </summary>
    public void DoBeforeEntering()
    {
    }

    /// <summary>
    /// This method is called before exiting the page
    /// </summary>
    public void DoBeforeExiting()
    {
    }

    public void ExitPage()
    {

    }

    /// <summary>
    /// This method trigger when show popup is called from cuiManager or any script
    /// </summary>
    /// <param name="a_selectableCount">a_selectableCount is Number of reward to card</param>
    /// <param name="a_RandomFivePlayerList">this list to be display on front</param>
    public void RewardSelectionShow(int a_selectableCount, List<CPlayerData> a_RandomFivePlayerList)
    {
        thisPopup.SetActive(true);                          // reward screen pop up loaded on script calling
        m_selectableCount = a_selectableCount;              // selectableCount the amount of reward to card   
        // Keeps the caller's list itself, not a copy; later changes by the caller show up here.
        m_lstRewardPlayers = a_RandomFivePlayerList; // player Data are the cards to display means to reward player into inventory

        // set  on the front Side of the reward card with opponent id
        for (int id = 0; id < a_RandomFivePlayerList.Count; id++)
        {
            m_lstFlipCards[id].gameObject.GetComponent<RewardCard>().id = id;
        }

        // to set the Cards creation and the text based on the selectableCount

        if (a_selectableCount == 5)
        {
            NGUITools.SetActive(m_openAllButton, true);
            m_headingLabel.text = "PICK ALL FREE CARDS FROM THIS CARDPACK!";
            m_BottomLabel.text = "These cards will be added to your inventory";
        }
        else if (a_selectableCount == 2)
        {
            NGUITools.SetActive(m_openAllButton, false);
            m_headingLabel.text = "PICK ANY TWO FREE CARDS!";
            m_BottomLabel.text = "These cards will be added to your inventory";
        }
        else if (a_selectableCount == 1)
        {
            NGUITools.SetActive(m_openAllButton, false);
            m_headingLabel.text = "PICK ANY ONE FREE CARD!";
            m_BottomLabel.text = "This card will be added to your inventory";
        }

    }
    /// <summary>
    /// shows all 5 card to give to player button will show only in cardPack legendary
    /// Reward cards all will give to user
    /// </summary>
    public void OpenAllButtonClicked()
    {
        // to show card in
        if (m_selectableCount > 0 && !m_isClosing)
        {
            // The count is zeroed before the rewards are given, so the check below always passes
            // and a second click is ignored.
            m_selectableCount = 0;
            if (m_selectableCount <= 0)     // means if player alread get reward
            {
                // Only the result of the last card is kept, so an earlier card that went to the
                // inbox is not reported when the last one fits.
                bool allCardsWentToInventory = false;
                foreach (CPlayerData playerData in m_lstRewardPlayers)
                {
                    // to update and reward new card to player if there is space in player inventory
                    allCardsWentToInventory = CUserInventory.Instance.RewardPlayerNewCard(playerData);
                    // last card remaining should set to 0 if there is any lvl up that should set to start from 0 with matching xp for that lvl
                    playerData.m_BattingLevel = playerData.m_BattingLevel - (playerData.m_BattingLevel % 3);
                    playerData.m_BowlingLevel = playerData.m_BowlingLevel - (playerData.m_BowlingLevel % 3);
                }

                // One save after all cards, not one per card, so the inventory, mail and profile
                // are saved together.
                StorageManager.Instance.UpdateCommonCollection(
                    LoadUpdateNetworkCall.UpdateUserMailInventoryProfile);
                
                // to flip the card in all Flip card and set FTUE controll for all cards
                foreach (CFlipCard cardtobeFliped in m_lstFlipCards)
                {
                    // Open all flips every card through its click handler. The single-pick path
                    // below only sets isFaceUp.
                    cardtobeFliped.OnCardClicked();
                }  

                NGUITools.SetActive(m_openAllButton, false);   // at 5 card flipping showAll button disable after clicking
                // to disable all Bottom buttons after coroutine ends
                StartCoroutine(DelayBeforeClose(allCardsWentToInventory));    //called to disable all card after a while
            }           
        }
    }
    /// <summary>
    /// this method is to show all card from list of playerData and assign to each card
    /// </summary>
    public void SetCardData(int id)
    {
        // The id is the index into both lists, set in RewardSelectionShow; the 0 is passed as the
        // card's extra value.
        m_lstUISelectionCards[id].SetDataToCard(m_lstRewardPlayers[id], 0);     // setting the front card Facing with requested exp
    }
    #endregion
    #region PRIVATE_METHODS
    /// <summary>
    /// On selecting single Card need to add that to player Inventory
    /// Internally cheking conditions for to give all card to player.than it waits 1.5 s for closing of the card reward screen
    /// </summary>
    /// <param name="a_playerData">single card data to be send</param>
    public void SelectedCard(CPlayerData a_playerData)
    {
        //FTUE  
        if (CGameFSM.Instance.FTUEManager.TestConditions(CFTUEManager.eFTUEStatus.ResultPageDetails,
                        CFTUEManager.eFTUEState.ResultRewardCards, CFTUEManager.eFTUEStateStatus.Executing))
        {
            CGameFSM.Instance.FTUEManager.EventRaiseForRemoval();
        }
        // to check something selected
        if (m_selectableCount > 0 && a_playerData != null && !m_isClosing)
        {
            m_selectableCount--;            // decrese for every card
            m_lstSelectedPlayerCards.Add(a_playerData);
            // To added all card to player when selectable become 0 after selecting all card
            if (m_selectableCount <= 0)
            {
                // FTUE
                if (CGameFSM.Instance.FTUEManager.TestConditions(CFTUEManager.eFTUEStatus.ResultPageDetails,
                                CFTUEManager.eFTUEState.ResultRewardCards, CFTUEManager.eFTUEStateStatus.Complete))
                {
                    CGameFSM.Instance.FTUEManager.SkipFTUESteps(1);
                }
                
                bool allCardsWentToInventory = false;
                // to add all selected Card into player
                foreach (CPlayerData playerData in m_lstSelectedPlayerCards)
                {
                    // As in OpenAllButtonClicked, only the last card's result decides whether the
                    // inventory-full popup is shown.
                    allCardsWentToInventory = CUserInventory.Instance.RewardPlayerNewCard(playerData);
                    // last card remaining should set to 0 if there is any lvl up that should set to start from 0 with matching xp for that lvl
                    playerData.m_BattingLevel = playerData.m_BattingLevel - (playerData.m_BattingLevel % 3);
                    playerData.m_BowlingLevel = playerData.m_BowlingLevel - (playerData.m_BowlingLevel % 3);
                }
                
                StorageManager.Instance.UpdateCommonCollection(
                    LoadUpdateNetworkCall.UpdateUserMailInventoryProfile);
                
                // to open all the cards when all the card are added to player
                foreach (CFlipCard cardtobeFliped in m_lstFlipCards)
                {
                    cardtobeFliped.isFaceUp = true;
                }  

                NGUITools.SetActive(m_openAllButton, false);       // at 5 card open all button will be disabled
                // to disable card after 1.5 sec
                StartCoroutine(DelayBeforeClose(allCardsWentToInventory));
            }
        }
    }

    /// <summary>
    /// after Selecting any cards to give !second delay before closing all card
    /// </summary>
    ///
    IEnumerator DelayBeforeClose(bool a_allCardsWentToInventory)
    {
        // time taken fo rflip the card after selecting last desired card.
        m_isClosing = true;
        yield return new WaitForSeconds(1.5f);

        //FTUE 
        if (CGameFSM.Instance.FTUEManager.TestConditions(CFTUEManager.eFTUEStatus.ResultPageDetails,
                        CFTUEManager.eFTUEState.ResultRewardOpen2Cards, CFTUEManager.eFTUEStateStatus.Executing))
        {
            CGameFSM.Instance.FTUEManager.EventRaiseForRemoval();
        }

        // if all card did not go to player inventory
        if (a_allCardsWentToInventory == false)
        {
            // at the time of inventory full mail box popUps to show
            // we have to show popup for all on screen as new notification
            ShowInventoryFullPopUp();
        }
        else
        {
            m_TourCupResultInstance.m_TopBarScriptScript.StartInventorySlotAnimation(true);
            m_TourCupResultInstance.InvokeAutoRemovePanel();
        }

        // end state
        m_isClosing = false;
        // to set all Cards to back again
        for (int id = 0; id < m_lstFlipCards.Count; id++)
        {
            m_lstFlipCards[id].FaceDown();
        }
        // to dissappear the reward popUp
        thisPopup.gameObject.SetActive(false);
    }

    /// <summary>
    /// If inventory is full its warn user that there is space in inventory mail will going to added in Inbox
    /// </summary>
    private void ShowInventoryFullPopUp()
    {
        CObjectBehaviourSingleton<CUIManager>.Instance.AddPage(CUIPage.EUIPageId.GENERIC_POPUP,
                                          InventoryFullOK);
    }
    /// <summary>
    /// calls only at the end of coroutine
    /// must call to invoke the removable of reward screen
    /// </summary>
    /// <param name="a_page">page need to loaded</param>
    public void InventoryFullOK(CUIPage a_page)
    {
        // Runs as the page-ready callback from AddPage, so a_page is expected to be a
        // CGenericPopupPage; any other type gives a null pop and throws.
        string msg = "Your inventory space is full. The players have been sent to your inbox. Claim them before the time limit runs out.";
        string header = "INVENTORY FULL";
        CGenericPopupPage pop = a_page as CGenericPopupPage;
        pop.ShowPopUp(msg, CGenericPopupPage.eMessageType.Info, header,
                      CGenericPopupPage.EPopupId.PopUp4, CGenericPopupPage.EPopupType.Other);
        // Hides cancel so OK is the only way out of the popup.
        pop.m_CancleButton.SetActive(false);

        //DMO Event
        Singleton<IXVANIAEventPost>.Instance.PostPageView("rewardscreen_mailbox", "result_screen" +CExperiencePointsSystem.p_ExperiencePointsInstance.GetUserCurrentLevel());

    }
    /// <summary>
    /// to handle the button action(if there is no more card selction is possible
    /// </summary>
    public void RemoveRewardPanel()
    {
        m_TourCupResultInstance.InvokeAutoRemovePanel();
    }
    #endregion
}
