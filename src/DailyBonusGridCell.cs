/*
 * Holds one daily bonus grid cell's coordinates, UI references and board config data.
 */
using UnityEngine;

public class DailyBonusGridCell : MonoBehaviour 
{
	public int x = 0;
	public int y=0;
	public UISprite m_RewardType;
	public UILabel m_RewardValue;
	public GameObject m_Disable;
	public UILabel m_FreeSpin;
	public GameObject m_milestone;
	public BoardConfig m_CellData;
}
