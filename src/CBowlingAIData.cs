using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;
using UnityEngine;

//read all bowler's grid system data from xml for all levels
[Serializable]
[XmlRootAttribute("CBowlingAIData")]
public class CBowlingAIData
{
	/// <summary>
	/// Tier and bowler type are XmlIgnore, so they are never read from the file and must be set
	/// after loading from these strings.
	/// </summary>
	[XmlElement("category")]
	public string m_bowlerCategory;
	
	//there can be rookie, amateur, pro, veteren category
	[XmlElement("CBowlerCategory")]
	public List<CBowlerCategory> m_listOfBowlerCategories;
	
	[XmlIgnore()]
	public CIGModelPlayer.EPlayerTier m_tier = CIGModelPlayer.EPlayerTier.Bronze;
}

[Serializable]
public class CBowlerCategory
{
	[XmlElement("bowlerType")]
	public string m_eBowlerType;
	
	/// <summary>
	/// XmlElement without XmlArray writes each Row directly under the category with no wrapper
	/// element.
	/// </summary>
	[XmlElement("Row")]
	public List<CBowlerGridDataRowContainer> m_listOfGridRowData;
	
	[XmlIgnore()]
	public CIGModelPlayer.EBowlerType m_type = CIGModelPlayer.EBowlerType.None;
}

[Serializable]
public class CBowlerGridDataRowContainer
{
	[XmlElement("Column")]
	public List<CBowlerGridData> m_listOfGridData;
}

[Serializable]
public class CBowlerGridData
{
	//there will be different grid
	//there are range for each pitch
	[XmlElement("m_speedMin")]
	//very-short, short ball
	//full-length, good-length
	//yorker, full toss, don't bother
	public float m_speedMin = 0;
	
	/// <summary>
	/// Speeds are a min/max range for the cell, so min should not exceed max.
	/// </summary>
	[XmlElement("m_speedMax")]
	public float m_speedMax = 0;
	
	[XmlElement("m_angleMin")]
	//only for spinners
	public float m_angleMin = 0;
	
	[XmlElement("m_angleMax")]
	//only for spinners
	public float m_angleMax = 0;
	
	//if false then region is not selectable.
	[XmlElement("m_isRegionAvailable")]
	public bool m_isRegionAvailable;
	
	//row
	[XmlIgnore()]
	public int m_row;

	//column
	[XmlIgnore()]
	public int m_col;
}
