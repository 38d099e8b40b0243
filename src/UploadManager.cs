/*
 * Fetches remote content through the App42 upload service and Unity's WWW loader: master table
 * text, batting and bowling AI XML, and asset bundles. A Load method sets NetworkManager's
 * NetwokCallToken and calls GetFileByName with a callback object. The callback hands the first
 * file's URL to HandleSuccess, which starts a coroutine that downloads the content and passes it
 * to MasterTableData, the AI XML loaders or AssetBundleManager. The token is shared state: it is
 * set before a request and cleared to None when a master table or bundle download ends or when
 * HandleException sees code 2601. AssetBundleManager's DowloadingEssentialAssetBundles and
 * DownloadingOtherAssetbundles flags pick the essential, other or regular bundle set, both when
 * choosing a version and when recording the link, so they must not change while a request is in
 * flight.
 */
using UnityEngine;
using System;
using System.Collections;
using System.IO;
using com.shephertz.app42.paas.sdk.csharp;
using System.Collections.Generic;

#pragma warning disable 219

/// <summary>
/// A singleton MonoBehaviour reached through UploadManager.Instance or
/// Singleton&lt;UploadManager&gt;.Instance; OnInstanceCreated wires events and builds the upload
/// service.
/// </summary>
public class UploadManager : MBSingleton<UploadManager>, ISingleton
{
    #region members
    /// <summary>
    /// Stays null until ReInitialize runs while online; every GetFileByName call in this class goes
    /// through it.
    /// </summary>
    private com.shephertz.app42.paas.sdk.csharp.upload.UploadService		m_UploadService	= null;


    /// <summary>
    /// These three keys are static initializers, so each is evaluated once when the class is first
    /// used; a later change to StorageManager.NewVersion does not change them.
    /// </summary>
    public static string KEY_GAME_VERSION = "gm2-" + StorageManager.NewVersion;
    public static string KEY_DAILY_OBJECTIVE_VERSION = "do2-" + StorageManager.NewVersion;
    public static string KEY_MASTER_TABLE_VERSION   = "mtd-" + StorageManager.NewVersion;

    private     string              m_dbName                    = "MAIN";
    /// <summary>
    /// This is the name LoadMasterTableData passes to GetFileByName; it holds the same text as
    /// m_masterTableCollection.
    /// </summary>
    private     string              collectionName              = "MasterTableData";
    private     string              m_masterTableCollection     = "MasterTableData";
    /// <summary>
    /// Passed as the file name argument when HandleSuccess starts DownloadFromCDN for the master
    /// table.
    /// </summary>
    public      string              m_masterTableDataJson       = "MasterTableData.txt";
    private     string              m_userInventoryCollection   = "UserData";

    private     const string        m_userIdKey                 = "uid";
    private     const string        m_userInventoryKey          = "inv";
    private     const string        m_userProfileKey            = "pro";

    private     string              m_json                      = string.Empty;
    private     string              m_docId                     = string.Empty;

    private     string              m_newJson                   = string.Empty;
    private     string              m_key                       = string.Empty;
    private     string              m_val                       = string.Empty;
    public const string KEY_ACHIEVEMENT_VERSION = "ach2";
    #endregion members

    #region constructor

    /// <summary>
    /// The constructor is private, so other code cannot construct the class directly; the single
    /// instance comes from the MBSingleton base.
    /// </summary>
    private UploadManager()
    {
        
    }

    /// <summary>
    /// Registers OnNetworkLost before building the service; OnDestroy removes the same handler so
    /// the event manager does not keep a delegate to a destroyed component.
    /// </summary>
    public void OnInstanceCreated()
    {
        Singleton<EventManager>.Instance.RegisterEvent(EventManager.eGameEvents.NetworkConnectionLost, OnNetworkLost);
        ReInitialize();
    }

