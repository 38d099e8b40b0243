/*
 * Receives the reply to a team-information upload. Success reads no payload, so only the base
 * handling and ResetStorageData run. Failure logs the exception and shows a popup with the App42
 * app error code and network call token, then resets.
 */
using System;
using UnityEngine;
using com.shephertz.app42.paas.sdk.csharp.game;

internal class NCBMyTeamInfo : IGNetworkCallBack
{

    public NCBMyTeamInfo(NetworkCall a_call)
    {
        m_Token = a_call;
    }

    override public void OnSuccess(object response)
    {
        base.OnSuccess(response);
        ResetStorageData();
         
    }

    override public void OnException(Exception ex)
    {
        base.OnException(ex);

        com.shephertz.app42.paas.sdk.csharp.App42Exception ErrorCode1 = (com.shephertz.app42.paas.sdk.csharp.App42Exception)ex;
        // The app error code taken from the App42Exception cast is the value the popup message
        // quotes.
        m_appErrorCode = ErrorCode1.GetAppErrorCode();

        Debug.Log(string.Empty + ex.ToString());
        string Arguments = string.Empty;

        CGameFSM.Instance.NetworkErrorPopup("Failed to upload team information, Exception: "
                                                            + m_appErrorCode
                                                            + " Network Token: " + Singleton<NetworkManager>.Instance.NetwokCallToken + " "
                                                            + Arguments);
        ResetStorageData();
    }
}
