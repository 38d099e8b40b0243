/*
 * Receives the reply to uploading challenged-player data. On success, the first JSON document is
 * parsed into a JSON object held in a local. On failure, the exception is logged and an error
 * popup shows the App42 app error code and network call token. Each path ends in ResetStorageData.
 */
using System;
using UnityEngine;
using com.shephertz.app42.paas.sdk.csharp.game;

internal class NCBSaveChallangedPlayerData : IGNetworkCallBack
{
	
   public NCBSaveChallangedPlayerData(NetworkCall a_call)
	{
        m_Token = a_call;
	}
	
	override public void OnSuccess(object response)
	{
		base.OnSuccess(response);
       
        // Parsing still reads jsonDocList[0], so an empty list throws here and skips the reset.
        JSON GetPlayingTeamJSON = new JSON(jsonDocList[0].GetJsonDoc().ToString());

		ResetStorageData();
	}
	
	override public void OnException(Exception ex)
	{
		base.OnException(ex);
        com.shephertz.app42.paas.sdk.csharp.App42Exception ErrorCode1 = (com.shephertz.app42.paas.sdk.csharp.App42Exception)ex;
        m_appErrorCode = ErrorCode1.GetAppErrorCode();

        Debug.Log(string.Empty + ex.ToString());
        string Arguments = string.Empty;

        CGameFSM.Instance.NetworkErrorPopup("Failed to upload challenger's data, Exception: "
                                                            + m_appErrorCode
                                                            + " Network Token: " + Singleton<NetworkManager>.Instance.NetwokCallToken + " "
                                                            + Arguments);
        ResetStorageData();
	}
}
