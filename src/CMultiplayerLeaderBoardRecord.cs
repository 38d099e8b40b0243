/*
 * One row of the multiplayer leaderboard that opens the challenge flow when tapped. ShowPlayerInfo
 * checks, in order, the network, a running league, top-three status, challenge availability and
 * the user's Dust. It then either loads the row's team or shows the matching popup. LockRecord and
 * SetTopRankers change how the row looks. Only SetTopRankers also changes what a tap does, by
 * setting the top-three flag.
 */
using System;
using UnityEngine;

public class CMultiplayerLeaderBoardRecord : CObjectBehaviour
{
    public UI2DSprite bgSprite;
    /// <summary>
    /// Rank, user, team name and score are hidden from the Inspector and set from code. Team name,
    /// score and rank are passed to LoadUserPlayingTeam.
    /// </summary>
    [HideInInspector]
    public int m_Rank;
    [HideInInspector]
    public string userID;
    [HideInInspector]
    public String m_TeamName;
    [HideInInspector]
    public double m_Score;
    public UI2DSprite disableSprite;

    public UILabel m_RankLable;
    public UILabel m_TeamNameLable;
    public UILabel m_ScoreLable;
    public UIButton m_ThisButton;

    public UILabel m_ChallangeLable;

    private bool isTop_3_Rank = false;

    public bool IsTop_3_Rank
    {
        get { return isTop_3_Rank; }
        set { isTop_3_Rank = value; }
    }

    public void ShowPlayerInfo()
    {
        CGameFSM.Instance.p_SoundManagerInstance.PlaySound(SoundType.old_button_over_effect, 1f, 1f);
        if (Singleton<NetworkManager>.Instance.IsOnline)
        {
            // Online with no league running, the tap only plays the sound.
            if (CGameSettings.isAnyLeagueRunning)
            {
                if (isTop_3_Rank)
                {
                    CMultiplayerPage.Instance.ShowChallangeLimitPopup();
                }
                else if (CMultiplayerPage.CanChallangeToPlayer)
                {
                    // Same Dust rule as the team-info check: a fee not above Dust loads the team
                    // and posts a navigation event.
                    if (CMultiplayerPage.Instance.MatchFee <= Singleton<CUserInventory>.Instance.UserProfile.Dust)
                    {
                        CMultiplayerPage.Instance.LoadUserPlayingTeam(m_TeamName, m_Score, m_Rank);
                        Singleton<IXVANIAEventPost>.Instance.PostNavigationAction(
                            "challenge_button",
                            "multi_player_screen",
                            "team_info_popup",
                            string.Empty);
                    }
                    else
                    {
                        CMultiplayerPage.Instance.ShowBuySilverPopup();
                    }
                }
                else
                {
                    CMultiplayerPage.Instance.ShowChallangeClosePopup();
                }

            }
        }
        else
        {
            CObjectBehaviourSingleton<CUIManager>.Instance.AddPage(CUIPage.EUIPageId.GENERIC_POPUP, ShowNetworkLostPopup);
        }
    }

    private void ShowNetworkLostPopup(CUIPage aPage)
    {
        var popup = aPage as CGenericPopupPage;
        popup.ShowPopUp("You are not connected to Internet. Kindly Check your internet Connection", CGenericPopupPage.eMessageType.Error, "Network Lost", CGenericPopupPage.EPopupId.Popup3, CGenericPopupPage.EPopupType.Other);
    }

    public void LockRecord()
    {
        disableSprite.gameObject.SetActive(true);
        // The button, its collider and its AnimatedButton are all turned off, so the row can no
        // longer be tapped or animate.
        m_ThisButton.enabled = false;
        m_ThisButton.GetComponent<BoxCollider>().enabled = false;
        m_ThisButton.GetComponent<AnimatedButton>().enabled = false;

        // Alpha 170 of 255 leaves the challenge label about two-thirds opaque.
        Color color = new Color32(255, 255, 255, 170);
        m_ChallangeLable.color = color;
    }

    public void SetTopRankers()
    {
        isTop_3_Rank = true;
        AssignStripToTop_3();
    }

    public void AssignStripToTop_3()
    {
        disableSprite.gameObject.SetActive(true);
        // Unlike LockRecord, this leaves the button enabled, so taps still reach ShowPlayerInfo.
        // Calling this method directly does not set the top-three flag.
        Color color = new Color32(116, 208, 185, 158);
        disableSprite.color = color;
        m_ChallangeLable.depth = 55;

    }
}
