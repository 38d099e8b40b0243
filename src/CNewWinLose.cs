/*
 * Runs the post-match result page. Initialize caches child widgets by GameObject name. OnStart
 * then credits rewards for the game mode, sets the win and draw flags from the match result, fills
 * team names, sprites and score labels, and sets up the card-training panel. Rewards are added to
 * the profile's dust and are mostly followed by a profile storage update. Button handlers move the
 * game FSM on to the next state, the store, team management or the score screen, and OnClickSkip
 * also posts elapsed-time and result analytics from timing strings held in CGameSettings. The win
 * and draw flags are shared by OnStart, the reward and rate-prompt methods and PlayAnimation, and
 * Reset clears them.
 */
using System.Collections;
using System.Linq;
using UnityEngine;
public class CNewWinLose : CUIPage
{
	/// <summary>
	/// PlayerPrefs key for the number of wins counted by ShowRateMyAppPopup; it only grows when win
	/// is true at that call.
	/// </summary>
	private const string SHOW_RATE_MY_APP_POPUP="SHOW_RATE_MY_APP_POPUP";
	public static CNewWinLose instance=null;
	
	/// <summary>
	/// Filled by callingFxn from the experience points system's batting events, or left as a new
	/// empty dictionary when that source is null, then passed with the bowling dictionary to the
	/// experience points panel.
	/// </summary>
	public  System.Collections.Generic.Dictionary <e_EventTypes,  CEventDetailsHolder>m_DictionaryBattingEvents;
	public  System.Collections.Generic.Dictionary <e_EventTypes,  CEventDetailsHolder>m_DictionaryBowlingEvents;
	/// <summary>
	/// Receives both event dictionaries from callingFxn, which OnStart calls only in WorldTour and
	/// WorldCup modes.
	/// </summary>
	public CWorldTourCupExperiencePointsPanelController m_CWorldTourCupExpPointsPanelControllerInstance;
	
	/// <summary>
	/// OnStart calls LoadInitialDetails on this controller and then uses its m_InventoryItem to
	/// decide whether the card-training controls stay visible.
	/// </summary>
	public CWorldTourCupScoreCardPanelControler m_CWorldTourCupScoreCardPanelControler;
	
	
	public  CWorldTourCupTopBattingBowlingStatsPanelController m_CWorldTourCupTopBattingBowlingStatsPanelController;
	
	#region testcase
	
	private TweenScale m_tweenScaleBg = null;
	private TweenScale m_tweenScaleLose = null;
	private TweenScale m_tweenScaleDraw = null;
	private Vector3 OstartPosEffectBot;
	
	/// <summary>
	/// OnStart sets win and draw from the match result, and ShowRateMyAppPopup and PlayAnimation
	/// read them; Reset sets both back to false once a reward or rate prompt has been handled.
	/// </summary>
	public bool win;
	public bool draw;	
	//weather the game is in testing period
	public bool testing;
	
	
	
	/// <summary>
	/// Base position for the win/lose text; PlayAnimation places endPos_WLText 55 units above it on
	/// a win and 75 units below it otherwise.
	/// </summary>
	private Vector3 startPos_WLText;
	private Vector3 endPos_WLText;
	/////////sprites
	private UI2DSprite myTeam; 
	private UI2DSprite AiTeam; 
	
	private UILabel winLoseText; 
	
	private UILabel myTeamNameLabel; 
	private UI2DSprite myTeamSpriteName;
	private UILabel AiTeamNameLabel; 
	private UI2DSprite AiTeamSpriteName;
	
	/// <summary>
	/// Holds the ongoing fixture name in WorldTour; SetTeamStrength checks it for "International"
	/// to decide how the opponent id is read.
	/// </summary>
	private string whichTrophy;
	private IEnumerator coroutine;
	
	
	#endregion
	
	

	/// <summary>
	/// Serialized delay that scales PlayAnimation: one wait of durationTeamStr / 1.5 seconds and,
	/// unless the match is a draw, a further wait of the full durationTeamStr.
	/// </summary>
	[SerializeField] private float durationTeamStr;
	//===============================Match Result Window======================
	public UILabel m_RewardMatchGoldOrSilver;
	//^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^Match result window^^^^^^^^^^^^^^^^^^^^^^

	public UILabel UserTotalScore;
	/// <summary>
	/// SetTeamStrength writes "runs/wickets" into both score labels. OnlyBatting replaces the
	/// opponent text with the target, and Multiplayer replaces both texts with values from the
	/// multiplayer page.
	/// </summary>
	public UILabel OpponentTotalScore;

	/// <summary>
	/// Starts from new empty dictionaries so the panel always gets non-null arguments. A non-null
	/// source dictionary replaces the empty one by reference, so the panel works on the same
	/// instance the experience points system holds.
	/// </summary>
	public void callingFxn()
	{
		{
			m_DictionaryBattingEvents = new System.Collections.Generic.Dictionary <e_EventTypes, CEventDetailsHolder>();
			m_DictionaryBowlingEvents = new System.Collections.Generic.Dictionary <e_EventTypes, CEventDetailsHolder>();
			if(CExperiencePointsSystem.p_ExperiencePointsInstance.GetBattingEventsDictionary!=null)
			{
				m_DictionaryBattingEvents = CExperiencePointsSystem.p_ExperiencePointsInstance.GetBattingEventsDictionary;
			}
			if(CExperiencePointsSystem.p_ExperiencePointsInstance.GetBowlingEventsDictionary!=null)
			{
				m_DictionaryBowlingEvents = CExperiencePointsSystem.p_ExperiencePointsInstance.GetBowlingEventsDictionary;
			}
			
			if(m_DictionaryBattingEvents!=null || m_DictionaryBowlingEvents!=null)
			{
				m_CWorldTourCupExpPointsPanelControllerInstance.UpdateExpPointsPanel(m_DictionaryBattingEvents, m_DictionaryBowlingEvents);
			}
		}
	}
	public void forcards()
	{
		
	}
	/// <summary>
	/// Rewards are credited first: TotalSilverCount, then SilverReward or OnlyBattingSilverReward
	/// depending on mode and result. SetTeamStrength fills labels and sprites last. Because
	/// OnlyBattingSilverReward ends with Reset, win and draw are false again when OnStart returns
	/// after an OnlyBatting win.
	/// </summary>
	protected override void OnStart ()
	{
		base.OnStart ();

		// TotalSilverCount returns at once for QuickMatch, OnlyBatting and Multiplayer, so it
		// credits the match reward only in the other modes.
		TotalSilverCount();
		if(CGameFSM.Instance.CurrentGameMode==CGameFSM.EGameMode.WorldTour)
		{
			callingFxn();
		}
		if(CGameFSM.Instance.CurrentGameMode==CGameFSM.EGameMode.WorldCup)
		{
			callingFxn();
		}
		m_CWorldTourCupScoreCardPanelControler.LoadInitialDetails();
		
		// Runs before CCardCDMHandler.selectedCard is given the scorecard's inventory item below.
		m_CardHandler.OnSelectedThis();
		
		// With an inventory item, the train cost label shows CostToTrain at the card's current
		// level. Without one, the card, the train button and the train panel are hidden.
		if(m_CWorldTourCupScoreCardPanelControler.m_InventoryItem!=null)
		{
			CCardCDMHandler.selectedCard.setInventoryItem(m_CWorldTourCupScoreCardPanelControler.m_InventoryItem, null);
			int level=CCardCDMHandler.selectedCard.getCardData().getPlayerData().CurrentLevel;
			m_TrainText.text = Singleton<CMasterTables>.Instance.EconomyValuesInstance.CostToTrain[level].ToString();
		}
		else
		{
			m_CardHandler.gameObject.SetActive(false);
			m_TrainButton.gameObject.SetActive(false);
			m_PlayerTrainGo.SetActive(false);
			// With the training controls hidden, the store and watch-ad buttons are moved to x =
			// 0, and their y and z are kept.
			m_StoreBtn.transform.localPosition = new Vector3(0, m_StoreBtn.transform.localPosition.y, m_StoreBtn.transform.localPosition.z);
			m_WatchAdBtn.transform.localPosition = new Vector3(0, m_WatchAdBtn.transform.localPosition.y, m_WatchAdBtn.transform.localPosition.z);
		}
		
		// The switch has no default branch, so any other status leaves win and draw at their
		// previous values.
		switch(GameFSM.MatchScoreManager.MatchResult)
		{
			case CWorldTourTeam.EMatchStatus.WIN:
			{
				CGameFSM.Instance.PlayCommentary(CGameSoundManager.CommentaryType.win);
				this.win = true;
				this.draw = false;
				
				if(CGameFSM.Instance.CurrentGameMode==CGameFSM.EGameMode.QuickMatch)
				{
					// QuickMatch wins get the flat 25 dust from SilverReward; TotalSilverCount
					// skips this mode.
					SilverReward();
				}
				break;
			}
			case CWorldTourTeam.EMatchStatus.LOSE:
			{
				// Lose commentary is skipped in Multiplayer; win and draw commentary play in every
				// mode.
				if (CGameFSM.Instance.CurrentGameMode!=CGameFSM.EGameMode.Multiplayer) {
					CGameFSM.Instance.PlayCommentary (CGameSoundManager.CommentaryType.lose);
				}
				this.win = false;
				this.draw = false;
				break;
			}
			case CWorldTourTeam.EMatchStatus.DRAW:
			{
				CGameFSM.Instance.PlayCommentary(CGameSoundManager.CommentaryType.draw);
				this.win = false;
				this.draw = true;
				break;
				
			}
		}
		
		
		// An OnlyBatting win sets the FSM's win flag and pays the level-based reward here.
		if(CGameFSM.Instance.CurrentGameMode==CGameFSM.EGameMode.OnlyBatting && win)
		{
			CGameFSM.Instance.m_onlybattingmatchwin = true;
			OnlyBattingSilverReward();
		}
		
		// The result text comes straight from the match score manager's description.
		winLoseText.text = GameFSM.MatchScoreManager.MatchResultDescription;
		
		SetTeamStrength();
	}


