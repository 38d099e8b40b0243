/*
 * Handles the reply to the config data request. The first JSON document's text goes to
 * ConfigData.LoadDataCallBack. A failure shows a network error popup with the App42 error code and
 * network token. Both paths end with ResetStorageData.
 */
using com.shephertz.app42.paas.sdk.csharp;

class NCBLoadConfigData : IGNetworkCallBack
{
    public NCBLoadConfigData(NetworkCall a_call)
    {
        m_Token = a_call;
    }

    public override void OnSuccess(object response)
    {
        base.OnSuccess(response);
        ConfigData.Instance.LoadDataCallBack(jsonDocList[0].GetJsonDoc().ToString());
        ResetStorageData();
    }

    public override void OnException(System.Exception ex)
    {
        base.OnException(ex);
        App42Exception _ =  (App42Exception)ex;
        m_appErrorCode = _.GetAppErrorCode();    
        string CompleInfo = string.Empty;
        CGameFSM.Instance.NetworkErrorPopup("Config file Data failed to load, Exception: " +  m_appErrorCode +" Network Token: " + Singleton<NetworkManager>.Instance.NetwokCallToken + " " + CompleInfo);
        ResetStorageData();
    }
}
