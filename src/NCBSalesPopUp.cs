/*
 * Network callback for the sale popup master load. On success, the first document's JSON text goes
 * to SalePopup. On failure, a network error popup with the app error code and token appears.
 */
using System;

/// <summary>
/// Loads the sale popup master from the first returned document.
/// </summary>
internal class NCBSalesPopUp : IGNetworkCallBack
{
    public NCBSalesPopUp(NetworkCall a_call)
    {
        m_Token = a_call;
    }

    public override void OnSuccess(object response)
    {
        base.OnSuccess(response);
        // Only jsonDocList[0] is read; SalePopup receives its JSON as a string.
        SalePopup.Instance.LoadDataCallBack(jsonDocList[0].GetJsonDoc().ToString());
        ResetStorageData();
    }

    public override void OnException(Exception ex)
    {
        base.OnException(ex);
        CGameFSM.Instance.NetworkErrorPopup("Sale data failed to load, Exception: " + m_appErrorCode
            + " Network Token: " + m_Token);
        ResetStorageData();
    }
}
