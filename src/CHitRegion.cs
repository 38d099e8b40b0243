/*
 * Lays out five back-to-back timing bands along the ball's Z path, between the ball start position
 * and the striker's stumps, and scores a ball depth against them. SetAllRegions turns percentage
 * widths from a CPerfectRegionData, adjusted by the striker's ability, into Z bounds on the
 * CDropSlopeRegion fields. The scoring methods read those bounds, so SetAllRegions must run before
 * any lookup is meaningful. GetHitRegionOutput also writes its result into static CGameSettings
 * fields, while the contact-point, AI and relative variants only return a number. The instance is
 * reached through the static Instance set in Awake.
 */
using UnityEngine;
using System;

public class CHitRegion : CObjectBehaviour
{
    #region members
    public float m_RegionStart = -10.0f;
    public float m_RegionEnd = 10.0f;
    public CPlataueRegion m_PlataueRegion;
    public CDropSlopeRegion m_RegionBeforePerfect;
    public CDropSlopeRegion m_RegionAfterPerfect;
    /// <summary>
    /// SetAllRegions gives each of the five bands from here to m_RegionLateEdge an m_ZMin equal to
    /// the previous band's m_ZMax, so together they cover one continuous Z range with no gaps.
    /// </summary>
    public CDropSlopeRegion m_RegionEarlyEdge;
    public CDropSlopeRegion m_RegionEarly;
    public CDropSlopeRegion m_RegionPerfect;
    public CDropSlopeRegion m_RegionLate;
    public CDropSlopeRegion m_RegionLateEdge;

    [HideInInspector]
    public float m_PerfectRegion = 50.0f;
    [HideInInspector]
    public float m_Plataue = 10.0f;
    [HideInInspector]
    public float m_DropAngle = 30.0f;

    /// <summary>
    /// Holds the most recently awoken instance and stays null until an Awake has run, so Instance
    /// must not be read before then.
    /// </summary>
    private static CHitRegion s_hitRegion;

    public CRegionValues m_RegionValues;
    #endregion
    //variables holding the values for determining about the best shot in any/all regions
	#region properties
	public static CHitRegion Instance
	{
		get{
			return s_hitRegion;
		}
	}
	#endregion
    #region unity callbacks
    private void Awake()
    {
		// If several components exist, the last one to wake replaces the earlier one.
		s_hitRegion=this;
    }

    #endregion
	#region Class Methods
    public void SetAllRegions(CPerfectRegionData a_PerfectRegionData)
    {
        // Uses the current striker's Ability and passes no animation data.
        SetAllRegions(null, a_PerfectRegionData, CGameModuleHandler.Instance.BatsmanModuleHandler.Striker.Ability);
    }


