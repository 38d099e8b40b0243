/*
 * Shows one featured player card and lets the user buy it with silver. SetDataToCard must run
 * first: it stores the player data, id and level, fills the four attribute arrays, picks the
 * batting or bowling panel, and sets the labels, icon and tier artwork. BuySilverCoins then reads
 * the stored values and the text of m_CurrentPrice. If Dust covers the price, it deducts it, buys
 * the item, saves the profile, shows the success popup and posts analytics. If not, it swaps the
 * offer popup for the warning popup.
 */
using UnityEngine;

public class CSuperStarOfTheDayCards : MonoBehaviour
{
	public CGameConstants.CardType 					cardType;
	public CGameConstants.PlayerType 				playerType;
	
	public static CCardData 						selectedCard;

	/// <summary>
	/// m_playerdata, id and level are set only by SetDataToCard and are read later by
	/// BuySilverCoins when the user buys the card.
	/// </summary>
	private CPlayerData 							m_playerdata;
	private int 									id;
	private int                                     level;
	
	
	/// <summary>
	/// SetDataToCard recreates each of the four attribute arrays with four entries on every call.
	/// m_BowlAttributes[3] is left at 0 in every case.
	/// </summary>
	[HideInInspector]
	public int[] 									m_CardAttributes;
	
	[HideInInspector]
	public int[]									m_BattAttributes;
	
	[HideInInspector]
	public int[]									m_BowlAttributes;
	
	[HideInInspector]
	public int[]									m_FieldAttributes;

	bool  											isPressed;
	float 											holdingTime;
	float 											thresoldHoldTime = 1f;
	bool 											isDragging;

	public GameObject[] 							m_LightArray;

	//		UI Components
	//-----------------
	public UILabel 									m_CardNameLabel;
	/// <summary>
	/// Indexed 0 to 4 by card tier in SetDataToCard, so a legendary card needs at least five
	/// entries here.
	/// </summary>
	public Sprite[] 								m_CardTypeSprite;
	public UI2DSprite 								m_BaseCardSprite;
	
	public UILabel 									m_PlayerNameLabel;
	public UILabel 									m_LevelNoLabel;
	public UITexture 								m_PlayerBatsmanTexture;
	public UITexture 								m_PlayerBowlerTexture;
	
	public UISprite 								m_FlagSprite;
	public UI2DSprite 								m_TeamSprite;
	
	public UILabel 									m_CardPriceLabel;
	public UILabel 									m_CountryLabel;
	
	public GameObject 								m_CardPurchaseButton;
	
	public UIButton 								m_ToggleButtonClick;

	public GameObject 								m_BattingCard;
	public UILabel 									m_BattingSkillAverageLabel;
														
	public GameObject 								m_BowlingCard;
	public UILabel 									m_BowlingSkillAverageLabel;
	
	private long 									m_PlaceHolderId;// for prefab place holder names
	
	public string									m_TempVar;

	private UIButton 								m_ThisUIButton;//for tween target clear
	private AnimatedButton 							m_ThisAnimatedButton;

	public UILabel 									m_OldPrice;
	/// <summary>
	/// Its text is parsed with int.Parse as the purchase price, so it must hold plain digits or the
	/// purchase throws before any Dust is checked.
	/// </summary>
	public UILabel 									m_CurrentPrice;

	public GameObject 								m_Stod_popup;
	public GameObject 								m_Warning_popup;

	public CPurchaseSuccessfullScript 				script;
	
	public GameObject m_discountObj;

	public CPlayerData getPlayerData(){
		return m_playerdata;
	}

	public CSuperStarOfTheDayCards p_ThisCardData
	{
		get
		{
			return this;
		}
	}
	

	public long PlaceHolderId
	{
		get{
			return m_PlaceHolderId;
		}
	}

