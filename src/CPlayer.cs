/*
 * Holds one player's record as text attributes for XML serialization, plus a squad area and a
 * Rating that sums eleven numeric skill attributes.
 */
using System;
using System.Xml;
using System.Xml.Serialization;

public class CPlayer
{
        
    #region Export Data related variables
    [XmlAttribute("name")]
    public string name;
    [XmlAttribute("country")]
    public string country;
    [XmlAttribute("type")]
    public string type;
    [XmlAttribute("strength")]
    public string strength;
    [XmlAttribute("elevation")]
    public string elevation;
    [XmlAttribute("timing")]
    public string timing;
    [XmlAttribute("efficiency")]
    public string efficiency;
    [XmlAttribute("shots")]
    public string shots;
    [XmlAttribute("expert")]
    public string expert;
    [XmlAttribute("accuracy")]
    public string accuracy;
    [XmlAttribute("runningSpeed")]
    public string runningSpeed;
    [XmlAttribute("dexterity")]
    public string dexterity;
    /// <summary>
    /// Mapped to the attribute throw, which cannot be used as a C# field name.
    /// </summary>
    [XmlAttribute("throw")]
    public string throws;
    [XmlAttribute("reflexes")]
    public string reflexes;
    [XmlAttribute("catching")]
    public string catching;
    [XmlAttribute("fieldPos")]
    public string feildPos;
    #endregion Export Data related variables

    private EArea m_area;



	
    /// <summary>
    /// None is zero, so a new player's Area starts as None until it is set.
    /// </summary>
    public enum EArea
    {
        None = 0,
		
        Playing11,
        Substitute

    }
	
	
	

    public CPlayer()
    {
     
    }

    public EArea Area
    {
        get { return m_area; }
        set { m_area = value; }
    }

    private int additionRating;

    /// <summary>
    /// Sums eleven skill strings parsed with Int32.Parse; name, country, type, expert and fieldPos
    /// are not counted. Any null or non-numeric value makes the getter throw rather than return a
    /// partial total. For example, strength 5 with the other ten at 1 gives 15.
    /// </summary>
    public int Rating
    {
        get
        {
            int rating = Int32.Parse(strength) + Int32.Parse(elevation) + Int32.Parse(timing)
                + Int32.Parse(efficiency) + Int32.Parse(shots) + Int32.Parse(accuracy)
                + Int32.Parse(runningSpeed) + Int32.Parse(dexterity) + Int32.Parse(throws)
                + Int32.Parse(reflexes) + Int32.Parse(catching);
            return rating;
        }
    }

}
