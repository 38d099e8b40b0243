/*
 * Loads the player's A/B test assignment as a master table and exposes it as a key-to-value
 * dictionary. LoadData first restores a locally saved copy into the shared static instance. It
 * then compares the test name that copy recorded with VersionData's active tests: on a match it
 * finishes at once, otherwise GetABTestData either clears the data or asks StorageManager for
 * stored assignments. The string LoadDataCallBack keeps the variant details of the running test
 * and saves them, while the three-argument overload wraps a newly assigned variant into the same
 * JSON shape and feeds it back. The finishing paths end in PostLoadData, which reports to
 * CGameFSM.
 */
using UnityEngine;
using System.Collections.Generic;
using JsonFx.Json;

[System.Serializable]
class ABTestData : MasterBase 
{
    #region Variables

    [System.NonSerialized]
    public static ABTestData      m_objABTestData;                          /*!< The ab test data instance. */
    
    [System.NonSerialized]
    bool                          m_bABTestCheckComplete;                    /*!< Flag to check whether the ABTestcheck has been completed or not */
    
    /// <summary>
    /// Variant details of the running test, read by GetVariantNameFor; stays null until a load path
    /// assigns it, and ABTestInfo covers that case by returning an empty dictionary.
    /// </summary>
    Dictionary<string , object>   m_dicABTestInfo;                          /*!< Dictionary to store Varaiant List */
    
    /// <summary>
    /// Declared here with the ABTest value; PostLoadData passes this field to CGameFSM.
    /// </summary>
    protected MasterBase.EMasterType              m_masterType = MasterBase.EMasterType.ABTest; /*!< The m_master type. */

    /// <summary>
    /// Name of the test the stored details belong to; it is saved with the instance, so LoadData
    /// can tell whether the saved copy still matches the server's active tests.
    /// </summary>
    string                        m_strCurrentRunningTest = string.Empty;

    #endregion

    #region Functions
    protected override string ResourceName
    {
        get { return "ABTestData"; }
    }

    /*! \internal Forward delegate method for loading from server. */
    /*! \endinternal */
    protected override void LoadFromServer()
    {
    }

    /*! \internal Forward delegate method data loading. */
    /*! \endinternal */
    public override void LoadData()
    {
        DebugUtils.Log("CurrentMaster: " + ResourceName);
        DebugUtils.Assert(Singleton<UserManager>.Instance.IsLoggedin, "Trying to Intiatialize ABTestData without login");

        // A saved file replaces the static instance through the ref, so every Instance use below
        // reads the restored object; with no file, Instance builds a fresh one whose test name is
        // empty.
        if (SerializedSave.FileExist(ResourceName))
        {
            SerializedSave.Load<ABTestData>(ResourceName, ref m_objABTestData, false);
            StorageManager.Log("LOAD ABTestData. CALLBACK: Loading from serializeSave");

            DebugUtils.Log("******** Loading from serializeSave ***********", 9);
        }

        // Exact string match: a saved "TEST_A" against an active "TEST_A" skips any fetch, and an
        // empty saved name against an empty active list also counts as a match.
        if (Instance.CurrentRunningTest == VersionData.Instance.ActiveABTests)
        {
            DebugUtils.Log("ActiveABTests: " + VersionData.Instance.ActiveABTests, 9);

            DebugUtils.Log("******** Logged In with test downloaded***********", 9);

            ABTestCheckComplete = true;

            PostLoadData();
        }
        else
        {
            DebugUtils.Log("******** Logged In with new test to download***********", 9);
            
            GetABTestData();
        }
    }

    void GetABTestData()
    {
        DebugUtils.Log("ActiveABTests: " + VersionData.Instance.ActiveABTests, 9);

        // Contains is a substring test, so any active test string holding NEW_USER_TEST is wiped
        // for players who are not new, on the shared VersionData that later steps also read.
        if (VersionData.Instance.ActiveABTests.Contains("NEW_USER_TEST") && Singleton<UserManager>.Instance.IsNewUser == false)
        {
            VersionData.Instance.ActiveABTests = string.Empty;
        }

        // Recorded before any fetch because LoadDataCallBack looks the test up by this name.
        Instance.CurrentRunningTest = VersionData.Instance.ActiveABTests;

        

        if (string.IsNullOrEmpty(VersionData.Instance.ActiveABTests))
        {
            DebugUtils.Log("Dictionary tmpDic : " + ABTestInfo.ToString(), 3);

            // With no active test, an empty dictionary is saved together with the empty test name,
            // so a later LoadData can match while the active list stays empty, and
            // GetVariantNameFor returns every key unchanged.
            Instance.m_dicABTestInfo = new Dictionary<string , object>();
            SaveLocally();
            PostLoadData();
        }
        else
        {
            // This path returns without calling PostLoadData, so loading completes only when a
            // LoadDataCallBack overload runs.
            Singleton<StorageManager>.Instance.LoadABData();
             
        }
    }