	#region Results
	/// <summary>
	/// Adds a fixed 25 dust and shows 25 in the reward label; this method makes no storage update
	/// call.
	/// </summary>
	public void SilverReward(){
		Singleton<CUserInventory>.Instance.UserProfile.AddDust(25);
		m_RewardMatchGoldOrSilver.text=25.ToString();
	}
	#endregion
	
	/// <summary>
	/// Counts the label down from a_Value to 0 after a 1.5 s pause. The counter advances by
	/// Time.fixedDeltaTime once per frame, so the count lasts 0.6 / fixedDeltaTime frames whatever
	/// the frame time; with fixedDeltaTime 0.02 that is 30 frames. For example, a_Value 100 at
	/// counter 0.3 gives Lerp(100, 0, 0.5) = 50.
	/// </summary>
	private IEnumerator StartNumberAnimation(UILabel a_Label, int a_Value ) {
		yield return new WaitForSeconds(1.5f);
		float totalTime=0.6f;
		
		float counter = 0.0f;
		while(counter < totalTime)
		{
			int no=a_Value;
			
			no=(int)Mathf.Lerp(a_Value,0,counter / totalTime);
			a_Label.text= no.ToString();
			counter += Time.fixedDeltaTime;
			yield return null;
		}
		
		
		// The loop exits before the lerp reaches its end value, so the final 0 is written here.
		a_Label.text= "0";
	}
	
	/// <summary>
	/// A win increments the stored count before the check, so the prompt opens from the second
	/// counted win on while PlayerRatedTheApp is still 0. The first win stores 1 and shows nothing;
	/// the second stores 2 and opens RATE_MY_APP_POPUP. Losses and draws neither change the count
	/// nor open the prompt.
	/// </summary>
	private void ShowRateMyAppPopup()
	{
		int noDisplay=PlayerPrefs.GetInt(SHOW_RATE_MY_APP_POPUP, 0);
		int hasRate=PlayerPrefs.GetInt("PlayerRatedTheApp",0);
		
		if(win)
		{
			noDisplay++;
			PlayerPrefs.SetInt(SHOW_RATE_MY_APP_POPUP,noDisplay);
		}
		
		
		if((hasRate==0 && win==true) && noDisplay>1)
		{
			
			CObjectBehaviourSingleton<CUIManager>.Instance.AddPage(EUIPageId.RATE_MY_APP_POPUP,null);//Open Rate My App popup
		}
		// Clears win and draw whether or not the prompt was shown.
		Reset();
	}

	/// <summary>
	/// Posts the button-click event first. When an incentive ad is loaded and the app runs in the
	/// OS X or Windows editor, no ad is shown: the promotional silver amount, parsed as an int from
	/// its currency string, is added and the profile is saved. When no ad is loaded, a generic
	/// popup opens with OnInternetConnectionLost as its setup callback.
	/// </summary>
	public void WatchAds()
	{
		Singleton<IXVANIAEventPost>.Instance.PostAdPlacementAction ("video_button_click", "new_pro_incent");
		if (CAdsManager.m_Instance.incetiveVideoAdsLoaded1) {
			if (Application.platform == RuntimePlatform.OSXEditor || Application.platform == RuntimePlatform.WindowsEditor) {
				Singleton<CUserInventory>.Instance.UserProfile.AddDust(int.Parse(CGameFSM.Instance.m_promotionalValues.aGetSilverRewardPoints.m_Currency));
				Singleton<StorageManager>.Instance.UpdateCommonCollection(LoadUpdateNetworkCall.UpdateUserProfile);
				return;
			}
			CAdsManager.m_Instance.ShowInterstatial ("YOUR_ADMOFI_INCENTIVE_ID");
		}
		else {
			CObjectBehaviourSingleton<CUIManager>.Instance.AddPage(EUIPageId.GENERIC_POPUP,OnInternetConnectionLost);
		}
	}


	/// <summary>
	/// Setup callback for AddPage that casts the page to CGenericPopupPage, so it fits only pages
	/// of that type, such as GENERIC_POPUP here.
	/// </summary>
	public void OnInternetConnectionLost(CUIPage aPage)
	{
		CGenericPopupPage genPopup = (CGenericPopupPage)aPage;
		
		genPopup.ShowPopUp("Ads not available", CGenericPopupPage.eMessageType.Error, "NO ADS", CGenericPopupPage.EPopupId.Popup1, CGenericPopupPage.EPopupType.Other);
		CGameFSM.Instance.HideHintText();
	}
	/// <summary>
	/// Same setup as OnInternetConnectionLost with the multiplayer error message type;
	/// SetTeamStrength uses it when a positive multiplayer score can't be sent while offline.
	/// </summary>
	public void OnInternetConnectionLostForMultiplayer(CUIPage aPage)
	{
		CGenericPopupPage genPopup = (CGenericPopupPage)aPage;
		
		genPopup.ShowPopUp("You are not connected to internet kindly check your internet connection", CGenericPopupPage.eMessageType.Error_In_MultiplayerMode, "Network Error", CGenericPopupPage.EPopupId.Popup1, CGenericPopupPage.EPopupType.Other);
		CGameFSM.Instance.HideHintText();
	}

