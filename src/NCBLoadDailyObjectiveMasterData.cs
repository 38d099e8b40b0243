using System;

/// <summary>
/// Callback for the daily objective master request. The objectives themselves come with the
/// ObjAchiData bundle, so the answer only clears the request, as the local replay does.
/// </summary>
internal class NCBLoadDailyObjectiveMasterData : IGNetworkCallBack
{
    public NCBLoadDailyObjectiveMasterData(NetworkCall a_call)
    {
        m_Token = a_call;
    }

    public override void OnSuccess(object response)
    {
        base.OnSuccess(response);
        ResetStorageData();
    }

    public override void OnException(Exception ex)
    {
        base.OnException(ex);
        CGameFSM.Instance.NetworkErrorPopup("Daily objective data failed to load, Exception: " + m_appErrorCode
            + " Network Token: " + m_Token);
        ResetStorageData();
    }
}
