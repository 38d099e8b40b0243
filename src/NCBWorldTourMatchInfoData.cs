/*
 * Handles the reply to a world-tour match-info storage request. On success it hands the first
 * returned JSON document, as text, to WorldTourMatchInfoData. On failure it shows a network error
 * popup with the App42 error code and the current network call token. Both paths end with
 * ResetStorageData.
 */
using UnityEngine;

using com.shephertz.app42.paas.sdk.csharp.storage;

internal class NCBWorldTourMatchInfoData : IGNetworkCallBack 
{
	public NCBWorldTourMatchInfoData(NetworkCall a_call)
	{
		m_Token = a_call;
	}

    public override void OnSuccess(object response)
    {
        base.OnSuccess(response);
        WorldTourMatchInfoData.Instance.LoadDataCallBack(jsonDocList[0].GetJsonDoc().ToString());
        ResetStorageData();
    }

    public override void OnException(System.Exception ex)
    {
        base.OnException(ex);
        com.shephertz.app42.paas.sdk.csharp.App42Exception exception = (com.shephertz.app42.paas.sdk.csharp.App42Exception)ex;
        m_appErrorCode = exception.GetAppErrorCode();
        string strAppLogs = string.Empty;
        CGameFSM.Instance.NetworkErrorPopup("world tour data failed to load, Exception: " + m_appErrorCode + " Network Token: " + NetworkManager.Instance.NetwokCallToken + " " + strAppLogs);
        ResetStorageData();
    }
};
