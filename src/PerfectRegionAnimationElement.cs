/// <summary>
/// Timing region boundaries of one batting animation, as frames of a 21-frame span ordered
/// m_EarlyEdge &lt; m_Early &lt; m_Perfect &lt; m_Late &lt; m_LateEdge &lt; m_LateMiss. Read from
/// JSONResources/PerfectRegionAnimation and consumed by CHitRegionInUse.SetAllRegions.
/// </summary>
[System.Serializable]
public class PerfectRegionAnimationElement
{
	public CAnimationEnums.BatsmanAnimation m_BatsmanAnimations;
	public float m_EarlyEdge;
	public float m_Early;
	public float m_Perfect;
	public float m_Late;
	public float m_LateEdge;
	public float m_LateMiss;
}
