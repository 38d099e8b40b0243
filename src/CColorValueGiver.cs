/*
 * Chooses a colour for a value by blending neighbouring entries of an inspector-set ColorSet list,
 * whose runtime thresholds Awake sets to each entry's index.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
public class CColorValueGiver : MonoBehaviour 
{
    public List<ColorSet> m_ColorsToConsider = null;

    void Awake()
    {
        if (m_ColorsToConsider == null || m_ColorsToConsider.Count < 1)
        {
            return;
        }
        for (int i = 0; i < m_ColorsToConsider.Count; i++)
		{
		   m_ColorsToConsider[i].m_MaxValue= i; 
		}
    }
    public Color GetColorFor(float aValue)
    {
        if (m_ColorsToConsider == null || m_ColorsToConsider.Count < 1)
        {
            return Color.white;
        }
        int aIndex = GetIndexOfSetWithValueMoreThan(aValue);

        // With three sets, 0.5 gives index 1 and a half blend of sets 0 and 1. Values at or below
        // 0, or above the last index, use set 0 alone. Color.Lerp clamps aValue to 0..1, so 1.5
        // yields exactly set 2.
        ColorSet aColorSetToConsider = (aIndex == -1 || aIndex == 0)
                                            ? m_ColorsToConsider[0]
                                            : m_ColorsToConsider[aIndex];
        ColorSet aColorToPreviousConsider = (aIndex == -1 || aIndex == 0)
                                            ? m_ColorsToConsider[0]
                                            : m_ColorsToConsider[aIndex - 1];

        return Color.Lerp(aColorToPreviousConsider.m_Color, aColorSetToConsider.m_Color, aValue);

    }

    /// <summary>
    /// Returns the first index whose threshold is at least aValue, or -1 when none is.
    /// </summary>
    private int GetIndexOfSetWithValueMoreThan(float aValue)
    {
        int aIndex = 0;
        foreach (ColorSet lSet in m_ColorsToConsider)
        {
            if (lSet.m_MaxValue >= aValue)
            {
                break;
            }
            aIndex++;
        }

        if (aIndex >= m_ColorsToConsider.Count)
        {
            aIndex = -1;
        }
        return aIndex;
    }
}

[Serializable]
public class ColorSet
{
    [NonSerialized]
    public float m_MaxValue = 0;
    public Color m_Color = default(Color);
}
