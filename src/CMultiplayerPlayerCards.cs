/*
 * Fills one player card in the multiplayer UI from a CPlayerData record. SetDataToCard is the
 * single entry point: it rebuilds the four attribute arrays, chooses between the batting and
 * bowling panel by player type, adds the coach buff to the matching stats when one has been
 * bought, and then sets the level, flag, country, name, icon and tier background. The stored
 * player data and placeholder id are read back through getPlayerData and PlaceHolderId, so callers
 * should read them only after SetDataToCard has run.
 */
using UnityEngine;

public class CMultiplayerPlayerCards : MonoBehaviour {
    public CGameConstants.CardType  cardType;
    public CGameConstants.PlayerType playerType;
    public static CCardData selectedCard;                                              //Making the card instance as static so that it will detect while instantiating

    /// <summary>
    /// Record from the most recent SetDataToCard call; it stays null until that call.
    /// </summary>
    private CPlayerData m_playerdata;
    private int id;
    private int level;

    /// <summary>
    /// Four-slot arrays filled by SetDataToCard; slot 3 of the bowling stats is always 0, because
    /// bowling has only three stats.
    /// </summary>
    [HideInInspector]
    public int[] m_CardAttributes;
    [HideInInspector]
    public int[] m_BattAttributes;
    [HideInInspector]
    public int[] m_BowlAttributes;
    [HideInInspector]
    public int[] m_FieldAttributes;

    /// <summary>
    /// Tier backgrounds indexed 0 to 4 as bronze, silver, gold, platinum, legendary, so the array
    /// needs at least five entries.
    /// </summary>
    public Sprite[] m_CardTypeSprite;

    public UI2DSprite m_BaseCardSprite;
    public UILabel m_PlayerNameLabel;
    public UILabel m_LevelNoLabel;
    public UITexture m_PlayerBatsmanTexture;
    public UITexture m_PlayerBowlerTexture;

    public UI2DSprite m_TeamSprite;
    public UILabel m_CountryLabel;   

    public GameObject m_CardPurchaseButton;

    public UIButton m_ToggleButtonClick;

    //Batting Skills
    public GameObject m_BattingCard;
    public UILabel m_BattingSkillAverageLabel;

    //Bowling Skills
    public GameObject m_BowlingCard;
    public UILabel m_BowlingSkillAverageLabel;

    /// <summary>
    /// Set last in SetDataToCard and 0 when the caller passes none.
    /// </summary>
    long m_PlaceHolderId;

    public UILabel playerHandness;

    /// <summary>
    /// String copy of the placeholder id, refreshed on every SetDataToCard call.
    /// </summary>
    public string m_TempVar;

    UIButton m_ThisUIButton;
    AnimatedButton m_ThisAnimatedButton;

    public CPlayerData getPlayerData() {
        return this.m_playerdata;
    }

    /// <summary>
    /// Returns the component itself.
    /// </summary>
    public CMultiplayerPlayerCards p_ThisCardData {
        get {
            return this;
        }
    }

    public long PlaceHolderId {
        get {
            return m_PlaceHolderId;
        }
    }

