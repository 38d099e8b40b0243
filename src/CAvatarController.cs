/*
 * Holds inspector-assigned Avatar assets for batsman, bowler, wicketkeeper, fielder and umpire.
 */
using UnityEngine;

public class CAvatarController : CObjectBehaviour
{
	public Avatar m_BatsmanAvatar;
	public Avatar m_BowlerAvatar;
	public Avatar m_WicketkeeperAvatar;
	public Avatar m_FielderAvatar;
	public Avatar m_UmpireAvatar;

}