	/// <summary>
	/// Pays the OnlyBatting win reward by opponent level 0 to 13. A per-level PlayerPrefs flag
	/// marks the first win. A first win pays 15 × (level + 1) and a repeat win pays 5 × (level +
	/// 1), so level 2 pays 45 and then 15. Level 13 pays 1500 on its first win. Every branch that
	/// adds dust also requests a profile update. SilverRewarded is static and is read for the label
	/// at the end.
	/// </summary>
	public void OnlyBattingSilverReward() {
		switch ( CGameFSM.Instance.OnlyBattingOpponentTeamLevel) {
		//UAE US team
		case 0:
			// PlayerPrefs.GetInt without a default returns 0 for a missing key, so the first win
			// against each level takes the higher branch and sets the flag to 1.
			if (PlayerPrefs.GetInt("uae_won") == 0) {
				COnlyBattingRewardpopup.SilverRewarded = 15;
				PlayerPrefs.SetInt("uae_won",1);
				Singleton<CUserInventory>.Instance.UserProfile.AddDust(15);
				Singleton<StorageManager>.Instance.UpdateCommonCollection(LoadUpdateNetworkCall.UpdateUserProfile);
			} else {
				COnlyBattingRewardpopup.SilverRewarded = 5;
				Singleton<CUserInventory>.Instance.UserProfile.AddDust(5);
				Singleton<StorageManager>.Instance.UpdateCommonCollection(LoadUpdateNetworkCall.UpdateUserProfile);
			}
			break;
		case 1:
			if (PlayerPrefs.GetInt("scotland_won") == 0) {
				COnlyBattingRewardpopup.SilverRewarded = 30;
				PlayerPrefs.SetInt("scotland_won",1);
				Singleton<CUserInventory>.Instance.UserProfile.AddDust(30);
				Singleton<StorageManager>.Instance.UpdateCommonCollection(LoadUpdateNetworkCall.UpdateUserProfile);
			} else {
				COnlyBattingRewardpopup.SilverRewarded = 10;
				Singleton<CUserInventory>.Instance.UserProfile.AddDust(10);
				Singleton<StorageManager>.Instance.UpdateCommonCollection(LoadUpdateNetworkCall.UpdateUserProfile);
			}
			break;
		case 2:
			if (PlayerPrefs.GetInt("ireland_won") == 0) {
				COnlyBattingRewardpopup.SilverRewarded = 45;
				PlayerPrefs.SetInt("ireland_won",1);
				Singleton<CUserInventory>.Instance.UserProfile.AddDust(45);
				Singleton<StorageManager>.Instance.UpdateCommonCollection(LoadUpdateNetworkCall.UpdateUserProfile);
			} else {
				COnlyBattingRewardpopup.SilverRewarded = 15;
				Singleton<CUserInventory>.Instance.UserProfile.AddDust(15);
				Singleton<StorageManager>.Instance.UpdateCommonCollection(LoadUpdateNetworkCall.UpdateUserProfile);
			}
			break;
		case 3:
			if (PlayerPrefs.GetInt("afghanistan_won") == 0) {
				COnlyBattingRewardpopup.SilverRewarded = 60;
				PlayerPrefs.SetInt("afghanistan_won",1);
				Singleton<CUserInventory>.Instance.UserProfile.AddDust(60);
				Singleton<StorageManager>.Instance.UpdateCommonCollection(LoadUpdateNetworkCall.UpdateUserProfile);
			} else {
				COnlyBattingRewardpopup.SilverRewarded = 20;
				Singleton<CUserInventory>.Instance.UserProfile.AddDust(20);
				Singleton<StorageManager>.Instance.UpdateCommonCollection(LoadUpdateNetworkCall.UpdateUserProfile);
			}
			break;
		case 4:
			if (PlayerPrefs.GetInt("zimbabwe_won") == 0) {
				COnlyBattingRewardpopup.SilverRewarded = 75;
				PlayerPrefs.SetInt("zimbabwe_won",1);
				Singleton<CUserInventory>.Instance.UserProfile.AddDust(75);
				Singleton<StorageManager>.Instance.UpdateCommonCollection(LoadUpdateNetworkCall.UpdateUserProfile);
			} else {
				COnlyBattingRewardpopup.SilverRewarded = 25;
				Singleton<CUserInventory>.Instance.UserProfile.AddDust(25);
				Singleton<StorageManager>.Instance.UpdateCommonCollection(LoadUpdateNetworkCall.UpdateUserProfile);
			}
			break;
		case 5:
			if (PlayerPrefs.GetInt("bangladesh_won") == 0) {
				COnlyBattingRewardpopup.SilverRewarded = 90;
				PlayerPrefs.SetInt("bangladesh_won",1);
				Singleton<CUserInventory>.Instance.UserProfile.AddDust(90);
				Singleton<StorageManager>.Instance.UpdateCommonCollection(LoadUpdateNetworkCall.UpdateUserProfile);											
			} else {
				COnlyBattingRewardpopup.SilverRewarded = 30;
				Singleton<CUserInventory>.Instance.UserProfile.AddDust(30);
				Singleton<StorageManager>.Instance.UpdateCommonCollection(LoadUpdateNetworkCall.UpdateUserProfile);
			}
			break;
		case 6:
			if (PlayerPrefs.GetInt("westindies_won") == 0) {
				COnlyBattingRewardpopup.SilverRewarded = 105;
				PlayerPrefs.SetInt("westindies_won",1);
				Singleton<CUserInventory>.Instance.UserProfile.AddDust(105);
				Singleton<StorageManager>.Instance.UpdateCommonCollection(LoadUpdateNetworkCall.UpdateUserProfile);
			} else {
				COnlyBattingRewardpopup.SilverRewarded = 35;
				Singleton<CUserInventory>.Instance.UserProfile.AddDust(35);
				Singleton<StorageManager>.Instance.UpdateCommonCollection(LoadUpdateNetworkCall.UpdateUserProfile);
			}
			break;
		case 7:
			if (PlayerPrefs.GetInt("newzealand_won") == 0) {
				COnlyBattingRewardpopup.SilverRewarded = 120;
				PlayerPrefs.SetInt("newzealand_won",1);
				Singleton<CUserInventory>.Instance.UserProfile.AddDust(120);
				Singleton<StorageManager>.Instance.UpdateCommonCollection(LoadUpdateNetworkCall.UpdateUserProfile);
			} else {
				COnlyBattingRewardpopup.SilverRewarded = 40;
				Singleton<CUserInventory>.Instance.UserProfile.AddDust(40);
				Singleton<StorageManager>.Instance.UpdateCommonCollection(LoadUpdateNetworkCall.UpdateUserProfile);
			}
			break;
		case 8:
			if (PlayerPrefs.GetInt("pakistan_won") == 0) {
				COnlyBattingRewardpopup.SilverRewarded = 135;
				PlayerPrefs.SetInt("pakistan_won",1);
				Singleton<CUserInventory>.Instance.UserProfile.AddDust(135);
				Singleton<StorageManager>.Instance.UpdateCommonCollection(LoadUpdateNetworkCall.UpdateUserProfile);
			} else {
				COnlyBattingRewardpopup.SilverRewarded = 45;
				// At levels 8 and 9 a repeat win also opens ONLY_BATTING_REWARD_POPUP after
				// SilverRewarded is set.
				CObjectBehaviourSingleton<CUIManager>.Instance.AddPage(EUIPageId.ONLY_BATTING_REWARD_POPUP,null);
				Singleton<CUserInventory>.Instance.UserProfile.AddDust(45);
				Singleton<StorageManager>.Instance.UpdateCommonCollection(LoadUpdateNetworkCall.UpdateUserProfile);
			}
			break;
		case 9:
			if (PlayerPrefs.GetInt("england_won") == 0) {
				COnlyBattingRewardpopup.SilverRewarded = 150;
				PlayerPrefs.SetInt("england_won",1);
				Singleton<CUserInventory>.Instance.UserProfile.AddDust(150);
				Singleton<StorageManager>.Instance.UpdateCommonCollection(LoadUpdateNetworkCall.UpdateUserProfile);
			} else {
				COnlyBattingRewardpopup.SilverRewarded = 50;
				CObjectBehaviourSingleton<CUIManager>.Instance.AddPage(EUIPageId.ONLY_BATTING_REWARD_POPUP,null);
				Singleton<CUserInventory>.Instance.UserProfile.AddDust(50);
				Singleton<StorageManager>.Instance.UpdateCommonCollection(LoadUpdateNetworkCall.UpdateUserProfile);
			}
			break;
		case 10:
			if (PlayerPrefs.GetInt("shrilanka_won") == 0) {
				COnlyBattingRewardpopup.SilverRewarded = 165;
				PlayerPrefs.SetInt("shrilanka_won",1);
				Singleton<CUserInventory>.Instance.UserProfile.AddDust(165);
				Singleton<StorageManager>.Instance.UpdateCommonCollection(LoadUpdateNetworkCall.UpdateUserProfile);
			} else {
				COnlyBattingRewardpopup.SilverRewarded = 55;
				Singleton<CUserInventory>.Instance.UserProfile.AddDust(55);
				Singleton<StorageManager>.Instance.UpdateCommonCollection(LoadUpdateNetworkCall.UpdateUserProfile);
			}
			break;
		case 11:
			if (PlayerPrefs.GetInt("india_won") == 0) {
				COnlyBattingRewardpopup.SilverRewarded = 180;
				PlayerPrefs.SetInt("india_won",1);
				Singleton<CUserInventory>.Instance.UserProfile.AddDust(180);
				Singleton<StorageManager>.Instance.UpdateCommonCollection(LoadUpdateNetworkCall.UpdateUserProfile);
			} else {
				COnlyBattingRewardpopup.SilverRewarded = 60;
				Singleton<CUserInventory>.Instance.UserProfile.AddDust(60);
				Singleton<StorageManager>.Instance.UpdateCommonCollection(LoadUpdateNetworkCall.UpdateUserProfile);
			}
			break;
		case 12:
			if (PlayerPrefs.GetInt("australia_won") == 0) {
				COnlyBattingRewardpopup.SilverRewarded = 195;
				PlayerPrefs.SetInt("australia_won",1);
				// A first win at level 12 credits 1500 when UserOnlyBatsFavTeamsId is 10 and 195
				// otherwise, while SilverRewarded, and so the label, stays 195.
				if(CGameFSM.Instance.UserOnlyBatsFavTeamsId == 10 && CGameFSM.Instance.OnlyBattingOpponentTeamLevel == 12) {
					Singleton<CUserInventory>.Instance.UserProfile.AddDust(1500);
				}else {
					Singleton<CUserInventory>.Instance.UserProfile.AddDust(195);
				}

				Singleton<StorageManager>.Instance.UpdateCommonCollection(LoadUpdateNetworkCall.UpdateUserProfile);
			} else {
				COnlyBattingRewardpopup.SilverRewarded = 65;
				Singleton<CUserInventory>.Instance.UserProfile.AddDust(65);
				Singleton<StorageManager>.Instance.UpdateCommonCollection(LoadUpdateNetworkCall.UpdateUserProfile);
			}
			break;
		case 13:
			if (PlayerPrefs.GetInt("southafrica_won") == 0) {
				// The level 13 first win pays 1500, about ten times the level 12 amount, instead
				// of following the 15-step pattern.
				COnlyBattingRewardpopup.SilverRewarded = 1500;
				PlayerPrefs.SetInt("southafrica_won",1);
				Singleton<CUserInventory>.Instance.UserProfile.AddDust(1500);
				Singleton<StorageManager>.Instance.UpdateCommonCollection(LoadUpdateNetworkCall.UpdateUserProfile);
			} else {
				COnlyBattingRewardpopup.SilverRewarded = 70;
				Singleton<CUserInventory>.Instance.UserProfile.AddDust(70);
				Singleton<StorageManager>.Instance.UpdateCommonCollection(LoadUpdateNetworkCall.UpdateUserProfile);
			}
			break;
		// Levels outside 0 to 13 credit nothing and write no flag, so the label below shows
		// whatever SilverRewarded last held.
		default:
			break;
		}
		// Reset runs after the label is set, so win and draw are false when this returns, both
		// from OnStart and from PlayAnimation.
		m_RewardMatchGoldOrSilver.text=COnlyBattingRewardpopup.SilverRewarded.ToString();
		Reset();
	}

