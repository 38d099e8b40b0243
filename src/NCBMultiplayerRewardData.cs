/*
 * Receives the reply to a multiplayer reward request. On success, the first JSON document is
 * passed as a string to CMultiplayerReward.Instance.LoadDataCallBack. On failure, the exception is
 * logged and an error popup shows the App42 app error code and network call token.
 * ResetStorageData closes both paths.
 */
using System;
using UnityEngine;
using com.shephertz.app42.paas.sdk.csharp.game;

internal class NCBMultiplayerRewardData : IGNetworkCallBack
{

    public NCBMultiplayerRewardData(NetworkCall a_call)
    {
        m_Token = a_call;
    }

    override public void OnSuccess(object response)
    {
        base.OnSuccess(response);

        // Runs after base.OnSuccess; an empty jsonDocList makes this index throw before the reset.
        CMultiplayerReward.Instance.LoadDataCallBack(jsonDocList[0].GetJsonDoc().ToString());

        ResetStorageData();
    }

    override public void OnException(Exception ex)
    {
        base.OnException(ex);
        com.shephertz.app42.paas.sdk.csharp.App42Exception ErrorCode1 = (com.shephertz.app42.paas.sdk.csharp.App42Exception)ex;
        m_appErrorCode = ErrorCode1.GetAppErrorCode();

        Debug.Log(string.Empty + ex.ToString());
        string Arguments = string.Empty;

        CGameFSM.Instance.NetworkErrorPopup("Failed to get reward data, Exception: "
                                                            + m_appErrorCode
                                                            + " Network Token: " + Singleton<NetworkManager>.Instance.NetwokCallToken + " "
                                                            + Arguments);
        ResetStorageData();
    }
}
