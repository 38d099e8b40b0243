using System;
using System.Collections.Generic;

/// <summary>
/// One daily objective or achievement: what it asks (all its conditions must be met), what it
/// shows and the reward it pays.
/// </summary>
[Serializable]
public class CObjectiveNode
{
	/// <summary>
	/// The counters a condition tests. The "InAMatch" ones hold the best single match; the others
	/// are running totals.
	/// </summary>
	public enum eConditionType
	{
		MatchesPlayed,
		MatchesWon,
		RunsInAMatch,
		FoursInAMatch,
		SixesInAMatch,
		WicketsInAMatch,
		TotalRuns,
		TotalWickets,
		WorldTourMatchesWon,
		FacebookConnected,
		CardsTrained,
		CardsUpgraded,
		CardsSold,
		CardsBought,
		CardPacksBought,
		GoldSpentInStore
	}

	[Serializable]
	public class CCondition
	{
		public eConditionType m_ConditionType;
		public float m_ValueToTest;
	}

	public int m_ObjectiveId;
	public string m_ObjectiveName;
	public string m_StringToShow;
	public int m_RewardHardCurrency;
	public List<CCondition> m_LstOfConditionToTest = new List<CCondition>();
}
