/*
 * Renders one row of the bowler list and holds the values the page reads back: m_Index for
 * selection, m_PlayerId for the Next callback and m_bDisabled for the default pick. Awake caches
 * the button and its colours and finds the bonus labels, so FillData, which writes through the
 * cached button, has to run after it. FillData sets the role marker, labels, base and bonus stats,
 * level text and tier badge, and appends the click delegate. SetColorToSelected and
 * ResetColorToNormal swap the cached colours to show or clear the highlight.
 */
using UnityEngine;
using System.Linq;

public class CBowlingSelectionPageItem : CObjectBehaviour
{
    public UILabel m_IndexLabel;
    public UILabel m_NameLabel;
    public UILabel m_TypeOfBowlerLabel;

    public UILabel m_SpeedStatValueLabel;
    public UILabel m_AccuracyStatValueLabel;
    public UILabel m_AbilityStatValueLabel;

    public UILabel m_PlayerLevelNoLabel;

    //BA Stat Labels
    public UILabel m_SpeedStatValue_BonusLabel;
    public UILabel m_AccuracyStatValue_BonusLabel;
    public UILabel m_AbilityStatValue_BonusLabel;

    public UISprite m_BronzeSprite;
    public UISprite m_SliverSprite;
    public UISprite m_GoldSprite;
    public UISprite m_LegendSprite;
	public UISprite m_PlatinumSprite;

    public GameObject m_Bowler;
    public GameObject m_Batsman;

    //Button Colors
    private Color m_pressed;
    private Color m_normal;
    private Color m_hover;

    /// <summary>
    /// Serial assigned by FillData. The page's click delegate reads this field, so it has to match
    /// the row's key in the page dictionary.
    /// </summary>
    [HideInInspector]
    public int m_Index;
    [HideInInspector]
    public int m_PlayerId;
    [HideInInspector]
    public bool m_bDisabled;
    UIButton m_button;

    void Awake()
    {
        m_button = GetComponent<UIButton>();
        // Caches the prefab's colours once, so the selected look can be undone after the default
        // and hover colours were overwritten.
        m_pressed = m_button.pressed;
        m_normal = m_button.defaultColor;
        m_hover = m_button.hover;

        // Bonus labels are found by child name, replacing whatever the inspector assigned.
        GetReferences();
    }

    internal void FillData(CIGModelPlayer a_player, int serialNumber, bool disabled, EventDelegate aEventDelegate)
    {
        // Exactly one role marker ends up active: the bowler marker for bowlers and the batsman
        // marker for every other player type.
        if(a_player.m_PlayerType == CIGModelPlayer.EPlayerType.bowler)
        {
            NGUITools.SetActive(m_Bowler,true);
        }
        else
        {
            NGUITools.SetActive(m_Bowler, false);
        }
        if (a_player.m_PlayerType != CIGModelPlayer.EPlayerType.bowler)
        {
            NGUITools.SetActive(m_Batsman, true);      
        }
        else
        {
            NGUITools.SetActive(m_Batsman, false);   
        }

        m_bDisabled = disabled;
        // Rows are reused between fills, so the button is enabled first and switched off again
        // only for a disabled row.
        m_button.isEnabled = true;
        if (m_bDisabled)
        {
            m_button.isEnabled = false;
        }

        m_Index = serialNumber;

        // The displayed number is one-based, so serial 0 shows '1'.
        m_IndexLabel.text = (serialNumber + 1).ToString();
        m_NameLabel.text = a_player.m_strPlayerName;
        // Any underscore in the bowler-type enum name is shown as a hyphen.
        string _Bowler_type = a_player.PlayerBowlerType.ToString().Replace('_', '-');
        m_TypeOfBowlerLabel.text = _Bowler_type;

        float playerSpeed;
        float playerAccuracy;
        float playerAbility;

        // When the bowling coach buff is bought, the buff is subtracted from each model stat so
        // the base value and the '+n' bonus are shown apart. For example, speed 75 with a buff of
        // 5 shows 70 next to '+5'.
        if (CCoachBuff.IsBuffBoughtBowling())
        {
            playerSpeed = a_player.PlayerBowling.Speed - CCoachBuff._BuffStatsBowling;
            playerAccuracy = a_player.PlayerBowling.Accuracy - CCoachBuff._BuffStatsBowling;
            playerAbility = a_player.PlayerBowling.Ability - CCoachBuff._BuffStatsBowling;
        }
        else
        {
            playerSpeed = a_player.PlayerBowling.Speed;
            playerAccuracy = a_player.PlayerBowling.Accuracy;
            playerAbility = a_player.PlayerBowling.Ability;
        }

        m_SpeedStatValueLabel.text = playerSpeed.ToString();
        m_AccuracyStatValueLabel.text = playerAccuracy.ToString();
        m_AbilityStatValueLabel.text = playerAbility.ToString();

        // The bonus text is written even when no buff is bought, because the page's
        // UpdateCoachStatus decides whether these labels are visible.
        m_SpeedStatValue_BonusLabel.text = "+" + CCoachBuff._BuffStatsBowling;
        m_AccuracyStatValue_BonusLabel.text = "+" + CCoachBuff._BuffStatsBowling;
        m_AbilityStatValue_BonusLabel.text = "+" + CCoachBuff._BuffStatsBowling;

        // World Tour takes the level and tier from the player's bowling progression; every other
        // mode uses the WC level and tier fields.
        if(CGameFSM.Instance.CurrentGameMode == CGameFSM.EGameMode.WorldTour)
        {
            m_PlayerLevelNoLabel.text = (a_player.CurrentBowlingLevel + 1).ToString();
            SetDeactive();
            SetActive(a_player.BowlingTier);
        }
        else
        {
            // A negative level type shows as level 1; any other value is shown one-based, so 2
            // displays '3'.
            if((int)a_player.m_eWCBowlingLevelType < 0)
            {
                m_PlayerLevelNoLabel.text = "1";
            }
            else
            {
                m_PlayerLevelNoLabel.text = ((int)a_player.m_eWCBowlingLevelType + 1).ToString();
            }
            SetDeactive();
            SetActive (a_player.m_eWCBowlingTier);
        }


        //Tier Update Ends here

        m_button.onClick.Add(aEventDelegate);
        m_PlayerId = a_player.m_iID;
    }