	/// <summary>
	/// The total span is the absolute Z distance between the striker's stumps and the ball start,
	/// and each band's width is its percentage of that span. Bands stack in increasing Z from the
	/// ball start. Example: span 20, ball start z 0, with early miss 10, early edge 5, early 15,
	/// perfect 10, late 15 and late miss 5 per cent, gives early edge 2..3, early 3..6, perfect
	/// 6..8, late 8..11 and late edge 11..12.
	/// </summary>
	public void SetAllRegions (CBatsmanAnimationData a_CurrentAnimationData, CPerfectRegionData a_PerfectRegionData, float a_Ability)
	{
		//Perfect Region From Contact Point
		float l_StrikerStumpsZPos = CObjectBehaviourSingleton<CStumpsModuleHandler>.Instance.StrikerStumps.transform.position.z;
		float l_BallStartPosZ = CGameSettings.m_vBallStartPos.z;
		float l_TotalDistanceFromContactPoint = Mathf.Abs (l_StrikerStumpsZPos - l_BallStartPosZ);

		float l_PercEarlyMiss = a_PerfectRegionData.m_EarlyMiss;
		float l_PercEarlyEdge = a_PerfectRegionData.m_EarlyEdge;
		float l_PercEarly = a_PerfectRegionData.m_Early;
		float l_PercPerfect = a_PerfectRegionData.m_Perfect;
        float l_PercLate = a_PerfectRegionData.m_Late;
		float l_PercLateMiss = a_PerfectRegionData.m_LateMiss;

		// Ability is rescaled from the 30..150 range into 1..10 and then compared directly with
		// the perfect percentage.
		float l_Ability = CUtilities.NormaliseInRange (a_Ability, 30, 150, 1, 10);
		float l_PercDiff = l_Ability - l_PercPerfect;

        // Only a higher value changes the layout. The perfect band grows to the ability value, and
        // the excess comes half from the early band and half from the late band. Example: perfect
        // 4 and ability 8 give a difference of 4, so early and late each shrink by 2 and the total
        // stays the same. If early or late goes negative it is clamped to zero below, and the
        // total then grows.
        if (l_PercDiff > 0)
        {
            l_PercPerfect = l_Ability;
            l_PercEarly -= l_PercDiff / 2;
            l_PercLate -= l_PercDiff / 2;
        }

		//Converting percentage to distance for plotting in zones.
		float l_EarlyMissValue =SetValueToZeroIfLessThanZero( l_PercEarlyMiss ) * l_TotalDistanceFromContactPoint / 100;
		float l_EarlyEdgeValue =SetValueToZeroIfLessThanZero( l_PercEarlyEdge ) * l_TotalDistanceFromContactPoint / 100;
		float l_EarlyValue = SetValueToZeroIfLessThanZero( l_PercEarly )  * l_TotalDistanceFromContactPoint / 100;
		float l_PerfectValue = SetValueToZeroIfLessThanZero( l_PercPerfect ) * l_TotalDistanceFromContactPoint / 100;
		float l_LateValue =SetValueToZeroIfLessThanZero( l_PercLate ) * l_TotalDistanceFromContactPoint / 100;
		// The late edge band is sized from m_LateMiss. GetHitRegionOutput scores every depth past
		// its end as a late miss.
		float l_LateMissValue = SetValueToZeroIfLessThanZero( l_PercLateMiss ) * l_TotalDistanceFromContactPoint / 100;

		//Settings row values to be plotted.
		float earlyMissX = l_BallStartPosZ + l_EarlyMissValue;
		// The early miss width is not a band of its own. It only moves the start of the early edge
		// band away from the ball start, and GetHitRegionOutput scores any depth before that start
		// as an early miss.
		float earlyEdgeX = earlyMissX + l_EarlyEdgeValue;
		float earlyRegionX = earlyEdgeX + l_EarlyValue;
		float perfectX = earlyRegionX + l_PerfectValue;
		float lateRegionX = perfectX + l_LateValue;
		float lateEdgeRegionX = lateRegionX + l_LateMissValue;

        //Settings different region Z Values
        m_RegionEarlyEdge.m_ZMin = earlyMissX;
        m_RegionEarlyEdge.m_ZMax = earlyEdgeX;

        m_RegionEarly.m_ZMin = earlyEdgeX;
        m_RegionEarly.m_ZMax = earlyRegionX;

        m_RegionPerfect.m_ZMin = earlyRegionX;
        m_RegionPerfect.m_ZMax = perfectX;

        m_RegionLate.m_ZMin = perfectX;
        m_RegionLate.m_ZMax = lateRegionX;

        m_RegionLateEdge.m_ZMin = lateRegionX;
        m_RegionLateEdge.m_ZMax = lateEdgeRegionX;
	}

	/// <summary>
	/// Clamping keeps every band width non-negative, so each bound is at least the one before it.
	/// </summary>
	private float SetValueToZeroIfLessThanZero(float aValue)
	{
		if (aValue < 0) 
		{
			return 0;
		}

		return aValue;
	}

    public void BatsmanStats(float aPlataeu, float aDropAngle)
    {
        m_Plataue = aPlataeu;
        m_DropAngle = aDropAngle;
    }

