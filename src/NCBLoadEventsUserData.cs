using System;

/// <summary>
/// Answer to the user's events progress load ("evnt" of UserDataEventsProCricket). A user without
/// events progress (2601) starts with none. The full load goes on to the user data; the events-only
/// load stops here.
/// </summary>
internal class NCBLoadEventsUserData : IGNetworkCallBack
{
    private const int DOCUMENT_NOT_FOUND = 2601;

    private bool m_bEventsOnly;

    public NCBLoadEventsUserData(NetworkCall a_call)
    {
        m_Token = a_call;
        m_bEventsOnly = a_call == NetworkCall.LoadUserEventsDataOnly
            || Singleton<NetworkManager>.Instance.NetwokCallToken == NetworkCall.LoadUserEventsDataOnly;
    }

    public override void OnSuccess(object response)
    {
        base.OnSuccess(response);
        JSON eventsData = new JSON(jsonDocList[0].GetJsonDoc().ToString());
        if (eventsData.ContainsKey(StorageManager.m_userEventsDataKey))
        {
            MBSingleton<CEventsManager>.Instance.ObjectFromJsonUserProfile((string)eventsData[StorageManager.m_userEventsDataKey]);
        }
        ResetStorageData();
        Continue();
    }

    public override void OnException(Exception ex)
    {
        base.OnException(ex);
        Singleton<NetworkManager>.Instance.NetwokCallToken = NetworkCall.None;
        int errorCode = m_appErrorCode;
        ResetStorageData();
        if (errorCode == DOCUMENT_NOT_FOUND)
        {
            Continue();
        }
        else
        {
            CGameFSM.Instance.NetworkErrorPopup("Events data failed to load, Exception: " + errorCode
                + " Network Token: " + NetworkCall.LoadUserEventsData);
        }
    }

    private void Continue()
    {
        if (!m_bEventsOnly)
        {
            CGameFSM.Instance.PostLoadUpdatedEventsDataComplete();
        }
    }
}
