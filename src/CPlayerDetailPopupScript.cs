/*
 * Fills a card-detail popup from the player data of the selected card each time the popup is
 * enabled. OnEnable sets the three section flags and toggles each section once, so every section
 * opens showing stat values rather than info labels. It then calls FillCardDetails, which picks
 * the card background by tier, the team sprite and country name, the batting or bowling layout by
 * player type, the stat labels and the player portrait. Each OnInfo...Clicked method flips one
 * flag and swaps which label set of that section is visible.
 */
using UnityEngine;

public class CPlayerDetailPopupScript : MonoBehaviour
{
    public	UI2DSprite	m_PlayerCategoryLogo;
    /// <summary>
    /// Index 0 is shown for player types 0, 2 and 3, and index 1 for type 1.
    /// </summary>
    public	Sprite[] mBallBatIcon;

    public	UILabel	m_PlayerName;
    public	UILabel	m_PlayerLevelNo;

    public	UISprite	m_CardBg;

    public	UILabel	m_BattingPower;
    public	UILabel	m_BattingAccuracy;
    public	UILabel	m_BattingAbility;
    public	UILabel	m_BattingElevation;

    public	UILabel	m_BowlingPower;
    public	UILabel	m_BowlingAccuracy;
    public	UILabel	m_BowlingAbility;

    public	UILabel	m_FieldingRunning;
    public	UILabel	m_FieldingDexterity;
    public	UILabel	m_FieldingCatching;
    public	UILabel	m_FieldingThrowing;
    /// <summary>
    /// Indexed 0 to 4 by card tier, from bronze to legendary, so it needs at least five entries.
    /// </summary>
    public	Sprite[]	m_CardTypeSprite;


    public UITexture m_CardBaseSprite;
    public	UILabel	m_PlayerNameLabel;
    public	UILabel	m_LevelNoLabel;

    public GameObject m_BattingCard;
    public GameObject m_BowlingCard;


    public UILabel m_BattingSkillAverageLabel;
    public UILabel m_BowlingSkillAverageLabel;

    public UITexture m_PlayerBatsmanTexture;
    public UITexture m_PlayerBowlerTexture;

    public UISprite	m_FlagSprite;
    public UI2DSprite		m_TeamSprite;
    public	UILabel  m_CountryLabel;

    /// <summary>
    /// When true, that section's info labels are shown and its value labels hidden; each
    /// OnInfo...Clicked call inverts it.
    /// </summary>
    bool m_isBattingInfoEnable;
    bool m_isBowlingInfoEnable;
    bool m_isFieldingInfoEnable;
    // Use this for initialization
    void Start ()
    {
        
    }

    void OnEnable()
    {
        DebugUtils.Log("PLAYER DETAIL POPUP", 1);
        // Setting all flags true before the toggles below means each toggle flips its flag to
        // false. Every section therefore starts with its values visible, whatever state the popup
        // was left in when it was last shown.
        m_isBattingInfoEnable = true;
        m_isBowlingInfoEnable = true;
        m_isFieldingInfoEnable = true;
        OnInfoBattingClicked();
        OnInfoBowlingClicked();
        OnInfoFieldingClicked();
        FillCardDetails();
    }

