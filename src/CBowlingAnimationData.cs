/// <summary>
/// The bowler's current delivery animation: which run-up is played and its positions.
/// </summary>
[System.Serializable]
public class CBowlingAnimationData
{
	public CAnimationEnums.BowlerAnimation m_Animation;
	public CBowlingAnimData m_AnimData;
}
