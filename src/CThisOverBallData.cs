/*
 * Holds inspector references to a ball text label and a red sprite.
 */
using UnityEngine;

public class CThisOverBallData : MonoBehaviour 
{
	public UILabel		m_BallTxt;
	public UI2DSprite	m_RedSprite;
}
