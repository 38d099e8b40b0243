/*
 * Holds a user's XP, win, loss, draw and level counters and writes them as one comma-separated
 * line in that order; the constructor, Init and setUserProfile do nothing.
 */
using UnityEngine;
using System;
using LitJson;

[Serializable]
public class UserProfileData {

    public int m_iUserXP;
    public int m_iUserMatchesWIN;
    public int m_iUserMatchesLOSE;
    public int m_iUserMatchesDRAW;
    public int m_iUserMatchesLEVEL;

    public UserProfileData(string a_strArg)
    {
    }

    public void Init()
    {
    }

    public void setUserProfile()
    {
    }

    public string ObjectToCSVJSON()
    {
        return (string.Empty + m_iUserXP + "," + m_iUserMatchesWIN + "," + m_iUserMatchesLOSE + "," + m_iUserMatchesDRAW + "," + m_iUserMatchesLEVEL);
    }
	
}
