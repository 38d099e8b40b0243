using System.Collections.Generic;

/// <summary>
/// The timing regions of every batting animation, filled by
/// CBatsmanModuleHandler.LoadBattingPerfectRegionData.
/// </summary>
[System.Serializable]
public class CPerfectRegionAnimationValues
{
	public List<PerfectRegionAnimationElement> m_lstAnimations = new List<PerfectRegionAnimationElement>();
}
