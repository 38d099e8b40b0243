/*
 * Holds the data versions and asset-bundle lists that the server reports, and decides whether the
 * installed game may continue. LoadVersionData either reuses data already loaded, requests fresh
 * data through StorageManager (answered in LoadVersionDataCallBack), or falls back to a saved copy
 * or the bundled Resources JSON. Each successful path ends in PostVersionLoad, which lets CGameFSM
 * carry on or shows an update prompt. Asset-bundle loaders step through three bundle lists using
 * static cursors shared by all instances, reading names, versions and CDN links at the current
 * cursor. The static Instance is the current data, and LastLoadedVersionDataInstance keeps the
 * previous data for comparison.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

using System.Linq;

[System.Serializable]
public class VersionData
{
    /// <summary>
    /// Passed to CGameFSM when starting and finishing the master load.
    /// </summary>
    protected MasterBase.EMasterType m_masterType;
    /// <summary>
    /// Format:ServerFileName_VersionNo;ServerFileName_VersionNo;
    /// 
    /// We insert all the platforms we support. The actual scene load will 
    /// have the corresponding platform fileNames appended. Please see the 
    /// LoadSceneData.
    /// 
    /// We use underscores as above for file names to be unique. Name will be chopped up in _ for load
    /// </summary>

    #region Load Status
    bool m_bHasVersionDataLoadedOnce = false;
    #endregion

    #region Member Variables

    //Game Version
    //if major update required this number will be changed to force the game update to play this game
    int m_iGameVersion;

    //DataVersions    
    //GameVersion
    int m_iMasterTableDataVersion;
    /// <summary>
    /// Each version is compared elsewhere to decide whether that data set must be reloaded; several
    /// are fixed at 1 in the JSON constructor rather than read.
    /// </summary>
    int m_iPromotionDataVersion;
    int m_iStoreUIDataVersion;
    int m_iEconomyDataVersion;
    int m_iEventsDataVersion;
    int m_iDailyObjectiveVersion;
	int m_iAbusiveDataVersion;
    int m_ifeaturedPlayersDataVersion;
    int m_iDailyBonusGridVersion;
    int m_iSalePopupVersion;
    int m_iBattingXMLVersion;
    int m_iShowAdsVersion;
    int m_iConfigVersion;
    int m_iWorldTourMatchInfoDataVersion;
    int m_iLeagueDataVersion;
    int m_challengersDataDataVersion;
    int m_iMultiplayerRewardVersion;
    int m_ichallangersPlayingTeam;
    // NOTE: This should be handled by two different datas instead of versions. Right now, playerdata hasn't been a master data, so it's best as it is now
    string m_GameStoreURL = null;

    //PlayerData
    int m_PlayerDataFTUEVersion;

    /// <summary>
    /// Ordered (file name, version) pairs parsed from the JSON; the order sets the load order that
    /// the cursor indices walk.
    /// </summary>
    List<KeyValuePair<string, int>> m_dicAssestBundlesInfo = null;
    List<KeyValuePair<string, int>> m_dicEssAssestBundlesInfo = null;
    List<KeyValuePair<string, int>> m_dicOtherAssetbundlesInfo = null;

    // In the newest update, there is only one Master data file, so listing multiple CDN links here is redundant. However, this is extensible
    List<string> m_dicAssetBundleCDNLinks = null;
    /// <summary>
    /// CDN links are only appended, so link i belongs to whichever bundle was current when it was
    /// added.
    /// </summary>
    List<string> m_dicEssAssetBundleCDNLinks = null;
    List<string> m_dicOtherAssetBundleCDNLinks = null;

    /// <summary>
    /// Static cursors are shared by all instances and are not part of the saved data, so the JSON
    /// constructor resets them each time new data is parsed.
    /// </summary>
    [NonSerialized]
    static int m_iCurrentAssetBundleIndex = 0;
    [NonSerialized]
    static int m_iCurrentEssAssetBundleIndex = 0;
    [NonSerialized]
    static int m_iCurrentOtherAssetBundleIndex = 0;
        
    //Active AB tests
    string m_strActiveABTests=null;

    //VersionData latest instance
    [NonSerialized]
    static VersionData m_objLastLoadedVersionData = null;
    #endregion

    #region Static/const Variables
    /// <summary>
    /// Current data; replaced by the JSON constructor result on server load or by a deserialized
    /// file offline.
    /// </summary>
    [NonSerialized]
    public static VersionData m_objVersionData = null;
    [NonSerialized]
    public const string VersionDataFileName = "VersionData";           // The File Name

    static string ANDROID_BUILD_IDENTIFIER = "com.brivilia.procricket_android";
    static string ANDROID_INDIA_BUILD_IDENTIFIER = "com.brivilia.procricket_androidindia";
    #endregion



    #region Constructor
    //Default Constructors
    public VersionData()
    {
    }

    //Json Constructors
    /// <summary>
    /// initialise the data from a json file. only the keys indeicating the data version are mandatory. 
    /// others can be excluded from the json if they are not set to avoid complexity
    /// </summary>
    /// <param name="a_objJSON"></param>	
    public VersionData(JSON a_objJSON)
    {		
        // The keys read without a ContainsKey check are required, and a non-numeric value makes
        // int.Parse throw before any later field is set.
        m_iGameVersion = int.Parse(a_objJSON[StorageManager.KEY_GAME_VERSION]);
        m_iMasterTableDataVersion = int.Parse(a_objJSON[StorageManager.KEY_MASTER_TABLE_VERSION]);
        m_iPromotionDataVersion = int.Parse(a_objJSON[StorageManager.KEY_PROMOTION_DATA_VERSION]);
        m_iStoreUIDataVersion = int.Parse(a_objJSON[StorageManager.KEY_STORE_UI_DATA_VERSION]);
        m_iDailyObjectiveVersion = int.Parse(a_objJSON[StorageManager.KEY_DAILY_OBJECTIVE_VERSION]);
        m_iEconomyDataVersion = int.Parse(a_objJSON[StorageManager.KEY_ECONOMYDATA_VERSION]);
        // These versions are fixed rather than read from the JSON, so a server change to them has
        // no effect here.
        m_iEventsDataVersion = 1;
		m_iAbusiveDataVersion = int.Parse(a_objJSON[StorageManager.KEY_ABUSIVEDATA_VERSION]);
        string AssetBundles = a_objJSON[StorageManager.KEY_ASSETBUNDLES];
        string EssAssetBundles = a_objJSON[StorageManager.KEY_ESSENICATIONAL_ASSETBUNDLES];
        string OtherAssetBundles = a_objJSON[StorageManager.KEY_OTHER_ASSETBUNDLES];
        m_ifeaturedPlayersDataVersion = 1;
        m_iDailyBonusGridVersion = 1;
        m_iSalePopupVersion = 1;
        m_iShowAdsVersion = 1;
        m_iLeagueDataVersion = 1;
        m_ichallangersPlayingTeam = 1;
        // ShowAdsVersion becomes -1 when the ad data did not come from the server, so it cannot
        // match a real server version.
        if (!ShowAdsData.Instance.IsDataFromServer())
        {
            m_iShowAdsVersion = -1;
        }
        m_iConfigVersion = -1;
        // Only if the API returned WorldTourMatchInfoDataVersion, then it is initialized, else set to default value
        if (a_objJSON.ContainsKey(StorageManager.KEY_WORLDTOURMATCHINFODATA_VERSION))
        {
            // Optional keys fall back to version 0 when the server omits them.
            m_iWorldTourMatchInfoDataVersion = int.Parse(a_objJSON[StorageManager.KEY_WORLDTOURMATCHINFODATA_VERSION]);
        }
        else
        {
            m_iWorldTourMatchInfoDataVersion = 0;
        }
        // Only if the API returned battingXMLVersion, then it is initialized, else set to default value
        if (a_objJSON.ContainsKey(StorageManager.KEY_BATTING_XML_VERSION))
        {
            m_iBattingXMLVersion = int.Parse(a_objJSON[StorageManager.KEY_BATTING_XML_VERSION]);
        }
        else
        {
            m_iBattingXMLVersion = 0;
        }
        m_dicAssestBundlesInfo = new List<KeyValuePair<string, int>>();
        m_dicEssAssestBundlesInfo = new List<KeyValuePair<string, int>>();
        m_dicOtherAssetbundlesInfo = new List<KeyValuePair<string, int>>();
        
        // Format is Name_Version;Name_Version; so "Pitch_3;Crowd_5;" splits into "Pitch_3",
        // "Crowd_5" and a trailing empty entry that the loop skips.
        string[] assetBundles = AssetBundles.Trim().Split(';');
        string[] essAssetBundles = EssAssetBundles.Trim().Split(';');
        string[] otherAssetBundles = OtherAssetBundles.Trim().Split(';');
        foreach(string assetBundle in assetBundles)
        {
            if(string.IsNullOrEmpty(assetBundle))
                continue;
            // A name must not contain an underscore, because the part count must be exactly 2;
            // "Pitch_3" gives name "Pitch" and version 3.
            string[] assetFile = assetBundle.Split('_');
            DebugUtils.Assert(assetFile.Length == 2, "Incorrect format in the asset bundle data");
            // The stored key is the name after AppendPlatform, not the raw server name.
            string fileName = CGameSettings.AppendPlatform(assetFile[0]);
            m_dicAssestBundlesInfo.Add(new KeyValuePair<string, int>(fileName, int.Parse(assetFile[1])));
        }
        foreach(string essAssetBundle in essAssetBundles)
        {
            if(string.IsNullOrEmpty(essAssetBundle))
                continue;
            string[] assetFile = essAssetBundle.Split('_');
            string fileName = "";
            DebugUtils.Assert(assetFile.Length == 2, "Incorrect format in the asset bundle data");
            fileName = CGameSettings.AppendPlatform(assetFile[0]);

            DebugUtils.Log("VersionData :" + fileName + ", " + int.Parse(assetFile[1]),(int)DebugCategory.ASSET_BUNDLE_LOADER, DebugCategory.ALL);
            m_dicEssAssestBundlesInfo.Add(new KeyValuePair<string, int>(fileName, int.Parse(assetFile[1])));
        }

        foreach (string otherAssetBundle in otherAssetBundles)
        {
            if (string.IsNullOrEmpty(otherAssetBundle))
                continue;
            string[] assetFile = otherAssetBundle.Split('_');
            DebugUtils.Assert(assetFile.Length == 2, "Incorrect format in the asset bundle data");
            string fileName = CGameSettings.AppendPlatform(assetFile[0]);

            DebugUtils.Log("VersionData :" + fileName + ", " + int.Parse(assetFile[1]), (int)DebugCategory.OTHER_ASSET_BUNDLE_LOADER, DebugCategory.ALL);
            m_dicOtherAssetbundlesInfo.Add(new KeyValuePair<string, int>(fileName, int.Parse(assetFile[1])));
        }
        // initialise asset bundles data
        m_iCurrentAssetBundleIndex = 0;
        // The cursors restart at the first bundle of every list whenever version data is rebuilt
        // from JSON.
        m_iCurrentEssAssetBundleIndex = 0;
        m_iCurrentOtherAssetBundleIndex = 0;
        // CDN link lists start empty; the Add*CDNLinkCurrentBundle methods fill them as bundles
        // are reached.
        m_dicAssetBundleCDNLinks = new List<string>();
        m_dicEssAssetBundleCDNLinks = new List<string>();
        m_dicOtherAssetBundleCDNLinks = new List<string>();

        //Get Active AB Tests json
        m_strActiveABTests = a_objJSON[StorageManager.KEY_AB_TEST_VERSION];
        // A value of "0" means no active tests and is stored as an empty string.
        m_strActiveABTests = m_strActiveABTests.Equals("0") ? string.Empty : m_strActiveABTests;
    }

    #endregion
    #region Properties
    public MasterBase.EMasterType MasterType { get { return m_masterType; } }

    public bool HasVersionDataLoadedOnce
    {
        get { return m_bHasVersionDataLoadedOnce; }
    }

    public int MasterTableDataVersion { get { return m_iMasterTableDataVersion; } }
    public int PromotionDataVersion { get { return m_iPromotionDataVersion; } }
    public int StoreUIDataVersion { get { return m_iStoreUIDataVersion; } }
    public int EconomyDataVersion { get { return m_iEconomyDataVersion; } }
    public int EventsDataVersion { get { return m_iEventsDataVersion; } }
    public int DailyObjectiveMasterDataVersion { get { return m_iDailyObjectiveVersion; } }
	public int AbusiveDataVersion { get { return m_iAbusiveDataVersion; } }
    public int FeaturedPlayersDataVersion { get { return m_ifeaturedPlayersDataVersion; } }
    public int DailyBonusGridVersion { get { return m_iDailyBonusGridVersion; } }
    public int SalePopupVersion { get { return m_iSalePopupVersion; } }
    public int BattingXMLVersion { get { return m_iBattingXMLVersion; } }
    public int ShowAdsVersion { get { return m_iShowAdsVersion; } }
    public int ConfigVersion { get { return m_iConfigVersion; } }
    public int WorldTourMatchInfoDataVersion { get { return m_iWorldTourMatchInfoDataVersion; } }
    public int LeagueDataVersion
    {
        get { return m_iLeagueDataVersion; }
    }
    public int M_challengersDataDataVersion
    {
        get { return m_challengersDataDataVersion; }

    }
    public int M_iMultiplayerRewardVersion
    {
        get { return m_iMultiplayerRewardVersion; }
    }
    public int M_ichallangersPlayingTeam
    {
        get { return m_ichallangersPlayingTeam; }
    }
    public string GameStoreURL
    {
        // The link is always built from the India build identifier constant; the stored store URL
        // field is not read.
        get { return "https://play.google.com/store/apps/details?id=" + ANDROID_INDIA_BUILD_IDENTIFIER; }
    }
    public int PlayerDataFTUEVersion { get { return m_PlayerDataFTUEVersion; } }

    #region AssetBundle Handling
    public List<KeyValuePair<string, int>> AssestBundlesInfo
    {
        get { return m_dicAssestBundlesInfo; }
    }
    public List<KeyValuePair<string, int>> EssAssestBundlesInfo
    {
        get { return m_dicEssAssestBundlesInfo; }
    }
    
    public List<KeyValuePair<string, int>> OtherAssetbundlesInfo
    {
        get { return m_dicOtherAssetbundlesInfo; }
    }

    /// <summary>
    /// Used for PC builds to append extra essential bundles after parsing; the name is stored as
    /// given, without AppendPlatform.
    /// </summary>
    public void AddToEssAssestBundlesInfo(string a_Name, int a_VersionNo)
    {
        KeyValuePair<string, int> kvpEssVal = new KeyValuePair<string, int>(a_Name, a_VersionNo);
        m_dicEssAssestBundlesInfo.Add(kvpEssVal);
    }

    /// <summary>
    /// The cursor setters are how loaders advance through a list; advancing past the last entry
    /// makes the matching All*Loaded method return true.
    /// </summary>
    public static int CurrentAssetBundleIndex { get { return m_iCurrentAssetBundleIndex; } set { m_iCurrentAssetBundleIndex = value; } }
    public static int CurrentEssAssetBundleIndex { get { return m_iCurrentEssAssetBundleIndex; } set { m_iCurrentEssAssetBundleIndex = value; } }
    public static int CurrentOtherAssetBundleIndex { get { return m_iCurrentOtherAssetBundleIndex; } set { m_iCurrentOtherAssetBundleIndex = value; } }
    /// <summary>
    /// True once the cursor reaches Count, so an empty list counts as fully loaded at cursor 0.
    /// </summary>
    public bool AllAssetBundlesLoaded()
    {
        return m_iCurrentAssetBundleIndex >= m_dicAssestBundlesInfo.Count;
    }

    public bool AllEssAssetBundlesLoaded()
    {
        return m_iCurrentEssAssetBundleIndex >= m_dicEssAssestBundlesInfo.Count;
    }
    public bool AllOtherAssetBundlesLoaded()
    {
        return m_iCurrentOtherAssetBundleIndex >= m_dicOtherAssetbundlesInfo.Count;
    }

    /// <summary>
    /// Returns -1 when the list is absent or the cursor is out of range; the catch logs the cursor,
    /// the list length and every entry before returning -1.
    /// </summary>
    public int GetVersionNumberCurrentBundle()
    {
        if (m_dicAssestBundlesInfo == null)
        {
            return -1;
        }
        int iVer = -1;
        try
        {
            iVer = m_dicAssestBundlesInfo[m_iCurrentAssetBundleIndex].Value;
        }
        catch(Exception e)
        {
            DebugUtils.LogError("aVer Assetbundle Exception: " + e.Message);
            DebugUtils.LogError("m_iCurrentAssetBundleIndex: " + m_iCurrentAssetBundleIndex + ". dicLen: " + m_dicAssestBundlesInfo.Count);
            foreach(KeyValuePair<string,int> item in m_dicAssestBundlesInfo)
            {
                DebugUtils.LogError("key: " + item.Key + ", value: " + item.Value);
            }
        }
        return iVer;
    }

    public int GetEssVersionNumberCurrentBundle()
    {
        if (m_dicEssAssestBundlesInfo == null)
        {
            return -1;
        }
        // Range checks replace the try/catch used for the main list and give -1 for a negative
        // cursor or one at or past Count.
        if (m_iCurrentEssAssetBundleIndex < 0) return -1;
        if (m_iCurrentEssAssetBundleIndex > m_dicEssAssestBundlesInfo.Count - 1) return -1;

        return m_dicEssAssestBundlesInfo[m_iCurrentEssAssetBundleIndex].Value;
    }

    public int GetOtherVersionNumberCurrentBundle()
    {
        if (m_dicOtherAssetbundlesInfo == null) return -1;

        if (m_iCurrentOtherAssetBundleIndex < 0) return -1;
        if (m_iCurrentOtherAssetBundleIndex > m_dicOtherAssetbundlesInfo.Count - 1) return -1;

        return m_dicOtherAssetbundlesInfo[m_iCurrentOtherAssetBundleIndex].Value;

    }

    /// <summary>
    /// No bounds check: callers must confirm the All*Loaded method is false first, or List indexing
    /// throws ArgumentOutOfRangeException.
    /// </summary>
    public string GetFileNameCurrentBundle()
    {
        return m_dicAssestBundlesInfo[m_iCurrentAssetBundleIndex].Key;
    }
    public string GetEssFileNameCurrentBundle()
    {
        return m_dicEssAssestBundlesInfo[m_iCurrentEssAssetBundleIndex].Key;
    }
    public string GetOtherFileNameCurrentBundle()
    {
        return m_dicOtherAssetbundlesInfo[m_iCurrentOtherAssetBundleIndex].Key;
    }
    /// <summary>
    /// Returns null when no link has yet been added for the current cursor, for example cursor 2
    /// with only two links added.
    /// </summary>
    public string GetCDNLinkCurrentBundle()
    {
        if (m_iCurrentAssetBundleIndex >= m_dicAssetBundleCDNLinks.Count)
            return null;

        return m_dicAssetBundleCDNLinks[m_iCurrentAssetBundleIndex];
    }
    public string GetEssCDNLinkCurrentBundle()
    {
        if (m_iCurrentEssAssetBundleIndex >= m_dicEssAssetBundleCDNLinks.Count)
            return null;

        return m_dicEssAssetBundleCDNLinks[m_iCurrentEssAssetBundleIndex];
    }
    /// <summary>
    /// Same rule as the other link getters, written as an in-range test: a cursor below Count
    /// returns its link, otherwise null.
    /// </summary>
    public string GetOtherCDNLinkCurrentBundle()
    {
        if (m_iCurrentOtherAssetBundleIndex < m_dicOtherAssetBundleCDNLinks.Count)
        {
            return m_dicOtherAssetBundleCDNLinks[m_iCurrentOtherAssetBundleIndex];
        }
        return null;
    }
    #endregion
    public string ActiveABTests
    {
        get { return m_strActiveABTests; }
        set { m_strActiveABTests = value; }
    }

    #endregion Properties

    /// <summary>
    /// The game may run when its version number is at most 4; a higher server value triggers the
    /// update prompt in PostVersionLoad.
    /// </summary>
    public bool IsLatestGameVersion()
    {
        return m_iGameVersion <= 4;
    }

    /// <summary>
    /// Appends a link and recreates the list if it is null, as it is in a default-constructed
    /// instance.
    /// </summary>
    public void AddCDNLinkCurrentBundle(string a_strArg)
    {
        if (m_dicAssetBundleCDNLinks == null)
        {
            m_dicAssetBundleCDNLinks = new List<string>();
        }

        m_dicAssetBundleCDNLinks.Add(a_strArg);
    }
    public void AddEssCDNLinkCurrentBundle(string a_strArg)
    {
        if (m_dicEssAssetBundleCDNLinks == null)
        {
            m_dicEssAssetBundleCDNLinks = new List<string>();
        }

        m_dicEssAssetBundleCDNLinks.Add(a_strArg);
    }
    public void AddOtherCDNLinkCurrentBundle(string a_strArg)
    {
        if (m_dicOtherAssetBundleCDNLinks == null)
        {
            m_dicOtherAssetBundleCDNLinks = new List<string>();
        }

        m_dicOtherAssetBundleCDNLinks.Add(a_strArg);
    }

    #region Loader

    /// <summary>
    /// Since the VersionData is a mandatory condition to load any other file the instance is maintained 
    /// here nad load and save of this instance is handled seperately.
    /// </summary>
    public static VersionData LastLoadedVersionDataInstance
    {
        // Holds the version data that was in effect before the latest server load, taken from the
        // saved file or the bundled resource.
        get
        {
            return m_objLastLoadedVersionData;
        }

        set
        {
            m_objLastLoadedVersionData = value;
        }
    }

    /// <summary>
    /// Creates an empty instance on first access; its bundle lists stay null until JSON-built data
    /// replaces it.
    /// </summary>
    public static VersionData Instance
    {
        get
        {
            if (m_objVersionData == null)
            {
                m_objVersionData = new VersionData();
            }
            return m_objVersionData;
        }
        set
        {
            m_objVersionData = value;
        }
    }

    /// <summary>
    /// loads the data from file into memory. Also kepts last loaded version instance as is to be used at a later point 
    /// if the incoming load fails
    /// 
    /// We will not preload this file in the app start sequence. This will load at the most appropriate time
    /// </summary>
    public void LoadVersionData()
    {
        // A repeat call reuses the loaded data and goes straight to PostVersionLoad without a new
        // request.
        DebugUtils.Log("In VersionData.LoadVersionData() " + HasVersionDataLoadedOnce, (int)DebugCategory.MASTER_LOAD, DebugCategory.ALL);
        if (HasVersionDataLoadedOnce)
        {
            DebugUtils.Log("HasVersionDataLoadedOnce: true; Using that as current",(int)DebugCategory.MASTER_LOAD, DebugCategory.ALL);
            PostVersionLoad();
        }
        else
        {
            StorageManager.Log("LOAD VersionData. Server Request");
            // Online: the request is sent and PostVersionLoad waits for LoadVersionDataCallBack,
            // so it is not called on this path.
            if (Singleton<NetworkManager>.Instance.IsOnline && !CGameFSM.ignorecalls)
            {
                Singleton<StorageManager>.Instance.LoadStorageDataFor(NetworkCall.LoadVersionData, StorageManager.VersionDataID);
                CGameFSM.Instance.LoadMaster(m_masterType);
            }
            else
            {
                // Offline: the saved file is preferred over the resource, and the loaded data also
                // becomes the last loaded instance.
                if (SerializedSave.FileExist(VersionDataFileName))
                {
                    SerializedSave.Load<VersionData>(VersionDataFileName, ref VersionData.m_objVersionData, false);
                    VersionData.LastLoadedVersionDataInstance = VersionData.Instance;
                }
                else
                {
                    // Bundled fallback; when the resource is missing or empty, Instance stays as
                    // it was and PostVersionLoad still runs.
                    TextAsset Tex = Resources.Load("Data/VersionData") as TextAsset;
                    if (Tex != null && Tex.text != string.Empty)
                    {
                        JSON JSONVersionData = new JSON(Tex.text);
                        VersionData.Instance = new VersionData(JSONVersionData);
                        VersionData.LastLoadedVersionDataInstance = VersionData.Instance;

                        // PC builds add two Windows stadium bundles to the essential list after
                        // the resource has been parsed.
                        if (CDebugSettings.Instance.RunningForPCBuild == true)
                        {
                            LastLoadedVersionDataInstance.AddToEssAssestBundlesInfo("Stadium03_Windows", 1);
                            LastLoadedVersionDataInstance.AddToEssAssestBundlesInfo("Stadium04_Windows", 1);
                        }
                    }
                }
                PostVersionLoad();
            }
        }
    }

    /// <summary>
    /// This functions get called after the data is loaded from server
    /// </summary>
    /// <param name="a_objs"></param>
    public void LoadVersionDataCallBack(params object[] a_objs)
    {
        // Expects exactly three arguments: index 0 is the failure flag and index 2 is the JSON
        // text; index 1 is not read.
        StorageManager.Log("LOAD VersionData. CALLBACK");
        DebugUtils.Assert(a_objs.Length == 3, "Incorrect Arguments");
        bool hasResponseFailed = (bool)a_objs[0];

        if (!hasResponseFailed)
        {
            // The order matters: CMasterTables.Initialize clears version data, so the new
            // VersionData must be built after it.
            string strData = a_objs[2].ToString();
            // CMasterTables clears the version data when it is first made, so it is made before the new data is set.
            Singleton<CMasterTables>.Instance.Initialize();
            m_objVersionData = new VersionData(new JSON(strData));

            // check if we are able to access the values correctly before setting flag to true
            if (m_objVersionData != null)
            {
                Singleton<CMasterTables>.Instance.HaveMastersLoadedOnce = true;
                // The flag is set on the instance this callback runs on, which is the one whose
                // LoadVersionData then skips the server.
                m_bHasVersionDataLoadedOnce = true;
            }

            //On success, keep the previously stored data as the last loaded instance
            if (SerializedSave.FileExist(VersionDataFileName))
            {
                // On success the previous saved copy, if any, becomes the last loaded instance so
                // the new versions can be compared with it.
                SerializedSave.Load<VersionData>(VersionDataFileName, ref m_objLastLoadedVersionData, false);
                StorageManager.Log("LOAD VersionData. CALLBACK: Loading from serializeSave");
            }
            else
            {
                // With no saved copy, the bundled resource serves as the previous data, with the
                // same PC-build additions as the offline path.
                TextAsset Tex = Resources.Load("Data/VersionData") as TextAsset;
                if (Tex != null && Tex.text != string.Empty)
                {
                    JSON JSONVersionData = new JSON(Tex.text);
                    VersionData.LastLoadedVersionDataInstance = new VersionData(JSONVersionData);

                    if (CDebugSettings.Instance.RunningForPCBuild == true)
                    {
                        LastLoadedVersionDataInstance.AddToEssAssestBundlesInfo("Stadium03_Windows", 1);
                        LastLoadedVersionDataInstance.AddToEssAssestBundlesInfo("Stadium04_Windows", 1);
                    }
                }
            }
            PostVersionLoad();
        }
        else
        {
            // On failure nothing is replaced and PostVersionLoad is not called, so the master load
            // does not continue from here.
            StorageManager.Log("LOAD VersionData. CALLBACK: Error");
        }
    }
    #endregion

    private void PostVersionLoad()
    {
        StorageManager.Log("LOAD VersionData. PostLoad");
        // Checks the static Instance, not this object, so it uses whichever data was made current
        // on the load path.
        if (VersionData.Instance.IsLatestGameVersion())
        {
            StorageManager.Log("LOAD VersionData. PostLoad: LatestVersion");
            CGameFSM.Instance.LoadMaster_PostLoad(m_masterType);
            // PlayerPrefs key GameVersion records 1 when the game may run and 0 when an update is
            // required.
            PlayerPrefs.SetInt("GameVersion", 1);
        }
        else
        {
            StorageManager.Log("LOAD VersionData. PostLoad: NOT LatestVersion");
            PlayerPrefs.SetInt("GameVersion", 0);
            ShowUpdateRequiredMessage();
            return;
        }
    }
    /// <summary>
    /// Forwards to CMasterTables, which owns the update-required message.
    /// </summary>
    public void ShowUpdateRequiredMessage()
    {
        Singleton<CMasterTables>.Instance.ShowUpdateRequiredMessage();
    }
}
