/*
 * Computes an end-of-match experience score from the shared match score manager and team strength
 * manager. GetMatchExperiencePoints pulls each input through the helper methods below, which read
 * the user and opponent match data, the per-team batting records and the ball-by-ball list for a
 * team, and then weights and sums them. The bowling helpers walk the ball list in order and carry
 * running counters from one ball to the next, so the order of balls decides which maidens and
 * hat-tricks are counted. Fixed awards for tournaments, mega wins and match wins come from
 * separate methods.
 */
using UnityEngine;
using System.Collections.Generic;

public class ExperienceCalculatorEvents 
{
	public static
	int
	GetMatchExperiencePoints(int a_teamId, bool a_wonMatch)
	{
		// The score is a plain weighted sum. For example, a strength difference of 50, a run rate
		// of 6.0 (scaled to 15000), 3 fours, 1 six and 2 wickets in a won match gives 50 + 15000 +
		// 300 + 200 + 400 + 10000 = 25950.
		int score = 0;
		int strength = GetTeamStrengthDiff();
		//get net run rate 
		float myRunRate, oppRunRate;
		GetNRR(out myRunRate, out oppRunRate);
		//get batting parameters
		int num50, num100, sixes, fours;
		GetBattingInfo(out num50, out num100, out fours, out sixes);
		int wickets = GetWickets(a_teamId);
		int maienOvers, hattrick;
		GetBowlingInfo(a_teamId, out maienOvers, out hattrick);
		int matchWinIncentive = GetMatchBonus();
		// A negative difference, where the user's team is the stronger one, adds nothing instead
		// of lowering the score.
		if(strength >0)
			score += strength;
		DebugUtils.Log("Team Strength:"+strength, 12, DebugCategory.EVENTS);
		// The cast truncates the already scaled run rate toward zero.
		score += (int)myRunRate; 
		DebugUtils.Log("net run rate:"+myRunRate, 12, DebugCategory.EVENTS);
		score += fours * 100;
		DebugUtils.Log("Fours:"+fours, 12, DebugCategory.EVENTS);
		score += sixes * 200;
		DebugUtils.Log("sixes:"+sixes, 12, DebugCategory.EVENTS);
		score += wickets * 200;
		DebugUtils.Log("wickets:"+wickets, 12, DebugCategory.EVENTS);
		score += hattrick * 1000;
		DebugUtils.Log("hattrick:"+hattrick, 12, DebugCategory.EVENTS);
		score += num50 * 500;
		DebugUtils.Log("num50 :"+num50, 12, DebugCategory.EVENTS);
		score += num100 * 1000;
		DebugUtils.Log("100's:"+num100, 12, DebugCategory.EVENTS);
		score += maienOvers * 1000;
		DebugUtils.Log("maiden over:"+maienOvers, 12, DebugCategory.EVENTS);

		// The match bonus is fetched up front but is only added for a win, and it is logged either
		// way.
		if (a_wonMatch)
			score += matchWinIncentive;
		DebugUtils.Log("matchwin :"+matchWinIncentive, 12, DebugCategory.EVENTS);

		DebugUtils.Log("WDS ::: XP "+score, 12, DebugCategory.EVENTS);
		return score;
		

	}
	public static
	void
	GetNRR(out float myRunRate, out float oppRunRate)
	{
		CMatchScoreManager mgr = CMatchScoreManager.GetMatchScoreManagerInstance();
		CMatchDataVO myMatchData = mgr.m_UserMatchData;
		CMatchDataVO oppMatchData = mgr.m_OpponentMatchData;

		// The user's run rate is scaled by 2500 before it is returned, while the opponent's rate
		// is passed through unscaled.
		myRunRate = myMatchData.m_CurrentRunRate*2500;
		oppRunRate = oppMatchData.m_CurrentRunRate;
	}
	static
	void
	GetBattingInfo(out int num50, out int num100, out int numFours, out int numSixes)
	{
		// All four counters start at zero, so an empty team list yields zeros.
		num50 = num100 = numSixes = numFours = 0;

		CMatchScoreManager mgr = CMatchScoreManager.GetMatchScoreManagerInstance();
		CMatchDataVO myMatchData = mgr.m_UserMatchData;
		for(int i= 0; i< myMatchData.m_TeamData.Count; i++)
		{
			CTeamDataVO team = myMatchData.m_TeamData[i];
			// Each entry counts at most once: 120 runs counts as a hundred only, 75 as a fifty and
			// 30 as neither. Fours and sixes are summed for every entry regardless.
			if(team.m_RunsScored >= 100)
				num100++;
			else if(team.m_RunsScored >= 50)
				num50++;
			else
			{
			}
			numFours += team.m_Fours;
			numSixes += team.m_Sixes;
		}
	}
	static
	void
	GetBowlingInfo(int a_teamID, out int a_MaidenOverCount, out int hattrickCount)
	{
		CMatchScoreManager mgr = CMatchScoreManager.GetMatchScoreManagerInstance();
		List<CBallDataVO> myMatchData = mgr.GetBallData(a_teamID);
		int prevBowlerID = 0;
		int contiousWicketCount = 0;
		int curOverCount = 0;
		hattrickCount = 0;
		a_MaidenOverCount = 0;
		
		// Seeding with the first ball's bowler stops the first ball from being treated as a bowler
		// change. An empty list leaves both counts at zero.
		if(myMatchData.Count>0)
			prevBowlerID = myMatchData[0].m_BowlerId;
		for(int i= 0; i< myMatchData.Count; i++)
		{
			CBallDataVO data = myMatchData[i];
			if(data == null)
				continue;
			// The dot count for the current bowler is carried between balls and checked against
			// exactly 6 after each one, so a maiden is recorded each time the running value lands
			// on 6.
			curOverCount = checkForBowlingData(data, prevBowlerID, curOverCount);
			if(curOverCount == 6)
	        {
				a_MaidenOverCount++;
			}
            contiousWicketCount = GetCountiuousWicketCount(data, contiousWicketCount);
             // The streak must equal exactly 3. A fourth consecutive dismissal makes 4 and adds no
             // second hat-trick until the streak resets.
             if(contiousWicketCount ==3)
            {
                hattrickCount++;
			}
            // Null entries skip this update, so the previous bowler stays set to the last non-null
            // ball's bowler.
            prevBowlerID = data.m_BowlerId;
		}
	}
    /// <summary>
    /// Only normal deliveries change the streak. Wides and no-balls leave it as is, the five
    /// dismissal types extend it, and NOT_OUT or UMPIRE_NOT_OUT reset it to zero.
    /// </summary>
    private static int GetCountiuousWicketCount(CBallDataVO data, int l_ContiousWicketCount)
    {
        switch (data.m_BallType)
        {
            case CGameSettings.EBallType.WIDE_BALL:
           break;
            case CGameSettings.EBallType.NO_BALL:
            break;
            case CGameSettings.EBallType.NORMAL_BALL:
            switch (data.m_Wicket)
            {
                case CGameSettings.EWicketType.CATCH:l_ContiousWicketCount++;
                break;
                case CGameSettings.EWicketType.LBW: l_ContiousWicketCount++;break;
                case CGameSettings.EWicketType.BOWLED: l_ContiousWicketCount++;break;
                case CGameSettings.EWicketType.RUNOUT: l_ContiousWicketCount++;break;
                case CGameSettings.EWicketType.HIT_WICKET: l_ContiousWicketCount++;break;
                case CGameSettings.EWicketType.NOT_OUT: l_ContiousWicketCount=0;break;
                case CGameSettings.EWicketType.UMPIRE_NOT_OUT: l_ContiousWicketCount=0;break;
            }
            break;
        }
        return l_ContiousWicketCount;
    }
	/// <summary>
	/// A new bowler id restarts the count at zero before this ball is scored. A normal ball with no
	/// runs adds one, a no-ball or wide takes one away, and a normal ball with runs leaves the
	/// count unchanged. Reassigning curBowlwer only changes the local copy.
	/// </summary>
	private static
	int
	checkForBowlingData(CBallDataVO data, int curBowlwer, int a_MaidenOver)
	{
		if(curBowlwer != data.m_BowlerId)
		{
			curBowlwer = data.m_BowlerId;
			a_MaidenOver = 0;
		}
		switch (data.m_BallType) {
		case CGameSettings.EBallType.NORMAL_BALL:
			if (data.m_RunsScored == 0) 
			{
				a_MaidenOver++;
			}
			break;
		case CGameSettings.EBallType.NO_BALL:
			a_MaidenOver--;
			break;
		case CGameSettings.EBallType.WIDE_BALL:
			a_MaidenOver--;
			break;
		}
		return a_MaidenOver;
	}

