using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Keeps the score of a match: both teams' CMatchDataVO, the log of every ball, this over's figures,
/// partnerships, run rates and the result.
/// A team's m_TotalScore, m_TotalWickets, m_TotalExtras and run rates are its batting figures;
/// its m_BallsBowled counts the legal balls it has bowled, so the overs of an innings are read from
/// the bowling side. A wide or no-ball adds one run and is not a legal ball; the ball after a
/// no-ball is a free hit. An over is six legal balls.
/// </summary>
public class CMatchScoreManager : MonoBehaviour
{
	private static CMatchScoreManager s_Instance = null;

	public CMatchDataVO m_UserMatchData;
	public CMatchDataVO m_OpponentMatchData;

	/// <summary>
	/// Every recorded ball of the match, in order.
	/// </summary>
	public List<CBallDataVO> BallDataVO = new List<CBallDataVO>();

	/// <summary>
	/// One entry per ball of this over: runs, "wd", "nb", "b" for byes, "W." for a wicket.
	/// </summary>
	public List<string> m_CurrentOverData = new List<string>();

	/// <summary>
	/// Runs of each finished partnership of the innings, in order.
	/// </summary>
	public List<int> m_lstOfPartnership = new List<int>();
	public int m_CurrentPartnership = 0;

	public string m_CurrentRunRate = "0.00";
	public string m_TargetRunRate = "0.00";

	public CWorldTourTeam.EMatchStatus MatchResult = CWorldTourTeam.EMatchStatus.NotPlayed;
	public string MatchResultDescription = string.Empty;

	#region Analytics
	public string dmo_shotPlacement = string.Empty;
	public string dmo_accuracy = string.Empty;
	public string dmo_bowlerType = string.Empty;
	public string dmo_bowlerHand = string.Empty;
	public string dmo_bowlerTier = string.Empty;
	public int dmo_row;
	public int dmo_col;
	#endregion

	private int m_RunsThisOver;
	private int m_WicketsThisOver;
	private int m_NoBallsThisOver;
	private int m_WidesThisOver;
	private int m_ByesThisOver;

	/// <summary>
	/// Set when the first innings ends: whether the user's team batted in it.
	/// </summary>
	private bool m_bUserBattedFirst = true;

	public static CMatchScoreManager GetMatchScoreManagerInstance()
	{
		if (s_Instance == null)
		{
			s_Instance = (CMatchScoreManager)Object.FindObjectOfType(typeof(CMatchScoreManager));
			if (s_Instance == null)
			{
				s_Instance = new GameObject("CMatchScoreManager").AddComponent<CMatchScoreManager>();
				DontDestroyOnLoad(s_Instance.gameObject);
			}
		}
		return s_Instance;
	}

	void Awake()
	{
		if (s_Instance == null)
		{
			s_Instance = this;
		}
	}

	#region Teams
	/// <summary>
	/// Builds both teams afresh from CGameFSM.UserTeamID and OppositionTeamID and clears every
	/// figure of the previous match.
	/// </summary>
	public void InitialiseTeams()
	{
		m_UserMatchData = CreateMatchData(CGameFSM.Instance.UserTeamID, true);
		m_OpponentMatchData = CreateMatchData(CGameFSM.Instance.OppositionTeamID, false);

		BallDataVO.Clear();
		ResetThisOverData();
		m_lstOfPartnership.Clear();
		m_CurrentPartnership = 0;
		m_CurrentRunRate = "0.00";
		m_TargetRunRate = "0.00";
		MatchResult = CWorldTourTeam.EMatchStatus.NotPlayed;
		MatchResultDescription = string.Empty;
		m_bUserBattedFirst = true;
		CGameSettings.m_bIsFreeHit = false;
	}