    //Hit Region
    public float GetHitRegionOutput(float aBallZDepth, float[] a_TweakValues)
    {
        // Returns 0 before the early edge or after the late edge, -1 in the early edge, a tweaked
        // early score, 100 in the perfect band, a falling late score and -2 in the late edge.
        // Every band test is half-open (min inclusive, max exclusive), so a depth on a shared
        // bound belongs to the later band and a zero-width band never matches. Only the two miss
        // branches set BallCanBeHit false, and they leave m_ShotTiming as it was.
        float l_ShotOutputValue = 0;
        if (aBallZDepth < m_RegionEarlyEdge.m_ZMin)
        {
            l_ShotOutputValue = 0;
            CGameSettings.BallHitRegion = CGameSettings.EBallHitRegion.EarlyMiss;
			CGameSettings.BallCanBeHit = false;
            CGameSettings.TimingFeedback = CGameSettings.ETimingFeedback.Too_Early;
        }
        else if (aBallZDepth >= m_RegionEarlyEdge.m_ZMin && aBallZDepth < m_RegionEarlyEdge.m_ZMax)
        {
            CGameSettings.BallHitRegion = CGameSettings.EBallHitRegion.TooEarly;
            CGameSettings.m_ShotTiming = "Early Edge";
            l_ShotOutputValue = -1;
            CGameSettings.TimingFeedback = CGameSettings.ETimingFeedback.Too_Early;
        }
        else if (aBallZDepth >= m_RegionEarly.m_ZMin && aBallZDepth < m_RegionEarly.m_ZMax)
        {
            // Example: in an early band of 3..6, a depth of 4.5 sits halfway along the band.
            // Positive tweak values lower that score, so it must still be 70 or more after the
            // tweak to count as Well_Timed_XEarlyQ.
            l_ShotOutputValue = CUtilities.NormaliseInRange(aBallZDepth, m_RegionEarly.m_ZMin, m_RegionEarly.m_ZMax, 0, 100);
            l_ShotOutputValue = SetTweakedValuePerTimingRegion(l_ShotOutputValue, a_TweakValues);

            if (l_ShotOutputValue >= 70)
            {
                CGameSettings.TimingFeedback = CGameSettings.ETimingFeedback.Well_Timed_XEarlyQ;
            }
            else
            {
                CGameSettings.TimingFeedback = CGameSettings.ETimingFeedback.Early;
            }
            CGameSettings.m_ShotTiming = l_ShotOutputValue.ToString();
            CGameSettings.BallHitRegion = CGameSettings.EBallHitRegion.Early;
        }
        else if (aBallZDepth >= m_RegionPerfect.m_ZMin && aBallZDepth < m_RegionPerfect.m_ZMax)
        {
            l_ShotOutputValue = 100;
            CGameSettings.m_ShotTiming = l_ShotOutputValue.ToString();
            CGameSettings.TimingFeedback = CGameSettings.ETimingFeedback.Perfectly_Timed;
            CGameSettings.BallHitRegion = CGameSettings.EBallHitRegion.Perfect;
        }
        else if (aBallZDepth >= m_RegionLate.m_ZMin && aBallZDepth < m_RegionLate.m_ZMax)
        {
            // The late band maps 100..0 from its start at the perfect edge, so a score of 70 or
            // more means close to the perfect edge. No tweak is applied on this side.
            l_ShotOutputValue = CUtilities.NormaliseInRange(aBallZDepth, m_RegionLate.m_ZMin, m_RegionLate.m_ZMax, 100, 0);
            CGameSettings.m_ShotTiming = l_ShotOutputValue.ToString();
            if (l_ShotOutputValue >= 70)
            {
                CGameSettings.TimingFeedback = CGameSettings.ETimingFeedback.Well_Timed_XLateQ;
            }
            else
            {
                CGameSettings.TimingFeedback = CGameSettings.ETimingFeedback.Late;
            }
            CGameSettings.BallHitRegion = CGameSettings.EBallHitRegion.Late;
        }
        else if (aBallZDepth >= m_RegionLateEdge.m_ZMin && aBallZDepth < m_RegionLateEdge.m_ZMax)
        {
            CGameSettings.m_ShotTiming = "Late Edge";
            l_ShotOutputValue = -2;
            CGameSettings.TimingFeedback = CGameSettings.ETimingFeedback.Too_Late;
            CGameSettings.BallHitRegion = CGameSettings.EBallHitRegion.TooLate;
        }
        else
        {
            l_ShotOutputValue = 0;
			CGameSettings.BallCanBeHit = false;
            CGameSettings.TimingFeedback = CGameSettings.ETimingFeedback.Too_Late;
            CGameSettings.BallHitRegion = CGameSettings.EBallHitRegion.LateMiss;
        }

        //for testing guru shot mode
        if (CDebugSettings.Instance.m_bGuruShotModificationCheat)
        {
            // Overrides the value, timing text and feedback, but keeps the BallHitRegion and
            // BallCanBeHit already set, so a miss still reports its miss region.
            l_ShotOutputValue = 100;
            CGameSettings.m_ShotTiming = l_ShotOutputValue.ToString();
            CGameSettings.TimingFeedback = CGameSettings.ETimingFeedback.Perfectly_Timed;
        }

        return l_ShotOutputValue;
    }