	/// <summary>
	/// When offline, waits 2 s once and then checks again. The score is sent only if it is above 0
	/// and the device is online at that check; there is no further retry.
	/// </summary>
	private IEnumerator saveData()
	{
		if(!Singleton<NetworkManager>.Instance.IsOnline)
		{
			yield return new WaitForSeconds(2f);
		}
		if(userScoreForMultiplayer > 0 && Singleton<NetworkManager>.Instance.IsOnline)
		{
			CMultiplayerPage.Instance.SetChallangersData(userScoreForMultiplayer);
		}
	}

	public void ResultClickSkipCallback()
	{
		// SetTeamStrength sets isShowNetWorkErrorPopup only when a positive multiplayer score
		// could not be sent while offline, so this tries that send again.
		if(isShowNetWorkErrorPopup)
		{
			StartCoroutine(saveData());
		}
		Debug.Log("Next click");
		// Clears the training timer flag that onTrainCard set before the FSM moves to ScoreState.
		CGameSettings.trainCardtimer = false;
		CGameFSM.Instance.ResetIsUserInGameBool();
		CGameFSM.ModuleHandler.InGameChangeStateTo(CInGameState.StateEvents.ScoreState);
	}

	/// <summary>
	/// Marks the user as out of the game before the FSM's score callback runs.
	/// </summary>
	public void SwitchToMainMenu()
	{
		CGameSettings.IsUserInGame = false;
		GameFSM.ScoreClickSkipCallback();
	}

	/// <summary>
	/// GetReferences must run before SetScreenOnStart, which reads winLoseText.
	/// </summary>
	public override void Initialize()
	{
		base.Initialize();
		m_PageId = EUIPageId.RESULT_PAGE;
		GetReferences();
		SetScreenOnStart();
	}

	/// <summary>
	/// Each lookup matches an exact GameObject name among all children, active or not; a missing
	/// name leaves the field null after the assert in the helper below.
	/// </summary>
	private void GetReferences()
	{
		AiTeam = this.GetComponentInChildren<UI2DSprite>("AITeamSelectedBg");
		myTeam = this.GetComponentInChildren<UI2DSprite>("MyTeamSelectedBg");
		winLoseText = this.GetComponentInChildren<UILabel>("WinLoseText");
		myTeamNameLabel = this.GetComponentInChildren<UILabel>("TeamNameLabel");
		myTeamSpriteName = this.GetComponentInChildren<UI2DSprite>("TeamSpriteName");
		AiTeamNameLabel = this.GetComponentInChildren<UILabel>("OpponentTeamLabel");
		AiTeamSpriteName = this.GetComponentInChildren<UI2DSprite>("OppTeamSpriteName");
	}

	private void SetScreenOnStart(){
		winLoseText.gameObject.SetActive(true); 
	}
	
	private void CacheOriginalPositionAndScales(){
	}
	