	/// <summary>
	/// The first eleven players of the team. The user's cards take their own levels from the
	/// inventory (matched by placeholder id); other players come from the player tables.
	/// </summary>
	private CMatchDataVO CreateMatchData(int a_TeamID, bool a_bUserTeam)
	{
		CMatchDataVO l_Data = new CMatchDataVO();
		l_Data.m_TeamId = a_TeamID;
		l_Data.m_TeamData = new List<CTeamDataVO>();

		CIGTeam l_Team = CGameFSM.Instance.TeamData.GetTeamByID(a_TeamID);
		if (l_Team == null)
		{
			DebugUtils.Log("InitialiseTeams: no team with id " + a_TeamID, 0, DebugCategory.ALL);
			return l_Data;
		}
		l_Data.m_TeamFullName = l_Team.m_strTeamName;
		l_Data.m_TeamName = string.IsNullOrEmpty(l_Team.m_strScroeBoardName) ? l_Team.m_strTeamName : l_Team.m_strScroeBoardName;
		// The user's own team has no kit of its own and wears the "user1" set.
		l_Data.m_strDressName = string.IsNullOrEmpty(l_Team.m_strAssetExtension) ? "user1" : l_Team.m_strAssetExtension;

		List<CInventoryItem> l_lstCards = a_bUserTeam ? Singleton<CUserInventory>.Instance.GetUserInventoryList(CUserInventory.CardFilter.None, -1L, -1) : null;
		if (l_Team.m_lstOfIDPlayer == null)
		{
			return l_Data;
		}
		for (int i = 0; i < l_Team.m_lstOfIDPlayer.Count && l_Data.m_TeamData.Count < 11; i++)
		{
			CTeamPlayer l_TeamPlayer = l_Team.m_lstOfIDPlayer[i];
			CIGModelPlayer l_Model = null;
			if (l_lstCards != null)
			{
				CInventoryItem l_Card = l_lstCards.Find(x => x != null && x.m_PlaceHolderId == l_TeamPlayer.m_PlaceHolderID && x.m_Player != null);
				if (l_Card != null)
				{
					l_Model = CGameFSM.Instance.setPlayerAtturibute(l_Card.m_Player);
				}
			}
			if (l_Model == null)
			{
				CIGModelPlayer l_TablePlayer = CGameFSM.Instance.PlayerData.GetPlayerData(l_TeamPlayer.m_iID);
				if (l_TablePlayer == null)
				{
					continue;
				}
				l_Model = new CIGModelPlayer(l_TablePlayer);
			}
			CTeamDataVO l_Player = new CTeamDataVO();
			l_Player.m_ModelPlayer = l_Model;
			l_Player.m_WicketType = CGameSettings.EWicketType.NOT_OUT;
			l_Data.m_TeamData.Add(l_Player);
		}
		return l_Data;
	}

	private CMatchDataVO BattingData
	{
		get { return CGameSettings.IsPlayerBatting ? m_UserMatchData : m_OpponentMatchData; }
	}

	private CMatchDataVO BowlingData
	{
		get { return CGameSettings.IsPlayerBatting ? m_OpponentMatchData : m_UserMatchData; }
	}
	#endregion

