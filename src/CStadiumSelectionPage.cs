/*
 * Serializable stadium record of id, name and location. A UI component holds stadium labels and a
 * sprite, and sets m_SelfInstance to itself in both Start and OnStart.
 */
using UnityEngine;

[System.Serializable]
public class CStadiumSelectionData
{
    public int m_StadiumId;
    public string m_StadiumName;
    public string m_StadiumLocation;


    /// <summary>
    /// Copies the three arguments into the fields unchanged.
    /// </summary>
    public CStadiumSelectionData(int a_StadiumId, string a_StadiumName, string a_StadiumLocation)
    {
        m_StadiumId = a_StadiumId;
        m_StadiumName = a_StadiumName;
        m_StadiumLocation = a_StadiumLocation;
    }
}

public class CStadiumSelectionUI : CObjectBehaviour {

    public int m_StadiumId;
    public string m_StadiumName;

    
    public UILabel m_StadiumNameLabel;
    public UILabel m_StadiumLocation;

    public UISprite m_StadiumImage;

    public CStadiumSelectionUI m_SelfInstance;

	// Use this for initialization
	public void Start () 
    {
        m_SelfInstance = this;
	}


    override protected void OnStart()
    {
        base.OnStart();

        m_SelfInstance = this;
    }
}