	/// <summary>
	/// Index 0 passes the user's team strength and index 1 the opponent's. Sprites are chosen by
	/// mode and tutorial state, and the score labels are then filled. In Multiplayer the user's
	/// score is also sent, or an offline error is raised.
	/// </summary>
	private void SetTeamStrength(){
		CTeamStrengthManager.teamStrengthManager.setTeamStrengthParamaters(CTeamStrengthManager.teamStrengthManager.getMyteamStrength(),0);
		CTeamStrengthManager.teamStrengthManager.setTeamStrengthParamaters(CTeamStrengthManager.teamStrengthManager.getOppTeamStrength(),1);
		myTeamNameLabel.text = CTeamStrengthManager.teamStrengthManager.getMyTeamName();
		AiTeamNameLabel.text = CTeamStrengthManager.teamStrengthManager.getOpponentTeamName();
		
		// Team ids are stored 1-based; they are made 0-based here and passed back with + 1 to
		// SetTeamSprite.
		int userTeamId = CGameFSM.Instance.UserTeamID - 1;
		int oppTeamId = CGameFSM.Instance.OppositionTeamID - 1;
		Debug.Log(GameFSM.FTUEManager.GetStatus());
		// This branch covers non-Multiplayer matches where the tutorial is not complete, and every
		// WorldTour match.
		if((GameFSM.FTUEManager.GetStatus()!=CFTUEManager.eFTUEStatus.Complete || CGameFSM.Instance.CurrentGameMode == CGameFSM.EGameMode.WorldTour) && CGameFSM.Instance.CurrentGameMode != CGameFSM.EGameMode.Multiplayer)
		{
			if ( CGameFSM.Instance.CurrentGameMode == CGameFSM.EGameMode.WorldTour)
			{
				whichTrophy = GameFSM.CurrentTourData.Tour.OnGoingSeason.OnGoingFixture.m_strFixtureName;
				if(!whichTrophy.Contains("International"))
				{
					int fixtureOppTeamId = CGameFSM.Instance.OppositionTeamID - 1;
					// Example: OppositionTeamID 305 gives fixtureOppTeamId 304, 304 / 100 = 3, so
					// oppTeamId is 2 and SetTeamSprite receives 3.
					oppTeamId = (fixtureOppTeamId/100)-1;
				}
			}
			// The user always gets the shield sprite in this branch. The opponent sprite is set
			// only in WorldTour, so outside WorldTour AiTeamSpriteName is left unchanged here.
			myTeamSpriteName.sprite2D = Resources.Load<Sprite>("Country/shield");
			if ( CGameFSM.Instance.CurrentGameMode == CGameFSM.EGameMode.WorldTour )
				COpponetSelectionAndLocationPage.SetTeamSprite(  oppTeamId + 1, AiTeamSpriteName);
			else
				myTeamSpriteName.sprite2D = Resources.Load<Sprite>("Country/shield");
		}
		else if(CGameFSM.Instance.CurrentGameMode == CGameFSM.EGameMode.Multiplayer) {
			// In Multiplayer the opponent's name comes from the multiplayer page, and the user's
			// side shows the shield.
			AiTeamNameLabel.text = CMultiplayerPage.Instance.OpponentName;
			myTeamSpriteName.sprite2D = Resources.Load<Sprite>("Country/shield");
			COpponetSelectionAndLocationPage.SetTeamSprite(  oppTeamId + 1, AiTeamSpriteName);
		}
		else{
			// The remaining case, a completed tutorial outside WorldTour and Multiplayer, takes
			// both sprites from the team ids.
			COpponetSelectionAndLocationPage.SetTeamSprite(  userTeamId + 1, myTeamSpriteName);
			COpponetSelectionAndLocationPage.SetTeamSprite(  oppTeamId + 1, AiTeamSpriteName);
		}
		
		CMatchDataVO userFrame= GameFSM.MatchScoreManager.m_UserMatchData;
		CMatchDataVO opponentFrame= GameFSM.MatchScoreManager.m_OpponentMatchData;
		// The scores come from the user's and the opponent's match data.
		var userScore= userFrame.m_TotalScore;
		var opponentScore= opponentFrame.m_TotalScore;
		// userScoreForMultiplayer is stored here for saveData, which may resend it later.
		userScoreForMultiplayer = userScore;
		opponentScoreForMultiplayer = (int)CGameFSM.Instance.M_MultiplayerTargetScore;
		UserTotalScore.text = userScore.ToString() + "/" + userFrame.m_TotalWickets;
		OpponentTotalScore.text =opponentScore.ToString() + "/" + opponentFrame.m_TotalWickets;
		if(CGameFSM.Instance.CurrentGameMode == CGameFSM.EGameMode.OnlyBatting ) {
			// OnlyBatting has no opponent innings to show, so the opponent label shows only the
			// target score.
			OpponentTotalScore.text = "" + CGameFSM.Instance.OnlyBattingTargetScore;
		}
		if(CGameFSM.Instance.CurrentGameMode == CGameFSM.EGameMode.Multiplayer ) {
			// Both multiplayer labels are computed by the multiplayer page from the user's score
			// alone.
			UserTotalScore.text = CMultiplayerPage.Instance.GetUserScoreForWinScreen(userScore).ToString();
			OpponentTotalScore.text = CMultiplayerPage.Instance.GetOpponentScoreForWinScreen(userScore).ToString();
			// A multiplayer score of 0 is never sent and raises no error popup.
			if(userScore > 0) {	
				if(Singleton<NetworkManager>.Instance.IsOnline ) {
					CMultiplayerPage.Instance.SetChallangersData(userScoreForMultiplayer);
				}
				else {
					// Marks a failed send so that ResultClickSkipCallback starts saveData before
					// leaving the page.
					isShowNetWorkErrorPopup = true;
					CObjectBehaviourSingleton<CUIManager>.Instance.AddPage(EUIPageId.GENERIC_POPUP,OnInternetConnectionLostForMultiplayer);
				}
			}
		}
	}
	
	/// <summary>
	/// Activates the object when asked, then TweenPosition.Begin returns the tween on
	/// obj_toAnimate, set to reach endPos in time seconds; method and the start position are set on
	/// it afterwards. Assigning m_tweenPos only changes the local parameter, so the caller's
	/// variable is not updated.
	/// </summary>
	private void AnimatePosition(TweenPosition m_tweenPos, 
	                             GameObject obj_toAnimate,
	                             bool toBeActivated, 
	                             Vector3 startPos, Vector3 endPos, float time, 
	                             UITweener.Method methodType){
		if(toBeActivated){
			obj_toAnimate.SetActive(true);
		}
		
		m_tweenPos = TweenPosition.Begin(obj_toAnimate, time, endPos);
		m_tweenPos.method = methodType;
		m_tweenPos.from =startPos;
	}
	
	/// <summary>
	/// m_tweenScale must be non-null. With toBeReset the tween is rewound first, then from, to,
	/// method and duration are set, tweenFactor places it at t_factor on the 0 to 1 range, and Play
	/// starts it.
	/// </summary>
	private void AnimateScale(TweenScale m_tweenScale, GameObject obj_toAnimate, 
	                          bool toBeActivated, bool toBeReset, 
	                          Vector3 fromScale, Vector3 toScale, 
	                          float time, float t_factor, 
	                          UITweener.Method methodType){
		if(toBeActivated){
			obj_toAnimate.SetActive(true);
		}
		
		if(toBeReset){
			m_tweenScale.ResetToBeginning();
		}
		
		m_tweenScale.from =fromScale;
		m_tweenScale.method = methodType;
		m_tweenScale.to = toScale;
		m_tweenScale.duration = time;
		m_tweenScale.tweenFactor = t_factor;
		m_tweenScale.Play();
	}
	/// <summary>
	/// Only waits in this coroutine, then sets the text end position and runs the reward or rate
	/// prompt. Example with durationTeamStr 1.5 on a win: 1 + 1.5 + 1.5 + 1 + 0.75 + 2.5 + 3 =
	/// 11.25 s before the final step.
	/// </summary>
	private IEnumerator PlayAnimation(){
		
		yield return new WaitForSeconds(durationTeamStr/1.5f);
		
		yield return new WaitForSeconds(1f);
		
		yield return new WaitForSeconds(.3f);
		
		yield return new WaitForSeconds(.2f);
		
		if(!draw){
			yield return new WaitForSeconds(durationTeamStr);
			yield return new WaitForSeconds(1f);
		}
		
		yield return new WaitForSeconds(0.25f);
		yield return new WaitForSeconds(.5f);
		if(win) {
			yield return new WaitForSeconds(.5f);
			yield return new WaitForSeconds(1f);
			yield return new WaitForSeconds(1f);
		}
		if(win){
			// The end position depends only on win, so a draw uses the same downward offset of 75
			// as a loss.
			endPos_WLText = new Vector3(startPos_WLText.x, startPos_WLText.y+(55f),startPos_WLText.z);
		}else{
			endPos_WLText = new Vector3(startPos_WLText.x, startPos_WLText.y-(75f),startPos_WLText.z);
		}
		
		yield return new WaitForSeconds(3f);

		// When testing is true, no reward is paid and no rate prompt is shown.
		if(testing==false){
			if(CGameFSM.Instance.CurrentGameMode == CGameFSM.EGameMode.OnlyBatting)
			{
				if(win){
					CGameFSM.Instance.m_onlybattingmatchwin = true;
					OnlyBattingSilverReward();
				}else{
					ShowRateMyAppPopup();
				}
			}else {
				ShowRateMyAppPopup();
			}
		}
	}
	
