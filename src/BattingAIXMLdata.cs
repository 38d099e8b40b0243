using UnityEngine;

using System;

/*! \ingroup MasterData
 * File containing BatsmanAIData information received from storage.
 */

[System.Serializable]
public class BattingAIXMLdata : MasterBase
{
    #region Variables
    string                  m_BattingAIXMLFile;         /*!< The XML file string. */

    [NonSerialized]
    static BattingAIXMLdata m_objBattingAIXMLData;      /*!< The singleton instance. */

    #endregion

    #region Init

    /*! 
     \internal Default constructor.
     * Called when:
     \li No data in storage.
     \li First time call to the object.
     \endinternal */
    public BattingAIXMLdata()
    {
        m_masterType = MasterBase.EMasterType.BattingAIXMLData;
        // The version is taken from the last loaded VersionData, so a default instance already
        // appears up to date with it.
        m_iVersion = VersionData.LastLoadedVersionDataInstance.BattingXMLVersion;
        m_BattingAIXMLFile = string.Empty;
    }

    /*! 
     \internal XML constructor.
     * Called when:
     \li Data is there in storage (local or network).
     \endinternal */
    public BattingAIXMLdata(string a_objXML)
    {
        m_masterType = MasterBase.EMasterType.BattingAIXMLData;

        m_BattingAIXMLFile = a_objXML;

		// The XML carries no version of its own, so the last loaded VersionData version is stamped
		// on the instance.
		m_iVersion = VersionData.LastLoadedVersionDataInstance.BattingXMLVersion;
    }
    #endregion

    #region Functions
    protected override string ResourceName
    {
		get {  return "BattingAIdata";}
    }

	public string BattingAIXMLFile {
		get {return m_BattingAIXMLFile;}
	}

    /*! \internal Forward delegate method for conversion 
     *  Initializes XML data object. 
      Called when:
     \li Data is there in storage (local or network).
    \endinternal */
    public BattingAIXMLdata ConstructorMethod_XML(string a_objXML)
    {
        return new BattingAIXMLdata(a_objXML);
    }
    /*! \internal \property Property for publicly accesing instance of singleton. \endinternal */
    public static BattingAIXMLdata Instance
    {
        get
        {
            if (m_objBattingAIXMLData == null)
            {
                m_objBattingAIXMLData = new BattingAIXMLdata();
            }
            return m_objBattingAIXMLData;
        }
    }

    /********* DATAHANDLING *********/

    /*! \internal Forward delegate method for loading from server. */
    /*! \endinternal */
    protected override void LoadFromServer()
    {
		MBSingleton<UploadManager>.Instance.LoadTableData("BattingAIdata", NetworkCall.LoadBattingAIdata);
    }

    /*! \internal Forward delegate method data loading. */
    /*! \endinternal */
    public override void LoadData()
    {
		// CGameSettings.BattingAIFilePath is passed to Load as an extra path argument.
		Load<BattingAIXMLdata>(ref m_objBattingAIXMLData, VersionData.Instance.BattingXMLVersion, ConstructorMethod_XML, CGameSettings.BattingAIFilePath);
    }

    /*! \internal Forward delegate method data loading. */
    public override void LoadDataCallBack(string a_strData)
    {
        LoadCallBackString<BattingAIXMLdata>(a_strData, ref m_objBattingAIXMLData, ConstructorMethod_XML);
    }

    /*! \internal Forward delegate method for data loading. */
    /*! \endinternal */
    protected override void PostLoadData()
    {
        CGameFSM.Instance.LoadMaster_PostLoad(m_masterType);
    }
    #endregion
}
