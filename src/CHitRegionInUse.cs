/*
 * Keeps a second set of timing bands, sized from animation frame marks instead of percentages, and
 * is reached through Singleton<CHitRegionInUse>. OnInstanceCreated must run before SetAllRegions,
 * because it creates the region objects whose bounds SetAllRegions writes and the scoring methods
 * read. SetAllRegions turns frame gaps into shares of the stumps-to-ball-start distance, resizes
 * the perfect band by the striker's ability, and stacks five bands in increasing Z from the ball
 * start. The scoring methods classify a ball depth the same way as in CHitRegion, and
 * GetHitRegionOutput also writes its result into CGameSettings.
 */
using System;
using UnityEngine;

public class CHitRegionInUse : Singleton<CHitRegionInUse>, ISingleton
{
    #region Class Methods

    /// <summary>
    /// Private, so code outside the class cannot construct an instance directly.
    /// </summary>
    private CHitRegionInUse()
    {
    }

    /// <summary>
    /// Each call replaces all eight region objects with fresh ones and drops any bounds set
    /// earlier, so SetAllRegions has to run again afterwards.
    /// </summary>
    public void OnInstanceCreated()
    {
        //Initialize required members
        this.ReInitialize();

        this.m_PlataueRegion = new CPlataueRegionInUse();
        this.m_RegionBeforePerfect = new CDropSlopeRegionInUse();
        this.m_RegionAfterPerfect = new CDropSlopeRegionInUse();
        this.m_RegionEarlyEdge = new CDropSlopeRegionInUse();
        this.m_RegionEarly = new CDropSlopeRegionInUse();
        this.m_RegionPerfect = new CDropSlopeRegionInUse();
        this.m_RegionLate = new CDropSlopeRegionInUse();
        this.m_RegionLateEdge = new CDropSlopeRegionInUse();
    }

    public void ReInitialize()
    {
    }

    #endregion

    #region Public Methods

    public void SetAllRegions(PerfectRegionAnimationElement a_PerfectRegionData)
    {
        // Uses the current striker's Ability and passes no animation data.
        this.SetAllRegions(null, a_PerfectRegionData, CGameModuleHandler.Instance.BatsmanModuleHandler.Striker.Ability);
    }