    internal void SetColorToSelected()
    {
        // Sets both the default and the hover colour to the pressed colour, so the row stays
        // highlighted whether or not the pointer is over it.
        m_button.SetDefaultColorImmediately = m_pressed;
        m_button.hover = m_pressed;
    }

    internal void ResetColorToNormal()
    {
        // Restores the colours cached in Awake.
        m_button.SetDefaultColorImmediately = m_normal;
        m_button.hover = m_hover;
    }

    //API to set the Tier-Change
    private void SetDeactive()
    {
        // All five tier badges are hidden before one is shown, so a reused row does not keep the
        // previous player's badge.
        NGUITools.SetActiveSelf(m_BronzeSprite.gameObject, false);
        NGUITools.SetActiveSelf(m_SliverSprite.gameObject, false);
        NGUITools.SetActiveSelf(m_GoldSprite.gameObject, false);
        NGUITools.SetActiveSelf(m_LegendSprite.gameObject, false);
		NGUITools.SetActive (m_PlatinumSprite.gameObject, false);
    }
    //API to set the Tier-Change
    private void SetActive(CIGModelPlayer.EPlayerTier a_tier)
    {
        // Shows only the badge for the given tier; a tier with no matching case leaves every badge
        // hidden.
        switch (a_tier)
        {
            case CIGModelPlayer.EPlayerTier.Bronze:
                NGUITools.SetActiveSelf(m_BronzeSprite.gameObject, true);
                break;
            case CIGModelPlayer.EPlayerTier.Silver:
                NGUITools.SetActiveSelf(m_SliverSprite.gameObject, true);
                break;
            case CIGModelPlayer.EPlayerTier.Gold:
                NGUITools.SetActiveSelf(m_GoldSprite.gameObject, true);
                break;
            case CIGModelPlayer.EPlayerTier.Legend:
                NGUITools.SetActiveSelf(m_LegendSprite.gameObject, true);
                break;
		case CIGModelPlayer.EPlayerTier.Platinum:
			NGUITools.SetActive(m_PlatinumSprite.gameObject, true);
                break;
        }
    }

    private void GetReferences()
    {
        // Each lookup includes inactive children, and a name that is not found leaves the field
        // null.
        m_SpeedStatValue_BonusLabel = this.GetComponentInChildren<UILabel>("SpeedStat_Bonus");
        m_AccuracyStatValue_BonusLabel = this.GetComponentInChildren<UILabel>("AccuracyStat_Bonus");
        m_AbilityStatValue_BonusLabel = this.GetComponentInChildren<UILabel>("AbilityStat_Bonus");
    }

    private T GetComponentInChildren<T>(string a_strGOName) where T : Component
    {
        T component = gameObject.GetComponentsInChildren<T>(true).FirstOrDefault(item => item.gameObject.name == a_strGOName);
        DebugUtils.Assert(component != null || component != null,
            string.Format("Could not find the component {0} with name {1} in the hierarchy", typeof(T), a_strGOName));
        return component;
    }
}
