/// <summary>
/// One region record read from the region XML: an id, a name and a min and max angle.
/// </summary>
public class CBatsmanRegionData
{
    public int m_RegionId;
    public string m_RegionName;
    public float m_MinAngle;
    public float m_MaxAngle;

    public CBatsmanRegionData()
    {
    }
}