    /// <summary>
    /// When offline it returns with the service and token untouched. When online it builds a new
    /// upload service, replacing any earlier one, and resets the token to None so no earlier call
    /// stays marked as pending.
    /// </summary>
    public void ReInitialize()
    {
        if(!Singleton<NetworkManager>.Instance.IsOnline)
            return;
            
        m_UploadService         = Singleton<NetworkManager>.Instance.ServiceAPI.BuildUploadService();
        DebugUtils.Log("UploadManager Instance Created : m_UploadService = " + m_UploadService);
        Singleton<NetworkManager>.Instance.NetwokCallToken      = NetworkCall.None;
    }
    public void OnDestroy()
    {
        Singleton<EventManager>.Instance.DeRegisterEvent(EventManager.eGameEvents.NetworkConnectionLost, OnNetworkLost);
    }
    #endregion constructor



    #region properties
    /// <summary>
    /// A plain accessor over m_docId; no code in this class reads or writes it.
    /// </summary>
    public string DocId { 
        get { return m_docId; }
        set { m_docId = value;}
    }
    #endregion properties



    #region functional stuff
    /// <summary>
    /// Offline, it sends nothing and leaves the token as it was. Online, it sets the token to
    /// LoadMasterTableData first; the callback then reports success under that same call, which
    /// routes to DownloadFromCDN.
    /// </summary>
    public void LoadMasterTableData()
    {
        if(!Singleton<NetworkManager>.Instance.IsOnline)
            return;

            
        Singleton<NetworkManager>.Instance.NetwokCallToken = NetworkCall.LoadMasterTableData;
        m_UploadService.GetFileByName(collectionName, new NetworkCallBack_LoadMasterTableData());

        DebugUtils.Log("In UploadManager MasterTableData called");
    }

    static Dictionary<string, int> akt;

    /// <summary>
    /// The token is set to LoadBattingAIdata for every call value, and that token is what both
    /// callback constructors receive. Any call other than the two handled cases sets the token but
    /// sends no request.
    /// </summary>
    public void LoadTableData(string filename, NetworkCall call)
    {
        if(!Singleton<NetworkManager>.Instance.IsOnline)
            return;
            
        Singleton<NetworkManager>.Instance.NetwokCallToken = NetworkCall.LoadBattingAIdata;
        switch (call)
        {
            case NetworkCall.LoadBattingAIdata:
                m_UploadService.GetFileByName(filename, new NCBBattingAIData(Singleton<NetworkManager>.Instance.NetwokCallToken));
                break;

            case NetworkCall.LoadingBowlingAIdata:
                m_UploadService.GetFileByName(filename, new NCBBowlingAIXMLdata(Singleton<NetworkManager>.Instance.NetwokCallToken));
                break;
        }
        DebugUtils.Log("In UploadManager MasterTableData called");
    }


    /// <summary>
    /// Shows the index as 1-based: current index 0 of 3 bundles displays as 1 of 3. The platform
    /// suffix is stripped and then appended again, so the request names the variant for the current
    /// platform whatever suffix the stored name had.
    /// </summary>
    public void LoadAssetBundle()
    {
        DebugUtils.Log("In UploadManager LoadAssetBundle called 1 ====================================",DebugUtils.Flag.Purchasing);
        string assetbundleFileName = VersionData.Instance.GetFileNameCurrentBundle();
        CAssetBundleDownloadedPopupPage.m_DownloadedAssetBundleCount = VersionData.CurrentAssetBundleIndex + 1;
        CAssetBundleDownloadedPopupPage.m_TotalAssetBundleCount = VersionData.Instance.AssestBundlesInfo.Count;
        Singleton<NetworkManager>.Instance.NetwokCallToken = NetworkCall.LoadAssetBundle;

        string BundleName = CGameSettings.RemovePlatform(assetbundleFileName);

        string CurrentPlatform = CGameSettings.AppendPlatform(BundleName);
        DebugUtils.Log("[After AB] Asset: " + assetbundleFileName + " -> " + CurrentPlatform, DebugUtils.Flag.ERROR);

        m_UploadService.GetFileByName(CurrentPlatform, new NetworkCallBack_LoadAssetBundle());

        DebugUtils.Log("In UploadManager LoadAssetBundle called====================================",DebugUtils.Flag.Purchasing);
    }

