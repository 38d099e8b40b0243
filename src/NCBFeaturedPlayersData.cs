/*
 * Handles the reply to the featured players request. On success it passes the first JSON
 * document's text to CSuperStarOfTheDayValue. On failure it shows a network error popup with the
 * App42 error code and network token. Both paths end with ResetStorageData.
 */
using com.shephertz.app42.paas.sdk.csharp;

class NCBFeaturedPlayersData : IGNetworkCallBack
{
    public NCBFeaturedPlayersData(NetworkCall a_call)
    {
        m_Token = a_call;
    }

    public override void OnSuccess(object response)
    {
        base.OnSuccess(response);
        CSuperStarOfTheDayValue.Instance.LoadDataCallBack (jsonDocList[0].GetJsonDoc().ToString());
        ResetStorageData();
    }

    public override void OnException(System.Exception ex)
    {
        base.OnException(ex);
        App42Exception _ =  (App42Exception)ex;
        m_appErrorCode = _.GetAppErrorCode();    
        string CompleInfo = string.Empty;
        CGameFSM.Instance.NetworkErrorPopup("Featured Player Data Failed, Exception: " +  m_appErrorCode +" Network Token: " + Singleton<NetworkManager>.Instance.NetwokCallToken + " " + CompleInfo);
        ResetStorageData();
    }
}
