using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;
using UnityEngine;

[Serializable]
[XmlRootAttribute("CBowlingAIBallPitchingData")]
public class CBowlingAIBallPitchingData 
{
	/// <summary>
	/// XmlSerializer matches these element names, so renaming one leaves the matching field at its
	/// default when loading existing files.
	/// </summary>
	[XmlElement("m_numberOfRows")]
	public int m_numberOfRows = 0;
	[XmlElement("m_numberOfColumns")]
	public int m_numberOfColumns = 0;

	[XmlElement("m_pointFrom")]
	public Vector3 m_pointFrom = Vector3.zero;
	
	[XmlElement("m_pointTo")]
	public Vector3 m_pointTo = Vector3.zero;
	
	[XmlElement("m_pointSpinFrom")]
	public Vector3 m_pointSpinFrom = Vector3.zero;

	[XmlElement("m_pointSpinTo")]
	public Vector3 m_pointSpinTo = Vector3.zero;
		
	//this is container for the rows
	[XmlArray(ElementName = "Container")]
	//by elementName, you can specify single array item here
	[XmlArrayItem(ElementName = "Row")]
	public List<CBowlingAIBallPitchingRegionDataRowContainer> m_lisOfBallPitchingRegionContainer = new List<CBowlingAIBallPitchingRegionDataRowContainer>();
}

[Serializable]
public class CBowlingAIBallPitchingRegionDataRowContainer
{
	[XmlArray(ElementName = "Column")]
	[XmlArrayItem(ElementName = "Region")]
	public List<CBowlingAIBallPitchingRegionData> m_lisOfBallPitchingRegion = new List<CBowlingAIBallPitchingRegionData>();
}

/// <summary>
/// Rect serializes through its public properties; x, y, width and height describe one pitching
/// cell.
/// </summary>
[Serializable]
public class CBowlingAIBallPitchingRegionData
{
	//this is for single cell here
	//each cell is single data object
	[XmlElement("m_region")]
	public Rect m_region;
}