    /// <summary>
    /// Uses the "other" index and count, and requests the stored name as it is, with no platform
    /// rewrite.
    /// </summary>
    public void LoadOtherAssetBundle()
    {
        DebugUtils.Log("In UploadManager LoadAssetBundle called 1 ====================================",DebugUtils.Flag.Purchasing);
        string assetbundleFileName = VersionData.Instance.GetOtherFileNameCurrentBundle();
        CAssetBundleDownloadedPopupPage.m_DownloadedAssetBundleCount = VersionData.CurrentOtherAssetBundleIndex + 1;
        CAssetBundleDownloadedPopupPage.m_TotalAssetBundleCount = VersionData.Instance.OtherAssetbundlesInfo.Count;
        Singleton<NetworkManager>.Instance.NetwokCallToken = NetworkCall.LoadAssetBundle;
        m_UploadService.GetFileByName(assetbundleFileName, new NetworkCallBack_LoadAssetBundle());
        DebugUtils.Log("In UploadManager LoadAssetBundle called====================================",DebugUtils.Flag.Purchasing);
    }


    /// <summary>
    /// Skips the upload service lookup and does not change the token; the given name is used
    /// directly as the cache and download key.
    /// </summary>
    public void LoadOtherAssetBundle(string filename , int version)
    {
        DebugUtils.Log("filename: " + filename);
        StartCoroutine(DownLoadBundle(filename, version));
    }

    /// <summary>
    /// Same as the overload above: a direct cache-or-download with the caller's version, with no
    /// token change.
    /// </summary>
    public void LoadEssAssetBundle(string filename, int version)
    {
        DebugUtils.Log("filename: " + filename);
        StartCoroutine(DownLoadBundle(filename, version));
    }

    /// <summary>
    /// Rewrites a path into a jar URL that points inside the package's assets folder, then
    /// downloads it. For example, "x/y/Bundle" becomes "jar:x/y/Bundle"; the last segment,
    /// "Bundle", is removed to give "jar:x/y/", and the result is "jar:x/y/!/assets/Bundle".
    /// </summary>
    public void LoadAssetBundle(string a_strAssetBundleLink,int a_iVersionNo)
    {
        DebugUtils.Log("filename: " + a_strAssetBundleLink);

        a_strAssetBundleLink = "jar:" + a_strAssetBundleLink;

        string[] tempUrl = a_strAssetBundleLink.Split('/');

       // Split always returns at least one element, so this branch runs for every input, including
       // one with no slash.
       if ( tempUrl.Length > 0)
       {
           string fileName = tempUrl[tempUrl.Length - 1];

           a_strAssetBundleLink = a_strAssetBundleLink.Replace(fileName, string.Empty);



           a_strAssetBundleLink = a_strAssetBundleLink + "!/assets/" + fileName;


       }
        
        StartCoroutine(DownLoadBundle(a_strAssetBundleLink, a_iVersionNo));
    }

    /// <summary>
    /// Mirrors LoadOtherAssetBundle for the essential set, filling the essential counters on the
    /// popup page instead of the regular ones.
    /// </summary>
    public void LoadEssAssetBundle()
    {
        string assetbundleFileName = VersionData.Instance.GetEssFileNameCurrentBundle();
        CAssetBundleDownloadedPopupPage.m_DownloadedEssAssetBundleCount = VersionData.CurrentEssAssetBundleIndex + 1;
        CAssetBundleDownloadedPopupPage.m_TotalEssAssetBundleCount = VersionData.Instance.EssAssestBundlesInfo.Count;
        Singleton<NetworkManager>.Instance.NetwokCallToken = NetworkCall.LoadAssetBundle;
        m_UploadService.GetFileByName(assetbundleFileName, new NetworkCallBack_LoadAssetBundle());
        DebugUtils.Log("In UploadManager LoadAssetBundle called");
    }