	/// <summary>
	/// Scores the same bands without writing any CGameSettings field and without the debug
	/// override, then logs the value. A depth outside all five bands, before or after them, returns
	/// 0.
	/// </summary>
	public float GetHitRegionOutputWhenContactPointReached(float aBallZDepth, float[] a_TweakValues)
	{
		float l_ShotOutputValue =0;

		if(aBallZDepth >= m_RegionEarlyEdge.m_ZMin && aBallZDepth < m_RegionEarlyEdge.m_ZMax)
		{
			l_ShotOutputValue= -1;
		}
		else if(aBallZDepth >= m_RegionEarly.m_ZMin && aBallZDepth < m_RegionEarly.m_ZMax)
		{
			l_ShotOutputValue = CUtilities.NormaliseInRange(aBallZDepth, m_RegionEarly.m_ZMin, m_RegionEarly.m_ZMax, 0, 100);
			l_ShotOutputValue = SetTweakedValuePerTimingRegion(l_ShotOutputValue, a_TweakValues);
		}
		else if(aBallZDepth >= m_RegionPerfect.m_ZMin && aBallZDepth < m_RegionPerfect.m_ZMax)
		{
			l_ShotOutputValue = 100;
		}
		else if(aBallZDepth >= m_RegionLate.m_ZMin && aBallZDepth < m_RegionLate.m_ZMax)
		{
			l_ShotOutputValue = CUtilities.NormaliseInRange(aBallZDepth, m_RegionLate.m_ZMin, m_RegionLate.m_ZMax, 100, 0);
		}
		else if(aBallZDepth >= m_RegionLateEdge.m_ZMin && aBallZDepth < m_RegionLateEdge.m_ZMax)
		{
            l_ShotOutputValue = -2;
		}

        DebugUtils.Log("Contact Point Timing >>>>>>>>>>>>>>>>> Value : " + l_ShotOutputValue, 0, DebugCategory.ALL);
		return l_ShotOutputValue;
	}

    /// <summary>
    /// Lowers the score by a percentage chosen by its quarter: 0..25 uses index 0, 25..50 index 1,
    /// 50..75 index 2 and 75..100 index 3. Example: 40 with a_TweakValues[1] = 10 becomes 40 - 4 =
    /// 36. Scores of exactly 100 or below 0 pass through unchanged. The array needs four entries
    /// for scores in the top quarter.
    /// </summary>
    private float SetTweakedValuePerTimingRegion(float aValue, float[] a_TweakValues)
    {
        if (aValue >= 0 && aValue < 25)
        {
            aValue -= aValue * a_TweakValues[0] / 100;
        }
        else if (aValue >= 25 && aValue < 50)
        {
            aValue -= aValue * a_TweakValues[1] / 100;
        }
        else if (aValue >= 50 && aValue < 75)
        {
            aValue -= aValue * a_TweakValues[2] / 100;
        }
        else if (aValue >= 75 && aValue < 100)
        {
            aValue -= aValue * a_TweakValues[3] / 100;
        }

        return aValue;
    }

    //Hit Region for AI
    public float GetAIHitRegionOutput(float aBallZDepth)
    {
        // AI timing is all or nothing. It is 100 only inside the perfect band and 0 everywhere
        // else, and m_ShotTiming is written only on a hit.
        float l_ShotOutputValue = 0;


        if (aBallZDepth >= m_RegionPerfect.m_ZMin && aBallZDepth < m_RegionPerfect.m_ZMax)
        {
            CGameSettings.m_ShotTiming = "AI Shot Timing 100";
            l_ShotOutputValue = 100;            
        }
        return l_ShotOutputValue;
    }