	/// <summary>
	/// Posts a navigation event, then checks Dust against the price shown in m_CurrentPrice. On
	/// success it changes the inventory, saves the profile and updates the UI, in that order.
	/// Otherwise it only changes popups and posts a failure event.
	/// </summary>
	public void BuySilverCoins()
	{
		// The navigation event's state and screen names depend on whether the game is currently in
		// the store state or the main menu.
		if (CGameFSM.Instance.CurrentState.m_stateEvent == CGameState.StateEvents.STORE_STATE) {
			Singleton<IXVANIAEventPost>.Instance.PostNavigationAction ("SOTD_Buy", "STORE_STATE", "SOTD_Store", "SOTD_Store");
		}
		else{
			Singleton<IXVANIAEventPost>.Instance.PostNavigationAction ("SOTD_Buy", "MAINMENU_STATE", "SOTD_popup", "SOTD_popup");
		}
		if (Singleton<CUserInventory>.Instance.UserProfile.Dust >= int.Parse(m_CurrentPrice.text)) 
		{
			Singleton<CUserInventory>.Instance.UserProfile.DeductDust(int.Parse(m_CurrentPrice.text));
			int t = Singleton<CUserInventory>.Instance.GetEmptyInventorySlots();
			// Uses the id and level stored by SetDataToCard. If that method has not run, both are
			// 0 and m_playerdata is still null when the popup is shown.
			Singleton<CUserInventory>.Instance.BuyItem(id,level);
			
			// Runs after both the Dust deduction and BuyItem, so the saved profile reflects both
			// changes.
			Singleton<StorageManager>.Instance.UpdateCommonCollection(LoadUpdateNetworkCall.UpdateUserProfile);
			
			// The popup object is activated before ShowPurchaseSuccessfulPopup is called on it.
			script.gameObject.SetActive(true);
			
			script.ShowPurchaseSuccessfulPopup (m_playerdata.m_PlayerName);

			// Plays the silver animation on the top bar of whichever page is active. Only the
			// store page also has its purchase type set to SpecialOffer.
			if (CGameFSM.Instance.CurrentState.m_stateEvent == CGameState.StateEvents.STORE_STATE) {
				CStorePage_new.Instance.m_TopBarScriptScript.StartSilverAnimation ();
				CStorePage_new.Instance.m_TopBarScriptScript.SilverCoinHalfAnimationDone ();
				CStorePage_new.Instance.PurchaseType = CStorePage_new.EPurchaseType.SpecialOffer;
			} else {
				CMainMenuPage.Instance.m_TopBarScriptScript.StartSilverAnimation ();
				CMainMenuPage.Instance.m_TopBarScriptScript.SilverCoinHalfAnimationDone ();
			}
			Singleton<IXVANIAEventPost>.Instance.PostGameActions ("SOTD_purchase_success", id.ToString () + "_" + level.ToString (), "popup", "", "0", "0");
			// Reports the spent amount as the price text with a leading minus. The remaining
			// balance is read after the deduction.
			Singleton<IXVANIAEventPost>.Instance.PostInAppCurrencyInfo("silver", "-"+m_CurrentPrice.text, "buy", "durable", "SOTD", ""+Singleton<CUserInventory>.Instance.UserProfile.Dust, ""+m_playerdata.CurrentLevel, 6, ""+ m_playerdata.m_Id, "1");
		}
		else{
			// When Dust is short, the offer popup is hidden and the warning popup is shown.
			// Passing true to SetInformation makes it show its warning OK button.
			m_Stod_popup.SetActive (false);
			m_Warning_popup.SetActive(true);
			
			m_Warning_popup.GetComponent<CSuperStarOfTheDayMessagePopUp>().SetInformation(true, "INSUFFICIENT SILVER","You do not have enough silver.");
			Singleton<IXVANIAEventPost>.Instance.PostGameActions ("SOTD_purchase_fail", id.ToString () + "_" + level.ToString (), "insuff_silver", "", "0", "0");
		}
		Debug.Log ("SOTD silver" + level);
	}

