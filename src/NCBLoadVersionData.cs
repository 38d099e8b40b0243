using System;

/// <summary>
/// Hands the version document to VersionData; a failure is reported to it as failed, with the
/// error code.
/// </summary>
internal class NCBLoadVersionData : IGNetworkCallBack
{
    public NCBLoadVersionData(NetworkCall a_call)
    {
        m_Token = a_call;
    }

    public override void OnSuccess(object response)
    {
        base.OnSuccess(response);
        VersionData.Instance.LoadVersionDataCallBack(false, 0, jsonDocList[0].GetJsonDoc().ToString());
        ResetStorageData();
    }

    public override void OnException(Exception ex)
    {
        base.OnException(ex);
        VersionData.Instance.LoadVersionDataCallBack(true, m_appErrorCode, ex.Message);
        CGameFSM.Instance.NetworkErrorPopup("Version data failed to load, Exception: " + m_appErrorCode
            + " Network Token: " + m_Token);
        ResetStorageData();
    }
}
