/*
 * Shows one reusable popup page whose icons, buttons and message label depend on the message type
 * passed to ShowPopUp. ShowPopUp first hides every optional element and then turns on only the set
 * for that type. It also copies the message into the shared CGameSettings.GenericPopupText, and
 * OnGameUpdate rewrites the visible label from that setting every frame, so code elsewhere can
 * change the text while the popup is open. The button handlers hand the popup id stored by the
 * last ShowPopUp back to GameFSM. Showing a popup also hides the toss page's coin, and Retry turns
 * it back on.
 */
using UnityEngine;

public class CGenericPopupPage : CUIPage 
{
	// Labels of Pop Up.
	public UILabel m_PopUpHeading;
	public UILabel m_PopUpLoadingMessage;
	public UILabel m_PopUpErrorInfoMessage;

	 /// <summary>
	 /// Chooses which label OnGameUpdate refreshes, and whether Cancel goes to the result page's
	 /// main menu.
	 /// </summary>
	 public eMessageType m_CurrentMessageType;  
	 /// <summary>
	 /// Set by each ShowPopUp and passed back to GameFSM from every button handler, so it always
	 /// names the most recently shown popup.
	 /// </summary>
	 EPopupId m_PopUpId;

	 public enum EPopupId
	 {
		Popup1 = 0,
		Popup2,
		Popup3,
		PopUp4,
		PopUpLoginRelated
	 }

	/// <summary>
	/// Only Quit changes behaviour: it leaves the shared popup text untouched.
	/// </summary>
	public enum EPopupType
	{
		Other = 0,
		Quit
	}

	public enum eMessageType
	{
		None = 0,
		Loading = 1,
		Info = 2,
		Error = 3,
		ErrorInfo = 4,
		Error_In_MultiplayerMode = 5
	}

	// UI Gameobjects
	public GameObject m_Info;
	public GameObject m_Error;
	public GameObject m_signsBg;

	public GameObject m_OkButton;
	public GameObject  m_CancleButton;
	public GameObject m_RetryButton;
	public GameObject m_RetryLoading;

	public override void Initialize ()
	{
		base.Initialize ();

		m_PageId = CUIPage.EUIPageId.GENERIC_POPUP;
	}
	
	public void ShowPopUp (string a_PopUpMessage, eMessageType a_MessageType, string a_PopUpHeading = "HEADING", EPopupId a_PopUpId = EPopupId.Popup1, EPopupType a_PopUpType = EPopupType.Other)
	{
		m_PopUpId = a_PopUpId;

        // The default heading is "HEADING", and any heading is shown upper-cased.
        m_PopUpHeading.text = a_PopUpHeading.ToUpper();
		
		// For Quit popups, OnGameUpdate keeps showing whatever GenericPopupText already holds, not
		// a_PopUpMessage.
		if(a_PopUpType != EPopupType.Quit)
		    CGameSettings.GenericPopupText = a_PopUpMessage;

		m_CurrentMessageType = a_MessageType;

		// Everything is hidden first so elements from a previously shown type do not stay visible;
		// each case below re-enables only its own set.
		NGUITools.SetActiveSelf (m_Info, false);
		NGUITools.SetActiveSelf (m_Error, false);
		NGUITools.SetActiveSelf (m_signsBg, false);
		NGUITools.SetActiveSelf (m_OkButton, false);
		NGUITools.SetActiveSelf (m_CancleButton, false);
		NGUITools.SetActiveSelf (m_RetryButton, false);
		
		NGUITools.SetActiveSelf (m_PopUpLoadingMessage.gameObject, false);
		NGUITools.SetActiveSelf (m_PopUpErrorInfoMessage.gameObject, false);

		switch(m_CurrentMessageType)
		{
			// Loading shows only the loading label and no buttons, so the popup can't be dismissed
			// from here.
			case eMessageType.Loading:
				m_PopUpLoadingMessage.text = a_PopUpMessage;
				NGUITools.SetActiveSelf (m_PopUpLoadingMessage.gameObject, true);
				break;
			
			case eMessageType.Error_In_MultiplayerMode:
				NGUITools.SetActiveSelf (m_Error, true);
				NGUITools.SetActiveSelf (m_signsBg, true);
				NGUITools.SetActiveSelf (m_OkButton, true);
				NGUITools.SetActiveSelf(m_CancleButton, true);

				m_PopUpErrorInfoMessage.text = a_PopUpMessage;
				NGUITools.SetActiveSelf (m_PopUpErrorInfoMessage.gameObject, true);
				break;

			case eMessageType.Info:
				NGUITools.SetActiveSelf (m_Info, true);
				NGUITools.SetActiveSelf (m_signsBg, true);
				NGUITools.SetActiveSelf (m_OkButton, true);
				NGUITools.SetActiveSelf(m_CancleButton, true);

				m_PopUpErrorInfoMessage.text = a_PopUpMessage;
				NGUITools.SetActiveSelf (m_PopUpErrorInfoMessage.gameObject, true);
				break;

			case eMessageType.Error:
				NGUITools.SetActiveSelf (m_Error, true);
				NGUITools.SetActiveSelf (m_signsBg, true);
				NGUITools.SetActiveSelf (m_OkButton, true);
				NGUITools.SetActiveSelf(m_CancleButton, true);
				
				m_PopUpErrorInfoMessage.text = a_PopUpMessage;
				NGUITools.SetActiveSelf (m_PopUpErrorInfoMessage.gameObject, true);
				break;

			// ErrorInfo uses the info icon with OK only and no Cancel; None falls through the
			// switch with everything hidden.
			case eMessageType.ErrorInfo:
				NGUITools.SetActiveSelf (m_Info, true);
				NGUITools.SetActiveSelf (m_signsBg, true);
				NGUITools.SetActiveSelf (m_OkButton, true);
				
				m_PopUpErrorInfoMessage.text = a_PopUpMessage;
				NGUITools.SetActiveSelf (m_PopUpErrorInfoMessage.gameObject, true);
				break;
		}

		// The coin stays hidden until OnRetryClicked turns it back on.
		SetTossCoinActive(false);
	}

