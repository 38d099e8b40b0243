/*
 * Describes one batsman animation: the clip, shot type, hit frame, hit position, shot direction
 * and grid region, plus two flag lists. InitializeList sizes those lists with false entries: one
 * per region record deserialized from the XML text asset at the region file path, and one per shot
 * type name, so flag indices follow region order and shot enum order.
 */
using UnityEngine;
using System.Xml.Serialization;
using System;
using System.Collections.Generic;

public class CBatsmanAnimationData
{
    public CAnimationEnums.BatsmanAnimation m_Animation;
    public CBatsmanShotAnimationType.BatsmanShotAnimationType m_eShotAnimationType;
    public int m_HitFrameNumber;
    public Vector3 m_HitPosition;
    public Vector3 m_vShotDirection;
    public CAnimationEnums.GridRegion m_GridRegion;

    public List<bool> m_LstRegion;
    public List<bool> m_LstShotType;

    public CBatsmanAnimationData()
    {
    }

    public void InitializeList()
    {
        // Resources.Load returns null when no text asset exists at that path, and the .text access
        // below would then throw.
        TextAsset l_textAsset = (TextAsset)(Resources.Load(CGameSettings.BatsmanRegionFilePath, typeof(TextAsset)));
        var l_XmlSerializer = new XmlSerializer(typeof(List<CBatsmanRegionData>));        
        List<CBatsmanRegionData> l_lstRegion;
        
        using (var l_stringreader = new System.IO.StringReader(l_textAsset.text))
        {
            // The 'as' cast gives null if the XML root is not a region list, and the Count loop
            // below would then throw.
            l_lstRegion = l_XmlSerializer.Deserialize(l_stringreader) as List<CBatsmanRegionData>;
        }

        // Rebuilt each call, so calling again discards any flags already set.
        m_LstRegion = new List<bool>();
        for (int i = 0; i < l_lstRegion.Count; i++)
        {
            m_LstRegion.Add(false);
        }

        m_LstShotType = new List<bool>();
        for (int i = 0; i < Enum.GetNames(typeof(CGameSettings.EShotType)).Length; i++)
        {
            m_LstShotType.Add(false);
        }

    }
}