    /// <summary>
    /// Routes the resolved URL by call type; any call value not listed is ignored.
    /// </summary>
    public void HandleSuccess(String a_CDNLink, NetworkCall a_call)
	{
        switch (a_call)
        {
            case NetworkCall.LoadMasterTableData:
                DebugUtils.Log("GotUrl: " + a_CDNLink);
                StartCoroutine(DownloadFromCDN(a_CDNLink, m_masterTableDataJson));
                break;

            // Both flags set takes the other version, only the essential flag takes the essential
            // version, and neither takes the regular version. The flags are read when the URL
            // arrives, not when it was requested.
            case NetworkCall.LoadAssetBundle:
                DebugUtils.Log("LoadAssetBundle Started: " + a_CDNLink, DebugUtils.Flag.ERROR);
                if (Singleton<AssetBundleManager>.Instance.DowloadingEssentialAssetBundles)
                {
                    if (Singleton<AssetBundleManager>.Instance.DownloadingOtherAssetbundles)
                        StartCoroutine(DownLoadBundle(a_CDNLink, VersionData.Instance.GetOtherVersionNumberCurrentBundle()));
                    else
                        StartCoroutine(DownLoadBundle(a_CDNLink, VersionData.Instance.GetEssVersionNumberCurrentBundle()));
                }
                else
                    StartCoroutine(DownLoadBundle(a_CDNLink, VersionData.Instance.GetVersionNumberCurrentBundle()));
                break;

            // Batting and bowling both go to DownloadFromCDNXML with the call value, which decides
            // there which loader receives the text.
            case NetworkCall.LoadBattingAIdata:
                DebugUtils.Log("GotUrl: " + a_CDNLink);
                StartCoroutine(DownloadFromCDNXML(a_CDNLink, a_call));
                break;

            case NetworkCall.LoadingBowlingAIdata:
                StartCoroutine(DownloadFromCDNXML(a_CDNLink, a_call));
                break;
        }
    }

	/// <summary>
	/// The direct cast requires e to be an App42Exception.
	/// </summary>
	public void HandleException(Exception e, NetworkCall a_call)
	{
		App42Exception ex = (App42Exception)e;
		int appErrorCode = ex.GetAppErrorCode();
		Debug.Log("Got appErrorCode:" + appErrorCode);


		// Any other code leaves the token set to the call that failed.
		if (appErrorCode == 2601)// 2601 no doc found / Database doesn't exist / Collection doesn't exist
		{
			Singleton<NetworkManager>.Instance.NetwokCallToken = NetworkCall.None;
		}
	}
    /// <summary>
    /// Registered and deregistered above, but its body is empty, so a lost connection changes no
    /// state in this class.
    /// </summary>
    private void OnNetworkLost(object[] a_arrObjs)
    {
    }

    public IEnumerator DownloadFromCDN(String a_strURL, String a_strFileNameWithExtension)
    {

        // The master table text is read only after the request ends; a failed request is logged
        // and its text is not passed on.
        WWW wwwData = new WWW(a_strURL);
 
        // Polls once per frame until the request completes.
        while (!wwwData.isDone)
        {
            yield return null;
        }

        if (!string.IsNullOrEmpty(wwwData.error))
        {
            Debug.LogError("error : " + wwwData.error);
            yield break;
        }

        DebugUtils.Log("Data Downloaded");
        // The token is cleared and the game state machine is notified before MasterTableData
        // receives the text. The error path above exits before this point, so after a failure the
        // token keeps its LoadMasterTableData value.
        Singleton<NetworkManager>.Instance.NetwokCallToken = NetworkCall.None;
        CGameFSM.Instance.LoadMasterTableDataCallBack();
        MasterTableData.Instance.LoadDataCallBack(wwwData.text.ToString());
    }

