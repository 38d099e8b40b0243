/*
 * Tracks whether the device can reach the game backend, and owns the App42 ServiceAPI and user
 * service built from the app keys. On creation it starts NetworkChecker and sends one HEAD request
 * to the configured backend URL. It builds the App42 services only when that request succeeds,
 * then subscribes to EventManager events. Later connectivity events copy NetworkChecker's
 * ConnectionStatus into the online flag and restart its check. Registration and data-retrieval
 * events are forwarded to CGameFSM.
 */
using System.Threading;
using UnityEngine;

using System.Net;
using System.IO;

using com.shephertz.app42.paas.sdk.csharp;
using com.shephertz.app42.paas.sdk.csharp.storage;
using com.shephertz.app42.paas.sdk.csharp.user;

public class NetworkManager : Singleton<NetworkManager>, ISingleton 
{
	public const string m_strShepHertzAPIKey = "YOUR_APP42_API_KEY";
	public const string m_strShepHertzSecretKey = "YOUR_APP42_SECRET_KEY";
		
    /// <summary>
    /// Only ReInitialize sets this. It is false when the startup connection check fails and true
    /// once the App42 services are built.
    /// </summary>
    private bool            m_bIsNetworkFree = true;

	bool m_bIsOnline;
	const float m_fTimeout = 8.0f;

    bool m_bCompletedLoadOnce;
    public bool CompletedLoadOnce
    {
        get
        {
            return m_bCompletedLoadOnce;
        }
        set
        {
            m_bCompletedLoadOnce = value;
        }
    }

    /// <summary>
    /// NCBWorldTourMatchInfoData's error popup reads this through NetwokCallToken.
    /// </summary>
    NetworkCall m_eNetwokCallToken;
    public NetworkCall NetwokCallToken
    {
        get 
        { 
            return m_eNetwokCallToken; 
        }
        set 
        { 
            m_eNetwokCallToken = value; 
        }
    }

	public bool IsOnline 
    { 
		get 
        { 
            // CDebugSettings.Instance is null-checked so the property still works before debug
            // settings exist. With RunningForPCBuild set, it reports offline even when m_bIsOnline
            // is true.
            if( (CDebugSettings.Instance != null) && CDebugSettings.Instance.RunningForPCBuild )
            {
                return false;
            }

            return m_bIsOnline; 
        } 
	}

	string m_strUserName;
	public string UserName
	{
		get 
        { 
            return m_strUserName;
        }
	}

    public bool IsNetworkFree
    {
        get { return m_bIsNetworkFree;  }
    }


	/// <summary>
	/// Private, so code outside the class cannot construct it with new.
	/// </summary>
	private NetworkManager()
	{

	}

	com.shephertz.app42.paas.sdk.csharp.ServiceAPI m_shServiceAPI;
	public com.shephertz.app42.paas.sdk.csharp.ServiceAPI ServiceAPI
	{
		get
		{
			return m_shServiceAPI;
		}
	}

	com.shephertz.app42.paas.sdk.csharp.user.UserService m_shUserService;

	bool cached = false;

    /// <summary>
    /// NetworkChecker is initialized and started before the synchronous check in ReInitialize runs.
    /// </summary>
    public void OnInstanceCreated()
    {
        DebugUtils.Log("NetworkManager:OnInstanceCreated");
        MBSingleton<NetworkChecker>.Instance.Initialize();
        MBSingleton<NetworkChecker>.Instance.StartNetworkCheck();

        ReInitialize();
        RegisterEvents();
    }

    /// <summary>
    /// Blocks on CheckForInternet, which can wait up to the 15000 ms request timeout. When offline
    /// it returns early, marks the network as not free and skips InitializeShepHertz, so both
    /// service fields stay as they were (null on first call).
    /// </summary>
    public void ReInitialize()
    {
        m_bIsOnline = CheckForInternet();
        DebugUtils.Log("ReInitialize m_bIsOnline : " + m_bIsOnline);
        if ( !m_bIsOnline )
        {
            m_bIsNetworkFree = false;
            return;
        }

        m_bIsNetworkFree = true;

        InitializeShepHertz();

        // These asserts are reached only on the online path, after InitializeShepHertz has run.
        DebugUtils.Assert(m_shServiceAPI != null, "Could Not Initializa ShepHertz API");
        DebugUtils.Assert(m_shUserService != null, "Could Not create USer Service");
    }

    void RegisterEvents()
    {
        // Delegates for the same method on the same instance compare equal, which lets
        // DeRegisterEvents build fresh delegates to match these registrations.
        Singleton<EventManager>.Instance.RegisterEvent(EventManager.eGameEvents.NetworkConnectionCheckComplete, new EventManager.GameEventDelegate(OnNetworkCheckCompleted));
        Singleton<EventManager>.Instance.RegisterEvent(EventManager.eGameEvents.NetworkConnectionGained, new EventManager.GameEventDelegate(OnNetowrkGained));
        Singleton<EventManager>.Instance.RegisterEvent(EventManager.eGameEvents.NetworkConnectionLost, new EventManager.GameEventDelegate(OnNetworkLost));
        Singleton<EventManager>.Instance.RegisterEvent(EventManager.eGameEvents.ALL_USER_DATA_RETRIVED, new EventManager.GameEventDelegate(AllUserDataRetrived));
        Singleton<EventManager>.Instance.RegisterEvent(EventManager.eGameEvents.RegistrationCompleted, new EventManager.GameEventDelegate(OnRegisterationCompleted));
    }