    /// <summary>
    /// Each frame mark in a_PerfectRegionData is a boundary. A band's width is the gap between two
    /// consecutive marks, taken as gap * 100 / 21 per cent of the total Z distance. Example: marks
    /// m_EarlyEdge 3, m_Early 5, m_Perfect 8, m_Late 11, m_LateEdge 13 and m_LateMiss 14 give
    /// 14.29% before the early edge, then early edge 9.52%, early 14.29%, perfect 14.29%, late
    /// 9.52% and late edge 4.76%. Marks out of order give negative gaps, which are clamped to zero
    /// below.
    /// </summary>
    public void SetAllRegions(CBatsmanAnimationData a_CurrentAnimationData, PerfectRegionAnimationElement a_PerfectRegionData, float a_Ability)
    {
        //Perfect Region From Contact Point
        float l_StrikerStumpsZPos = CObjectBehaviourSingleton<CStumpsModuleHandler>.Instance.StrikerStumps.transform.position.z;
        float l_BallStartPosZ = CGameSettings.m_vBallStartPos.z;
        float l_TotalDistanceFromContactPoint = Mathf.Abs(l_StrikerStumpsZPos - l_BallStartPosZ);

        //Calculate each frame value
        float l_EarlyMissFrames = a_PerfectRegionData.m_EarlyEdge;

        // The first mark is measured from frame 0, so this share only moves where the early edge
        // band begins.
        float l_PercEarlyMiss = (l_EarlyMissFrames * 100) / 21;

        //Collect relative percent
        float l_PercEarlyEdge = ((a_PerfectRegionData.m_Early - a_PerfectRegionData.m_EarlyEdge) * 100) / 21;
        float l_PercEarly = ((a_PerfectRegionData.m_Perfect - a_PerfectRegionData.m_Early) * 100) / 21;
        float l_PercPerfect = ((a_PerfectRegionData.m_Late - a_PerfectRegionData.m_Perfect) * 100) / 21;
        float l_PercLate = ((a_PerfectRegionData.m_LateEdge - a_PerfectRegionData.m_Late) * 100) / 21;

        // The late edge band covers the gap from m_LateEdge to m_LateMiss.
        float l_PercLateEndFrame = ((a_PerfectRegionData.m_LateMiss - a_PerfectRegionData.m_LateEdge)*100) / 21;

        // Unlike CHitRegion, ability is rescaled into a range that starts at the current perfect
        // percentage and ends at the debug value m_PerfectRegionPercentageTweaking. An ability of
        // 30 therefore leaves the perfect width at its start value, and 150 moves it to the debug
        // value.
        float l_Ability = CUtilities.NormaliseInRange(a_Ability, 30, 150, l_PercPerfect, CDebugSettings.Instance.m_PerfectRegionPercentageTweaking);
        float l_PercDiff = l_Ability - l_PercPerfect;

        //Distribute
        l_PercPerfect = l_Ability;
        l_PercEarly -= l_PercDiff / 2;
        l_PercLate -= l_PercDiff / 2;
        

        //Converting percentage to distance for plotting in zones.
        float l_EarlyMissValue = SetValueToZeroIfLessThanZero(l_PercEarlyMiss) * l_TotalDistanceFromContactPoint / 100;
        float l_EarlyEdgeValue = SetValueToZeroIfLessThanZero(l_PercEarlyEdge) * l_TotalDistanceFromContactPoint / 100;
        float l_EarlyValue = SetValueToZeroIfLessThanZero(l_PercEarly) * l_TotalDistanceFromContactPoint / 100;
        float l_PerfectValue = SetValueToZeroIfLessThanZero(l_PercPerfect) * l_TotalDistanceFromContactPoint / 100;
        float l_LateValue = SetValueToZeroIfLessThanZero(l_PercLate) * l_TotalDistanceFromContactPoint / 100;
        // The late edge band is sized from the frames between m_LateEdge and m_LateMiss.
        float l_LateMissEndValue = SetValueToZeroIfLessThanZero(l_PercLateEndFrame) * l_TotalDistanceFromContactPoint / 100;

        //Settings row values to be plotted.
        float l_EarlyMissX = l_BallStartPosZ + l_EarlyMissValue;
        float l_EarlyEdgeX = l_EarlyMissX + l_EarlyEdgeValue;
        float l_EarlyRegionX = l_EarlyEdgeX + l_EarlyValue;
        float l_PerfectX = l_EarlyRegionX + l_PerfectValue;
        float l_LateRegionX = l_PerfectX + l_LateValue;
        float l_LateEdgeRegionX = l_LateRegionX + l_LateMissEndValue;

        //Settings different region Z Values
        this.m_RegionEarlyEdge.m_ZMin = l_EarlyMissX;
        this.m_RegionEarlyEdge.m_ZMax = l_EarlyEdgeX;

        this.m_RegionEarly.m_ZMin = l_EarlyEdgeX;
        this.m_RegionEarly.m_ZMax = l_EarlyRegionX;

        this.m_RegionPerfect.m_ZMin = l_EarlyRegionX;
        this.m_RegionPerfect.m_ZMax = l_PerfectX;

        this.m_RegionLate.m_ZMin = l_PerfectX;
        this.m_RegionLate.m_ZMax = l_LateRegionX;

        this.m_RegionLateEdge.m_ZMin = l_LateRegionX;
        this.m_RegionLateEdge.m_ZMax = l_LateEdgeRegionX;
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

    /// <summary>
    /// Overwrites the two hidden stat fields without recomputing any band bounds.
    /// </summary>
    public void BatsmanStats(float aPlataeu, float aDropAngle)
    {
        this.m_Plataue = aPlataeu;
        this.m_DropAngle = aDropAngle;
    }

    //Hit Region
    public float GetHitRegionOutput(float aBallZDepth, float[] a_TweakValues)
    {
        // Band tests are half-open, min inclusive and max exclusive, so a depth on a shared bound
        // falls into the later band. Results are 0 for either miss, -1 and -2 for the edges, a
        // tweaked 0..100 early score, 100 for perfect and a falling 100..0 late score. Only the
        // miss branches clear BallCanBeHit, and they leave m_ShotTiming unchanged.
        float l_ShotOutputValue = 0;
        if (aBallZDepth < this.m_RegionEarlyEdge.m_ZMin)
        {
            l_ShotOutputValue = 0;
            CGameSettings.BallHitRegion = CGameSettings.EBallHitRegion.EarlyMiss;
            CGameSettings.BallCanBeHit = false;
            CGameSettings.TimingFeedback = CGameSettings.ETimingFeedback.Too_Early;
        }
        else if (aBallZDepth >= this.m_RegionEarlyEdge.m_ZMin && aBallZDepth < this.m_RegionEarlyEdge.m_ZMax)
        {
            CGameSettings.BallHitRegion = CGameSettings.EBallHitRegion.TooEarly;
            CGameSettings.m_ShotTiming = "Early Edge";
            l_ShotOutputValue = -1;
            CGameSettings.TimingFeedback = CGameSettings.ETimingFeedback.Too_Early;
        }
        else if (aBallZDepth >= this.m_RegionEarly.m_ZMin && aBallZDepth < this.m_RegionEarly.m_ZMax)
        {
            l_ShotOutputValue = CUtilities.NormaliseInRange(aBallZDepth, this.m_RegionEarly.m_ZMin, this.m_RegionEarly.m_ZMax, 0, 100);
            l_ShotOutputValue = this.SetTweakedValuePerTimingRegion(l_ShotOutputValue, a_TweakValues);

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
        else if (aBallZDepth >= this.m_RegionPerfect.m_ZMin && aBallZDepth < this.m_RegionPerfect.m_ZMax)
        {
            l_ShotOutputValue = 100;
            CGameSettings.m_ShotTiming = l_ShotOutputValue.ToString();
            CGameSettings.TimingFeedback = CGameSettings.ETimingFeedback.Perfectly_Timed;
            CGameSettings.BallHitRegion = CGameSettings.EBallHitRegion.Perfect;
        }
        else if (aBallZDepth >= this.m_RegionLate.m_ZMin && aBallZDepth < this.m_RegionLate.m_ZMax)
        {
            l_ShotOutputValue = CUtilities.NormaliseInRange(aBallZDepth, this.m_RegionLate.m_ZMin, this.m_RegionLate.m_ZMax, 100, 0);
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
        else if (aBallZDepth >= this.m_RegionLateEdge.m_ZMin && aBallZDepth < this.m_RegionLateEdge.m_ZMax)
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
            // Forces a perfect value, text and feedback, but keeps the hit region and hit flag
            // from the branch above.
            l_ShotOutputValue = 100;
            CGameSettings.m_ShotTiming = l_ShotOutputValue.ToString();
            CGameSettings.TimingFeedback = CGameSettings.ETimingFeedback.Perfectly_Timed;
        }

        return l_ShotOutputValue;
    }

    /// <summary>
    /// Uses the same bands and scores with no CGameSettings writes, no debug override and no
    /// logging. Outside every band the result is 0.
    /// </summary>
    public float GetHitRegionOutputWhenContactPointReached(float aBallZDepth, float[] a_TweakValues)
    {
        float l_ShotOutputValue = 0;

        if (aBallZDepth >= this.m_RegionEarlyEdge.m_ZMin && aBallZDepth < this.m_RegionEarlyEdge.m_ZMax)
        {
            l_ShotOutputValue = -1;
        }
        else if (aBallZDepth >= this.m_RegionEarly.m_ZMin && aBallZDepth < this.m_RegionEarly.m_ZMax)
        {
            l_ShotOutputValue = CUtilities.NormaliseInRange(aBallZDepth, this.m_RegionEarly.m_ZMin, this.m_RegionEarly.m_ZMax, 0, 100);
            l_ShotOutputValue = this.SetTweakedValuePerTimingRegion(l_ShotOutputValue, a_TweakValues);
        }
        else if (aBallZDepth >= this.m_RegionPerfect.m_ZMin && aBallZDepth < this.m_RegionPerfect.m_ZMax)
        {
            l_ShotOutputValue = 100;
        }
        else if (aBallZDepth >= this.m_RegionLate.m_ZMin && aBallZDepth < this.m_RegionLate.m_ZMax)
        {
            l_ShotOutputValue = CUtilities.NormaliseInRange(aBallZDepth, this.m_RegionLate.m_ZMin, this.m_RegionLate.m_ZMax, 100, 0);
        }
        else if (aBallZDepth >= this.m_RegionLateEdge.m_ZMin && aBallZDepth < this.m_RegionLateEdge.m_ZMax)
        {
            l_ShotOutputValue = -2;
        }

        return l_ShotOutputValue;
    }

    /// <summary>
    /// Cuts the early score by the percentage for its quarter (0..25 index 0 up to 75..100 index
    /// 3). For example, 80 with a_TweakValues[3] = 25 becomes 60. Exactly 100 or negative scores
    /// are unchanged.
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
        // Returns 100 only inside the perfect band and 0 anywhere else, setting the timing text
        // only on a hit.
        float l_ShotOutputValue = 0;

        if (aBallZDepth >= this.m_RegionPerfect.m_ZMin && aBallZDepth < this.m_RegionPerfect.m_ZMax)
        {
            CGameSettings.m_ShotTiming = "AI Shot Timing 100";
            l_ShotOutputValue = 100;
        }
        return l_ShotOutputValue;
    }

    //internal function
    internal float GetRelativeValues(float aBallZDepth)
    {
        // Returns 1 in the perfect band, a linear rise across the early band and a fall across the
        // late band, and 0 in the edge bands and outside them.
        float l_Values = 0;
        if (aBallZDepth >= this.m_RegionEarlyEdge.m_ZMin && aBallZDepth < this.m_RegionEarlyEdge.m_ZMax)
        {
            l_Values = 0;
        }
        else if (aBallZDepth >= this.m_RegionEarly.m_ZMin && aBallZDepth < this.m_RegionEarly.m_ZMax)
        {
            l_Values = CUtilities.NormaliseInRange(aBallZDepth, this.m_RegionEarly.m_ZMin, this.m_RegionEarly.m_ZMax, 0, 1);
        }
        else if (aBallZDepth >= this.m_RegionPerfect.m_ZMin && aBallZDepth < this.m_RegionPerfect.m_ZMax)
        {
            l_Values = 1;
        }
        else if (aBallZDepth >= this.m_RegionLate.m_ZMin && aBallZDepth < this.m_RegionLate.m_ZMax)
        {
            l_Values = CUtilities.NormaliseInRange(aBallZDepth, this.m_RegionLate.m_ZMin, this.m_RegionLate.m_ZMax, 1, 0);
        }
        else if (aBallZDepth >= this.m_RegionLateEdge.m_ZMin && aBallZDepth < this.m_RegionLateEdge.m_ZMax)
        {
            l_Values = 0;
        }

        return l_Values;
    }

    #endregion

    //variables holding the values for determining about the best shot in any/all regions

    #region members

    public float m_RegionStart = -10.0f;
    public float m_RegionEnd = 10.0f;
    /// <summary>
    /// Null until OnInstanceCreated has run.
    /// </summary>
    public CPlataueRegionInUse m_PlataueRegion;
    public CDropSlopeRegionInUse m_RegionBeforePerfect;
    public CDropSlopeRegionInUse m_RegionAfterPerfect;
    /// <summary>
    /// SetAllRegions writes only the five bands from here to m_RegionLateEdge, each starting where
    /// the previous one ends.
    /// </summary>
    public CDropSlopeRegionInUse m_RegionEarlyEdge;
    public CDropSlopeRegionInUse m_RegionEarly;
    public CDropSlopeRegionInUse m_RegionPerfect;
    public CDropSlopeRegionInUse m_RegionLate;
    public CDropSlopeRegionInUse m_RegionLateEdge;

    [HideInInspector]
    public float m_PerfectRegion = 50.0f;
    [HideInInspector]
    public float m_Plataue = 10.0f;
    [HideInInspector]
    public float m_DropAngle = 30.0f;

    #endregion
}

[Serializable]
public class CPlataueRegionInUse
{
    #region Public Methods