	/// <summary>
	/// Clears the result flags; ShowRateMyAppPopup and OnlyBattingSilverReward call it after
	/// handling a result.
	/// </summary>
	void Reset()
	{
		this.win=false;
		this.draw=false;
	}

	/// <summary>
	/// Overload that searches all children, inactive ones included, and returns the first component
	/// of type T whose GameObject name equals a_strGOName, or null when none matches.
	/// </summary>
	T GetComponentInChildren<T>(string a_strGOName) where T : Component {
		T component = gameObject.GetComponentsInChildren<T>( true ).FirstOrDefault( item =>  item.gameObject.name == a_strGOName );

		// The assert only reports a missing component; null is still returned.
		DebugUtils.Assert( component != null || component != null, string.Format( "Could not find the component {0} with name {1} in the hierarchy", typeof(T), a_strGOName ) );
		return component;
	}
	
	/// <summary>
	/// Getting Gold in total
	/// </summary>
	public void TotalSilverCount() {
		///Before the next level the total silver needs to be updated.
	
		if(CGameFSM.Instance.CurrentGameMode == CGameFSM.EGameMode.QuickMatch || CGameFSM.Instance.CurrentGameMode == CGameFSM.EGameMode.OnlyBatting || CGameFSM.Instance.CurrentGameMode == CGameFSM.EGameMode.Multiplayer)
			return;
		
		{
			
			// The label shows silver plus gold from the current match reward, and the same sum is
			// added to dust before the profile update, so the shown and credited amounts match.
			m_RewardMatchGoldOrSilver.text=(Singleton<CRewardSystem>.Instance.MatchReward.m_SilverAmt+Singleton<CRewardSystem>.Instance.MatchReward.m_GoldAmt).ToString();
			Singleton<CUserInventory>.Instance.UserProfile.AddDust(Singleton<CRewardSystem>.Instance.MatchReward.m_SilverAmt+Singleton<CRewardSystem>.Instance.MatchReward.m_GoldAmt);
			Singleton<StorageManager>.Instance.UpdateCommonCollection(LoadUpdateNetworkCall.UpdateUserProfile);
		}
		
	}

	/// <summary>
	/// Removes the result page before the tutorial check and the FSM transition.
	/// </summary>
	public void OnNextButtonClick(){
		CObjectBehaviourSingleton<CUIManager>.Instance.RemovePage(EUIPageId.RESULT_PAGE);
		// While the tutorial is executing the result-page Next highlight step, pressing Next
		// completes the tutorial and sets the main-menu flags and the deck tutorial start point.
		if(GameFSM.FTUEManager.TestConditions(CFTUEManager.eFTUEStatus.ResultPageDetails,CFTUEManager.eFTUEState.ResultNextButtonHighlight,CFTUEManager.eFTUEStateStatus.Executing))
		{
			GameFSM.FTUEManager.CompleteFTUE();
			CGameSettings.NextPressedAfterCompletingFTUE=true;
			CGameSettings.InMainMenuAfterCompletingFTUE=true;
			Singleton<CUserInventory>.Instance.UserProfile.ManageDeckTutorialStartPoint = 1;
		}
		// Runs the optional callback, if set, before WorldTourResultsNext.
		if(m_OnNextClicked != null) {
			m_OnNextClicked();
		}

		CGameFSM.Instance.WorldTourResultsNext();
		CGameSettings.m_TourCupResultsPanelCheckGenericCondtion = false;
	}

	/// <summary>
	/// Optional action run by OnNextButtonClick; a null value is skipped.
	/// </summary>
	private System.Action m_OnNextClicked;
	
	/// <summary>
	/// When offline, shows a network error and changes no state. When online, it saves the current
	/// mode as previous, switches to Store mode opening on the silver page, flags the return path,
	/// and calls MainMenuCallBack before hiding this page.
	/// </summary>
	public void OnStoreClicked(){
		if(!Singleton<NetworkManager>.Instance.IsOnline) {
			CGameFSM.Instance.NetworkErrorPopup("You are not connected to internet kindly check your internet connection");
			return;
		}
		CGameFSM.Instance.PreviousGameMode=CGameFSM.Instance.CurrentGameMode;
		CGameFSM.Instance.m_stateEventCardDeckManagement  = CGameState.StateEvents.STORE_STATE;
		CGameFSM.Instance.CurrentGameMode = CGameFSM.EGameMode.Store;
		CGameFSM.Instance.GetStateByTransitionEvent<CStoreState>(CGameState.StateEvents.STORE_STATE).SetDirectlyFor(CStoreState.StartPage.Silver);
		CGameSettings.ComingFromResultPage=true;
		CGameFSM.Instance.MainMenuCallBack();
		CUIPage gameObjectWindow;
		
		//check if the gameobject exists
		if (!CObjectBehaviourSingleton<CUIManager>.Instance.ActiveUIPageDictionary.TryGetValue(EUIPageId.RESULT_PAGE,out gameObjectWindow)) {
			// The result page may no longer be in the active page dictionary after
			// MainMenuCallBack; in that case there is nothing to hide.
			return;
		}
		
		gameObjectWindow.HidePage();
	}
	
	/// <summary>
	/// While the tutorial's manage-team highlight step is executing, the tutorial removal event is
	/// raised first. Online always opens team management.
	/// </summary>
	public void OnManageTeamClicked(){
		#region FTUE
		if(GameFSM.FTUEManager.TestConditions(CFTUEManager.eFTUEStatus.ResultPageDetails,CFTUEManager.eFTUEState.ResultManageButtonHighlight,CFTUEManager.eFTUEStateStatus.Executing))
		{
			GameFSM.FTUEManager.EventRaiseForRemoval();
		}
		#endregion
		if(Singleton<NetworkManager>.Instance.IsOnline) {
			CGameFSM.Instance.WorldTourResultsManageTeam();
		}
		else {
			// Offline, team management opens only once the result-page store or manage highlight
			// tutorial step is complete.
			if( CGameFSM.Instance.FTUEManager.TestConditions(CFTUEManager.eFTUEStatus.ResultPageDetails,CFTUEManager.eFTUEState.ResultStoreButtonHighlight, CFTUEManager.eFTUEStateStatus.Complete)
			   ||CGameFSM.Instance.FTUEManager.TestConditions(CFTUEManager.eFTUEStatus.ResultPageDetails,CFTUEManager.eFTUEState.ResultManageButtonHighlight, CFTUEManager.eFTUEStateStatus.Complete)
			   ) {
				CGameFSM.Instance.WorldTourResultsManageTeam();
			}
		}
	}


