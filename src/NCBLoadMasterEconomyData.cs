/*
 * Network callback for the economy master load. On success, the first document's JSON text goes to
 * EconomyValues. On failure, a network error popup shows the app error code and the call token.
 */
using System;

/// <summary>
/// Loads the economy master from the first returned document.
/// </summary>
internal class NCBLoadMasterEconomyData : IGNetworkCallBack
{
    public NCBLoadMasterEconomyData(NetworkCall a_call)
    {
        // m_Token is the call this callback answers; in this class it only appears in the error
        // text.
        m_Token = a_call;
    }

    public override void OnSuccess(object response)
    {
        base.OnSuccess(response);
        // Only the first document is used; any further entries in jsonDocList are ignored.
        EconomyValues.Instance.LoadDataCallBack(jsonDocList[0].GetJsonDoc().ToString());
        ResetStorageData();
    }

    public override void OnException(Exception ex)
    {
        base.OnException(ex);
        // The message is built from m_appErrorCode before ResetStorageData, which runs last on
        // both paths.
        CGameFSM.Instance.NetworkErrorPopup("Economy data failed to load, Exception: " + m_appErrorCode
            + " Network Token: " + m_Token);
        ResetStorageData();
    }
}
