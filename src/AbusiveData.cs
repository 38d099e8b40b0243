using UnityEngine;

using System;
using System.Linq;
/// <summary>
/// Master table holding the banned-word list that player names are checked against.
/// </summary>
[System.Serializable]
/*! \ingroup MasterData
 * File containing AbusiveWord information received from storage.
 */
public class AbusiveData : MasterBase 
{
    #region Variables
    
    string[]                    m_strAbusiveDataArray;        /*!< The abusive words. */

    [NonSerialized]
    static AbusiveData          m_objAbusiveData;             /*!< The singleton instance. */
    #endregion

    #region Init

    /*! 
     \internal Default constructor.
     * Called when:
     \li No data in storage.
     \li First time call to the object.
    \endinternal */
    public AbusiveData()
    {
        m_masterType = MasterBase.EMasterType.Abusive;
        m_iVersion = 1;
        // An empty list means IsAbusive returns false for every name until server data loads.
        m_strAbusiveDataArray = new string[0];
    }

    /*! 
     \internal JSON constructor.
     * Called when:
     \li Data is there in storage (local or network).
    \endinternal */
    public AbusiveData(JSON a_objJSON)
    {
        m_masterType = MasterBase.EMasterType.Abusive;
        m_iVersion = int.Parse(a_objJSON["ver"]);

        // The server sends the words as one comma-separated string. Quotes are stripped and the
        // string is split, so no word may contain a comma or a quote. Example: "\"foo,bar\""
        // becomes ["foo","bar"].
        m_strAbusiveDataArray = a_objJSON["abuse"].ToString().Replace("\"", string.Empty).Split(',').Select(n => n).ToArray();

        DebugUtils.Log("AbusiveDataArray count: " + m_strAbusiveDataArray.Count(), 2);
    }
    #endregion

    #region Functions

    protected override string ResourceName
    {
        get { return "AbusiveData"; }
    }

    /// <summary>
    /// Gets an array of Abusive data set by the server
    /// </summary>
    /// <value>The abusive data array string set by the server.</value>
    /// <example>
    /// <code>
    /// string[] nameToTest = AbusiveData.Instance.AbusiveDataArray;
    /// foreach (string word in nameToTest)
    /// {
    ///     if (username.toLower().Contains(word)
    ///     return false;
    /// }
    /// </code>
    /// </example>
    public string[] AbusiveDataArray
    {
        get{ return m_strAbusiveDataArray; }
    }

    /// <summary>
    /// Checks whether the string passed to the funcation contains any abusive string.
    /// </summary>
    /// <returns><c>true</c>, if the string contains abusive string found in the server object was contained, <c>false</c> otherwise.</returns>
    /// <param name="a_userName">A user name.</param>
    /// <example>
    /// <code>
    /// string userName = "TestUser";
    /// return AbusiveData.Instance.IsAbusive(userName);
    /// </code>
    /// </example>
    public bool IsAbusive(string a_userName)
    {
        // Only a whole-name, case-insensitive match counts; substrings do not. For example, with
        // "bad" listed, "Bad" matches but "badguy" does not.
        int nIndex = m_strAbusiveDataArray.ToList().FindIndex(item => a_userName.ToLower() == item.ToLower());

        if (nIndex != -1)
            return true;
        else
            return false;
    }
            
    #endregion

    #region GetterSetter
    /*! \internal Forward delegate method for conversion 
     *  Initializes JSON data object. 
      Called when:
     \li Data is there in storage (local or network).
    \endinternal */
     public AbusiveData ConstructorMethod_JSON(JSON a_objJSON)
    {
        return new AbusiveData(a_objJSON);
    }
    /*! \internal \property Property for publicly accesing instance of singleton. \endinternal */
    public static AbusiveData Instance
    {
        get
        {
            if (m_objAbusiveData == null)
            {
                m_objAbusiveData = new AbusiveData();
            }
            return m_objAbusiveData;
        }
    }

    /*! \internal Forward delegate method for loading from server. Will load Abusive data */
    protected override void LoadFromServer()
    {
        Singleton<StorageManager>.Instance.LoadStorageDataFor(NetworkCall.LoadAbusiveData, StorageManager.KEY_ABUSIVEDATA_VERSION);
    }

    /*! \internal Forward delegate method data loading. */
    /*! \endinternal */
    public override void LoadData()
    {
        Load<AbusiveData>(ref m_objAbusiveData, VersionData.Instance.AbusiveDataVersion, ConstructorMethod_JSON);
    }

    /*! \internal Forward delegate method data loading. */
    public override void LoadDataCallBack(string a_strData)
    {
        LoadCallBack<AbusiveData>(a_strData, ref m_objAbusiveData, ConstructorMethod_JSON);
    }

    /*! \internal Forward delegate method for data loading. */
    /*! \endinternal */
    protected override void PostLoadData()
    {
        // HaveMastersLoadedOnce stays true only while every master's loaded version equals the
        // version VersionData expects. One mismatch clears it.
        Singleton<CMasterTables>.Instance.HaveMastersLoadedOnce = Singleton<CMasterTables>.Instance.HaveMastersLoadedOnce && VersionData.Instance.AbusiveDataVersion == AbusiveData.Instance.Version;
        CGameFSM.Instance.LoadMaster_PostLoad(m_masterType);
    }
    #endregion
}
