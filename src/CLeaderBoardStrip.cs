/*
 * One leaderboard row's labels and highlight objects. AddEventDelegate attaches a click handler
 * only when the row's rank text differs from m_UsersRank, and that rank text must parse as an
 * integer.
 */
using UnityEngine;
using System;

public class CLeaderBoardStrip : CObjectBehaviour
{

    #region variables

    public int m_UsersRank = 0;

    public UILabel m_Rank;

    public string m_TeamNameString = null;

    public UILabel m_TeamName;

    public UILabel m_Points;

    public GameObject m_MyTeamBG;

    public GameObject m_TeamSelectedBG;

    public UIButton m_ThisButton;

    #endregion




    public void AddEventDelegate(EventDelegate a_Delegate)
    {
        if (Int32.Parse(m_Rank.text) != m_UsersRank)
        {
            m_ThisButton.onClick.Add(a_Delegate);
        }
    }
}
