/*
 * Serializable hit-region settings for one grid cell, split per batsman type. InitializeList
 * builds a default table of five entries, each with twelve false region flags, one per RegionType
 * value r0 to r11.
 */
using UnityEngine;
using System.Xml.Serialization;
using System;
using System.Collections.Generic;

[Serializable]
public class CBatsmanBattingAIHitRegionData
{
    public CHitRegionTypes.GridType m_GridType;
    public List<CBatsmanAITypeRegions> m_BatsmanTypeRegions;

    public CBatsmanBattingAIHitRegionData()
    {
    }

    public void InitializeList()
    {
        m_BatsmanTypeRegions = new List<CBatsmanAITypeRegions>();
        // Five entries; every one is tagged Bronze here, and nothing in this method assigns any
        // other tier.
        for (int i = 0; i < 5; i++)
        {
            CBatsmanAITypeRegions l_BatsmanTypeRegion = new CBatsmanAITypeRegions();
            l_BatsmanTypeRegion.m_eBatsmanType = CIGModelPlayer.EPlayerTier.Bronze;
            l_BatsmanTypeRegion.m_RegionType = new List<bool>();
            for (int j = 0; j < 12; j++)
            {
                l_BatsmanTypeRegion.m_RegionType.Add(false);
            }
            m_BatsmanTypeRegions.Add(l_BatsmanTypeRegion);
        }
    }
}

[Serializable]
public class CBatsmanAITypeRegions
{
    public CIGModelPlayer.EPlayerTier m_eBatsmanType;
    public List<bool> m_RegionType;
}
