using System;
using UnityEngine;
using System.Collections;
using com.shephertz.app42.paas.sdk.csharp;
using com.shephertz.app42.paas.sdk.csharp.pushNotification;

using connect = com.shephertz.app42.paas.sdk.csharp.pushNotification;

public class PushManager : MBSingleton<PushManager>, ISingleton, App42CallBack, App42NativePushListener
{
    public enum PushType
    {
        DEFAULT,
        CHALLENGE_FB_FRIEND,
        LOGOUT_USER,
        CHALLENGE_REJECTED,
        MULTIPLAYER_CHALLENGE
    }

    public static string response = string.Empty;
    static string m_logString;

    public static string LogString
    {
        get { return m_logString; }
    }

    public static void Log(string a_log)
    {
        m_logString += ">Psh>" + a_log + "\n";
    }

    connect.PushNotificationService m_PushService;
    string m_strDeviceToken;
    
    string message="No Message yet";
	string userName = string.Empty;
	string myMsg = "Hi I am using Push App42";
	public string app42Response = string.Empty;
	string geoFenceReqId = string.Empty;

	void Start()
	{

	}

	public void SendPushToUser(string userName,PushType a_ePushType) 
	{
        string appendMessage = string.Empty;
        switch (a_ePushType)
        {
            case PushType.CHALLENGE_FB_FRIEND:
                appendMessage = "{'alert':'" + Singleton<UserManager>.Instance.UserName + " has challenged you to a game in the 10-10 Cricket Card Battle.','sound':'default','payload':'FBCHALLENGE;" + Singleton<UserManager>.Instance.UserName + ";" + MBSingleton<CGameTimer>.Instance.serverTimeAdjusted + "'}";
                break;
            case PushType.LOGOUT_USER:
                appendMessage = "{'payload':'LOGOUT;" + Singleton<UserManager>.Instance.UserName + ";" + this.UniqueLoginKey + "'}";
                break;
            case PushType.CHALLENGE_REJECTED:
                appendMessage = "{'payload':'CHALLENGE_REJECTED;" + Singleton<UserManager>.Instance.UserName + "'}";
                break;
            case PushType.DEFAULT:
                appendMessage = "{'payload':'CHALLENGE_REJECTED;" + Singleton<UserManager>.Instance.UserName + "'}";
                break;
            case PushType.MULTIPLAYER_CHALLENGE:
                appendMessage = "{'alert':'" + Singleton<UserManager>.Instance.UserName + " has challenged you to a game in the ICC Pro Cricket 2015.','sound':'default','payload':'MULTIPLAYER_CHALLENGE;" + Singleton<UserManager>.Instance.UserName + ";" + MBSingleton<CGameTimer>.Instance.serverTimeAdjusted + "'}";
                break;
        }

        Log("Push IOS sending push to user: " + userName + ", msg: " + appendMessage);
        var pushService = App42API.BuildPushNotificationService();
                	
		if(a_ePushType == PushType.LOGOUT_USER)
        {
            pushService.SendPushMessageToAppGroup(userName, appendMessage, this);
        }
        else
        {
            pushService.SendPushMessageToUser(userName, appendMessage, this);
        }
	}

    public void sendPushToAll(string msg)
    {
        connect.PushNotificationService pushService = App42API.BuildPushNotificationService();
        pushService.SendPushMessageToAll(msg, this);
    }


    bool m_bIsListenerObjectSet = false;
    public void OnInstanceCreated()
    {
        m_bIsListenerObjectSet = false;
        ReInitialize();
    }

    public void ReInitialize()
    {
        App42API.SetBaseURL("https://api.gamebackend.example/cloud/");
        App42API.SetEventBaseURL("https://analytics.gamebackend.example/cloud/");
        App42API.SetCustomCodeURL("https://customcode.gamebackend.example/");
    }

    IEnumerator WaitAndSetListenerObject()
    {
        yield break;
    }
#region Android Push Notification Start
    /******************************************Android Push Notification Start*******************************************/

    AndroidJavaObject testobj, playerActivityContext;
      
    public const string UnityRegistrationMethod = "StoreDeviceId";
    public const string GoogleProjectNo = "YOUR_GCM_PROJECT_NUMBER";
    public const string UserId = "";
	public const string CallBackMethod = "Success";