    #region Card Background
    private void FillCardDetails()
    {
        UITexture playerTexture = null;
        string textureName;
        
        // Reads the selected card at enable time, so the selection must be set before this popup
        // is activated; the player id string becomes the key for the portrait lookup.
        CPlayerData cPlayerData = CCardCDMHandler.selectedCard.getCardData().getPlayerData();
        textureName = cPlayerData.m_Id.ToString();
        
        // The tier is cast to the card type enum to choose a background; a tier matching no case
        // leaves whatever texture the card base already had.
        switch ((CGameConstants.CardType)cPlayerData.m_Tier)
        {
            case CGameConstants.CardType.CARD_TYPE_BRONZE:
                {
                    m_CardBaseSprite.GetComponent<UITexture>().mainTexture = m_CardTypeSprite[0].texture;
                    break;
                }

            case CGameConstants.CardType.CARD_TYPE_SILVER:
                {
                    m_CardBaseSprite.GetComponent<UITexture>().mainTexture = m_CardTypeSprite[1].texture;
                    break;
                }

            case CGameConstants.CardType.CARD_TYPE_GOLD:
                {
                    m_CardBaseSprite.GetComponent<UITexture>().mainTexture = m_CardTypeSprite[2].texture;
                    break;
                }

            case CGameConstants.CardType.CARD_TYPE_PLATINUM:
                {
                    m_CardBaseSprite.GetComponent<UITexture>().mainTexture = m_CardTypeSprite[3].texture;
                    break;
                }

            case CGameConstants.CardType.CARD_TYPE_LEGENDARY:
                {
                    m_CardBaseSprite.GetComponent<UITexture>().mainTexture = m_CardTypeSprite[4].texture;
                    break;
                }



        }
        m_PlayerNameLabel.text = cPlayerData.m_DisplayName.ToUpper();
        // CurrentLevel is zero-based, so level 0 is shown as "1".
        m_LevelNoLabel.text = string.Empty + (cPlayerData.CurrentLevel + 1);

        //Flag Sprite
        if (cPlayerData.m_TeamId >= 0 && cPlayerData.m_TeamId - 1 < CGameSettings.TeamFlagIconName.Length)
        {
            // Team id 0 reads country row 0 directly, while any other id reads row id minus one,
            // so ids 0 and 1 both name the first row; for example, id 3 reads row 2.
            if (cPlayerData.m_TeamId == 0)
            {
                COpponetSelectionAndLocationPage.SetTeamSprite(cPlayerData.m_TeamId, m_TeamSprite);
                if (m_CountryLabel != null)
                {
                    m_CountryLabel.text = CGameSettings.TeamName[cPlayerData.m_TeamId, 0];
                }
            }
            else
            {
                COpponetSelectionAndLocationPage.SetTeamSprite(cPlayerData.m_TeamId, m_TeamSprite);
                if (m_CountryLabel != null)
                {
                    m_CountryLabel.text = CGameSettings.TeamName[cPlayerData.m_TeamId - 1, 0];
                }
            }

        }


        #region Player Information

        // Types 0, 2 and 3 get the batting layout and type 1 the bowling layout. Any other type
        // toggles neither card, leaves the category logo unchanged and keeps playerTexture null,
        // so no portrait is loaded.
        if (cPlayerData.m_PlayerType == 0 || cPlayerData.m_PlayerType == 2 || cPlayerData.m_PlayerType == 3)
        {
            m_BattingCard.SetActive(true);
            m_BowlingCard.SetActive(false);
            m_PlayerCategoryLogo.sprite2D = mBallBatIcon[0];
            playerTexture = m_PlayerBatsmanTexture;
            // Division binds before the string concatenation, so the sum of the four batting and
            // four fielding stats is divided by 11; stats summing to 88 show 8.
            m_BattingSkillAverageLabel.text = string.Empty + (cPlayerData.p_CurrentBattingPower + cPlayerData.p_CurrentBattingAbility + cPlayerData.p_CurrentBattingAccuracy + cPlayerData.p_CurrentBattingElevation + cPlayerData.p_CurrentFieldingRunningSpeed + cPlayerData.p_CurrentFieldingCatching + cPlayerData.p_CurrentFieldingThrowing + cPlayerData.p_CurrentFieldingDexterity) / 11;

        }
        else if (cPlayerData.m_PlayerType == 1)
        {
            m_BattingCard.SetActive(false);
            m_BowlingCard.SetActive(true);
            m_PlayerCategoryLogo.sprite2D = mBallBatIcon[1];
            playerTexture = m_PlayerBowlerTexture;
            // Same averaging over the three bowling and four fielding stats, still divided by 11;
            // a sum of 77 shows 7.
            m_BowlingSkillAverageLabel.text = string.Empty + (cPlayerData.p_CurrentBowlingPower + cPlayerData.p_CurrentBowlingAbility + cPlayerData.p_CurrentBowlingAccuracy + cPlayerData.p_CurrentFieldingRunningSpeed + cPlayerData.p_CurrentFieldingCatching + cPlayerData.p_CurrentFieldingThrowing + cPlayerData.p_CurrentFieldingDexterity) / 11;
        }


        m_PlayerName.text = cPlayerData.m_PlayerName.ToUpper();
        // This uses the base level, while the card label above uses the current level; both are
        // shown one-based.
        m_PlayerLevelNo.text = (cPlayerData.p_BaseLevel+1).ToString();

        // All batting, bowling and fielding values are written for every player type, including
        // those on the hidden card.
        m_BattingPower.text = cPlayerData.p_CurrentBattingPower.ToString();
        m_BattingAccuracy.text = cPlayerData.p_CurrentBattingAccuracy.ToString();
        m_BattingAbility.text = cPlayerData.p_CurrentBattingAbility.ToString();
        m_BattingElevation.text = cPlayerData.p_CurrentBattingElevation.ToString();


        m_BowlingPower.text = cPlayerData.p_CurrentBowlingPower.ToString();
        m_BowlingAccuracy.text = cPlayerData.p_CurrentBowlingAccuracy.ToString();
        m_BowlingAbility.text = cPlayerData.p_CurrentBowlingAbility.ToString();


        m_FieldingRunning.text = cPlayerData.p_CurrentFieldingRunningSpeed.ToString();
        m_FieldingDexterity.text = cPlayerData.p_CurrentFieldingDexterity.ToString();
        m_FieldingCatching.text = cPlayerData.p_CurrentFieldingCatching.ToString();
        m_FieldingThrowing.text = cPlayerData.p_CurrentFieldingThrowing.ToString();


        #region Player Texture

        //Texture loading...
        if (playerTexture != null)
        {
            // The portrait is looked up by the player id string; if no icon comes back, the
            // texture already on the widget is kept.
            Texture2D loadedTexture = Singleton<AssetBundleManager>.Instance.GetPlayerIcon(textureName);
            if (loadedTexture != null)
            {
                playerTexture.mainTexture = loadedTexture;
            }

        }
        else
        {
            DebugUtils.Log("Default Loaded..");
        }

        #endregion



        #endregion
    }
    #endregion


