using UnityEngine;
using System.Xml.Serialization;
using System.IO;
using System;
using System.Globalization;

/// <summary>
/// XML root CameraData; each camera is a Camera element inside CameraPosArray.
/// </summary>
[XmlRoot("CameraData")]
public class CCameraPositionsData 
{
    [XmlArray("CameraPosArray"), XmlArrayItem("Camera")]
    public CCamera[] m_arrCameraPositions;
	
	    /// <summary>
    /// Used for saving the current CCameraPosition data to path provided
    /// </summary>
    /// <param name="path"></param>
    public void Save(string path)
    {
        // FileMode.Create replaces any existing file at path.
        XmlSerializer serializer = new XmlSerializer(typeof(CCameraPositionsData));
        using (FileStream stream = new FileStream(path, FileMode.Create))
        {
            serializer.Serialize(stream, this);
        }
    }
	
	    /// <summary>
    /// Loads the CCameraPositions configuration data from the give XML file
    /// </summary>
    /// <param name="a_fileName">Name of XMLfile</param>
    /// <returns></returns>
    public static CCameraPositionsData Load(string a_fileName)
    {
        try
        {
            XmlSerializer serializer = new XmlSerializer(typeof(CCameraPositionsData));
            // Reads from Resources under ResourceData/, so a_fileName has no extension and the
            // file must be packed as a TextAsset.
            TextAsset textAsset = Resources.Load("ResourceData/" + a_fileName, typeof(TextAsset)) as TextAsset;
            if (textAsset == null)
            {
                DebugUtils.Log("Could Not Find XML*************", 0, DebugCategory.ALL);
                // Callers get null both when the asset is missing and when parsing fails.
                return null;
            }
            using (var reader = new StringReader(textAsset.text))
                return serializer.Deserialize(reader) as CCameraPositionsData;
        }
        catch (Exception ex)
        {
            DebugUtils.Log("Exception: " + ex.Message, 0, DebugCategory.ALL);
            return null;
        }
    }
	
	
	    /// <summary>
    /// Gets the CCamera for the specified ID.If not found then returns null
    /// </summary>
    /// <param name="a_posID">Position ID</param>
    /// <returns></returns>
    public CCamera GetCameraPositionByID(int a_posID)
    {
        // Returns the first match; throws if the array is null, which happens when the XML has no
        // CameraPosArray.
        foreach (var item in m_arrCameraPositions)
        {
            // Ids are stored as text and parsed on every comparison.
            if (CUtilities.IntParseFast(item.id) == a_posID)
            {
                return item;
            }
        }
        DebugUtils.Log("CAMERA Details not found for given positionID ", 0,DebugCategory.ALL);
        return null;
    }
	
	
	public CCamera GetCameraPositionByName(string camName)
    {
        foreach (var item in m_arrCameraPositions)
        {
            // Compared exactly, including case.
            if (item.name == camName)
            {
                return item;
            }
        }
        DebugUtils.Log("CAMERA Details not found for given positionID ", 0,DebugCategory.ALL);
        return null;
    }
}//class CCameraPositionsData ends here


public class CCamera
{
    [XmlAttribute("id")]
    public string id;

    [XmlAttribute("nm")]
    public string name;

    [XmlElement("position")]
    public CCameraPosition m_CameraPosition { get; set; }

    [XmlElement("rotation")]
    public CCameraRotation m_CameraRotation { get; set; }

    [XmlElement("fov")]
    public CCameraFOV m_CameraFOV { get; set; }

}//class CCamera ends here

/// <summary>
/// Values are kept as strings; Position parses them on every read.
/// </summary>
public class CCameraPosition
{
    [XmlAttribute("x")]
    public string posX;

    [XmlAttribute("y")]
    public string posY;

    [XmlAttribute("z")]
    public string posZ;

    private Vector3 m_VPosition;

    public Vector3 Position
    {
        get
        {
            // Parsed with the invariant culture to match the dot decimals stored in the XML;
            // a missing attribute throws.
            m_VPosition = new Vector3(float.Parse(posX, CultureInfo.InvariantCulture), float.Parse(posY, CultureInfo.InvariantCulture), float.Parse(posZ, CultureInfo.InvariantCulture));
            return m_VPosition;
        }
    }
}

public class CCameraRotation
{
    [XmlAttribute("x")]
    public string rotX;

    [XmlAttribute("y")]
    public string rotY;

    [XmlAttribute("z")]
    public string rotZ;

    private Vector3 m_VRotation;

    public Vector3 Rotation
    {
        get
        {
            // Parsing here uses the current culture.
            m_VRotation = new Vector3(float.Parse(rotX), float.Parse(rotY), float.Parse(rotZ));
            return m_VRotation;
        }
    }
}



public class CCameraFOV
{
    [XmlAttribute("value")]
    public string m_FOV { get; set; }
}
