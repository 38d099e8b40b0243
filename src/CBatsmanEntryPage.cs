/*
 * Shows the batsman coming in after a wicket. SetCallBack stores the continue handler and fills
 * the page straight away. ShowBatsmanInPopup looks at the striker first and then the non-striker
 * for the out flag. It writes that slot's player name and batting hand, then clears the flag.
 * CBatsmanExitPage reads the same flag without clearing it, so it has to be filled before this
 * page for the same wicket. OnSkip calls the stored handler, so SetCallBack must run first.
 */
using System;
using UnityEngine;

	public class CBatsmanEntryPage : CUIPage
	{
		public UILabel m_BatsmanInNameTxt;
		
		public UILabel m_BatsmanInHandedTypeTxt;

        private ClickCallBack clickCallback;

		public CBatsmanEntryPage() : base()
		{
		}

		public override void Initialize()
		{
			base.Initialize();
			m_PageId = CUIPage.EUIPageId.BATSMAN_ENTRY;
		}
		
		public void SetCallBack (ClickCallBack callback)
		{
			clickCallback = callback;
			ShowBatsmanInPopup();
		}

        public void OnSkip()
        {
            clickCallback();
            GameFSM.PlayScreenTransitionSound();
        }

		public void ShowBatsmanInPopup()
		{
			// Only the first slot with the flag set is handled. If neither slot has it, the labels
			// keep their previous text, but the score refresh at the end still runs.
			if (GameFSM.GetStriker().m_IsBatsmanOut)
            {
                m_BatsmanInNameTxt.text = GameFSM.GetStriker().IGPlayer.m_strPlayerName.ToString().Trim();

                // Uses the enum name of the batting hand plus a suffix, e.g. Left gives "Left
                // Handed Batsman".
                m_BatsmanInHandedTypeTxt.text = GameFSM.GetStriker().IGPlayer.PlayerModelDetail.BattingHand.ToString() + " Handed Batsman";

                // Clearing the flag stops the popup from showing again for the same wicket.
                GameFSM.GetStriker().m_IsBatsmanOut = false;
				
				if(CGameFSM.Instance.CurrentGameMode == CGameFSM.EGameMode.WorldTour)
				{
					SetDeactive();
					SetActive(GameFSM.GetStriker().IGPlayer.BattingTier);
				}
				else
				{
					if(GameFSM.GetStriker().IGPlayer.m_eWCBattingLevelType >= 0)
					SetDeactive();
					SetActive(GameFSM.GetStriker().IGPlayer.m_eWCBattingTier);
				}
			}
			else if (GameFSM.GetNonStriker().m_IsBatsmanOut)
			{
                m_BatsmanInNameTxt.text = GameFSM.GetNonStriker().IGPlayer.m_strPlayerName.ToString().Trim();

                m_BatsmanInHandedTypeTxt.text = GameFSM.GetNonStriker().IGPlayer.PlayerModelDetail.BattingHand.ToString() + " Handed Batsman";

                GameFSM.GetNonStriker().m_IsBatsmanOut = false;
				
				if(CGameFSM.Instance.CurrentGameMode == CGameFSM.EGameMode.WorldTour)
				{
					SetDeactive();
					SetActive(GameFSM.GetNonStriker().IGPlayer.BattingTier);
				}
				else
				{
					if(GameFSM.GetNonStriker().IGPlayer.m_eWCBattingLevelType >= 0)
					SetDeactive();
					SetActive(GameFSM.GetNonStriker().IGPlayer.m_eWCBattingTier);
				}
			}

			// These two calls run whether or not an out flag was found.
			CGameModuleHandler.Instance.UpdateScore();
			CGameModuleHandler.Instance.SetDefaultResourceForBatsman();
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
