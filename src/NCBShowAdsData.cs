/*
 * Receives the reply to an ads-data request. On success, the first JSON document goes as a string
 * to ShowAdsData.Instance.LoadDataCallBack. On failure, a popup shows the App42 app error code and
 * network call token, with no Debug.Log call. Both paths end with ResetStorageData.
 */
using System;
using UnityEngine;
using com.shephertz.app42.paas.sdk.csharp.game;

internal class NCBShowAdsData : IGNetworkCallBack
{
    public NCBShowAdsData(NetworkCall a_call)
    {
        m_Token = a_call;
    }

    override public void OnSuccess(object response)
    {
        base.OnSuccess(response);

        // Needs at least one document in jsonDocList; only element 0 is used.
        ShowAdsData.Instance.LoadDataCallBack(jsonDocList[0].GetJsonDoc().ToString());

        ResetStorageData();
    }

    override public void OnException(Exception ex)
    {
        base.OnException(ex);
        com.shephertz.app42.paas.sdk.csharp.App42Exception ErrorCode1 = (com.shephertz.app42.paas.sdk.csharp.App42Exception)ex;
        m_appErrorCode = ErrorCode1.GetAppErrorCode();

        string Arguments = string.Empty;

        CGameFSM.Instance.NetworkErrorPopup("Ads data Failed, Exception: "
                                                            + m_appErrorCode
                                                            + " Network Token: " + Singleton<NetworkManager>.Instance.NetwokCallToken + " "
                                                            + Arguments);
        ResetStorageData();
    }
}