    /// <summary>
    /// After the request completes, the response text goes to the batting or bowling loader
    /// matching a_call. This coroutine does not touch the token.
    /// </summary>
    public IEnumerator DownloadFromCDNXML(String a_strURL, NetworkCall a_call)
    {
        WWW wwwData = new WWW(a_strURL);

        while (!wwwData.isDone)
        {
            yield return null;
        }
        switch(a_call)
        {
            case (NetworkCall.LoadBattingAIdata):
                BattingAIXMLdata.Instance.LoadDataCallBack(wwwData.text.ToString());
                break;

           case (NetworkCall.LoadingBowlingAIdata):
                BowlingAIXMLdata.Instance.LoadDataCallBack(wwwData.text.ToString());
                break;
        }
    }


    public IEnumerator DownLoadBundle(String a_strURL, int a_nVersionNumber)
    {
        AssetBundle assetBundle = null;
        using (var www = WWW.LoadFromCacheOrDownload(a_strURL, a_nVersionNumber))
        {
            while (!www.isDone)
            {
                // Each frame the popup label shows "Checking" if this URL and version are already
                // cached, otherwise "Downloading", and the progress fraction runs from 0 to 1.
                if (Caching.IsVersionCached(a_strURL, a_nVersionNumber))
                {
                    CAssetBundleDownloadedPopupPage.m_Action = "Checking";
                }
                else
                {
                    CAssetBundleDownloadedPopupPage.m_Action = "Downloading";
                }

                CAssetBundleDownloadedPopupPage.m_DownloadPercentage = www.progress;
                yield return null;
            }
            // An error is only logged; execution continues and reads assetBundle, which may then
            // be null, and the assert below reports that.
            if (!string.IsNullOrEmpty(www.error))
            {
                DebugUtils.Log(www.error);
            }

            assetBundle = www.assetBundle;

            www.Dispose();
        }

        DebugUtils.Assert(assetBundle != null, "The downloaded asset bundle does not contain any objects");

        // The URL is recorded in the same set that HandleSuccess chose for the version, using the
        // same flag order, and then AssetBundleManager receives the bundle.
        Singleton<NetworkManager>.Instance.NetwokCallToken = NetworkCall.None;
        if (Singleton<AssetBundleManager>.Instance.DowloadingEssentialAssetBundles)
        {
            if (Singleton<AssetBundleManager>.Instance.DownloadingOtherAssetbundles)
                VersionData.Instance.AddOtherCDNLinkCurrentBundle(a_strURL);
            else
            {
                DebugUtils.Log("************ DownloadBundle : 1 ************");
                VersionData.Instance.AddEssCDNLinkCurrentBundle(a_strURL);
            }
        }
        else
            VersionData.Instance.AddCDNLinkCurrentBundle(a_strURL);
        Singleton<AssetBundleManager>.Instance.LoadAssetBundleLoadedCallBack(assetBundle);
    }


    /// <summary>
    /// Resets isStadiumDownloaded, then loads from the streaming assets path with ".unity3d"
    /// appended. For example, "Stadium01" resolves through GetStreamingAssetPath and gets that
    /// extension. The unchanged name is passed on so DownloadAndCache can match stadium names.
    /// </summary>
    public void DownloadAssetBundleFromStreamingAsset(string a_strAssetName,int m_iversion)
    {
        isStadiumDownloaded = false;
        DebugUtils.Log("00000000000000000 " + a_strAssetName);
        string strAssetPath = CAssetStreamingAssetsPath.GetStreamingAssetPath(a_strAssetName);
        DebugUtils.Log("Before path " + strAssetPath);
        strAssetPath = strAssetPath + ".unity3d";

        WWW www = WWW.LoadFromCacheOrDownload(strAssetPath, m_iversion);
        StartCoroutine(DownloadAndCache(www, a_strAssetName));
    }

