/*
 * Shows a popup that compares the local last-saved timestamp with the server timestamp and picks
 * upload, download or no action. The choice is kept as an int code in m_IsUploading. The sync
 * button later acts on that code. Four panels (choice, in progress, success, failed) are switched
 * so exactly one is active at a time. Upload and download run only when the network manager
 * reports online. Otherwise the popup closes and shows a network error.
 */
using System;
using UnityEngine;

public class CDataSyncPopupPage:CUIPage
{

	public UILabel m_LabelLastServerUpdateTime;
	public UILabel m_LabelLastMobileUpdateTime;
	public GameObject m_DataSyncMenu;

	public GameObject m_DataUploadObj;
	public GameObject m_DataDownloadObj;

	public GameObject m_SyncInProgressMenu;
	public GameObject m_SyncSuccessMenu;
	public GameObject m_SyncFailedMenu;


	/// <summary>
	/// m_ServerTime receives the parsed local saved time and m_DeviceTime receives the parsed
	/// server time.
	/// </summary>
	DateTime m_ServerTime;
	DateTime m_DeviceTime;

	/// <summary>
	/// Stays -1 until UpdatedDataSyncPopup runs. 0 means no action, 1 means upload and 2 means
	/// download.
	/// </summary>
	int m_IsUploading=-1;
	public override void Initialize ()
	{
		base.Initialize ();
		m_PageId = EUIPageId.DataSync;
	}

	protected override void OnStart ()
	{
		base.OnStart ();

		// Reads a per-user key with an empty default. An empty value fails TryParse below, which
		// gives code 0.
		CGameFSM.Instance.LocalLastSavedTimeUserData = PlayerPrefs.GetString ("LocalLastSavedTimeUserData_" + CGameFSM.Instance.LastLoggedInUser, string.Empty);

		UpdatedDataSyncPopup ();

		SwitchToDataSyncPopup ();

				
	}

	protected override void OnStop ()
	{
		base.OnStop ();
		
	}


	public void UpdatedDataSyncPopup ()
	{
		DebugUtils.Log ("DatasyncPopUp::OnStart()", 3, DebugCategory.ALL);
		
		m_LabelLastServerUpdateTime.text = CGameFSM.Instance.LocalLastSavedTimeUserData;
		m_LabelLastMobileUpdateTime.text =CGameFSM.Instance.ServerUpdatedOnTimeUserData;
		bool _IsOnedateConvert = DateTime.TryParse (CGameFSM.Instance.LocalLastSavedTimeUserData, out m_ServerTime);
		
		bool _IsTwodateConvert = DateTime.TryParse (CGameFSM.Instance.ServerUpdatedOnTimeUserData,out m_DeviceTime);


		if (_IsTwodateConvert && _IsOnedateConvert) {

			// For example, a local time of 10:00 against a server time of 09:00 gives code 1 and
			// shows the upload object.
			if (m_ServerTime > m_DeviceTime) {
				m_IsUploading = 1; // uploading

				NGUITools.SetActive(m_DataUploadObj,true);
				NGUITools.SetActive(m_DataDownloadObj,false);

			} else if (m_ServerTime < m_DeviceTime) {

				m_IsUploading = 2; // downloading

				NGUITools.SetActive(m_DataUploadObj,false);
				NGUITools.SetActive(m_DataDownloadObj,true);
			} else {
				m_IsUploading = 0; // nothing to upload or downlaod

				// Equal timestamps also write 2 under the current user's LocalChange_ key.
				PlayerPrefs.SetInt ("LocalChange_" + Singleton<UserManager>.Instance.UserName, 2);
			}

		} else {
			// If either string fails to parse, neither the upload nor the download object is
			// toggled.
			m_IsUploading = 0;
		}
	}



	public void OnDownloadDataClicked ()
	{
		if (Singleton<NetworkManager>.Instance.IsOnline) {

			SwitchToSyncInProgressPopup ();
			Singleton<StorageManager>.Instance.StartSyncFromServer ();

		} else {

			CUIManager.Instance.RemovePage (CUIPage.EUIPageId.DataSync);
			CGameFSM.Instance.NetworkErrorPopup ("Check You Internet Connection");
		}

	}

	public void OnUploadDataClicked ()
	{
		if (Singleton<NetworkManager>.Instance.IsOnline) {
			SwitchToSyncInProgressPopup ();
			Singleton<StorageManager>.Instance.StartSyncToServer (Singleton<StorageManager>.Instance.ReadFromUserData());
		
		}else {

			CUIManager.Instance.RemovePage (CUIPage.EUIPageId.DataSync);
			CGameFSM.Instance.NetworkErrorPopup ("Check Your Internet Connection");
		
		}

	}
	public void OnSyncDataButtonClicked ()
	{

		// While the code is -1, pressing sync does nothing. Code 0 goes straight to the success
		// panel without any network call.
		if (m_IsUploading == 1) {
			OnUploadDataClicked ();
		} else if (m_IsUploading == 2) {
			OnDownloadDataClicked ();
		} else if(m_IsUploading == 0) {
			SwitchToSyncSuccessPopup ();
		
		}
	} 



	public void SwitchToDataSyncPopup ()
	{ 

		NGUITools.SetActive (m_DataSyncMenu, true);
		NGUITools.SetActive (m_SyncInProgressMenu, false);
		NGUITools.SetActive (m_SyncSuccessMenu, false);
		NGUITools.SetActive (m_SyncFailedMenu, false);
	}

	public void SwitchToSyncInProgressPopup ()
	{
		NGUITools.SetActive (m_DataSyncMenu, false);
		NGUITools.SetActive (m_SyncInProgressMenu, true);
		NGUITools.SetActive (m_SyncSuccessMenu, false);
		NGUITools.SetActive (m_SyncFailedMenu, false);
	}

	public void SwitchToSyncSuccessPopup ()
	{
		NGUITools.SetActive (m_DataSyncMenu, false);
		NGUITools.SetActive (m_SyncInProgressMenu, false);
		NGUITools.SetActive (m_SyncSuccessMenu, true);
		NGUITools.SetActive (m_SyncFailedMenu, false);
	}

	public void SwitchToSyncFailedPopup ()
	{
		NGUITools.SetActive (m_DataSyncMenu, false);
		NGUITools.SetActive (m_SyncInProgressMenu, false);
		NGUITools.SetActive (m_SyncSuccessMenu, false);
		NGUITools.SetActive (m_SyncFailedMenu, true);
	}

	public void OnTryAgainClicked ()
	{
		SwitchToDataSyncPopup ();
	}

	public void OnCloseButtonClicked ()
	{
		CUIManager.Instance.RemovePage (CUIPage.EUIPageId.DataSync);
		// Closing refreshes the main menu's top bar through the CMainMenuPage singleton.
		CMainMenuPage.Instance.m_TopBarScriptScript.UpdateTopBar (true);
	}
}