    /// <summary>
    /// Both ends are inclusive. A depth in range reports 100.
    /// </summary>
    public bool IsPresentInPlataue(float aBallZDepth, out float aValue)
    {
        aValue = 0;
        if (aBallZDepth >= this.m_ZMin && aBallZDepth <= this.m_ZMax)
        {
            aValue = 100;
            return true;
        }
        return false;
    }

    #endregion

    public float m_ZMin;
    public float m_ZMax;
}

[Serializable]
public class CDropSlopeRegionInUse
{
    #region Public Methods

    /// <summary>
    /// Inside the closed range the value grows from m_ZMin for AfterPerfect, or from m_ZMax for
    /// BeforePerfect, as a percentage of the range width clamped to 0..100. Example: range 0..10 as
    /// BeforePerfect with depth 4 gives 6 * 100 / 10 = 60.
    /// </summary>
    public bool IsPresentInDropSlope(float aBallZDepth, out float aValue)
    {
        aValue = 0;
        float l_ValueInverse = 0;
        if (aBallZDepth >= this.m_ZMin && aBallZDepth <= this.m_ZMax)
        {
            switch (this.m_Type)
            {
                case eSlopeLocation.AfterPerfect:
                    l_ValueInverse = aBallZDepth - this.m_ZMin;
                    break;
                case eSlopeLocation.BeforePerfect:
                    l_ValueInverse = this.m_ZMax - aBallZDepth;
                    break;
            }

            aValue = (l_ValueInverse * 100 / Mathf.Abs(this.m_ZMax - this.m_ZMin));
            if (aValue >= 100)
            {
                aValue = 100;
            }
            else if (aValue <= 0)
            {
                aValue = 0;
            }

            return true;
        }
        return false;
    }

    #endregion

    /// <summary>
    /// Chooses which end of the range IsPresentInDropSlope measures from.
    /// </summary>
    public enum eSlopeLocation
    {
        BeforePerfect,
        AfterPerfect
    }

    public float m_ZMin;
    public float m_ZMax;
    public float m_Angle;
    public eSlopeLocation m_Type;
}

[Serializable]
public class CRegionValuesInUse
{
    public float m_PercLateRegion;
    public float m_PercPerfectRegionMax;
    public float m_PercPerfectRegionMin;
}
