/*
 * Runs a free silver reward panel with a cooldown. Start restores the saved enable time from
 * PlayerPrefs and shows the reward amount when online. If an incentive ad is loaded, OnOkClicked
 * sets the next enable time as server time plus the promotional time span, saves it and shows the
 * ad; otherwise it opens an error popup. Each frame, LateUpdate compares the enable time with the
 * server clock and shows either a countdown or the claim control.
 */
using System;
using UnityEngine;

public class CEarnFree : MonoBehaviour
{
	private long currentTime;
	private long videoButtonEnableTime;
	
	public UILabel m_SilverCoins;
	public UILabel m_Timer;
	public GameObject CliamButton;
	public BoxCollider bCliamButton;

	private int cnt;
	
	// Use this for initialization
	void Start()
	{    
		int SVal = PlayerPrefs.GetInt("rmsVideoad" , 0);
		// The stored value persists across sessions, so a cooldown set before a restart still
		// applies. A non-numeric saved string makes Convert.ToInt64 throw.
		videoButtonEnableTime = Convert.ToInt64(PlayerPrefs.GetString("rmsVideoTime","0"));
		
		if (Singleton<NetworkManager>.Instance.IsOnline && (CGameFSM.Instance.m_promotionalValues.aGetSilverRewardPoints != null))
		{
			m_SilverCoins.text = CGameFSM.Instance.m_promotionalValues.aGetSilverRewardPoints.m_Currency;
		}
	}

	public void OnOkClicked()
	{
		Singleton<IXVANIAEventPost>.Instance.PostAdPlacementAction("video_button_click" , "new_pro_incent");

		if (CAdsManager.m_Instance.incetiveVideoAdsLoaded1)
		{
			currentTime = MBSingleton<CGameTimer>.Instance.serverTimeAdjusted;
			
			// With server time 1000 and a time span of 300, claiming opens again once the server
			// clock passes 1300.
			videoButtonEnableTime = currentTime + long.Parse(CGameFSM.Instance.m_promotionalValues.aGetSilverRewardPoints.m_TimeSpan);

			m_Timer.text = MBSingleton<CGameTimer>.Instance.GetTimeString(long.Parse(CGameFSM.Instance.m_promotionalValues.aGetSilverRewardPoints.m_TimeSpan));

			PlayerPrefs.SetString("rmsVideoTime" , "" + videoButtonEnableTime);
			CAdsManager.m_Instance.ShowInterstatial("YOUR_ADMOFI_INCENTIVE_ID");
		}
		else
		{
			CObjectBehaviourSingleton<CUIManager>.Instance.AddPage(CUIPage.EUIPageId.GENERIC_POPUP , OnInternetConnectionLost);
		}
	}

	public void OnInternetConnectionLost(CUIPage aPage)
	{
		CGenericPopupPage genericPopupPage = aPage as CGenericPopupPage;
		genericPopupPage.ShowPopUp("Ads not available", CGenericPopupPage.eMessageType.Error, "NO ADS", CGenericPopupPage.EPopupId.Popup1,CGenericPopupPage.EPopupType.Other);
		CGameFSM.Instance.HideHintText();
	}
	
	void LateUpdate()
	{
		if (MBSingleton<CGameTimer>.Instance != null && CGameFSM.Instance != null)
		{
			if (videoButtonEnableTime > MBSingleton<CGameTimer>.Instance.serverTimeAdjusted)
			{
				m_Timer.text = "" + MBSingleton<CGameTimer>.Instance.GetTimeLeftNormal(videoButtonEnableTime);
				
				CliamButton.SetActive(true);
				
				bCliamButton.gameObject.SetActive(false);
			}
			else
			{
				bCliamButton.gameObject.SetActive(true);
				CliamButton.SetActive(true);
				m_Timer.text = "00:00";
			}
		}
	}
}
