/*
 * Groups the seven NGUI labels of one batting scorecard row into a serializable struct, so Unity
 * can assign them in the inspector.
 */
using UnityEngine;
using System;

public class CBattingUIData : CObjectBehaviour
{
	[Serializable]
	public struct BattingData
	{
		public UILabel	a_lblPlayerName;
		public UILabel	a_lblPlayerWicketDetails;
		public UILabel	a_lblPlayerRuns;
		public UILabel	a_lblPlayerballs;
		public UILabel	a_lblPlayer4s;
		public UILabel	a_lblPlayer6s;	
		public UILabel	a_lblPlayerLevel;
	}		

	public BattingData m_PlayerBattingData;

	public void SetDeactive()
	{
	}

	public void SetActive(CIGModelPlayer.EPlayerTier a_tier)
	{
	}
}