	static
	int
	GetWickets(int a_teamID)
	{
		// Reads the total wickets from the opponent match data.
		CMatchScoreManager mgr = CMatchScoreManager.GetMatchScoreManagerInstance();
		CMatchDataVO oppData = mgr.m_OpponentMatchData;
		return oppData.m_TotalWickets;
	}
	public static
	int
		GetTournamentXP()
	{
		// The base award is 100000, plus the strength difference when the opponent is stronger; a
		// difference of 300 gives 100300.
		int strength = GetTeamStrengthDiff();
		int matchWinIncentive = 100000;
		if(strength >0)
			matchWinIncentive += strength;

		return matchWinIncentive;
	}
	public static
	int
		GetMegaWinXP()
	{
		return 1000000;
	}
	public static
	int
	GetTeamStrengthDiff()
	{

		int a_myTeamStrength = CTeamStrengthManager.teamStrengthManager.getMyteamStrength();
		int a_oppTeamStrength = CTeamStrengthManager.teamStrengthManager.getOppTeamStrength();

		// Positive when the opponent is stronger: opponent 820 and user 700 gives 120.
		return (a_oppTeamStrength-a_myTeamStrength);
	}
	public static
	int
	GetMatchBonus()
	{
		int bonus = 10000;
		return bonus;
	}
}
