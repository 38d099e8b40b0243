/*
 * The first returned document's JSON text is handed to EventsData.LoadDataCallBack. On failure,
 * the network error popup names the App42 error code and this call's token, and the storage data
 * is reset either way.
 */
using System;

/// <summary>
/// Loads the events master from the first returned document.
/// </summary>
internal class NCBLoadEventsData : IGNetworkCallBack
{
    public NCBLoadEventsData(NetworkCall a_call)
    {
        m_Token = a_call;
    }

    public override void OnSuccess(object response)
    {
        base.OnSuccess(response);
        EventsData.Instance.LoadDataCallBack(jsonDocList[0].GetJsonDoc().ToString());
        ResetStorageData();
    }

    public override void OnException(Exception ex)
    {
        base.OnException(ex);
        CGameFSM.Instance.NetworkErrorPopup("Events data failed to load, Exception: " + m_appErrorCode
            + " Network Token: " + m_Token);
        ResetStorageData();
    }
}