    void Update()
    {
    }

    /// <summary>
    /// Set to false when a streaming-asset load starts, and set to true only when Stadium02 arrives
    /// while CGameFSM.skipStadiumdownload is set.
    /// </summary>
    public bool isStadiumDownloaded = false;

    /// <summary>
    /// Stadium names are compared with their platform-appended form, so a_strAssetName must carry
    /// the same suffix that AppendPlatform adds.
    /// </summary>
    public IEnumerator DownloadAndCache(WWW a_www,string skipinitdownloadassets)
    {
        while(!a_www.isDone)
        {
            CAssetBundleDownloadedPopupPage.m_DownloadPercentage = a_www.progress;
            yield return null;
        } 
        if (CGameFSM.skipStadiumdownload)
        {
            if (skipinitdownloadassets.Equals(CGameSettings.AppendPlatform("Stadium01")))
            {                
                Singleton<AssetBundleManager>.Instance.m_abStadium01 = a_www.assetBundle;               
                // yield return false only pauses for a frame without ending the coroutine, so a
                // matched stadium bundle also goes through the generic branch below and reaches
                // LoadAssetBundleLoadedCallBack.
                yield return false;
            }
            else if (skipinitdownloadassets.Equals(CGameSettings.AppendPlatform("Stadium02")))
            {
                Singleton<AssetBundleManager>.Instance.m_abStadium02 = a_www.assetBundle;
                isStadiumDownloaded = true;
                // Stadium02 also records "stadium0102" as 1 in PlayerPrefs, and sets the skip flag
                // that was already true to enter this branch.
                PlayerPrefs.SetInt("stadium0102", 1);
                CGameFSM.skipStadiumdownload = true;
                yield return false;
            }
        }

        // Records the "FromStreamingAssets" marker instead of a URL, choosing the set by the same
        // flag order used in DownLoadBundle.
        if (a_www.isDone && string.IsNullOrEmpty(a_www.error))
        {
            if (Singleton<AssetBundleManager>.Instance.DowloadingEssentialAssetBundles)
            {
                if (Singleton<AssetBundleManager>.Instance.DownloadingOtherAssetbundles)
                    VersionData.Instance.AddOtherCDNLinkCurrentBundle("FromStreamingAssets");
                else
                    VersionData.Instance.AddEssCDNLinkCurrentBundle("FromStreamingAssets");
            }
            else
                VersionData.Instance.AddCDNLinkCurrentBundle("FromStreamingAssets");
            Singleton<AssetBundleManager>.Instance.LoadAssetBundleLoadedCallBack(a_www.assetBundle);
        }
        if (!string.IsNullOrEmpty(a_www.error))
        {
            Debug.LogError("error : " + a_www.error);
        }
    }


