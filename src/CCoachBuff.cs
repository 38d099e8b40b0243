/*
 * Holds static coach-buff state for a match: whether a coach can still be bought, which batting or
 * bowling buff was bought, and the gold price, which grows linearly with the replay count.
 */
using UnityEngine;

public class CCoachBuff
{
	static bool _isCoachAvail = true;
	static bool _BuffBatting = false;
	static bool _BuffBowling = false;


	public static int _BuffStatsBatting = 15;
	public static int _BuffStatsBowling = 20;

    public static bool IsCoachAvailable()
    {
        return _isCoachAvail;
    }

    /// <summary>
    /// Price rises by 50 per replay: replay count 0 costs 50 and count 2 costs 150; the bowling
    /// variant steps by 40, so count 2 costs 120.
    /// </summary>
    public static int GetGoldCost(int a_replayCount)
    {
        return 50 * (a_replayCount + 1);
    }

	public static int GetGoldCostBalling(int a_replayCount)
	{
		return 40 * (a_replayCount + 1);
	}

    /// <summary>
    /// Either setter marks the coach as used, even when false is passed.
    /// </summary>
    public static void SetBuffBoughtBatting(bool a_IsBought)
	{
        _isCoachAvail = false;
		_BuffBatting = a_IsBought;
	}

	public static bool IsBuffBoughtBatting()
	{
        return _BuffBatting;
	}

    public static void SetBuffBoughtBowling(bool a_IsBought)
	{
        _isCoachAvail = false;
        _BuffBowling = a_IsBought;
	}
	
    public static bool IsBuffBoughtBowling()
	{
        return _BuffBowling;
	}

	/// <summary>
	/// Also clears both coach-buff flags in CGameSettings so the game settings and this class agree
	/// after a reset.
	/// </summary>
	public static void Reset()
    {
        _isCoachAvail = true;
        _BuffBatting = false;
		_BuffBowling = false;
        CGameSettings.m_bIsBattingCoachBuffOn = false;
        CGameSettings.m_bIsBowlingCoachBuffOn = false;
    }

}
