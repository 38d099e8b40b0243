using UnityEngine;

using System;

/*! \ingroup MasterData
 * File containing BowlingAIData information received from storage.
 */

[System.Serializable]
public class BowlingAIXMLdata : MasterBase 
{
    #region Variables
    string                    m_BowlingAIXMLFile;     /*!< The XML file string. */

    [NonSerialized]
    static BowlingAIXMLdata   m_objBowlingAIXMLData;  /*!< The singleton instance. */

    #endregion

    #region Init

    /*! 
     \internal Default constructor.
     * Called when:
     \li No data in storage.
     \li First time call to the object.
     \endinternal */
    public BowlingAIXMLdata()
    {
        m_masterType = MasterBase.EMasterType.BowlingAIXMLData;
        // Unlike the batting table, the default version is fixed at 1. The string constructor
        // leaves it at whatever MasterBase initialises it to.
        m_iVersion = 1;
        m_BowlingAIXMLFile = string.Empty;
    }

    /*! 
     \internal XML constructor.
     * Called when:
     \li Data is there in storage (local or network).
     \endinternal */
    public BowlingAIXMLdata(string a_objJSON)
    {
        m_masterType = MasterBase.EMasterType.BowlingAIXMLData;

        m_BowlingAIXMLFile = a_objJSON;
    }
    #endregion

    #region Functions
    protected override string ResourceName
    {
		get {  return "BowlingAIdata";}
    }

	public string BowlingAIXMLFile {
		get {return m_BowlingAIXMLFile;}
	}

    /*! \internal Forward delegate method for conversion 
     *  Initializes XML data object. 
      Called when:
     \li Data is there in storage (local or network).
    \endinternal */
    public BowlingAIXMLdata ConstructorMethod_JSON(string a_objJSON)
    {
        return new BowlingAIXMLdata(a_objJSON);
    }
    /*! \internal \property Property for publicly accesing instance of singleton. \endinternal */
    public static BowlingAIXMLdata Instance
    {
        get
        {
            if (m_objBowlingAIXMLData == null)
            {
                m_objBowlingAIXMLData = new BowlingAIXMLdata();
            }
            return m_objBowlingAIXMLData;
        }
    }

    /********* DATAHANDLING *********/

    /*! \internal Forward delegate method for loading from server. */
    /*! \endinternal */
    protected override void LoadFromServer()
    {
       MBSingleton<UploadManager>.Instance.LoadTableData("BowlingAIdata" ,NetworkCall.LoadingBowlingAIdata);
    }

    /*! \internal Forward delegate method data loading. */
    /*! \endinternal */
    public override void LoadData()
    {
		// Version 0 is passed as the expected version, unlike the other masters, which pass a
		// VersionData value.
		Load<BowlingAIXMLdata>(ref m_objBowlingAIXMLData, 0, ConstructorMethod_JSON, CGameSettings.BowlingAIFilePath);
    }

    /*! \internal Forward delegate method data loading. */
    public override void LoadDataCallBack(string a_strData)
    {
		LoadCallBackString<BowlingAIXMLdata>(a_strData, ref m_objBowlingAIXMLData, ConstructorMethod_JSON);
    }

    /*! \internal Forward delegate method for data loading. */
    /*! \endinternal */
    protected override void PostLoadData()
    {
        CGameFSM.Instance.LoadMaster_PostLoad(m_masterType);
    }
    #endregion
}
