/*
 * Shows one cricket player card on an NGUI widget and turns taps and long presses on it into
 * actions for whichever game screen is active. SetDataToCard copies a CPlayerData into the card:
 * it picks the batting or bowling face, fills the four attribute arrays (adding coach buffs when
 * bought), writes the averages, level, team, name, icon and tier artwork, and stores the slot id.
 * OnPress starts the HoldingCheck coroutine, which adds frame time to holdingTime while the press
 * lasts. A release under the threshold is a tap routed by the current CGameFSM state, while
 * reaching the threshold fires the hold action. OnDragStart clears the shared press state so that
 * a drag counts as neither.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// This is the card data held by every card to represent itself on screen.
/// </summary>
public class CCardData : MonoBehaviour
{
    public CGameConstants.CardType cardType;
    public CGameConstants.PlayerType playerType;
    public static CCardData selectedCard = null;
    /// <summary>
    /// Set only by SetDataToCard, so getPlayerData returns null until the card has been filled.
    /// </summary>
    CPlayerData m_playerdata;

    int id;
    int level;

    [HideInInspector]
    public int[] m_CardAttributes;
    [HideInInspector]
    public int[] m_BattAttributes;
    [HideInInspector]
    public int[] m_BowlAttributes;
    [HideInInspector]
    public int[] m_FieldAttributes;

    bool isPressed = false;
    /// <summary>
    /// Seconds the current press has lasted, built up one Time.deltaTime per frame by HoldingCheck
    /// and reset on release or drag.
    /// </summary>
    float holdingTime = 0;
    /// <summary>
    /// Press length in seconds that splits a tap (shorter) from a hold (this long or longer).
    /// </summary>
    float thresoldHoldTime = 1.0f;

    bool isDragging = false;

    #region prefab variables
    public UILabel m_CardNameLabel;
    public Sprite[] m_CardTypeSprite;

    public UI2DSprite m_BaseCardSprite;
    public UILabel m_PlayerNameLabel;
    public UILabel m_LevelNoLabel;
    public UITexture m_PlayerBatsmanTexture;
    public UITexture m_PlayerBowlerTexture;
    public UISprite m_FlagSprite;
    public UI2DSprite m_TeamSprite;
    public UI2DSprite m_PriceTagSprite;
    public UILabel m_CardPriceLabel;
    public UILabel m_CountryLabel;
    public GameObject m_CardPurchaseButton;
    public GameObject m_TickMark;
    public UIButton m_ToggleButtonClick;
    public GameObject m_BattingCard;
    public UILabel m_BattingSkillAverageLabel;
    public GameObject m_BowlingCard;
    public UILabel m_BowlingSkillAverageLabel;

    #endregion

    /// <summary>
    /// Stays -1 until SetDataToCard stores the slot it is given, which defaults to 0.
    /// </summary>
    long m_PlaceHolderId = -1;   // This is the Slot Id that a tile belongs to

    /// <summary>
    /// String copy of the slot id, refreshed each time SetDataToCard runs.
    /// </summary>
    public string m_TempVar;

    UIButton m_ThisUIButton;
    AnimatedButton m_ThisAnimatedButton;

    /// <summary>
    /// Getter Function.
    /// </summary>
    /// <returns>Player Data it has</returns>
    public CPlayerData getPlayerData()
    {
        return m_playerdata;
    }

    public CCardData p_ThisCardData
    {
        get
        {
            return this;
        }
    }

    public long PlaceHolderId
    {
        get
        {
            return this.m_PlaceHolderId;
        }
    }

    /// <summary>
    /// Runs as a coroutine so the button components are looked up one frame after the card starts.
    /// </summary>
    IEnumerator Start()
    {
        // Fixes the touch area to the card's size, with zero depth.
        this.GetComponent<BoxCollider>().size = new Vector3(190.0f, 286.0f, 0.0f);
        
        yield return null;

        if (this.GetComponent<UIButton>() != null)
        {
            m_ThisUIButton = this.GetComponent<UIButton>();
        }

        if (this.GetComponent<AnimatedButton>() != null)
        {
            m_ThisAnimatedButton = this.GetComponent<AnimatedButton>();
        }

        // Clearing the tween targets stops the buttons from animating the card on press;
        // SetDataToCard repeats this, but it only takes effect there once these references are
        // cached.
        if (m_ThisUIButton != null)
        {
            m_ThisUIButton.tweenTarget = null;
        }

        if (m_ThisAnimatedButton != null)
        {
            m_ThisAnimatedButton.tweenTarget = null;
        }
}
   

    /// <summary>
    /// Gets the Playerid for the player it stores.
    /// </summary>
    /// <returns>Player Id</returns>
    public int GetId()
    {
        return id;
    }

    /// <summary>
    /// If the card has a button(for purchase in store), enables it.
    /// </summary>
    /// <param name="a_Enable">bool based on which display is based.</param>
    public void EnableBuyButton(bool a_Enable)
    {
        // The buy button is optional on the prefab, so cards without one only skip this step.
        if (m_CardPurchaseButton != null)
        {
            m_CardPurchaseButton.SetActive(a_Enable);
        }

        if (a_Enable && m_CardPriceLabel != null && m_PriceTagSprite != null)
        {
            m_CardPriceLabel.text = "" + getPlayerData().CurrentBuyPrice;
            // Renames the tag sprite after the currency enum: type 1 gives "Coins" and 2 gives
            // "Goldbar", while any other number is printed as its digits.
            m_PriceTagSprite.sprite2D.name = ((CGameConstants.CurrenySprite)getPlayerData().m_BuyCurrencyType).ToString();
        }
    }

    /// <summary>
    /// NGUI press callback: true on touch down and false on release.
    /// </summary>
    void OnPress(bool isDown)
    {
        // To stop the holding and clicking where the UI is not there
        if (this.GetComponent<UIEventTrigger>() == null)
        {
            return;
        }

        isPressed = isDown;

        if (isDown)
        {
            // StartCoroutine runs HoldingCheck up to its first yield at once, so holdingTime is
            // already above 0 by release and a quick tap passes the check below.
            StartCoroutine(HoldingCheck());
        }
        else
        {
            // A tap is a release after more than 0 but under thresoldHoldTime seconds. Example:
            // released after 0.4 s counts as a tap, while after 1.2 s it does not, and the hold
            // action has already fired.
            if (holdingTime > 0.0f && holdingTime < thresoldHoldTime)
            {
                if (CGameFSM.Instance.CurrentState.m_stateEvent == CGameState.StateEvents.TEAMMANAGEMENT_STATE)
                {
                    gameObject.GetComponent<CCardCDMHandler>().OnSelectedThis();
                    // On the team screen, a tap on the My Team tab goes to the page's tap handler;
                    // on any other tab it is treated as a buy.
                    if(CTeamManagementNewPage.Instance.m_SelectedTabId == CTeamManagementNewPage.EManageTeamTabId.MyTeam)
                    {
                        CTeamManagementNewPage.Instance.OnTapButton(this.id);
                    }else
                    {
                        BuyCardClicked();
                    }
                }
                else if (CGameFSM.Instance.CurrentState.m_stateEvent == CGameState.StateEvents.STORE_STATE)
                {
                    gameObject.GetComponent<CCardCDMHandler>().OnSelectedThis();
                    BuyCardClicked();
                }
                else if (CGameFSM.Instance.CurrentState.m_stateEvent == CGameState.StateEvents.WORLD_TOUR_TEAM_SELECT_STATE)
                {
                    gameObject.GetComponent<CCardCDMHandler>().OnSelectedThis();
                    CWorldTourProgressionTeamSelectPage.Instance.IdSelected(this.getPlayerData());
                }
				else if (CGameFSM.Instance.CurrentState.m_stateEvent == CGameState.StateEvents.MULTIPAYER_TEAM_SELECT_STATE)
				{
					gameObject.GetComponent<CCardCDMHandler>().OnSelectedThis();
					// Flags the multiplayer page that its team is being changed before the chosen
					// player is passed in.
					CMultiplayerTeamSelectPage.IsChangeTeam = true;
					CMultiplayerTeamSelectPage.Instance.IdSelected(this.getPlayerData());
				}
            }
        }

        // Cleared on every handled press or release, so the next press starts timing from zero.
        holdingTime = 0.0f;
    }

    /// <summary>
    /// A drag cancels the press: HoldingCheck sees isPressed false and stops, and the release then
    /// finds holdingTime at 0, so no tap runs.
    /// </summary>
    void OnDragStart()
    {
        isPressed = false;
        holdingTime = 0.0f;
    }

    /// <summary>
    /// Adds one frame's time, waits for the end of the frame and then starts a new copy of itself
    /// while the press lasts. This builds a chain of one coroutine per frame that ends on release
    /// or drag.
    /// </summary>
    IEnumerator HoldingCheck()
    {
        holdingTime += Time.deltaTime;
        yield return new WaitForEndOfFrame();

        if (isPressed)
        {
            // In states with no branch below, holdingTime keeps growing past the threshold, so the
            // eventual release is not treated as a tap.
            if (holdingTime >= thresoldHoldTime)
            {
                if (CGameFSM.Instance.CurrentState.m_stateEvent == CGameState.StateEvents.TEAMMANAGEMENT_STATE)
                {
                    gameObject.GetComponent<CCardCDMHandler>().OnSelectedThis();
                    CTeamManagementNewPage.Instance.OnTapAndHoldButton(this.id);
                    // After the yield, control falls through to StartCoroutine below, so while the
                    // finger stays down the timer starts again and the hold action repeats each
                    // time it reaches the threshold.
                    holdingTime = 0.0f;

                    yield return true;
                }
                else if (CGameFSM.Instance.CurrentState.m_stateEvent == CGameState.StateEvents.STORE_STATE)
                {
                    // In the store, only the Cards tab resets the timer here; on other tabs no
                    // hold action happens.
                    if(CStorePage_new.Instance.m_SelectedTabId == CStorePage_new.EStoreTabId.Cards)
                    {
                        holdingTime = 0.0f;

                        yield return true;
                    }
                }
                else if (CGameFSM.Instance.CurrentState.m_stateEvent == CGameState.StateEvents.WORLD_TOUR_TEAM_SELECT_STATE)
                {
                   
                    holdingTime = 0.0f;
                    yield return true;
                }
            }
            StartCoroutine(HoldingCheck());
        }
    }

    public void HighLightData(int a_Id)
    {
    }

    public void SetToNormalData(int a_Id)
    {
    }

     /// <summary>
    /// Sets the Data of player to the UI of the card based on the playerdata given
    /// also based on the slotId
    /// </summary>
    /// <param name="cpData">PlayerData</param>
    /// <param name="a_PlaceHolderId">Slot Id</param>
    public void SetDataToCard(CPlayerData cpData, long a_PlaceHolderId = 0)
    {
        // The id and player data are stored first because the tap and hold handlers read them
        // later.
        id = cpData.m_Id;
	 	m_playerdata = cpData;

        // New arrays on every call, so the role branches below only overwrite values and any
        // unmatched type leaves all zeros.
        m_CardAttributes = new int[4];
        m_BattAttributes = new int[4];
        m_BowlAttributes = new int[4];
        m_FieldAttributes = new int[4];

        UITexture l_PlayerDisplayUITexture = null;

        // Batting, all-rounder and wicketkeeper players all use the batting face and texture.
        if (cpData.m_PlayerType == ((int)CGameConstants.PlayerType.PLAYER_TYPE_BATTING) ||
           cpData.m_PlayerType == ((int)CGameConstants.PlayerType.PLAYER_TYPE_ALL_ROUNDER) ||
           cpData.m_PlayerType == ((int)CGameConstants.PlayerType.PLAYER_TYPE_WICKETKEEPER))
        {
            m_BattingCard.SetActive(true);
            m_BowlingCard.SetActive(false);

            l_PlayerDisplayUITexture = m_PlayerBatsmanTexture;

            m_CardAttributes[0] = cpData.p_CurrentBattingPower;
            m_CardAttributes[1] = cpData.p_CurrentBattingAbility;
            m_CardAttributes[2] = cpData.p_CurrentBattingAccuracy;
            m_CardAttributes[3] = cpData.p_CurrentBattingElevation;

            // Only the batting array gets the buff. Example: power 60 with a buff of 5 gives 65
            // here, while m_CardAttributes keeps 60.
            if (CCoachBuff.IsBuffBoughtBatting())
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
            m_BowlAttributes[0] = cpData.p_CurrentBowlingPower;
            m_BowlAttributes[1] = cpData.p_CurrentBowlingAbility;
            m_BowlAttributes[2] = cpData.p_CurrentBowlingAccuracy;
            m_BowlAttributes[3] = 0;

            m_FieldAttributes[0] = cpData.p_CurrentFieldingRunningSpeed;
            m_FieldAttributes[1] = cpData.p_CurrentFieldingCatching;
            m_FieldAttributes[2] = cpData.p_CurrentFieldingThrowing;
            m_FieldAttributes[3] = cpData.p_CurrentFieldingDexterity;

            //Setting Averages
            m_BattingSkillAverageLabel.text = string.Empty + (cpData.p_CurrentBattingPower + cpData.p_CurrentBattingAbility + cpData.p_CurrentBattingAccuracy + cpData.p_CurrentBattingElevation
                                                               + cpData.p_CurrentFieldingRunningSpeed + cpData.p_CurrentFieldingCatching + cpData.p_CurrentFieldingThrowing + cpData.p_CurrentFieldingDexterity) / 11;
           
        }
        else if (cpData.m_PlayerType == ((int)CGameConstants.PlayerType.PLAYER_TYPE_BOWLING))
        {
            m_BattingCard.SetActive(false);
            m_BowlingCard.SetActive(true);

            l_PlayerDisplayUITexture = m_PlayerBowlerTexture;

            m_CardAttributes[0] = cpData.p_CurrentBowlingPower;
            m_CardAttributes[1] = cpData.p_CurrentBowlingAbility;
            m_CardAttributes[2] = cpData.p_CurrentBowlingAccuracy;
            m_CardAttributes[3] = 0;

            m_BattAttributes[0] = cpData.p_CurrentBattingPower;
            m_BattAttributes[1] = cpData.p_CurrentBattingAbility;
            m_BattAttributes[2] = cpData.p_CurrentBattingAccuracy;
            m_BattAttributes[3] = cpData.p_CurrentBattingElevation;

            if (CCoachBuff.IsBuffBoughtBowling())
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

            //Setting Averages
            m_BowlingSkillAverageLabel.text = string.Empty + (cpData.p_CurrentBowlingPower + cpData.p_CurrentBowlingAbility + cpData.p_CurrentBowlingAccuracy + cpData.p_CurrentFieldingRunningSpeed + cpData.p_CurrentFieldingCatching + cpData.p_CurrentFieldingThrowing + cpData.p_CurrentFieldingDexterity) / 11;
        }

	 	 
		level = cpData.CurrentLevel;
		// The tier number maps in enum order: 0 is bronze and 4 is legendary. It also chooses the
		// index into m_CardTypeSprite below.
		cardType = (CGameConstants.CardType)cpData.m_Tier;
	    
        // The stored level starts at 0, so the label shows level + 1. Example: CurrentLevel 0
        // shows "1".
        m_LevelNoLabel.text = "" + (level+1);
		// For Country Flag
		if (cpData.m_TeamId >= 0 && cpData.m_TeamId - 1 < CGameSettings.TeamFlagIconName.Length)
		{
            // Team 0 reads TeamName row 0, while any other id reads row id - 1. Example: team 3
            // uses row 2. The flag always gets the raw id.
            if (cpData.m_TeamId == 0)
            {
                COpponetSelectionAndLocationPage.SetTeamSprite(cpData.m_TeamId, m_TeamSprite);

                if(m_CountryLabel != null)
                {
                    m_CountryLabel.text = CGameSettings.TeamName[cpData.m_TeamId , 0];
                }
            }
            else
            {
                COpponetSelectionAndLocationPage.SetTeamSprite(cpData.m_TeamId, m_TeamSprite);

                if(m_CountryLabel != null)
                {
                    m_CountryLabel.text = CGameSettings.TeamName[cpData.m_TeamId - 1, 0];
                }
            }
        }

        // For PlayerName
         m_PlayerNameLabel.text = cpData.m_DisplayName.ToUpper();
     
		// The player id, as text, is the key for the icon lookup.
		string lfilepath = cpData.m_Id.ToString();
		if (l_PlayerDisplayUITexture != null)
		{
            Texture2D playerIcon = AssetBundleManager.Instance.GetPlayerIcon(lfilepath);
           
			if(playerIcon != null && playerIcon != null)
			{
				// The icon is replaced only when the asset manager returns one; otherwise the
				// texture already on the prefab stays.
				l_PlayerDisplayUITexture.mainTexture =  playerIcon;
			}
		}
        else
        {
            // Reached only when the player type matched neither branch above, so no face texture
            // was chosen.
            DebugUtils.Log("Default Loaded..", DebugUtils.Flag.Info, DebugCategory.USER5);
        }

        // Each tier sets the matching sprite, or the UITexture on this object when no base sprite
        // is wired, plus the label text and the toggle's background. A tier outside the five cases
        // leaves the previous artwork.
        switch (this.cardType)
        {
            case CGameConstants.CardType.CARD_TYPE_BRONZE:
                if(m_BaseCardSprite != null)
                {
                    m_BaseCardSprite.sprite2D = m_CardTypeSprite[0];
                }else
                {
                    this.GetComponent<UITexture>().mainTexture = m_CardTypeSprite[0].texture;
                }
                m_CardNameLabel.text = "BRONZE";

                if(m_ToggleButtonClick != null)
                {
                    m_ToggleButtonClick.normalSprite = "bronzecard_bg";
                }
            break;

            case CGameConstants.CardType.CARD_TYPE_SILVER:
                if (m_BaseCardSprite != null)
                {
                    m_BaseCardSprite.sprite2D = m_CardTypeSprite[1];
                }
                else
                {
                    this.GetComponent<UITexture>().mainTexture = m_CardTypeSprite[1].texture;
                }
                m_CardNameLabel.text = "SILVER";

                if(m_ToggleButtonClick != null)
                {
                    m_ToggleButtonClick.normalSprite = "silvercard_bg";
                }
            break;

            case CGameConstants.CardType.CARD_TYPE_GOLD:
                if (m_BaseCardSprite != null)
                {
                    m_BaseCardSprite.sprite2D = m_CardTypeSprite[2];
                }
                else
                {
                    this.GetComponent<UITexture>().mainTexture = m_CardTypeSprite[2].texture;
                }
                m_CardNameLabel.text = "GOLD";

                if(m_ToggleButtonClick != null)
                {
                    m_ToggleButtonClick.normalSprite = "goldcard_bg";
                }
            break;

            case CGameConstants.CardType.CARD_TYPE_PLATINUM:
                if (m_BaseCardSprite != null)
                {
                    m_BaseCardSprite.sprite2D = m_CardTypeSprite[3];
                }
                else
                {
                    this.GetComponent<UITexture>().mainTexture = m_CardTypeSprite[3].texture;
                }
                m_CardNameLabel.text = "PLATINUM";

                if(m_ToggleButtonClick != null)
                {
                    m_ToggleButtonClick.normalSprite = "platinumcard_bg";
                }
            break;
            case CGameConstants.CardType.CARD_TYPE_LEGENDARY:
                if (m_BaseCardSprite != null)
                {
                    m_BaseCardSprite.sprite2D = m_CardTypeSprite[4];
                }
                else
                {
                    this.GetComponent<UITexture>().mainTexture = m_CardTypeSprite[4].texture;
                }
                m_CardNameLabel.text = "LEGENDARY";

                if(m_ToggleButtonClick != null)
                {
                    m_ToggleButtonClick.normalSprite = "legendarycard_bg";
                }
            break;
        }

        m_PlaceHolderId = a_PlaceHolderId;
        m_TempVar = m_PlaceHolderId.ToString();


        // The tick follows the player's selected flag, but EnableDisableTickSprite only acts on
        // the team-select screens.
        EnableDisableTickSprite(this.getPlayerData().IsThisCardSelected);

        if (m_ThisUIButton != null)
        {
            m_ThisUIButton.tweenTarget = null;
        }

        if (m_ThisAnimatedButton != null)
        {
            m_ThisAnimatedButton.tweenTarget = null;
        }
    }

    /// <summary>
    /// Enables and Disables the Blue Tick sprite over the Card based on if it is selected or not
    /// </summary>
    /// <param name="a_selected">tells the Tick if to be enabled or not</param>
    public  void EnableDisableTickSprite(bool a_selected = false)
    {
        // Outside the world tour and multiplayer team-select states this does nothing, whatever
        // the argument.
        if(CGameFSM.Instance.CurrentState.m_stateEvent == CGameState.StateEvents.WORLD_TOUR_TEAM_SELECT_STATE || CGameFSM.Instance.CurrentState.m_stateEvent == CGameState.StateEvents.MULTIPAYER_TEAM_SELECT_STATE)
        {
            CPlayerData l_cpData = this.getPlayerData();
            DebugUtils.Log(" cpData.IsThisCardSelected " + l_cpData.IsThisCardSelected, DebugUtils.Flag.OnOff, DebugCategory.ALL);

            if (a_selected == true)
            {
                // Switching off and on again makes Unity's enable handling run on the tick even
                // when it was already active.
                m_TickMark.SetActive(true);
                m_TickMark.SetActive(false);
                m_TickMark.SetActive(true);
            }
            else
            {
                m_TickMark.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Sets player to the big card which is shown on clicking on the select card.
    /// </summary>
    /// <param name="bigCard">the big card</param>
    public void SetDataToBigCard(CCardData bigCard)
    {
        // Fills another card with the same player, using slot 0, so the big card is not tied to
        // this card's slot.
        bigCard.SetDataToCard(m_playerdata, 0);
    }
	   
    
    /// <summary>
    /// Buys the Player Card
    /// </summary>
    public void BuyCardClicked()
    {
        gameObject.GetComponent<CCardCDMHandler>().OnSelectedThis();
        // Routes by game mode rather than FSM state. In team management it only buys from the card
        // catalogue tab.
        if (CGameFSM.Instance.CurrentGameMode == CGameFSM.EGameMode.Store)
        {
            CStorePage_new.Instance.CardButtonClickedToBuy();
        }
        else if (CGameFSM.Instance.CurrentGameMode == CGameFSM.EGameMode.ManageTeam &&
                CTeamManagementNewPage.Instance.m_SelectedTabId == CTeamManagementNewPage.EManageTeamTabId.CardCatalogue)
        {
            CTeamManagementNewPage.Instance.CardButtonClickedToBuy();
        }
    }

    public void AddEventDelegate(EventDelegate aEventDelegate)
    {
        // Adds the handler to the toggle button's click list; a null handler or a card with no
        // toggle button is ignored.
        if (aEventDelegate != null && m_ToggleButtonClick != null)
        {
            m_ToggleButtonClick.onClick.Add(aEventDelegate);
        }
    }
}
