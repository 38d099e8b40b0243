/*
 * Lets the user reorder the batting line-up. Instantiations rebuilds the grid with eleven row
 * prefabs. CreateBattingSelectionPlayersGrid stores the Next callback and fills each row from the
 * user's TeamData. Two clicks on rows swap both the rows' contents and the matching TeamData
 * entries, so the list order mirrors what is shown. OnNextButtonPressed picks the striker and
 * non-striker indexes for the callback, and UpdateCoachStatus toggles the coach indicators and
 * raises team strength when the coach is hired.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

	public class CBattingSelectionPage : CUIPage 
	{
		public GameObject m_BatttingSelectionPlayerStrip;

		public UIGrid m_BattingPlayersGrid;

		public UILabel CoachHiredLabel;
		
		public UISprite CoachHiredSprite;
		

		private List<GameObject> m_BattingSelectionPlayersList;

		#region private variables

		/// <summary>
		/// This is two-click selection state: m_PressCount counts clicks in the current pair, and
		/// the two indexes record which rows were clicked.
		/// </summary>
		private int m_FirstSelectedIndex,m_PressCount, m_SecondSelectedIndex;
		
		#endregion private variables

		/// <summary>
		/// These are the indexes passed to the Next callback. Swaps write them, and
		/// SelectAndSetBattingOrder overwrites them except when no player is still to bat
		/// mid-innings.
		/// </summary>
		private int m_firstIndex, m_secondIndex;

		private bool m_IsCoachHired;
		
		/// <summary>
		/// Blocks repeated Next presses and is reset only in OnStart.
		/// </summary>
		private bool m_IsNextButtonClicked;

		private NextCallBackReceiver _callBackReceiver;
				
		public bool IsBatsmanCoachHired
		{
			get
			{
				return m_IsCoachHired;
			}
			set
			{
				m_IsCoachHired = value;
			}
		}
		
		public CBattingSelectionPage() 
		{
			
			
		}

		public override void Initialize()
		{
			base.Initialize();
			m_PageId = CUIPage.EUIPageId.BATTING_ORDER_SELECTION_PAGE;
		}

		protected override void OnStart()
		{
			base.OnStart();
			GetReferences();
			m_PressCount = 0;
			m_IsNextButtonClicked = false;
			IsBatsmanCoachHired = false;
		}

		public override void Instantiations()
		{
			base.Instantiations();
			
			// Destroys any strips already under the grid, then creates exactly eleven new ones,
			// which later code indexes by position.
			m_BattingSelectionPlayersList = new List<GameObject>();
			BetterList<Transform> m_PlayerListOne = new BetterList<Transform>();
			m_PlayerListOne = m_BattingPlayersGrid.GetChildList();
			
			if(m_PlayerListOne.size > 0)
			{
				foreach (Transform _playerTemp in m_PlayerListOne)
				{
					NGUITools.Destroy(_playerTemp.gameObject);
				}
			}
			
			m_BattingSelectionPlayersList.Clear();
			
			for (int i = 0; i < 11; i++)
			{
				m_BattingSelectionPlayersList.Add(NGUITools.AddChild( m_BattingPlayersGrid.gameObject, m_BatttingSelectionPlayerStrip));
				
			}
			
			if(IsBatsmanCoachHired)
			{
				UpdateCoachStatus();
			}
			
		}
		
		
		public void CreateBattingSelectionPlayersGrid(NextCallBackReceiver aCallBackReceiver)
		{
			// _callBackReceiver is only assigned here, so this must run before
			// OnNextButtonPressed.
			_callBackReceiver = aCallBackReceiver;

			if(m_BattingSelectionPlayersList == null)
				m_BattingSelectionPlayersList = new List<GameObject>();
			
			m_BattingPlayersGrid.Reposition();

			createAndFillBattingDataNew();
		}
		
		private void createAndFillBattingDataNew()
		{
			CTeamStrengthManager.teamStrengthManager.setTeamStrengthParamaters(CTeamStrengthManager.teamStrengthManager.getMyteamStrength(),0);
			
			bool _isCaptain = false;
			
			bool _isBowler = false;
			
			bool _isBatsman = true;
			
			// Assumes eleven strips and at least eleven TeamData entries, with row i showing
			// TeamData[i].
			for(int i=0; i<11; i++)
			{
				GameObject _tempPlayerStrip = m_BattingSelectionPlayersList[i];
				CBattingSelectionPageItem _tempPlayerStripScript = _tempPlayerStrip.GetComponent<CBattingSelectionPageItem>();
				
				CIGModelPlayer _tempModelPlayer = GameFSM.MatchScoreManager.m_UserMatchData.m_TeamData[i].ModelPlayer;
				
				string _playerNameStr = _tempModelPlayer.m_strPlayerName;
				
				// Bowlers get only the bowling icon, and every other player type is shown as a
				// batsman.
				if(_tempModelPlayer.m_PlayerType == CIGModelPlayer.EPlayerType.bowler)
				{
					_isBowler = true;
					_isBatsman = false;
				}
				else
				{
					_isBowler = false;
					_isBatsman = true;
				}
				
				float _pwr,_elev,_timing,_inline;

				// When the batting coach buff is bought, the stored stats already include it. The
				// buff is subtracted so the label shows the base value and the bonus appears on
				// its own label, e.g. Power 70 with a buff of 5 shows 65 and "+5".
				if(CCoachBuff.IsBuffBoughtBatting())
				{
					_pwr = _tempModelPlayer.PlayerBatting.Power - CCoachBuff._BuffStatsBatting;
					
					_elev = _tempModelPlayer.PlayerBatting.Elevation - CCoachBuff._BuffStatsBatting;
					
					_inline = _tempModelPlayer.PlayerBatting.Ability - CCoachBuff._BuffStatsBatting;
					
					_timing = _tempModelPlayer.PlayerBatting.Accuracy - CCoachBuff._BuffStatsBatting;

				}
				else
				{
					_pwr = _tempModelPlayer.PlayerBatting.Power;
					
					_elev = _tempModelPlayer.PlayerBatting.Elevation;
					
					_inline = _tempModelPlayer.PlayerBatting.Ability;
					
					_timing = _tempModelPlayer.PlayerBatting.Accuracy;
					
				}

                float _pwr_bonus, _elev_bonus, _timing_bonus, _inline_bonus;

					// Bonus values are set whether or not the buff was bought; UpdateCoachStatus
					// decides whether their labels are visible.
					_pwr_bonus = CCoachBuff._BuffStatsBatting;
					
					_elev_bonus = CCoachBuff._BuffStatsBatting;
					
					_inline_bonus =CCoachBuff._BuffStatsBatting;
					
					_timing_bonus = CCoachBuff._BuffStatsBatting;
				
				
				bool _isOut = GameFSM.MatchScoreManager.m_UserMatchData.m_TeamData[i].m_bStillToBat;
				
				// Inverted, so every player no longer marked still to bat is flagged as out.
				_isOut = !_isOut;
				
				string _batType = string.Empty;
				switch(_tempModelPlayer.PlayerModelDetail.BattingHand)
				{
					case CPlayerModel.EPlayerHandness.Left:
						_batType = "LH";
						break;
					case CPlayerModel.EPlayerHandness.Right:
						_batType = "RH";
						break;
				}

                bool _name_out_disabled = false;
                // A non-empty wicket string sets this flag, which is passed to the row data next
                // to _isOut.
                if (GameFSM.MatchScoreManager.m_UserMatchData.m_TeamData[i].m_WicketString.Length > 0)
                {
                    _name_out_disabled = true;
                }

                CBattingSelectionPageItemData _tempPageItemData = new CBattingSelectionPageItemData(i, (i + 1).ToString(), _playerNameStr, _isCaptain, _isBatsman, _isBowler, _batType, _isOut, _name_out_disabled, _pwr, _elev, _inline, _timing, _pwr_bonus, _elev_bonus, _inline_bonus, _timing_bonus);
				
				// World Tour and Multiplayer read the tier and level properties. Other modes use
				// the WC fields and cast the level enums to int.
				if(CGameFSM.Instance.CurrentGameMode == CGameFSM.EGameMode.WorldTour || CGameFSM.Instance.CurrentGameMode == CGameFSM.EGameMode.Multiplayer)
				{
					_tempPageItemData.BattingTier = _tempModelPlayer.BattingTier;
					
					_tempPageItemData.BowlingingTier = _tempModelPlayer.BowlingTier;
					
					_tempPageItemData.m_PlayerBattingLevel = _tempModelPlayer.CurrentBattingLevel;
					
				    _tempPageItemData.m_PlayerBowingLevel = _tempModelPlayer.CurrentBowlingLevel;
				}
				else
				{
					_tempPageItemData.BattingTier = _tempModelPlayer.m_eWCBattingTier;
					
					_tempPageItemData.BowlingingTier = _tempModelPlayer.m_eWCBowlingTier;
					
					_tempPageItemData.m_PlayerBattingLevel = (int)_tempModelPlayer.m_eWCBattingLevelType;
					
				    _tempPageItemData.m_PlayerBowingLevel = (int)_tempModelPlayer.m_eWCBowlingLevelType;
				}

				// The handler is bound to SelectionPressed by method name, and its argument comes
				// from the strip's m_Index field. After a swap, a click therefore reports the
				// row's current position.
				EventDelegate _aSelectionPressed = new EventDelegate(this, "SelectionPressed");

                _aSelectionPressed.parameters[0] = new EventDelegate.Parameter(_tempPlayerStripScript, "m_Index");
				
				_tempPlayerStripScript.FillData(_tempPageItemData, _aSelectionPressed);
				
				// Until the tutorial is complete, bowler rows have their button and collider
				// switched off so they cannot be picked.
				if( CGameFSM.Instance.FTUEManager.GetStatus() != CFTUEManager.eFTUEStatus.Complete && _tempPageItemData.m_ISBowler)
				{
					m_BattingSelectionPlayersList[i].GetComponent<UIButton>().enabled = false;
					
					m_BattingSelectionPlayersList[i].GetComponent<BoxCollider>().enabled = false;
				}
			}
		}
		
		
		public void OnNextButtonPressed()
		{		
			// Only the first press acts, and later presses return until OnStart resets the flag.
			if (m_IsNextButtonClicked )
				return;
			
			m_IsNextButtonClicked = true;

            SelectAndSetBattingOrder();		
			
			GameFSM.OnBattingSelectionNext();
			
		}
		#region protected AND private Functions
		private void SelectAndSetBattingOrder()
		{			
			// At innings start the first two rows open, which after any swaps are TeamData[0] and
			// [1]. Otherwise the striker is the first player still to bat and the non-striker
			// index is 0. If nobody is still to bat, the values from the last swap are sent.
			if (CGameSettings.m_BattingOrderSelection == CGameSettings.EOrderSelectionLocation.INNING_START)
			{
				m_firstIndex = 0;
				
				m_secondIndex = 1;
			}
			else
			{
				int _totalPlayers = GameFSM.MatchScoreManager.m_UserMatchData.m_TeamData.Count;

				for (int i = 0; i < _totalPlayers; i++)
				if (GameFSM.MatchScoreManager.m_UserMatchData.m_TeamData[i].m_bStillToBat)
				{
					m_firstIndex = i;
					
					m_secondIndex = 0;
					
					break;
				}
			}

            _callBackReceiver(m_firstIndex, m_secondIndex);

		}
		
		public void OnBackButtonPressed()
		{
			GameFSM.OnBattingSelectionBack();
		}
		
		public void SelectionPressed(int aIndex)
		{	
			GameFSM.p_SoundManagerInstance.PlaySound(SoundType.old_button_over_effect);
			
			m_PressCount ++;

			// The first click highlights a row. The second completes the pair, clears the
			// highlight and swaps. For example, clicking row 2 then row 5 exchanges their strips
			// and TeamData[2] with TeamData[5], and clicking the same row twice changes nothing.
			if(m_PressCount == 1)
			{
				m_FirstSelectedIndex = aIndex;

				m_BattingSelectionPlayersList[aIndex].GetComponent<CBattingSelectionPageItem>().SetColorToSelected();
			}

			if(m_PressCount == 2)
			{
				m_SecondSelectedIndex = aIndex;
			}

			if(m_PressCount % 2 == 0)
			{
				m_PressCount = 0;

				m_BattingSelectionPlayersList[m_FirstSelectedIndex].GetComponent<CBattingSelectionPageItem>().ResetColorToNormal();

				SwapTwoBatsmans();

			
			}

		}

		/*Swapping from here*/
		private void SwapTwoBatsmans()
		{
			CGameFSM.Instance.p_SoundManagerInstance.PlaySound(SoundType.sfx_cricket_inGame_order_swap_01);
			
			// Each data object takes the other row's index, and each strip is refilled with the
			// other's data. This uses the overload that keeps the serial label and click handler,
			// so row numbers stay fixed by position.
			CBattingSelectionPageItem _tempPageItemScript_f = m_BattingSelectionPlayersList[m_FirstSelectedIndex].GetComponent<CBattingSelectionPageItem>();
			
			CBattingSelectionPageItemData _tempPageItemData_f = _tempPageItemScript_f.GetPageItemData();
			
			_tempPageItemData_f.m_Index = m_SecondSelectedIndex;
			
			CBattingSelectionPageItem _tempPageItemScript_s = m_BattingSelectionPlayersList[m_SecondSelectedIndex].GetComponent<CBattingSelectionPageItem>();
			
			CBattingSelectionPageItemData _tempPageItemData_s = _tempPageItemScript_s.GetPageItemData();
			
			_tempPageItemData_s.m_Index = m_FirstSelectedIndex;

			_tempPageItemScript_f.FillData(_tempPageItemData_s);
			
			_tempPageItemScript_s.FillData(_tempPageItemData_f);
			
			// The second strip now holds the first row's data, whose m_Index was set to the second
			// position. So m_firstIndex becomes m_SecondSelectedIndex and m_secondIndex becomes
			// m_FirstSelectedIndex, and the swap below is symmetric either way.
			m_firstIndex = _tempPageItemScript_s.GetPlayerID();
			
			m_secondIndex = _tempPageItemScript_f.GetPlayerID();
			
			
			CTeamDataVO _swapTeamDataVO = GameFSM.MatchScoreManager.m_UserMatchData.m_TeamData[m_firstIndex];

			GameFSM.MatchScoreManager.m_UserMatchData.m_TeamData[m_firstIndex] = GameFSM.MatchScoreManager.m_UserMatchData.m_TeamData[m_secondIndex];
			
			GameFSM.MatchScoreManager.m_UserMatchData.m_TeamData[m_secondIndex] = _swapTeamDataVO;
		}
		
		
		public void UpdateCoachStatus ()
		{
			// The null checks let this run even if the coach label or sprite was not found.
			if (CoachHiredLabel != null && CoachHiredSprite !=null)
			{
				NGUITools.SetActiveSelf(CoachHiredLabel.gameObject, m_IsCoachHired);
				NGUITools.SetActiveSelf(CoachHiredSprite.gameObject, m_IsCoachHired);
			}

            for (int i = 0; i < m_BattingSelectionPlayersList.Count; i++)
            {
                if (m_BattingSelectionPlayersList[i].GetComponent<CBattingSelectionPageItem>().m_Power_BonusLabel.gameObject != null && m_BattingSelectionPlayersList[i].GetComponent<CBattingSelectionPageItem>().m_Elevation_BonusLabel.gameObject != null && m_BattingSelectionPlayersList[i].GetComponent<CBattingSelectionPageItem>().m_Timing_BonusLabel.gameObject != null && m_BattingSelectionPlayersList[i].GetComponent<CBattingSelectionPageItem>().m_Inline_BonusLabel.gameObject != null)
                {
                    NGUITools.SetActiveSelf(m_BattingSelectionPlayersList[i].GetComponent<CBattingSelectionPageItem>().m_Power_BonusLabel.gameObject, m_IsCoachHired);
                    NGUITools.SetActiveSelf(m_BattingSelectionPlayersList[i].GetComponent<CBattingSelectionPageItem>().m_Elevation_BonusLabel.gameObject, m_IsCoachHired);
                    NGUITools.SetActiveSelf(m_BattingSelectionPlayersList[i].GetComponent<CBattingSelectionPageItem>().m_Timing_BonusLabel.gameObject, m_IsCoachHired);
                    NGUITools.SetActiveSelf(m_BattingSelectionPlayersList[i].GetComponent<CBattingSelectionPageItem>().m_Inline_BonusLabel.gameObject, m_IsCoachHired);
                }
			}
			
			if(IsBatsmanCoachHired)
			{
				int _nTeamStrength = CTeamStrengthManager.teamStrengthManager.getMyteamStrength();
			
				// Adds the buff once per stat for eleven players across four stats, e.g. strength
				// 500 with a buff of 5 becomes 500 + 5 × 44 = 720.
				int _nExcessTeamStrength = _nTeamStrength + (CCoachBuff._BuffStatsBatting * 11 * 4);
			
				CGameSettings.totalTeamStrength = _nExcessTeamStrength;
			
				CTeamStrengthManager.teamStrengthManager.setTeamStrengthParamaters(CGameSettings.totalTeamStrength,0);
			}
		}
		
		#endregion protected AND private Functions
	
	
	
		#region protected AND private Functions

		private void GetReferences()
		{
			CoachHiredSprite = GetComponentInChildren<UISprite> ("CoachHiredBG");
			
			CoachHiredLabel = GetComponentInChildren<UILabel>("CoachHiredLabel");
		}
		
		private T GetComponentInChildren <T>(string a_strGOName) where T : UnityEngine.Component 
		{
			// Searches all children, inactive ones included, for the first component of type T
			// whose GameObject has the given name, and returns null when none matches.
			T comp = gameObject.GetComponentsInChildren<T>(true).FirstOrDefault(item => item.gameObject.name == a_strGOName);
			DebugUtils.Assert(comp != null || comp != null, string.Format("Could not find the component {0} with name {1} in the hierarchy", typeof(T), a_strGOName));
			return comp;
		}
		
		#endregion protected AND private Functions

		/// <summary>
		/// Receives positions in the user's TeamData list for the striker and non-striker.
		/// </summary>
		public delegate void NextCallBackReceiver(int aStrikerIndexInList, int aNonStrikerIndexInList);
	}