	#region CardTraining
	/// <summary>
	/// Card shown on the result page; OnSelectedThis is called on it before selectedCard is used.
	/// </summary>
	public CCardCDMHandler m_CardHandler;


	public UILabel m_TrainText;
	public UIButton m_TrainButton;
	public GameObject m_PlayerTrainGo;
	public GameObject m_Error_PopUp;
	public GameObject m_TrainConfirmPopup;
	public GameObject m_StoreBtn;
	public GameObject m_WatchAdBtn;
	private int QuickmatchSilver;
	
	/// <summary>
	/// Set by SetTeamStrength when a positive multiplayer score could not be sent; read by
	/// ResultClickSkipCallback.
	/// </summary>
	private bool isShowNetWorkErrorPopup;
	/// <summary>
	/// The user's total runs, stored by SetTeamStrength and sent by saveData.
	/// </summary>
	private int userScoreForMultiplayer;
	private int opponentScoreForMultiplayer;

	/// <summary>
	/// The cost is CostToTrain at the selected card's current level. When dust covers it, the cost
	/// is deducted, the objective event is raised, training starts with -1L passed as the last
	/// argument, the spend is posted, and the train button is disabled and drawn at half alpha.
	/// Otherwise the error popup is shown and nothing changes.
	/// </summary>
	private void onTrainCard(){
		m_CardHandler.OnSelectedThis();
		int level=CCardCDMHandler.selectedCard.getCardData().getPlayerData().CurrentLevel;
		if(Singleton<CUserInventory>.Instance.UserProfile.Dust>=Singleton<CMasterTables>.Instance.EconomyValuesInstance.CostToTrain[level])
		{
			Singleton<CUserInventory>.Instance.UserProfile.DeductDust(Singleton<CMasterTables>.Instance.EconomyValuesInstance.CostToTrain[level]);
			CAchievementAndObjectiveManager.Instance.SetValueChange(CAchievementAndObjectiveManager.eObjectiveEventType.TeamManagement,new object[]{CUserInventory.CardProcessor.Train});
			// When claiming completes objectives, the storage manager is flagged to include
			// objectives and achievements.
			if(CAchievementAndObjectiveManager.Instance.ClaimAllJustCompletedObjectives()){
				Singleton<StorageManager>.Instance.IsComingForObjectivesAndAchievments = true;
			}
			CCardCDMHandler.selectedCard.StartProcessingCard(CUserInventory.CardProcessor.Train,CCardCDMHandler.selectedCard.getInventoryItem().m_PlaceHolderId, -1L);
			Singleton<IXVANIAEventPost>.Instance.PostInAppCurrencyInfo("silver",""+Singleton<CMasterTables>.Instance.EconomyValuesInstance.CostToTrain[level],"train","durable","teammanagement",""+Singleton<CUserInventory>.Instance.UserProfile.Dust,""+Singleton<CUserInventory>.Instance.UserProfile.PlayerLevel,1,""+CCardCDMHandler.selectedCard.getCardData().GetId(),"1",""+CCardCDMHandler.selectedCard.getInventoryItem().m_Player.CurrentLevel);
			m_TrainButton.enabled=false;
			Color col=Color.white;
			col.a=0.5f;
			m_TrainButton.gameObject.GetComponent<UI2DSprite>().color=col; 
			// CGameSettings.trainCardtimer stays set until ResultClickSkipCallback clears it.
			CGameSettings.trainCardtimer=true;
		} else {
			NGUITools.SetActive(m_Error_PopUp,true);
		}
	}

	/// <summary>
	/// The confirmation popup opens in every case; training itself happens only on confirm, in
	/// onTrainCard.
	/// </summary>
	public void onTrainButtonClicked(){

		#region FTUE
		if(GameFSM.FTUEManager.TestConditions(CFTUEManager.eFTUEStatus.ResultPageDetails,CFTUEManager.eFTUEState.ManageTrain,CFTUEManager.eFTUEStateStatus.Executing))
		{
			int level=CCardCDMHandler.selectedCard.getCardData().getPlayerData().CurrentLevel;
			if(Singleton<CUserInventory>.Instance.UserProfile.Dust<Singleton<CMasterTables>.Instance.EconomyValuesInstance.CostToTrain[level])
			{
				// During the tutorial's ManageTrain step, a short balance is topped up by exactly
				// the train cost, so the cost check in onTrainCard can pass.
				GameFSM.AddGoldAndDust(0,Singleton<CMasterTables>.Instance.EconomyValuesInstance.CostToTrain[level]);
			}
			GameFSM.FTUEManager.EventRaiseForRemoval();
		}
		#endregion
		NGUITools.SetActive(m_TrainConfirmPopup,true);
	}

	/// <summary>
	/// Waits until the end of the current frame before the tutorial show event is raised.
	/// </summary>
	public IEnumerator FTUEEventRaiseForShowInNextFrame()
	{
		yield return new WaitForEndOfFrame();
		
		GameFSM.FTUEManager.EventRaiseForShow();
	}


	public void PlayerOptionConfirmCancelClicked(){
		NGUITools.SetActive(m_TrainConfirmPopup,false);
	}

	/// <summary>
	/// Hides the confirmation popup and then trains; onTrainCard may show the error popup instead.
	/// </summary>
	public void PlayerOptionTrainConfirmOkClicked(){
		NGUITools.SetActive(m_TrainConfirmPopup,false);
		onTrainCard();
	}

	/// <summary>
	/// Closes both the confirmation popup and the not-enough-silver popup.
	/// </summary>
	public void NoSilverOkClicked(){
		NGUITools.SetActive(m_TrainConfirmPopup,false);
		NGUITools.SetActive(m_Error_PopUp,false);
	}

