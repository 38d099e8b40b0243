/*
 * Counts what the user does into two saved counter tables on the profile's objective save data:
 * lifetime counters for achievements and daily counters for daily objectives. Each SetValueChange
 * call adds to the matching counters. It then moves objectives and achievements from NotCompleted
 * to JustCompleted once their conditions hold. The claim methods move JustCompleted (or, for one
 * achievement, Completed) to Claimed and pay the reward. Figures from a running match stay in
 * memory until CompletedMatchWithDataSync folds them into the counters. InitialSetup must supply
 * the definitions first; until then every list is empty.
 */
using System.Collections.Generic;

/// <summary>
/// Counts what the user does (match play, store, team management, connections), marks daily
/// objectives and achievements complete when their conditions are met and pays their silver
/// reward when claimed. Match counters are held apart until the match is completed, so a quit
/// match counts nothing.
/// </summary>
public class CAchievementAndObjectiveManager
{
	public enum eObjectiveEventType
	{
		/// <summary>
		/// PerBall and InningEnd only refresh the in-memory match figures; they neither test
		/// completion nor save.
		/// </summary>
		PerBall,
		InningEnd,
		MatchEnd,
		WorldTour,
		FacebookConnection,
		TeamManagement,
		GoldInStore,
		Store
	}

	/// <summary>
	/// NotCompleted is the default, the in-progress state.
	/// </summary>
	public enum eObjectiveStatus
	{
		/// <summary>
		/// The declaration order matters: the list filters treat any status at or above Completed
		/// as finished.
		/// </summary>
		NotCompleted,
		JustCompleted,
		Completed,
		Claimed
	}

	/// <summary>
	/// Created on the first read of Instance.
	/// </summary>
	private static CAchievementAndObjectiveManager m_Instance;

	private CObjectiveAndAchievementData m_Data;
	/// <summary>
	/// Figures of the running match, never saved; each read overwrites them with the match totals
	/// so far.
	/// </summary>
	private Dictionary<CObjectiveNode.eConditionType, int> m_MatchValues = new Dictionary<CObjectiveNode.eConditionType, int>();

	public static CAchievementAndObjectiveManager Instance
	{
		get
		{
			if (m_Instance == null)
			{
				m_Instance = new CAchievementAndObjectiveManager();
			}
			return m_Instance;
		}
	}

	private CObjectiveAndAchievementSaveData SaveData
	{
		// Read through on each use, so the profile's current save data is always the one changed.
		get { return CUserProfileRC.Instance.UserObjectivesData; }
	}

	public void InitialSetup(CObjectiveAndAchievementData a_Data, CObjectiveAndAchievementSaveData a_SaveData)
	{
		// Only the definitions are kept; the save data passed in is used just to seed a default
		// daily set when it holds none.
		m_Data = a_Data;
		if (a_SaveData != null && a_SaveData.m_DailyObjectiveDataToBeSaved.Count == 0)
		{
			a_SaveData.CreateDefaultDailyObjective();
		}
	}

	#region Lists
	public List<CObjectiveNode> GetDailyObjectiveBank()
	{
		// Without definitions a new empty list is returned; otherwise the live definition list
		// itself.
		return (m_Data != null && m_Data.m_lstDailyObjectives != null) ? m_Data.m_lstDailyObjectives : new List<CObjectiveNode>();
	}

	public List<CObjectiveNode> GetListOfAchievements()
	{
		return (m_Data != null && m_Data.m_lstAchievements != null) ? m_Data.m_lstAchievements : new List<CObjectiveNode>();
	}

	/// <summary>
	/// Today's objectives, in the order they were set.
	/// </summary>
	public List<CObjectiveNode> GetListOfDailyObjectives()
	{
		List<CObjectiveNode> list = new List<CObjectiveNode>();
		List<CObjectiveNode> bank = GetDailyObjectiveBank();
		foreach (int id in SaveData.m_DailyObjectiveDataToBeSaved.Keys)
		{
			// Saved ids with no definition in the bank are dropped from the result.
			CObjectiveNode node = bank.Find(x => x.m_ObjectiveId == id);
			if (node != null)
			{
				list.Add(node);
			}
		}
		return list;
	}

