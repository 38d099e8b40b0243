/*
 * Holds one trophy icon's objects; UpdatedStates shows or hides the star by StarState, and None
 * leaves the star as it is.
 */
using UnityEngine;

public class CTrophyStates : MonoBehaviour 
{
	public GameObject m_ThisTrophy;
	public UI2DSprite m_Trophy;
	public GameObject m_Star;
	public enum TrophyState
	{
		None,
		NonActive,
		Active
	};
	public enum StarState
	{
		None,
		NonActive,
		Active
	};
	public void UpdatedStates(TrophyState a_CurrentTrophyState,StarState a_CurrentStarState)
	{
		switch(a_CurrentTrophyState)
		{
			case TrophyState.NonActive:
				break;
			case TrophyState.Active:
				break;
		}

		// Only the star state changes any visible object here.
		switch(a_CurrentStarState)
		{
			case StarState.NonActive:
				m_Star.SetActive(false);
				break;
			case StarState.Active:
				m_Star.SetActive(true);
				break;
		}
	}
}
