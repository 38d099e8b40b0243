/// <summary>
/// How the striker timed the last shot: the timing value (0 to 100, 100 perfect), the hit region
/// the ball was in and the feedback shown for it.
/// </summary>
public class CBatsmanTimingData
{
	public float m_fTiming;
	public CGameSettings.EBallHitRegion m_eHitRegion;
	public CGameSettings.ETimingFeedback m_eTimingFeedback;
}
