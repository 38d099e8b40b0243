/*
 * Drives the World Cup trial-and-purchase page. When the page starts it fills in the price labels
 * and the remaining trial matches, then builds one reward element per World Cup win reward. The
 * buy flow has three steps: first an online and product-list check, then a confirmation popup,
 * then a purchase request whose result comes back through OnWorldCupPurchased. A successful result
 * sets the purchased flag on CGameFSM, stores the data and posts payment events. The continue and
 * post-purchase OK handlers both switch the game mode to World Cup before calling the main menu
 * callback.
 */
using UnityEngine;
using System.Collections.Generic;

public class CWorldCupTryAndBuyPage : CUIPage
{
    public UIGrid m_RewardsGrid;
    public GameObject m_RewardsGridElement;
    public UILabel m_LabelBuyButtonPrice;
    public UILabel m_LabelMatchesRemaining;
    public GameObject m_UIButtonContinue;
    /// <summary>
    /// Holds the spawned reward elements. An empty list is the signal for SetUpRewards to build
    /// them.
    /// </summary>
    public List<CWorldCupTryAndBuyRewardElementController> m_ListOfRewardElemets;
    public GameObject m_BuyConfirmationPopup;
    public UILabel m_BuyConfirmPriceLabel;
    public CInAppPopUpScript m_InAppPopup;
    public GameObject m_LabelTrialOver;
    public GameObject m_InfoText;

    /// <summary>
    /// The page id is assigned after the base initialization runs.
    /// </summary>
    public override void Initialize()
    {
        base.Initialize();
        m_PageId = EUIPageId.WORLD_CUP_TRY_AND_BUY_PAGE;
    }

    public override void Instantiations()
    {
        DebugUtils.Log("Instantiations");

        base.Instantiations();
    }

    protected override void OnStart()
    {
        // Labels are refreshed before the rewards are built, so the price and trial state reflect
        // the product list and match count at the time the page starts.
        base.OnStart();

        UpdatePageDetails();
        SetUpRewards();
    }

    protected override void OnStop()
    {
        base.OnStop();
    }

    // rewards setup
    public void SetUpRewards()
    {
        // The reward count comes from GameFSM, and the loop below creates one grid element per
        // reward.
        List<CReturnReward> Rewards = GameFSM.getWorldcupWinRewards();

        if (Rewards.Count < 2)
        {
            
            m_InfoText.SetActive(false);
        }
        else
        {
            m_InfoText.SetActive(false);
        }
       
        // Elements are built only when the list is empty, so starting the page again does not add
        // duplicate children to the grid. Because the list starts empty, index i matches the
        // element just added.
        if (m_ListOfRewardElemets.Count <= 0)
        {
            for (int i = 0; i < Rewards.Count; i++)
            {
                m_ListOfRewardElemets.Add(NGUITools.AddChild(m_RewardsGrid.gameObject, m_RewardsGridElement).GetComponent<CWorldCupTryAndBuyRewardElementController>());
                m_ListOfRewardElemets[i].SetTryAndBuyReward(Rewards[i]);
            }
        }
    }

    /// <summary>
    /// The confirmation popup opens only when the device is online and the product list is loaded.
    /// Offline, a network error page opens and is configured by ShowNetworkError. With no product
    /// list, an info popup opens instead.
    /// </summary>
    public void OnBuyButtonClicked()
    {
        if (Singleton<NetworkManager>.Instance.IsOnline)
        {
            if (Singleton<CInAppManager>.Instance.ProductList_IAP == null)
            {
                ShowProductListNullPopUp();
                return;
            }

            ShowBuyConfirmationPopup(true);
        }
        else
        {
            CObjectBehaviourSingleton<CUIManager>.Instance.AddPage(EUIPageId.GENERIC_NETWORK_ERROR_POPUP, ShowNetworkError);
        }
    }

    /// <summary>
    /// Callback passed to AddPage. It hides the OK button and shows Retry on the error page it
    /// receives.
    /// </summary>
    public void ShowNetworkError(CUIPage a_Page)
    {
        CGenericNetworkErropPopupupPage temppage = a_Page as CGenericNetworkErropPopupupPage;
        temppage.ShowPopUp("You are not connected to Internet. Kindly Check your internet Connection", CGenericNetworkErropPopupupPage.eMessageType.Error, "Network Lost", false);
        temppage.m_OkButton.SetActive(false);
        temppage.m_RetryButton.SetActive(true);
    }

    /// <summary>
    /// The mode is set before MainMenuCallBack runs, so that call sees World Cup mode.
    /// </summary>
    public void OnContinueButtonClicked()
    {
        GameFSM.CurrentGameMode = CGameFSM.EGameMode.WorldCup;
        GameFSM.MainMenuCallBack();
    }

    public void OnBackButtonClicked()
    {
        GameFSM.TransitionTo(CGameState.StateEvents.MAINMENU_STATE, false);
    }

