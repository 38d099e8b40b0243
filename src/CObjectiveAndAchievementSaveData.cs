/*
 * Holds the user's daily objective statuses, achievement statuses and two sets of counters keyed
 * by condition type. The Set methods fill these from values already split out of the saved
 * strings, and the ObjectToCSVJSON methods write them back in the same layouts. Reading "storage2"
 * through SetlocalStorageData and writing it through LocalStorageObjectToCSVJSON use the same
 * offset, so counters survive a round trip.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// The user's objective progress. Saved in three values of the game profile:
/// "dob2" = "version;status,objectiveId;status,objectiveId;status,objectiveId" (today's objectives),
/// "ach2" = "achievementId,status;..." and
/// "storage2" = "conditionType,value;..." (all-time counters; the counters since today's objectives
/// were set are stored under conditionType + DAILY_KEY_OFFSET).
/// </summary>
[Serializable]
public class CObjectiveAndAchievementSaveData
{
	public const int DAILY_OBJECTIVE_COUNT = 3;
	private const int DAILY_KEY_OFFSET = 1000;

	public int DaliyObjectiveVersion;
	public Dictionary<int, CAchievementAndObjectiveManager.eObjectiveStatus> m_DailyObjectiveDataToBeSaved = new Dictionary<int, CAchievementAndObjectiveManager.eObjectiveStatus>();
	public Dictionary<int, CAchievementAndObjectiveManager.eObjectiveStatus> m_AchievementDataToBeSaved = new Dictionary<int, CAchievementAndObjectiveManager.eObjectiveStatus>();
	public Dictionary<CObjectiveNode.eConditionType, int> m_ValuesToSaveForLocalChecks = NewCounters();
	public Dictionary<CObjectiveNode.eConditionType, int> m_DailyValues = NewCounters();

	/// <summary>
	/// Every condition type starts at zero, so the counters can be read by any type without a
	/// missing key.
	/// </summary>
	private static Dictionary<CObjectiveNode.eConditionType, int> NewCounters()
	{
		Dictionary<CObjectiveNode.eConditionType, int> counters = new Dictionary<CObjectiveNode.eConditionType, int>();
		foreach (CObjectiveNode.eConditionType type in Enum.GetValues(typeof(CObjectiveNode.eConditionType)))
		{
			counters.Add(type, 0);
		}
		return counters;
	}

	/// <summary>
	/// An achievement with no saved entry reads as NotCompleted.
	/// </summary>
	public CAchievementAndObjectiveManager.eObjectiveStatus GetAchievementDataStatus(int a_iAchievementId)
	{
		CAchievementAndObjectiveManager.eObjectiveStatus status;
		if (m_AchievementDataToBeSaved.TryGetValue(a_iAchievementId, out status))
		{
			return status;
		}
		return CAchievementAndObjectiveManager.eObjectiveStatus.NotCompleted;
	}

	/// <summary>
	/// Takes the saved daily objectives: a_arrStatus[i] is the status of objective a_arrIds[i].
	/// </summary>
	public void SetNewDOBForUser(int[] a_arrStatus, int[] a_arrIds)
	{
		// The old objectives are replaced, not merged. Pairs are taken up to the shorter array. A
		// repeated id keeps its last status.
		m_DailyObjectiveDataToBeSaved = new Dictionary<int, CAchievementAndObjectiveManager.eObjectiveStatus>();
		for (int i = 0; i < a_arrIds.Length && i < a_arrStatus.Length; i++)
		{
			m_DailyObjectiveDataToBeSaved[a_arrIds[i]] = (CAchievementAndObjectiveManager.eObjectiveStatus)a_arrStatus[i];
		}
	}

	/// <summary>
	/// Sets a new day's objectives, not completed, with their counters starting from zero.
	/// </summary>
	public void StartNewDailyObjectives(int a_iVersion, int[] a_arrIds)
	{
		DaliyObjectiveVersion = a_iVersion;
		m_DailyValues = NewCounters();
		// The zero-filled array gives each id the status whose value is 0.
		SetNewDOBForUser(new int[a_arrIds.Length], a_arrIds);
	}

	public void SetAchivmentData(Dictionary<int, int> a_dicAchievements)
	{
		m_AchievementDataToBeSaved.Clear();
		foreach (KeyValuePair<int, int> pair in a_dicAchievements)
		{
			m_AchievementDataToBeSaved[pair.Key] = (CAchievementAndObjectiveManager.eObjectiveStatus)pair.Value;
		}
	}

	public void SetlocalStorageData(Dictionary<int, int> a_dicStorage)
	{
		foreach (KeyValuePair<int, int> pair in a_dicStorage)
		{
			// Example: key 1005 sets the daily counter of type 5, and key 5 sets the all-time
			// counter of type 5. A key whose type is not in the enum is dropped.
			Dictionary<CObjectiveNode.eConditionType, int> counters = pair.Key >= DAILY_KEY_OFFSET ? m_DailyValues : m_ValuesToSaveForLocalChecks;
			CObjectiveNode.eConditionType type = (CObjectiveNode.eConditionType)(pair.Key % DAILY_KEY_OFFSET);
			if (counters.ContainsKey(type))
			{
				counters[type] = pair.Value;
			}
		}
	}

	/// <summary>
	/// Gives a user without daily objectives the first ones of the objective bank, at version 0, so
	/// the next latest-objectives load replaces them.
	/// </summary>
	public void CreateDefaultDailyObjective()
	{
		List<CObjectiveNode> bank = CAchievementAndObjectiveManager.Instance.GetDailyObjectiveBank();
		List<int> ids = new List<int>();
		// Fewer than three ids are set when the bank holds fewer objectives.
		for (int i = 0; i < bank.Count && ids.Count < DAILY_OBJECTIVE_COUNT; i++)
		{
			ids.Add(bank[i].m_ObjectiveId);
		}
		StartNewDailyObjectives(0, ids.ToArray());
	}

	public string DaliyObjectiveObjectToCSVJSON()
	{
		List<string> segments = new List<string>();
		// The version always comes first, so an empty dictionary writes just the version. Example:
		// version 4 with objective 12 at status 1 gives "4;1,12".
		segments.Add(DaliyObjectiveVersion.ToString());
		foreach (KeyValuePair<int, CAchievementAndObjectiveManager.eObjectiveStatus> pair in m_DailyObjectiveDataToBeSaved)
		{
			segments.Add((int)pair.Value + "," + pair.Key);
		}
		return string.Join(";", segments.ToArray());
	}

	public string AchivementObjectToCSVJSON()
	{
		List<string> segments = new List<string>();
		foreach (KeyValuePair<int, CAchievementAndObjectiveManager.eObjectiveStatus> pair in m_AchievementDataToBeSaved)
		{
			// Here the id comes before the status, the reverse of the daily layout. An empty
			// dictionary writes an empty string.
			segments.Add(pair.Key + "," + (int)pair.Value);
		}
		return string.Join(";", segments.ToArray());
	}

	public string LocalStorageObjectToCSVJSON()
	{
		List<string> segments = new List<string>();
		foreach (KeyValuePair<CObjectiveNode.eConditionType, int> pair in m_ValuesToSaveForLocalChecks)
		{
			segments.Add((int)pair.Key + "," + pair.Value);
		}
		foreach (KeyValuePair<CObjectiveNode.eConditionType, int> pair in m_DailyValues)
		{
			// Both dictionaries hold every condition type, so each type is written twice. Example:
			// type 5 with 3 all-time and 1 today gives "5,3" and "1005,1".
			segments.Add(((int)pair.Key + DAILY_KEY_OFFSET) + "," + pair.Value);
		}
		return string.Join(";", segments.ToArray());
	}
}
