/*
 * Groups the six NGUI labels of one bowling scorecard row in a serializable struct, so the labels
 * can be wired up in the Unity inspector.
 */
using UnityEngine;
using System;

public class CBowlingUIData : CObjectBehaviour
{
	[Serializable]
	public struct BowlingData
	{
		public UILabel	a_lblPlayerName;
		public UILabel	a_lblPlayerOvers;
		public UILabel	a_lblPlayerMaidenOvers;
		public UILabel	a_lblPlayerRuns;
		public UILabel	a_lblPlayerWickets;
		public UILabel	a_lblPlayerLevel;
	}		

	public BowlingData m_PlayerBowlingData;

	public void SetDeactive()
	{
	}

	public void SetActive(CIGModelPlayer.EPlayerTier a_tier)
	{
	}
}