	public List<CObjectiveNode> GetListOfCompletedClaimedAchievements()
	{
		return GetListOfAchievements().FindAll(x => SaveData.GetAchievementDataStatus(x.m_ObjectiveId) >= eObjectiveStatus.Completed);
	}

	public List<CObjectiveNode> GetListOfJustCompletedAchievements()
	{
		return GetListOfAchievements().FindAll(x => SaveData.GetAchievementDataStatus(x.m_ObjectiveId) == eObjectiveStatus.JustCompleted);
	}

	public List<CObjectiveNode> GetListOfJustCompletedDailyObjectives()
	{
		// The indexer lookup cannot miss, because each node came from this dictionary's keys.
		return GetListOfDailyObjectives().FindAll(x => SaveData.m_DailyObjectiveDataToBeSaved[x.m_ObjectiveId] == eObjectiveStatus.JustCompleted);
	}
	#endregion Lists

	#region Value changes
	public void SetValueChange(eObjectiveEventType a_eEvent)
	{
		SetValueChange(a_eEvent, (object[])null);
	}

	public void SetValueChange(eObjectiveEventType a_eEvent, int a_iValue)
	{
		SetValueChange(a_eEvent, new object[] { a_iValue });
	}

	public void SetValueChange(eObjectiveEventType a_eEvent, CStorePage_new.EPurchaseType a_ePurchase)
	{
		SetValueChange(a_eEvent, new object[] { a_ePurchase });
	}

	public void SetValueChange(eObjectiveEventType a_eEvent, CStorePage_new.EPurchaseType a_ePurchase, int a_iTier)
	{
		SetValueChange(a_eEvent, new object[] { a_ePurchase, a_iTier });
	}

	public void SetValueChange(eObjectiveEventType a_eEvent, object[] a_arrArgs)
	{
		switch (a_eEvent)
		{
			case eObjectiveEventType.PerBall:
			case eObjectiveEventType.InningEnd:
				// Returns early, so match figures never reach the saved counters or completion
				// until the match is completed.
				ReadMatchValues();
				return;
			case eObjectiveEventType.MatchEnd:
				// Nothing is counted; completion is still tested, but the save below is skipped
				// for this event.
				break;
			case eObjectiveEventType.WorldTour:
				AddToCounter(CObjectiveNode.eConditionType.WorldTourMatchesWon, 1);
				break;
			case eObjectiveEventType.FacebookConnection:
				// Set to 1 rather than added, so repeated connections count once.
				SaveData.m_ValuesToSaveForLocalChecks[CObjectiveNode.eConditionType.FacebookConnected] = 1;
				SaveData.m_DailyValues[CObjectiveNode.eConditionType.FacebookConnected] = 1;
				break;
			case eObjectiveEventType.TeamManagement:
				// The first argument must be a card processor value; processors other than these
				// three count nothing.
				switch ((CUserInventory.CardProcessor)a_arrArgs[0])
				{
					case CUserInventory.CardProcessor.Train:
						AddToCounter(CObjectiveNode.eConditionType.CardsTrained, 1);
						break;
					case CUserInventory.CardProcessor.Upgrade:
						AddToCounter(CObjectiveNode.eConditionType.CardsUpgraded, 1);
						break;
					case CUserInventory.CardProcessor.Burn:
						AddToCounter(CObjectiveNode.eConditionType.CardsSold, 1);
						break;
				}
				break;
			case eObjectiveEventType.GoldInStore:
				// Adds the gold amount itself, not one purchase.
				AddToCounter(CObjectiveNode.eConditionType.GoldSpentInStore, (int)a_arrArgs[0]);
				break;
			case eObjectiveEventType.Store:
				switch ((CStorePage_new.EPurchaseType)a_arrArgs[0])
				{
					case CStorePage_new.EPurchaseType.Card:
						AddToCounter(CObjectiveNode.eConditionType.CardsBought, 1);
						break;
					case CStorePage_new.EPurchaseType.CardPacks:
						AddToCounter(CObjectiveNode.eConditionType.CardPacksBought, 1);
						break;
				}
				break;
		}
		CheckForCompletion();
		if (a_eEvent != eObjectiveEventType.MatchEnd)
		{
			CUserProfileRC.Instance.SaveAllData(false);
		}
	}