    public void OnLoginCompleted(params object[] args)
    {
        Log("Push OnLoginCompleted");
		DebugUtils.Log("Push OnLoginCompleted", 8);
        m_PushService = com.shephertz.app42.paas.sdk.csharp.App42API.BuildPushNotificationService();
        com.shephertz.app42.paas.sdk.csharp.App42API.SetLoggedInUser(Singleton<UserManager>.Instance.UserName);
#if UNITY_ANDROID
        App42Push.setApp42PushListener(this);
        App42Push.registerForPush(GoogleProjectNo);
        myMsg = App42Push.getLastPushMessage();
        bool clickStatus = App42Push.isNotificationClicked();
        myMsg = myMsg + "Click Status "+clickStatus;
        Debug.Log("--------PUSH-------");
#endif
    }
    /******************************************Android Push Notification End*******************************************/
#endregion

    public void PushToLogoutFromOtherDevices()
    {
        SendPushToUser(Singleton<UserManager>.Instance.UserName, PushType.LOGOUT_USER);
    }

    public void ScheduledMessage(string a_msg, System.DateTime a_dateTime)
    {
        if( ! Singleton<UserManager>.Instance.IsLoggedin ) return;
        
        Log("Push ScheduledMessage: msg: " + a_msg + ",Date: " + a_dateTime.ToShortDateString());

        connect.PushNotificationService pushService = App42API.BuildPushNotificationService();
        
		pushService.ScheduleMessageToUser(App42API.GetLoggedInUser(), a_msg, a_dateTime, this);
    }

	public void DeRegisterDeviceForPush(string a_msg, System.DateTime a_dateTime)
	{
		
	}

    

#region Android Native Push

    public void onDeviceToken(string deviceToken)
    {
        message = "Device token from native: " + deviceToken;
        com.shephertz.app42.paas.sdk.csharp.App42Log.SetDebug(true);
        com.shephertz.app42.paas.sdk.csharp.App42API.BuildPushNotificationService().
                                            StoreDeviceToken(com.shephertz.app42.paas.sdk.csharp.App42API.GetLoggedInUser(),
                                                                                deviceToken,
                                                                                connect.DeviceType.ANDROID,
                                                                                this);
        Debug.Log("-------onDeviceToken----------" + message);
    }

    public void onMessage(string msg)
    {
        message = "Message From native: " + msg;
    }

    public void onError(string error)
    {
        message = "Error From native: " + error;
    }

    public void onGeoTransition(string geoProps)
    {
		message = "Geo Tansition: " + geoProps;
		LitJson.JsonData geoData = LitJson.JsonMapper.ToObject(geoProps);
		geoFenceReqId = geoData["requestId"].ToString();
        message = geoFenceReqId;
        com.shephertz.app42.paas.sdk.csharp.App42API.BuildEventService().TrackGeoFencing(geoProps, new Callback());
    }

    public void removeGeoFence()
    {
#if UNITY_ANDROID
        App42Push.removeGeoFence(geoFenceReqId);
#endif
    }

    public void sendPushToUser(string userName, string msg)
    {
        com.shephertz.app42.paas.sdk.csharp.App42API.BuildPushNotificationService().SendPushMessageToUser(userName,msg,new Callback());
    }

    public void StoreDeviceId(string deviceId)
	{
		if(string.IsNullOrEmpty(deviceId))
        {
			DebugUtils.Warning("DeviceId is Null... Push Notification Won't Work!!!!!");
			return;
		}

        com.shephertz.app42.paas.sdk.csharp.App42API.BuildPushNotificationService().StoreDeviceToken(com.shephertz.app42.paas.sdk.csharp.App42API.GetLoggedInUser(),
                                                                                                            deviceId,
                                                                                                            connect.DeviceType.ANDROID,
                                                                                                            this);
	}
#endregion

    int m_iUniqueLoginKey;
    public int UniqueLoginKey { get{ return m_iUniqueLoginKey; } set{ m_iUniqueLoginKey = value; } }

    public void Success(string msg)
	{
        HandlePushNotificationPayLoad(msg);
    }

