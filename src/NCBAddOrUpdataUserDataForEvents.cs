/*
 * Handles the server's reply to a user-data save made for events. A Storage reply clears the
 * pending network token. A failure opens a generic popup whose text depends on the App42 error
 * code, and the popup offers Retry and Cancel instead of OK.
 */
using com.shephertz.app42.paas.sdk.csharp;
using com.shephertz.app42.paas.sdk.csharp.storage;

internal class NCBAddOrUpdataUserDataForEvents : IGNetworkCallBack
{
    public NCBAddOrUpdataUserDataForEvents(NetworkCall a_call)
    {
        m_Token = a_call;
    }

    /// <summary>
    /// Only a Storage response resets NetwokCallToken to NetworkCall.None; any other response type
    /// leaves the token as it was. The base OnSuccess is not called here.
    /// </summary>
    public override void OnSuccess(object response)
    {
        if (response is Storage)
        {
            Storage nowemaybethenewOne = (Storage) response;
            Singleton<NetworkManager>.Instance.NetwokCallToken = NetworkCall.None;
        }
    }

    public override void OnException(System.Exception ex)
    {
        base.OnException(ex);
        App42Exception _ = (App42Exception) ex;
        int appErrorCode = _.GetAppErrorCode();
        // Error code 0 is shown as lost connectivity, and any nonzero code as a failed save.
        // AddPage receives the builder method, which is given the popup page.
        if (appErrorCode == 0)
            CObjectBehaviourSingleton<CUIManager>.Instance.AddPage(CUIPage.EUIPageId.GENERIC_POPUP,
                ShowInternetLostErrorPopup);
        else
            CObjectBehaviourSingleton<CUIManager>.Instance.AddPage(CUIPage.EUIPageId.GENERIC_POPUP,
                ShowSavingDataFailedErrorPopup);
    }

    /// <summary>
    /// AddPage callback that expects a CGenericPopupPage. It fills the page with the connectivity
    /// message, hides OK and shows Retry and Cancel.
    /// </summary>
    public void ShowInternetLostErrorPopup(CUIPage a_Page)
    {
        CGenericPopupPage _ = a_Page as CGenericPopupPage;
        _.ShowPopUp("You are not connected to Internet. Kindly Check your internet Connection",
            CGenericPopupPage.eMessageType.Error, "Internet Connectivity Lost", CGenericPopupPage.EPopupId.PopUp4,
            CGenericPopupPage.EPopupType.Other);
        _.m_OkButton.SetActive(false);
        _.m_RetryButton.SetActive(true);
        _.m_CancleButton.SetActive(true);
        CUIPage page = CObjectBehaviourSingleton<CUIManager>.Instance.GetPageByEnum(CUIPage.EUIPageId.GameLoading);
        // GetPageByEnum can return null when no GameLoading page exists, so the loading text is
        // hidden only if the page is found.
        if (page != null)
            (page as CLoadingPage).m_LoadingText.gameObject.SetActive(false);
    }

    /// <summary>
    /// Same layout and button setup as the connectivity popup; only the message and title differ.
    /// </summary>
    public void ShowSavingDataFailedErrorPopup(CUIPage a_Page)
    {
        CGenericPopupPage _ = a_Page as CGenericPopupPage;
        _.ShowPopUp("Saving user data failed.", CGenericPopupPage.eMessageType.Error, "Error",
            CGenericPopupPage.EPopupId.PopUp4, CGenericPopupPage.EPopupType.Other);
        _.m_OkButton.SetActive(false);
        _.m_RetryButton.SetActive(true);
        _.m_CancleButton.SetActive(true);
        CUIPage page = CObjectBehaviourSingleton<CUIManager>.Instance.GetPageByEnum(CUIPage.EUIPageId.GameLoading);
        if (page != null)
            (page as CLoadingPage).m_LoadingText.gameObject.SetActive(false);
    }
}
