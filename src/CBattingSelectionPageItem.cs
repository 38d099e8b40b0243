/*
 * One row of the batting order grid. Awake caches the button colours so highlighting can be undone
 * later. The FillData overload with a data object and click delegate does the first fill and wires
 * the click only once. The overload without a delegate is used when rows swap and leaves the
 * serial label and handler alone, while the third takes raw values. The colour methods change the
 * button's default and hover colours and switch off the collider for rows that cannot be picked.
 */
using System.Linq;
using UnityEngine;

	public class CBattingSelectionPageItem : MonoBehaviour
	{
		#region AS VARIABLE ASSIGNMENTS
		public UILabel m_IndexLabel;
		public UILabel m_NameLabel;
		public GameObject m_CaptainHolderSprite;
		public GameObject m_BattingSprite;
		public GameObject m_BowlingSprite;
		public UILabel m_BattingType;
		public UILabel m_PowerLabel;
		public UILabel m_InlineLabel;
		public UILabel m_TimingLabel;
		public UILabel m_PlayerLevelNoLabel;
		
		public UILabel m_Power_BonusLabel;
		public UILabel m_Elevation_BonusLabel;
		public UILabel m_Timing_BonusLabel;
		public UILabel m_Inline_BonusLabel;
		
		/// <summary>
		/// Holds the row position. The page's click delegate reads this field as the
		/// SelectionPressed argument, so it must follow the row's current data.
		/// </summary>
		[HideInInspector]
		public int m_Index;

		#endregion AS VARIABLE ASSIGNMENTS
		
		#region PRIVATE VARIABLES
		
		private UIButton m_button;
		private Color m_pressed;
		private Color m_normal;
		private Color m_hover;
		private Color m_Disabled;
		private Color m_BatsmanOut;
		
		private CBattingSelectionPageItemData m_PageItemData;

		#endregion PRIVATE VARIABLES
		
		private void Awake()
		{
			// Caches colours before any fill changes them, so SetColorToSelected and
			// ResetColorToNormal depend on Awake having run.
			m_button = GetComponent<UIButton>();
			
			m_pressed = m_button.pressed;
			
			m_normal = m_button.defaultColor;
			
			m_hover = m_button.hover;
			
			m_Disabled = m_button.disabledColor;
		}
		
		internal void FillData (CBattingSelectionPageItemData a_PageItemData,EventDelegate aEventDelegate)
		{
			// Keeps the data object so GetPageItemData and GetPlayerID can hand it back during a
			// swap.
			m_PageItemData = a_PageItemData;
			
			m_Index = a_PageItemData.m_Index;
			
			m_IndexLabel.text = a_PageItemData.m_SrNo;
			
			m_NameLabel.text = a_PageItemData.m_PlayerName;
			
			if(a_PageItemData.m_ISCaptain)
			{
				NGUITools.SetActive(m_CaptainHolderSprite, true);
			}
			else
			{
				NGUITools.SetActive(m_CaptainHolderSprite, false);
			}
			
			if(a_PageItemData.m_ISBatsman)
			{
				NGUITools.SetActive(m_BattingSprite, true);
			}
			else
			{
				NGUITools.SetActive(m_BattingSprite, false);
			}
			
			if(a_PageItemData.m_ISBowler)
			{
				NGUITools.SetActive(m_BowlingSprite, true);
			}
			else
			{
				NGUITools.SetActive(m_BowlingSprite, false);
			}
			
			m_BattingType.text = a_PageItemData.m_BattingType;
			
			m_PowerLabel.text = a_PageItemData.m_Power.ToString();
			
			m_InlineLabel.text = a_PageItemData.m_Inline.ToString();
			
			m_TimingLabel.text = a_PageItemData.m_Timing.ToString();
			
			m_Power_BonusLabel.text = "+" + a_PageItemData.m_Power_Bonus.ToString();
			
			m_Elevation_BonusLabel.text = "+" + a_PageItemData.m_Elevation_Bonus.ToString();
			
			m_Timing_BonusLabel.text = "+" + a_PageItemData.m_Timing_Bonus.ToString();
			
			m_Inline_BonusLabel.text = "+" + a_PageItemData.m_Inline_Bonus.ToString();
			
			// The level label is one-based: a stored level of 0 shows "1", 4 shows "5", and
			// negative values also show "1".
			if(a_PageItemData.m_PlayerBattingLevel < 0)
			{
				m_PlayerLevelNoLabel.text = "1";
			}
			else
			{
				m_PlayerLevelNoLabel.text = (a_PageItemData.m_PlayerBattingLevel+1).ToString();
			}
			
			SetDeactive ();
			
			SetActive (a_PageItemData.BattingTier);
			
			// Disabled rows turn red if out and take the button's disabled colour otherwise; both
			// paths switch the collider off. Enabled rows only re-enable the button component.
			if(a_PageItemData.m_ISDisabled)
			{
				if(a_PageItemData.m_ISOut)
				{
					SetColorToBatsmanOut();
				}
				else
				{
				   SetColorToDisabled();
				}
			}
			else
			{
				GetComponent<UIButton>().enabled = true;
			}
					
			// A refill keeps the first handler, so one click never triggers SelectionPressed
			// twice.
			if(m_button.onClick.Count == 0)
			{
				m_button.onClick.Add(aEventDelegate);
			}
		}

		/// <summary>
		/// Same as the overload above but without the serial label and click handler, so a swapped
		/// row keeps its position number and click wiring.
		/// </summary>
		internal void FillData (CBattingSelectionPageItemData a_PageItemData)
		{
			m_PageItemData = a_PageItemData;
			
			m_Index = a_PageItemData.m_Index;
			
			m_NameLabel.text = a_PageItemData.m_PlayerName;
			
			if(a_PageItemData.m_ISCaptain)
			{
				NGUITools.SetActive(m_CaptainHolderSprite, true);
			}
			else
			{
				NGUITools.SetActive(m_CaptainHolderSprite, false);
			}
			
			if(a_PageItemData.m_ISBatsman)
			{
				
				NGUITools.SetActive(m_BattingSprite, true);
			}
			else
			{
				NGUITools.SetActive(m_BattingSprite, false);
			}
			
			if(a_PageItemData.m_ISBowler)
			{
				
				NGUITools.SetActive(m_BowlingSprite, true);
			}
			else
			{
				NGUITools.SetActive(m_BowlingSprite, false);
			}
			
			m_BattingType.text = a_PageItemData.m_BattingType;
			
			m_PowerLabel.text = a_PageItemData.m_Power.ToString();
			
			m_InlineLabel.text = a_PageItemData.m_Inline.ToString();
			
			m_TimingLabel.text = a_PageItemData.m_Timing.ToString();
			
			m_Power_BonusLabel.text = "+" + a_PageItemData.m_Power_Bonus.ToString();
			
			m_Elevation_BonusLabel.text = "+" + a_PageItemData.m_Elevation_Bonus.ToString();
			
			m_Timing_BonusLabel.text = "+" + a_PageItemData.m_Timing_Bonus.ToString();
			
			m_Inline_BonusLabel.text = "+" + a_PageItemData.m_Inline_Bonus.ToString();
			
			if(a_PageItemData.m_PlayerBattingLevel < 0)
			{
				m_PlayerLevelNoLabel.text = "1";
			}
			else
			{
				m_PlayerLevelNoLabel.text = (a_PageItemData.m_PlayerBattingLevel+1).ToString();
			}
			
			SetDeactive ();
			
			SetActive (a_PageItemData.BattingTier);
			
			if(a_PageItemData.m_ISDisabled)
			{
				if(a_PageItemData.m_ISOut)
				{
					SetColorToBatsmanOut();
				}
				else
				{
				   SetColorToDisabled();
				}
			}
			else
			{
				GetComponent<UIButton>().enabled = true;
			}
		}
		
		private void SetDeactive ()
		{
		}
		
		private void SetActive (CIGModelPlayer.EPlayerTier a_tier)
		{
			switch (a_tier) {
			case CIGModelPlayer.EPlayerTier.Bronze:
				break;
			case CIGModelPlayer.EPlayerTier.Silver:
				break;
			case CIGModelPlayer.EPlayerTier.Gold:
				break;
			case CIGModelPlayer.EPlayerTier.Legend:
				break;
			case CIGModelPlayer.EPlayerTier.Platinum:
				break;
			}
		}
			

		internal CBattingSelectionPageItemData GetPageItemData()
		{
			return m_PageItemData;
		}
		
		/// <summary>
		/// This overload only adds the handler when the list is empty, so calling it again on the
		/// same row never adds a duplicate.
		/// </summary>
		internal void FillData (int serialNumber, string name, bool isCaptain, bool isBatsman,bool isBowler, bool isLeftHander, bool isDisabled, EventDelegate aEventDelegate, float aPower, float aPower_Bonus, float aElevation, float aElevation_Bonus, float aTiming, float aTiming_Bonus, float aInline, float aInline_Bonus, int aPlayerBattingLevel, CIGModelPlayer.EPlayerTier aPlayerTier)
		{
			// Takes raw values instead of a data object and does not set m_PageItemData, so
			// GetPageItemData and GetPlayerID return what an earlier fill stored. isDisabled only
			// toggles the button, with no colour or collider change.
			m_Index = serialNumber;
			
			
			m_IndexLabel.text = serialNumber.ToString ();
			
			m_NameLabel.text = name;
			
			if(isCaptain == true)
			{
				NGUITools.SetActive(m_CaptainHolderSprite, true);
			}
			else
			{
				NGUITools.SetActive(m_CaptainHolderSprite, false);
			}
			
			if(isBatsman == true)
			{
				NGUITools.SetActive(m_BattingSprite, true);
			}
			else
			{
				NGUITools.SetActive(m_BattingSprite, false);
			}
			
			if(isBowler == true)
			{
				NGUITools.SetActive(m_BowlingSprite, true);
			}
			else
			{
				NGUITools.SetActive(m_BowlingSprite, false);
			}
			
			// Only two labels are possible here, so any non-left hander is shown as RH.
			if(isLeftHander)
			{
				
				m_BattingType.text = "LH";
				
			}
			else
			{
				m_BattingType.text = "RH";
			}
			
			
			m_PowerLabel.text = aPower.ToString ();
			
			m_InlineLabel.text = aInline.ToString ();
			
			m_TimingLabel.text = aTiming.ToString ();
			
			m_Power_BonusLabel.text = "+" + aPower_Bonus.ToString ();
			
			m_Elevation_BonusLabel.text = "+" + aElevation_Bonus.ToString ();
			
			m_Timing_BonusLabel.text = "+" + aTiming_Bonus.ToString ();
			
			m_Inline_BonusLabel.text = "+" + aInline_Bonus.ToString ();
			
			if(aPlayerBattingLevel < 0)
			{
				m_PlayerLevelNoLabel.text = "1";
			}
			else
			{
				m_PlayerLevelNoLabel.text = (aPlayerBattingLevel+1).ToString();
			}
			
			SetDeactive();
			
			SetActive(aPlayerTier);
			
			if(isDisabled == true)
			{
				GetComponent<UIButton>().enabled = false;
			}
			else
			{
				GetComponent<UIButton>().enabled = true;
			}
		
			if(m_button.onClick.Count == 0)
			{
				m_button.onClick.Add(aEventDelegate);
			}
		}
		
		internal void SetColorToSelected()
		{
			// Default and hover both take the pressed colour so the highlight stays while the
			// pointer is over the row. ResetColorToNormal restores the colours cached in Awake.
			m_button.SetDefaultColorImmediately = m_pressed;
			
			m_button.hover = m_pressed;

		}
		
		internal void SetColorToDisabled()
		{
			BoxCollider _temp = GetComponent<BoxCollider>();
			
			// Switching the collider off stops clicks, and the check covers rows without a
			// BoxCollider.
			if(_temp)
			{
				_temp.enabled = false;
			}
			
			m_button.SetDefaultColorImmediately = m_Disabled;

		}

		internal void SetColorToBatsmanOut ()
		{
			m_BatsmanOut = new Color(0.74f,0.21f,0.21f);
			
			BoxCollider _temp = GetComponent<BoxCollider>();
			
			if(_temp)
			{
				_temp.enabled = false;
			}
			
			// Setting disabledColor as well keeps the red tint if the button component is later
			// disabled.
			m_button.disabledColor = m_BatsmanOut;
		
			m_button.SetDefaultColorImmediately = m_BatsmanOut;
		}
		
		internal void ResetColorToNormal()
		{
			m_button.SetDefaultColorImmediately = m_normal;
			
			m_button.hover = m_hover;
		}
		
		internal int GetPlayerID()
		{
			// Returns the row position held by the data object, which the page uses as a TeamData
			// index when swapping.
			return int.Parse(m_PageItemData.m_Index.ToString());
		}


		private void GetReferences()
		{
			m_Power_BonusLabel = GetComponentInChildren<UILabel>("PowerStat_Bonus");
			
			m_Elevation_BonusLabel = GetComponentInChildren<UILabel>("ElevationStat_Bonus");
			
			m_Timing_BonusLabel = GetComponentInChildren<UILabel>("AccuracyStat_Bonus");
			
			m_Inline_BonusLabel = GetComponentInChildren<UILabel>("AbilityStat_Bonus");
		}
		
		private T GetComponentInChildren <T>(string a_strGOName) where T : UnityEngine.Component 
		{
			// Finds the first component of type T among all children, inactive ones included,
			// whose GameObject has the given name, and returns null if none matches.
			T comp = gameObject.GetComponentsInChildren<T>(true).FirstOrDefault(item => item.gameObject.name == a_strGOName);
			DebugUtils.Assert(comp != null || comp != null, string.Format("Could not find the component {0} with name {1} in the hierarchy", typeof(T), a_strGOName));
			return comp;
		}
	}
