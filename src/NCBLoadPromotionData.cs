/*
 * Network callback for the promotion master load. On success, the first document's JSON text goes
 * to PromotionData. On failure, an error popup names the app error code and token.
 */
using System;

/// <summary>
/// Loads the promotion master from the first returned document.
/// </summary>
internal class NCBLoadPromotionData : IGNetworkCallBack
{
    public NCBLoadPromotionData(NetworkCall a_call)
    {
        m_Token = a_call;
    }

    public override void OnSuccess(object response)
    {
        base.OnSuccess(response);
        // Only jsonDocList[0] is read; the document is handed over as a JSON string, not parsed
        // here.
        PromotionData.Instance.LoadDataCallBack(jsonDocList[0].GetJsonDoc().ToString());
        ResetStorageData();
    }

    public override void OnException(Exception ex)
    {
        base.OnException(ex);
        CGameFSM.Instance.NetworkErrorPopup("Promotion data failed to load, Exception: " + m_appErrorCode
            + " Network Token: " + m_Token);
        ResetStorageData();
    }
}