    //Set Data To Card
    public void SetDataToCard(CPlayerData cpData, long a_PlaceHolderId = 0) {
        // Each call overwrites all per-card state, so one card object can be reused for a
        // different player.
        this.id = cpData.m_Id;
        this.m_playerdata = cpData;

        // New arrays on every call, so arrays read from an earlier call are not updated.
        m_CardAttributes  = new int[4];
        m_BattAttributes = new int[4];
        m_BowlAttributes = new int[4];
        m_FieldAttributes = new int[4];

        UITexture UIIconTexture = null;


        transform.gameObject.name = cpData.m_PlayerName;

        // Hand value 0 shows "RH"; any other value shows "LH".
        int playerHand = cpData.m_PlayerHand;

        if( playerHand == 0) {
            playerHandness.text = "RH";
        }
        else {
            playerHandness.text = "LH";
        }

        // Bowling, all-rounder and wicketkeeper types show the batting panel with the batsman
        // texture; card attributes hold the four batting stats.
        if (cpData.m_PlayerType == (int)CGameConstants.PlayerType.PLAYER_TYPE_BOWLING || cpData.m_PlayerType == (int)CGameConstants.PlayerType.PLAYER_TYPE_ALL_ROUNDER || cpData.m_PlayerType == (int)CGameConstants.PlayerType.PLAYER_TYPE_WICKETKEEPER) {
            m_BattingCard.SetActive(true);
            m_BowlingCard.SetActive(false);

            UIIconTexture = m_PlayerBatsmanTexture;               
            
            m_CardAttributes[0] = cpData.p_CurrentBattingPower;
            m_CardAttributes[1] = cpData.p_CurrentBattingAbility;
            m_CardAttributes[2] = cpData.p_CurrentBattingAccuracy;
            m_CardAttributes[3] = cpData.p_CurrentBattingElevation;
            // A bought batting buff adds the same flat amount to each batting stat, e.g. power 40
            // with buff 5 stores 45; the card attributes above stay unbuffed.
            if(CCoachBuff.IsBuffBoughtBatting()) {

                m_BattAttributes[0] = cpData.p_CurrentBattingPower + CCoachBuff._BuffStatsBatting;
                m_BattAttributes[1] = cpData.p_CurrentBattingAbility + CCoachBuff._BuffStatsBatting;
                m_BattAttributes[2] = cpData.p_CurrentBattingAccuracy + CCoachBuff._BuffStatsBatting;
                m_BattAttributes[3] = cpData.p_CurrentBattingElevation + CCoachBuff._BuffStatsBatting;
            }
            else {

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

            // Integer sum of four batting and four fielding stats divided by 11, truncated: eight
            // stats of 50 give 400/11 = 36.
            m_BattingSkillAverageLabel.text = "" + ((cpData.p_CurrentBattingPower + cpData.p_CurrentBattingAbility + cpData.p_CurrentBattingAccuracy + cpData.p_CurrentBattingElevation
            + cpData.p_CurrentFieldingRunningSpeed + cpData.p_CurrentFieldingCatching + cpData.p_CurrentFieldingThrowing + cpData.p_CurrentFieldingDexterity)/11);
        }
        else if (cpData.m_PlayerType == (int)CGameConstants.PlayerType.PLAYER_TYPE_BATTING) {
            // The batting type shows the bowling panel with the bowler texture; card attributes
            // hold the three bowling stats plus 0.
            m_BattingCard.SetActive(false);
            m_BowlingCard.SetActive(true);
            UIIconTexture = m_PlayerBowlerTexture;

            m_CardAttributes[0] = cpData.p_CurrentBowlingPower;
            m_CardAttributes[1] = cpData.p_CurrentBowlingAbility;
            m_CardAttributes[2] = cpData.p_CurrentBowlingAccuracy;
            m_CardAttributes[3] = 0;
            m_BattAttributes[0] = cpData.p_CurrentBattingPower;
            m_BattAttributes[1] = cpData.p_CurrentBattingAbility;
            m_BattAttributes[2] = cpData.p_CurrentBattingAccuracy;
            m_BattAttributes[3] = cpData.p_CurrentBattingElevation;

            // A bought bowling buff raises only the three bowling stats in m_BowlAttributes;
            // batting and fielding stay raw.
            if(CCoachBuff.IsBuffBoughtBowling()) {
                m_BowlAttributes[0] = cpData.p_CurrentBowlingPower + CCoachBuff._BuffStatsBowling;
                m_BowlAttributes[1] = cpData.p_CurrentBowlingAbility + CCoachBuff._BuffStatsBowling;
                m_BowlAttributes[2] = cpData.p_CurrentBowlingAccuracy + CCoachBuff._BuffStatsBowling;
                m_BowlAttributes[3] = 0;
            }
            else {
                m_BowlAttributes[0] = cpData.p_CurrentBowlingPower;
                m_BowlAttributes[1] = cpData.p_CurrentBowlingAbility;
                m_BowlAttributes[2] = cpData.p_CurrentBowlingAccuracy;
                m_BowlAttributes[3] = 0;
            }
            m_FieldAttributes[0] = cpData.p_CurrentFieldingRunningSpeed;
            m_FieldAttributes[1] = cpData.p_CurrentFieldingCatching;
            m_FieldAttributes[2] = cpData.p_CurrentFieldingThrowing;
            m_FieldAttributes[3] = cpData.p_CurrentFieldingDexterity;

            // Seven stats divided by 11, truncated: all 50 give 350/11 = 31. A type matching
            // neither branch leaves both panels, the arrays (zeros) and the icon unset.
            m_BowlingSkillAverageLabel.text = "" + ((cpData.p_CurrentBowlingPower + cpData.p_CurrentBowlingAbility + cpData.p_CurrentBowlingAccuracy + cpData.p_CurrentFieldingRunningSpeed +
            cpData.p_CurrentFieldingCatching + cpData.p_CurrentFieldingThrowing + cpData.p_CurrentFieldingDexterity)/11);
        }

        // The label is one-based: stored level 0 shows "1".
        level = cpData.CurrentLevel;
        // Tier is cast directly, so a tier value outside the five cases skips the switch below and
        // keeps the previous background.
        this.cardType = (CGameConstants.CardType) cpData.m_Tier;
        m_LevelNoLabel.text = "" + (level + 1);

        //Flag Icon
        if (cpData.m_TeamId >= 0 && (cpData.m_TeamId - 1 ) < CGameSettings.TeamFlagIconName.Length) {
            // Ids 0 and 1 both read row 0 of TeamName, and id n above 0 reads row n-1 (id 3 gives
            // row 2). The guard admits ids up to TeamFlagIconName.Length, so TeamName needs at
            // least that many rows.
            if (cpData.m_TeamId == 0) {
                COpponetSelectionAndLocationPage.SetTeamSprite(cpData.m_TeamId, m_TeamSprite);

                if (m_CountryLabel != null) {
                    m_CountryLabel.text = CGameSettings.TeamName[cpData.m_TeamId, 0];
                }
            }

            else {
                COpponetSelectionAndLocationPage.SetTeamSprite(cpData.m_TeamId, m_TeamSprite);
                if (m_CountryLabel != null) {
                    m_CountryLabel.text = CGameSettings.TeamName[(cpData.m_TeamId - 1), 0];
                }
            }
        }

        m_PlayerNameLabel.text = cpData.m_DisplayName.ToUpper();

        // Icons are looked up by the numeric player id as a string, not by display name.
        string name = cpData.m_Id.ToString();

        if( UIIconTexture != null ) {
            Texture2D icon = AssetBundleManager.Instance.GetPlayerIcon( name );

            // A missing icon leaves whatever texture the slot already had.
            if( icon != null && icon != null )
                UIIconTexture.mainTexture = icon;
        }
        else {
            DebugUtils.Log("Default Loaded..",DebugCategory.USER5);
            
        }
        // Each tier sets the sprite at its index and, when a toggle button exists, the matching
        // background sprite name.
        switch(cardType) {

            case CGameConstants.CardType.CARD_TYPE_BRONZE:
           this.m_BaseCardSprite.sprite2D = m_CardTypeSprite[0];
           
            if (m_ToggleButtonClick != null)
                m_ToggleButtonClick.normalSprite = "bronzecard_bg";
            break;

            case CGameConstants.CardType.CARD_TYPE_SILVER:
           this.m_BaseCardSprite.sprite2D = m_CardTypeSprite[1];
            if (m_ToggleButtonClick != null)
                m_ToggleButtonClick.normalSprite = "silvercard_bg";
            break;

            case CGameConstants.CardType.CARD_TYPE_GOLD:
            this.m_BaseCardSprite.sprite2D = m_CardTypeSprite[2];
            if (m_ToggleButtonClick != null)
                m_ToggleButtonClick.normalSprite = "goldcard_bg";
            break;

            case CGameConstants.CardType.CARD_TYPE_PLATINUM:
            this.m_BaseCardSprite.sprite2D = m_CardTypeSprite[3];
            if (m_ToggleButtonClick != null)
                m_ToggleButtonClick.normalSprite = "platinumcard_bg";
            break;

            case CGameConstants.CardType.CARD_TYPE_LEGENDARY:
            this.m_BaseCardSprite.sprite2D = m_CardTypeSprite[4];

            if (m_ToggleButtonClick != null)
                m_ToggleButtonClick.normalSprite = "legendarycard_bg";
            break;

        }

        m_PlaceHolderId = a_PlaceHolderId;

        m_TempVar = m_PlaceHolderId.ToString();

        // These button references are cleared only when present.
        if( m_ThisUIButton != null ) {
            m_ThisUIButton.tweenTarget = null;
        }

        if( m_ThisAnimatedButton != null ) {
            m_ThisAnimatedButton.tweenTarget = null;
        }
    }
}