    #region Information
    public void OnInfoBattingClicked()
    {
        // Flips the flag first, then shows the info labels when it is true and the matching value
        // labels when it is false, so the two sets are never shown together.
        m_isBattingInfoEnable = !m_isBattingInfoEnable;
        NGUITools.SetActive(m_BatPowerInfo.gameObject, m_isBattingInfoEnable);
        NGUITools.SetActive(m_BatAccuracyInfo.gameObject, m_isBattingInfoEnable);
        NGUITools.SetActive(m_BatAbilityInfo.gameObject, m_isBattingInfoEnable);
        NGUITools.SetActive(m_BatElevationInfo.gameObject, m_isBattingInfoEnable);


        NGUITools.SetActive(m_BattingPower.gameObject, !m_isBattingInfoEnable);
        NGUITools.SetActive(m_BattingAccuracy.gameObject, !m_isBattingInfoEnable);
        NGUITools.SetActive(m_BattingAbility.gameObject, !m_isBattingInfoEnable);
        NGUITools.SetActive(m_BattingElevation.gameObject, !m_isBattingInfoEnable);

	}

    public void OnInfoBowlingClicked()
    {
        // Bowling has three info labels paired with the three bowling values; there is no
        // elevation row.
        m_isBowlingInfoEnable = !m_isBowlingInfoEnable;
        NGUITools.SetActive(m_BowlPowerInfo.gameObject, m_isBowlingInfoEnable);
        NGUITools.SetActive(m_BowlAccuracyInfo.gameObject, m_isBowlingInfoEnable);
        NGUITools.SetActive(m_BowlAbilityInfo.gameObject, m_isBowlingInfoEnable);


        NGUITools.SetActive(m_BowlingPower.gameObject, !m_isBowlingInfoEnable);
        NGUITools.SetActive(m_BowlingAccuracy.gameObject, !m_isBowlingInfoEnable);
        NGUITools.SetActive(m_BowlingAbility.gameObject, !m_isBowlingInfoEnable);
    }

    public void OnInfoFieldingClicked()
    {
        // The reflexes info label pairs with the dexterity value label.
        m_isFieldingInfoEnable = !m_isFieldingInfoEnable;
        NGUITools.SetActive(m_FieldRunningInfo.gameObject, m_isFieldingInfoEnable);
        NGUITools.SetActive(m_FieldReflexesInfo.gameObject, m_isFieldingInfoEnable);
        NGUITools.SetActive(m_FieldCatchInfo.gameObject, m_isFieldingInfoEnable);
        NGUITools.SetActive(m_FieldThrowingInfo.gameObject, m_isFieldingInfoEnable);

        NGUITools.SetActive(m_FieldingRunning.gameObject, !m_isFieldingInfoEnable);
        NGUITools.SetActive(m_FieldingDexterity.gameObject, !m_isFieldingInfoEnable);
        NGUITools.SetActive(m_FieldingCatching.gameObject, !m_isFieldingInfoEnable);
        NGUITools.SetActive(m_FieldingThrowing.gameObject, !m_isFieldingInfoEnable);
    }
    #endregion


    #region BattingInformation

    /// <summary>
    /// Info labels shown in place of the batting values while m_isBattingInfoEnable is true.
    /// </summary>
    public UILabel m_BatPowerInfo;
    public UILabel m_BatAccuracyInfo;
    public UILabel m_BatAbilityInfo;
    public UILabel m_BatElevationInfo;

    #endregion

    #region BowlingInformation

    /// <summary>
    /// Bowling counterparts, toggled by OnInfoBowlingClicked.
    /// </summary>
    public UILabel m_BowlPowerInfo;
    public UILabel m_BowlAccuracyInfo;
    public UILabel m_BowlAbilityInfo;


    #endregion

    #region FieldingInformation

    /// <summary>
    /// Fielding counterparts, toggled by OnInfoFieldingClicked.
    /// </summary>
    public UILabel m_FieldRunningInfo;
    public UILabel m_FieldReflexesInfo;
    public UILabel m_FieldCatchInfo;
    public UILabel m_FieldThrowingInfo;
    
    #endregion

}
