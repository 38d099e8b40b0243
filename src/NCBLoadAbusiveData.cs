/*
 * The first returned document's JSON text goes to AbusiveData. A failure shows the network error
 * popup with the App42 error code and this call's token, and the storage data is reset after
 * either outcome.
 */
using System;

/// <summary>
/// Loads the banned-word master from the first returned document.
/// </summary>
internal class NCBLoadAbusiveData : IGNetworkCallBack
{
    public NCBLoadAbusiveData(NetworkCall a_call)
    {
        m_Token = a_call;
    }

    public override void OnSuccess(object response)
    {
        base.OnSuccess(response);
        AbusiveData.Instance.LoadDataCallBack(jsonDocList[0].GetJsonDoc().ToString());
        ResetStorageData();
    }

    public override void OnException(Exception ex)
    {
        base.OnException(ex);
        CGameFSM.Instance.NetworkErrorPopup("Abusive data failed to load, Exception: " + m_appErrorCode
            + " Network Token: " + m_Token);
        ResetStorageData();
    }
}