    void HandlePushNotificationPayLoad(string msg)
    {
        try
        {
            if( Singleton<UserManager>.Instance.IsLoggedin )
            {
                IXVANIAEventPost.Instance.PostGameActions("Launch_method", string.Empty, "Launch_via_pn", string.Empty, "0", "0");            
            }
        }
        catch(System.NullReferenceException)
        {
            DebugUtils.Warning("IXVANIAEventPost.Instance.PostGameActions in PushManager.HandlePushNotificationPayLoad is null");
        }
        catch(System.Exception ex)
        {
            DebugUtils.Warning("IXVANIAEventPost.Instance.PostGameActions in PushManager.HandlePushNotificationPayLoad throwing an exception : " + ex.StackTrace);
        }

        if (msg != null)
        {
            DebugUtils.Log("Push Message is Here = " + msg);
            Log("Push Success: msg: " + msg);
            message = msg;
            app42Response = string.Empty;

            if (Singleton<UserManager>.Instance.IsLoggedin && "LOGOUT".Equals(msg.Split(';')[0]) 
                && Singleton<UserManager>.Instance.UserName.Equals(msg.Split(';')[1]))
            {
                if (!this.UniqueLoginKey.ToString().Equals(msg.Split(';')[2])
                    && CGameFSM.Instance.CurrentState.m_stateEvent != CGameState.StateEvents.WORLD_TOUR_MAIN_MAP_STATE
                    && CGameFSM.Instance.CurrentState.m_stateEvent != CGameState.StateEvents.WORLD_TOUR_TROPHY_SELECT_STATE
                    && CGameFSM.Instance.CurrentState.m_stateEvent != CGameState.StateEvents.WORLD_TOUR_TROPHY_FIXTURE_STATE
                    && CGameFSM.Instance.CurrentState.m_stateEvent != CGameState.StateEvents.WORLD_TOUR_TEAM_SELECT_STATE
                    && CGameFSM.Instance.CurrentState.m_stateEvent != CGameState.StateEvents.WORLD_CUP_TEAM_SELECT_STATE
                    && CGameFSM.Instance.CurrentState.m_stateEvent != CGameState.StateEvents.WORLD_CUP_FIXTURE_SELECT_STATE
                    && CGameFSM.Instance.CurrentState.m_stateEvent != CGameState.StateEvents.WORLD_CUP_RANK_TABLE_STATE
                    && CGameFSM.Instance.CurrentState.m_stateEvent != CGameState.StateEvents.TEAMMANAGEMENT_STATE
                    && CGameFSM.Instance.CurrentState.m_stateEvent != CGameState.StateEvents.STORE_STATE
                    && CGameFSM.Instance.CurrentState.m_stateEvent == CGameState.StateEvents.PROFILE_STATE)
                {
                }
            }

            if (msg.Contains("DAILYOBJRECEIVED"))
            {
                
                if (CGameFSM.Instance.CurrentState.m_stateEvent == CGameState.StateEvents.GAMEPLAY_STATE ||
                    CGameFSM.Instance.CurrentState.m_stateEvent == CGameState.StateEvents.LOADING_STATE ||
                    CGameFSM.Instance.CurrentState.m_stateEvent == CGameState.StateEvents.FIRST_INNING_ENTRY_STATE ||
                    CGameFSM.Instance.CurrentState.m_stateEvent == CGameState.StateEvents.SECOND_INNING_ENTRY_STATE ||
                    CGameFSM.Instance.CurrentState.m_stateEvent == CGameState.StateEvents.WORLD_TOUR_RESULTS_STATE ||
                    CGameFSM.Instance.CurrentState.m_stateEvent == CGameState.StateEvents.RESULT_STATE
                    ) //If Game is not over or teams are getting loaded then Its spell challenges and Daily objectives start are decided after the game is over. Spell challenges are set v. late. So fetch updated info later
                {
                    CGameFSM.Instance.m_FetchUpdatedDailyObjectives = true;
                }
                else
                {
                    Singleton<StorageManager>.Instance.LoadLatestDailyObjectives();
                }
            }
        }
    }

    public void OnSuccess(object a_response)
    {
        Log("Push App42 OnSuccess() response: " + a_response);
        response = a_response.ToString();
    }

    public void OnException(Exception ex)
    {
        DebugUtils.Log("EDITEOR---" +ex.ToString());
        Log("Push App42 OnException() response: " + ex.ToString());
        response = ex.ToString();
    }

    public void ShowLogOutPopup(CUIPage a_Page)
    {
        CGenericPopupPage pPopupPage = (a_Page as CGenericPopupPage);
        pPopupPage.ShowPopUp("You have logged in on a different device", CGenericPopupPage.eMessageType.Info, "Logging Out", CGenericPopupPage.EPopupId.Popup1, CGenericPopupPage.EPopupType.Other);
        pPopupPage.m_CancleButton.SetActive(false);
    }

    void OnApplicationFocus(bool focusStatus)
    {
        if (focusStatus)
        {
            string temp = PlayerPrefs.GetString("payload", string.Empty);
            string[] payloadArray = temp.Split('+');
            foreach (string p in payloadArray)
            {
                HandlePushNotificationPayLoad(p);
            }
            PlayerPrefs.SetString("payload", string.Empty);
        }
    }
}