	#region Ball
	/// <summary>
	/// Records the ball just played from CGameSettings (ball type, ScoreScored, WicketType, bat
	/// contact and boundary) into the log, the batting and bowling figures and this over's figures.
	/// A dead ball is not passed here.
	/// </summary>
	public void SetCurrentBallData()
	{
		CMatchDataVO l_Batting = BattingData;
		CMatchDataVO l_Bowling = BowlingData;
		if (l_Batting == null || l_Bowling == null)
		{
			return;
		}

		CBatsman l_StrikerObject = CGameFSM.Instance.GetStriker();
		CBatsman l_NonStrikerObject = CGameFSM.Instance.GetNonStriker();
		int l_StrikerId = (l_StrikerObject != null) ? l_StrikerObject.IGPlayer.m_iID : l_Batting.m_CurrentStrikerId;
		CTeamDataVO l_Striker = l_Batting.GetPlayerByID(l_StrikerId);
		CTeamDataVO l_NonStriker = (l_NonStrikerObject != null) ? l_Batting.GetPlayerByID(l_NonStrikerObject.IGPlayer.m_iID) : null;
		int l_BowlerId = l_Bowling.m_CurrentBowlerId;
		if (l_BowlerId < 0 && CGameModuleHandler.Instance != null && CGameModuleHandler.Instance.BowlingModuleHandler.Bowler != null)
		{
			l_BowlerId = CGameModuleHandler.Instance.BowlingModuleHandler.Bowler.IGPlayer.m_iID;
		}
		CTeamDataVO l_Bowler = l_Bowling.GetPlayerByID(l_BowlerId);

		CGameSettings.EBallType l_BallType = CGameSettings.m_EBallType;
		CGameSettings.EWicketType l_Wicket = CGameSettings.WicketType;
		bool l_bWicket = IsWicket(l_Wicket);
		// Runs taken while a catch was in the air do not count.
		int l_Runs = (l_Wicket == CGameSettings.EWicketType.CATCH) ? 0 : CGameSettings.ScoreScored;
		bool l_bOffTheBat = CGameSettings.m_bBallHit;

		// The two at the crease have batted, whether or not they faced.
		if (l_Striker != null) l_Striker.m_bStillToBat = false;
		if (l_NonStriker != null) l_NonStriker.m_bStillToBat = false;

		int l_BallTotal = l_Runs;
		string l_strBall;
		switch (l_BallType)
		{
		case CGameSettings.EBallType.WIDE_BALL:
			// Every run off a wide is a wide.
			l_BallTotal = l_Runs + 1;
			l_Batting.m_TotalExtras += l_BallTotal;
			m_WidesThisOver += l_BallTotal;
			if (l_Bowler != null)
			{
				l_Bowler.m_WideBall += l_BallTotal;
				l_Bowler.m_RunsGiven += l_BallTotal;
			}
			l_strBall = (l_Runs > 0) ? (l_BallTotal + "wd") : "wd";
			break;
		case CGameSettings.EBallType.NO_BALL:
			l_BallTotal = l_Runs + 1;
			l_Batting.m_TotalExtras += 1;
			m_NoBallsThisOver += 1;
			if (l_Bowler != null)
			{
				l_Bowler.m_NoBall += 1;
				l_Bowler.m_RunsGiven += 1;
			}
			if (l_Striker != null) l_Striker.m_BallsFaced++;
			AddRuns(l_Batting, l_Bowler, l_Striker, l_Runs, l_bOffTheBat);
			l_strBall = (l_Runs > 0) ? (l_Runs + "nb") : "nb";
			break;
		default:
			l_Bowling.m_BallsBowled++;
			if (l_Bowler != null) l_Bowler.m_BallsBowled++;
			if (l_Striker != null) l_Striker.m_BallsFaced++;
			AddRuns(l_Batting, l_Bowler, l_Striker, l_Runs, l_bOffTheBat);
			l_strBall = (l_Runs > 0 && !l_bOffTheBat) ? (l_Runs + "b") : l_Runs.ToString();
			break;
		}

		l_Batting.m_TotalScore += l_BallTotal;
		m_CurrentPartnership += l_BallTotal;

		if (l_bWicket)
		{
			l_strBall = ((l_BallTotal > 0 || l_BallType != CGameSettings.EBallType.NORMAL_BALL) ? l_strBall : string.Empty) + "W.";
			SetWicket(l_Batting, l_Bowler, l_StrikerObject, l_NonStrikerObject, l_Wicket);
		}
		m_CurrentOverData.Add(l_strBall);

		CBallDataVO l_Ball = new CBallDataVO();
		l_Ball.m_BallId = BallDataVO.Count;
		l_Ball.m_RunsScored = l_Runs;
		l_Ball.m_Wicket = l_Wicket;
		l_Ball.m_BallType = l_BallType;
		l_Ball.m_eMatchInnings = CGameSettings.ECurrentInning;
		l_Ball.m_TeamId = l_Bowling.m_TeamId;
		l_Ball.m_BatsmanId = l_StrikerId;
		l_Ball.m_BowlerId = l_BowlerId;
		l_Ball.m_ShotTiming = dmo_shotPlacement;
		l_Ball.m_row = dmo_row;
		l_Ball.m_colum = dmo_col;
		if (CGameSettings.m_bBoundaryHit && l_Runs == 6)
			l_Ball.m_CurrentBallBoundryType = CBallDataVO.eBallBoundryType.six;
		else if (CGameSettings.m_bBoundaryHit && l_Runs == 4)
			l_Ball.m_CurrentBallBoundryType = CBallDataVO.eBallBoundryType.four;
		if (l_StrikerObject != null)
		{
			l_Ball.m_ShotStrength = l_StrikerObject.Strength;
			l_Ball.m_ShotElevation = l_StrikerObject.Elevation;
		}
		BallDataVO.Add(l_Ball);

		// The ball after a no-ball is a free hit; it stays one through wides until a legal ball.
		if (l_BallType == CGameSettings.EBallType.NO_BALL)
		{
			CGameSettings.m_bIsFreeHit = true;
		}
		else if (l_BallType == CGameSettings.EBallType.NORMAL_BALL)
		{
			CGameSettings.m_bIsFreeHit = false;
		}
		RunRateCalculations();
	}