    /// <summary>
    /// The bundle name comes from the other or essential current bundle; with the essential flag
    /// off, the name stays empty.
    /// </summary>
    private void AssetbundleDownloadedSuccessfull(AssetBundle a_arrArgs)
    {
        string tempAssetBundleName = string.Empty;
        if (Singleton<AssetBundleManager>.Instance.DowloadingEssentialAssetBundles)
        {
            if (Singleton<AssetBundleManager>.Instance.DownloadingOtherAssetbundles)
                tempAssetBundleName = VersionData.Instance.GetOtherFileNameCurrentBundle();
            else
                tempAssetBundleName = VersionData.Instance.GetEssFileNameCurrentBundle();
        }

        tempAssetBundleName = CGameSettings.RemovePlatform(tempAssetBundleName);

        {
            // Dispatches on the name without its platform suffix: some bundles are unpacked into
            // caches and others are stored as references on AssetBundleManager. Names not listed
            // are not stored, but the index still advances below.
            switch (tempAssetBundleName)
            {
                case "ImageAssets":
                    Singleton<AssetBundleManager>.Instance.LoadAndCache_ImageAssets(a_arrArgs);
                    break;
                case "banner":
                    Singleton<AssetBundleManager>.Instance.LoadAndCacheBannerAssets(a_arrArgs);
                    break;
                case "GalleryBanner":
                    Singleton<AssetBundleManager>.Instance.LoadAndCacheGallerAssets(a_arrArgs);
                    break;
                case "GroundBanner":
                    Singleton<AssetBundleManager>.Instance.LoadAndCacheGroundAssets(a_arrArgs);
                    break;
                case "PerimeterBanner":
                    Singleton<AssetBundleManager>.Instance.LoadAndCachePerimeterAssets(a_arrArgs);
                    break;
                case "banner2":
                    Singleton<AssetBundleManager>.Instance.LoadAndCacheBanner2(a_arrArgs);
                    break;
                case "Characters":
                    Singleton<AssetBundleManager>.Instance.m_abCharacters = a_arrArgs;
                    break;
                case "Stadium00":
                    DebugUtils.Log("Stadium00 Loaded", DebugUtils.Flag.Developer3);
                    Singleton<AssetBundleManager>.Instance.m_abStadium00 = a_arrArgs;
                    break;
                case "Stadium01":
                    DebugUtils.Log("Stadium01 Loaded", DebugUtils.Flag.Developer3);
                    Singleton<AssetBundleManager>.Instance.m_abStadium01 = a_arrArgs;
                    break;
                case "Stadium02":
                    DebugUtils.Log("Stadium02 Loaded", DebugUtils.Flag.Developer3);
                    Singleton<AssetBundleManager>.Instance.m_abStadium02 = a_arrArgs;
                    break;
                case "Stadium03":
                    DebugUtils.Log("Stadium03 Loaded", DebugUtils.Flag.Developer3);
                    Singleton<AssetBundleManager>.Instance.m_abStadium03 = a_arrArgs;
                    break;
                case "Stadium04":
                    DebugUtils.Log("Stadium04 Loaded", DebugUtils.Flag.Developer3);
                    Singleton<AssetBundleManager>.Instance.m_abStadium04 = a_arrArgs;
                    break;
            }

            // Each success advances exactly one index and asks AssetBundleManager for the next
            // bundle, which chains the downloads. For example, CurrentEssAssetBundleIndex going
            // from 2 to 3 is followed by LoadEssAssetBundle.
            if (Singleton<AssetBundleManager>.Instance.DowloadingEssentialAssetBundles)
            {
                if (Singleton<AssetBundleManager>.Instance.DownloadingOtherAssetbundles)
                {
                    VersionData.CurrentOtherAssetBundleIndex++;
                    Debug.Log("UpdateManager : LoadOtherAssetBundle");
                    Singleton<AssetBundleManager>.Instance.LoadOtherAssetBundle();
                }
                else
                {
                    VersionData.CurrentEssAssetBundleIndex++;
                    DebugUtils.Log("UpdateManager : LoadEssAssetBundle " + VersionData.CurrentEssAssetBundleIndex, DebugUtils.Flag.Android);
                    Singleton<AssetBundleManager>.Instance.LoadEssAssetBundle();
                }
            }
            else
            {
                VersionData.CurrentAssetBundleIndex++;
                Debug.Log("UpdateManager : VersionData.CurrentAssetBundleIndex : " + VersionData.CurrentAssetBundleIndex);
                Singleton<AssetBundleManager>.Instance.LoadAssetBundle();
            }
        }

    }

