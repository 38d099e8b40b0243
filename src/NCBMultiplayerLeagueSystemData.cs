/*
 * Receives the reply to a league-data request. On success, the first JSON document in jsonDocList
 * is passed as a string to CCurrentLeagueInformation.Instance.LoadDataCallBack. On failure, the
 * exception is logged and an error popup shows the App42 app error code and the current network
 * call token. Both paths finish with ResetStorageData.
 */
using System;
using UnityEngine;
using com.shephertz.app42.paas.sdk.csharp.game;

internal class NCBMultiplayerLeagueSystemData : IGNetworkCallBack
{

    public NCBMultiplayerLeagueSystemData(NetworkCall a_call)
    {
        m_Token = a_call;
    }

    override public void OnSuccess(object response)
    {
        base.OnSuccess(response);

        // Only element 0 is read, so an empty jsonDocList throws here and ResetStorageData is
        // skipped.
        CCurrentLeagueInformation.Instance.LoadDataCallBack(jsonDocList[0].GetJsonDoc().ToString());

        ResetStorageData();
    }

    override public void OnException(Exception ex)
    {
        base.OnException(ex);
        com.shephertz.app42.paas.sdk.csharp.App42Exception ErrorCode1 = (com.shephertz.app42.paas.sdk.csharp.App42Exception)ex;
        m_appErrorCode = ErrorCode1.GetAppErrorCode();

        Debug.Log(string.Empty + ex.ToString());
        string Arguments = string.Empty;

        CGameFSM.Instance.NetworkErrorPopup("Failed to fetch league data, Exception: "
                                                            + m_appErrorCode
                                                            + " Network Token: " + Singleton<NetworkManager>.Instance.NetwokCallToken + " "
                                                            + Arguments);
        ResetStorageData();
    }
}
