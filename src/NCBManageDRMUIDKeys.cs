using System;

/// <summary>
/// Answer of the licence server to a key-management lookup. It only reports what the server holds;
/// no key is made here.
/// </summary>
internal class NCBManageDRMUIDKeys : IGNetworkCallBack
{
    public NCBManageDRMUIDKeys(NetworkCall a_call)
    {
        m_Token = a_call;
    }

    public override void OnSuccess(object response)
    {
        base.OnSuccess(response);
        DebugUtils.Log("DRM key documents found: " + (jsonDocList == null ? 0 : jsonDocList.Count), 3, DebugCategory.ALL);
        ResetStorageData();
    }

    public override void OnException(Exception ex)
    {
        base.OnException(ex);
        Singleton<NetworkManager>.Instance.NetwokCallToken = NetworkCall.None;
        ResetStorageData();
    }
}