	/// <summary>
	/// Completes the tutorial if either listed step is complete, posts second-innings timing and
	/// result analytics when the tutorial is complete or at the result-page step, and then hands
	/// control to the FSM's score callback.
	/// </summary>
	public void OnClickSkip()
		{
		//tutorial:To update the status
		if(GameFSM.FTUEManager.TestConditions(CFTUEManager.eFTUEStatus.Batting,CFTUEManager.eFTUEState.BattingScoreBoard, CFTUEManager.eFTUEStateStatus.Complete) || GameFSM.FTUEManager.TestConditions(CFTUEManager.eFTUEStatus.MainMenuWorldCupMatch, CFTUEManager.eFTUEState.WorldTourBattingOrder,CFTUEManager.eFTUEStateStatus.Complete))
			GameFSM.FTUEManager.CompleteFTUE();
		// Analytics are posted only when the stored tutorial status is Complete or
		// ResultPageDetails.
		if(CUserProfileRC.Instance.GetFTUEStatus()==CFTUEManager.eFTUEStatus.Complete || CUserProfileRC.Instance.GetFTUEStatus()==CFTUEManager.eFTUEStatus.ResultPageDetails)
		{
			//Analytics  
			if(GameFSM.CurrentGameMode == CGameFSM.EGameMode.WorldTour && CGameSettings.ECurrentInning == CGameSettings.EMatchInnings.SecondInning)
			{	
				//To calculate time for which user has played a World Tour match
				float worldTourStartTime = 0f;
				// The start times are realtimeSinceStartup values stored as strings. If "120.5" is
				// stored and the clock now reads 420.5, then 300 s is posted.
				if( float.TryParse(CGameSettings.WorldTourStartTimimg, out worldTourStartTime))
				{	
					DebugUtils.Log( "<color=red>*******<world_tour_time_spent>*********</color>" + (Time.realtimeSinceStartup - worldTourStartTime), 0, DebugCategory.ALL );
					// Clearing the string makes a later TryParse fail, so the same span is not
					// posted twice.
					CGameSettings.WorldTourStartTimimg = string.Empty;
					Singleton<IXVANIAEventPost>.Instance.PostTimings(string.Empty, (Time.realtimeSinceStartup - worldTourStartTime), "world_tour_time_spent", string.Empty);
				}

				float playerInningTimeBatting = 0f;
				
				// Only one innings time is posted, batting or bowling, chosen by IsPlayerBatting.
				if(CGameSettings.IsPlayerBatting)
				{
					if(float.TryParse(CGameSettings.playerinningTimimgBatting, out playerInningTimeBatting))
					{
						Debug.Log("<color=red>*******<playerinningTimimgBatting>*********</color>" + (Time.realtimeSinceStartup - playerInningTimeBatting));
						CGameSettings.playerinningTimimgBatting = string.Empty;
						Singleton<IXVANIAEventPost>.Instance.PostTimings(string.Empty, (Time.realtimeSinceStartup - playerInningTimeBatting), "world_tour_batting_time_spent", string.Empty);
					}
				}			
				else {
					if(float.TryParse(CGameSettings.playerinningTimimgBowling, out playerInningTimeBatting))
					{		
						Debug.Log("<color=red>*******<playerinningTimimgBowling>*********</color>" + (Time.realtimeSinceStartup - playerInningTimeBatting));
						CGameSettings.playerinningTimimgBowling = string.Empty;
						Singleton<IXVANIAEventPost>.Instance.PostTimings(string.Empty, (Time.realtimeSinceStartup - playerInningTimeBatting), "world_tour_bowling_time_spent", string.Empty);
					}
				}
				
			}
			
			if(GameFSM.CurrentGameMode == CGameFSM.EGameMode.WorldCup && CGameSettings.ECurrentInning == CGameSettings.EMatchInnings.SecondInning)
			{
				//To calculate time for which user has played a World Cup match
				
				float playerInningTimeWorldCup = 0f;
				
				if(CGameSettings.IsPlayerBatting)
				{
					if(float.TryParse(CGameSettings.playerinningTimimgBatting, out playerInningTimeWorldCup))
					{
						Debug.Log("<color=red>*******<playerinningTimimgBatting>*********</color>" + (Time.realtimeSinceStartup - playerInningTimeWorldCup));
						CGameSettings.playerinningTimimgBatting = string.Empty;
						Singleton<IXVANIAEventPost>.Instance.PostTimings(string.Empty, (Time.realtimeSinceStartup - playerInningTimeWorldCup), "world_cup_batting_time_spent", string.Empty);
					}
				}
				else {
					if(float.TryParse(CGameSettings.playerinningTimimgBowling, out playerInningTimeWorldCup))
					{
						Debug.Log("<color=red>*******<playerinningTimimgBowling>*********</color>" + (Time.realtimeSinceStartup - playerInningTimeWorldCup));
						CGameSettings.playerinningTimimgBowling = string.Empty;
						Singleton<IXVANIAEventPost>.Instance.PostTimings(string.Empty, (Time.realtimeSinceStartup - playerInningTimeWorldCup), "world_cup_bowling_time_spent", string.Empty);
					}
				}
				
				
				float worldCupStartTime = 0f;
				if( float.TryParse(CGameSettings.WorldCupStartTimimg, out worldCupStartTime))
				{	
					DebugUtils.Log( "<color=red>*******<world_cup_time_spent>*********</color>" + (Time.realtimeSinceStartup - worldCupStartTime), 0, DebugCategory.ALL );
					CGameSettings.WorldCupStartTimimg = string.Empty;
					Singleton<IXVANIAEventPost>.Instance.PostTimings(string.Empty, (Time.realtimeSinceStartup - worldCupStartTime), "world_cup_time_spent", string.Empty);
				}
			}
		}
			
		// Quick Match analytics run only in the second innings, under the same tutorial condition
		// as above.
		if(GameFSM.CurrentGameMode == CGameFSM.EGameMode.QuickMatch && CGameSettings.ECurrentInning == CGameSettings.EMatchInnings.SecondInning)
		{
			CMatchScoreManager matchScoreManager = GameFSM.MatchScoreManager;

			int userTotalRuns = matchScoreManager.m_UserMatchData.m_TotalScore;
			
			int opponentTotalRuns = matchScoreManager.m_OpponentMatchData.m_TotalScore;
			
			// Getting match results 
			if(CUserProfileRC.Instance.GetFTUEStatus()==CFTUEManager.eFTUEStatus.Complete || CUserProfileRC.Instance.GetFTUEStatus()==CFTUEManager.eFTUEStatus.ResultPageDetails)
			{
				// The details argument joins user runs, user wickets, opponent balls bowled,
				// opponent runs, opponent wickets and user balls bowled with underscores; for
				// example 150_3_120_140_8_120.
				Singleton<IXVANIAEventPost>.Instance.PostGameActions("quick_match", GameFSM.MatchScoreManager.MatchResult.ToString().ToLower(),
			                                                  "" + GameFSM.OppositionTeamID, (userTotalRuns 
			                                                           + "_" + matchScoreManager.m_UserMatchData.m_TotalWickets +
			                                                           "_" +
			                                                           matchScoreManager.m_OpponentMatchData.m_BallsBowled +
			                                                           "_" +
			                                                           opponentTotalRuns +
			                                                           "_" +
			                                                           matchScoreManager.m_OpponentMatchData.m_TotalWickets+ 
			                                                           "_" +
			                                                           matchScoreManager.m_UserMatchData.m_BallsBowled  
			                                                           )
			                                                  ,"" + CExperiencePointsSystem.p_ExperiencePointsInstance.GetUserCurrentLevel() , "0");

				float playerInningTimeQuick = 0f;
				
				if(CGameSettings.IsPlayerBatting)
				{
					if(float.TryParse(CGameSettings.playerinningTimimgBatting, out playerInningTimeQuick))
					{
						Debug.Log("<color=red>*******<playerinningTimimgBatting>*********</color>" + (Time.realtimeSinceStartup - playerInningTimeQuick));
						CGameSettings.playerinningTimimgBatting = string.Empty;
						Singleton<IXVANIAEventPost>.Instance.PostTimings(string.Empty, (Time.realtimeSinceStartup - playerInningTimeQuick), "quick_match_batting_time_spent", string.Empty);
					}
				}
				else {
					if(float.TryParse(CGameSettings.playerinningTimimgBowling, out playerInningTimeQuick))
					{
						Debug.Log("<color=red>*******<playerinningTimimgBowling>*********</color>" + (Time.realtimeSinceStartup - playerInningTimeQuick));
						CGameSettings.playerinningTimimgBowling = string.Empty;
						Singleton<IXVANIAEventPost>.Instance.PostTimings(string.Empty, (Time.realtimeSinceStartup - playerInningTimeQuick), "quick_match_bowling_time_spent", string.Empty);
					}
				}
				
				//To calculate time for which user has played a Quick Match
				float quickMatchStartTime = 0f;
				if( float.TryParse(CGameSettings.QuickstartTimimg, out quickMatchStartTime))
				{	
					DebugUtils.Log( "<color=red>*******<quick_match_time_spent>*********</color>" + (Time.realtimeSinceStartup - quickMatchStartTime), 0, DebugCategory.ALL );
					CGameSettings.QuickstartTimimg = string.Empty;
					Singleton<IXVANIAEventPost>.Instance.PostTimings(string.Empty, (Time.realtimeSinceStartup - quickMatchStartTime), "quick_match_time_spent", string.Empty);
				}
			}
			
		}//Analytics  - ending
		// Runs after all analytics, whatever the mode or tutorial state.
		GameFSM.ScoreClickSkipCallback();
		bComingFromWDSResultPage = false;
		
		}
	
	/// <summary>
	/// Static flag shared across pages; OnClickSkip clears it when leaving the result page.
	/// </summary>
	public static bool bComingFromWDSResultPage;
#endregion

}
