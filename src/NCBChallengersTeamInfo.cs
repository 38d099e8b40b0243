/*
 * Handles the reply to the opponent team information request. The first JSON document's text goes
 * to CChallengersTeamInfo.LoadDataCallBack. A failure is logged and then shown in a network error
 * popup with the App42 error code and network token. Both paths finish with ResetStorageData.
 */
using com.shephertz.app42.paas.sdk.csharp;
using UnityEngine;

internal class NCBChallengersTeamInfo : IGNetworkCallBack
{
    public NCBChallengersTeamInfo(NetworkCall a_call)
    {
        m_Token = a_call;
    }

    public override void OnSuccess(object response)
    {
        base.OnSuccess(response);
        // Reads jsonDocList[0] after the base call; an empty list would throw.
        CChallengersTeamInfo.Instance.LoadDataCallBack(jsonDocList[0].GetJsonDoc().ToString());
        ResetStorageData();
    }

    public override void OnException(System.Exception ex)
    {
        base.OnException(ex);
        App42Exception _ = (App42Exception) ex;
        m_appErrorCode = _.GetAppErrorCode();

        Debug.Log(string.Empty + ex.ToString());

        string CompleInfo = string.Empty;
        CGameFSM.Instance.NetworkErrorPopup("Failed to get opponent's team information, Exception: " + m_appErrorCode +
                                            " Network Token: " + Singleton<NetworkManager>.Instance.NetwokCallToken +
                                            " " + CompleInfo);
        ResetStorageData();
    }
}
