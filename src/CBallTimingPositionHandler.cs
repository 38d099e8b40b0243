/*
 * Thin wrapper that hands a perfect-region element to the CHitRegionInUse singleton and asks it
 * for a relative value using only a position's z coordinate.
 */
using UnityEngine;

public class CBallTimingPositionHandler
{

    private PerfectRegionAnimationElement m_RegionToConsider;

    public CBallTimingPositionHandler()
    {

    }

    public void SetRegionData(PerfectRegionAnimationElement aData)
    {
        m_RegionToConsider = aData;
        CHitRegionInUse.Instance.SetAllRegions(m_RegionToConsider);
    }


    public float GetRelativeValues(Vector3 aPosition)
    {
        float aValue = CHitRegionInUse.Instance.GetRelativeValues(aPosition.z);
        return aValue;
    }
}
