using System;

/// <summary>
/// Callback for the user count update; either outcome only clears the request.
/// </summary>
internal class NCBUpdateUserCount : IGNetworkCallBack
{
    public NCBUpdateUserCount(NetworkCall a_call)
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
        Singleton<NetworkManager>.Instance.NetwokCallToken = NetworkCall.None;
        ResetStorageData();
    }
}
