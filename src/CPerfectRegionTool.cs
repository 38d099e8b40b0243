/*
 * Loads a list of region records from an XML file under the project's data folder and lays six
 * marker sprites out along a horizontal track for the record whose region type matches the popup's
 * current value. Positions are cumulative: each marker sits at the previous one plus its segment's
 * percentage of m_PitchWidth, measured from a left origin of 100. Saving runs the same arithmetic
 * backwards, turning the markers' x positions into segment widths, then updates or appends the
 * matching record and rewrites the whole file. Awake must run before saving, since it sets the
 * absolute folder path that saveXMLFile uses.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.IO;
public class CPerfectRegionTool : MonoBehaviour
{
    public UISprite m_Early;
    public UISprite m_MinPerfect;
    public UISprite m_MaxPerfect;
    public UISprite m_Late;
    public UISprite m_LateEdge;
    public UISprite m_EarlyEdge;

    public UIPopupList m_RegionList;

    /// <summary>
    /// Awake replaces this relative value with one prefixed by Application.dataPath, and
    /// saveXMLFile uses whatever value is current.
    /// </summary>
    string s_filePath = "/Resources/BatsmanData/";
    public string s_fileName = "PerfectRegionData.xml";

    /// <summary>
    /// Local units equal to 100 percent; every stored segment is a percentage of this width.
    /// </summary>
    public float m_PitchWidth = 1000.0f;
    /// <summary>
    /// Stays an empty list when no file exists or deserialization throws, so the first save appends
    /// a new record.
    /// </summary>
    public List<CPerfectRegionData> s_items;

    void Awake()
    {
        s_items = new List<CPerfectRegionData>();

        s_filePath = Application.dataPath + "/Resources/BatsmanData/";
        if (File.Exists(s_filePath + s_fileName))
        {
            XmlSerializer l_Serializer = new XmlSerializer(typeof(List<CPerfectRegionData>));
            using (FileStream l_FileStream = new FileStream(s_filePath + s_fileName, FileMode.Open))
            {
                try
                {
                    // The as cast sets s_items to null if the result is not a list; display then
                    // does nothing and saving skips the update.
                    s_items = l_Serializer.Deserialize(l_FileStream) as List<CPerfectRegionData>;
                    DisplayDataForItems();
                }
                catch (Exception ex)
                {
                    // An exception here leaves s_items as the empty list created above.
                    Debug.LogError(ex.Message);
                }
            }
        }
    }

    /// <summary>
    /// Matches records to the popup by string comparison and positions the markers from the first
    /// match only.
    /// </summary>
    void DisplayDataForItems()
    {
        if ((s_items != null) && (s_items.Count > 0))
        {
            int l_Count = s_items.Count;
            for (int i = 0; i < l_Count; ++i)
            {
                if (s_items[i].m_RegionType.ToString() == m_RegionList.value.ToString())
                {
                    // With m_PitchWidth 1000 and m_EarlyMiss 10, this gives 10*1000/100+100 = 200;
                    // an m_EarlyEdge of 5 then puts the next marker at 50+200 = 250.
                    float l_PositionEarlyEdge = ((s_items[i].m_EarlyMiss * m_PitchWidth) / 100) + 100;
                    float l_PositionEarly = ((s_items[i].m_EarlyEdge * m_PitchWidth) / 100) + l_PositionEarlyEdge;
                    float l_PositionPerfectMin = ((s_items[i].m_Early * m_PitchWidth) / 100) + l_PositionEarly;
                    float l_PositionPerfectMax= ((s_items[i].m_Perfect * m_PitchWidth) / 100) + l_PositionPerfectMin;
                    float l_PositionLate = ((s_items[i].m_Late * m_PitchWidth) / 100) + l_PositionPerfectMax;
                    float l_PositionLateEdge = ((s_items[i].m_LateEdge * m_PitchWidth) / 100) + l_PositionLate;

                    // Only x is recomputed; y is kept and z is forced to 0.
                    m_EarlyEdge.transform.localPosition = new Vector3(l_PositionEarlyEdge, m_EarlyEdge.transform.localPosition.y, 0);
                    m_Early.transform.localPosition = new Vector3(l_PositionEarly, m_Early.transform.localPosition.y, 0);
                    m_MinPerfect.transform.localPosition = new Vector3(l_PositionPerfectMin, m_MinPerfect.transform.localPosition.y, 0);
                    m_MaxPerfect.transform.localPosition = new Vector3(l_PositionPerfectMax, m_MaxPerfect.transform.localPosition.y, 0);
                    m_Late.transform.localPosition = new Vector3(l_PositionLate, m_Late.transform.localPosition.y, 0);
                    m_LateEdge.transform.localPosition = new Vector3(l_PositionLateEdge, m_LateEdge.transform.localPosition.y, 0);
                    break;
                }
            }
        }
    }
    /// <summary>
    /// FileMode.Create truncates any existing file, so the serialized list replaces the file's
    /// whole contents.
    /// </summary>
    void saveXMLFile()
    {
        if (!Directory.Exists(s_filePath))
        {
            Directory.CreateDirectory(s_filePath);
        }
        using (FileStream l_FileStream = new FileStream(s_filePath + s_fileName, FileMode.Create))
        {
            XmlSerializer l_Serializer = new XmlSerializer(typeof(List<CPerfectRegionData>));
            l_Serializer.Serialize(l_FileStream, s_items);
        }
    }

    /// <summary>
    /// Reads each marker's x, converts it to a cumulative percentage, and subtracts the widths
    /// already found to get each segment's width.
    /// </summary>
    public void OnSaveButtonClicked()
    {
        float l_EarlyEdgeLocalValue = m_EarlyEdge.transform.localPosition.x;
        float l_EarlyLocalValue = m_Early.transform.localPosition.x;
        float l_MinPerfectLocalValue = m_MinPerfect.transform.localPosition.x;
        float l_MaxPerfectLocalValue = m_MaxPerfect.transform.localPosition.x;
        float l_LateLocalValue = m_Late.transform.localPosition.x;
        float l_LateEdgeLocalValue = m_LateEdge.transform.localPosition.x;

        float l_EarlyMiss = GetRangeCalculation(l_EarlyEdgeLocalValue);
        // Inverse of the display example: the marker at 250 gives (250-100)*100/1000 = 15, minus
        // the early miss of 10, which is a width of 5.
        float l_EarlyEdge = GetRangeCalculation(l_EarlyLocalValue) - l_EarlyMiss;
        float l_Early = GetRangeCalculation(l_MinPerfectLocalValue) - (l_EarlyMiss + l_EarlyEdge);
        float l_Perfect = GetRangeCalculation(l_MaxPerfectLocalValue) - (l_EarlyMiss + l_EarlyEdge + l_Early);
        float l_Late = GetRangeCalculation(l_LateLocalValue) - (l_EarlyMiss + l_EarlyEdge + l_Early + l_Perfect);
        float l_LateEdge = GetRangeCalculation(l_LateEdgeLocalValue) - (l_EarlyMiss + l_EarlyEdge + l_Early + l_Perfect + l_Late);
        // The late miss is whatever remains of 100 percent, and it goes negative if the last
        // marker lies past 100+m_PitchWidth.
        float l_LateMiss = 100 - (l_EarlyMiss + l_EarlyEdge + l_Early + l_Perfect + l_Late + l_LateEdge);

        bool l_RegionNodeAvailable = false;
        // If s_items is null, no record is updated or added, but the file is still written.
        if (s_items != null)
        {
            if (s_items.Count > 0)
            {
                int l_Count = s_items.Count;
                for (int i = 0; i < l_Count; ++i)
                {
                    // Unlike the display loop, this does not break, so every record with the
                    // matching type is overwritten.
                    if (s_items[i].m_RegionType.ToString() == m_RegionList.value.ToString())
                    {
                        s_items[i].m_RegionType = m_RegionList.value.ToString();
                        s_items[i].m_EarlyMiss = l_EarlyMiss;
                        s_items[i].m_EarlyEdge = l_EarlyEdge;
                        s_items[i].m_Early = l_Early;
                        s_items[i].m_Perfect = l_Perfect;
                        s_items[i].m_Late = l_Late;
                        s_items[i].m_LateEdge = l_LateEdge;
                        s_items[i].m_LateMiss = l_LateMiss;
                        l_RegionNodeAvailable = true;
                    }
                }
                if (!l_RegionNodeAvailable)
                {
                    AddData(l_EarlyMiss, l_EarlyEdge, l_Early, l_Perfect, l_Late, l_LateEdge, l_LateMiss);
                }
            }
            else
            {
                AddData(l_EarlyMiss, l_EarlyEdge, l_Early, l_Perfect, l_Late, l_LateEdge, l_LateMiss);
            }
        }

        saveXMLFile();
    }

    /// <summary>
    /// Maps a local x to a percentage of the pitch from the origin of 100, the inverse of the
    /// display formula.
    /// </summary>
    private float GetRangeCalculation(float a_Val)
    {
        return (((a_Val - 100.0f) * 100.0f) / m_PitchWidth);
    }

    /// <summary>
    /// Appends a new record tagged with the popup's current value; it does not check for an
    /// existing record of that type.
    /// </summary>
    public void AddData(float a_fEarlyMiss, float a_fEarlyEdge, float a_fEarly, float a_fPerfect, float a_fLate, float a_fLateEdge, float a_fLateMiss)
    {
        CPerfectRegionData l_newData = new CPerfectRegionData();
        l_newData.m_RegionType = m_RegionList.value.ToString();
        l_newData.m_EarlyMiss = a_fEarlyMiss;
        l_newData.m_EarlyEdge = a_fEarlyEdge;
        l_newData.m_Early = a_fEarly;
        l_newData.m_Perfect = a_fPerfect;
        l_newData.m_Late = a_fLate;
        l_newData.m_LateEdge = a_fLateEdge;
        l_newData.m_LateMiss = a_fLateMiss;
        s_items.Add(l_newData);
    }

    /// <summary>
    /// Public entry point that re-applies the layout for whatever the popup currently holds.
    /// </summary>
    public void SetCurrentSelection()
    {
        DisplayDataForItems();
    }
}
