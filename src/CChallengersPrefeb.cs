/*
 * Backs one challenger entry: its click loads the opponent's team when online, a league is running
 * and challenges are open, shows a closed-challenge popup when challenges are closed, and opens a
 * network-lost popup when offline.
 */
using UnityEngine;

[System.Serializable]
public class CChallengersPrefeb : CObjectBehaviour {

	[HideInInspector]
	public string m_OpponentID;

	[HideInInspector]
	public int m_PointsDeducted;

	[HideInInspector]
	public int m_scoredPoint;
	
	public UILabel m_PointsDeductedLable;

	public UILabel m_OpponentTeamLable;

	public UILabel m_scoredPointLable;

	public UIButton m_ThisButton;
	
	public void OnClickPayBack () {

		CGameFSM.Instance.p_SoundManagerInstance.PlaySound(SoundType.old_button_over_effect);

		if (Singleton<NetworkManager>.Instance.IsOnline)
		{
			// When online but no league is running, or the leaderboard is not RUNNING, the click
			// only plays the sound and shows nothing.
			if (CGameSettings.isAnyLeagueRunning 
			    && MBSingleton<CMultiplayerLeaderboard>.Instance.M_CurrentLeaderboardState == CMultiplayerLeaderboard.LeaderboardState.RUNNING )
			{
				if(CMultiplayerPage.CanChallangeToPlayer)
				{
					CChallengersTeamInfo.Instance.LoadPlayersData(this.m_OpponentID);
				}
				else
				{
					CMultiplayerPage.Instance.ShowChallangeClosePopup();
				}
			}
		}
		else
		{
			// ShowNetworkLostPopup is passed as the callback that receives the added generic popup
			// page.
			CUIManager.Instance.AddPage(CUIPage.EUIPageId.GENERIC_POPUP, ShowNetworkLostPopup);
		}		
	}

	//It generates network lost popup.
	private void ShowNetworkLostPopup(CUIPage aPage)
	{
		CGenericPopupPage aCurrentPage = aPage as CGenericPopupPage;
		aCurrentPage.ShowPopUp("You are not connected to Internet. Kindly Check your internet Connection", CGenericPopupPage.eMessageType.Error,
		                       "Network Lost", CGenericPopupPage.EPopupId.Popup3, CGenericPopupPage.EPopupType.Other);
	}
}
