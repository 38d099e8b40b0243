/*
 * Receives the reply to an opponent-team request. On success, the whole jsonDocList goes to
 * COpponentsPlayingTeam.Instance.LoadDataCall rather than a single document. On failure, an error
 * popup shows the App42 app error code and the network call token. Both paths end with
 * ResetStorageData.
 */
using System;
using UnityEngine;
using com.shephertz.app42.paas.sdk.csharp.game;

internal class NCBMultiplayerPlayingTeamInfo : IGNetworkCallBack
{

    public NCBMultiplayerPlayingTeamInfo(NetworkCall a_call)
    {
        m_Token = a_call;
    }

    override public void OnSuccess(object response)
    {
        base.OnSuccess(response);

        COpponentsPlayingTeam.Instance.LoadDataCall(jsonDocList);

        ResetStorageData();
    }

    override public void OnException(Exception ex)
    {
        base.OnException(ex);
        // The cast expects an App42Exception; its app error code is stored in m_appErrorCode and
        // then quoted in the popup text.
        com.shephertz.app42.paas.sdk.csharp.App42Exception ErrorCode1 = (com.shephertz.app42.paas.sdk.csharp.App42Exception)ex;
        m_appErrorCode = ErrorCode1.GetAppErrorCode();

        string Arguments = string.Empty;

        CGameFSM.Instance.NetworkErrorPopup("Failed to get opponent's team information, Exception: "
                                                            + m_appErrorCode
                                                            + " Network Token: " + Singleton<NetworkManager>.Instance.NetwokCallToken + " "
                                                            + Arguments);
        ResetStorageData();
    }
}
