/*
 * Completes a daily-objective update call: success and failure each run the base handler and then
 * ResetStorageData, with no payload read.
 */
using System;

internal class NCBUpdateDailyObjective : IGNetworkCallBack
{
    public NCBUpdateDailyObjective(NetworkCall a_call)
    {
        m_Token = a_call;
    }

    override public void OnSuccess(Object response)
    {
        base.OnSuccess(response);

        ResetStorageData();
    }

    override public void OnException(Exception ex)
    {
        base.OnException(ex);
        ResetStorageData();
    }
}
