/*
 * Network error popup whose ShowPopUp switches between loading, info, error and error-info
 * layouts. OK and Cancel just remove the page. Retry removes it when the network manager reports
 * online. Otherwise it hides the retry buttons, shows a loading indicator for two seconds, then
 * restores the side or centre retry button chosen by the last ShowPopUp call.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

public class CGenericNetworkErropPopupupPage : CUIPage
{
    public enum EPopupId
    {
        Popup1,
        Popup2,
        Popup3,
        PopUp4,
    }

    public enum EPopupType
    {
        Other,
        Quit,
    }


    public UILabel m_PopUpHeading;

    public UILabel m_PopUpLoadingMessage;
    public UILabel m_PopUpErrorInfoMessage;

    public enum eMessageType
    {
        None,
        Loading,
        Info,
        Error,
        ErrorInfo,
    }

    public eMessageType m_CurrentMessageType;

    private EPopupId m_PopUpId;

    public GameObject m_Info;
    public GameObject m_Error;

    public GameObject m_signsBg;
    public GameObject m_OkButton;
    public GameObject m_CancleButton;
    public GameObject m_RetryButton;
    public GameObject m_RetryCenterButton;
    public GameObject m_RetryLoading;

    /// <summary>
    /// Set by ShowPopUp and read after the retry delay to decide which retry button comes back.
    /// </summary>
    private bool m_ActivateCenterRetry = false;

    public override void Initialize()
    {
        base.Initialize();

        m_PageId = CUIPage.EUIPageId.GENERIC_NETWORK_ERROR_POPUP;
    }

    public void ShowPopUp(string a_PopUpMessage, eMessageType a_MessageType, string a_PopUpHeading = "HEADING",bool a_ActivateCenterRetry = false)
    {
        m_PopUpHeading.text = a_PopUpHeading;

        m_CurrentMessageType = a_MessageType;

        // Everything is hidden first so only what the chosen type enables stays visible; type None
        // shows just the heading, and retry buttons are left as they were.
        NGUITools.SetActiveSelf(m_Info, false);
        NGUITools.SetActiveSelf(m_Error, false);
        NGUITools.SetActiveSelf(m_signsBg, false);
        NGUITools.SetActiveSelf(m_OkButton, false);
        NGUITools.SetActiveSelf(m_CancleButton, false);

        NGUITools.SetActiveSelf(m_PopUpLoadingMessage.gameObject, false);
        NGUITools.SetActiveSelf(m_PopUpErrorInfoMessage.gameObject, false);

        switch (m_CurrentMessageType)
        {
            case eMessageType.Loading:

                m_PopUpLoadingMessage.text = a_PopUpMessage;
                NGUITools.SetActiveSelf(m_PopUpLoadingMessage.gameObject, true);

                break;
            case eMessageType.Info:
                NGUITools.SetActiveSelf(m_Info, true);
                NGUITools.SetActiveSelf(m_signsBg, true);
                NGUITools.SetActiveSelf(m_OkButton, true);
                NGUITools.SetActiveSelf(m_CancleButton, true);

                m_PopUpErrorInfoMessage.text = a_PopUpMessage;
                NGUITools.SetActiveSelf(m_PopUpErrorInfoMessage.gameObject, true);

                break;
            case eMessageType.Error:
                NGUITools.SetActiveSelf(m_Error, true);
                NGUITools.SetActiveSelf(m_signsBg, true);
                NGUITools.SetActiveSelf(m_OkButton, true);
                NGUITools.SetActiveSelf(m_CancleButton, true);

                m_PopUpErrorInfoMessage.text = a_PopUpMessage;
                NGUITools.SetActiveSelf(m_PopUpErrorInfoMessage.gameObject, true);

                break;
            // ErrorInfo uses the info layout but hides Cancel, leaving OK as the only choice.
            case eMessageType.ErrorInfo:
                NGUITools.SetActiveSelf(m_Info, true);
                NGUITools.SetActiveSelf(m_signsBg, true);
                NGUITools.SetActiveSelf(m_OkButton, true);
                NGUITools.SetActiveSelf(m_CancleButton, false);

                m_PopUpErrorInfoMessage.text = a_PopUpMessage;
                NGUITools.SetActiveSelf(m_PopUpErrorInfoMessage.gameObject, true);

                break;
        }

        this.m_ActivateCenterRetry = a_ActivateCenterRetry;
    }

    /// <summary>
    /// Switches to the retry-only layout: OK, Cancel and the centre retry are hidden and the side
    /// retry is shown.
    /// </summary>
    public void OnInternetConnectionLostRetry()
    {
        m_OkButton.SetActive(false);
        m_CancleButton.SetActive(false);
        m_RetryButton.SetActive(true);
        m_RetryCenterButton.SetActive(false);
    }

    public void OnCancleClicked()
    {
        CObjectBehaviourSingleton<CUIManager>.Instance.RemovePage(CUIPage.EUIPageId.GENERIC_NETWORK_ERROR_POPUP);
    }

    public void OnOkClicked()
    {
        CObjectBehaviourSingleton<CUIManager>.Instance.RemovePage(CUIPage.EUIPageId.GENERIC_NETWORK_ERROR_POPUP);
    }

    public void OnRetryClicked()
    {
        // While offline, both retry buttons are hidden so no second retry can start during the
        // wait.
        if (!Singleton<NetworkManager>.Instance.IsOnline)
        {
            m_RetryButton.SetActive(false);
            m_RetryCenterButton.SetActive(false);
            // Started by name, so this string has to match the coroutine method below.
            StartCoroutine("ShowRetryLoading");
        }
        else
        {
            CObjectBehaviourSingleton<CUIManager>.Instance.RemovePage(CUIPage.EUIPageId.GENERIC_NETWORK_ERROR_POPUP);
        }
    }

    IEnumerator ShowRetryLoading()
    {
        m_RetryLoading.SetActive(true);
        // WaitForSeconds counts scaled time, so this two-second wait lasts longer whenever
        // Time.timeScale is reduced.
        yield return new WaitForSeconds(2);
        m_RetryLoading.SetActive(false);

        if (m_ActivateCenterRetry)
        {
            m_RetryCenterButton.SetActive(true);
        }
        else
        {
            m_RetryButton.SetActive(true);
        }
    }
}