	//Player Info will come here
	public void SetDataToCard(CPlayerData cpData, long a_PlaceHolderId = 0)
	{
		id = cpData.m_Id;
		m_playerdata = cpData;

		//		Initializing Arrays with the associated playerMetadata Variables
		//------------------
		m_CardAttributes 		= new int[4];
		m_BattAttributes 		= new int[4];
		m_BowlAttributes 		= new int[4];
		m_FieldAttributes 		= new int[4];

		UITexture newTexture = null;
		this.name = cpData.m_PlayerName;
		
		// This branch shows the batting panel and m_PlayerBatsmanTexture. m_CardAttributes gets
		// the four unbuffed batting values.
		if(cpData.m_PlayerType == (int)CIGModelPlayer.EPlayerType.allrounder 	|| 
		   cpData.m_PlayerType == (int)CIGModelPlayer.EPlayerType.bowler     		||
		   cpData.m_PlayerType == (int)CIGModelPlayer.EPlayerType.WicketKeeper )
		{			
			m_BattingCard.SetActive(true); 
			m_BowlingCard.SetActive(false); 
			newTexture   = m_PlayerBatsmanTexture;
			m_CardAttributes[0]	= cpData.p_CurrentBattingPower; m_BattAttributes[0]	= cpData.p_CurrentBattingPower;
			m_CardAttributes[1]	= cpData.p_CurrentBattingAbility; m_BattAttributes[1] = cpData.p_CurrentBattingAbility;
			m_CardAttributes[2]	= cpData.p_CurrentBattingAccuracy; m_BattAttributes[2] = cpData.p_CurrentBattingAccuracy;
			m_CardAttributes[3]	= cpData.p_CurrentBattingElevation; m_BattAttributes[3] = cpData.p_CurrentBattingElevation;
			
			// A bought batting buff adds the same flat amount to each batting stat, but only in
			// m_BattAttributes. For example, power 60 with a buff of 5 gives 65 there, while
			// m_CardAttributes keeps 60.
			if(CCoachBuff.IsBuffBoughtBatting())
			{
				m_BattAttributes[0] = cpData.p_CurrentBattingPower + CCoachBuff._BuffStatsBatting;
				m_BattAttributes[1] = cpData.p_CurrentBattingAbility + CCoachBuff._BuffStatsBatting;
				m_BattAttributes[2] = cpData.p_CurrentBattingAccuracy + CCoachBuff._BuffStatsBatting;
				m_BattAttributes[3] = cpData.p_CurrentBattingElevation + CCoachBuff._BuffStatsBatting;
			}
			else
			{
				m_BattAttributes[0] = cpData.p_CurrentBattingPower;
				m_BattAttributes[1] = cpData.p_CurrentBattingAbility;
				m_BattAttributes[2] = cpData.p_CurrentBattingAccuracy;
				m_BattAttributes[3] = cpData.p_CurrentBattingElevation;
			}
			
			m_BowlAttributes[0]	= cpData.p_CurrentBowlingPower;
			m_BowlAttributes[1] = cpData.p_CurrentBowlingAbility;
			m_BowlAttributes[2] = cpData.p_CurrentBowlingAccuracy;
			m_BowlAttributes[3] = 0;
			
			m_FieldAttributes[0] = cpData.p_CurrentFieldingRunningSpeed;
			m_FieldAttributes[1] = cpData.p_CurrentFieldingCatching;
			m_FieldAttributes[2] = cpData.p_CurrentFieldingThrowing;
			m_FieldAttributes[3] = cpData.p_CurrentFieldingDexterity;
			
			// The sum of eight stats is divided by 11 with integer division, so the result is
			// truncated. For example, eight stats of 55 sum to 440, which shows as 40.
			m_BattingSkillAverageLabel.text = ""+((cpData.p_CurrentBattingPower + cpData.p_CurrentBattingAbility + cpData.p_CurrentBattingAccuracy + cpData.p_CurrentBattingElevation + cpData.p_CurrentFieldingRunningSpeed + cpData.p_CurrentFieldingCatching + cpData.p_CurrentFieldingThrowing + cpData.p_CurrentFieldingDexterity) / 11);
		}		
		else if (cpData.m_PlayerType == (int)CIGModelPlayer.EPlayerType.batsman)
		{
			// This branch shows the bowling panel and m_PlayerBowlerTexture. m_CardAttributes gets
			// the three bowling values plus 0.
			m_BattingCard.SetActive(false); 
			m_BowlingCard.SetActive(true); 
			newTexture   = m_PlayerBowlerTexture;
			
			m_CardAttributes[0]	= cpData.p_CurrentBowlingPower;
			m_CardAttributes[1]	= cpData.p_CurrentBowlingAbility;
			m_CardAttributes[2]	= cpData.p_CurrentBowlingAccuracy;
			m_CardAttributes[3]	= 0;
			
			m_BattAttributes[0]	= cpData.p_CurrentBattingPower;
			m_BattAttributes[1]	= cpData.p_CurrentBattingAbility;
			m_BattAttributes[2]	= cpData.p_CurrentBattingAccuracy;
			m_BattAttributes[3]	= cpData.p_CurrentBattingElevation;
			
			// A bought bowling buff is added only to the three bowling values in m_BowlAttributes;
			// index 3 stays 0.
			if(CCoachBuff.IsBuffBoughtBowling())
				{
					m_BowlAttributes[0] = cpData.p_CurrentBowlingPower + CCoachBuff._BuffStatsBowling;
					m_BowlAttributes[1] = cpData.p_CurrentBowlingAbility + CCoachBuff._BuffStatsBowling;
					m_BowlAttributes[2] = cpData.p_CurrentBowlingAccuracy + CCoachBuff._BuffStatsBowling;
					m_BowlAttributes[3] = 0;
				}
			else
			{
				m_BowlAttributes[0] = cpData.p_CurrentBowlingPower;
				m_BowlAttributes[1] = cpData.p_CurrentBowlingAbility;
				m_BowlAttributes[2] = cpData.p_CurrentBowlingAccuracy;
				
				m_BowlAttributes[3] = 0;
			}
			
			m_FieldAttributes[0] = cpData.p_CurrentFieldingRunningSpeed;
			m_FieldAttributes[1] = cpData.p_CurrentFieldingCatching;
			m_FieldAttributes[2] = cpData.p_CurrentFieldingThrowing;
			m_FieldAttributes[3] = cpData.p_CurrentFieldingDexterity;
			
			// Seven stats are summed and divided by 11 with integer division. For example, seven
			// stats of 66 sum to 462, which shows as 42.
			m_BowlingSkillAverageLabel.text = ""+((cpData.p_CurrentBowlingPower + cpData.p_CurrentBowlingAbility + cpData.p_CurrentBowlingAccuracy + cpData.p_CurrentFieldingRunningSpeed + cpData.p_CurrentFieldingCatching + cpData.p_CurrentFieldingThrowing + cpData.p_CurrentFieldingDexterity) / 11);			
		}
		
		// The stored level is zero-based for display, so level 0 is shown as "1".
		level = cpData.CurrentLevel;
		// m_Tier is cast straight to CardType and selects the artwork in the switch below.
		cardType = (CGameConstants.CardType)cpData.m_Tier;
		m_LevelNoLabel.text = "" + (level + 1);
		
		// Team id 0 reads TeamName row 0, and any other id reads row TeamId - 1. So ids 0 and 1
		// both use row 0, and id 3 uses row 2. Ids that fail this range check leave the team
		// sprite and country label unchanged.
		if(cpData.m_TeamId >= 0 && cpData.m_TeamId - 1 < CGameSettings.TeamFlagIconName.Length)
		{
			if (cpData.m_TeamId == 0) {
				COpponetSelectionAndLocationPage.SetTeamSprite (cpData.m_TeamId, m_TeamSprite);
				if (m_CountryLabel != null) {
					m_CountryLabel.text = CGameSettings.TeamName [cpData.m_TeamId, 0];
				}
			} else {
				COpponetSelectionAndLocationPage.SetTeamSprite (cpData.m_TeamId, m_TeamSprite);
				if (m_CountryLabel != null) {
					m_CountryLabel.text = CGameSettings.TeamName [cpData.m_TeamId - 1, 0];
				}
			}
		}
		m_PlayerNameLabel.text = cpData.m_DisplayName.ToUpper();
		
		// The icon is looked up by the player id as text. If the lookup returns null, the texture
		// already on newTexture is kept.
		string strIconId = (cpData.m_Id).ToString();
		
		// newTexture is null only when the player type matched neither branch above.
		if (newTexture != null) {
			Texture2D iconTextureMap = Singleton<AssetBundleManager>.Instance.GetPlayerIcon(strIconId);
			if(iconTextureMap != null && iconTextureMap != null)
				newTexture.mainTexture = iconTextureMap;
		} else {
			DebugUtils.Log("Default Loaded..", DebugUtils.DebugLevel.DEBUG, DebugCategory.USER5);
		}
			
		// Each tier sets the base sprite, the tier label and, if a toggle button is assigned, its
		// normal sprite name. A tier value outside these five leaves the previous artwork in
		// place.
		switch(cardType)
		{
		case CGameConstants.CardType.CARD_TYPE_BRONZE:
			m_BaseCardSprite.sprite2D = m_CardTypeSprite[0];
			m_CardNameLabel.text = "BRONZE";
			if (m_ToggleButtonClick != null) {
				m_ToggleButtonClick.normalSprite = "bronzecard_bg";
			}
			break;
		case CGameConstants.CardType.CARD_TYPE_SILVER:
			m_BaseCardSprite.sprite2D = m_CardTypeSprite[1];
			m_CardNameLabel.text = "SILVER";
			if (m_ToggleButtonClick != null) {
				m_ToggleButtonClick.normalSprite = "silvercard_bg";
			}
			break;
		case CGameConstants.CardType.CARD_TYPE_GOLD:
			m_BaseCardSprite.sprite2D = m_CardTypeSprite[2];
			m_CardNameLabel.text = "GOLD";
			if (m_ToggleButtonClick != null) {
				m_ToggleButtonClick.normalSprite = "goldcard_bg";
			}
			break;
		case CGameConstants.CardType.CARD_TYPE_PLATINUM:
			m_BaseCardSprite.sprite2D = m_CardTypeSprite[3];
			m_CardNameLabel.text = "PLATINUM";
			if (m_ToggleButtonClick != null) {
				m_ToggleButtonClick.normalSprite = "platinumcard_bg";
			}
			break;
		case CGameConstants.CardType.CARD_TYPE_LEGENDARY:
			m_BaseCardSprite.sprite2D = m_CardTypeSprite[4];
			m_CardNameLabel.text = "LEGENDARY";
			if (m_ToggleButtonClick != null) {
				m_ToggleButtonClick.normalSprite = "legendarycard_bg";
			}
			break;
		}
		
		// The placeholder id defaults to 0 and is also kept as a string in m_TempVar.
		m_PlaceHolderId = a_PlaceHolderId;
		m_TempVar = m_PlaceHolderId.ToString();
		
		// Tween targets on the button components are cleared when those references are set.
		if(m_ThisUIButton != null)
		{
			m_ThisUIButton.tweenTarget = null;
		}
		
		if(m_ThisAnimatedButton != null)
		{
			m_ThisAnimatedButton.tweenTarget = null;
		}
	}
}
