/// <summary>
/// Holds one challenger entry: the opponent's ID, the points deducted and the points scored. The
/// challengers list loader fills one per stored document.
/// </summary>
public class CChallengersInfo
{
    private string m_OpponentID;
    private int m_PointsDeducted;
    private int m_scoredPoint;

    public CChallengersInfo()
    {
    }

    public string M_OpponentID
    {
        get { return m_OpponentID; }
        set { m_OpponentID = value; }
    }

    public int M_PointsDeducted
    {
        get { return m_PointsDeducted; }
        set { m_PointsDeducted = value; }
    }

    public int M_scoredPoint
    {
        get { return m_scoredPoint; }
        set { m_scoredPoint = value; }
    }
}