	/// <summary>
	/// Runs off the bat go to the striker and this over's runs; runs with no bat contact are byes.
	/// Both count against the bowler in his figures only when off the bat.
	/// </summary>
	private void AddRuns(CMatchDataVO a_Batting, CTeamDataVO a_Bowler, CTeamDataVO a_Striker, int a_Runs, bool a_bOffTheBat)
	{
		if (a_Runs <= 0)
		{
			return;
		}
		if (a_bOffTheBat)
		{
			m_RunsThisOver += a_Runs;
			if (a_Bowler != null) a_Bowler.m_RunsGiven += a_Runs;
			if (a_Striker != null)
			{
				a_Striker.m_RunsScored += a_Runs;
				if (CGameSettings.m_bBoundaryHit && a_Runs == 4) a_Striker.m_Fours++;
				if (CGameSettings.m_bBoundaryHit && a_Runs == 6) a_Striker.m_Sixes++;
			}
		}
		else
		{
			a_Batting.m_TotalExtras += a_Runs;
			m_ByesThisOver += a_Runs;
			if (a_Bowler != null) a_Bowler.m_ByeRuns += a_Runs;
		}
	}

	private static bool IsWicket(CGameSettings.EWicketType a_Wicket)
	{
		return a_Wicket != CGameSettings.EWicketType.NOT_OUT && a_Wicket != CGameSettings.EWicketType.UMPIRE_NOT_OUT;
	}

	/// <summary>
	/// The batsman marked out (the striker unless only the non-striker is) gets the dismissal; a run
	/// out is not credited to the bowler.
	/// </summary>
	private void SetWicket(CMatchDataVO a_Batting, CTeamDataVO a_Bowler, CBatsman a_StrikerObject, CBatsman a_NonStrikerObject, CGameSettings.EWicketType a_Wicket)
	{
		CBatsman l_OutObject = a_StrikerObject;
		if ((l_OutObject == null || !l_OutObject.m_IsBatsmanOut) && a_NonStrikerObject != null && a_NonStrikerObject.m_IsBatsmanOut)
		{
			l_OutObject = a_NonStrikerObject;
		}
		CTeamDataVO l_Out = (l_OutObject != null) ? a_Batting.GetPlayerByID(l_OutObject.IGPlayer.m_iID) : null;

		a_Batting.m_TotalWickets++;
		m_WicketsThisOver++;
		m_lstOfPartnership.Add(m_CurrentPartnership);
		m_CurrentPartnership = 0;

		string l_strBowler = (a_Bowler != null) ? a_Bowler.ModelPlayer.m_strPlayerName : string.Empty;
		CIGPlayer l_Fielder = GetWicketFielder(a_Wicket);
		string l_strFielder = (l_Fielder != null) ? l_Fielder.IGPlayer.m_strPlayerName : string.Empty;

		if (a_Bowler != null && a_Wicket != CGameSettings.EWicketType.RUNOUT)
		{
			a_Bowler.m_WicketsGained++;
		}
		if (l_Out != null)
		{
			l_Out.m_WicketType = a_Wicket;
			l_Out.m_bStillToBat = false;
			if (a_Bowler != null)
			{
				l_Out.m_WicketTakerBowlerId = a_Bowler.ModelPlayer.m_iID;
				l_Out.m_WicketTakerBowlerName = l_strBowler;
			}
			if (l_Fielder != null)
			{
				l_Out.m_WicketTakerFielderId = l_Fielder.IGPlayer.m_iID;
				l_Out.m_WicketTakerFielderName = l_strFielder;
			}
			switch (a_Wicket)
			{
			case CGameSettings.EWicketType.CATCH:
				l_Out.m_WicketString = (l_strFielder == l_strBowler || l_strFielder.Length == 0) ? ("c & b " + l_strBowler) : ("c " + l_strFielder + " b " + l_strBowler);
				break;
			case CGameSettings.EWicketType.BOWLED:
				l_Out.m_WicketString = "b " + l_strBowler;
				break;
			case CGameSettings.EWicketType.LBW:
				l_Out.m_WicketString = "lbw b " + l_strBowler;
				break;
			case CGameSettings.EWicketType.STUMPING:
				l_Out.m_WicketString = "st " + l_strFielder + " b " + l_strBowler;
				break;
			case CGameSettings.EWicketType.HIT_WICKET:
				l_Out.m_WicketString = "hit wicket b " + l_strBowler;
				break;
			case CGameSettings.EWicketType.RUNOUT:
				l_Out.m_WicketString = (l_strFielder.Length > 0) ? ("run out (" + l_strFielder + ")") : "run out";
				break;
			}
			a_Batting.m_FOW += a_Batting.m_TotalScore + "-" + a_Batting.m_TotalWickets + " (" + l_Out.ModelPlayer.m_strPlayerName + ", " + GetOversText(BowlingData.m_BallsBowled) + ") ";
		}
	}