    void DeRegisterEvents()
    {
        Singleton<EventManager>.Instance.DeRegisterEvent(EventManager.eGameEvents.NetworkConnectionCheckComplete, new EventManager.GameEventDelegate(OnNetworkCheckCompleted));
        Singleton<EventManager>.Instance.DeRegisterEvent(EventManager.eGameEvents.NetworkConnectionGained, new EventManager.GameEventDelegate(OnNetowrkGained));
        Singleton<EventManager>.Instance.DeRegisterEvent(EventManager.eGameEvents.NetworkConnectionLost, new EventManager.GameEventDelegate(OnNetworkLost));
        Singleton<EventManager>.Instance.DeRegisterEvent(EventManager.eGameEvents.ALL_USER_DATA_RETRIVED, new EventManager.GameEventDelegate(AllUserDataRetrived));
        Singleton<EventManager>.Instance.DeRegisterEvent(EventManager.eGameEvents.RegistrationCompleted, new EventManager.GameEventDelegate(OnRegisterationCompleted));
    }

    /// <summary>
    /// Expects the event arguments as [bool, int]. Any other shape makes the unboxing casts throw.
    /// </summary>
    void OnRegisterationCompleted(object[] a_arrObj)
    {
        bool bStatus = (bool)a_arrObj[0];
        int iStatus = (int)a_arrObj[1];

        CGameFSM.Instance.RegisterUserCallBack(bStatus, iStatus);
    }

    void AllUserDataRetrived(object[] a_arrObj)
    {
        DebugUtils.Log("Event Raised", (int)DebugGroup.DATA_FETCH_FLOW_BIT);
        // StartCoroutine is called on CGameFSM, so the coroutine runs on that object.
        CGameFSM.Instance.StartCoroutine(CGameFSM.Instance.AllDataRetrive());
    }

    /// <summary>
    /// Initializes the ShepHertz ServiceAPI.
    /// </summary>
    void InitializeShepHertz()
    {
        // Both fields are assigned together, and the user service is built from this ServiceAPI
        // instance.
        m_shServiceAPI = new com.shephertz.app42.paas.sdk.csharp.ServiceAPI(m_strShepHertzAPIKey, m_strShepHertzSecretKey);
        m_shUserService = m_shServiceAPI.BuildUserService();
    }

    bool CheckForInternet()
    {
        // Unity's reachability flag avoids a web request when there is no network at all. A
        // reachable flag alone does not show that the backend answers, hence the HEAD request
        // below.
        if(UnityEngine.Application.internetReachability == NetworkReachability.NotReachable)
        {
            return false;
        }
        
        string url = CDebugSettings.Instance.m_strBackendHostURL;
        
        // HEAD asks only for status and headers. Only a 200 counts as online, so a 204 reply
        // returns false. Timeouts and error statuses such as 404 or 500 raise WebException, which
        // also yields false.
        HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
        request.Timeout = 15000;
        request.Method = "HEAD";
        
        try
        {
            using(var response = (HttpWebResponse)request.GetResponse())
            {
                return response.StatusCode == HttpStatusCode.OK;
            }
        }
        catch (WebException)
        {
            return false;
        }
    }

    /// <summary>
    /// All three connectivity handlers do the same two things: take NetworkChecker's latest status
    /// and start the checker again. None of them touches m_bIsNetworkFree or rebuilds the App42
    /// services.
    /// </summary>
    void OnNetworkCheckCompleted(object[] a_arrObjs)
    {
        m_bIsOnline = MBSingleton<NetworkChecker>.Instance.ConnectionStatus;
        MBSingleton<NetworkChecker>.Instance.StartNetworkCheck();
    }

    void OnNetworkLost(object[] a_arrObjs)
    {
        m_bIsOnline = MBSingleton<NetworkChecker>.Instance.ConnectionStatus;
        MBSingleton<NetworkChecker>.Instance.StartNetworkCheck();
    }

    void OnNetowrkGained(object[] a_arrObjs)
    {
        m_bIsOnline = MBSingleton<NetworkChecker>.Instance.ConnectionStatus;
        MBSingleton<NetworkChecker>.Instance.StartNetworkCheck();
    }

    //////////////////////////////////////////////////////////////////////////////
	int UserManagerErrors(int a_appErrorCode)
    {
        if (a_appErrorCode == (int)UserManagerApp42Errors.USER_NOT_FOUND)
        {
        }
        else if (a_appErrorCode == (int)UserManagerApp42Errors.UNAUTHORIZED)
        {
        }

        else if (a_appErrorCode == (int)UserManagerApp42Errors.UPDATE_NOT_POSSIBLE)
        {
        }
        else if (a_appErrorCode == (int)UserManagerApp42Errors.INVALID_PARAMETER_EXCEPTION)
        {
        }
        else if (a_appErrorCode == (int)UserManagerApp42Errors.SERVER_IN_MAINTENANCE)
        {
        }
        else if (a_appErrorCode == com.shephertz.app42.paas.sdk.csharp.AppErrorCode.USER_NOT_LOGED_IN)
        {
        }
		return a_appErrorCode;

    }
}