	/// <summary>
	/// Takes the running match's figures from the score: the user's runs, fours and sixes, and the
	/// wickets the user's bowlers took.
	/// </summary>
	private void ReadMatchValues()
	{
		CMatchScoreManager scoreManager = CMatchScoreManager.GetMatchScoreManagerInstance();
		if (scoreManager == null || scoreManager.m_UserMatchData == null || scoreManager.m_OpponentMatchData == null)
		{
			return;
		}
		// Example: two batsmen with 3 and 2 fours give FoursInAMatch 5. Wickets come from the
		// opponent's data, since those are the wickets the user's bowlers took.
		int fours = 0;
		int sixes = 0;
		if (scoreManager.m_UserMatchData.m_TeamData != null)
		{
			foreach (CTeamDataVO player in scoreManager.m_UserMatchData.m_TeamData)
			{
				fours += player.m_Fours;
				sixes += player.m_Sixes;
			}
		}
		m_MatchValues[CObjectiveNode.eConditionType.RunsInAMatch] = scoreManager.m_UserMatchData.m_TotalScore;
		m_MatchValues[CObjectiveNode.eConditionType.FoursInAMatch] = fours;
		m_MatchValues[CObjectiveNode.eConditionType.SixesInAMatch] = sixes;
		m_MatchValues[CObjectiveNode.eConditionType.WicketsInAMatch] = scoreManager.m_OpponentMatchData.m_TotalWickets;
	}

	private void AddToCounter(CObjectiveNode.eConditionType a_eType, int a_iValue)
	{
		// Both tables must already hold the key, as the indexer read throws on a missing key.
		SaveData.m_ValuesToSaveForLocalChecks[a_eType] += a_iValue;
		SaveData.m_DailyValues[a_eType] += a_iValue;
	}

	private void RaiseToAtLeast(CObjectiveNode.eConditionType a_eType, int a_iValue)
	{
		// Keeps the best value: a best of 40 and a match value of 55 give 55; a match value of 30
		// leaves 40.
		if (SaveData.m_ValuesToSaveForLocalChecks[a_eType] < a_iValue)
		{
			SaveData.m_ValuesToSaveForLocalChecks[a_eType] = a_iValue;
		}
		if (SaveData.m_DailyValues[a_eType] < a_iValue)
		{
			SaveData.m_DailyValues[a_eType] = a_iValue;
		}
	}

	private static bool AreConditionsMet(CObjectiveNode a_Node, Dictionary<CObjectiveNode.eConditionType, int> a_Values)
	{
		// A node with no conditions never completes.
		if (a_Node.m_LstOfConditionToTest == null || a_Node.m_LstOfConditionToTest.Count == 0)
		{
			return false;
		}
		foreach (CObjectiveNode.CCondition condition in a_Node.m_LstOfConditionToTest)
		{
			// Every condition must reach its value; one short condition fails the node.
			if (a_Values[condition.m_ConditionType] < condition.m_ValueToTest)
			{
				return false;
			}
		}
		return true;
	}

	/// <summary>
	/// Marks every objective and achievement in progress whose conditions are now met as just
	/// completed; daily objectives test the counters since they were set.
	/// </summary>
	private void CheckForCompletion()
	{
		foreach (CObjectiveNode node in GetListOfDailyObjectives())
		{
			// Only NotCompleted entries move, so a JustCompleted one waiting to be claimed is not
			// reset.
			if (SaveData.m_DailyObjectiveDataToBeSaved[node.m_ObjectiveId] == eObjectiveStatus.NotCompleted && AreConditionsMet(node, SaveData.m_DailyValues))
			{
				SaveData.m_DailyObjectiveDataToBeSaved[node.m_ObjectiveId] = eObjectiveStatus.JustCompleted;
			}
		}
		foreach (CObjectiveNode node in GetListOfAchievements())
		{
			if (SaveData.GetAchievementDataStatus(node.m_ObjectiveId) == eObjectiveStatus.NotCompleted && AreConditionsMet(node, SaveData.m_ValuesToSaveForLocalChecks))
			{
				SaveData.m_AchievementDataToBeSaved[node.m_ObjectiveId] = eObjectiveStatus.JustCompleted;
			}
		}
	}
	#endregion Value changes