	/// <summary>
	/// The keeper for a stumping, otherwise the fielder who was fielding the ball.
	/// </summary>
	private CIGPlayer GetWicketFielder(CGameSettings.EWicketType a_Wicket)
	{
		CWicketKeeperModuleHandler l_Keeper = CObjectBehaviourSingleton<CWicketKeeperModuleHandler>.Instance;
		if (a_Wicket == CGameSettings.EWicketType.STUMPING)
		{
			return (l_Keeper != null) ? l_Keeper.WicketKeeper : null;
		}
		if (a_Wicket != CGameSettings.EWicketType.CATCH && a_Wicket != CGameSettings.EWicketType.RUNOUT)
		{
			return null;
		}
		if (CGameModuleHandler.Instance != null && CGameModuleHandler.Instance.FieldingModuleHandler != null)
		{
			foreach (CFielder l_Fielder in CGameModuleHandler.Instance.FieldingModuleHandler.ListOfFielder)
			{
				if (l_Fielder != null && l_Fielder.m_amIFieldingTheBall)
				{
					return l_Fielder;
				}
			}
		}
		if (l_Keeper != null && l_Keeper.m_bWicketKeeperFielding)
		{
			return l_Keeper.WicketKeeper;
		}
		return null;
	}

	private static string GetOversText(int a_Balls)
	{
		return (a_Balls / CGameSettings.m_ballsPerOver) + "." + (a_Balls % CGameSettings.m_ballsPerOver);
	}

	/// <summary>
	/// Called before the legal ball just bowled is recorded: it completes the over when it is the
	/// sixth legal ball.
	/// </summary>
	public void TestOverComplete()
	{
		if (BowlingData == null)
		{
			return;
		}
		if ((BowlingData.m_BallsBowled + 1) % CGameSettings.m_ballsPerOver == 0)
		{
			CGameSettings.OverComplete = true;
		}
	}

	/// <summary>
	/// Called before the ball is recorded: a wicket for the bowler on this ball after wickets for
	/// him on his two previous legal balls of the innings is a hat-trick.
	/// </summary>
	public void GameEventTesting()
	{
		CGameSettings.m_GotHatRick = false;
		CGameSettings.EWicketType l_Wicket = CGameSettings.WicketType;
		if (BowlingData == null || !IsWicket(l_Wicket) || l_Wicket == CGameSettings.EWicketType.RUNOUT)
		{
			return;
		}
		int l_BowlerId = BowlingData.m_CurrentBowlerId;
		int l_Found = 0;
		for (int i = BallDataVO.Count - 1; i >= 0 && l_Found < 2; i--)
		{
			CBallDataVO l_Ball = BallDataVO[i];
			if (l_Ball.m_eMatchInnings != CGameSettings.ECurrentInning)
			{
				break;
			}
			if (l_Ball.m_BowlerId != l_BowlerId || l_Ball.m_BallType != CGameSettings.EBallType.NORMAL_BALL)
			{
				continue;
			}
			if (!IsWicket(l_Ball.m_Wicket) || l_Ball.m_Wicket == CGameSettings.EWicketType.RUNOUT)
			{
				return;
			}
			l_Found++;
		}
		CGameSettings.m_GotHatRick = (l_Found == 2);
	}