    //internal function
    internal float GetRelativeValues(float aBallZDepth)
    {
        // Gives closeness to the perfect band on a 0..1 scale: 1 inside it, rising from 0 across
        // the early band, falling to 0 across the late band, and 0 in both edge bands and outside
        // all bands.
        float l_Values = 0;
        if (aBallZDepth >= m_RegionEarlyEdge.m_ZMin && aBallZDepth < m_RegionEarlyEdge.m_ZMax)
        {
            l_Values = 0;    
        }
        else if (aBallZDepth >= m_RegionEarly.m_ZMin && aBallZDepth < m_RegionEarly.m_ZMax)
        {
            l_Values = CUtilities.NormaliseInRange(aBallZDepth, m_RegionEarly.m_ZMin, m_RegionEarly.m_ZMax, 0, 1);
        }
        else if (aBallZDepth >= m_RegionPerfect.m_ZMin && aBallZDepth < m_RegionPerfect.m_ZMax)
        {
            l_Values = 1;
        }
        else if (aBallZDepth >= m_RegionLate.m_ZMin && aBallZDepth < m_RegionLate.m_ZMax)
        {
            l_Values = CUtilities.NormaliseInRange(aBallZDepth, m_RegionLate.m_ZMin, m_RegionLate.m_ZMax, 1, 0);
        }
        else if (aBallZDepth >= m_RegionLateEdge.m_ZMin && aBallZDepth < m_RegionLateEdge.m_ZMax)
        {
            l_Values = 0;
        }

        return l_Values;
    }
	#endregion
}

[System.Serializable]
public class CPlataueRegion
{
    public float m_ZMin;
    public float m_ZMax;

    #region Class Methods

    /// <summary>
    /// Both ends are inclusive here, unlike the half-open tests in CHitRegion. A hit reports 100.
    /// </summary>
    public bool IsPresentInPlataue(float aBallZDepth,out float aValue)
    {
        aValue = 0;
        if (aBallZDepth >= m_ZMin && aBallZDepth <= m_ZMax)
        {
            aValue = 100;
            return true;
        }
        return false;
    } 
    #endregion
}

[System.Serializable]
public class CDropSlopeRegion
{
    public enum eSlopeLocation
    {
        BeforePerfect,
        AfterPerfect
    }
    public float m_ZMin;
    public float m_ZMax;
    public float m_Angle;
    public eSlopeLocation m_Type;

    #region Class Methods

    /// <summary>
    /// Inside the closed range the value grows from m_ZMin toward m_ZMax for AfterPerfect, and from
    /// m_ZMax toward m_ZMin for BeforePerfect, then is clamped to 0..100. Example: range 2..6 as
    /// AfterPerfect with depth 5 gives 3 * 100 / 4 = 75.
    /// </summary>
    public bool IsPresentInDropSlope(float aBallZDepth, out float aValue)
    {
        aValue = 0;
        float l_ValueInverse = 0;
        if (aBallZDepth >= m_ZMin && aBallZDepth <= m_ZMax)
        {
            switch (m_Type)
            {
                case eSlopeLocation.AfterPerfect:
                     l_ValueInverse = aBallZDepth - m_ZMin;
                    break;
                case eSlopeLocation.BeforePerfect:
                     l_ValueInverse = m_ZMax - aBallZDepth;
                    break;
            }
            
            aValue = (l_ValueInverse * 100 / Mathf.Abs(m_ZMax - m_ZMin)); 
            if (aValue >= 100)
                aValue = 100;
            else if (aValue <= 0)
                aValue = 0;
            return true;
        }
        return false;
    } 

    #endregion
}

/// <summary>
/// Serialised holder for the three percentages kept in CHitRegion.m_RegionValues.
/// </summary>
[System.Serializable]
public class CRegionValues
{
    public float m_PercLateRegion;
    public float m_PercPerfectRegionMax;
    public float m_PercPerfectRegionMin;
}