    /*! \internal Forward delegate method data loading. */
    public override void LoadDataCallBack(string a_strData)
    {
        string strCurrentRunningTest = Instance.CurrentRunningTest;

        DebugUtils.Assert(!string.IsNullOrEmpty(a_strData), "Malformed callback in ABTestData.LoadDataCallBack()");
        
        JSON objVariant = new JSON(a_strData);
        
        DebugUtils.Log("JSON in json is : " + objVariant.ToString(), 3);

        // Expects an object keyed by test name, e.g. {"TEST_A": {"variantName": "B",
        // "variantDetails": {...}}}, the same shape the three-argument overload builds.
        if (objVariant.ContainsKey(strCurrentRunningTest))
        {
            JSON objRunningTest = objVariant[strCurrentRunningTest];
            JSON objVariantName = objRunningTest["variantName"];
            JSON objVariantDetails = objRunningTest["variantDetails"];
            
            // Only variantDetails becomes the lookup dictionary used by GetVariantNameFor.
            m_dicABTestInfo = CUtilities.ParseJSON(objVariantDetails.ToString());
            
            DebugUtils.Log("Dictionary tmpDic : " + ABTestInfo.ToString(), 3);

            SaveLocally();


            PostLoadData();
        }
        else
        {
            // No assignment exists for this test yet, so ABTestManager is asked to assign one, and
            // PostLoadData is not called on this path.
            DebugUtils.Log("Has not been assigned Variant for currentTest: \"" + strCurrentRunningTest + "\" => Assigning Variant ", 9);
            Singleton<ABTestManager>.Instance.GetABTestData(VersionData.Instance.ActiveABTests);
            return;
        }


    }

    /// <summary>
    /// Wraps an assigned variant as {"uid": user, testName: {"variantName", "variantDetails"}},
    /// stores that string through StorageManager and passes it to the string overload;
    /// a_strTestName must equal CurrentRunningTest, or that lookup misses and ABTestManager is
    /// asked again.
    /// </summary>
    public void LoadDataCallBack(string a_strTestName, string a_strVariantName, JSON a_objVariantDetails)
    {
        Dictionary<string, object> dicDetails = CUtilities.ParseJSON(a_objVariantDetails.ToString());

        Dictionary<string, object> dic = new Dictionary<string, object>();
        dic.Add("variantName", a_strVariantName);
        dic.Add("variantDetails", dicDetails);
        
        Dictionary<string, object> dicFinal = new Dictionary<string, object>();
        dicFinal.Add("uid", Singleton<UserManager>.Instance.UserName);
        dicFinal.Add(a_strTestName, dic);
        
        string strToWriteInABTest = JsonWriter.Serialize(dicFinal);
    
        DebugUtils.Log("JSON to write in ABTestManager is : " + strToWriteInABTest);

        Singleton<StorageManager>.Instance.SaveOrUpdateUserABData(strToWriteInABTest);

        LoadDataCallBack(strToWriteInABTest); ;
    }

    #endregion

    #region GetterSetter

    /// <summary>
    /// Created lazily, but LoadData may swap in a deserialized object, so references taken before a
    /// load can go stale.
    /// </summary>
    public static ABTestData Instance
    {
        get
        {
            if (m_objABTestData == null)
            {
                m_objABTestData = new ABTestData();
            }
            return m_objABTestData;
        }
    }

    /*! \internal Forward delegate method for data loading. */
    /*! \endinternal */
    protected override void PostLoadData()
    {
        CGameFSM.Instance.LoadMaster_PostLoad(m_masterType);
    }

    public string CurrentRunningTest
    {
        get { return m_strCurrentRunningTest; }
        set { m_strCurrentRunningTest = value; }
    }

    public bool ABTestCheckComplete
    {
        get { return m_bABTestCheckComplete; }
        set { m_bABTestCheckComplete = value; }
    }

    /*! Get data of all variant in dictionary structure* */
    public Dictionary<string , object> ABTestInfo
    {
        get
        {
            // The empty dictionary returned for null is not stored, so entries added to it are
            // lost.
            if (m_dicABTestInfo == null)
            {
                return new Dictionary<string, object>();
            }
            return m_dicABTestInfo;
        }
    }

    /// <summary>
    /// Returns the stored value as a string, or the key itself when it is absent: with {"btnColor":
    /// "red"}, "btnColor" gives "red" and "btnSize" gives "btnSize", so callers detect a missing
    /// variant by comparing the result with the key.
    /// </summary>
    public string GetVariantNameFor(string a_strVariantVariableKey , bool isForFirstTimeUser = false)
    {
        if (ABTestInfo.ContainsKey(a_strVariantVariableKey))
        {
            DebugUtils.Log("GetVariantNameFor() => " + a_strVariantVariableKey + ": \"" + ABTestInfo[a_strVariantVariableKey].ToString() + "\"", 9);
            return ABTestInfo[a_strVariantVariableKey].ToString();
        }
        else
        {
            DebugUtils.Log("GetVariantNameFor() did not contain key => " + a_strVariantVariableKey + ": \"" + a_strVariantVariableKey + "\"", 9);
            //returning a Default Value is not responsibility of the ABTest but rather the Data Class Implementing it
            return a_strVariantVariableKey;
        }
           
    }

    public void SaveLocally()
    {
        // Writes the static instance rather than this object, under the ResourceName file that
        // LoadData checks for.
        SerializedSave.Save(ResourceName, m_objABTestData);
    }
}
#endregion
