using System;

/// <summary>
/// Hands the user's A/B test record to ABTestData. A user without a record (2601) has no variant
/// yet, which ABTestData answers by asking for one.
/// </summary>
internal class NCBLoadUserABTestData : IGNetworkCallBack
{
    private const int DOCUMENT_NOT_FOUND = 2601;

    public NCBLoadUserABTestData(NetworkCall a_call)
    {
        m_Token = a_call;
    }

    public override void OnSuccess(object response)
    {
        base.OnSuccess(response);
        ABTestData.Instance.LoadDataCallBack(jsonDocList[0].GetJsonDoc().ToString());
        ResetStorageData();
    }

    public override void OnException(Exception ex)
    {
        base.OnException(ex);
        Singleton<NetworkManager>.Instance.NetwokCallToken = NetworkCall.None;
        if (m_appErrorCode == DOCUMENT_NOT_FOUND)
        {
            ABTestData.Instance.LoadDataCallBack("{}");
        }
        else
        {
            CGameFSM.Instance.NetworkErrorPopup("A/B test data failed to load, Exception: " + m_appErrorCode
                + " Network Token: " + m_Token);
        }
        ResetStorageData();
    }
}
