/*
 * Drives the key registration screen and the popup it shares for errors and the quit prompt. Start
 * and the register button both check connectivity through NetworkManager: when offline they show a
 * network error with only the retry button, and when online Start initializes the network and
 * storage managers while registering passes the typed key to StorageManager. Retry waits two
 * seconds, then either shows retry again or closes the popup and reinitializes both managers.
 * m_QuitGame decides whether OK closes the popup or quits the game.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using GUIConsole;

public class DRM_UIDManager : MonoBehaviour
{

	/// <summary>
	/// Assigned in Awake, so it refers to the most recently woken instance.
	/// </summary>
	public static DRM_UIDManager Instance;
	
	public UIInput UserKeyContainer;
	
	public GameObject PopUpPage;
	public UILabel m_PopUpHeading;
	public UILabel m_PopUpErrorInfoMessage;
	
	public GameObject m_Info;// to set active -signboard, label , okay button
	public GameObject m_signsBg; // to set active -signboard, label , okay button
	public GameObject m_OkButton;
	public GameObject m_CancleButton;
	public GameObject m_RetryButton;
	public GameObject m_RetryLoading;
	
	/// <summary>
	/// Set by OnGameQuit and cleared by Cancel; while true, OK quits instead of closing the popup.
	/// </summary>
	public bool m_QuitGame = false;
	
	private void Awake()
	{
		Instance = this;
	}
	
	// Use this for initialization
	void Start ()
	{
		NGUITools.SetActive(PopUpPage, false);
		if(!Singleton<NetworkManager>.Instance.IsOnline)
		{
			ShowPopUp("NETWORK ERROR","Please, Check your Internet Connectivity");
			m_OkButton.SetActive(false);
			m_CancleButton.SetActive(false);
			m_RetryButton.SetActive(true);
		}
		else
		{
			Singleton<NetworkManager>.Instance.Initialize();
			Singleton<StorageManager>.Instance.Initialize();
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}
	
	public void OnRegisterPressed()
	{
		if(Singleton<NetworkManager>.Instance.IsOnline)
		{
			Singleton<StorageManager>.Instance.LoadDRMUIDData(UserKeyContainer.value);
		}
		else
		{
			ShowPopUp("NETWORK ERROR","Please, Check your Internet Connectivity");
			m_OkButton.SetActive(false);
			m_CancleButton.SetActive(false);
			m_RetryButton.SetActive(true);
		}
	}
	
	public void OnKeyAuthanticated()
	{
		Singleton<StorageManager>.Instance.UpdateDRMUIDData();
	}
	
	public void ShowPopUp(string a_PopUpHeading, string a_PopUpMessage)
	{
		NGUITools.SetActive(PopUpPage.gameObject, true);
		m_PopUpHeading.text = a_PopUpHeading;
		
		NGUITools.SetActiveSelf(m_Info , true);
		NGUITools.SetActiveSelf(m_signsBg , true);
		NGUITools.SetActiveSelf(m_OkButton , true);
		// Cancel is hidden by default; OnGameQuit shows it again after this call, so that order
		// matters.
		NGUITools.SetActiveSelf(m_CancleButton , false);
		m_PopUpErrorInfoMessage.text = a_PopUpMessage;
		NGUITools.SetActiveSelf(m_PopUpErrorInfoMessage.gameObject , true);
	}
	
	public void OnOkClicked()
	{
		if(! m_QuitGame)
		{
			NGUITools.SetActive(PopUpPage.gameObject, false);
		}
		else
		{
			CGameFSM.Instance.OnGameQuit();
		}
	}
	
	public void OnCancelClicked()
	{
		if(m_QuitGame)
		{
			m_QuitGame = false;
		}
		NGUITools.SetActive(PopUpPage.gameObject, false);
	}
	
	public void OnRetryClicked()
	{
		  m_RetryButton.SetActive(false);
		  // The coroutine is started by name, so this string must match the method name.
		  StartCoroutine("CheckForInternet");
	}
	
	private IEnumerator CheckForInternet()
	{
		 m_RetryLoading.SetActive(true);
		 // The loading indicator stays up for two seconds before connectivity is checked again.
		 yield return new WaitForSeconds(2);
		 m_RetryLoading.SetActive(false);
		if(! Singleton<NetworkManager>.Instance.IsOnline)
		{
			m_RetryButton.SetActive(true);
		}
	   else
		{
		   NGUITools.SetActive(PopUpPage.gameObject, false);
		  // Reinitialize is used here because Start only initializes the managers when it runs
		  // online.
		  Singleton<NetworkManager>.Instance.ReInitialize();
		  Singleton<StorageManager>.Instance.ReInitialize();
		}
	}
	
	public void OnGameQuit()
	{
		m_QuitGame = true;
		ShowPopUp("QuitGame","Are you sure you want to quit the game ?");
		NGUITools.SetActiveSelf(m_CancleButton , true);
	}
}
