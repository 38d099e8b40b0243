/*
 * Holds a list of entries, each pairing a team difficulty level with a player level and an AI
 * player level.
 */
using UnityEngine;
using System.Collections.Generic;
 
public class CAIDifficultyRamp : MonoBehaviour
{
    public List<CCardLevel> m_lstOfAIDifficulty;
}

[System.Serializable]
public class CCardLevel
{
    public CIGTeam.ETeamLevelDifficulty m_eTeamLevel;
    public CIGModelPlayer.EPlayerLevel m_playerlevel;
    public CIGModelPlayer.EPlayerLevel m_AIPlayerlevel;
}