	#region Match
	/// <summary>
	/// Counts the finished match: played, won, its runs and wickets, and its best figures.
	/// </summary>
	public void CompletedMatchWithDataSync()
	{
		// Read again so the figures include the last ball.
		ReadMatchValues();
		AddToCounter(CObjectiveNode.eConditionType.MatchesPlayed, 1);
		CMatchScoreManager scoreManager = CMatchScoreManager.GetMatchScoreManagerInstance();
		if (scoreManager != null && scoreManager.MatchResult == CWorldTourTeam.EMatchStatus.WIN)
		{
			AddToCounter(CObjectiveNode.eConditionType.MatchesWon, 1);
		}
		// Best-in-a-match figures only rise. Runs and wickets also add to the running totals; a
		// 55-run match adds 55 to TotalRuns.
		foreach (KeyValuePair<CObjectiveNode.eConditionType, int> pair in m_MatchValues)
		{
			RaiseToAtLeast(pair.Key, pair.Value);
		}
		int runs;
		if (m_MatchValues.TryGetValue(CObjectiveNode.eConditionType.RunsInAMatch, out runs))
		{
			AddToCounter(CObjectiveNode.eConditionType.TotalRuns, runs);
		}
		int wickets;
		if (m_MatchValues.TryGetValue(CObjectiveNode.eConditionType.WicketsInAMatch, out wickets))
		{
			AddToCounter(CObjectiveNode.eConditionType.TotalWickets, wickets);
		}
		// Cleared so the next match starts empty and a later interrupt has nothing left to drop.
		m_MatchValues.Clear();
		CheckForCompletion();
	}

	/// <summary>
	/// The match was left unfinished: its figures count for nothing.
	/// </summary>
	public void InterruptMatchAndObjectives()
	{
		m_MatchValues.Clear();
	}

	/// <summary>
	/// The match figures are read from whole-match team totals, so an innings end keeps them.
	/// </summary>
	public void ResetValuesAfterInningEnd()
	{
	}

	public void ResetValuesAfterMatchEnd()
	{
		m_MatchValues.Clear();
	}
	#endregion Match

	#region Claims
	/// <summary>
	/// Pays every just-completed objective and achievement and marks it claimed. Returns whether
	/// anything was paid.
	/// </summary>
	public bool ClaimAllJustCompletedObjectives()
	{
		bool claimed = false;
		foreach (CObjectiveNode node in GetListOfJustCompletedDailyObjectives())
		{
			SaveData.m_DailyObjectiveDataToBeSaved[node.m_ObjectiveId] = eObjectiveStatus.Claimed;
			// The reward is paid through AddDust with the node's m_RewardHardCurrency.
			Singleton<CUserInventory>.Instance.UserProfile.AddDust(node.m_RewardHardCurrency);
			claimed = true;
		}
		foreach (CObjectiveNode node in GetListOfJustCompletedAchievements())
		{
			SaveData.m_AchievementDataToBeSaved[node.m_ObjectiveId] = eObjectiveStatus.Claimed;
			Singleton<CUserInventory>.Instance.UserProfile.AddDust(node.m_RewardHardCurrency);
			claimed = true;
		}
		// Saves only when a status changed.
		if (claimed)
		{
			SaveClaims();
		}
		return claimed;
	}

	public void ClaimFromOverAllAchievementsRewards(int a_iAchievementId)
	{
		eObjectiveStatus status = SaveData.GetAchievementDataStatus(a_iAchievementId);
		CObjectiveNode node = GetListOfAchievements().Find(x => x.m_ObjectiveId == a_iAchievementId);
		// Unknown ids, and achievements not yet completed or already claimed, pay nothing.
		if (node == null || status == eObjectiveStatus.NotCompleted || status == eObjectiveStatus.Claimed)
		{
			return;
		}
		SaveData.m_AchievementDataToBeSaved[a_iAchievementId] = eObjectiveStatus.Claimed;
		Singleton<CUserInventory>.Instance.UserProfile.AddDust(node.m_RewardHardCurrency);
		SaveClaims();
	}

	private void SaveClaims()
	{
		CUserProfileRC.Instance.SaveAllData(false);
		// After the local save, the profile is also sent through the storage manager's update
		// call.
		Singleton<StorageManager>.Instance.UpdateCommonCollection(LoadUpdateNetworkCall.UpdateUserProfile);
	}
	#endregion Claims
}
