/*
 * Drives ads for the game through AdmofiAndroid: it registers ad unit IDs, preloads and shows
 * interstitial and incentive ads, posts an analytics action for each placement event, and grants
 * silver (Dust) when the incentive ad completes. The PlayerPrefs flag "remove_ads" set to 1
 * suppresses every placement except the incentive one, and the load, show and most analytics paths
 * return early while NetworkManager reports offline. The first Awake stores the static instance
 * and runs OnInstanceCreated, which assigns listeners and IDs before any request.
 * LoadOverCompleteAd preloads the over ad for the current mode and side, and OverComplete later
 * shows it when the completed over count is in the configured list. OnApplicationPause shifts
 * stored match start times forward by the length of a pause.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class CAdsManager : MonoBehaviour
{
	/// <summary>
	/// Set by the first Awake only; a later instance leaves it unchanged and skips
	/// OnInstanceCreated.
	/// </summary>
	public static CAdsManager m_Instance = null;

	private List<string> AdsId;

	private List<string> AdsIdShow;

	/// <summary>
	/// Set true by onAdmAdReadyEvent when the incentive ID reports ready, and cleared by
	/// ShowInterstatial right after it asks for that ad to show.
	/// </summary>
	public bool incetiveVideoAdsLoaded1;

	public bool OverCompleteAdsLoaded;

	/// <summary>
	/// Read once in Awake; the other methods here read "remove_ads" from PlayerPrefs again on each
	/// call, so they see changes made after Awake.
	/// </summary>
	private int adPurchased;

	/// <summary>
	/// One static flag per mode code and batting or bowling side. LoadOverCompleteAd sets each flag
	/// the first time it preloads that pair, and nothing in this class clears them, so each pair is
	/// requested at most once per process.
	/// </summary>
	private static bool new_pro_qm_batting = false;

	private static bool new_pro_qm_balling = false;

	private static bool new_pro_wc_batting = false;

	private static bool new_pro_wc_balling = false;

	private static bool new_pro_wt_batting = false;

	private static bool new_pro_wt_balling = false;

	private static bool new_pro_bs_batting = false;

	private static bool new_pro_bs_balling = false;

	private static bool new_pro_mp_batting = false;

	private static bool new_pro_mp_balling = false;

	private void Awake()
	{
		this.adPurchased = PlayerPrefs.GetInt("remove_ads", 0);
		this.AdsId = new List<string>();
		this.AdsIdShow = new List<string>();
		// Only the first instance becomes m_Instance and runs the setup, so IDs and listeners are
		// registered once even if more objects with this component are created.
		if (CAdsManager.m_Instance == null)
		{
			CAdsManager.m_Instance = this;
			this.OnInstanceCreated();
		}
		UnityEngine.Object.DontDestroyOnLoad(this);
	}

	public void OnInstanceCreated()
	{
		// When offline at this point, no listeners or IDs are assigned and nothing is preloaded.
		if (!Singleton<NetworkManager>.Instance.IsOnline)
		{
			return;
		}
		UnityEngine.Debug.Log("Ads : OnInstanceCreated");
		new AdmofiAndroidManager();
		new AdmofiAndroid();
		AdmofiAndroid.assignListeners();
		// With ads allowed, all six interstitial IDs are registered, but only main menu and game
		// exit are preloaded here; the over IDs are requested later by LoadOverCompleteAd.
		if (PlayerPrefs.GetInt("remove_ads", 0) == 0)
		{
			AdmofiAndroid.assignAppIDs("YOUR_ADMOFI_MAIN_MENU_ID");
			AdmofiAndroid.assignAppIDs("YOUR_ADMOFI_OVER_BATTING_ID");
			AdmofiAndroid.assignAppIDs("YOUR_ADMOFI_OVER_BOWLING_ID");
			AdmofiAndroid.assignAppIDs("YOUR_ADMOFI_WT_BATTING_ID");
			AdmofiAndroid.assignAppIDs("YOUR_ADMOFI_WT_BOWLING_ID");
			AdmofiAndroid.assignAppIDs("YOUR_ADMOFI_GAME_EXIT_ID");
			this.LoadInterstatial("YOUR_ADMOFI_MAIN_MENU_ID");
			this.LoadInterstatial("YOUR_ADMOFI_GAME_EXIT_ID");
		}
		// The incentive ID is registered and requested even with "remove_ads" set to 1, because it
		// is a reward ad the player chooses to watch.
		AdmofiAndroid.assignAppIDs("YOUR_ADMOFI_INCENTIVE_ID");
		this.LoadInterstatial("YOUR_ADMOFI_INCENTIVE_ID");
	}

	public void LoadInterstatial(string a_interstitialAdUnitId)
	{
		if (!Singleton<NetworkManager>.Instance.IsOnline)
		{
			return;
		}
		// Ad-free users skip every interstitial request; for example, with "remove_ads" at 1, the
		// main menu ID returns here, while the incentive ID goes on.
		if (PlayerPrefs.GetInt("remove_ads", 0) == 1 && a_interstitialAdUnitId != "YOUR_ADMOFI_INCENTIVE_ID")
		{
			return;
		}
		// The incentive ID uses the incentive request call; every other ID is requested as an
		// interstitial.
		if (a_interstitialAdUnitId == "YOUR_ADMOFI_INCENTIVE_ID")
		{
			AdmofiAndroid.requestIncentiviseAd("YOUR_ADMOFI_INCENTIVE_ID");
		}
		else
		{
			AdmofiAndroid.requestInterstitalAd(a_interstitialAdUnitId);
		}
	}

	public void ShowInterstatial(string ad_Placement_Id = "YOUR_ADMOFI_MAIN_MENU_ID")
	{
		// The ad-free check runs before the online check: with "remove_ads" at 1, any
		// non-incentive ID returns here, and the incentive ID is logged and continues.
		if (PlayerPrefs.GetInt("remove_ads", 0) == 1)
		{
			if (!(ad_Placement_Id == "YOUR_ADMOFI_INCENTIVE_ID"))
			{
				return;
			}
			UnityEngine.Debug.Log("ad_Placement_Id : " + ad_Placement_Id);
		}
		if (!Singleton<NetworkManager>.Instance.IsOnline)
		{
			return;
		}
		// An ID outside this chain posts no start action, but it is still passed to
		// showInterstitalAd below.
		if (ad_Placement_Id.Equals("YOUR_ADMOFI_MAIN_MENU_ID"))
		{
			Singleton<IXVANIAEventPost>.Instance.PostAdPlacementAction("inter_start", "Main Menu");
		}
		else if (ad_Placement_Id.Equals("YOUR_ADMOFI_GAME_EXIT_ID"))
		{
			Singleton<IXVANIAEventPost>.Instance.PostAdPlacementAction("inter_start", "game exit");
		}
		else if (ad_Placement_Id.Equals("YOUR_ADMOFI_OVER_BATTING_ID"))
		{
			Singleton<IXVANIAEventPost>.Instance.PostAdPlacementAction("inter_start", "Over Complete Quick Match batting");
		}
		else if (ad_Placement_Id.Equals("YOUR_ADMOFI_OVER_BOWLING_ID"))
		{
			Singleton<IXVANIAEventPost>.Instance.PostAdPlacementAction("inter_start", "Over Complete Quick Match balling");
		}
		else if (ad_Placement_Id.Equals("YOUR_ADMOFI_WT_BOWLING_ID"))
		{
			Singleton<IXVANIAEventPost>.Instance.PostAdPlacementAction("inter_start", "Over Complete World Tour balling");
		}
		else if (ad_Placement_Id.Equals("YOUR_ADMOFI_WT_BATTING_ID"))
		{
			Singleton<IXVANIAEventPost>.Instance.PostAdPlacementAction("inter_start", "Over Complete World Tour batting");
		}
		else if (ad_Placement_Id.Equals("YOUR_ADMOFI_INCENTIVE_ID"))
		{
			Singleton<IXVANIAEventPost>.Instance.PostAdPlacementAction("Pro_cricket_IncentivizedVideo_start", "new_pro_incent");
		}
		if (ad_Placement_Id == "YOUR_ADMOFI_INCENTIVE_ID")
		{
			AdmofiAndroid.showIncentiviseAd("YOUR_ADMOFI_INCENTIVE_ID");
			// The flag is cleared after the show request, so another ready callback for the
			// incentive ID must arrive before it reads true again.
			this.incetiveVideoAdsLoaded1 = false;
		}
		else
		{
			AdmofiAndroid.showInterstitalAd(ad_Placement_Id);
		}
	}

	public void onAdmAdLoaded(string empty)
	{
		if (!Singleton<NetworkManager>.Instance.IsOnline)
		{
			return;
		}
	}

	public void onAdmAdReadyEvent(string id)
	{
		// Only the incentive ID sets the flag; ready callbacks for interstitial IDs change nothing
		// here.
		if (id.Equals("YOUR_ADMOFI_INCENTIVE_ID"))
		{
			this.incetiveVideoAdsLoaded1 = true;
		}
	}

	public void onAdmAdReadyBanner(string empty)
	{
		UnityEngine.Debug.Log("onAdmAdReadyBanner : " + empty);
	}

	public void onAdmErrorNoNetwork(string empty)
	{
		if (!Singleton<NetworkManager>.Instance.IsOnline)
		{
			return;
		}
		// This return comes before the incentive check, so for ad-free users even the incentive
		// no-network action is not posted, unlike onAdmAdClicked and onAdmNoAd, which post the
		// incentive action first.
		if (PlayerPrefs.GetInt("remove_ads", 0) == 1)
		{
			return;
		}
		if (empty.Equals("YOUR_ADMOFI_INCENTIVE_ID"))
		{
			Singleton<IXVANIAEventPost>.Instance.PostAdPlacementAction("Pro_cricket_IncentivizedVideo_error_no_network", "new_pro_incent");
		}
		else if (empty.Equals("YOUR_ADMOFI_MAIN_MENU_ID"))
		{
			Singleton<IXVANIAEventPost>.Instance.PostAdPlacementAction("inter_error_no_network", "Main Menu");
		}
		else if (empty.Equals("YOUR_ADMOFI_GAME_EXIT_ID"))
		{
			Singleton<IXVANIAEventPost>.Instance.PostAdPlacementAction("inter_error_no_network", "game exit");
		}
		else if (empty.Equals("YOUR_ADMOFI_OVER_BATTING_ID"))
		{
			Singleton<IXVANIAEventPost>.Instance.PostAdPlacementAction("inter_error_no_network", "Over Complete Quick Match batting");
		}
		else if (empty.Equals("YOUR_ADMOFI_OVER_BOWLING_ID"))
		{
			Singleton<IXVANIAEventPost>.Instance.PostAdPlacementAction("inter_error_no_network", "Over Complete Quick Match balling");
		}
		else if (empty.Equals("YOUR_ADMOFI_WT_BOWLING_ID"))
		{
			Singleton<IXVANIAEventPost>.Instance.PostAdPlacementAction("inter_error_no_network", "Over Complete World Tour balling");
		}
		else if (empty.Equals("YOUR_ADMOFI_WT_BATTING_ID"))
		{
			Singleton<IXVANIAEventPost>.Instance.PostAdPlacementAction("inter_error_no_network", "Over Complete World Tour batting");
		}
	}

	public void onAdmException(string empty)
	{
	}

	public void onAdmIllegalHttpStatusCode(string empty)
	{
	}

	public void onAdmAdClicked(string empty)
	{
		if (!Singleton<NetworkManager>.Instance.IsOnline)
		{
			return;
		}
		// The incentive click is posted before the ad-free return, so it is reported for every
		// user; the interstitial clicks below are reported only while ads are allowed.
		if (empty.Equals("YOUR_ADMOFI_INCENTIVE_ID"))
		{
			Singleton<IXVANIAEventPost>.Instance.PostAdPlacementAction("Pro_cricket_IncentivizedVideo_clicked", "new_pro_incent");
		}
		if (PlayerPrefs.GetInt("remove_ads", 0) == 1)
		{
			return;
		}
		if (empty.Equals("YOUR_ADMOFI_MAIN_MENU_ID"))
		{
			Singleton<IXVANIAEventPost>.Instance.PostAdPlacementAction("inter_clicked", "Main Menu");
		}
		else if (empty.Equals("YOUR_ADMOFI_GAME_EXIT_ID"))
		{
			Singleton<IXVANIAEventPost>.Instance.PostAdPlacementAction("inter_clicked", "game exit");
		}
		else if (empty.Equals("YOUR_ADMOFI_OVER_BATTING_ID"))
		{
			Singleton<IXVANIAEventPost>.Instance.PostAdPlacementAction("inter_clicked", "Over Complete Quick Match batting");
		}
		else if (empty.Equals("YOUR_ADMOFI_OVER_BOWLING_ID"))
		{
			Singleton<IXVANIAEventPost>.Instance.PostAdPlacementAction("inter_clicked", "Over Complete Quick Match balling");
		}
		else if (empty.Equals("YOUR_ADMOFI_WT_BOWLING_ID"))
		{
			Singleton<IXVANIAEventPost>.Instance.PostAdPlacementAction("inter_clicked", "Over Complete World Tour balling");
		}
		else if (empty.Equals("YOUR_ADMOFI_WT_BATTING_ID"))
		{
			Singleton<IXVANIAEventPost>.Instance.PostAdPlacementAction("inter_clicked", "Over Complete World Tour batting");
		}
	}

	public void onAdmCompleted(string empty)
	{
		// The reward depends on the game state when the incentive ad completes: the store and main
		// menu grant the promotional silver amount, gameplay grants a fixed 10, and any other
		// state grants nothing. This method does not check the network state first.
		if (empty.Equals("YOUR_ADMOFI_INCENTIVE_ID"))
		{
			if (CGameFSM.Instance.CurrentState.m_stateEvent == CGameState.StateEvents.STORE_STATE)
			{
				// int.Parse throws if m_Currency is not an integer string, and it does so before
				// any Dust is added; for example, "25" adds 25 Dust and posts "+25".
				Singleton<CUserInventory>.Instance.UserProfile.AddDust(int.Parse(CGameFSM.Instance.m_promotionalValues.aGetSilverRewardPoints.m_Currency));
				// The profile is saved after AddDust, and the top bar is then refreshed with the
				// new Gold and Dust totals, so the display matches the stored values.
				Singleton<StorageManager>.Instance.UpdateCommonCollection(LoadUpdateNetworkCall.UpdateUserProfile);
				CStorePage_new.Instance.m_TopBarScriptScript.InitialiseGoldAndDust(Singleton<CUserInventory>.Instance.UserProfile.Gold, Singleton<CUserInventory>.Instance.UserProfile.Dust);
				CStorePage_new.Instance.m_TopBarScriptScript.StartSilverAnimation();
				CStorePage_new.Instance.m_TopBarScriptScript.SilverCoinHalfAnimationDone();
				Singleton<IXVANIAEventPost>.Instance.PostInAppCurrencyInfo("silver", "+" + CGameFSM.Instance.m_promotionalValues.aGetSilverRewardPoints.m_Currency, "sell", "durable", "incent ad", string.Empty + Singleton<CUserInventory>.Instance.UserProfile.Dust, string.Empty + Singleton<CUserInventory>.Instance.UserProfile.PlayerLevel, 6, string.Empty, "1", string.Empty);
			}
			else if (CGameFSM.Instance.CurrentState.m_stateEvent == CGameState.StateEvents.MAINMENU_STATE)
			{
				Singleton<CUserInventory>.Instance.UserProfile.AddDust(int.Parse(CGameFSM.Instance.m_promotionalValues.aGetSilverRewardPoints.m_Currency));
				Singleton<StorageManager>.Instance.UpdateCommonCollection(LoadUpdateNetworkCall.UpdateUserProfile);
				CMainMenuPage.Instance.m_TopBarScriptScript.InitialiseGoldAndDust(Singleton<CUserInventory>.Instance.UserProfile.Gold, Singleton<CUserInventory>.Instance.UserProfile.Dust);
				CMainMenuPage.Instance.m_TopBarScriptScript.StartSilverAnimation();
				CMainMenuPage.Instance.m_TopBarScriptScript.SilverCoinHalfAnimationDone();
				Singleton<IXVANIAEventPost>.Instance.PostInAppCurrencyInfo("silver", "+" + CGameFSM.Instance.m_promotionalValues.aGetSilverRewardPoints.m_Currency, "sell", "durable", "incent ad", string.Empty + Singleton<CUserInventory>.Instance.UserProfile.Dust, string.Empty + Singleton<CUserInventory>.Instance.UserProfile.PlayerLevel, 6, string.Empty, "1", string.Empty);
			}
			else if (CGameFSM.Instance.CurrentState.m_stateEvent == CGameState.StateEvents.GAMEPLAY_STATE)
			{
				// During gameplay no top bar is refreshed; the fixed 10 is added, saved and posted
				// as "+10".
				Singleton<CUserInventory>.Instance.UserProfile.AddDust(10);
				Singleton<StorageManager>.Instance.UpdateCommonCollection(LoadUpdateNetworkCall.UpdateUserProfile);
				Singleton<IXVANIAEventPost>.Instance.PostInAppCurrencyInfo("silver", "+" + 10, "sell", "durable", "incent ad", string.Empty + Singleton<CUserInventory>.Instance.UserProfile.Dust, string.Empty + Singleton<CUserInventory>.Instance.UserProfile.PlayerLevel, 6, string.Empty, "1", string.Empty);
			}
		}
	}

	public void onAdmNoAd(string empty)
	{
		if (!Singleton<NetworkManager>.Instance.IsOnline)
		{
			return;
		}
		if (empty.Equals("YOUR_ADMOFI_INCENTIVE_ID"))
		{
			Singleton<IXVANIAEventPost>.Instance.PostAdPlacementAction("Pro_cricket_IncentivizedVideo_not_available", "new_pro_incent");
		}
		if (PlayerPrefs.GetInt("remove_ads", 0) == 1)
		{
			return;
		}
		if (empty.Equals("YOUR_ADMOFI_MAIN_MENU_ID"))
		{
			Singleton<IXVANIAEventPost>.Instance.PostAdPlacementAction("inter_not_available", "Main Menu");
		}
		else if (empty.Equals("YOUR_ADMOFI_GAME_EXIT_ID"))
		{
			Singleton<IXVANIAEventPost>.Instance.PostAdPlacementAction("inter_not_available", "game exit");
		}
		else if (empty.Equals("YOUR_ADMOFI_OVER_BATTING_ID"))
		{
			Singleton<IXVANIAEventPost>.Instance.PostAdPlacementAction("inter_not_available", "Over Complete Quick Match batting");
		}
		else if (empty.Equals("YOUR_ADMOFI_OVER_BOWLING_ID"))
		{
			Singleton<IXVANIAEventPost>.Instance.PostAdPlacementAction("inter_not_available", "Over Complete Quick Match balling");
		}
		else if (empty.Equals("YOUR_ADMOFI_WT_BOWLING_ID"))
		{
			Singleton<IXVANIAEventPost>.Instance.PostAdPlacementAction("inter_not_available", "Over Complete World Tour balling");
		}
		else if (empty.Equals("YOUR_ADMOFI_WT_BATTING_ID"))
		{
			Singleton<IXVANIAEventPost>.Instance.PostAdPlacementAction("inter_not_available", "Over Complete World Tour batting");
		}
	}

	private void OnApplicationPause(bool pauseStatus)
	{
		if (pauseStatus)
		{
			// Stores the real time at which the app paused; the resume branch below measures the
			// pause from it.
			CGameSettings.timeAppPause = UnityEngine.Time.realtimeSinceStartup;
		}
		else
		{
			// On resume, each stored start time that parses as a float is moved forward by the
			// pause length, so elapsed match time leaves out the pause. Example: start "100",
			// pause at 150, resume at 180 gives timeDiff 30; timeSpent becomes 80 and the start
			// becomes "130". An empty or unparsable string is left unchanged.
			CGameSettings.timeDiff = UnityEngine.Time.realtimeSinceStartup - CGameSettings.timeAppPause;
			float num;
			if (float.TryParse(CGameSettings.startTimimg, out num))
			{
				// timeSpent is measured before the shift and overwritten by each parsed field, so
				// the last field that parses, in order, sets its final value.
				CGameSettings.timeSpent = UnityEngine.Time.realtimeSinceStartup - num;
				num += CGameSettings.timeDiff;
				CGameSettings.startTimimg = num.ToString();
			}
			num = 0f;
			if (float.TryParse(CGameSettings.WorldTourStartTimimg, out num))
			{
				CGameSettings.timeSpent = UnityEngine.Time.realtimeSinceStartup - num;
				num += CGameSettings.timeDiff;
				CGameSettings.WorldTourStartTimimg = num.ToString();
			}
			num = 0f;
			if (float.TryParse(CGameSettings.WorldCupStartTimimg, out num))
			{
				CGameSettings.timeSpent = UnityEngine.Time.realtimeSinceStartup - num;
				num += CGameSettings.timeDiff;
				CGameSettings.WorldCupStartTimimg = num.ToString();
			}
			num = 0f;
			if (float.TryParse(CGameSettings.QuickstartTimimg, out num))
			{
				CGameSettings.timeSpent = UnityEngine.Time.realtimeSinceStartup - num;
				num += CGameSettings.timeDiff;
				CGameSettings.QuickstartTimimg = num.ToString();
			}
		}
	}

	public void LoadOverCompleteAd()
	{
		if (PlayerPrefs.GetInt("remove_ads", 0) == 1)
		{
			return;
		}
		ShowAdsDetails showAdsDetails = null;
		// Each mode maps to a config code ("qm", "wc", "wt", "bs", "mp"); a null config from
		// GetAdsDetails means no over ads for that mode, and modes not listed preload nothing.
		if (CGameFSM.Instance.CurrentGameMode == CGameFSM.EGameMode.QuickMatch)
		{
			showAdsDetails = ShowAdsData.Instance.GetAdsDetails("qm");
			if (showAdsDetails != null)
			{
				if (CGameSettings.IsPlayerBatting)
				{
					// Each mode has its own flags, but quick match, world cup, batting-only and
					// multiplayer share the same two over IDs, so each of those modes still
					// requests the shared ID once.
					if (!CAdsManager.new_pro_qm_batting)
					{
						CAdsManager.new_pro_qm_batting = true;
						this.LoadInterstatial("YOUR_ADMOFI_OVER_BATTING_ID");
					}
				}
				else if (!CAdsManager.new_pro_qm_balling)
				{
					CAdsManager.new_pro_qm_balling = true;
					this.LoadInterstatial("YOUR_ADMOFI_OVER_BOWLING_ID");
				}
			}
		}
		else if (CGameFSM.Instance.CurrentGameMode == CGameFSM.EGameMode.WorldCup)
		{
			showAdsDetails = ShowAdsData.Instance.GetAdsDetails("wc");
			if (showAdsDetails != null)
			{
				if (CGameSettings.IsPlayerBatting)
				{
					if (!CAdsManager.new_pro_wc_batting)
					{
						CAdsManager.new_pro_wc_batting = true;
						this.LoadInterstatial("YOUR_ADMOFI_OVER_BATTING_ID");
					}
				}
				else if (!CAdsManager.new_pro_wc_balling)
				{
					CAdsManager.new_pro_wc_balling = true;
					this.LoadInterstatial("YOUR_ADMOFI_OVER_BOWLING_ID");
				}
			}
		}
		else if (CGameFSM.Instance.CurrentGameMode == CGameFSM.EGameMode.WorldTour)
		{
			// World Tour is the only mode that uses its own pair of IDs.
			showAdsDetails = ShowAdsData.Instance.GetAdsDetails("wt");
			if (showAdsDetails != null)
			{
				if (CGameSettings.IsPlayerBatting)
				{
					if (!CAdsManager.new_pro_wt_batting)
					{
						CAdsManager.new_pro_wt_batting = true;
						this.LoadInterstatial("YOUR_ADMOFI_WT_BATTING_ID");
					}
				}
				else if (!CAdsManager.new_pro_wt_balling)
				{
					CAdsManager.new_pro_wt_balling = true;
					this.LoadInterstatial("YOUR_ADMOFI_WT_BOWLING_ID");
				}
			}
		}
		else if (CGameFSM.Instance.CurrentGameMode == CGameFSM.EGameMode.OnlyBatting)
		{
			showAdsDetails = ShowAdsData.Instance.GetAdsDetails("bs");
			if (showAdsDetails != null)
			{
				if (CGameSettings.IsPlayerBatting)
				{
					if (!CAdsManager.new_pro_bs_batting)
					{
						CAdsManager.new_pro_bs_batting = true;
						this.LoadInterstatial("YOUR_ADMOFI_OVER_BATTING_ID");
					}
				}
				else if (!CAdsManager.new_pro_bs_balling)
				{
					CAdsManager.new_pro_bs_balling = true;
					this.LoadInterstatial("YOUR_ADMOFI_OVER_BOWLING_ID");
				}
			}
		}
		else if (CGameFSM.Instance.CurrentGameMode == CGameFSM.EGameMode.Multiplayer)
		{
			showAdsDetails = ShowAdsData.Instance.GetAdsDetails("mp");
			if (showAdsDetails != null)
			{
				if (CGameSettings.IsPlayerBatting)
				{
					if (!CAdsManager.new_pro_mp_batting)
					{
						CAdsManager.new_pro_mp_batting = true;
						this.LoadInterstatial("YOUR_ADMOFI_OVER_BATTING_ID");
					}
				}
				else if (!CAdsManager.new_pro_mp_balling)
				{
					CAdsManager.new_pro_mp_balling = true;
					this.LoadInterstatial("YOUR_ADMOFI_OVER_BOWLING_ID");
				}
			}
		}
	}

	public void OverComplete()
	{
		if (PlayerPrefs.GetInt("remove_ads", 0) == 1)
		{
			return;
		}
		ShowAdsDetails showAdsDetails = null;
		int num;
		// These defaults apply when no mode matches, but showAdsDetails then stays null, so
		// nothing is shown.
		string ad_Placement_Id = "YOUR_ADMOFI_OVER_BATTING_ID";
		string ad_Placement_Id2 = "YOUR_ADMOFI_OVER_BOWLING_ID";
		if (CGameFSM.Instance.CurrentGameMode == CGameFSM.EGameMode.QuickMatch)
		{
			showAdsDetails = ShowAdsData.Instance.GetAdsDetails("qm");
			ad_Placement_Id = "YOUR_ADMOFI_OVER_BATTING_ID";
			ad_Placement_Id2 = "YOUR_ADMOFI_OVER_BOWLING_ID";
		}
		else if (CGameFSM.Instance.CurrentGameMode == CGameFSM.EGameMode.WorldCup)
		{
			showAdsDetails = ShowAdsData.Instance.GetAdsDetails("wc");
			ad_Placement_Id = "YOUR_ADMOFI_OVER_BATTING_ID";
			ad_Placement_Id2 = "YOUR_ADMOFI_OVER_BOWLING_ID";
		}
		else if (CGameFSM.Instance.CurrentGameMode == CGameFSM.EGameMode.WorldTour)
		{
			showAdsDetails = ShowAdsData.Instance.GetAdsDetails("wt");
			ad_Placement_Id = "YOUR_ADMOFI_WT_BATTING_ID";
			ad_Placement_Id2 = "YOUR_ADMOFI_WT_BOWLING_ID";
		}
		else if (CGameFSM.Instance.CurrentGameMode == CGameFSM.EGameMode.OnlyBatting)
		{
			showAdsDetails = ShowAdsData.Instance.GetAdsDetails("bs");
			ad_Placement_Id = "YOUR_ADMOFI_OVER_BATTING_ID";
			ad_Placement_Id2 = "YOUR_ADMOFI_OVER_BOWLING_ID";
		}
		else if (CGameFSM.Instance.CurrentGameMode == CGameFSM.EGameMode.Multiplayer)
		{
			showAdsDetails = ShowAdsData.Instance.GetAdsDetails("mp");
			ad_Placement_Id = "YOUR_ADMOFI_OVER_BATTING_ID";
			ad_Placement_Id2 = "YOUR_ADMOFI_OVER_BOWLING_ID";
		}
		if (showAdsDetails != null)
		{
			if (CGameSettings.IsPlayerBatting)
			{
				// The over count is floor(balls / 6): while batting it uses the balls the opponent
				// has bowled, while bowling the user's. Example: 18 balls gives 3, and 17 balls
				// gives 2.83, floored to 2.
				num = (int)Mathf.Floor(CGameFSM.Instance.MatchScoreManager.m_OpponentMatchData.m_BallsBowled / 6f);
				for (int i = 0; i < showAdsDetails.battingOver.Length; i++)
				{
					// The loop does not break, so a value listed twice in battingOver requests the
					// ad twice for the same over.
					if (showAdsDetails.battingOver[i] == num)
					{
						this.ShowInterstatial(ad_Placement_Id);
						UnityEngine.Debug.Log("Batting...");
					}
				}
			}
			else
			{
				num = (int)Mathf.Floor(CGameFSM.Instance.MatchScoreManager.m_UserMatchData.m_BallsBowled / 6f);
				for (int j = 0; j < showAdsDetails.bowlingOver.Length; j++)
				{
					if (showAdsDetails.bowlingOver[j] == num)
					{
						this.ShowInterstatial(ad_Placement_Id2);
						UnityEngine.Debug.Log("Bowler...");
					}
				}
			}
			UnityEngine.Debug.Log(num);
		}
	}
}
