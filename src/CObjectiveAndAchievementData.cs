using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Objective asset of the ObjAchiData bundle: the bank daily objectives are drawn from, and the
/// achievements.
/// </summary>
public class CObjectiveAndAchievementData : ScriptableObject
{
	public List<CObjectiveNode> m_lstDailyObjectives;
	public List<CObjectiveNode> m_lstAchievements;
}
