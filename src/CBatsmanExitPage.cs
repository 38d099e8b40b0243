/*
 * Shows the dismissed batsman's figures. SetCallBack stores the continue handler and fills the
 * page at once. ShowBatsmanOutPopup picks the striker or non-striker whose out flag is set and
 * leaves the flag as it is. It then finds that player's row by ID in the batting side's match data
 * and writes runs, balls, dismissal text, fours, sixes and strike rate. OnSkip invokes the stored
 * handler, so SetCallBack must come first, and then plays two sounds.
 */
using System;
using UnityEngine;

	public class CBatsmanExitPage : CUIPage
	{
		public UILabel m_BatsmanOutNameTxt;
		
		public UILabel m_BatsmanOutRunsTxt;
		
		public UILabel m_BatsmanOutBallsTxt;
		
		public UILabel m_BatsmanOutDescTxt;
		
		public UILabel m_BatsmanOutFoursTxt;
		
		public UILabel m_BatsmanOutSixesTxt;
		
		public UILabel m_BatsmanOutStrikeRateTxt;

        private ClickCallBack clickCallback;

		public CBatsmanExitPage() : base()
		{
		}

		public override void Initialize()
		{
			base.Initialize();
			m_PageId = CUIPage.EUIPageId.BATSMAN_EXIT;
		}
		
		public void SetCallBack (ClickCallBack callback)
		{
			clickCallback = callback;
			ShowBatsmanOutPopup();
		}

        public void OnSkip()
        {
            clickCallback();
            GameFSM.PlayScreenTransitionSound();
            GameFSM.p_SoundManagerInstance.PlaySound(SoundType.old_button_over_effect);
        }
		
		private void ShowBatsmanOutPopup ()
		{
			CBatsman batman = null;
			
			if (GameFSM.GetStriker().m_IsBatsmanOut) 
            {
                batman = GameFSM.GetStriker();
			}
			else if (GameFSM.GetNonStriker().m_IsBatsmanOut)
			{
			    batman = GameFSM.GetNonStriker();
			}
			// If neither batsman has the out flag, nothing on the page is changed.
			if (batman != null)
			{
                m_BatsmanOutNameTxt.text = batman.IGPlayer.m_strPlayerName.ToString().Trim();
			
				if(CGameFSM.Instance.CurrentGameMode == CGameFSM.EGameMode.WorldTour)
				{
					SetDeactive();
					SetActive(batman.IGPlayer.BattingTier);
				}
				else
				{
					if(batman.IGPlayer.m_eWCBattingLevelType >= 0)
					SetDeactive();
					SetActive(batman.IGPlayer.m_eWCBattingTier);
				}
				
                CMatchDataVO matchData = null;

                // IsPlayerBatting decides whether the dismissed player is looked up in the user's
                // scorecard or the opponent's.
                if (CGameSettings.IsPlayerBatting)
                {
                    matchData = CGameModuleHandler.Instance.MatchScoreManager.m_UserMatchData;
                }
                else
                {
                    matchData = CGameModuleHandler.Instance.MatchScoreManager.m_OpponentMatchData;
                }

                int _id = batman.m_IGPlayer.m_iID;

				// Rows are matched by player ID. If no row matches, every stat label keeps what it
				// showed before.
				foreach (CTeamDataVO teamData in matchData.m_TeamData)
				{
                    if (_id == teamData.ModelPlayer.m_iID)
					{
						m_BatsmanOutRunsTxt.text = teamData.m_RunsScored.ToString();

                        // The singular form is used up to one ball: 0 and 1 give " Ball", while 2
                        // or more give " Balls", e.g. "12 Balls".
                        string ball = " Ball";
                        if (teamData.m_BallsFaced > 1)
                        {
                            ball = " Balls";
                        }

						m_BatsmanOutBallsTxt.text = teamData.m_BallsFaced.ToString() + ball;
                        m_BatsmanOutDescTxt.text = teamData.m_WicketString;
						
						m_BatsmanOutFoursTxt.text = teamData.m_Fours.ToString();
						
						m_BatsmanOutSixesTxt.text = teamData.m_Sixes.ToString();
						
						float _tempSR = 0;
						
						// Strike rate is runs per 100 balls, e.g. 45 runs off 30 balls gives 45 /
						// 30 × 100 = 150. The branch avoids dividing by zero, and in that case the
						// value is runs times 100.
						if(teamData.m_BallsFaced > 0)
						{
							_tempSR = (float)teamData.m_RunsScored / (float)teamData.m_BallsFaced * 100;
						}
						else
						{
							_tempSR = teamData.m_RunsScored*100;
						}
						
						m_BatsmanOutStrikeRateTxt.text = CUtilities.RoundToTwoDecimalPlaces(_tempSR);
						break;
					}
				}
			}
		}
		
		private void SetDeactive()
		{
		}
		
		private void SetActive(CIGModelPlayer.EPlayerTier a_tier)
		{
			switch (a_tier) 
			{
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
		
		public delegate void ClickCallBack();
	}