    /// <summary>
    /// The price text falls back to "BUY $" when the product list or the matching product is
    /// missing. The same text goes to both the buy button and the confirmation popup.
    /// </summary>
    private void UpdatePageDetails()
    {
        string price = "BUY $";
        IAPProduct productDetail = null;

        if (Singleton<CInAppManager>.Instance.ProductList_IAP != null)
        {
            productDetail = Singleton<CInAppManager>.Instance.ProductList_IAP.Find(item => item.productId == "12500_1");
        }

        if (productDetail != null)
        {
            price = productDetail.price;
        }

        m_LabelBuyButtonPrice.text = price;
        m_BuyConfirmPriceLabel.text = price;

        // The trial allows two matches. For example, 0 played gives 2 ("2 Matches Remaining"), 1
        // played gives 1 ("1 Match Remaining"), and 2 or more played gives zero or less.
        int matches_Remaining = (2 - CGameFSM.Instance.m_UserNoOfMatchecsPlayed);

        // Once the trial is used up, the continue button and counter are hidden and the trial-over
        // label is shown.
        if (matches_Remaining <= 0)
        {
            m_UIButtonContinue.gameObject.SetActive(false);
            m_LabelMatchesRemaining.gameObject.SetActive(false);
            m_LabelTrialOver.SetActive(true);
        }
        else if (matches_Remaining == 1)
        {
            m_LabelMatchesRemaining.text = matches_Remaining + " Match Remaining";
        }
        else if (matches_Remaining > 1)
        {
            m_LabelMatchesRemaining.text = matches_Remaining + " Matches Remaining";
        }
    }


    // IAPpurchase for enable WorldCup Mode
    private void ShowBuyConfirmationPopup(bool a_flag)
    {
        // Shows or hides the confirmation popup. Confirm and cancel both close it.
        NGUITools.SetActive(m_BuyConfirmationPopup, a_flag);
    }

    public void OnBuyConfirmClicked()
    {
        // The waiting popup is shown before the purchase request starts. The confirmation popup is
        // closed whatever the outcome.
        m_InAppPopup.WaitForInAppResponse("12500_1", string.Empty);

        if (Singleton<CInAppManager>.Instance != null)
        {
            Singleton<CInAppManager>.Instance.PurchaseNonConsumable("12500_1");
        }

        ShowBuyConfirmationPopup(false);
    }

    public void OnBuyCancelClicked()
    {
        ShowBuyConfirmationPopup(false);
    }

    /// <summary>
    /// Expects a_arrObj laid out as [0] product id, [1] success flag, [2] error object or null. A
    /// failure with a null error shows nothing here.
    /// </summary>
    public void OnWorldCupPurchased(object[] a_arrObj)
    {
        DebugUtils.Log("OnWorldCupPurchased");

        string productId = a_arrObj[0].ToString();
        bool wasSuccess = (bool)a_arrObj[1];
        string responseString = string.Empty;

        DebugUtils.Log("============>OnItemPurchased : a_ProductId = " + productId + " : a_DidSucceed = " + wasSuccess + " : a_Error = " + responseString, 0);

        if (wasSuccess)
        {
            // A success for any other product id is ignored.
            if (productId == "12500_1")
            {
                UnlockWorldCupMode();
                m_InAppPopup.InAppResponsePositive("WorldCup Mode");

                IAPProduct productDetail = null;

                if (Singleton<CInAppManager>.Instance.ProductList_IAP != null)
                {
                    productDetail = Singleton<CInAppManager>.Instance.ProductList_IAP.Find(item => item.productId == productId);
                }

                // Both analytics posts need the product's price and currency code, so they are
                // skipped when the product is not in the list.
                if (productDetail != null)
                {
					Singleton<IXVANIAEventPost>.Instance.PostPaymentInfo("WorldCup_Mode", "1", productDetail.price, productDetail.currencyCode, "worldcup");
					Singleton<CKochavaEventPost>.Instance.PostPaymentInfo("WorldCup_Mode", "1", productDetail.priceForAnalytics, productDetail.currencyCode, "worldcup");
                }
            }
        }
        else if (a_arrObj[2] != null)
        {
            // The error object's text is passed to the in-app popup as the error message.
            responseString = a_arrObj[2].ToString();
            m_InAppPopup.ErrorInAppResponse(responseString);
        }
    }

    public void UnlockWorldCupMode()
    {
        // The purchased flag is set in memory first, then StorageManager is asked to update the
        // World Cup user data.
        CGameFSM.Instance.m_IsWorldCupPurchased = true;
        Singleton<StorageManager>.Instance.UpdateGameCollection(LoadUpdateNetworkCall.UpdateUserWorldCUPDataRC, true);
    }

    /// <summary>
    /// Runs after the success popup is acknowledged and does the same as the continue button: World
    /// Cup mode, then the main menu callback.
    /// </summary>
    public void OnSuccessfulPurchsePopUpOkClicked()
    {
        DebugUtils.Log("OnSuccessfulPurchsePopUpOkClicked", 0);

        GameFSM.CurrentGameMode = CGameFSM.EGameMode.WorldCup;
        GameFSM.MainMenuCallBack();
    }

	private void ShowProductListNullPopUp()
	{
		CObjectBehaviourSingleton<CUIManager>.Instance.AddPage(EUIPageId.GENERIC_POPUP, ProductListNullPopup);
	}

	/// <summary>
	/// Callback for the GENERIC_POPUP page. It shows an info message with the cancel button hidden.
	/// </summary>
	private void ProductListNullPopup(CUIPage a_page)
	{
		string messageTemp = "Could not fetch product detail. Please try again later.";

		string titleTemp = "CONNECTION LOST";

		CGenericPopupPage popup = a_page as CGenericPopupPage;
		popup.ShowPopUp(messageTemp, CGenericPopupPage.eMessageType.Info, titleTemp, CGenericPopupPage.EPopupId.PopUp4, CGenericPopupPage.EPopupType.Other);
		popup.m_CancleButton.SetActive(false);
	}

}