	void SetTossCoinActive(bool a_SetActive)
	{
		// If the UI manager returns no toss page, or one that isn't a CTossPage, the change is
		// only logged.
		CTossPage l_TossPage = CObjectBehaviourSingleton<CUIManager>.Instance.GetPageByEnum(CUIPage.EUIPageId.TossSelectionPage) as CTossPage;
		if(l_TossPage != null)
			l_TossPage.SetCoinActive(a_SetActive);
		else
			DebugUtils.Log("TossPage returned NULL " + a_SetActive, 0, DebugCategory.ALL);
	}

	/// <summary>
	/// Must be called after ShowPopUp, because ShowPopUp hides the Retry button; this swaps OK for
	/// Retry plus Cancel.
	/// </summary>
	public void OnInternetConnectionLostRetry()
	{
		m_OkButton.SetActive(false);

		m_RetryButton.SetActive(true);
		m_CancleButton.SetActive(true);
	}
	
	protected override void OnGameUpdate (float a_fDeltaTime)
	{
		base.OnGameUpdate (a_fDeltaTime);

		// Runs every frame, so the label for the current type always mirrors
		// CGameSettings.GenericPopupText.
		if (m_CurrentMessageType != eMessageType.Loading)
			m_PopUpErrorInfoMessage.text = CGameSettings.GenericPopupText;
		else
			m_PopUpLoadingMessage.text = CGameSettings.GenericPopupText;
	} 

	public void OnCancleClicked()
	{
		//If in Multiplayer-play, when user gets disconnected, Display Result with 'Menu' button only.
		if(CGameFSM.Instance.CurrentState.TransitionEvent == CGameState.StateEvents.GAMEPLAY_STATE &&
		   CGameFSM.Instance.CurrentGameMode == CGameFSM.EGameMode.Multiplayer && 
		   m_CurrentMessageType == eMessageType.Error_In_MultiplayerMode)
		{
			// Here the result page's main-menu switch runs instead of the FSM's cancel handling.
			CNewWinLose l_WinLosePage = CObjectBehaviourSingleton<CUIManager>.Instance.GetPageByEnum (CUIPage.EUIPageId.RESULT_PAGE) as CNewWinLose;
			l_WinLosePage.SwitchToMainMenu();
		}
		else
		{
			// Every other Cancel is reported to the FSM along with the stored popup id.
			GameFSM.OnGenericPopupCancelClicked(m_PopUpId);
		}
	}
	
	public void OnOkClicked()
	{
		GameFSM.OnGenericPopupOkClicked(m_PopUpId);
	}

	public void OnRetryClicked()
	{
		SetTossCoinActive(true);
		// Retry restores the toss coin and is then reported to the FSM as a Cancel.
		GameFSM.OnGenericPopupCancelClicked(m_PopUpId);
	}
}
