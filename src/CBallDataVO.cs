/// <summary>
/// Plain record of one delivery: ids for ball, team, batsman and bowler; shot angle, strength,
/// elevation, line and timing; ball type and speed; wicket, boundary kind and grid cell.
/// m_RunsScored starts at -1 before any runs are set.
/// </summary>
public class CBallDataVO
{
    public enum eBallBoundryType
    {
        none,
        six,
        four
    }

	public int m_BallId;
	public int m_RunsScored = -1;
	public float m_ShotAngle;
	public float m_ShotStrength;
	public float m_ShotElevation;
	public float m_ShotInLine;
    public string m_ShotTiming = string.Empty;
	public CGameSettings.EWicketType m_Wicket;
	public CGameSettings.EBallType m_BallType;
	public CGameSettings.EMatchInnings m_eMatchInnings;
	public float m_BallSpeed;
	public int m_TeamId;
	public int m_BatsmanId;
	public int m_BowlerId;
	public string m_FieldingName;
	public int m_CameraSettingName;
    public int m_row;
    public int m_colum;
    public eBallBoundryType m_CurrentBallBoundryType;
}