	/// <summary>
	/// Whether the ball just played (and recorded) took a wicket; a dead ball records nothing and
	/// leaves WicketType not out.
	/// </summary>
	public bool ISWicketOnLastBall()
	{
		return IsWicket(CGameSettings.WicketType) && BallDataVO.Count > 0 && IsWicket(BallDataVO[BallDataVO.Count - 1].m_Wicket);
	}

	/// <summary>
	/// The balls bowled by the team a_teamID, in order.
	/// </summary>
	public List<CBallDataVO> GetBallData(int a_teamID)
	{
		return BallDataVO.FindAll(aBall => aBall.m_TeamId == a_teamID);
	}
	#endregion

	#region Totals
	/// <summary>
	/// Runs of the side batting now.
	/// </summary>
	public int GetTotalScore()
	{
		return BattingData.m_TotalScore;
	}

	public int GetTotalWickets()
	{
		return BattingData.m_TotalWickets;
	}

	/// <summary>
	/// Legal balls of the innings so far.
	/// </summary>
	public int GetTotalBalls()
	{
		return BowlingData.m_BallsBowled;
	}

	/// <summary>
	/// The score the batting side must pass: the other side's total, or the set target of a
	/// single-innings mode. The target shown to the player is one more.
	/// </summary>
	public int GetTargetScore()
	{
		if (CGameFSM.Instance.CurrentGameMode == CGameFSM.EGameMode.OnlyBatting)
		{
			return CGameFSM.Instance.OnlyBattingTargetScore;
		}
		if (CGameFSM.Instance.CurrentGameMode == CGameFSM.EGameMode.Multiplayer)
		{
			return (int)CGameFSM.Instance.M_MultiplayerTargetScore;
		}
		return BowlingData.m_TotalScore;
	}

	public int GetRunsThisOver() { return m_RunsThisOver; }
	public int GetWicketsThisOver() { return m_WicketsThisOver; }
	public int GetNoBallsThisOver() { return m_NoBallsThisOver; }
	public int GetWideThisOver() { return m_WidesThisOver; }
	public int GetByesThisOver() { return m_ByesThisOver; }

	/// <summary>
	/// Runs per over of the side batting now, and the rate it needs on the balls left to pass the
	/// target (second innings and single-innings modes).
	/// </summary>
	public void RunRateCalculations()
	{
		CMatchDataVO l_Batting = BattingData;
		CMatchDataVO l_Bowling = BowlingData;
		if (l_Batting == null || l_Bowling == null)
		{
			return;
		}
		int l_Balls = l_Bowling.m_BallsBowled;
		l_Batting.m_CurrentRunRate = (l_Balls > 0) ? (l_Batting.m_TotalScore * (float)CGameSettings.m_ballsPerOver / l_Balls) : 0f;
		l_Batting.m_CurrentRunRate = Mathf.Round(l_Batting.m_CurrentRunRate * 100f) / 100f;

		float l_Required = 0f;
		bool l_bChasing = CGameSettings.ECurrentInning == CGameSettings.EMatchInnings.SecondInning
			|| CGameFSM.Instance.CurrentGameMode == CGameFSM.EGameMode.OnlyBatting
			|| CGameFSM.Instance.CurrentGameMode == CGameFSM.EGameMode.Multiplayer;
		int l_BallsLeft = CGameSettings.MaxBallToLoopAGame - l_Balls;
		if (l_bChasing && l_BallsLeft > 0)
		{
			int l_RunsNeeded = GetTargetScore() + 1 - l_Batting.m_TotalScore;
			l_Required = Mathf.Max(0, l_RunsNeeded) * (float)CGameSettings.m_ballsPerOver / l_BallsLeft;
		}
		l_Batting.m_RequiredRunRate = Mathf.Round(l_Required * 100f) / 100f;

		m_CurrentRunRate = l_Batting.m_CurrentRunRate.ToString("0.00");
		m_TargetRunRate = l_Batting.m_RequiredRunRate.ToString("0.00");
	}
	#endregion

	#region Reset
	public void ResetThisOverData()
	{
		m_RunsThisOver = 0;
		m_WicketsThisOver = 0;
		m_NoBallsThisOver = 0;
		m_WidesThisOver = 0;
		m_ByesThisOver = 0;
		m_CurrentOverData.Clear();
	}