    /// <summary>
    /// a_Page must be a CGenericNetworkErropPopupupPage, because the as cast gives null for any
    /// other page. The popup hides OK, Cancel and the side Retry button, and leaves only the
    /// centred Retry.
    /// </summary>
    public void ShowUserOfflineErrorPopup(CUIPage a_Page)
    {
        CGenericNetworkErropPopupupPage tempCGenericNetworkErropPopupupPage = a_Page as CGenericNetworkErropPopupupPage;
        tempCGenericNetworkErropPopupupPage.ShowPopUp("Internet Connectivity Lost", CGenericNetworkErropPopupupPage.eMessageType.Error, "Internet Connectivity Lost", true);
        tempCGenericNetworkErropPopupupPage.m_OkButton.SetActive(false);
        tempCGenericNetworkErropPopupupPage.m_CancleButton.SetActive(false);
        tempCGenericNetworkErropPopupupPage.m_RetryButton.SetActive(false);
        tempCGenericNetworkErropPopupupPage.m_RetryCenterButton.SetActive(true);

    }

    /// <summary>
    /// Shows the message and then calls the page's connection-lost retry handler straight away,
    /// without waiting for user input.
    /// </summary>
    public void ShowUserDowloadTakingTimeErrorPopup(CUIPage a_Page)
    {
        CGenericNetworkErropPopupupPage tempCGenericNetworkErropPopupupPage = a_Page as CGenericNetworkErropPopupupPage;
        tempCGenericNetworkErropPopupupPage.ShowPopUp("Download is taking too much time", CGenericNetworkErropPopupupPage.eMessageType.Error, "Download Time", false);
        tempCGenericNetworkErropPopupupPage.OnInternetConnectionLostRetry();
    }




    #endregion functional stuff
}



/// <summary>
/// A response that is not an Upload is dropped without a call to HandleSuccess, so the token stays
/// at LoadMasterTableData.
/// </summary>
class NetworkCallBack_LoadMasterTableData : App42CallBack
{
    public NetworkCallBack_LoadMasterTableData()
    {
    }
    public void OnSuccess(object response)
    {
        if (response is com.shephertz.app42.paas.sdk.csharp.upload.Upload)
        {
            var res = (com.shephertz.app42.paas.sdk.csharp.upload.Upload)response;
            // Only the first file's URL is used, so the response must list at least one file.
            System.Collections.Generic.IList<com.shephertz.app42.paas.sdk.csharp.upload.Upload.File> fileList = res.GetFileList();

            Debug.Log("GotUrl: " + fileList[0].GetUrl());
            Debug.Log("GotUrl: " + fileList[0].GetUrl());

            UploadManager.Instance.HandleSuccess(fileList[0].GetUrl(), NetworkCall.LoadMasterTableData);
        }
    }
    /// <summary>
    /// Forwards the failure tagged with the master-table call, so HandleException clears the token
    /// only for code 2601.
    /// </summary>
    public void OnException(Exception ex)
    {
		UploadManager.Instance.HandleException(ex, NetworkCall.LoadMasterTableData);
    }
}
/// <summary>
/// Same pattern as the master table callback, tagged LoadAssetBundle so that HandleSuccess picks
/// the version from the bundle flags.
/// </summary>
class NetworkCallBack_LoadAssetBundle : App42CallBack
{
    public NetworkCallBack_LoadAssetBundle()
    {
    }
    public void OnSuccess(object response)
    {
        if (response is com.shephertz.app42.paas.sdk.csharp.upload.Upload)
        {
            var res = (com.shephertz.app42.paas.sdk.csharp.upload.Upload)response;
            // Requires at least one file in the list; any further files are ignored.
            System.Collections.Generic.IList<com.shephertz.app42.paas.sdk.csharp.upload.Upload.File> fileList = res.GetFileList();

            DebugUtils.Log("GotUrl: " + fileList[0].GetUrl());
            DebugUtils.Log("LoadAssetBundle Started: " + fileList[0].GetUrl());

            UploadManager.Instance.HandleSuccess(fileList[0].GetUrl(), NetworkCall.LoadAssetBundle);
        }
    }
    /// <summary>
    /// Forwards the failure tagged LoadAssetBundle; no download coroutine starts, so no bundle
    /// callback follows.
    /// </summary>
    public void OnException(Exception ex)
    {
		UploadManager.Instance.HandleException(ex, NetworkCall.LoadAssetBundle);
    }
}