	/// <summary>
	/// Called as the first innings ends, while IsPlayerBatting still names its batting side.
	/// </summary>
	public void ResetAfterInningData()
	{
		m_bUserBattedFirst = CGameSettings.IsPlayerBatting;
		ResetThisOverData();
		m_lstOfPartnership.Clear();
		m_CurrentPartnership = 0;
		CGameSettings.m_bIsFreeHit = false;
	}
	#endregion

	#region Result
	/// <summary>
	/// The result for the user. In a single-innings mode the user's total is set against the
	/// target; otherwise the side batting second wins by the wickets it had left, the side batting
	/// first by the runs it won by, and equal totals tie.
	/// </summary>
	public void SetMatchResult()
	{
		int l_UserScore = m_UserMatchData.m_TotalScore;
		CGameFSM.EGameMode l_Mode = CGameFSM.Instance.CurrentGameMode;
		if (l_Mode == CGameFSM.EGameMode.OnlyBatting || l_Mode == CGameFSM.EGameMode.Multiplayer)
		{
			int l_Target = GetTargetScore();
			if (l_UserScore > l_Target)
			{
				MatchResult = CWorldTourTeam.EMatchStatus.WIN;
				MatchResultDescription = m_UserMatchData.m_TeamFullName + " won by " + WicketsText(CGameSettings.m_MaxWickets - m_UserMatchData.m_TotalWickets);
			}
			else if (l_UserScore == l_Target)
			{
				MatchResult = CWorldTourTeam.EMatchStatus.DRAW;
				MatchResultDescription = "Match Tied";
			}
			else
			{
				MatchResult = CWorldTourTeam.EMatchStatus.LOSE;
				MatchResultDescription = m_UserMatchData.m_TeamFullName + " lost by " + RunsText(l_Target - l_UserScore);
			}
			return;
		}

		CMatchDataVO l_First = m_bUserBattedFirst ? m_UserMatchData : m_OpponentMatchData;
		CMatchDataVO l_Second = m_bUserBattedFirst ? m_OpponentMatchData : m_UserMatchData;
		CMatchDataVO l_Winner = null;
		if (l_Second.m_TotalScore > l_First.m_TotalScore)
		{
			l_Winner = l_Second;
			MatchResultDescription = l_Second.m_TeamFullName + " won by " + WicketsText(CGameSettings.m_MaxWickets - l_Second.m_TotalWickets);
		}
		else if (l_Second.m_TotalScore < l_First.m_TotalScore)
		{
			l_Winner = l_First;
			MatchResultDescription = l_First.m_TeamFullName + " won by " + RunsText(l_First.m_TotalScore - l_Second.m_TotalScore);
		}
		else
		{
			MatchResultDescription = "Match Tied";
		}

		if (l_Winner == null)
			MatchResult = CWorldTourTeam.EMatchStatus.DRAW;
		else if (l_Winner == m_UserMatchData)
			MatchResult = CWorldTourTeam.EMatchStatus.WIN;
		else
			MatchResult = CWorldTourTeam.EMatchStatus.LOSE;
	}

	/// <summary>
	/// A quick match's result goes into the user's win, loss and tie record.
	/// </summary>
	public void SetQuikMatchResult()
	{
		if (CGameFSM.Instance.CurrentGameMode != CGameFSM.EGameMode.QuickMatch)
		{
			return;
		}
		switch (MatchResult)
		{
		case CWorldTourTeam.EMatchStatus.WIN:
			CUserProfileRC.Instance.RCProfileData.MatchWin++;
			break;
		case CWorldTourTeam.EMatchStatus.LOSE:
			CUserProfileRC.Instance.RCProfileData.MatchLose++;
			break;
		case CWorldTourTeam.EMatchStatus.DRAW:
			CUserProfileRC.Instance.RCProfileData.MatchDraw++;
			break;
		}
	}

	private static string WicketsText(int a_Wickets)
	{
		return a_Wickets + ((a_Wickets == 1) ? " wicket" : " wickets");
	}

	private static string RunsText(int a_Runs)
	{
		return a_Runs + ((a_Runs == 1) ? " run" : " runs");
	}
	#endregion
}
